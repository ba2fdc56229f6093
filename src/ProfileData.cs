/*
 * Keeps the player's save as one protobuf message that Init loads once and that is written back to
 * the file in full after every property set. Init must run after GameData's weapon and character
 * lists are loaded, because it seeds a new save from their first entries before handing the file
 * name to the base class's Initialize. The Coin and VideoNum setters also raise goldRefreshEvent
 * and adsRefreshEvent after the write. Only IsUseGuideLine comes from the serialized field instead
 * of the protobuf, so it is never saved.
 */
using System;
using System.IO;
using Google.Protobuf;
using UnityEngine;
using ZendaRa;

/// <summary>
/// 玩家存档: 以 ProFileDataProtobuf 存在 Application.persistentDataPath/ProfileData.bytes,
/// 每次修改都立刻写入。由 GameData.Init 初始化。
/// </summary>
[Serializable]
public class ProfileData : XJProtobufHelper
{
    private const string FILE_NAME = "ProfileData.bytes";

    /// <summary>
    /// 金币变化
    /// </summary>
    public event Action goldRefreshEvent;
    /// <summary>
    /// 广告次数变化
    /// </summary>
    public event Action adsRefreshEvent;

    /// <summary>
    /// 是否使用瞄准辅助线, 数据里配置, 不存档
    /// </summary>
    [SerializeField]
    private bool isUseGuideLine;

    private ProFileDataProtobuf protobuf;

    public override void Init()
    {
        // 新存档装备数据里的第一把武器和第一个角色; 已有存档时 Initialize 读出的值会覆盖它们
        protobuf = new ProFileDataProtobuf();
        // Index 0 needs at least one weapon and one character in GameData, so its lists must be
        // loaded first.
        protobuf.CurrWeaponId = GameData.Instance.weaponDataList[0].id;
        protobuf.CurrCharacterId = GameData.Instance.npcDataList[0].npcId;
        Initialize(FILE_NAME);

        // 装备着的角色总是已拥有的, 新存档的第一个角色就是这样解锁的
        GameData.Instance.npcDataDictionary[protobuf.CurrCharacterId].Own = true;
    }

    public override void ReadFromProtobuf()
    {
        // Replaces the whole message with what the file holds, including the defaults set in Init.
        protobuf = ProFileDataProtobuf.Parser.ParseFrom(File.ReadAllBytes(protobufFilePath));
    }

    public override void WriteToProtobuf()
    {
        // Writes the full message every time, replacing the file's earlier contents.
        File.WriteAllBytes(protobufFilePath, protobuf.ToByteArray());
    }

    public int Coin
    {
        get { return protobuf.Coin; }
        set
        {
            protobuf.Coin = value;
            WriteToProtobuf();
            // The event is null while nothing has subscribed. It fires after the write, so a
            // handler that reads Coin gets the stored value.
            if (goldRefreshEvent != null)
            {
                goldRefreshEvent();
            }
        }
    }

    /// <summary>
    /// 看过的广告次数, 可以用来解锁角色
    /// </summary>
    public int VideoNum
    {
        get { return protobuf.VideoNum; }
        set
        {
            protobuf.VideoNum = value;
            WriteToProtobuf();
            if (adsRefreshEvent != null)
            {
                adsRefreshEvent();
            }
        }
    }

    public string CurrWeaponId
    {
        get { return protobuf.CurrWeaponId; }
        set
        {
            protobuf.CurrWeaponId = value;
            WriteToProtobuf();
        }
    }

    public string CurrCharacterId
    {
        get { return protobuf.CurrCharacterId; }
        set
        {
            protobuf.CurrCharacterId = value;
            WriteToProtobuf();
        }
    }

    /// <summary>
    /// 已解锁到第几个模式 (GameMode 的下标), 0 为只有经典模式
    /// </summary>
    public int CurrUnlockMode
    {
        get { return protobuf.CurrUnlockMode; }
        set
        {
            protobuf.CurrUnlockMode = value;
            WriteToProtobuf();
        }
    }

    public int MaxClassicalStageNum
    {
        get { return protobuf.MaxClassicalStageNum; }
        set
        {
            protobuf.MaxClassicalStageNum = value;
            WriteToProtobuf();
        }
    }

    public int MaxMoveStageNum
    {
        get { return protobuf.MaxMoveStageNum; }
        set
        {
            protobuf.MaxMoveStageNum = value;
            WriteToProtobuf();
        }
    }

    public int MaxObstacleStageNum
    {
        get { return protobuf.MaxObstacleStageNum; }
        set
        {
            protobuf.MaxObstacleStageNum = value;
            WriteToProtobuf();
        }
    }

    public int MaxEscapeStageNum
    {
        get { return protobuf.MaxEscapeStageNum; }
        set
        {
            protobuf.MaxEscapeStageNum = value;
            WriteToProtobuf();
        }
    }

    /// <summary>
    /// 买了去广告
    /// </summary>
    public bool IsBuyAds
    {
        get { return protobuf.IsBuyADS; }
        set
        {
            protobuf.IsBuyADS = value;
            WriteToProtobuf();
        }
    }

    /// <summary>
    /// There is only a getter, and the value comes from the serialized field, so the protobuf never
    /// carries it.
    /// </summary>
    public bool IsUseGuideLine
    {
        get { return isUseGuideLine; }
    }
}
