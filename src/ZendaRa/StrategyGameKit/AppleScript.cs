using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The apple on a head. isPlayer marks the apple on the player's head, the opponent's target
    /// in Duel; the others are the player's target. The first arrow of the other side entering the
    /// apple's trigger wins the round for its shooter: the apple is taken away and "ShootApple" is
    /// posted once.
    /// </summary>
    public class AppleScript : MonoBehaviour
    {
        public bool isPlayer;

        private bool isShot;

        private void OnTriggerEnter2D(Collider2D other)
        {
            Projectile arrow = other.GetComponentInParent<Projectile>();
            if (isShot || arrow == null || arrow.Character == null)
            {
                return;
            }
            // An arrow never counts on its own shooter's apple.
            if ((arrow.Character.CharacterType == CharacterType.Player) == isPlayer)
            {
                return;
            }

            isShot = true;
            GameData.Instance.dataUnion.winCharacter = arrow.Character;
            GameData.Instance.dataUnion.isPlayerHeadCreate = isPlayer;
            Destroy(gameObject);
            Singleton<XJEventManager>.Instance.PostNotification("ShootApple", this, new EventArgs());
        }
    }
}
