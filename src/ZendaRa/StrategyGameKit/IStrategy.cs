namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色类型枚举
    /// </summary>
    public enum CharacterType
    {
        /// <summary>
        /// None = 0, so an unset CharacterType has no side.
        /// </summary>
        None,           // 无角色
        Player,         // 玩家英雄
        Opponent,       // 怪物
    }

    /// <summary>
    /// 角色行为类型
    /// </summary>
    public enum CharacterState
    {
        /// <summary>
        /// Default = 0 is the state of an unset CharacterState; Ground and Air follow as 1 and 2.
        /// </summary>
        Default,          //默认状态

        //---切换(镜头)

        /// <summary>
        /// 在地上
        /// </summary>
        Ground, 

        /// <summary>
        /// 在天上
        /// </summary>
        Air,

        /// <summary>
        /// Damage, Dead and BeatUp are 3, 4 and 5.
        /// </summary>
        Damage, // 受伤
        Dead,   // 死亡
        BeatUp, // 击飞

        /// <summary>
        /// PrepareAttack is last at 6; adding members after it keeps earlier values.
        /// </summary>
        PrepareAttack, // 正在准备攻击
    }

    /// <summary>
    /// 角色身体部位
    /// </summary>
    public enum CharacterPart
    {
        /// <summary>
        /// Other = 0 is the fallback part of an unset CharacterPart.
        /// </summary>
        Other,      // 其他
        HeadUp,     // 头部上方
        HeadDown,   // 头部下方
        Neck,       // 脖子
        BodyUp,     // 上身
        BodyDown,   // 下身
    }
    
    /// <summary>
    /// 角色策略接口
    /// </summary>
    public interface IStrategy
    {
        /// <summary>
        /// 角色唯一标识
        /// </summary>
        string CharacterId { get; set; }
        
        /// <summary>
        /// 角色最大生命值
        /// </summary>
        float MaxBlood { get; set; }

        /// <summary>
        /// 角色当前生命值
        /// </summary>
        float Blood { get; set; }
        
        /// <summary>
        /// 角色类型
        /// </summary>
        CharacterType CharacterType { get; set; }
        
        /// <summary>
        /// 防御值
        /// </summary>
        float DefenceValue { get; set; }
        
        /// <summary>
        /// 攻击值
        /// </summary>
        float AttackValue { get; set; }
        
        /// <summary>
        /// 角色配置数据
        /// </summary>
        CharacterData CharacterData { get; set; }
        
        /// <summary>
        /// 身体四个层级，为了表现角色的身体叠加
        /// </summary>
        int SortingOrder { get; set; }
    }
}
