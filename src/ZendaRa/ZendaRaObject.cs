/*
 * Serializable cost data for an in-game item: its type, the ads, gold and diamonds it needs, and
 * hidden ad progress.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class ZendaRaObject
    {
        [Header("游戏内物品数据")]
        public ZendaRaObjectType objectType;
        public int adsNeed;

        [HideInInspector]
        public bool privateAds;
        [HideInInspector]
        public int adsFinished;
        public int goldNeed;
        public int diamondNeed;

        [field: HideInInspector]
        public virtual int AdsFinished { get; set; }
    }

}
