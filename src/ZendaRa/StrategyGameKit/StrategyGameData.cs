/*
 * Holds the attack data and turns its two lists into id lookups when Init runs. Init sets the
 * static Instance before filling them, and both dictionaries stay null until it has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 战斗数据: 伤害盒子和投射物。由 ZendaRaFramework.gameDataToLoad 载入 (Data/StrategyGameData),
    /// 载入后调用 Init。GameData.projectileDataDictionary 也是这里的投射物。
    /// </summary>
    public class StrategyGameData : XJScriptableObject
    {
        public static StrategyGameData Instance;

        public AttackDataConfig attackDataConfig;

        public override void Init()
        {
            Instance = this;
            attackDataConfig.Init();
        }
    }

    /// <summary>
    /// 攻击用到的伤害盒子和投射物, 按 id 查找。
    /// </summary>
    [Serializable]
    public class AttackDataConfig
    {
        public List<DamageBoxData> damageBoxDataList;
        public Dictionary<string, DamageBoxData> damageBoxDataDictionary;

        public List<ProjectileData> projectileDataList;
        public Dictionary<string, ProjectileData> projectileDataDictionary;

        public void Init()
        {
            // ToDictionary throws ArgumentException on a repeated id and on a null id, so each
            // list's ids must be set and unique.
            damageBoxDataDictionary = damageBoxDataList.ToDictionary(dd => dd.id, dd => dd);
            projectileDataDictionary = projectileDataList.ToDictionary(dd => dd.id, dd => dd);
        }
    }
}
