using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 游戏数据: 关卡、角色、武器、金币包和技能, 还有玩家存档和一局的运行数据。
/// 由 ZendaRaFramework.gameDataToLoad 载入 (Data/GameData), 载入后调用 Init。
/// </summary>
public class GameData : XJScriptableObject
{
    public static GameData Instance;

    /// <summary>
    /// 当前选择的模式, 首页点模式按钮时设置
    /// </summary>
    [HideInInspector]
    public GameMode gameMode;

    public ProfileData profileData = new ProfileData();

    [HideInInspector]
    public DataUnion dataUnion;

    /// <summary>
    /// 按 "101".."105" 排列, 下标就是 GameMode (HomeSceneView 按模式下标取解锁分数)
    /// </summary>
    public List<StageData> stageDataList;
    public Dictionary<string, StageData> stageDataDictionary;

    /// <summary>
    /// 第一个是新存档默认装备的角色
    /// </summary>
    public List<NPCData> npcDataList;
    public Dictionary<string, NPCData> npcDataDictionary;

    /// <summary>
    /// 第一把是新存档默认装备的武器
    /// </summary>
    public List<WeaponData> weaponDataList;
    public Dictionary<string, WeaponData> weaponDataDictionary;

    /// <summary>
    /// 商店里的三个金币包, 依次对应 BuyCoin1..3
    /// </summary>
    public List<CoinData> coinDataList;

    /// <summary>
    /// 武器的 skillId 和敌人弓箭手 ("1002") 用的技能
    /// </summary>
    public List<AttackData> attackDataList;
    public Dictionary<string, AttackData> attackDataDictionary;

    /// <summary>
    /// 投射物只有一份数据, 在 StrategyGameData.attackDataConfig 里; 这里直接取那一份,
    /// 所以和 gameDataToLoad 里两者的先后无关。
    /// </summary>
    public Dictionary<string, ProjectileData> projectileDataDictionary
    {
        get { return StrategyGameData.Instance.attackDataConfig.projectileDataDictionary; }
    }

    public override void Init()
    {
        Instance = this;
        dataUnion = new DataUnion();

        stageDataDictionary = stageDataList.ToDictionary(dd => dd.id, dd => dd);
        npcDataDictionary = npcDataList.ToDictionary(dd => dd.npcId, dd => dd);
        weaponDataDictionary = weaponDataList.ToDictionary(dd => dd.id, dd => dd);
        attackDataDictionary = attackDataList.ToDictionary(dd => dd.id, dd => dd);

        // 存档要用到上面的角色和武器
        profileData.Init();
    }
}
