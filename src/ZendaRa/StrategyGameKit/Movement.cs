/*
 * Base class for a character's movements. Init binds a movement to its character and returns the
 * same instance, so creation and setup can be chained. Subclasses override the virtual members
 * they need. The defaults describe a movement that does nothing: facing direction 0, snapping to
 * ground, the IDLE animation, priority 0, and false from DoMove, LosingControl and
 * ForceMaintainControl.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Movement : MonoBehaviour
    {
        [HideInInspector]
        public CharacterState characterState;
        protected Character character;

        public virtual int FacingDirection
        {
            get { return 0; }
        }

        public virtual bool ShouldSnapToGround
        {
            get
            {
                return true;
            }
        }

        public virtual AnimationState AnimationState
        {
            get { return AnimationState.IDLE; }
        }

        public virtual Movement Init(Character character)
        {
            // Subclasses set their own fields before calling this base version.
            this.character = character;
            return this;
        }

        public virtual void Reset()
        {
        }

        public virtual bool DoMove()
        {
            return false;
        }

        public virtual void DoDamage(DamageInfo info)
        {
        }

        public virtual void DoDeath(DamageInfo info)
        {
        }

        public virtual void GainingControl()
        {
        }

        public virtual bool LosingControl()
        {
            return false;
        }

        public virtual void SetDirection(Vector2 direction)
        {

        }

        public virtual void HitCharacter(Character character, DamageInfo info)
        {

        }

        public virtual void SwitchDirection()
        {

        }

        public virtual bool ForceMaintainControl()
        {
            return false;
        }

        public virtual int AnimationPriority
        {
            get { return 0; }
        }
    }
}
