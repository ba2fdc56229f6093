using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Brain of a character, handed to it at Initialize. Each frame the character asks
    /// UpdateTimer, then Sense, and calls Decide when either says so; the base never does and
    /// keeps the current state.
    /// </summary>
    public class AI : MonoBehaviour
    {
        protected Character character;

        public virtual void Init(Character character)
        {
            this.character = character;
        }

        public virtual void Reset()
        {
        }

        public virtual void Damaged(DamageInfo info)
        {
        }

        public virtual void Killed(DamageInfo info)
        {
        }

        public virtual CharacterState Decide()
        {
            return character.State;
        }

        public virtual bool UpdateTimer()
        {
            return false;
        }

        public virtual bool Sense()
        {
            return false;
        }
    }
}
