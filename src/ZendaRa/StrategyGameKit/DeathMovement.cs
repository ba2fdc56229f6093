/*
 * Plays a character's death. Init marks the Dead state with idle0 as the animation, and
 * GainingControl runs the effect when this movement takes over. It throws a separate weapon object
 * with physics forces and switches the skeleton to a ragdoll. It then slides the "root/touying"
 * bone 3.8 units left over one second with DOTween, moves every child collider to the
 * "MajorCharacterDeath" layer, and pushes the "shenzi" bone's rigidbody up and to the left. The
 * named child paths must exist, because Find returns null and the chained calls then fail.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity.Modules;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class DeathMovement : Movement
    {
        private AnimationState animation;

        public override Movement Init(Character character)
        {
            characterState = CharacterState.Dead;
            animation = AnimationState.idle0;
            return base.Init(character);
        }

        public override AnimationState AnimationState
        {
            get { return animation; }
        }

        public override void GainingControl()
        {

            // The prefab is loaded from Resources and instantiated each time this runs.
            GameObject deathWeaponPrefab = Resources.Load("Prefab/Weapon/deathWeapon") as GameObject;
            GameObject deathWeapon = GameObject.Instantiate(deathWeaponPrefab);
            deathWeapon.transform.position = transform.Find("skeleton/collider/shenzi").position;
            deathWeapon.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1000, -200));
            deathWeapon.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(-300, 400), deathWeapon.transform.position + new Vector3(5, 0, 0));

            string boneName = "shenzi";
            character.transform.Find("skeleton").GetComponent<SkeletonRagdoll2D>().Apply();
            Transform ragdollRoot = character.transform.Find("skeleton/SkeletonUtility-Root");
            // In Override mode the bone follows its own transform, so the tween below can move it.
            ragdollRoot.Find("root/touying").GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
            Vector3 from = character.transform.Find("skeleton/collider/" + boneName).position;
            // Keeps the bone's x and z but takes the touying bone's current height, so the slide
            // stays level.
            from = new Vector3(from.x, ragdollRoot.Find("root/touying").position.y, from.z);
            ragdollRoot.Find("root/touying").DOMove(from + new Vector3(-3.8f, 0, 0), 1);

            Collider2D[] colliders = character.transform.GetComponentsInChildren<Collider2D>();
            for (int i = 0; i < colliders.Length; i++)
            {
                // After this, none of the character's colliders are on the "Player" or "Opponent"
                // layers that DamageBox builds its cast masks from.
                colliders[i].gameObject.layer = LayerMask.NameToLayer("MajorCharacterDeath");
            }
            // (-1, 1) * 8000 is a force of (-8000, 8000).
            character.transform.Find("skeleton/" + boneName).GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 1) * 8000);
        }
    }

}
