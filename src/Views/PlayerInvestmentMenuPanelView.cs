namespace EVL.Views
{
    /// <summary>
    /// The investments menu of the menu bar; its buy button opens the stock and resource panel.
    /// </summary>
    public class PlayerInvestmentMenuPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }

        public void OnBuyPlayerInvestmentButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.BuyPlayerInvestmentPanelView.Show();
            ViewManager.BuyPlayerInvestmentPanelView.Init();
            // The next step is closing the buy panel, whose close button then starts the quest
            // dialog.
            if (UserService.IsTutorialStarted("BuyPlayerInvestmentButton"))
            {
                UserService.CheckFinishTutorial("BuyPlayerInvestmentButton");
                UserService.CheckStartTutorial("CloseBuyPlayerInvestmentPanel");
            }
        }
    }
}
