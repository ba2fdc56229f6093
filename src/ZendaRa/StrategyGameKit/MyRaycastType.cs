namespace ZendaRa.StrategyGameKit
{
    /// <summary> 射线碰撞触发位置类型 </summary>
    
    public enum MyRaycastType
    {
        /// <summary> 不碰撞检测任何一侧 </summary>
        NONE = 0,
        /// <summary> 左侧碰撞检测 </summary>
        SIDE_LEFT = 1,
        /// <summary> 右侧碰撞检测 </summary>
        SIDE_RIGHT = 2,
        /// <summary> 底部碰撞检测 <vlaue>OBJECT_MOVE_STAND、FALLING、HURT</vlaue> </summary>
        FOOT = 4,
        /// <summary> 上面碰撞检测 <vlaue>OBJECT_MOVE_STAND、FALLING、HURT</vlaue> </summary>
        HEAD = 8,
        /// <summary> 左右侧碰撞检测 </summary>
        SIDES =(SIDE_LEFT | SIDE_RIGHT),
        /// <summary> 碰撞所有侧面 </summary>
        ALL =(SIDE_LEFT | SIDE_RIGHT | FOOT | HEAD),
       
        /// <summary>
        /// ANY equals ALL, which is 15, so both names share one value and ToString may return
        /// either name.
        /// </summary>
        ANY = ALL
    }
}
