/*
 * A wind-up before an attack. Init sets the PrepareAttack state and the bow_preAttack_L animation.
 * DoMove keeps the base version, which returns false, and gaining or losing control does nothing.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class PrepareAttackMovement : Movement
    {
        private AnimationState animation;

        public override Movement Init(Character character)
        {
            characterState = CharacterState.PrepareAttack;
            animation = AnimationState.bow_preAttack_L;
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
