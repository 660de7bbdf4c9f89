using UnityEngine.UI;

namespace EVL.Views
{
    /// <summary>
    /// A panel's list scroll rect that the panel switches off (enabled) while a tutorial step
    /// points at a row.
    /// </summary>
    public class ToggleScrollRect : ScrollRect
    {
    }
}
