/*
 * Shows one henchman's full detail panel. Init fills the 3D preview, grade art, texts and skill
 * block, subscribes to the henchman's ActionType so the select and dismiss controls follow it, and
 * registers UpdateInfo as an update job for the earn, combat and accuracy figures. The
 * HenchmanDetail mode given to Init decides whether paging walks active or idle owned henchmen,
 * whether Dismiss can appear, and whether boosted stats are tinted green. Paging runs
 * ClearDisposables and then re-enters Init, and Close also runs ClearDisposables, so the previous
 * subscription is dropped each time.
 */
using System;
using System.Linq;
using DG.Tweening;
using EVL.Business;
using EVL.Managers;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;

namespace EVL.Views
{
	public class HenchmanDetailPanelView : BasePanelView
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
		public Text SkillLevelText;
		public Text SkillNameText;
		public Text SkillDescriptionText;
		public Button PrevButton;
		public Button NextButton;
		public Text DismissText;
		public Button DismissButton;
		public GameObject DismissBlock;
		public Button SelectButton;

		/// <summary>
		/// Mode set by Init and read again by UpdateInfo, OnActionTypeChanged and the paging
		/// handlers, so Init must set it before it calls them.
		/// </summary>
		private HenchmanDetail _henchmanDetail;

		public UserHenchman UserHenchman { get; set; }

		/// <summary>
		/// Non-null only when the panel is opened to fill a specific spot. In that case Select
		/// replaces Dismiss, and Disable-mode paging passes it along.
		/// </summary>
		public UserHenchmanSpot TargetUserHenchmanSpot { get; set; }

		public void Init(UserHenchman userHenchman,
			HenchmanDetail henchmanDetail = HenchmanDetail.Active,
			UserHenchmanSpot targetUserHenchmanSpot = null)
		{
			UserHenchman = userHenchman;
			TargetUserHenchmanSpot = targetUserHenchmanSpot;
			_henchmanDetail = henchmanDetail;

			ViewManager.CharacterListView.ShowRenderHenchman(UserHenchman.Henchman.HenchmanId, UserHenchman.Henchman.Body,
				"StandIdle", new Vector3(0f, 180f, 0f));

			// Ranks 1 to 3 get silver art and any higher rank gets gold: rank 3 is silver, rank 4
			// is gold.
			HenchmanGradeBar.sprite =
				ViewManager.UIAtlas.GetSprite(userHenchman.Henchman.Rank <= 3 ? "henchman_info_frame_silver" : "henchman_info_frame_gold");
			HenchmanGradeFrameBg.sprite =
				ViewManager.UIAtlas.GetSprite(userHenchman.Henchman.Rank <= 3 ? "henchman_box_frame_silver_bg" : "henchman_box_frame_gold_bg");

			HenchmanTypeIcon.sprite =
				ViewManager.UIAtlas.GetSprite("icon_" + UserHenchman.Henchman.HenchmanType.ToLower() + "_small");
			HenchmanNameText.text = UserService.GetHenchmanText("Name", UserHenchman.HenchmanId);
			HenchmanDescriptionText.text = UserService.GetHenchmanText("Description", UserHenchman.HenchmanId);
			HenchmanLevelText.text = UserService.GetUIText("LevelText") + " " + UserHenchman.Level;
			HenchmanRankText.text = UserHenchman.Henchman.Rank.ToString();
			HenchmanTypeText.text = UserService.GetUIText(UserHenchman.Henchman.HenchmanType + "Text") + " " +
			                        UserService.GetUIText("TypeText");
			HenchmanTypeBg.sprite = ViewManager.UIAtlas.GetSprite("henchman_bg_" + UserHenchman.Henchman.HenchmanType.ToLower());

			// A minion without a skill shows no icon and empty skill texts, also when paged to.
			SkillIcon.gameObject.SetActive(UserHenchman.HenchmanSkill != null);
			SkillNameText.text = SkillLevelText.text = SkillDescriptionText.text = string.Empty;
			if (UserHenchman.HenchmanSkill != null)
			{
				SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(UserHenchman.HenchmanSkill.Icon);
				SkillNameText.text = UserService.GetUIText("HenchmanDetailPanelText1") + " " +
				                     UserService.GetHenchmanText("HenchmanSkillName", UserHenchman.HenchmanId);
				// Skill level 5 is treated as the cap and shows the max label instead of a number.
				if (userHenchman.SkillLevel == 5)
					SkillLevelText.text = UserService.GetUIText("LevelMaxText");
				else
					SkillLevelText.text = "<color=white>" + UserService.GetUIText("LevelText") + "</color> " + UserHenchman.SkillLevel;

				// Placeholders in the localized description become tinted values: [AMOUNT] from
				// the current skill level's Amount, [CLASS] from the type and [RANK] from the
				// rank.
				var skillDescription = UserService.GetOtherText("HenchmanSkillDescription", UserHenchman.HenchmanSkill.HenchmanSkillId);
				skillDescription = skillDescription.Replace("[AMOUNT]",
					"<color=#1ED1D8>" + UserHenchman.HenchmanSkillLevel.Amount + "</color>");
				skillDescription = skillDescription.Replace("[CLASS]", "<color=#1ED1D8>" + UserHenchman.Henchman.HenchmanType + "</color>");
				skillDescription = skillDescription.Replace("[RANK]",
					"<color=#1ED1D8>" + UserHenchman.Henchman.Rank + "</color>");
				SkillDescriptionText.text = skillDescription;
			}

			// The subscription is added before the direct OnActionTypeChanged call, so the buttons
			// are right now and stay right when ActionType changes later.
			AddDisposable(PropertyWeakSubscription.Subscribe(UserHenchman, () => UserHenchman.ActionType, OnActionTypeChanged));
			OnActionTypeChanged();

			if (_henchmanDetail == HenchmanDetail.Active)
			{
				// Paging needs at least two entries, so with a single active henchman both arrows
				// hide.
				PrevButton.gameObject.SetActive(UserService.ActiveHenchmanList.Count > 1);
				NextButton.gameObject.SetActive(UserService.ActiveHenchmanList.Count > 1);
			}
			else if (_henchmanDetail == HenchmanDetail.Disable)
			{
				// Idle mode pages over owned henchmen that hold no spot, so the arrows count only
				// those. Two unassigned owned henchmen show both arrows.
				var count = UserService.UserHenchmanDict.Values
					.Count(x => UserService.GetUserHenchmanSpot(x) == null && x.IsOwned);
				PrevButton.gameObject.SetActive(count > 1);
				NextButton.gameObject.SetActive(count > 1);
			}
			else
			{
				PrevButton.gameObject.SetActive(false);
				NextButton.gameObject.SetActive(false);
			}

			ViewManager.HenchmanCollectionPanelView.UpdateCollectionNotice();
			InvokeCommitDatabase();

			// UpdateInfo is registered as a job and also run once, so the stat texts are filled
			// before the first scheduled update.
			UpdateManager.AddUpdateJob(gameObject, UpdateInfo);
			UpdateInfo();
			RefreshLanguage();
		}

