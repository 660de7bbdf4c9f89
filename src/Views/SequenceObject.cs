using UnityEngine;

namespace EVL.Views
{
    /// <summary>
    /// An effect that plays a timed sequence, such as a buff's effect under "BuffEffectParent".
    /// </summary>
    public class SequenceObject : MonoBehaviour
    {
        /// <summary>
        /// Stops the sequence where it is.
        /// </summary>
        public void ClearSequence()
        {
            StopAllCoroutines();
        }
    }
}
