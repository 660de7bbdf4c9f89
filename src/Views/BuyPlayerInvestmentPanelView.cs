/*
 * Shows the investment purchase panel with two tabs, one for investments of type "Stock" and one
 * for "Resource". Each tab has its own grid of element views and its own upgradable player skill.
 * Init builds both element lists on the first open and reuses them on later opens.
 * ToggleSelectType switches the tab, moves element subscriptions from the old list to the new one,
 * and subscribes to the chosen skill's Level so that OnLevelChanged redraws the skill header.
 * UpdateInfo keeps the upgrade button, element backgrounds and unlock notices current, and Close
 * drops the element subscriptions that ToggleSelectType set up.
 */
namespace EVL.Views
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using EVL.Business;
    using EVL.Managers;
    using Melsatra;

    public class BuyPlayerInvestmentPanelView : BasePanelView
    {
        /// <summary>
        /// Sprite names for the active and the inactive tab image, looked up in the UI atlas.
        /// </summary>
        private const string SelectedTab = "panel2_top_tab_active";
        private const string BackTab = "panel2_top_tab";

        /// <summary>
        /// Skill of the selected tab. ToggleSelectType replaces it on every switch, and the upgrade
        /// methods read it without a null check, so they rely on a tab having been selected first.
        /// </summary>
        public UserPlayerSkill UserPlayerSkill;
        public List<BuyPlayerInvestmentElementView> StockList = new List<BuyPlayerInvestmentElementView>();

        public List<BuyPlayerInvestmentElementView> ResourceList = new List<BuyPlayerInvestmentElementView>();

        /// <summary>
        /// Holds "Stock" or "Resource", or is empty before the first Init. Methods that switch on
        /// it skip both lists for any other value.
        /// </summary>
        private string _selectedType = string.Empty;

        private ToggleScrollRect _scrollRect;

        public Image SkillIcon;
        public Image SkillBanner;
        public Image SkillBackground;
        public Text SkillNameText;
        public Text SkillLevelText;
        public Text SkillDescriptionText;
        public Button UpgradeButton;
        public Text UpgradeText;
        public Image UpgradeBg;
        public Text UpgradeCurrencyText;
        public Image UpgradeCurrencyIcon;
        public GameObject LockedContainer;
        public GameObject StockScroll;
        public GameObject ResourceScroll;
        public LayoutGroup StockElementGrid;
        public LayoutGroup ResourceElementGrid;
        public GameObject BuyPlayerInvestmentElementPrefab;
        public Button StockButton;
        public Button ResourceButton;
        public Image StockTab;
        public Image ResourceTab;
        public GameObject StockNotice;
        public GameObject ResourceNotice;

        /// <summary>
        /// Results of the last unlock check. UpdateInfo compares them with each notice's active
        /// state.
        /// </summary>
        private bool _showStockNotice = false;

        private bool _showResourceNotice = false;

        /// <summary>
        /// Guards the one-time creation of element views, so reopening the panel does not
        /// instantiate duplicates.
        /// </summary>
        private bool _inited = false;

        public void Init()
        {
            // First open: build both lists from the user's investments, select Stock, then find
            // the scroll rect among the children.
            if (!_inited) {
                _inited = true;
                // Each investment becomes one element view parented under its tab's grid.
                // Investments of any other type get no view in either list.
                StockList = UserService.UserPlayerInvestmentList.Where(x=>x.PlayerInvestment.InvestmentType=="Stock").Select(x=>CreateElementView(x)).ToList();
                ResourceList = UserService.UserPlayerInvestmentList.Where(x=>x.PlayerInvestment.InvestmentType=="Resource").Select(x=>CreateElementView(x)).ToList();
                ToggleSelectType("Stock");
                _scrollRect = this.GetComponentInChildren<ToggleScrollRect>();
            } else {
                // Later opens keep the tab that was active on close and resubscribe its elements,
                // which Close had cleared.
                ToggleSelectType(_selectedType);
            }
            // Hands UpdateInfo to UpdateManager for this gameObject, then runs it once immediately
            // so the panel is current before the manager first calls it.
            UpdateManager.AddUpdateJob(gameObject, UpdateInfo);
            UpdateInfo();
            // Scrolling is enabled or disabled after a 0.2 second delay, called by name through
            // Unity's Invoke. _scrollRect is assigned on the first Init, before this point.
            Invoke("UpdateEnableScrollRect", 0.2f);
            RefreshLanguage();
        }

        /// <summary>
        /// Scrolling stays off until the tutorial step "PlayerInvestmentBuyMaxButton" is finished.
        /// </summary>
        public void UpdateEnableScrollRect()
        {
            _scrollRect.enabled = UserService.IsTutorialFinished("PlayerInvestmentBuyMaxButton");
        }

        public void UpdateInfo()
        {
            UpdateShowUpgradeButton();
            UpdateButtonBackground();
            _showStockNotice = UserService.CanUnlockPlayerInvestment("Stock");
            _showResourceNotice = UserService.CanUnlockPlayerInvestment("Resource");
            // SetActive is called only when the wanted state differs from the one shown.
            if (StockNotice.activeSelf!=_showStockNotice) {
                StockNotice.SetActive(_showStockNotice);
            }
            if (ResourceNotice.activeSelf!=_showResourceNotice) {
                ResourceNotice.SetActive(_showResourceNotice);
            }
        }

        /// <summary>
        /// Instantiates one element view, parents it under the grid that matches its investment
        /// type, and initialises it with the investment.
        /// </summary>
        public BuyPlayerInvestmentElementView CreateElementView(UserPlayerInvestment userPlayerInvestment)
        {
            var go = Instantiate(BuyPlayerInvestmentElementPrefab);
            switch (userPlayerInvestment.PlayerInvestment.InvestmentType) {
                case "Stock":
                    go.transform.SetParent(StockElementGrid.transform);
                break;
                case "Resource":
                    go.transform.SetParent(ResourceElementGrid.transform);
                break;
            }
            // SetParent keeps the world transform by default, which can leave a scale other than
            // one under a scaled grid, so the local scale is reset.
            go.transform.localScale = Vector3.one;
            var elementView = go.GetComponent<BuyPlayerInvestmentElementView>();
            elementView.Init(userPlayerInvestment);
            return elementView;
        }

        /// <summary>
        /// The tab counts as unlocked when at least one of its investments is unlocked, so an empty
        /// list shows the locked container. The upgrade button also needs a next upgrade, so it
        /// hides at maximum level.
        /// </summary>
        public void UpdateShowUpgradeButton()
        {
            var unlocked = false;
            switch (_selectedType) {
                case "Stock":
                    unlocked = StockList.Any(x=>x.UserPlayerInvestment.Unlocked);
                break;
                case "Resource":
                    unlocked = ResourceList.Any(x=>x.UserPlayerInvestment.Unlocked);
                break;
            }
            UpgradeButton.gameObject.SetActive(unlocked&&UserPlayerSkill.NextPlayerSkillUpgrade!=null);
            LockedContainer.SetActive(!unlocked);
        }

        /// <summary>
        /// Refreshes the buy buttons of the visible tab's elements only, then the skill upgrade
        /// button.
        /// </summary>
        public void UpdateButtonBackground()
        {
            if (_selectedType=="Stock") {
                foreach (var view in StockList) {
                    view.UpdateButtonBackground();
                }
            }
            if (_selectedType=="Resource") {
                foreach (var view in ResourceList) {
                    view.UpdateButtonBackground();
                }
            }
            UpdateUpgradeButton();
        }

        /// <summary>
        /// Redraws the skill header for the selected tab. It also runs whenever the subscribed
        /// skill Level changes.
        /// </summary>
        public void OnLevelChanged()
        {
            // Sprite names come from the lowercased tab name, so "Stock" gives
            // "icon_license_stock" and "stock_menu_box_top_banner".
            SkillIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_license_"+_selectedType.ToLower());
            SkillBanner.sprite = ViewManager.UIAtlas.GetSprite(_selectedType.ToLower()+"_menu_box_top_banner");
            SkillBackground.sprite = ViewManager.UIAtlas.GetSprite(_selectedType.ToLower()+"_menu_box_top");
            SkillNameText.text = UserService.GetOtherText("PlayerSkillName", UserPlayerSkill.PlayerSkillId);
            // Level 0 shows BuyPlayerInvestmentPanelText3. A level with a next upgrade shows the
            // LevelText label in white followed by the number, so level 3 ends in " 3". The last
            // level shows LevelMaxText.
            SkillLevelText.text = UserPlayerSkill.Level==0?"<color=white>"+UserService.GetUIText("BuyPlayerInvestmentPanelText3")+"</color>":UserPlayerSkill.NextPlayerSkillUpgrade!=null?"<color=white>"+UserService.GetUIText("LevelText")+"</color> "+UserPlayerSkill.Level.ToString():UserService.GetUIText("LevelMaxText");
            // The bonus is the current upgrade's Amount as a percentage: an Amount of 5 becomes
            // "+5%", and no current upgrade gives "+0%". The line is hidden at level 0.
            SkillDescriptionText.text = "+"+(UserPlayerSkill.CurrentPlayerSkillUpgrade!=null?UserPlayerSkill.CurrentPlayerSkillUpgrade.Amount:0f).ToString()+"%<color=white> "+UserService.GetUIText("BuyPlayerInvestmentPanelText4")+"</color>";
            SkillDescriptionText.gameObject.SetActive(UserPlayerSkill.Level>0);
            // At maximum level there is no next upgrade, so the cost text is empty and the
            // currency icon is null. Otherwise the icon name is "icon_" plus the lowercased
            // currency type.
            UpgradeCurrencyText.text = UserPlayerSkill.NextPlayerSkillUpgrade!=null?Converters.ShortenNumberText(UserPlayerSkill.NextPlayerSkillUpgrade.UpgradeCurrencyCost):string.Empty;
            UpgradeCurrencyIcon.sprite = UserPlayerSkill.NextPlayerSkillUpgrade!=null?ViewManager.UIAtlas.GetSprite("icon_"+UserPlayerSkill.NextPlayerSkillUpgrade.UpgradeCurrencyType.ToLower()):null;
            UpdateShowUpgradeButton();
            UpdateUpgradeButton();
        }

        /// <summary>
        /// Greys the label and swaps to the grey background when the next upgrade's cost cannot be
        /// paid. With no next upgrade it changes nothing, since the button is hidden then.
        /// </summary>
        public void UpdateUpgradeButton()
        {
            if (UserPlayerSkill.NextPlayerSkillUpgrade!=null) {
                UpgradeText.text = UserService.CanSpendCurrency(UserPlayerSkill.NextPlayerSkillUpgrade.UpgradeCurrencyType, UserPlayerSkill.NextPlayerSkillUpgrade.UpgradeCurrencyCost)?UserService.GetUIText("UpgradeText"):"<color=#3c4663>"+UserService.GetUIText("UpgradeText")+"</color>";
                UpgradeBg.sprite = UserService.CanSpendCurrency(UserPlayerSkill.NextPlayerSkillUpgrade.UpgradeCurrencyType, UserPlayerSkill.NextPlayerSkillUpgrade.UpgradeCurrencyCost)?ViewManager.UIAtlas.GetSprite("button_blue"):ViewManager.UIAtlas.GetSprite("button_grey");
            }
        }

        public void OnStockButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ToggleSelectType("Stock");
        }

        public void OnResourceButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ToggleSelectType("Resource");
        }

        /// <summary>
        /// The order matters. The panel's own subscriptions are cleared first. The old tab's
        /// elements are unsubscribed while _selectedType still names it. Then the field changes and
        /// the new tab's elements are resubscribed.
        /// </summary>
        private void ToggleSelectType(string selectType)
        {
            ClearDisposables();
            if (!string.IsNullOrEmpty(_selectedType)) {
                ElementUpdateDisposables(_selectedType, true);
            }
            _selectedType = selectType;
            ElementUpdateDisposables(_selectedType, false);
            StockScroll.SetActive(_selectedType=="Stock");
            ResourceScroll.SetActive(_selectedType=="Resource");
            switch (_selectedType) {
                case "Stock":
                    // Stock uses skill 301 and Resource uses skill 302.
                    UserPlayerSkill = UserService.GetUserPlayerSkill(301);
                    // The later sibling is drawn on top, so the selected tab button overlaps the
                    // other one.
                    StockButton.transform.SetAsLastSibling();
                    ResourceButton.transform.SetAsFirstSibling();
                    StockTab.sprite = ViewManager.UIAtlas.GetSprite(SelectedTab);
                    ResourceTab.sprite = ViewManager.UIAtlas.GetSprite(BackTab);
                break;
                case "Resource":
                    UserPlayerSkill = UserService.GetUserPlayerSkill(302);
                    StockButton.transform.SetAsFirstSibling();
                    ResourceButton.transform.SetAsLastSibling();
                    StockTab.sprite = ViewManager.UIAtlas.GetSprite(BackTab);
                    ResourceTab.sprite = ViewManager.UIAtlas.GetSprite(SelectedTab);
                break;
            }
            // This is added after ClearDisposables, so only the current skill's Level is watched.
            // The direct call that follows fills the header without waiting for a change.
            AddDisposable(PropertyWeakSubscription.Subscribe(UserPlayerSkill, () => UserPlayerSkill.Level, OnLevelChanged));
            OnLevelChanged();
            UpdateShowUpgradeButton();
        }

        /// <summary>
        /// Closes first. Then, if the tutorial step for closing this panel is running, it finishes
        /// that step and starts "StartQuestDialog".
        /// </summary>
        public override void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
            if (UserService.IsTutorialStarted("CloseBuyPlayerInvestmentPanel")) {
                UserService.CheckFinishTutorial("CloseBuyPlayerInvestmentPanel");
                UserService.CheckStartTutorial("StartQuestDialog");
            }
        }

        /// <summary>
        /// NextPlayerSkillUpgrade is read without a null check, since the button is shown only
        /// while it exists. After the upgrade, every element of the selected tab is notified
        /// through OnLotCountChanged.
        /// </summary>
        public void OnUpgradeButtonClick()
        {
            if (UserService.CanSpendCurrency(UserPlayerSkill.NextPlayerSkillUpgrade.UpgradeCurrencyType, UserPlayerSkill.NextPlayerSkillUpgrade.UpgradeCurrencyCost)) {
                SoundManager.PlayButtonBuy();
                UserService.UpgradeUserPlayerSkill(UserPlayerSkill);
                switch (_selectedType) {
                    case "Stock":
                        foreach (var view in StockList) {
                            view.OnLotCountChanged();
                        }
                    break;
                    case "Resource":
                        foreach (var view in ResourceList) {
                            view.OnLotCountChanged();
                        }
                    break;
                }
            }
        }

        /// <summary>
        /// Clears or resubscribes the element subscriptions of the list named by _selectedType, not
        /// by selectType. Callers must therefore order calls around changes to the field, as
        /// ToggleSelectType does.
        /// </summary>
        public void ElementUpdateDisposables(string selectType, bool clear=false)
        {
            if (clear) {
                switch (_selectedType) {
                    case "Stock":
                    foreach (var view in StockList) {
                        view.ClearDisposables();
                    }
                    break;
                    case "Resource":
                    foreach (var view in ResourceList) {
                        view.ClearDisposables();
                    }
                    break;
                }
            } else {
                switch (_selectedType) {
                    case "Stock":
                    foreach (var view in StockList) {
                        view.Resubscribe();
                    }
                    break;
                    case "Resource":
                    foreach (var view in ResourceList) {
                        view.Resubscribe();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Element subscriptions of the visible tab are dropped before closing, and Init
        /// resubscribes them on the next open.
        /// </summary>
        public override void Close(bool transition=true)
        {
            ElementUpdateDisposables(_selectedType, true);
            base.Close(transition);
        }

        /// <summary>
        /// Both lists are refreshed, so the hidden tab is already translated when it is selected.
        /// </summary>
        public override void RefreshLanguage()
        {
            foreach (var view in StockList) {
                view.RefreshLanguage();
            }
            foreach (var view in ResourceList) {
                view.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
