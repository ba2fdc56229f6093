/*
 * Event payload wrapping a DamageInfo. The parameterless constructor plus
 * UpdateDamageInfoEventArgs let one instance be refilled per hit; Character creates one in
 * InitMovement.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 受伤参数
    /// </summary>
    public class DamageInfoEventArgs : EventArgs
    {
        public DamageInfo DamageInfo
        {
            get;
            protected set;
        }

        public DamageInfoEventArgs()
        { }

        public DamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }

        public virtual void UpdateDamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }
    }
}
