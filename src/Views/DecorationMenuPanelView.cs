namespace EVL.Views
{
    /// <summary>
    /// The lair's decorations, opened from the menu bar.
    /// </summary>
    public class DecorationMenuPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }
    }
}
