/*
 * Offers one specific henchman for hire at a gem price. Init pauses the recommend-henchman state,
 * resolves the user's record for the henchman, and shows its render. It then fills grade art,
 * type, texts, skill, per-minute earnings, combat range, base accuracy and price, commits the
 * database and refreshes language. Reject sets the recommend action to "LeaveTransition" and
 * closes. Hire either buys through the gacha call and opens the earned-henchman panel, or opens
 * the gem store. Close clears the pause that Init set.
 */
using System;
using EVL.Business;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
namespace EVL.Views
{
	public class RecommendHenchmanPanelView : BasePanelView
	{
		public Image HenchmanGradeBar;
		public Image HenchmanGradeFrameBg;
		public Image HenchmanTypeIcon;
		public Text HenchmanTypeText;
		public Image HenchmanTypeBg;
		public Text HenchmanNameText;
		public Text HenchmanDescriptionText;
		public Text HenchmanLevelText;
		public Text HenchmanRankText;
		public Text EarnCoinText;
		public Text EarnIntelText;
		public Text CombatText;
		public Text AccuracyText;
		public Image SkillIcon;
		public Text SkillNameText;
		public Text SkillDescriptionText;
		public Text BuyText;
		public Image BuyBackground;
		public Text BuyCurrencyText;
		public UserHenchman UserHenchman { get;set; }
		public void Init(Henchman henchman)
		{
			UserService.UserRecommendHenchman.Paused = true;
			this.UserHenchman = UserService.GetUserHenchman(henchman.HenchmanId);
			ViewManager.CharacterListView.ShowRenderHenchman(this.UserHenchman.Henchman.HenchmanId, this.UserHenchman.Henchman.Body, "StandIdle", new Vector3(0f, 180f, 0f));
			// A rank of 3 or below picks silver art and anything higher picks gold, the same cut
			// the switch row uses.
			this.HenchmanGradeBar.sprite = ViewManager.UIAtlas.GetSprite((UserHenchman.Henchman.Rank <= 3) ? "henchman_info_frame_silver" : "henchman_info_frame_gold");
			this.HenchmanGradeFrameBg.sprite = ViewManager.UIAtlas.GetSprite((UserHenchman.Henchman.Rank <= 3) ? "henchman_box_frame_silver_bg" : "henchman_box_frame_gold_bg");
			// The sprite name uses the lowercased type, so "Combat" becomes "icon_combat_small".
			// The type background below follows the same pattern.
			this.HenchmanTypeIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + this.UserHenchman.Henchman.HenchmanType.ToLower() + "_small");
			this.HenchmanNameText.text = UserService.GetHenchmanText("Name", this.UserHenchman.HenchmanId);
			this.HenchmanDescriptionText.text = UserService.GetHenchmanText("Description", this.UserHenchman.HenchmanId);
			// The level is the literal 1, not the record's Level.
			this.HenchmanLevelText.text = UserService.GetUIText("LevelText") + " 1";
			this.HenchmanRankText.text = this.UserHenchman.Henchman.Rank.ToString();
			// The type label is the localized "<type>Text" entry followed by the localized
			// "TypeText".
			this.HenchmanTypeText.text = UserService.GetUIText(this.UserHenchman.Henchman.HenchmanType + "Text") + " " + UserService.GetUIText("TypeText");
			this.HenchmanTypeBg.sprite = ViewManager.UIAtlas.GetSprite("henchman_bg_" + this.UserHenchman.Henchman.HenchmanType.ToLower());
			// Workers without a skill show no icon and empty skill texts.
			this.SkillIcon.gameObject.SetActive(this.UserHenchman.HenchmanSkill != null);
			this.SkillNameText.text = this.SkillDescriptionText.text = string.Empty;
			if (this.UserHenchman.HenchmanSkill != null)
			{
				this.SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(this.UserHenchman.HenchmanSkill.Icon);
				this.SkillNameText.text = UserService.GetUIText("HenchmanDetailPanelText1") + " " + UserService.GetHenchmanText("HenchmanSkillName", this.UserHenchman.HenchmanId);
				string skillDescription = UserService.GetOtherText("HenchmanSkillDescription", this.UserHenchman.HenchmanSkill.HenchmanSkillId);
				// The placeholders are filled in turn: [AMOUNT] with the skill level's Amount,
				// [CLASS] with the raw type string (not localized), and [RANK] with the rank
				// number.
				skillDescription = skillDescription.Replace("[AMOUNT]", this.UserHenchman.HenchmanSkillLevel.Amount.ToString());
				skillDescription = skillDescription.Replace("[CLASS]", this.UserHenchman.Henchman.HenchmanType);
				skillDescription = skillDescription.Replace("[RANK]", this.UserHenchman.Henchman.Rank.ToString());
				this.SkillDescriptionText.text = skillDescription;
			}
			// The earn amount per EarnCoinPeriod is scaled by 60 and truncated to long: 30 per
			// period of 10 gives 180. The intel line below uses the same formula with its own
			// period.
			this.EarnCoinText.text = Converters.ShortenNumberText((long)(UserService.GetHenchmanEarnCoin(this.UserHenchman, true) / this.UserHenchman.Henchman.EarnCoinPeriod * 60f)) + "/" + UserService.GetUIText("Minute");
			this.EarnIntelText.text = Converters.ShortenNumberText((long)(UserService.GetHenchmanEarnIntel(this.UserHenchman, true) / this.UserHenchman.Henchman.EarnIntelPeriod * 60f)) + "/" + UserService.GetUIText("Minute");
			this.CombatText.text = Converters.ShortenNumberText(UserService.GetCombatMin(this.UserHenchman)) + "-" + Converters.ShortenNumberText(UserService.GetCombatMax(this.UserHenchman));
			// This uses the base accuracy, not the active accuracy used in the quest views: 0.5
			// shows "50%".
			this.AccuracyText.text = (UserService.GetBaseAccuracy(this.UserHenchman) * 100f).ToString() + "%";
			this.BuyCurrencyText.text = Converters.ShortenNumberText(this.UserHenchman.Henchman.RecommendGem);
			this.InvokeCommitDatabase();
			this.RefreshLanguage();
		}
		public void OnRejectButtonClick()
		{
			SoundManager.PlayButtonNegative();
			UserService.UpdateRecommendHenchmanAction("LeaveTransition");
			this.Close(true);
		}
		public void OnHireButtonClick()
		{
			// On success the panel closes first, which also unpauses the recommendation, before
			// the hire runs. The store branch leaves this panel open.
			if (UserService.CanSpendCurrency("Gem", this.UserHenchman.Henchman.RecommendGem))
			{
				SoundManager.PlayButtonBuy();
				this.Close(true);
				string skillName = string.Empty;
				int skillLevel = 0;
				// The gacha call with a fixed henchman id both charges the gems and grants that
				// worker; the skill name and level it returns are not used here.
				UserService.GachaHenchman("Gem", this.UserHenchman.Henchman.RecommendGem, ref skillName, ref skillLevel, this.UserHenchman.Henchman.HenchmanId);
				ViewManager.EarnHenchmanPanelView.Show();
				ViewManager.EarnHenchmanPanelView.Init(this.UserHenchman, false, string.Empty, 0);
				return;
			}
			ViewManager.CurrencyStorePanelView.Show();
			ViewManager.CurrencyStorePanelView.Init("Gem", this.UserHenchman.Henchman.RecommendGem);
		}
		public override void Close(bool transition = true)
		{
			// Every route through Close, including reject and a successful hire, resumes the
			// recommend-henchman state.
			UserService.UserRecommendHenchman.Paused = false;
			this.ClearDisposables();
			base.Close(transition);
		}
	}
}
