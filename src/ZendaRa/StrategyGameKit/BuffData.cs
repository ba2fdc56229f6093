using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Serializable settings for one buff.
    /// </summary>
    [Serializable]
    public class BuffData
    {
        /// <summary>
        /// 数据Id
        /// </summary>
        public string id;
        /// <summary>
        /// Buff类型
        /// </summary>
        public BuffType buffType;
        /// <summary>
        /// 影响值
        /// </summary>
        public int[] value;
        /// <summary>
        /// 持续时间
        /// </summary>
        public float duration;
        /// <summary>
        /// Tick spacing used alongside duration.
        /// </summary>
        public float interval;
        /// <summary>
        /// 影响效果Id
        /// </summary>
        public string effectId;
        /// <summary>
        /// 技能等级
        /// </summary>
        public int skillLevel;
        /// <summary>
        /// 特效位置偏移
        /// </summary>
        public Vector3 offset;
        /// <summary>
        /// 效果类型
        /// </summary>
        public BuffEffectType buffEffectType;
    }
}
