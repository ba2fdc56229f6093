using System;
using UnityEngine;

/// <summary>
/// 玩家的弓。
/// </summary>
[Serializable]
public class WeaponData
{
    /// <summary>
    /// 武器Id
    /// </summary>
    public string id;
    /// <summary>
    /// 技能Id, 多个用 "|" 分隔, 对应 GameData.attackDataList 里的 id
    /// </summary>
    public string skillId;
    /// <summary>
    /// 射出的最小力度
    /// </summary>
    public int minForece;
    /// <summary>
    /// 射出的最大力度
    /// </summary>
    public int maxForece;
    /// <summary>
    /// 最小攻击力
    /// </summary>
    public float minAttackValue;
    /// <summary>
    /// 最大攻击力
    /// </summary>
    public float maxAttackValue;
    /// <summary>
    /// 射出的箭的图片
    /// </summary>
    public Sprite shootTexture;
}
