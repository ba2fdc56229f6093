using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 一局游戏的运行数据, 场景、角色和界面之间共用; 不存档。
/// </summary>
public class DataUnion
{
    /// <summary>
    /// 当前第几轮, 从 0 开始
    /// </summary>
    public int currEnterProcess;
    /// <summary>
    /// 这一局得到的金币
    /// </summary>
    public int currCoinReward;
    /// <summary>
    /// 玩家可以射箭 (非决斗模式); 射出后清掉, 下一轮开始时再设置
    /// </summary>
    public bool isPlayerStart;
    /// <summary>
    /// 决斗模式的回合
    /// </summary>
    public DuelState duelState = new DuelState();
    public Character mainCharacter;
    public Character enemyCharacter;
    /// <summary>
    /// 移动/逃跑模式里对手的速度
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// 最后射出的箭
    /// </summary>
    public Transform currArrow;
    /// <summary>
    /// 失败的原因, GameOverView 按它显示标题: 0 射中人, 1 人摔倒, 2 决斗输了, 3 苹果被吃掉
    /// </summary>
    public int specialTrigger;
    public bool isWin;
    /// <summary>
    /// 射中苹果的一方
    /// </summary>
    public Character winCharacter;
    /// <summary>
    /// 下一轮的苹果放在玩家头上
    /// </summary>
    public bool isPlayerHeadCreate;
}
