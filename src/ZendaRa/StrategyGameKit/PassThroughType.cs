namespace ZendaRa.StrategyGameKit
{
    /// <summary> 穿透类型 </summary>
    public enum PassThroughType
    {
        /// <summary>
        /// NotPass = 0, so an unset value means no pass-through.
        /// </summary>
        NotPass,        //--不穿透
        DamagePass,     //--造成伤害并穿透
        NoDamagePass,   //--不造成伤害并穿透
    }
}
