/*
 * Gives the rest of the game one place to reach every view and the sprite atlases, and to open,
 * close and refresh panels. Each view lives in a public field; Views finds them all by reflection,
 * so a view field added here is at once visited by CloseAllPanel, HideAllPanels and
 * RefreshLanguage. ToggleShow closes every open panel before showing one. Update watches the back
 * key each frame and opens the quit panel over whatever is showing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;
using EVL.Business;
using EVL.Views;

namespace EVL.Managers
{
    /// <summary>
    /// Holds every view of the scene and the sprite atlases. One panel is open at a time when a
    /// menu button opens one; the back key asks whether to quit.
    /// </summary>
    public class ViewManager : MonoBehaviour
    {
        /// <summary>
        /// The henchman sprites are looked up in UIAtlas by Body plus a suffix: a henchman whose
        /// Body is "Boss" gets "Boss_head", "Boss_body", "Boss_head_fail" or "Boss_body_fail".
        /// </summary>
        public SpriteAtlas UIAtlas;
        public SpriteAtlas IconAtlas;
        public SpriteAtlas DecorationAtlas;

        /// <summary>
        /// Scene.Build in the host creates one object per field of a BaseView type and assigns it
        /// here, so the field's type decides which view component is built.
        /// </summary>
        public LoadingScreenView LoadingScreenView;
        public LoadingTextView LoadingTextView;
        public InitGamePanelView InitGamePanelView;
        public MenuButtonView MenuButtonView;
        public BackHUDView BackHUDView;
        public HUDView HUDView;
        public CharacterListView CharacterListView;
        public QuitGamePanelView QuitGamePanelView;
        public AlertPanelView AlertPanelView;
        public AchievementMenuPanelView AchievementMenuPanelView;
        public BuyPlayerInvestmentPanelView BuyPlayerInvestmentPanelView;
        public CloudActionPanelView CloudActionPanelView;
        public CurrencyStorePanelView CurrencyStorePanelView;
        public DecorationMenuPanelView DecorationMenuPanelView;
        public EarnCurrencyPanelView EarnCurrencyPanelView;
        public EarnHenchmanOverlayView EarnHenchmanOverlayView;
        public EarnHenchmanPanelView EarnHenchmanPanelView;
        public EventPanelView EventPanelView;
        public HenchmanCollectionPanelView HenchmanCollectionPanelView;
        public HenchmanDetailPanelView HenchmanDetailPanelView;
        public HenchmanMenuPanelView HenchmanMenuPanelView;
        public MailRewardPanelView MailRewardPanelView;
        public PlayerInvestmentMenuPanelView PlayerInvestmentMenuPanelView;
        public PlayerSkillMenuPanelView PlayerSkillMenuPanelView;
        public QuestPanelView QuestPanelView;
        public QuestSwitchHenchmanMenuPanelView QuestSwitchHenchmanMenuPanelView;
        public RecommendHenchmanPanelView RecommendHenchmanPanelView;
        public SalesmanPanelView SalesmanPanelView;
        public ServerMailMenuPanelView ServerMailMenuPanelView;
        public SettingPanelView SettingPanelView;
        public StorePanelView StorePanelView;
        public SwitchHenchmanMenuPanelView SwitchHenchmanMenuPanelView;

        /// <summary>
        /// Every view held in the fields above.
        /// </summary>
        private IEnumerable<BaseView> Views
        {
            // OfType skips the atlas fields and unset ones; the Where also drops views Unity has
            // destroyed, which compare equal to null while the reference remains.
            get { return GetType().GetFields().Select(x => x.GetValue(this)).OfType<BaseView>().Where(x => x != null); }
        }

        private IEnumerable<BaseTogglePanelView> Panels
        {
            get { return Views.OfType<BaseTogglePanelView>(); }
        }

        public Sprite GetHeadSprite(Henchman henchman)
        {
            return UIAtlas.GetSprite(henchman.Body + "_head");
        }

        public Sprite GetBodySprite(Henchman henchman)
        {
            return UIAtlas.GetSprite(henchman.Body + "_body");
        }

        public Sprite GetFailHeadSprite(Henchman henchman)
        {
            return UIAtlas.GetSprite(henchman.Body + "_head_fail");
        }

        public Sprite GetFailBodySprite(Henchman henchman)
        {
            return UIAtlas.GetSprite(henchman.Body + "_body_fail");
        }

        /// <summary>
        /// Closes the panel when it is open; otherwise closes the open panels and shows it.
        /// Returns true when it opened.
        /// </summary>
        public bool ToggleShow(BaseTogglePanelView panel)
        {
            // activeSelf is the panel's own flag, so a panel counts as open even when a parent is
            // hidden.
            if (panel.gameObject.activeSelf)
            {
                panel.Close();
                return false;
            }
            // Closing the others first keeps a single panel open after any ToggleShow that opens
            // one.
            CloseAllPanel();
            panel.Show();
            return true;
        }

        public void ToggleClose(BaseTogglePanelView panel)
        {
            if (panel.gameObject.activeSelf)
            {
                panel.Close();
            }
        }

        public void CloseAllPanel()
        {
            // The open panels are listed before the first Close runs, so what one Close does
            // cannot change which panels get closed.
            foreach (var panel in Panels.Where(x => x.gameObject.activeSelf).ToList())
            {
                panel.Close();
            }
        }

        /// <summary>
        /// Hides every panel as the game starts, without the closing work of a panel that was
        /// never opened.
        /// </summary>
        public void HideAllPanels()
        {
            foreach (var panel in Panels)
            {
                // SetActive skips Close, so no closing work runs for a panel that was never shown.
                panel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Every open view reads its texts again in the current language.
        /// </summary>
        public void RefreshLanguage()
        {
            // Views that are hidden are skipped here.
            foreach (var view in Views.Where(x => x.gameObject.activeSelf).ToList())
            {
                view.RefreshLanguage();
            }
        }

        public void ShowLoadingText(bool show)
        {
            if (show)
            {
                // Init runs after Show, the same order Update uses for the quit panel.
                LoadingTextView.Show(false);
                LoadingTextView.Init();
            }
            else
            {
                LoadingTextView.Close(false);
            }
        }

        public void Update()
        {
            // GetKeyDown is true only on the frame the key goes down, and the activeSelf check
            // keeps a second press from showing and initialising the quit panel again while it is
            // open.
            if (Input.GetKeyDown(KeyCode.Escape) && !QuitGamePanelView.gameObject.activeSelf)
            {
                QuitGamePanelView.Show();
                QuitGamePanelView.Init();
            }
        }
    }
}
