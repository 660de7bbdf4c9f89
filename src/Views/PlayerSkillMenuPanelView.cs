namespace EVL.Views
{
    /// <summary>
    /// The player's skills, opened from the menu bar.
    /// </summary>
    public class PlayerSkillMenuPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }
    }
}
