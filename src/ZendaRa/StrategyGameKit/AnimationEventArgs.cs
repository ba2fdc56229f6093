/*
 * Event data for an animation state change: the new state, the previous state and whether the clip
 * should loop.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class AnimationEventArgs : EventArgs
    {
        public AnimationEventArgs(AnimationState state, AnimationState previousState)
        {
            this.State = state;
        }

        /// <summary>
        /// AnimationBridge uses this member's enum name as the Spine animation name.
        /// </summary>
        public AnimationState State { get; protected set; }
        /// <summary>
        /// 上一种状态
        /// </summary>
        public AnimationState PreviousState { get;protected set; }
        public bool Loop { get; protected set; }


        /// <summary>
        /// Refills this instance in place. Only idle0 and idle0_bow loop; every other state,
        /// animation included, plays once. AnimationBridge copies Loop onto the skeleton.
        /// </summary>
        public virtual void UpdateAnimationEventArgs(AnimationState state, AnimationState previousState)
        {
            this.State = state;
            this.PreviousState = previousState;

            string value = state.AsString();

            switch (state)
            {
                case AnimationState.idle0:
                    this.Loop = true;
                    break;
                case AnimationState.animation:
                    this.Loop = false;
                    break;
              
            
                case AnimationState.idle0_bow:
                    this.Loop = true;
                    break;
                default:
                    this.Loop = false;
                    break;
            }
        }
    }
}
