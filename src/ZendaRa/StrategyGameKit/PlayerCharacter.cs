/*
 * Runs the player character: before the base call it loads weapon data for the profile's current
 * weapon id, then sets fixed blood and heart values and caches the same object's LineScript
 * preview, hidden at start.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{

    public class PlayerCharacter : Character
    {
        public override void Initialize(CharacterType characterType, string characterId)
        {
            this.WeaponData = GameData.Instance.weaponDataDictionary[GameData.Instance.profileData.CurrWeaponId];
            base.Initialize(characterType, characterId);

            MaxBlood = 0.1f; // max末先写死
            Blood = MaxBlood;
            MaxHeart = 3;
            Heart = MaxHeart;

            line = this.GetComponent<LineScript>();
            line.Hidden();
        }
    }
}
