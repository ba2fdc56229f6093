using System;
using UnityEngine;
using ZendaRa;

/// <summary>
/// 头顶苹果的角色 (对手) 的数据; 商店里可以解锁和装备。
/// </summary>
[Serializable]
public class NPCData
{
    private const string KEY_OWN = "npc_own_";

    /// <summary>
    /// 角色Id
    /// </summary>
    public string npcId;
    /// <summary>
    /// 模型: 对手预制体 Prefab/Character/opponent + modelAction ("100".."106"), 也决定受击音效
    /// </summary>
    public string modelAction;
    /// <summary>
    /// 决斗时的命中率, 0..100
    /// </summary>
    public float precision;
    /// <summary>
    /// 解锁需要的广告次数和金币
    /// </summary>
    public ZendaRaObject zendaRaObject;

    /// <summary>
    /// 是否已解锁。存档文件里没有角色的字段, 所以存在 PlayerPrefs 里, 重启后还在。
    /// </summary>
    public bool Own
    {
        get { return PlayerPrefs.GetInt(KEY_OWN + npcId, 0) == 1; }
        set
        {
            PlayerPrefs.SetInt(KEY_OWN + npcId, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
