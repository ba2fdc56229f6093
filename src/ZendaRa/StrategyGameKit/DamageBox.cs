/*
 * A pooled hit area that damages the characters overlapping it. CreateDamageBox takes an object
 * from the "damage_box" pool, places and rotates it, and calls Init. Init picks the physics layer
 * mask from the attacker's side and the target type, plays the sound, and schedules the return to
 * the pool. While the box is alive, Update runs an overlap cast each frame and damages each
 * character at most once, tracked in targetHashSet by instance ID. The set is cleared whenever the
 * box goes back to the pool, so a reused box starts empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    public class DamageBox : PoolObject
    {
        /// <summary>
        /// Size of the hit buffer. The non-allocating casts report at most this many colliders per
        /// frame; characters beyond that can still be hit in a later frame.
        /// </summary>
        private const int MAX_HIT = 10;
        protected float duration;
        /// <summary>
        /// Instance IDs of characters this box has already damaged. The set is created once and
        /// kept across pool reuse.
        /// </summary>
        protected HashSet<int> targetHashSet;
        protected DamageBoxData damageBoxData;
        protected ProjectileData projectileData;
        protected Character character;
        protected Vector3 damageCauserVelocity;
        protected AttackData attackData;
        protected RaycastHit2D[] raycastHit2DArray;
        protected int layerMask;

        private Character projectileTarget;

        public DamageBoxData DamageBoxData
        {
            get
            {
                return damageBoxData;
            }
        }

        public ProjectileData ProjectileData
        {
            get
            {
                return projectileData;
            }
        }

        public Character Character
        {
            get
            {
                return character;
            }
        }

        public Vector3 DamageCauserVelocity
        {
            get
            {
                return damageCauserVelocity;
            }
        }

        public AttackData AttackData
        {
            get
            {
                return attackData;
            }
        }

        public virtual void Init(DamageBoxData damageBoxData, Character parent, Vector3 damageCauserVelocity, ProjectileData projectileData, Character target, AttackData attackData)
        {
            this.projectileData = projectileData;
            this.damageCauserVelocity = damageCauserVelocity;
            // Used only by NearestOpponent boxes to choose which character ends the box.
            projectileTarget = target;
            this.attackData = attackData;
            raycastHit2DArray = new RaycastHit2D[MAX_HIT];
            character = parent;

            this.damageBoxData = damageBoxData;
            duration = damageBoxData.duration;

            if(targetHashSet == null)
            {
                targetHashSet = new HashSet<int>();
            }
            // Masks are chosen relative to the attacker: Opponent targets mean the other side's
            // layer, and Myself or Teammate mean the attacker's own layer. E.g. a Player box aimed
            // at Opponent uses only the "Opponent" layer bit, while All combines both bits.
            if(character.CharacterType == CharacterType.Player)
            {
                switch(damageBoxData.targetType)
                {
                    case TargetType.Opponent:
                    case TargetType.NearestOpponent:
                        layerMask = 1 << LayerMask.NameToLayer("Opponent");
                        break;
                    case TargetType.Myself:
                    case TargetType.Teammate:
                        layerMask = 1 << LayerMask.NameToLayer("Player");
                        break;
                    case TargetType.All:
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Opponent");
                        break;
                }
            }else if(character.CharacterType == CharacterType.Opponent)
            {
                switch (damageBoxData.targetType)
                {
                    case TargetType.Opponent:
                    case TargetType.NearestOpponent:
                        layerMask = 1 << LayerMask.NameToLayer("Player");
                        break;
                    case TargetType.Myself:
                    case TargetType.Teammate:
                        layerMask = 1 << LayerMask.NameToLayer("Opponent");
                        break;
                    case TargetType.All:
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Opponent");
                        break;
                }
            }
            AudioManager.Instance.PlayTone(damageBoxData.toneId);
            // Remove runs after duration seconds, whether or not anything was hit.
            StartCoroutine(Remove());

        }

        IEnumerator Remove()
        {
            yield return new WaitForSeconds(duration);
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
            // Clearing after the pool return keeps a reused box from skipping characters that were
            // hit in its previous use.
            targetHashSet.Clear();
        }

        private void Update()
        {
            int count = 0;
            switch(damageBoxData.boxType)
            {
                case BoxType.Square:
                    // A zero distance along Vector2.zero makes this an overlap test at the current
                    // position. The angle is 0, so the transform's rotation does not turn the
                    // tested box.
                    count = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x, transform.position.y), damageBoxData.boxSize, 0, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
                case BoxType.Circle:
                    // The radius is half the box width; e.g. boxSize (3, 3) gives radius 1.5.
                    count = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), damageBoxData.boxSize.x/2, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
            }
            if(count <= 0)
            {
                return;
            }
            int instanceId = 0;
            for(int i = 0; i < count; i++)
            {
                CharacterHurtBox characterHurtBox = raycastHit2DArray[i].collider.gameObject.GetComponent<CharacterHurtBox>();
                // When the box targets opponents, the attacker's own hurt boxes are skipped.
                if(damageBoxData.targetType == TargetType.Opponent && characterHurtBox != null && characterHurtBox.Character == character)
                {
                    continue;
                }
                if(characterHurtBox == null)
                {
                    continue;
                }
                if(characterHurtBox.Character == null)
                {
                    continue;
                }
                instanceId = characterHurtBox.Character.GetInstanceID();
                // A character with several hurt boxes, or one that stays inside the box over many
                // frames, is damaged only once.
                if (targetHashSet.Contains(instanceId))
                {
                    continue;
                }
                targetHashSet.Add(instanceId);
                DamageInfo damageInfo = null;
                // A NearestOpponent box that reaches the projectile's target, or any new character
                // when there is no target, deals its damage, goes straight back to the pool and
                // stops scanning.
                if(damageBoxData.targetType == TargetType.NearestOpponent)
                {
                    //投掷伤害的目标由该伤害的来源决定
                    if(projectileTarget == null || characterHurtBox.Character == projectileTarget)
                    {
                        damageInfo = new DamageInfo(this, damageCauserVelocity, projectileData, attackData);

                        characterHurtBox.Damage(damageInfo);
                        ResourceManager.Instance.ReturnObjectToPool(gameObject);
                        targetHashSet.Clear();
                        DealWithBuffIfExist(characterHurtBox.Character);
                        return;
                    }
                }
                damageInfo = new DamageInfo(this, damageCauserVelocity, projectileData, attackData);

                characterHurtBox.Damage(damageInfo);

                DealWithBuffIfExist(characterHurtBox.Character);
            }
        }

        /// <summary>
        /// Called with each damaged character after its damage has been applied.
        /// </summary>
        protected void DealWithBuffIfExist(Character character)
        {
        }

        public static void CreateDamageBox(DamageBoxData damageBoxData, Character character, Vector3 basePosition, int direction, Vector3 projectileVelocity, ProjectileData projectileData = null, Character target = null, AttackData attackData = null)
        {
            GameObject damageBoxObj = ResourceManager.Instance.GetObjectFromPool("damage_box", true, 5, typeof(DamageBox), true);
            damageBoxObj.transform.localPosition = Vector3.zero;
            damageBoxObj.transform.localRotation = Quaternion.identity;
            if(damageBoxObj != null)
            {
                if (projectileData != null) //如果是投掷伤害，伤害盒旋转角度与投射物方向一致
                {
                    // E.g. a projectile velocity of (0, 5) turns the box 90 degrees from its
                    // default facing to the right.
                    damageBoxObj.transform.rotation = Quaternion.FromToRotation(Vector3.right, projectileVelocity.normalized);
                }
                // The offset's x is mirrored by direction (1 or -1); e.g. offset (2, 1, 0) with
                // direction -1 places the box 2 units left of basePosition and 1 unit up.
                damageBoxObj.transform.position = basePosition + new Vector3(direction * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
                damageBoxObj.GetComponent<DamageBox>().Init(damageBoxData, character, projectileVelocity, projectileData, target, attackData);
            }
        }
    }
}
