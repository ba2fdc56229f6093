namespace ZendaRa.StrategyGameKit
{
    /// <summary> 作用目标类型 </summary>
    public enum TargetType
    {
        /// <summary>
        /// Myself = 0 is the target of an unset TargetType.
        /// </summary>
        Myself,             //--自己
        Teammate,           //--队友
        Opponent,           //--敌人
        All,                //--全部
        NearestOpponent,    //--最近的敌人
    }
}
