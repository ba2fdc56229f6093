/*
 * An opponent AI that puts its character on the ground at init, caches the main character, and
 * keeps whatever state the character already has.
 */
using UnityEngine;
using Spine.Unity;
using Spine.Unity.Modules;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentAI : AI
    {
        private SkeletonRagdoll2D skeleton;
        private Transform skeletonRoot;

        protected Character mainCharacter;

        private void OnEnable()
        {
            
        }

        private void OnDisable()
        {
        }

        public override void Init(Character character)
        {
            base.Init(character);
            character.State = CharacterState.Ground;
            // Reset runs after the state is set and re-reads the main character from GameData on
            // each call.
            Reset();
        }

        // Use this for initialization
        void Start()
        {
        }

        //character  reset
        public override void Reset()
        {
            mainCharacter = GameData.Instance.dataUnion.mainCharacter;
        }


        public override void Damaged(DamageInfo info)
        {
        }

        public override void Killed(DamageInfo info)
        {
            CharacterPart part = info.CharacterPart;
        }


        /// <summary>
        /// Returns the current state unchanged, so this AI never moves the character to a new
        /// state.
        /// </summary>
        public override CharacterState Decide()
        {
            return character.State;
        }
    }
}
