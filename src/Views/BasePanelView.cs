namespace EVL.Views
{
    /// <summary>
    /// A panel of the game's screens; it can ask for the save to be written to disk.
    /// </summary>
    public class BasePanelView : BaseTogglePanelView
    {
        public void InvokeCommitDatabase()
        {
            UserService.CommitDatabase();
        }
    }
}
