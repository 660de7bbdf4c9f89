/*
 * Renders one henchman spot as a list row. Init stores the spot, and Resubscribe binds the row to
 * it, showing the empty container when the spot has no henchman. For a filled spot, Resubscribe
 * sets the grade art and name and subscribes to the henchman's Level, ActionType and
 * ActionRemainTime. Their handlers redraw the stats, upgrade controls, the wounded, quest or
 * normal state, and the heal cost. A change of the spot's HenchmanId calls Resubscribe again, the
 * spot's Show flag drives the row's visibility, and the buttons open panels, buy upgrades or pay
 * gems to recover.
 */
using System;
using EVL.Business;
using EVL.Managers;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;

namespace EVL.Views
{
	public class HenchmanElementView : BaseElementView
	{
		public GameObject HenchmanContainer;
		public GameObject EmptyContainer;
		public Image HenchmanHead;
		public Image HenchmanBody;
		public Image HenchmanGradeFrame;
		public Image HenchmanGradeBar;
		public Image HenchmanGradeBoxBg;
		public Text HenchmanRankText;
		public Text HenchmanLevelText;
		public Text HenchmanNameText;
		public GameObject NormalContainer;
		/// <summary>
		/// Gem price last computed while the henchman was wounded. OnRecoverButtonClick charges
		/// this cached value, which is the same one shown in RecoverCostText.
		/// </summary>
		private int _healGem;
		public Text AccuracyText;
		public Image MainStatIcon;
		public Text MainStatText;
		public Text UpgradeText;
		public Text UpgradeCostText;
		public Image UpgradeBackground;
		public Button UpgradeButton;
		public Image UpgradeCostIcon;
		public GameObject MaxBlock;
		public GameObject WoundedContainer;
		public Text RemainTimeText;
		public Text RecoverCostText;
		public GameObject QuestContainer;

		public UserHenchmanSpot UserHenchmanSpot { get; set; }
		public UserHenchman UserHenchman { get; set; }

		public void Init(UserHenchmanSpot userHenchmanSpot)
		{
			UpdateScrollRect();

			UserHenchmanSpot = userHenchmanSpot;

			Resubscribe();
		}

		/// <summary>
		/// This method is also the HenchmanId change handler, so it starts with ClearDisposables to
		/// drop the previous bindings before adding new ones. Without that step, each henchman swap
		/// would add another set of handlers.
		/// </summary>
		public void Resubscribe()
		{
			ClearDisposables();

			AddDisposable(PropertyWeakSubscription.Subscribe(UserHenchmanSpot, () => UserHenchmanSpot.Show, OnShowChanged));
			AddDisposable(PropertyWeakSubscription.Subscribe(UserHenchmanSpot, () => UserHenchmanSpot.HenchmanId, Resubscribe));

			if (UserHenchmanSpot.UserHenchman != null)
			{
				UserHenchman = UserHenchmanSpot.UserHenchman;

				// Uses the same split as the detail panel: rank 3 or lower is silver, anything
				// higher is gold.
				HenchmanGradeFrame.sprite =
					ViewManager.UIAtlas.GetSprite(UserHenchman.Henchman.Rank <= 3 ? "henchman_frame_silver" : "henchman_frame_gold");
				HenchmanGradeBar.sprite =
					ViewManager.UIAtlas.GetSprite(
						UserHenchman.Henchman.Rank <= 3 ? "henchman_box_frame_silver" : "henchman_box_frame_gold");
				HenchmanGradeBoxBg.sprite =
					ViewManager.UIAtlas.GetSprite(UserHenchman.Henchman.Rank <= 3 ? "henchman_box_frame_silver_bg" : "henchman_box_frame_gold_bg");
				HenchmanRankText.text = UserHenchman.Henchman.Rank.ToString();
				HenchmanNameText.text = UserService.GetHenchmanText("Name", UserHenchman.HenchmanId);

				MainStatIcon.sprite =
					ViewManager.UIAtlas.GetSprite("icon_" + UserHenchman.Henchman.HenchmanType.ToLower() + "_small");
				MainStatIcon.SetNativeSize();

				AddDisposable(PropertyWeakSubscription.Subscribe(UserHenchman, () => UserHenchman.Level, OnLevelChanged));
				AddDisposable(PropertyWeakSubscription.Subscribe(UserHenchman, () => UserHenchman.ActionType, OnActionTypeChanged));
				AddDisposable(PropertyWeakSubscription.Subscribe(UserHenchman, () => UserHenchman.ActionRemainTime,
					OnActionRemainTimeChanged));

				// The handlers are called once directly, so the row matches the current values
				// without waiting for a change.
				OnLevelChanged();
				OnActionTypeChanged();
				OnActionRemainTimeChanged();
			}
			else
			{
				// Cleared so an emptied spot does not keep the previous henchman, which
				// RefreshLanguage and UpdateButtonBackground would otherwise still draw.
				UserHenchman = null;
			}


			EmptyContainer.SetActive(UserHenchman == null);
			HenchmanContainer.SetActive(UserHenchman != null);

			OnShowChanged();
		}

