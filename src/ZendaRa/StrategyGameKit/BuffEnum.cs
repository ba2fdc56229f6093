namespace ZendaRa.StrategyGameKit
{
    /// <summary> Buff效果类型 </summary>
    public enum BuffEffectType
    {
        /// <summary>
        /// Fire = 0 is the effect of an unset BuffEffectType.
        /// </summary>
        Fire,           //--火焰
        Defense,        //--防御
        AddHealth,      //--回血
        Ice,            //--冰冻
        DontAttack,     //--禁止攻击
    }

    /// <summary> Buff类型 </summary>
    public enum BuffType
    {
        None,           //--无
        Cure,           //--治疗
        ReduceDamage,   //--减伤
        Decelerate,     //--减速
        /// <summary>
        /// DontAttack is 4 here and in BuffEffectType; the other members do not line up.
        /// </summary>
        DontAttack,     //--禁止攻击
    }
}
