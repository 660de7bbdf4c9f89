using System;
using System.Collections;
using UnityEngine;

namespace EVL.Managers
{
    /// <summary>
    /// Shows the effects: each is an object under this manager, at its place, that goes when its
    /// time is up.
    /// </summary>
    public class EffectManager : MonoBehaviour
    {
        /// <summary>
        /// How long an effect stays, in seconds.
        /// </summary>
        public const float EffectTime = 1f;

        /// <summary>
        /// The damage of a hit over the one who takes it, marked when the hit is critical.
        /// </summary>
        public void CombatEffect(Vector3 position, long damage, bool critical)
        {
            Spawn((critical ? "CriticalDamage " : "Damage ") + damage, position, null);
        }

        /// <summary>
        /// Gems pop from the position; onDone runs when the pop ends.
        /// </summary>
        public void UIPopGemEffect(Vector3 position, int amount, Action onDone)
        {
            Spawn("PopGem " + amount, position, onDone);
        }

        public void MassiveCoinEffect()
        {
            Spawn("MassiveCoin", transform.position, null);
        }

        public void MassiveIntelEffect()
        {
            Spawn("MassiveIntel", transform.position, null);
        }

        public void MassiveGemEffect()
        {
            Spawn("MassiveGem", transform.position, null);
        }

        public void MassivePhaseTokenEffect()
        {
            Spawn("MassivePhaseToken", transform.position, null);
        }

        public void Despawn(GameObject effect)
        {
            Destroy(effect);
        }

        private void Spawn(string effectName, Vector3 position, Action onDone)
        {
            var effect = new GameObject(effectName);
            effect.transform.SetParent(transform);
            effect.transform.position = position;
            StartCoroutine(Pop(effect, onDone));
        }

        private IEnumerator Pop(GameObject effect, Action onDone)
        {
            yield return new WaitForSeconds(EffectTime);
            Despawn(effect);
            if (onDone != null)
            {
                onDone();
            }
        }
    }
}
