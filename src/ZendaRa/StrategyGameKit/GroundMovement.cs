/*
 * Idle ground movement. Init sets the Ground state, and the animation is always bow_idle. DoMove
 * returns true without moving anything, and gaining or losing control has no effect.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class GroundMovement : Movement
    {
        public override Movement Init(Character character)
        {
            characterState = CharacterState.Ground;
            return base.Init(character);
        }

        public override void GainingControl()
        {

        }

        public override bool LosingControl()
        {
            return false;
        }

        public override AnimationState AnimationState
        {
            get { return AnimationState.bow_idle; }
        }

        public override bool DoMove()
        {
            return true;
        }
    }
}
