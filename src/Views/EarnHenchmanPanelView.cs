/*
 * Init stores the henchman and the skill details, sets the head and body sprites and the rank,
 * shows the skill line only when a skill was raised, and ends in RefreshLanguage. RefreshLanguage
 * reads the stored fields again for the name and the skill line. It relies on Init having set
 * UserHenchman, and after that it can rerun on a language change without a new Init.
 */
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// Shows a henchman just gained. One owned already raises its skill instead, and the panel
    /// names the skill and its new level.
    /// </summary>
    public class EarnHenchmanPanelView : BasePanelView
    {
        public Image HenchmanHead;
        public Image HenchmanBody;
        public Text HenchmanRankText;
        public Text HenchmanNameText;
        public Text SkillText;

        private bool _skillRaised;
        private string _skillName;
        private int _skillLevel;

        public UserHenchman UserHenchman { get; set; }

        public void Init(UserHenchman userHenchman, bool skillRaised, string skillName, int skillLevel)
        {
            UserHenchman = userHenchman;
            _skillRaised = skillRaised;
            _skillName = skillName;
            _skillLevel = skillLevel;
            HenchmanHead.sprite = ViewManager.GetHeadSprite(UserHenchman.Henchman);
            HenchmanBody.sprite = ViewManager.GetBodySprite(UserHenchman.Henchman);
            CommonUIFunction.AdjustCharacterHead(HenchmanHead, 2f);
            CommonUIFunction.AdjustCharacterBody(HenchmanBody, 2f);
            HenchmanRankText.text = UserHenchman.Henchman.Rank.ToString();
            SkillText.gameObject.SetActive(_skillRaised);
            RefreshLanguage();
        }

        public override void RefreshLanguage()
        {
            HenchmanNameText.text = UserService.GetHenchmanText("Name", UserHenchman.HenchmanId);
            // The skill line is filled even while hidden; skill "Speed" at level 3 gives "Speed",
            // the localized LevelText and "3", joined by spaces.
            SkillText.text = _skillName + " " + UserService.GetUIText("LevelText") + " " + _skillLevel;
            base.RefreshLanguage();
        }
    }
}
