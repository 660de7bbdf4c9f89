/*
 * Shows one candidate henchman row in a quest's switch-henchman list and handles the gem payment
 * that puts that henchman on the quest slot. Init binds the henchman and slot, fills the grade
 * art, name, level, portrait and cost, then calls UpdateHenchmanInfo. The menu panel also calls
 * UpdateHenchmanInfo from its update job to keep the accuracy label current. The row hides itself
 * when its henchman is the one already on the slot.
 */
using EVL.Business;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
namespace EVL.Views {
    public class QuestSwitchHenchmanElementView : BaseElementView
    {
        public Image HenchmanHead;
        public Image HenchmanBody;
        public Image HenchmanGradeBar;
        public Image HenchmanGradeBoxBg;
        public Image HenchmanGradeFrame;
        public Text HenchmanRankText;
        public Text HenchmanLevelText;
        public Text HenchmanNameText;
        public Text AccuracyText;
        public Text SwitchCostText;
        private float _henchmanAccuracy;
        public UserHenchman UserHenchman
        {
            get;
            set;
        }
        public UserQuestSlot UserQuestSlot
        {
            get;
            set;
        }
        public void Init(UserHenchman userHenchman, UserQuestSlot userQuestSlot)
        {
            this.UpdateScrollRect();
            // The row is hidden rather than removed when its henchman id matches the slot's
            // current henchman, so the menu can reuse it on a later Init. The slot's henchman is
            // read here, before the properties are assigned.
            base.gameObject.SetActive(!(userQuestSlot.UserHenchman.HenchmanId == userHenchman.HenchmanId));
            this.UserHenchman = userHenchman;
            this.UserQuestSlot = userQuestSlot;
            // A rank above 3 picks gold art and 3 or below picks silver: rank 4 gets gold and rank
            // 3 gets silver. The next two sprites use the same cut.
            this.HenchmanGradeFrame.sprite = ViewManager.UIAtlas.GetSprite((this.UserHenchman.Henchman.Rank > 3) ? "henchman_frame_gold" : "henchman_frame_silver");
            this.HenchmanGradeBar.sprite = ViewManager.UIAtlas.GetSprite((this.UserHenchman.Henchman.Rank > 3) ? "henchman_box_frame_gold" : "henchman_box_frame_silver");
            this.HenchmanGradeBoxBg.sprite = ViewManager.UIAtlas.GetSprite((this.UserHenchman.Henchman.Rank > 3) ? "henchman_box_frame_gold_bg" : "henchman_box_frame_silver_bg");
            this.HenchmanRankText.text = this.UserHenchman.Henchman.Rank.ToString();
            this.HenchmanNameText.text = UserService.GetHenchmanText("Name", this.UserHenchman.HenchmanId);
            // Rich-text tags color only the localized label white; the level number follows
            // outside the tag.
            this.HenchmanLevelText.text = "<color=white>" + UserService.GetUIText("LevelText") + " </color> " + this.UserHenchman.Level.ToString();
            this.HenchmanHead.sprite = ViewManager.GetHeadSprite(this.UserHenchman.Henchman);
            this.HenchmanBody.sprite = ViewManager.GetBodySprite(this.UserHenchman.Henchman);
            CommonUIFunction.AdjustCharacterHead(this.HenchmanHead, -5f);
            CommonUIFunction.AdjustCharacterBody(this.HenchmanBody, -5f);
            // The shown cost reads the same config key that OnSwitchButtonClick checks and passes
            // to the store, so the label and the check agree.
            this.SwitchCostText.text = UserService.GetGeneralConfig("QuestSelectHenchmanGem").ToString();
            this.UpdateHenchmanInfo();
        }
        public void UpdateHenchmanInfo()
        {
            // The active accuracy (flag false) is raised to the quest's OverrideAccuracy when that
            // is higher: 0.4 active with a 0.6 override displays "60%".
            this._henchmanAccuracy = UserService.GetActiveAccuracy(this.UserHenchman, false);
            if (this.UserQuestSlot.Quest != null && this.UserQuestSlot.Quest.OverrideAccuracy > this._henchmanAccuracy)
            {
                this._henchmanAccuracy = this.UserQuestSlot.Quest.OverrideAccuracy;
            }
            this.AccuracyText.text = (this._henchmanAccuracy * 100f).ToString() + "%";
            // Green depends only on a positive accuracy modifier, not on whether the override was
            // applied.
            if (UserService.AccuracyModifier(this.UserHenchman) > 0f)
            {
                this.AccuracyText.text = "<color=#00ff00>" + this.AccuracyText.text + "</color>";
            }
        }
        public void OnSwitchButtonClick()
        {
            // When the gem check passes, the menu closes first, then the slot gets this henchman
            // and the quest panel redraws that slot. Otherwise the currency store opens with "Gem"
            // and the required amount.
            if (UserService.CanSpendGem(UserService.GetGeneralConfig("QuestSelectHenchmanGem")))
            {
                SoundManager.PlayButtonGem();
                ViewManager.QuestSwitchHenchmanMenuPanelView.Close(true);
                UserService.SelectQuestSlotHenchman(this.UserQuestSlot, this.UserHenchman);
                ViewManager.QuestPanelView.RefreshQuestSlotHenchman(this.UserQuestSlot);
                return;
            }
            ViewManager.CurrencyStorePanelView.Show();
            ViewManager.CurrencyStorePanelView.Init("Gem", UserService.GetGeneralConfig("QuestSelectHenchmanGem"));
        }
    }
}
