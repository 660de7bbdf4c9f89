/*
 * Drives a menu of six buttons that each open a panel, along with tutorial gating over those
 * buttons. Three tutorial records are read from the user service, and any that are unfinished are
 * watched so that a change in their ActionType reruns UpdateTutorialBlock, which hides the menu or
 * sets blocker objects over the buttons. Each button toggles its panel through ViewManager,
 * initializes the panel only when it is shown, may advance a tutorial and then marks its own
 * highlight. ToggleHighlight keeps at most one highlight active and tells the HUD where to place
 * its buff text.
 */
using UnityEngine;
using Melsatra;
using EVL.Business;

namespace EVL.Views
{
    public class MenuButtonView : BaseView
    {
        public UserTutorial HenchmanMenuButton;
        public UserTutorial PlayerInvestmentMenuButton;
        public UserTutorial FinishDialog;
        public GameObject Content;
        public GameObject PlayerButtonHighlight;
        public GameObject HenchmanButtonHighlight;
        public GameObject PlayerInvestmentButtonHighlight;
        public GameObject DecorationButtonHighlight;
        public GameObject EventButtonHighlight;
        public GameObject StoreButtonHighlight;
        public GameObject PlayerBlock;
        public GameObject HenchmanBlock;
        public GameObject PlayerInvestmentBlock;
        public GameObject DecorationBlock;
        public GameObject EventBlock;
        public GameObject StoreBlock;

        public void Init()
        {
            // Starts with no highlight active before the tutorial state is applied.
            ToggleHighlight(null);
            SubscribeTutorial();
        }

        public void SubscribeTutorial()
        {
            // A subscription is added only while a tutorial is unfinished, but the field is
            // assigned either way because UpdateTutorialBlock reads all three.
            HenchmanMenuButton = UserService.GetUserTutorial("HenchmanMenuButton");
            if (HenchmanMenuButton.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(HenchmanMenuButton, () => HenchmanMenuButton.ActionType, () => UpdateTutorialBlock()));
            }

            PlayerInvestmentMenuButton = UserService.GetUserTutorial("PlayerInvestmentMenuButton");
            if (PlayerInvestmentMenuButton.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(PlayerInvestmentMenuButton, () => PlayerInvestmentMenuButton.ActionType, () => UpdateTutorialBlock()));
            }

            FinishDialog = UserService.GetUserTutorial("FinishDialog");
            if(FinishDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(FinishDialog, () => FinishDialog.ActionType, () => UpdateTutorialBlock()));
            }
            // Applied once directly so the blockers are correct before any change event arrives.
            UpdateTutorialBlock();
        }

        public void UpdateTutorialBlock()
        {
            // The whole menu is scaled to zero while the henchman menu tutorial is "None" and
            // shown otherwise.
            Content.transform.localScale = HenchmanMenuButton.ActionType == "None" ? Vector3.zero : Vector3.one;
            // Until FinishDialog is finished every button is blocked, except that the henchman and
            // investment buttons open while their own tutorial is "Started"; e.g. henchman
            // "Started" with FinishDialog "Started" leaves only the henchman button usable. Once
            // FinishDialog is "Finished", no blocker is active.
            PlayerBlock.SetActive(FinishDialog.ActionType != "Finished");
            HenchmanBlock.SetActive(HenchmanMenuButton.ActionType != "Started" && FinishDialog.ActionType != "Finished");
            PlayerInvestmentBlock.SetActive(PlayerInvestmentMenuButton.ActionType != "Started" && FinishDialog.ActionType != "Finished");
            DecorationBlock.SetActive(FinishDialog.ActionType != "Finished");
            EventBlock.SetActive(FinishDialog.ActionType != "Finished");
            StoreBlock.SetActive(FinishDialog.ActionType != "Finished");
        }

        public void OnPlayerButtonClick()
        {
            // Init runs only when ToggleShow reports the panel as shown, while the highlight is
            // set in either case.
            if (ViewManager.ToggleShow(ViewManager.PlayerSkillMenuPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.PlayerSkillMenuPanelView.Init();
            }
            ToggleHighlight(PlayerButtonHighlight);
        }

        public void OnHenchmanButtonClick()
        {
            // Clicks are ignored between finishing the CloseHenchmanCollectionPanel tutorial and
            // finishing AgentDialog.
            if (UserService.IsTutorialFinished("CloseHenchmanCollectionPanel") && !UserService.IsTutorialFinished("AgentDialog"))
            {
                return;
            }

            if (ViewManager.ToggleShow(ViewManager.HenchmanMenuPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.HenchmanMenuPanelView.Init();

                // The tutorial advances only if it was started, handing over to the hire step that
                // HenchmanMenuPanelView checks for scrolling.
                if (UserService.IsTutorialStarted("HenchmanMenuButton"))
                {
                    UserService.CheckFinishTutorial("HenchmanMenuButton");
                    UserService.CheckStartTutorial("HireHenchmanButton");
                }
            }
            ToggleHighlight(HenchmanButtonHighlight);
        }

        public void OnPlayerInvestmentButtonClick()
        {
            if (ViewManager.ToggleShow(ViewManager.PlayerInvestmentMenuPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.PlayerInvestmentMenuPanelView.Init();
                // As with the henchman button, finishing this tutorial starts the buy step only
                // when it was already started.
                if (UserService.IsTutorialStarted("PlayerInvestmentMenuButton"))
                {
                    UserService.CheckFinishTutorial("PlayerInvestmentMenuButton");
                    UserService.CheckStartTutorial("BuyPlayerInvestmentButton");
                }
            }
            ToggleHighlight(PlayerInvestmentButtonHighlight);
        }

        public void OnDecorationButtonClick()
        {
            if (ViewManager.ToggleShow(ViewManager.DecorationMenuPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.DecorationMenuPanelView.Init();
            }
            ToggleHighlight(DecorationButtonHighlight);
        }

        public void OnEventButtonClick()
        {
            if (ViewManager.ToggleShow(ViewManager.EventPanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.EventPanelView.Init();
            }
            ToggleHighlight(EventButtonHighlight);
        }

        public void OnStoreButtonClick()
        {
            if (ViewManager.ToggleShow(ViewManager.StorePanelView))
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.StorePanelView.Init();
            }
            ToggleHighlight(StoreButtonHighlight);
        }
        
        public void ToggleHighlight(GameObject highlight)
        {
            // Each highlight is compared with the argument, so at most one stays active and null
            // clears them all.
            this.PlayerButtonHighlight.SetActive(highlight == this.PlayerButtonHighlight);
            this.HenchmanButtonHighlight.SetActive(highlight == this.HenchmanButtonHighlight);
            this.PlayerInvestmentButtonHighlight.SetActive(highlight == this.PlayerInvestmentButtonHighlight);
            this.DecorationButtonHighlight.SetActive(highlight == this.DecorationButtonHighlight);
            this.EventButtonHighlight.SetActive(highlight == this.EventButtonHighlight);
            this.StoreButtonHighlight.SetActive(highlight == this.StoreButtonHighlight);
            // The HUD receives true only when a highlight other than the event one is active.
            ViewManager.HUDView.UpdateBuffTextPosition(highlight != null && highlight != this.EventButtonHighlight);
        }
    }
}
