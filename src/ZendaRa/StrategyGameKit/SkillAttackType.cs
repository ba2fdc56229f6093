namespace ZendaRa.StrategyGameKit
{
    /// <summary> 技能攻击类型 </summary>
    public enum SkillAttackType
    {
        /// <summary>
        /// Values follow position from 0 to AllKill = 15; inserting a member renumbers all later
        /// ones.
        /// </summary>
        NormalAttack,       /// 普通攻击
        StormAttack,        /// 狂风
        FireArrowAttack,    /// 火球术
        IceArrowAttack,     /// 冰箭术
        MonsterSword,       /// 怪物开技能
        MonsterDefence,     /// 怪物开技能
        MonsterBow,         /// 怪物开技能
        MonsterMagician,    /// 怪物开技能
        MonsterNinja,       /// 怪物开技能
        MonsterKongfu,      /// 怪物开技能
        MonsterGiant,       /// 怪物开技能
        MonsterAttack8,     /// 怪物开技能
        MonsterAttack9,     /// 怪物开技能
        /// <summary>
        /// Health and Defense are 13 and 14.
        /// </summary>
        Health,             /// 初始生成技能: 生命值
        Defense,            /// 初始生成技能: 防御者
        AllKill,            /// 全屏秒杀敌人技能
    }
}
