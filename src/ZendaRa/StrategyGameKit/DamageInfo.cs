/*
 * Carries one hit's data from source to target. DamageBox, causer velocity, projectile and attack
 * data are set at construction, and CharacterPart and BoneName are filled in on impact.
 * OpponentHurtbox sets those two, rolls damage from ProjectileData, and forwards the object to
 * Character.Damage.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 伤害信息
    /// </summary>
    public class DamageInfo
    {
        private DamageBox damageBox;

        public DamageInfo(DamageBox damageBox, Vector3 causerVelocity, ProjectileData projectileData, AttackData attackData)
        {
            this.damageBox = damageBox;
            damageCauserVelocity = causerVelocity;
            this.ProjectileData = projectileData;
            this.attackData = attackData;
        }

        public DamageBox DamageBox
        {
            get { return damageBox; }
        }

        public virtual CharacterPart CharacterPart
        {
            get;
            set;
        }

        public virtual string BoneName
        {
            get;
            set;
        }

        public virtual ProjectileData ProjectileData
        {
            get;
            set;
        }

        public virtual Vector3 damageCauserVelocity
        {
            get;
            set;
        }

        public virtual AttackData attackData
        {
            get;
            set;
        }
    }
}
