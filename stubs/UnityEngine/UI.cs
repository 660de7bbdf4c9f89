// Stands in for UnityEngine.UI (Text, Image, Button, InputField, layout groups, ScrollRect) and
// UnityEngine.EventSystems.EventSystem; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        /// <summary>
        /// Leaves the size as it is; Unity resizes the image to its sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class LayoutGroup : Behaviour
    {
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    public class ScrollRect : MonoBehaviour
    {
        public void StopMovement() { }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        private static EventSystem _current;

        // Made on demand, as the scene's event system.
        public static EventSystem current
        {
            get { return _current != null ? _current : _current = new GameObject("EventSystem").AddComponent<EventSystem>(); }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}
