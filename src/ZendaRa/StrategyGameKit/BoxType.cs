namespace ZendaRa.StrategyGameKit
{

    /// <summary> 攻击范围类型 </summary>
    public enum BoxType
    {
        /// <summary>
        /// Circle = 0 is the shape of an unset BoxType.
        /// </summary>
        Circle, //--圆形
        Square, //--方形
    }
}
