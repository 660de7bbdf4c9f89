// Stands in for the Tapjoy analytics SDK: an event is written to the log instead of being sent.
using UnityEngine;

namespace EVL.Services
{
    public class TapjoyService
    {
        public static void TrackEvent(string eventName)
        {
            Debug.Log("Tapjoy event: " + eventName);
        }
    }
}
