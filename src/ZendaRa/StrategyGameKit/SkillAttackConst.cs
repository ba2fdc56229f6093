namespace ZendaRa.StrategyGameKit
{
    /// <summary> 技能攻击类型 </summary>
    public enum AttackType
    {
        /// <summary>
        /// AttackType and AttackCategory both have NormalAttack = 0; qualify the enum name when
        /// using either.
        /// </summary>
        NormalAttack,       /// 普通攻击
        MultipleAttack,     /// 多重攻击
        Skill,              /// 技能攻击
        PassiveAttack,      /// 被动攻击
    }
    
    /// <summary> 怪物攻击类型 </summary>
    public enum AttackCategory
    {
        /// <summary>
        /// NormalAttack = 0 is the category of an unset AttackCategory.
        /// </summary>
        NormalAttack,
        
        /// <summary> 攻击技能(普通攻击带技能) </summary>
        AttackSkill,
        
        /// <summary> 释放技能(打入场技能; 释放在大地图怪物身上) </summary>
        ReleaseSkill,
        
        /// <summary> 怪物技能(怪物BOSS技能) </summary>
        MonsterSkill,
        
        /// <summary> 其他类型 </summary>
        Other,
    }
}
