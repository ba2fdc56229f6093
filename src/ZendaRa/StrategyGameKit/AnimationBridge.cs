/*
 * Drives Spine animations from a Character's animation-state events and reports back to the
 * character when attack clips end. Start finds the Character, subscribes to its
 * ChangeAnimationState event and registers itself on it. Each event sets the skeleton's loop flag
 * and animation name. For attack states it then starts a timer coroutine that calls into
 * character.Attacks after a delay based on the clip length. OnDestroy removes the subscription.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class AnimationBridge : MonoBehaviour
    {
        /// <summary>
        /// Start only looks this up while it is still unassigned, so a value set beforehand is
        /// kept.
        /// </summary>
        protected SkeletonAnimation skeletonAnimation;
        protected Character character;
        public SkeletonAnimation SkeletonAnimation
        {
            get
            {
                return this.skeletonAnimation;
            }
        }

        void Start()
        {
            // The Character must sit on this object or on a parent; otherwise the subscription
            // below throws.
            character = GetComponent<Character>();
            if (character == null)
            {
                character = GetComponentInParent<Character>();
            }
            character.ChangeAnimationState += AnimationStateChanged;



            if (this.skeletonAnimation == null)
                this.skeletonAnimation = gameObject.GetComponent(typeof(SkeletonAnimation)) as SkeletonAnimation;
            this.character.AnimationBridge = this;
        }

        void OnDestroy()
        {
            if (this.character != null)
                this.character.ChangeAnimationState -= this.AnimationStateChanged;
        }

        protected void AnimationStateChanged(object sender, AnimationEventArgs args)
        {
            this.skeletonAnimation.loop = args.Loop;

            string animationToPlay = args.State.ToString();

            // The enum member name is used as the Spine animation name, so each AnimationState
            // name must match an animation in the skeleton data. Setting it puts the clip on track
            // 0, which is where the durations below are read.
            this.skeletonAnimation.AnimationName = animationToPlay;

            switch (args.State)
            {
                // Bow shots and the plain animation state finish 0.2 s after the clip ends: a 0.5
                // s clip calls FinishAttack at 0.7 s.
                case AnimationState.attacking_bow0:
                case AnimationState.animation:
                case AnimationState.bow_fire:
                    StartCoroutine(CountAnimationStop(this.skeletonAnimation.state.GetCurrent(0).animation.duration + 0.2f));


                    break;
                // Melee attack starts wait three clip lengths before calling FinishAttack, which
                // is 1.5 s for a 0.5 s clip.
                case AnimationState.Attack_0:
                case AnimationState.Attacking_Start_45:
                case AnimationState.Attacking_Start_22:
                case AnimationState.Attacking_Start_60:


                    StartCoroutine(CountAnimationStop(
                        this.skeletonAnimation.state.GetCurrent(0).animation.duration * 3));
                    break;

                case AnimationState.bow_preAttack:
                    // After one clip length, the bow draw hands over to
                    // character.Attacks.ReadyAttack.
                    StartCoroutine(FinishReadyAttack(this.skeletonAnimation.state.GetCurrent(0).animation.duration));

                    break;

                default:
                    break;
            }

        }

        IEnumerator FinishReadyAttack(float time)
        {
            yield return new WaitForSeconds(time);
            character.Attacks.ReadyAttack();
        }

        /// <summary>
        /// These coroutines run on this component, so they stop when its object is deactivated or
        /// destroyed, and the callback then never fires.
        /// </summary>
        IEnumerator CountAnimationStop(float time)
        {
            yield return new WaitForSeconds(time);
            character.Attacks.FinishAttack();
         

        }

        IEnumerator ReturnIdle(float time)
        {
            yield return new WaitForSeconds(time);
            character.State = CharacterState.Ground;

        }
    }
}
