/*
 * Runs an enemy character. Initialize loads NPC data by id, caches the child skeleton animation
 * and sets fixed blood and heart values. Damage lowers blood and calls Kill at zero. Kill posts
 * "MonsterKilled", sets the body bone to Follow and snaps the hit angle to 0, 30, 45 or 60
 * degrees. It then plays a non-looping Spine animation named from weapon, part and angle.
 */
using Spine.Unity;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentCharacter : Character
    {
        private SkeletonAnimation skeletonAnimation;
        public override void Initialize(CharacterType characterType, string characterId)
        {
            // The dictionary indexer throws KeyNotFoundException when characterId has no entry.
            NpcData = GameData.Instance.npcDataDictionary[characterId];
            base.Initialize(characterType, characterId);
            // Requires a direct child named "skeleton" that carries a SkeletonAnimation.
            skeletonAnimation = transform.Find("skeleton").GetComponent<SkeletonAnimation>();

            MaxBlood = 0.1f; // max末先写死
            Blood = MaxBlood;
            MaxHeart = 3;
            Heart = MaxHeart;
            State = CharacterState.Ground;
        }

        public override void Damage(DamageInfo info, float damageAmount)
        {
            base.Damage(info, damageAmount);
            Blood -= damageAmount;
            // Only the lower bound matters here. With MaxBlood 0.1, a 0.25 hit gives -0.15, which
            // is floored to 0 and triggers Kill.
            Blood = Mathf.Clamp(Blood, 0, Blood);
            if (Blood <= 0)
            {
                Kill(info);
            }
        }

        public override void Kill(DamageInfo info)
        {
            base.Kill(info);
            Singleton<XJEventManager>.Instance.PostNotification("MonsterKilled", this);

            damageInfo = info;
            string weaponName = info.attackData.name;
            string partName = info.BoneName;

            // Gives the rotation from the projectile direction to +x, with z between 0 and 360,
            // which the clamp then squeezes into 0..60. A velocity of (1,-1) gives 45.
            float angle = Quaternion.FromToRotation(info.damageCauserVelocity, Vector3.right).eulerAngles.z;
            angle = Mathf.Clamp(angle, 0f, 60f);

            if (characterPartController.bodyBone != null)
            {
                characterPartController.bodyBone.mode = Spine.Unity.SkeletonUtilityBone.Mode.Follow;
            }

            // Buckets are below 15 to 0, below 37.5 to 30, below 52.5 to 45, and the rest up to 60
            // to 60. For example, 20 becomes 30.
            if (angle < 15f)
            {
                angle = 0;
            }
            else if (angle < 37.5f)
            {
                angle = 30;
            }
            else if (angle < 52.5f)
            {
                angle = 45;
            }
            else if (angle <= 60f)
            {
                angle = 60;
            }

            // A weapon name of "-1" or null leaves the current animation playing.
            if (weaponName != null && weaponName != "-1")
            {
                skeletonAnimation.loop = false;
                // The float formats without decimals here, giving names such as
                // weaponName_partName_45.
                skeletonAnimation.AnimationName = GetAnimationName(weaponName, partName, ""+angle);
            }
        }

        private string GetAnimationName(string weaponName, string partName, string angle)
        {
            return weaponName + "_" + partName + "_" + angle;
        }
    }
}