		public void OnShowChanged()
		{
			gameObject.SetActive(UserHenchmanSpot.Show);
		}

		/// <summary>
		/// Upgrade cost and icon are set only when a next upgrade exists, and having none shows
		/// MaxBlock. The Upgrade button also requires the next upgrade's Level to be above 1.
		/// </summary>
		public void OnLevelChanged()
		{
			HenchmanLevelText.text = "<color=white>" + UserService.GetUIText("LevelText") + " </color>" + UserHenchman.Level;
			UpdateHenchmanInfo();

			if (UserHenchman.NextHenchmanUpgrade != null)
			{
				UpgradeCostText.text = Converters.ShortenNumberText(UserHenchman.NextHenchmanUpgrade.UpgradeCurrencyCost);
				UpgradeCostIcon.sprite =
					ViewManager.UIAtlas.GetSprite("icon_" + UserHenchman.NextHenchmanUpgrade.UpgradeCurrencyType.ToLower());
			}

			UpgradeButton.gameObject.SetActive(UserHenchman.NextHenchmanUpgrade != null && UserHenchman.NextHenchmanUpgrade.Level > 1);
			MaxBlock.SetActive(UserHenchman.NextHenchmanUpgrade == null);

			UpdateButtonBackground();
		}

		/// <summary>
		/// Shows only the stat for the henchman's type. Earn rates are the amount divided by the
		/// period, times 60, so 50 per period of 10 gives 300. A type other than Coin, Intel or
		/// Combat leaves MainStatText unchanged. Accuracy highlighting uses a threshold of 0, while
		/// the others use 1.
		/// </summary>
		public void UpdateHenchmanInfo()
		{
			if (UserHenchman == null)
				return;

			switch (UserHenchman.Henchman.HenchmanType)
			{
				case "Coin":
					MainStatText.text = Converters.ShortenNumberText((long)(UserService.GetHenchmanEarnCoin(UserHenchman) /
					                                                        UserHenchman.Henchman.EarnCoinPeriod * 60)) + "/" +
					                    UserService.GetUIText("Minute");
					if (UserService.EarnBoostModifier(UserHenchman) > 1f)
						MainStatText.text = "<color=#00ff00>" + MainStatText.text + "</color>";
					break;
				case "Intel":
					MainStatText.text = Converters.ShortenNumberText((long)(UserService.GetHenchmanEarnIntel(UserHenchman) /
					                                                        UserHenchman.Henchman.EarnIntelPeriod * 60)) +
					                    "/" + UserService.GetUIText("Minute");
					if (UserService.EarnBoostModifier(UserHenchman) > 1f)
						MainStatText.text = "<color=#00ff00>" + MainStatText.text + "</color>";
					break;
				case "Combat":
					MainStatText.text = Converters.ShortenNumberText(UserService.GetCombatMin(UserHenchman)) + "-" +
					                    Converters.ShortenNumberText(UserService.GetCombatMax(UserHenchman));
					if (UserService.CombatModifier(UserHenchman) > 1f)
						MainStatText.text = "<color=#00ff00>" + MainStatText.text + "</color>";
					break;
			}

			AccuracyText.text = (UserService.GetActiveAccuracy(UserHenchman) * 100) + "%";
			if (UserService.AccuracyModifier(UserHenchman) > 0f)
				AccuracyText.text = "<color=#00ff00>" + AccuracyText.text + "</color>";
		}

		/// <summary>
		/// Exactly one of the wounded, quest and normal containers is active. Wounded is an exact
		/// match checked first, and Quest covers any ActionType containing that word. Wounded swaps
		/// in the fail head and body sprites, and both parts are adjusted by -5 after every swap.
		/// </summary>
		public void OnActionTypeChanged()
		{
			if (UserHenchman.ActionType == "Wounded")
			{
				HenchmanHead.sprite = ViewManager.GetFailHeadSprite(UserHenchman.Henchman);
				HenchmanBody.sprite = ViewManager.GetFailBodySprite(UserHenchman.Henchman);
				WoundedContainer.SetActive(true);
				QuestContainer.SetActive(false);
				NormalContainer.SetActive(false);
			}
			else if (UserHenchman.ActionType.Contains("Quest"))
			{
				HenchmanHead.sprite = ViewManager.GetHeadSprite(UserHenchman.Henchman);
				HenchmanBody.sprite = ViewManager.GetBodySprite(UserHenchman.Henchman);
				WoundedContainer.SetActive(false);
				QuestContainer.SetActive(true);
				NormalContainer.SetActive(false);
			}
			else
			{
				HenchmanHead.sprite = ViewManager.GetHeadSprite(UserHenchman.Henchman);
				HenchmanBody.sprite = ViewManager.GetBodySprite(UserHenchman.Henchman);
				WoundedContainer.SetActive(false);
				QuestContainer.SetActive(false);
				NormalContainer.SetActive(true);
			}

			CommonUIFunction.AdjustCharacterHead(HenchmanHead, -5f);
			CommonUIFunction.AdjustCharacterBody(HenchmanBody, -5f);
		}

