/*
 * Links a hurtbox object to the Character found on it or its parents at Start. Hits arrive through
 * the overridable Damage, whose base version does nothing.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    public class CharacterHurtBox : MonoBehaviour, IHurtable {
        public CharacterPart part;
        protected Character character;
        public virtual Character Character => character;
        private void Awake () { }
        // Use this for initialization
        private void Start () {
            if (character == null)
                character = this.gameObject.GetComponentInParent<Character> ();

            if (character == null) {
                Debug.LogError ("Unable to find Enemy for EnemyHurtBox");
            }
        }
        public virtual void Damage (DamageInfo info) { }
    }
}
