/*
 * Confirmation panel for leaving the game: Init refreshes its localized text, and the yes button
 * plays a click and calls Application.Quit.
 */
using EVL.Business;
using UnityEngine;
using UnityEngine.UI;
namespace EVL.Views {
    public class QuitGamePanelView : BasePanelView
    {
        public void Init()
        {
            this.RefreshLanguage();
        }
        public void OnYesButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Application.Quit();
        }
    }
}