		/// <summary>
		/// Updates only for wounded henchmen. For other action types, the timer, the cost text and
		/// _healGem keep their last values.
		/// </summary>
		public void OnActionRemainTimeChanged()
		{
			if (UserHenchman.ActionType == "Wounded")
			{
				RemainTimeText.text = Converters.UnitTimerText(UserHenchman.ActionRemainTime);
				_healGem = UserService.GetRushGem(UserHenchman.ActionRemainTime);
				RecoverCostText.text = _healGem.ToString();
			}
		}

		/// <summary>
		/// Shows a blue button and plain label when the next upgrade is affordable. Shows a grey
		/// button and dimmed label when it is not affordable or there is no next upgrade.
		/// </summary>
		public void UpdateButtonBackground()
		{
			if (UserHenchman != null)
			{
				var canUpgrade = UserHenchman.NextHenchmanUpgrade != null &&
				                 UserService.CanSpendCurrency(UserHenchman.NextHenchmanUpgrade.UpgradeCurrencyType,
					                 UserHenchman.NextHenchmanUpgrade.UpgradeCurrencyCost);

				UpgradeText.text = canUpgrade ? UserService.GetUIText("UpgradeText") : "<color=#3c4663>" + UserService.GetUIText("UpgradeText") + "</color>";
				UpgradeBackground.sprite = canUpgrade
					? ViewManager.UIAtlas.GetSprite("button_blue")
					: ViewManager.UIAtlas.GetSprite("button_grey");
			}
		}

		/// <summary>
		/// Show is called before Init on the detail panel. During the tutorial, this click finishes
		/// the detail-button step and starts the switch-button step.
		/// </summary>
		public void OnHenchmanButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ViewManager.HenchmanDetailPanelView.Show();
			ViewManager.HenchmanDetailPanelView.Init(UserHenchman);
			if (UserService.IsTutorialStarted("HenchmanDetailButton"))
			{
				UserService.CheckFinishTutorial("HenchmanDetailButton");
				UserService.CheckStartTutorial("SwitchHenchmanButton");
			}
		}

		/// <summary>
		/// Affordability is checked again at click time, and nothing happens, not even a sound,
		/// when the check fails.
		/// </summary>
		public void OnUpgradeButtonClick()
		{
			if (UserService.CanSpendCurrency(UserHenchman.NextHenchmanUpgrade.UpgradeCurrencyType,
				UserHenchman.NextHenchmanUpgrade.UpgradeCurrencyCost))
			{
				SoundManager.PlayButtonBuy();
				UserService.UpgradeHenchman(UserHenchman);
			}
		}

		public void OnSwitchButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ViewManager.SwitchHenchmanMenuPanelView.Show();
			ViewManager.SwitchHenchmanMenuPanelView.Init(UserHenchmanSpot);
		}

		/// <summary>
		/// With too few gems, the currency store opens asking for the cached _healGem amount
		/// instead of recovering the henchman.
		/// </summary>
		public void OnRecoverButtonClick()
		{
			SoundManager.PlayButtonGem();

			if (UserService.CanSpendGem(_healGem))
				UserService.RecoverHenchman(UserHenchman, _healGem);
			else
			{
				ViewManager.CurrencyStorePanelView.Show();
				ViewManager.CurrencyStorePanelView.Init("Gem", _healGem);
			}
		}

		/// <summary>
		/// Forces a canvas update so layout positions are current and stops scroll inertia. It then
		/// sets the content's y to the gap between the content and this row in scroll-rect space,
		/// minus 4. Content at 0 and the row at -300 gives 296.
		/// </summary>
		public void ScrollTo()
		{
			Canvas.ForceUpdateCanvases();
			var contentPanel = GetComponentInParent<VerticalLayoutGroup>().GetComponent<RectTransform>();

			var scrollRect = GetComponentInParent<ScrollRect>();
			scrollRect.StopMovement();

			var position = scrollRect.transform.InverseTransformPoint(contentPanel.position).y -
			               scrollRect.transform.InverseTransformPoint(transform.position).y - 4;
			contentPanel.anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, position);
		}


		/// <summary>
		/// Rewrites the localized name and level only when a henchman is bound, then lets the base
		/// refresh run.
		/// </summary>
		public override void RefreshLanguage()
		{
			if (UserHenchman != null)
			{
				HenchmanNameText.text = UserService.GetHenchmanText("Name", UserHenchman.HenchmanId);
				HenchmanLevelText.text = "<color=white>" + UserService.GetUIText("LevelText") + " </color>" + UserHenchman.Level;
			}

			base.RefreshLanguage();
		}
	}
}
