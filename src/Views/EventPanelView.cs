namespace EVL.Views
{
    /// <summary>
    /// The events, opened from the menu bar.
    /// </summary>
    public class EventPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }
    }
}
