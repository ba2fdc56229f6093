using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Effects have no art: each one is an empty object named after its id that lives for
    /// EFFECT_LIFE_TIME seconds.
    /// </summary>
    public class ParticleManager
    {
        private const float EFFECT_LIFE_TIME = 1f;

        /// <summary>
        /// An empty effectId plays nothing. direction mirrors the effect on x; attachToParent makes
        /// it follow parent.
        /// </summary>
        public void PlayEffect(string effectId, Vector3 position, Transform parent, int direction, bool attachToParent)
        {
            if (string.IsNullOrEmpty(effectId))
            {
                return;
            }

            GameObject effect = new GameObject(effectId);
            effect.transform.position = position;
            effect.transform.localScale = new Vector3(direction, 1, 1);
            if (attachToParent)
            {
                effect.transform.SetParent(parent, true);
            }
            Object.Destroy(effect, EFFECT_LIFE_TIME);
        }
    }
}
