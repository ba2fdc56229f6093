/*
 * Drives a pooled 2D character each frame. Update lets an optional AI choose the State, then
 * DoUpdate has TransitionMovementControl decide which child Movement holds control, runs it, and
 * copies its animation priority and state back. Update relies on Initialize having run, because
 * InitMovement collects the Movement components and builds the reused event args and the foot and
 * side raycasters. Velocity is a plain property that movements and the gravity and collision
 * helpers change, clamped from below by terminalVelocity. Position changes go through Translate.
 */
using System;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Character : PoolObject, IMob, IStrategy
    {
        /// <summary>
        /// Extra ray reach past the cast length, used by both side raycasters.
        /// </summary>
        protected const float DefaultSideLookAhead = 0.05f;

        protected BaseInput input;
        /// <summary>
        /// Copied into currentFacingDirection by InitMovement. Values of 0 or less make the side
        /// check test the left ray, and 0 is read as 1 by LastFacedDirection.
        /// </summary>
        [Range(-1f, 1f)]
        public int startFacingDirection = 1;

        [Header("Interactions")]
        public bool continueMovementOnFall;
        /// <summary>
        /// Read only in InitMovement. When set, the transforms of all child Collider2D objects are
        /// cached so SwitchDirection can mirror them.
        /// </summary>
        public bool switchCollidersOnDirectionChange;

        /// <summary>
        /// Lowest allowed Velocity.y; AddVelocity, SetVelocityY and ApplyGravity raise anything
        /// below it to this value.
        /// </summary>
        [HideInInspector]
        public float terminalVelocity = -15.0f;
        /// <summary>
        /// Vertical acceleration per second. ApplyGravity scales it by frame time, so -15 with a
        /// 0.02 s frame adds -0.3 to Velocity.y.
        /// </summary>
        [HideInInspector]
        public float customGravity = -15.0f;

        [Space(10)]
        [Header("Collisions")]
        public LayerMask geometryLayerMask;

        public LayerMask sideLayerMask;
        public AnimationState defaultAnimationState;

        public LayerMask currLayerMask;

        /// <summary>
        /// Checked only in InitMovement and DoFeetCollisions. The foot raycaster that
        /// ApplyFeetCollisions reads exists only if this was set at initialization.
        /// </summary>
        [HideInInspector]
        public bool characterCanFall;

        /// <summary>
        /// Vertical extent of the foot raycaster, paired with feetWidth.
        /// </summary>
        [HideInInspector]
        public float feetHeight;

        /// <summary>
        /// Used twice: as the foot ray's look-ahead, and as the largest gap below the feet that
        /// still counts as grounded.
        /// </summary>
        [HideInInspector]
        public float groundedLookAhead;

        [HideInInspector]
        public float feetWidth;

        /// <summary>
        /// When set at initialization, the left and right raycasters are built; ApplySideCollisions
        /// needs them.
        /// </summary>
        [HideInInspector]
        public bool detectSideCollisions;

        [HideInInspector]
        public float sideHeight;

        /// <summary>
        /// Horizontal reach of the side raycasters (negated for the left one) and the x offset of
        /// RightSidesPosition.
        /// </summary>
        [HideInInspector]
        public float sideWidth;

        /// <summary>
        /// Found on this object by Initialize. When null, Update skips decision making and only
        /// runs movement.
        /// </summary>
        [HideInInspector]
        public AI ai;

        public event EventHandler<AnimationEventArgs> ChangeAnimationState;

        public event EventHandler<System.EventArgs> SwitchFaceDireciton;

        public event EventHandler<System.EventArgs> DamagedEvent;

        public event EventHandler<System.EventArgs> DeadEvent;

        public event EventHandler<System.EventArgs> FireEvent;

        public event EventHandler<System.EventArgs> MoveDistanceEvent;

        public virtual void OnChangeAnimationState()
        {
            if (ChangeAnimationState != null)
            {
                ChangeAnimationState(this, animationEventArgs);
            }
        }

        /// <summary>
        /// Listeners receive null instead of event args.
        /// </summary>
        public virtual void OnSwitchDirection()
        {
            if (SwitchFaceDireciton != null)
            {
                SwitchFaceDireciton(this, null);
            }
        }

        /// <summary>
        /// Refills the single animationEventArgs instance instead of allocating, and only when
        /// someone listens. A listener that keeps the args sees them change on the next state
        /// change.
        /// </summary>
        protected virtual void OnChangeAnimationState(AnimationState state, AnimationState previousState)
        {
            if (ChangeAnimationState != null)
            {
                animationEventArgs.UpdateAnimationEventArgs(state, previousState);
                ChangeAnimationState(this, animationEventArgs);
            }
        }

        public BaseInput Input
        {
            get { return input; }
        }
        protected Transform myTransform;
        protected bool Active = true;
        protected AnimationState animationState;
        protected string overrideState;

        protected AnimationEventArgs animationEventArgs;
        protected DamageInfoEventArgs damageEventArgs;

        /// <summary>
        /// Kept apart from FacingDirection, which comes from the active movement. SwitchDirection
        /// flips this value and the side collision checks read it.
        /// </summary>
        protected int currentFacingDirection;
        protected Transform[] collidersForSwitching;
        protected NoAllocationSmartcast footCollider;
        protected NoAllocationSmartcast rightSideCollider;
        protected NoAllocationSmartcast leftSideCollider;

        protected bool grounded;

        protected Character currentTarget;

        protected int animationPriority;

        /// <summary>
        /// Each slot holds the first matching component InitMovement finds among the children, or
        /// null if there is none.
        /// </summary>
        protected Movement deathMovement;
        protected GroundMovement groundMovement;
        protected Movement airMovement;
        protected DamageMovement damageMovement;
        public DamageMovement DamageMovement
        {
            get { return damageMovement; }
        }

        /// <summary>
        /// The movement DoUpdate runs each frame; it is changed by TransitionMovementControl and
        /// FinishedAttack.
        /// </summary>
        protected Movement activeMovement;

        /// <summary>
        /// Set when an Attacks movement takes control and cleared by FinishedAttack.
        /// </summary>
        protected Movement activeAttack;

        public Movement ActiveAttack
        {
            get { return activeAttack; }
        }

        protected Movement[] movements;
        protected Attacks attacks;

        public Attacks Attacks
        {
            get { return attacks; }
            set { attacks = value; }
        }

        /// <summary>
        /// Remaining push distance and signed push speed, set by PushCharacter and spent by DoPush.
        /// Any side hit sets the distance to zero.
        /// </summary>
        private float pushDistance;
        private float pushSpeed;

        private int currentWeaponCount;
        public int CurrentWeaponCount
        {
            get { return currentWeaponCount; }
        }
        private int maxWeaponCount;
        public int MaxWeaponCount
        {
            get { return maxWeaponCount; }
        }
        private int maxMoveDistance;
        public int MaxMoveDistance
        {
            get { return maxMoveDistance; }
        }
        private int currentMoveDistance;
        public int CurrentMoveDistance
        {
            get { return currentMoveDistance; }
        }

        private WeaponData weaponData;
        public WeaponData WeaponData
        {
            get { return weaponData; }
            set { weaponData = value; }
        }
        /// <summary>
        /// 连续发射了多少发子弹
        /// </summary>
        public virtual int ContinueShootCount
        {
            get;
            private set;
        }
        /// <summary>
        /// 最大血量
        /// </summary>
        public virtual float MaxBlood
        {
            get;
            set;
        }
        /// <summary>
        /// 当前血量
        /// </summary>
        public virtual float Blood
        {
            get;
            set;
        }
        /// <summary>
        /// 最大Heart
        /// </summary>
        public virtual int MaxHeart
        {
            get;
            set;
        }

        public DamageInfo damageInfo;

        private int heart;
        /// <summary>
        /// 当前心
        /// </summary>
        public virtual int Heart
        {
            get { return heart; }
            set { heart = value; }
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private NPCData npcData;
        public NPCData NpcData
        {
            get { return npcData; }
            set { npcData = value; }
        }

        public LineScript line;
        public SmallLineScript smallLine;

        /// <summary>
        /// Does nothing while the game is paused. The AI decides when its timer fires, or otherwise
        /// when it senses something; in a frame where the timer fires, Sense is not called.
        /// </summary>
        private void Update()
        {
            if (TimeManager.Instance.IsPaused)
                return;

            if (ai != null)
            {
                if (ai.UpdateTimer())
                {
                    State = ai.Decide();
                }
                else if (ai.Sense())
                {
                    State = ai.Decide();
                }
            }

            // Runs with or without an AI, so a character without one still moves under its current
            // State.
            DoUpdate();
        }

        public CharacterPartController characterPartController;

        /// <summary>
        /// Stores identity, then sets up movements before binding the AI, so the movement fields
        /// are filled by the time ai.Init receives this character.
        /// </summary>
        public virtual void Initialize(CharacterType characterType, String characterId)
        {
            this.CharacterType = characterType;
            this.CharacterId = characterId;

            characterPartController = GetComponent<CharacterPartController>();
            InitMovement();

            ai = GetComponent<AI>();
            if (ai != null)
            {
                ai.Init(this);
            }

            input = GetComponent<BaseInput>();
            if (input == null)
            {
                // Falls back to the first BaseInput found in the scene when this object has none.
                input = FindObjectOfType<BaseInput>();
            }
        }

        /// <summary>
        /// Collects every Movement under this object and keeps the first of each special kind in
        /// its own field. It calls Init on each one, so every movement is bound to this character
        /// even if one of the same kind came earlier.
        /// </summary>
        protected virtual void InitMovement()
        {
            myTransform = transform;

            movements = GetComponentsInChildren<Movement>();

            for (int i = 0; i < movements.Length; ++i)
            {
                if (movements[i] is Attacks && attacks == null)
                {
                    attacks = (Attacks)movements[i];
                }
                if (movements[i] is DeathMovement && deathMovement == null)
                    deathMovement = movements[i];
                if (movements[i] is GroundMovement && groundMovement == null)
                    groundMovement = (GroundMovement)movements[i];
                if (movements[i] is AirMovement && airMovement == null)
                    airMovement = movements[i];

                if (movements[i] is DamageMovement && damageMovement == null)
                    damageMovement = (DamageMovement)movements[i];
                movements[i].Init(this);
            }

            activeAttack = null;
            // Control starts with the ground movement, which is null when none was found.
            activeMovement = groundMovement;

            // Allocated once here and reused by the event raisers.
            animationEventArgs = new AnimationEventArgs(AnimationState.NONE, AnimationState.NONE);
            damageEventArgs = new DamageInfoEventArgs();

            currentFacingDirection = startFacingDirection;

            if (switchCollidersOnDirectionChange)
            {
                collidersForSwitching = GetComponentsInChildren<Collider2D>().Select(c => c.transform).ToArray();
            }

            if (characterCanFall)
            {
                footCollider = new NoAllocationSmartcast
                {
                    Mob = this,
                    RaycastType = MyRaycastType.FOOT,
                    Extent = new Vector3(feetWidth, feetHeight),
                    Transform = transform,
                    LayerMask = geometryLayerMask,
                    LookAhead = groundedLookAhead
                };
            }

            if (detectSideCollisions)
            {
                rightSideCollider = new NoAllocationSmartcast
                {
                    Mob = this,
                    RaycastType = MyRaycastType.SIDE_RIGHT,
                    Extent = new Vector3(sideWidth, 0.0f),
                    Transform = transform,
                    LayerMask = sideLayerMask,
                    LookAhead = DefaultSideLookAhead
                };

                // Same setup as the right ray except for the extent sign: -sideWidth instead of
                // +sideWidth.
                leftSideCollider = new NoAllocationSmartcast
                {
                    Mob = this,
                    RaycastType = MyRaycastType.SIDE_LEFT,
                    Extent = new Vector3(-sideWidth, 0.0f),
                    Transform = transform,
                    LayerMask = sideLayerMask,
                    LookAhead = DefaultSideLookAhead
                };
            }
        }

        /// <summary>
        /// Control is settled first, so a movement that takes over this frame also moves this
        /// frame. The animation state is copied afterwards so it matches the movement that actually
        /// ran.
        /// </summary>
        protected virtual void DoUpdate()
        {
            TransitionMovementControl();

            // 前进行为
            activeMovement.DoMove();

            // 动画优先级
            animationPriority = activeMovement.AnimationPriority;

            // 动画状态
            AnimationState = activeMovement.AnimationState;
        }

        /// <summary>
        /// Picks the movement that controls this frame in up to four steps. First, the first
        /// enabled Attacks whose WantsAttack is true resets the character, attacks and takes
        /// control; Reset sets State to Default, which the later steps then see. Second, an enabled
        /// active movement whose ForceMaintainControl is true keeps control. Third, each non-attack
        /// movement whose characterState equals State takes over in turn, so the last match wins,
        /// unless the current one's LosingControl returns true, which cancels the switch and ends
        /// the method. Last, only if nothing holds control, ground or air movement is chosen.
        /// </summary>
        protected virtual void TransitionMovementControl()
        {
            for (int i = 0; i < movements.Length; ++i)
            {
                if (movements[i].enabled && movements[i] is Attacks && ((Attacks)movements[i]).WantsAttack())
                {
                    Reset();

                    ((Attacks)movements[i]).Attack();

                    if (activeMovement != movements[i])
                    {
                        // Unlike the state-matching step below, the result of LosingControl is
                        // ignored here, so an attack always takes over.
                        if (activeMovement != null)
                            activeMovement.LosingControl();
                        movements[i].GainingControl();
                        activeMovement = movements[i];
                        activeAttack = movements[i];
                    }

                    break;
                }
            }

            if (activeMovement != null && activeMovement.enabled && activeMovement.ForceMaintainControl())
                return;

            for (int i = 0; i < movements.Length; ++i)
            {
                if (State == movements[i].characterState && !(movements[i] is Attacks) && activeMovement != movements[i])
                {
                    if (activeMovement != null && activeMovement.LosingControl())
                        return;

                    movements[i].GainingControl();
                    activeMovement = movements[i];
                }
            }

            if (activeMovement == null)
            {
                // Ground needs contact and no upward speed; a grounded character that is still
                // rising gets the air movement.
                if (grounded && Velocity.y <= 0)
                {
                    if (activeMovement == groundMovement)
                        return;

                    if (activeMovement != null)
                        activeMovement.LosingControl();
                    groundMovement.GainingControl();
                    activeMovement = groundMovement;
                }
                else
                {
                    if (activeMovement == airMovement)
                        return;

                    if (activeMovement != null)
                        activeMovement.LosingControl();
                    airMovement.GainingControl();
                    activeMovement = airMovement;
                }
            }
        }

        /// <summary>
        /// Negating the local x scale mirrors each cached collider; doing it twice restores it.
        /// </summary>
        protected virtual void SwitchColliders()
        {
            for (int i = 0; i < collidersForSwitching.Length; ++i)
            {
                collidersForSwitching[i].localScale = new Vector3(-collidersForSwitching[i].localScale.x, collidersForSwitching[i].localScale.y, collidersForSwitching[i].localScale.z);
            }
        }
        /// <summary>
        /// 碰撞
        /// </summary>
        protected virtual void DoFeetCollisions()
        {
            // Only apply the feet collisions if we're able to fall
            if (characterCanFall)
            {
                ApplyFeetCollisions();

                // Gravity is added only when the ground check just failed, so Velocity.y does not
                // build up while standing.
                if (!grounded)
                {
                    ApplyGravity();
                }
            }
        }
        /// <summary>
        /// 转向
        /// </summary>
        public virtual void SwitchDirection()
        {
            // The facing flips before the guard, so a dead or uninitialized character still turns
            // but mirrors no colliders, tells no movement and raises no event. A facing of 0 stays
            // 0.
            currentFacingDirection *= -1;

            if (State == CharacterState.Dead || movements == null)
                return;

            if (switchCollidersOnDirectionChange)
            {
                SwitchColliders();
            }

            for (int i = 0; i < movements.Length; ++i)
            {
                movements[i].SwitchDirection();
            }

            OnSwitchDirection();
        }
        /// <summary>
        /// 重置
        /// </summary>
        public virtual void Reset()
        {
            // Returns to the Default state, stops all motion and re-enables the hurtbox collider.
            // TransitionMovementControl calls this before every attack.
            State = CharacterState.Default;
            SetVelocityX(0f);
            SetVelocityY(0f);

            // Only the first CharacterHurtBox among the children is touched.
            CharacterHurtBox hurtBox = gameObject.GetComponentInChildren<CharacterHurtBox>();
            if (hurtBox != null && hurtBox.GetComponent<Collider2D>() != null)
            {
                hurtBox.GetComponent<Collider2D>().enabled = true;
            }
        }

        public virtual void FinishedAttack()
        {
            // Hands control straight back to the ground movement without calling LosingControl or
            // GainingControl on either side.
            activeAttack = null;
            activeMovement = groundMovement;
        }
        /// <summary>
        /// 血量回复
        /// </summary>
        public virtual void Heal(int amount)
        {

        }
        /// <summary>
        /// 伤害
        /// </summary>
        public virtual void Damage(DamageInfo info, float damageAmount)
        {
            // The base version only forwards info to the AI; damageAmount is not read here.
            if (ai != null)
            {
                ai.Damaged(info);
            }
        }

        /// <summary>
        /// The AI and DeadEvent handlers run while State still holds its previous value; only then
        /// is it set to Dead.
        /// </summary>
        public virtual void Kill(DamageInfo info)
        {
            if (ai != null)
            {
                ai.Killed(info);
            }

            if (DeadEvent != null)
            {
                DeadEvent(this, null);
            }

            State = CharacterState.Dead;
        }

        public virtual void Translate(float x, float y, bool applyYTransformsInWorldSpace)
        {
            // Y moves along world up and X along the character's own axis, and the two differ once
            // the transform is rotated.
            if (applyYTransformsInWorldSpace)
            {
                myTransform.Translate(0f, y, 0f, Space.World);
                myTransform.Translate(x, 0f, 0f, Space.Self);
            }
            else
                myTransform.Translate(x, y, 0f, Space.Self);
        }
        /// <summary>
        /// 增加速度
        /// </summary>
        public virtual void AddVelocity(float x, float y)
        {
            // Only the downward speed is clamped; there is no limit on upward or horizontal speed.
            Velocity = new Vector2(Velocity.x + x, Velocity.y + y);

            if (Velocity.y < terminalVelocity)
                Velocity = new Vector2(Velocity.x, terminalVelocity);
        }
        /// <summary>
        /// 设置X速度
        /// </summary>
        public virtual void SetVelocityX(float x)
        {
            Velocity = new Vector2(x, Velocity.y);
        }
        /// <summary>
        /// 设置Y速度
        /// </summary>
        public virtual void SetVelocityY(float y)
        {
            Velocity = new Vector2(Velocity.x, y);
            if (Velocity.y < terminalVelocity)
                Velocity = new Vector2(Velocity.x, terminalVelocity);
        }

        public virtual void AddAnimationState(AnimationState state)
        {
            AnimationState = state;
        }
        /// <summary>
        /// 应用重力
        /// </summary>
        public virtual void ApplyGravity()
        {
            // With customGravity -15, a 0.02 s frame and Velocity.y -14.9, the sum -15.2 is
            // clamped to -15, then the character moves down 0.3 this frame.
            AddVelocity(0f, TimeManager.FrameTime * customGravity);

            if (Velocity.y < terminalVelocity)
                SetVelocityY(terminalVelocity);

            Translate(0f, Velocity.y * TimeManager.FrameTime, false);
        }

        /// <summary>
        /// Casts the foot ray and sets grounded, GroundLayer and Y position. yDist is where the hit
        /// lies relative to the feet length, and it is negative when ground is inside the feet.
        /// With Length 0.33 (the raycaster's fixed value) and look-ahead 0.1, fraction 0.5 gives
        /// 0.215 - 0.33 = -0.115, so the character is grounded and pushed up 0.115. Fraction 0.9
        /// gives 0.057, which is grounded within the 0.1 look-ahead, and the character is pulled
        /// down 0.057 if the active movement snaps to ground.
        /// </summary>
        public virtual void ApplyFeetCollisions()
        {
            float closestYDist = 0f;
            float closestY = float.MaxValue;
            // -1 marks that no ground was found in this call.
            GroundLayer = -1;

            grounded = false;

            var feetRaycast = footCollider.GetRaycastHit();

            if (feetRaycast.collider != null)
            {
                float yDist = (feetRaycast.fraction * (footCollider.Length + footCollider.LookAhead)) - footCollider.Length;
                if (yDist < closestYDist)
                {
                    closestYDist = yDist;
                }

                if (yDist <= groundedLookAhead)
                {
                    grounded = true;

                    if (yDist < closestY)
                    {
                        closestY = yDist;
                    }

                    GroundLayer = feetRaycast.collider.gameObject.layer;
                }
            }

            if (grounded)
            {
                // Only downward speed is cleared, so a character leaving the ground upward keeps
                // its jump speed.
                if (Velocity.y <= 0)
                    SetVelocityY(0f);
            }

            if (closestYDist < 0f)
            {
                Translate(0f, -closestYDist, false);
            }
            else if (grounded && activeMovement.ShouldSnapToGround)
            {
                Translate(0f, -closestY, true);
            }
        }

        /// <summary>
        /// A side is tested when the character faces it or moves toward it; facing 0 tests both.
        /// The deeper overlap wins, and the character is moved out along that side.
        /// </summary>
        public virtual void ApplySideCollisions()
        {
            float maxCorrectionSide = 0f;
            int collisionSide = 0;

            var leftSideRaycast = leftSideCollider.GetRaycastHit();
            var rightSideRaycast = rightSideCollider.GetRaycastHit();

            if (currentFacingDirection <= 0 || Velocity.x < 0)
            {
                if (leftSideRaycast.collider != null)
                {
                    pushDistance = 0f;
                    // The object is distance (length - currentDist) away.  Ex: The object is 5 away, 
                    // with a length of 10. 10 - 5 = 5, we should move this guy 5 units away i.e return 5
                    float currDist = leftSideCollider.Length - leftSideRaycast.fraction * (leftSideCollider.Length + leftSideCollider.LookAhead);
                    if (currDist > maxCorrectionSide)
                    {
                        maxCorrectionSide = currDist;
                        collisionSide = -1;
                    }
                }
            }
            if (currentFacingDirection >= 0 || Velocity.x > 0)
            {
                if (rightSideRaycast.collider != null)
                {
                    pushDistance = 0f;
                    // See comments above
                    float currDist = rightSideCollider.Length - rightSideRaycast.fraction * (rightSideCollider.Length + rightSideCollider.LookAhead);
                    if (currDist > maxCorrectionSide)
                    {
                        maxCorrectionSide = currDist;
                        collisionSide = 1;
                    }
                }
            }

            // If we have a side collision
            if (maxCorrectionSide > 0f)
            {
                // With Length 0.33, look-ahead 0.05 and a right hit at fraction 0.5, currDist is
                // 0.33 - 0.19 = 0.14. The character moves 0.14 left and loses only its rightward
                // speed.
                Translate(-collisionSide * maxCorrectionSide, 0f, false);
                if (collisionSide > 0)
                {
                    if (Velocity.x > 0f)
                        SetVelocityX(0f);
                }
                if (collisionSide < 0)
                {
                    if (Velocity.x < 0f)
                        SetVelocityX(0f);
                }
            }
        }

        #region virtual
        public virtual Transform Transform
        {
            get { return myTransform; }
        }

        /// <summary>
        /// Comes from the active movement, so it needs one in control and can differ from
        /// LastFacedDirection.
        /// </summary>
        public virtual int FacingDirection
        {
            get { return activeMovement.FacingDirection; }
        }

        public virtual AnimationState AnimationState
        {
            get { return animationState; }
            set
            {
                // The event fires before the field is stored, so a handler reading AnimationState
                // still sees the old value. Setting the same value raises nothing.
                if (value != animationState)
                {
                    OnChangeAnimationState(value, animationState);
                    animationState = value;
                }
            }
        }

        public virtual Vector2 Velocity
        {
            get;
            set;
        }

        public virtual Vector2 PreviousVelocity
        {
            get;
            set;
        }

        public virtual CharacterState State
        {
            get;
            set;
        }

        public virtual int LastFacedDirection
        {
            // A stored facing of 0 reads as 1; the setter writes the raw value.
            get { return currentFacingDirection != 0 ? currentFacingDirection : 1; }
            set { currentFacingDirection = value; }
        }

        public virtual Vector3 RightSidesPosition
        {
            // The offset follows facing: at the origin with LastFacedDirection -1, sideWidth 0.5
            // and sideHeight 1, this gives (-0.5, 1, 0).
            get { return transform.position + new Vector3(LastFacedDirection * sideWidth, sideHeight, 0f); }
        }

        public virtual bool Grounded
        {
            get { return grounded; }
        }

        public virtual int GroundLayer
        {
            get;
            protected set;
        }

        public virtual float Gravity
        {
            get { return customGravity; }
        }

        public virtual Movement CurrentMovement
        {
            get { return activeMovement; }
        }


        public virtual float Friction
        {
            get;
            set;
        }

        public virtual Transform CurrentTargetTransform
        {
            get { return currentTarget == null ? null : currentTarget.transform; }
        }

        public virtual Character CurrentTarget
        {
            get { return currentTarget; }
        }

        public virtual string CharacterId
        {
            get;
            set;
        }

        public virtual CharacterType CharacterType
        {
            get;
            set;
        }

        public virtual float DefenceValue
        {
            get;
            set;
        }

        public virtual float AttackValue
        {
            get;
            set;
        }

        public virtual CharacterData CharacterData
        {
            get;
            set;
        }

        public virtual AnimationBridge AnimationBridge
        {
            get;
            set;
        }

        public virtual int SortingOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Stores a signed speed so DoPush covers the distance in the given time: distance 2, time
        /// 0.5 and direction -1 give -4 units per second.
        /// </summary>
        public void PushCharacter(float distance, float time, int direction)
        {
            pushDistance = distance;
            pushSpeed = direction * distance / time;
        }

        private void DoPush()
        {
            // At -4 units per second and a 0.02 s frame, this moves 0.08 left and cuts
            // pushDistance from 2 to 1.92.
            float move = pushSpeed * TimeManager.FrameTime;
            Translate(move, 0.0f, false);

            pushDistance -= Mathf.Abs(move);
        }

        #endregion
    }
}
