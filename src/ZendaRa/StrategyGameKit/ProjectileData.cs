using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Serializable settings for one projectile type.
    /// </summary>
    [Serializable]
    public class ProjectileData
    {
        /// <summary>
        /// 子弹数据ID
        /// </summary>
        public string id;
        /// <summary>
        /// 类型
        /// </summary>
        public ProjectileType projectileType;
        /// <summary>
        /// 目标类型
        /// </summary>
        public TargetType targetType;
        /// <summary>
        /// 子弹的朝向
        /// </summary>
        public ProjectileRotateType projectileRotateType;
        /// <summary>
        /// 碰撞之后的类型
        /// </summary>
        public PassThroughType passThroughType;
        /// <summary>
        /// 子弹发射的偏移值
        /// </summary>
        public Vector3 projectileOffset;
        /// <summary>
        /// 碰撞器偏移
        /// </summary>
        public Vector3 colliderStartOffset;
        /// <summary>
        /// 子弹碰撞器类行
        /// </summary>
        public BoxType boxType;
        /// <summary>
        /// 子弹碰撞器大小
        /// </summary>
        public Vector2 boxSize;
        /// <summary>
        /// 发射角度
        /// </summary>
        public float lauchAngle;
        /// <summary>
        /// 初始偏移
        /// </summary>
        public Vector3 particleStartOffset;
        /// <summary>
        /// 延迟时间
        /// </summary>
        public float delayTime;
        /// <summary>
        /// 射击距离
        /// </summary>
        public float distance;
        /// <summary>
        /// 飞行速度
        /// </summary>
        public float speed;
        /// <summary>
        /// 父节点偏移时间
        /// </summary>
        public float parentShiftTime;
        /// <summary>
        /// Shift amount applied over parentShiftTime.
        /// </summary>
        public float parentShift;
        /// <summary>
        /// 资源路径
        /// </summary>
        public string resourcePath;
        /// <summary>
        /// 伤害盒子的ID
        /// </summary>
        public string damageBoxs;
        /// <summary>
        /// 声音Id
        /// </summary>
        public string toneId;
        /// <summary>
        /// 子弹发射特效
        /// </summary>
        public string launchEffectId;
        /// <summary>
        /// 最大穿刺数量
        /// </summary>
        public int maxPassiveNum;
        /// <summary>
        /// 攻击力
        /// </summary>
        [HideInInspector]
        public float attackValue;
        /// <summary>
        /// OpponentHurtbox rolls damage between attackValue and attackValue2, so attackValue is the
        /// lower end. Both are hidden from the inspector but still serialised.
        /// </summary>
        [HideInInspector]
        public float attackValue2;
    }
}
