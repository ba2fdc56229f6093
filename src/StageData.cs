using System;

/// <summary>
/// 关卡类型, 与 GameMode 一一对应。
/// </summary>
public enum StageType
{
    Classical,
    Move,
    Obstacle,
    Escape,
    Duel,
}

/// <summary>
/// 一个模式的关卡配置, id 为 "101".."105"。
/// </summary>
[Serializable]
public class StageData
{
    /// <summary>
    /// 关卡Id
    /// </summary>
    public string id;
    /// <summary>
    /// 关卡类型
    /// </summary>
    public StageType stageType;
    /// <summary>
    /// 经典模式: 多少秒内没射中苹果, 对手就把苹果吃掉
    /// </summary>
    public float eatAppleTime;
    /// <summary>
    /// 移动模式: 每过一轮, 上下移动的距离增加多少
    /// </summary>
    public float horizontalDeltaTime;
    /// <summary>
    /// 移动模式: 走完一趟用的时间
    /// </summary>
    public float horizontalTotalTime;
    /// <summary>
    /// 逃跑模式: 对手跑到石头前用的时间, 每轮减少 0.08 秒
    /// </summary>
    public float escapeTime;
    /// <summary>
    /// 障碍模式: 障碍物的高度
    /// </summary>
    public float obstacleHeight;
    /// <summary>
    /// 过关奖励的金币
    /// </summary>
    public float finishRewardNum;
    /// <summary>
    /// 解锁这个模式需要的总分 (四个模式最高轮数之和)
    /// </summary>
    public int demandTotalPoint;
}
