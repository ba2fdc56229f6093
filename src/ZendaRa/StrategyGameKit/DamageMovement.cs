/*
 * Movement for the Damage state. Init sets characterState to Damage and the animation to NONE.
 * DoMove reports true without moving the character, control changes do nothing, and LosingControl
 * returns false.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DamageMovement : Movement
    {
        private AnimationState animation;

        public override AnimationState AnimationState
        {
            get { return animation; }
        }

        public override bool DoMove()
        {
            return true;
        }

        public override void GainingControl()
        {

        }

        public override bool LosingControl()
        {
            return false;
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.Damage;
            animation = AnimationState.NONE;
            return base.Init(character);
        }
    }

}
