using System;

namespace ZendaRa
{
    /// <summary>
    /// 跟随目标时的正交尺寸范围
    /// </summary>
    [Serializable]
    public class CameraMoveToPlayerConfig
    {
        public float orthogMin;
        public float orthogMax;
    }

    /// <summary>
    /// 镜头震动
    /// </summary>
    [Serializable]
    public class CameraShakeConfig
    {
        /// <summary>
        /// 震动时间
        /// </summary>
        public float shakeTime;
    }

    /// <summary>
    /// 镜头拉近 (慢动作)
    /// </summary>
    [Serializable]
    public class ZoomConfig
    {
        /// <summary>
        /// 拉近后多久恢复正常速度
        /// </summary>
        public float zoomTime;
    }
}
