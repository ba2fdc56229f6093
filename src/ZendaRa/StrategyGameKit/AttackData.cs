using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Serializable so Unity can store it in assets and show it in the inspector. It holds settings
    /// for one attack.
    /// </summary>
    [Serializable]
    public class AttackData : ZendaRaObject
    {
        /// <summary>
        /// 技能数据ID
        /// </summary>
        public string id;
        /// <summary>
        /// 技能类型
        /// </summary>
        public AttackType attackType;
        /// <summary>
        /// 技能组类型
        /// </summary>
        public AttackCategory attackCategory;
        /// <summary>
        /// 技能名称
        /// </summary>
        public string name;
        /// <summary>
        /// 技能图标
        /// </summary>
        public string icon;
        /// <summary>
        /// 技能消耗道具类型
        /// </summary>
        public PropType propType;
        /// <summary>
        /// 技能分段
        /// </summary>
        public string segments;
        /// <summary>
        /// 动画状态
        /// </summary>
        public AnimationState animation;
        /// <summary>
        /// 开始是否为直接为激活状态
        /// </summary>
        public bool startActive;
        /// <summary>
        /// CD 时间
        /// </summary>
        public float coolDownTime;

        public bool isActive;
        /// <summary>
        /// 连续射击次数
        /// </summary>
        public int continuityShootTime;
        /// <summary>
        /// 集束次数
        /// </summary>
        public int multiAttackNum;
        /// <summary>
        /// 每发之间的角度值
        /// </summary>
        public float diffuseAngle;
        /// <summary>
        /// 解锁武器花费的金币
        /// </summary>
        public int coinCost;
        /// <summary>
        /// A string cost kept alongside the integer coinCost.
        /// </summary>
        public string moneyCost;
        /// <summary>
        /// 解锁武器花费的广告次数
        /// </summary>
        public int videoCost;

        /// <summary>
        /// 技能卡类型 防御 或者 进攻技能卡片
        /// </summary>
        public SkillAttackType skillAttackType;

        /// <summary>
        /// 购买的时候提供多少个武器
        /// </summary>
        public int numPerBuy;
    }
}
