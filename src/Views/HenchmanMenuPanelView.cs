/*
 * Shows the henchman menu: one element view per user henchman spot, a hire button with three
 * animated premium henchman portraits, and per-minute coin and intel totals. Init builds the
 * element list on its first call and only resubscribes the existing elements on later calls,
 * because Close clears their subscriptions. Every Init also replays the hire-button animation,
 * scrolls the list to the top, registers UpdateInfo with the update manager and decides on
 * scrolling after a short delay. UpdateInfo, RefreshLanguage and Close each pass their work on to
 * every element in List.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using EVL.Business;
using System.Linq;

namespace EVL.Views
{
    public class HenchmanMenuPanelView : BaseTogglePanelView
    {
        public LayoutGroup HenchmanElementGrid;
        public GameObject HenchmanElementPrefab;
        public Text EarnCoinText;
        public Text EarnIntelText;
        public RectTransform HenchmanContainer1;
        public RectTransform HenchmanContainer2;
        public RectTransform HenchmanContainer3;
        public Image head1, head2, head3;
        public Image body1, body2, body3;

        /// <summary>
        /// Element views in the same order as UserHenchmanSpotList; they are built once and reused
        /// each time the panel reopens.
        /// </summary>
        public List<HenchmanElementView> List = new List<HenchmanElementView>();
        public List<UserHenchmanSpot> UserHenchmanSpotList { get; set; }
        private ToggleScrollRect _scrollRect;
        /// <summary>
        /// Set on the first Init so that later openings reuse the instantiated elements instead of
        /// creating a second set under the grid.
        /// </summary>
        private bool _inited;

        public void Init()
        {
            if (!_inited)
            {
                _inited = true;
                UserHenchmanSpotList = UserService.UserHenchmanSpotList;
                List = UserHenchmanSpotList.Select(x => CreateElementView(x)).ToList();
                _scrollRect = GetComponentInChildren<ToggleScrollRect>();
            }
            else
            {
                foreach (var element in List)
                {
                    // Close released these subscriptions, so reopening must restore them before
                    // the elements are updated.
                    element.Resubscribe();
                }
            }
            AnimateHireHenchmanButton();
            // Setting the layout's y position to zero returns the scrolled list to its top each
            // time the panel opens.
            var rectTransform = GetComponentInChildren<VerticalLayoutGroup>().GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0);
            // Whether scrolling is enabled is decided 0.2 seconds after opening rather than
            // immediately.
            Invoke("UpdateEnableScrollRect", 0.2f);
            UpdateManager.AddUpdateJob(gameObject, UpdateInfo);
            UpdateInfo();
            RefreshLanguage();
        }

        public void UpdateEnableScrollRect()
        {
            // Scrolling is allowed only after the hire tutorial is finished and the detail
            // tutorial is either finished or never started; for example, a detail tutorial that is
            // started but unfinished keeps scrolling off.
            _scrollRect.enabled = UserService.IsTutorialFinished("HireHenchmanButton") && (UserService.IsTutorialFinished("HenchmanDetailButton") || !UserService.IsTutorialStarted("HenchmanDetailButton"));
        }

        public void UpdateInfo()
        {
            foreach (var element in List)
            {
                element.UpdateHenchmanInfo();
            }
            UpdateEarningInfo();
            UpdateButtonBackground();
        }

        private void AnimateHireHenchmanButton()
        {
            // Three premium henchmen are drawn at random; b and c are redrawn until each is
            // non-null and has an id different from the earlier picks, so the three portraits show
            // different henchmen.
            Henchman a = UserService.GetRandomPremiumHenchman();
            Henchman b;
            do
            {
                b = UserService.GetRandomPremiumHenchman();
            } while (b == null || b.HenchmanId == a.HenchmanId);

            Henchman c;
            do
            {
                c = UserService.GetRandomPremiumHenchman();
            } while (c == null || c.HenchmanId == a.HenchmanId || c.HenchmanId == b.HenchmanId);

            AssignHenchmanSprite(a, head1, body1);
            AssignHenchmanSprite(b, head2, body2);
            AssignHenchmanSprite(c, head3, body3);

            // Each container is pushed 50 down and then tweened back; the target is read after the
            // shift, so it equals the starting position, e.g. y 120 drops to 70 and returns to 120
            // over 0.2 seconds.
            HenchmanContainer2.anchoredPosition = new Vector2(HenchmanContainer2.anchoredPosition.x, HenchmanContainer2.anchoredPosition.y - 50);
            HenchmanContainer2.DOAnchorPos(new Vector2(HenchmanContainer2.anchoredPosition.x, HenchmanContainer2.anchoredPosition.y + 50), 0.2f);

            // Container1 also starts 6 to the right and Container3 6 to the left, and their delays
            // of 0.1 and 0.2 seconds make the three rise one after another, middle first.
            HenchmanContainer1.anchoredPosition = new Vector2(HenchmanContainer1.anchoredPosition.x + 6f, HenchmanContainer1.anchoredPosition.y - 50);
            HenchmanContainer1.DOAnchorPos(new Vector2(HenchmanContainer1.anchoredPosition.x - 6f, HenchmanContainer1.anchoredPosition.y + 50), 0.2f).SetDelay(0.1f);

            HenchmanContainer3.anchoredPosition = new Vector2(HenchmanContainer3.anchoredPosition.x - 6f, HenchmanContainer3.anchoredPosition.y - 50);
            HenchmanContainer3.DOAnchorPos(new Vector2(HenchmanContainer3.anchoredPosition.x + 6f, HenchmanContainer3.anchoredPosition.y + 50), 0.2f).SetDelay(0.2f);
        }

        private void AssignHenchmanSprite(Henchman henchman, Image head, Image body)
        {
            head.sprite = ViewManager.GetHeadSprite(henchman);
            body.sprite = ViewManager.GetBodySprite(henchman);
            // Head and body both stand 2 above the portrait's centre.
            CommonUIFunction.AdjustCharacterHead(head, 2f);
            CommonUIFunction.AdjustCharacterBody(body, 2f);
        }

        public HenchmanElementView CreateElementView(UserHenchmanSpot userHenchmanSpot)
        {
            // The new element is parented to the grid so that the layout group places it, and its
            // scale is reset to one after reparenting.
            var newElementObject = Instantiate(HenchmanElementPrefab);
            newElementObject.transform.SetParent(HenchmanElementGrid.transform);
            newElementObject.transform.localScale = Vector3.one;
            var newElement = newElementObject.GetComponent<HenchmanElementView>();
            newElement.Init(userHenchmanSpot);
            return newElement;
        }

        public void UpdateButtonBackground()
        {
            foreach (var element in List)
            {
                element.UpdateButtonBackground();
            }
        }

        public void UpdateEarningInfo()
        {
            // The long cast truncates each total to a whole number, e.g. 1530.8 becomes 1530,
            // which is then shortened and followed by "/" and the localized minute label.
            EarnCoinText.text = Converters.ShortenNumberText((long)UserService.GetTotalEarnCoinPerMin()) + "/" + UserService.GetUIText("Minute");
            EarnIntelText.text = Converters.ShortenNumberText((long)UserService.GetTotalEarnIntelPerMin()) + "/" + UserService.GetUIText("Minute");
        }

        public void OnHireHenchmanButtonClick()
        {
            // The click finishes the hire tutorial, starts the next one and re-evaluates scrolling
            // at once, so the list can unlock without reopening the menu.
            SoundManager.PlayButtonGeneral();
            ViewManager.HenchmanCollectionPanelView.Show();
            ViewManager.HenchmanCollectionPanelView.Init(0);
            UserService.CheckFinishTutorial("HireHenchmanButton");
            UserService.CheckStartTutorial("GachaCoinButton");
            UpdateEnableScrollRect();
        }

        public override void Close(bool transition = true)
        {
            foreach (var element in List)
            {
                // Releases each element's subscriptions before the panel closes; the next Init
                // resubscribes them.
                element.ClearDisposables();
            }
            base.Close(transition);
        }

        public void ScrollToSwitchHenchmanSpot()
        {
            // Finds the first spot whose henchman is available, then scrolls to the element view
            // with the same spot id.
            var userHenchmanSpot = UserService.UserHenchmanSpotList.FirstOrDefault(x => x.UserHenchman != null && x.UserHenchman.IsAvailable);
            if (userHenchmanSpot != null)
            {
                var element = List.FirstOrDefault(x => x.UserHenchmanSpot.UserHenchmanSpotId == userHenchmanSpot.UserHenchmanSpotId);
                element.ScrollTo();
            }
        }

        public override void RefreshLanguage()
        {
            // Elements are relocalized before the base panel refreshes its own text.
            foreach (var element in List)
            {
                element.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
