namespace ZendaRa.StrategyGameKit
{
    /// <summary> 道具类型 </summary>
    public enum PropType
    {
        Projectile,     //--投射物
        DamageBox,      //--伤害区域
    }

    /// <summary> 投射物飞行类型 </summary>
    public enum ProjectileType
    {
        /// <summary>
        /// Straight = 0 is the flight type of an unset ProjectileType.
        /// </summary>
        Straight,       //--直线
        Curve,          //--曲线
    }

    /// <summary> 投射物旋转类型 </summary>
    public enum ProjectileRotateType
    {
        /// <summary>
        /// None = 0, so an unset rotation type means no rotation.
        /// </summary>
        None,           //--不旋转
        Default,        //--默认旋转
    }
}
