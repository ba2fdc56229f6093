namespace ZendaRa
{
    /// <summary>
    /// 相机模式
    /// </summary>
    public enum CameraMode
    {
        //***************************************
        //* 关卡相机
        //**************************************
        None,                   /// 禁用相机控制
        /// <summary>
        /// Members are numbered by position from None = 0, so FollowTarget is 1 and ShootKnife is
        /// 5.
        /// </summary>
        FollowTarget,           /// 追随目标
        Shake,                  /// 震动抖动效果
        Zoom,                   /// 缩放效果
        TwoPlayerDuel,          /// 双人对战镜头
        ShootKnife,             /// 射刀镜头
    }
}