		/// <summary>
		/// Refreshes the four stat texts, with boost tinting only in Active mode. An earn rate is
		/// the earn amount divided by its period, times 60, then cut to a long: earning 50 per
		/// period of 10 gives 300, shown as 300, a slash and the minute word.
		/// </summary>
		public void UpdateInfo()
		{
			EarnCoinText.text = Converters.ShortenNumberText((long)(UserService.GetHenchmanEarnCoin(UserHenchman) /
			                                                        UserHenchman.Henchman.EarnCoinPeriod * 60)) + "/" +
			                    UserService.GetUIText("Minute");
			if (UserService.EarnBoostModifier(UserHenchman) > 1f && _henchmanDetail == HenchmanDetail.Active)
				EarnCoinText.text = "<color=#00ff00>" + EarnCoinText.text + "</color>";

			EarnIntelText.text = Converters.ShortenNumberText((long)(UserService.GetHenchmanEarnIntel(UserHenchman) /
			                                                          UserHenchman.Henchman.EarnIntelPeriod * 60)) +
			                     "/" + UserService.GetUIText("Minute");
			if (UserService.EarnBoostModifier(UserHenchman) > 1f && _henchmanDetail == HenchmanDetail.Active)
				EarnIntelText.text = "<color=#00ff00>" + EarnIntelText.text + "</color>";

			CombatText.text = Converters.ShortenNumberText(UserService.GetCombatMin(UserHenchman)) + "-" +
			                  Converters.ShortenNumberText(UserService.GetCombatMax(UserHenchman));
			if (UserService.CombatModifier(UserHenchman) > 1f && _henchmanDetail == HenchmanDetail.Active)
				CombatText.text = "<color=#00ff00>" + CombatText.text + "</color>";

			// Accuracy is a fraction scaled to percent, so 0.5 becomes 50%. Its highlight fires on
			// any modifier above 0, while the other stats need a modifier above 1.
			AccuracyText.text = (UserService.GetActiveAccuracy(UserHenchman) * 100) + "%";
			if (UserService.AccuracyModifier(UserHenchman) > 0f && _henchmanDetail == HenchmanDetail.Active)
				AccuracyText.text = "<color=#00ff00>" + AccuracyText.text + "</color>";
		}

