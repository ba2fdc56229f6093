/*
 * A buff whose periodic action checks that the target character is not Dead.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class BuffCure : Buff
    {
        protected override void DoBuff()
        {
            if(character.State != CharacterState.Dead)
            {
            }
        }
    }
}
