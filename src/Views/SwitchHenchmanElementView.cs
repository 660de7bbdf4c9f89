/*
 * One row of the switch menu. Init keeps the henchman and the spot it is offered for, sets the
 * head and body sprites, passing -5f to the head and body adjustments, and sets the rank.
 * RefreshLanguage then writes the localized name and level. A click opens the henchman detail
 * panel with HenchmanDetail.Disable and this row's target spot, showing the panel before calling
 * its Init.
 */
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// One henchman offered for a spot in the switch menu.
    /// </summary>
    public class SwitchHenchmanElementView : BaseElementView
    {
        public Image HenchmanHead;
        public Image HenchmanBody;
        public Text HenchmanRankText;
        public Text HenchmanLevelText;
        public Text HenchmanNameText;

        public UserHenchman UserHenchman { get; set; }
        public UserHenchmanSpot TargetUserHenchmanSpot { get; set; }

        public void Init(UserHenchman userHenchman, UserHenchmanSpot targetUserHenchmanSpot)
        {
            UpdateScrollRect();
            UserHenchman = userHenchman;
            // The target spot is kept only to hand to the detail panel on a click.
            TargetUserHenchmanSpot = targetUserHenchmanSpot;
            HenchmanHead.sprite = ViewManager.GetHeadSprite(UserHenchman.Henchman);
            HenchmanBody.sprite = ViewManager.GetBodySprite(UserHenchman.Henchman);
            CommonUIFunction.AdjustCharacterHead(HenchmanHead, -5f);
            CommonUIFunction.AdjustCharacterBody(HenchmanBody, -5f);
            HenchmanRankText.text = UserHenchman.Henchman.Rank.ToString();
            RefreshLanguage();
        }

        public void OnHenchmanButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.HenchmanDetailPanelView.Show();
            ViewManager.HenchmanDetailPanelView.Init(UserHenchman, HenchmanDetail.Disable, TargetUserHenchmanSpot);
        }

        public override void RefreshLanguage()
        {
            HenchmanNameText.text = UserService.GetHenchmanText("Name", UserHenchman.HenchmanId);
            // The LevelText label and the space after it sit inside a white rich-text color tag,
            // so level 7 reads as the white label followed by 7.
            HenchmanLevelText.text = "<color=white>" + UserService.GetUIText("LevelText") + " </color>" + UserHenchman.Level;
            base.RefreshLanguage();
        }
    }
}