		/// <summary>
		/// With a target spot the panel is for choosing, so only Select shows. Otherwise an owned
		/// henchman in Active mode gets Dismiss when it can switch, or the blocking overlay when it
		/// cannot. The label text depends on whether ActionType is Disabled.
		/// </summary>
		public void OnActionTypeChanged()
		{
			if (TargetUserHenchmanSpot != null)
			{
				SelectButton.gameObject.SetActive(true);
				DismissButton.gameObject.SetActive(false);
				DismissBlock.SetActive(false);
			}
			else
			{
				SelectButton.gameObject.SetActive(false);
				DismissButton.gameObject.SetActive(UserHenchman.IsOwned && UserHenchman.CanSwitch &&
				                                   _henchmanDetail == HenchmanDetail.Active);
				DismissBlock.SetActive(UserHenchman.IsOwned && !UserHenchman.CanSwitch && _henchmanDetail == HenchmanDetail.Active);

				DismissText.text = UserHenchman.ActionType == "Disabled"
					? UserService.GetUIText("HenchmanDetailPanelText4")
					: UserService.GetUIText("HenchmanDetailPanelText5");
			}
		}

		/// <summary>
		/// ClearDisposables runs before Init, so the ActionType subscription of the henchman being
		/// left is dropped. Active paging re-enters with the default mode and no target spot, while
		/// Disable paging keeps both the mode and the target spot.
		/// </summary>
		public void OnPrevButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ClearDisposables();
			if (_henchmanDetail == HenchmanDetail.Active)
				Init(UserService.GetPrevActiveHenchman(UserHenchman));
			else if (_henchmanDetail == HenchmanDetail.Disable)
				Init(UserService.GetPrevIdleHenchman(UserHenchman), HenchmanDetail.Disable, TargetUserHenchmanSpot);
		}

		public void OnNextButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ClearDisposables();
			if (_henchmanDetail == HenchmanDetail.Active)
				Init(UserService.GetNextActiveHenchman(UserHenchman));
			else if (_henchmanDetail == HenchmanDetail.Disable)
				Init(UserService.GetNextIdleHenchman(UserHenchman), HenchmanDetail.Disable, TargetUserHenchmanSpot);
		}

		/// <summary>
		/// The spot is looked up before DismissHenchman, so the switch menu opens for the spot this
		/// henchman held. The switch tutorial is finished only if it was started.
		/// </summary>
		public void OnDismissButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			Close();
			var targetUserHenchmanSpot = UserService.GetUserHenchmanSpot(UserHenchman);
			UserService.DismissHenchman(UserHenchman);
			if (UserService.IsTutorialStarted("SwitchHenchmanButton"))
				UserService.CheckFinishTutorial("SwitchHenchmanButton");
			ViewManager.SwitchHenchmanMenuPanelView.Show();
			ViewManager.SwitchHenchmanMenuPanelView.Init(targetUserHenchmanSpot);
		}

		public void OnSelectButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			Close();
			ViewManager.SwitchHenchmanMenuPanelView.Close();
			ViewManager.SwitchHenchmanMenuPanelView.RemoveElementView(UserHenchman);
			UserService.AssignHenchman(UserHenchman, TargetUserHenchmanSpot);
		}

		/// <summary>
		/// Tutorial hooks run before Close. The check applies with exactly nine owned henchmen and
		/// the ninth-henchman dialog neither started nor finished. If some spot is empty, that
		/// dialog and both button tutorials are finished at once. If every spot is full, all panels
		/// close and the dialog starts.
		/// </summary>
		public override void OnCloseButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			UserService.CheckFinishTutorial("CloseHenchmanCollectionPanel");
			if (!UserService.IsTutorialFinished("AgentDialog"))
				ViewManager.CloseAllPanel();

			if (!UserService.IsTutorialFinished("NinethHenchmanDialog") && !UserService.IsTutorialStarted("NinethHenchmanDialog"))
				if (UserService.UserHenchmanDict.Values.Count(x => x.IsOwned) == 9)
				{
					if (UserService.UserHenchmanSpotList.Any(x => x.UserHenchman == null))
					{
						UserService.CheckFinishTutorial("NinethHenchmanDialog");
						UserService.CheckFinishTutorial("HenchmanDetailButton");
						UserService.CheckFinishTutorial("SwitchHenchmanButton");
					}
					else
					{
						ViewManager.CloseAllPanel();
						UserService.CheckStartTutorial("NinethHenchmanDialog");
					}
				}

			Close();
		}

		/// <summary>
		/// Clears the subscriptions before the base close, so the handler added in Init is released
		/// along with the panel.
		/// </summary>
		public override void Close(bool transition = true)
		{
			ClearDisposables();
			base.Close(transition);
		}
	}
}
