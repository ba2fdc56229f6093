/*
 * An opponent's attack wind-up. Init sets the PrepareAttack state and the prepareAttack_0
 * animation. DoMove is not overridden, so the base version returns false, and control changes do
 * nothing.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentPrepareAttackMovement : Movement
    {
        private AnimationState animation;

        public override Movement Init(Character character)
        {
            characterState = CharacterState.PrepareAttack;
            animation = AnimationState.prepareAttack_0;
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
            get { return animation; }
        }
    }

}
