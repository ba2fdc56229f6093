using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The bow's arrow: hits the ground, defence and the other side's characters (not once it has
    /// taken their apple), and stops where it lands. A landing that has not passed the other side's
    /// apple posts "ShootMiss"; a landing of the player's arrow gives the next shot back, and in
    /// Duel each landing moves the turn on.
    /// </summary>
    public class Arrow : Projectile
    {
        private bool isHitApple;
        private int targetLayer;

        protected override void SetLayerMask()
        {
            isHitApple = false;
            targetGroundLayer = LayerMask.NameToLayer("Ground");
            targetLayer = LayerMask.NameToLayer(character.CharacterType == CharacterType.Player ? "Opponent" : "Player");
            layerMask = 1 << targetGroundLayer | 1 << LayerMask.NameToLayer("Defence") | 1 << targetLayer;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            AppleScript apple = other.GetComponent<AppleScript>();
            if (enabled && apple != null && apple.isPlayer != (character.CharacterType == CharacterType.Player))
            {
                isHitApple = true;
                layerMask &= ~(1 << targetLayer);
            }
        }

        public override void HitGround()
        {
            base.HitGround();
            Land(true);
        }

        public override void HitOpponent(Transform parent)
        {
            base.HitOpponent(parent);
            transform.SetParent(parent, true);
            Land(false);
        }

        protected override void HitDefence(GameObject target)
        {
            base.HitDefence(target);
            Land(true);
        }

        private void Land(bool canMiss)
        {
            rgdbody2D.bodyType = RigidbodyType2D.Static;
            if (canMiss && !isHitApple)
            {
                Singleton<XJEventManager>.Instance.PostNotification("ShootMiss", this, new EventArgs());
            }
            if (character.CharacterType == CharacterType.Player)
            {
                GameData.Instance.dataUnion.isPlayerStart = true;
            }
            if (GameData.Instance.gameMode == GameMode.Duel)
            {
                GameData.Instance.dataUnion.duelState.GoNext();
            }
        }
    }
}
