using UnityEngine.UI;

namespace EVL.Views
{
    /// <summary>
    /// A row of a panel's list.
    /// </summary>
    public class BaseElementView : BaseView
    {
        private ScrollRect _scrollRect;

        /// <summary>
        /// Keeps the scroll rect of the list the row was placed in; called once the row has its
        /// parent.
        /// </summary>
        public void UpdateScrollRect()
        {
            _scrollRect = GetComponentInParent<ScrollRect>();
        }
    }
}
