using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Serializable settings for one damage box. Projectiles refer to it through damageBoxs.
    /// </summary>
    [Serializable]
    public class DamageBoxData
    {
        /// <summary>
        /// 伤害盒子Id
        /// </summary>
        public string id;
        /// <summary>
        /// 攻击力
        /// </summary>
        public float damageRate;
        /// <summary>
        /// 目标类型
        /// </summary>
        public TargetType targetType;
        /// <summary>
        /// 盒子类型
        /// </summary>
        public BoxType boxType;
        /// <summary>
        /// 盒子偏移量
        /// </summary>
        public Vector3 offset;
        /// <summary>
        /// 盒子大小
        /// </summary>
        public Vector2 boxSize;
        /// <summary>
        /// 特效Id
        /// </summary>
        public string effectId;
        /// <summary>
        /// 特效播放延迟时间
        /// </summary>
        public float effectDelayTime;
        /// <summary>
        /// 伤害延迟时间
        /// </summary>
        public float delayTime;
        /// <summary>
        /// 持续时间
        /// </summary>
        public float duration;
        /// <summary>
        /// 子物体移动时间
        /// </summary>
        public float parentShiftTime;
        /// <summary>
        /// 子物体移动距离
        /// </summary>
        public float parentShift;
        /// <summary>
        /// 是否击飞
        /// </summary>
        public bool canBlastUp;
        /// <summary>
        /// 击飞高度
        /// </summary>
        public float blastUpHeigh;
        /// <summary>
        /// targetShift is applied over targetShiftTime, mirroring the parentShift pair.
        /// </summary>
        public float targetShiftTime;
        public float targetShift;
        public float targetHoldDuration;
        public string targetEffectId;
        public string buffId;
        public string toneId;
        public int restoreEnergy;
    }
}
