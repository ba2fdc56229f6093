namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 伤害类型枚举
    /// 类似回血类的类型可继续补充
    /// 每过一段时间就删血时，用到两个类型：时间tick 时间总长，这些定时都与generalSkillConfig里面的属性相关
    /// </summary>

    public enum DamageType
    {
        NONE,//--没有时间的伤害
        BLOOD,//--血量
        ENERGY_MAX,//--可打持续性能量类伤害(超过这个时间打中就无法造成伤害了)
        ENERGY_TIME,//--可打持续性能量类伤害(到点就无法造成伤害了)
        MANUAL_TIME,//--自定义时间类持续性伤害
        NORMAL_TIME,//--普通持续时间伤害

        /// <summary>
        /// ATTACK and DEFENCE continue the numbering after the duration kinds, at 6 and 7.
        /// </summary>
        ATTACK,//--攻击力
        DEFENCE,//--防御力
    }
}
