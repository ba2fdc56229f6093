/*
 * A pooled projectile that flies under physics and turns contacts into damage boxes.
 * CreateProjectile takes an instance from the pool named by resourcePath, records it in the shared
 * game data, places and rotates it along the shot, and calls Init. Init resets per-flight state,
 * gives the rigidbody its velocity, and lets SetLayerMask choose what the casts see. Each frame,
 * Update runs an overlap test with the projectile's box or circle. Ground calls HitGround and the
 * defence layer calls HitDefence. A new character either stops the projectile with targeted damage
 * boxes or, for DamagePass, is passed through until maxPassiveNum characters have been hit. The
 * Hit methods disable the component, which stops Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Projectile : PoolObject
    {
        /// <summary>
        /// Size of the hit buffer; at most ten colliders are examined per frame.
        /// </summary>
        private const int MAX_HIT = 10;

        protected int targetGroundLayer;
        protected bool isHitDefence;
        /// <summary>
        /// Characters already counted during this flight, by instance ID. The set is cleared
        /// whenever the projectile stops on a character.
        /// </summary>
        protected HashSet<int> targetHashSet;
        protected float duration;
        protected Rigidbody2D rgdbody2D;
        protected SpriteRenderer spriteRenderer;
        /// <summary>
        /// 发出该投射物的角色
        /// </summary>
        protected Character character;
        protected Collider2D collider2D;
        protected ProjectileData projectileData;
        protected RaycastHit2D[] raycastHit2DArray;
        protected string[] damageBoxArray;
        protected int layerMask;
        
        private int groundLayerId;
        private int defenceLayerId;
        /// <summary>
        /// Number of characters passed through so far in DamagePass mode; reset by Init and when
        /// the limit is reached.
        /// </summary>
        private int currPassiveNum;

        protected AttackData attackData;

        public Rigidbody2D Rigidbody2D
        {
            get
            {
                return rgdbody2D;
            }
        }

        public SpriteRenderer SpriteRenderer
        {
            get
            {
                return spriteRenderer;
            }
        }

        public Character Character
        {
            get
            {
                return character;
            }
        }

        public Collider2D Collider2D
        {
            get
            {
                return collider2D;
            }
        }

        public ProjectileData ProjectileData
        {
            get
            {
                return projectileData;
            }
        }

        public AttackData AttackData
        {
            get
            {
                return attackData;
            }
        }

        public override void InitOnce()
        {
            base.InitOnce();
            // Components are looked up only while the cached field is still null, so repeated
            // calls keep the first ones found.
            if (rgdbody2D == null)
            {
                rgdbody2D = GetComponent<Rigidbody2D>();
            }
            if (spriteRenderer == null)
            {
                spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            }
            if (collider2D == null)
            {
                collider2D = GetComponentInChildren<Collider2D>();
            }
        }

        public virtual void Init(ProjectileData projectileData, Character parent, Vector2 shootVector, AttackData attackData)
        {
            enabled = true;
            this.character = parent;
            this.projectileData = projectileData;
            // E.g. distance 30 at speed 15 gives 2 seconds.
            duration = projectileData.distance / projectileData.speed;
            rgdbody2D.bodyType = RigidbodyType2D.Static;
            this.attackData = attackData;
            collider2D.enabled = true;
            defenceLayerId = LayerMask.NameToLayer("Defence");
            currPassiveNum = 0;

            isHitDefence = false;
            // "|"[0] is the '|' character, so e.g. "a|b" becomes two damage box ids. Each id must
            // be a key of damageBoxDataDictionary when LauchDamageBox looks it up, or the lookup
            // throws.
            damageBoxArray = projectileData.damageBoxs.Split("|"[0]);
            if (targetHashSet == null)
            {
                targetHashSet = new HashSet<int>();
            }

            // The velocity is set after the switch to Dynamic, because a Static body does not
            // move.
            rgdbody2D.bodyType = RigidbodyType2D.Dynamic;
            rgdbody2D.velocity = shootVector;

            raycastHit2DArray = new RaycastHit2D[MAX_HIT];

            Transform spriteTrans = transform.Find("sprite");
            if (spriteTrans != null)
            {
                // Shows the shootTexture of the weapon currently selected in the profile; a weapon
                // id missing from weaponDataDictionary throws.
                spriteTrans.GetComponent<SpriteRenderer>().sprite = GameData.Instance.weaponDataDictionary[GameData.Instance.profileData.CurrWeaponId].shootTexture;
            }

            SetLayerMask();
            // Subclasses override SetLayerMask to fill layerMask and targetGroundLayer.
            // groundLayerId is copied only after that call, so the subclass's value is used.
            groundLayerId = targetGroundLayer;
            AudioManager.Instance.PlayTone(projectileData.toneId);

            // Destroys the whole GameObject after 8 seconds, independently of any hit.
            StartCoroutine(DestroySelf(8.0f));
        }

        private IEnumerator DestroySelf(float time)
        {
            yield return new WaitForSeconds(time);
            GameObject.Destroy(gameObject);
        }

        protected virtual void SetLayerMask()
        {

        }

        private void Update()
        {
            if(transform.position.x - Camera.main.transform.position.x >= 15)
            {
            }

            int count = 0;
            // A zero cast distance makes this an overlap test at the current position. The box
            // angle is 0, so the rotation set at creation does not turn it, and a circle uses half
            // of boxSize.x as its radius.
            switch (projectileData.boxType)
            {
                case BoxType.Square:
                    count = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x, transform.position.y), projectileData.boxSize, 0, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
                case BoxType.Circle:
                    count = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), projectileData.boxSize.x / 2, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
            }
            if (count <= 0)
            {
                return;
            }
            int instanceId = 0;
            GameObject hittedGameObject = null;
            for (int i = 0; i < count; i++)
            {
                hittedGameObject = raycastHit2DArray[i].collider.gameObject;
                // Ground is checked first for each result, and the first ground or defence result
                // ends this frame's scan.
                if (hittedGameObject.layer == groundLayerId)
                {
                    HitGround();
                    return;
                }
                // While isHitDefence is true, the scan stops at the first result that is not
                // ground.
                if (isHitDefence)
                {
                    return;
                }
                if (hittedGameObject.layer == defenceLayerId) //投射物触碰防御层（相当于碰到了防御伤害盒）
                {
                    HitDefence(hittedGameObject);
                    return;
                }
                CharacterHurtBox characterHurtBox = hittedGameObject.GetComponent<CharacterHurtBox>();
                // When the projectile targets opponents, the shooter's own hurt boxes are skipped.
                if (projectileData.targetType == TargetType.Opponent && characterHurtBox != null && characterHurtBox.Character == character)
                {
                    continue;
                }
                if (characterHurtBox == null)
                {
                    continue;
                }
                if (characterHurtBox.Character == null)
                {
                    continue;
                }
                instanceId = characterHurtBox.Character.GetInstanceID();
                // A character with several hurt boxes is counted only once per flight.
                if (targetHashSet.Contains(instanceId))
                {
                    continue;
                }
                targetHashSet.Add(instanceId);
                switch (projectileData.passThroughType)
                {
                    case PassThroughType.NotPass:
                        targetHashSet.Clear();
                        // The damage boxes run on ZendaRaFramework.Instance, so their coroutine
                        // belongs to that object and not to this projectile.
                        ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray, characterHurtBox.Character));
                        HitOpponent(characterHurtBox.transform);
                        return;
                    case PassThroughType.DamagePass:
                        // E.g. with maxPassiveNum 3, the first two new characters get untargeted
                        // damage boxes and the projectile keeps flying. The third resets the
                        // count, gets boxes aimed at it, and stops the projectile. A value of 1 or
                        // less stops it on the first character.
                        currPassiveNum++;
                        if (currPassiveNum >= projectileData.maxPassiveNum)
                        {
                            currPassiveNum = 0;
                            targetHashSet.Clear();
                            ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray, characterHurtBox.Character));
                            HitOpponent(characterHurtBox.transform);
                        }else
                        {
                            ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray));
                        }
                        // Only one new character is handled per frame in either mode. Any other
                        // PassThroughType only records the character and keeps scanning.
                        return;
                }

            }
        }

        public static void CreateProjectile(ProjectileData projectileData, Character character, Vector3 basePosition, Vector3 shootVector, int direction, AttackData attackData)
        {
            GameObject projectileObject = ResourceManager.Instance.GetObjectFromPool(projectileData.resourcePath, true, 20, typeof(Projectile), false);
            GameData.Instance.dataUnion.currArrow = projectileObject.transform;
            GameData.Instance.dataUnion.duelState.GoNext();

            // The normalized colliderStartOffset is turned toward the shot direction and scaled by
            // projectileOffset's length. E.g. shooting along (0, 1) with colliderStartOffset (1,
            // 0) and a projectileOffset of length 2 places the projectile at basePosition + (0,
            // 2). A zero colliderStartOffset adds no offset.
            Vector3 colliderOffsetDirection = Quaternion.FromToRotation(Vector3.right, shootVector) * projectileData.colliderStartOffset.normalized;
            projectileObject.transform.position = basePosition + colliderOffsetDirection * projectileData.projectileOffset.magnitude;
            Collider2D collider2D = projectileObject.GetComponent<Collider2D>();
            if (collider2D != null)
            {
                // The collider offset is in local space, so the rotation below also turns it
                // toward the shot.
                collider2D.offset = projectileData.colliderStartOffset;
            }
            projectileObject.transform.rotation = Quaternion.FromToRotation(Vector3.right, shootVector);
            Projectile projectile = projectileObject.GetComponent<Projectile>();
            projectile.Init(projectileData, character, shootVector, attackData);
        }

        protected virtual IEnumerator LauchDamageBox(string[] damageBoxArray, Character target = null)
        {
            // Boxes are created one after another, and each delayTime is waited after the previous
            // box, so the delays add up. E.g. delays of 0.1 and 0.2 spawn the second box 0.3
            // seconds after the hit.
            foreach (string damageBoxId in damageBoxArray)
            {
                DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[damageBoxId];

                if (damageBoxData.delayTime > 0)
                {
                    yield return new WaitForSeconds(damageBoxData.delayTime);
                }
                // Position and facing are read after the wait, so a projectile that is still
                // flying spawns later boxes further along. Direction is 1 for a positive x scale
                // and -1 otherwise.
                Vector3 colliderPosition = transform.position;
                int direction = transform.localScale.x > 0 ? 1 : -1;

                Singleton<ParticleManager>.Instance.PlayEffect(damageBoxData.effectId, colliderPosition, character.transform, direction, false);

                // Passing projectileData makes CreateDamageBox rotate the box to the current
                // velocity, with the velocity's z set to 0.
                DamageBox.CreateDamageBox(damageBoxData, character, colliderPosition, direction, new Vector3(rgdbody2D.velocity.x, rgdbody2D.velocity.y, 0f), projectileData, target, attackData);
            }
        }

        public virtual void HitGround()
        {
            // Disabling the component stops Update, so no more casts run; subclasses can override
            // these reactions.
            enabled = false;
        }

        public virtual void HitOpponent(Transform parent)
        {
            enabled = false;
        }

        protected virtual void HitDefence(GameObject target)
        {
            enabled = false;
        }
    }
}
