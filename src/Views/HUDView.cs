using UnityEngine;
using UnityEngine.UI;

namespace EVL.Views
{
    /// <summary>
    /// The heads-up display: the buff text and the buttons to the settings and the quests.
    /// </summary>
    public class HUDView : BaseView
    {
        /// <summary>
        /// How far the buff text rises while a menu panel covers the bottom of the screen.
        /// </summary>
        public const float BuffTextRaise = 300f;

        public Text BuffText;

        public void UpdateBuffTextPosition(bool raised)
        {
            var rectTransform = BuffText.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, raised ? BuffTextRaise : 0f);
        }

        public void OnSettingButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.SettingPanelView.Show();
            ViewManager.SettingPanelView.Init();
        }

        public void OnQuestButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.QuestPanelView.Show();
            ViewManager.QuestPanelView.Init();
        }
    }
}
