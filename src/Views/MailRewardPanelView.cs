/*
 * Presents the reward of the current user mail: coins or gems, or a timed skill, which may first
 * require watching an ad. Init reads UserService.UserMail, shows either the ads container or the
 * normal container, fills in the reward details and asks AdColony for a video if none is ready.
 * Watching plays the video when one is available and, two seconds later, records the watch and
 * runs Init again so the panel can switch to its normal state. Confirming activates the mail and
 * rejecting discards it, and both close the panel.
 */
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using EVL.Business;
using System.Linq;
using System;
using EVL.Services;

namespace EVL.Views
{
    public class MailRewardPanelView : BasePanelView
    {
        private AdColonyService _AdColonyService;
        private VungleService _VungleService;
        public GameObject AdsContainer;
        public Text AdsTitleText;
        public GameObject NormalContainer;
        public Text NormalTitleText;
        public GameObject CurrencyContainer;
        public GameObject SkillContainer;
        public Image CurrencyIcon;
        public Text CurrencyText;
        public Image SkillIcon;
        public Text SkillText;
        /// <summary>
        /// Blocks repeated taps until the delayed WatchAdsUserMail call has run.
        /// </summary>
        private bool _watchButtonPressed;

        public void Init()
        {
            // Either service can remain null; the AdColony service is null-checked before each
            // use.
            SC.TryResolve(out _AdColonyService);
            SC.TryResolve(out _VungleService);
            
            var userMail = UserService.UserMail;
            var mail = userMail.Mail;
            // Any mail type containing "Gem" gets the gem icon and every other type the coin icon;
            // the icon is used only for the drop types.
            var icon = mail.MailType.Contains("Gem") ? "icon_gem" : "icon_coin";

            // The two conditions are exact opposites, so exactly one container is active: the ads
            // container shows only when the mail asks for a watch, it has not been watched yet and
            // the user has not paid.
            AdsContainer.SetActive(mail.WatchAds && !userMail.AdsWatched && !UserService.UserStats.Paid);
            NormalContainer.SetActive(!mail.WatchAds || userMail.AdsWatched || UserService.UserStats.Paid);

            var language = UserService.CurrentLanguage;
            AdsTitleText.text = NormalTitleText.text = UserService.GetOtherText("MailDescription", mail.MailId);
            // English titles use font size 10 and all other languages 14.
            var fontSize = language == "EN" ? 10 : 14;
            NormalTitleText.fontSize = AdsTitleText.fontSize = fontSize;

            if (mail.MailType == "CoinDrop" || mail.MailType == "GemDrop")
            {
                CurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(icon);
                CurrencyText.text = "+" + Converters.ShortenNumberText(userMail.Amount);
                CurrencyContainer.SetActive(true);
                SkillContainer.SetActive(false);
            }
            else
            {
                switch (mail.MailType)
                {
                    case "AutoEarnCoin":
                        SkillIcon.sprite = ViewManager.IconAtlas.GetSprite("auto_earn_coin");
                        // The coin amount is the mail amount times the current upgrade amount of
                        // player skill 101, e.g. 3 × 500 = 1500 before it is shortened.
                        SkillText.text = string.Format(
                            UserService.GetUIText("AutoEarnCoinText"),
                            Converters.ShortenNumberText((long)(mail.Amount * UserService.GetUserPlayerSkill(101).CurrentPlayerSkillUpgrade.Amount)),
                            mail.Duration.ToString()
                        );
                        break;
                    case "MajorTrade":
                        SkillIcon.sprite = ViewManager.IconAtlas.GetSprite("major_trade");
                        // The mail amount is shown as a percentage, e.g. 0.25 becomes "25".
                        SkillText.text = string.Format(
                            UserService.GetUIText("MajorTradeText"),
                            (mail.Amount * 100).ToString(),
                            mail.Duration.ToString()
                        );
                        break;
                }
                // Mail types other than these two leave the skill icon and text as they were; the
                // icon is then resized to fit within 50 by 50.
                SkillIcon.GetComponent<RectTransform>().SetSize(Converters.GetSpriteResize(SkillIcon.sprite, 50, 50));
                CurrencyContainer.SetActive(false);
                SkillContainer.SetActive(true);
            }

            // Request Ad
            if (_AdColonyService != null && !_AdColonyService.IsVideoAvailable())
            {
                _AdColonyService.RequestAd();
            }
            
            InvokeCommitDatabase();
            RefreshLanguage();
        }

        public void OnRejectButtonClick()
        {
            SoundManager.PlayButtonNegative();
            UserService.RejectUserMail();
            Close();
            TapjoyService.TrackEvent("mail_videogem_tapnothanks");
        }

        public void OnWatchButtonClick()
        {

            if (!_watchButtonPressed)
            {
                _watchButtonPressed = true;
                SoundManager.PlayButtonGeneral();
                if (_AdColonyService != null && _AdColonyService.IsVideoAvailable())
                {
                    _AdColonyService.PlayVideo();
                }

                // The watch is recorded two seconds after the tap.
                Invoke("WatchAdsUserMail", 2f);
                TapjoyService.TrackEvent("mail_videogem_tapclaim");
            }
        }

        public void WatchAdsUserMail()
        {
            // Only the first delayed call after a tap acts, and the flag is cleared before Init
            // runs again.
            if (_watchButtonPressed)
            {
                _watchButtonPressed = false;
                UserService.WatchAdsUserMail();
                Init();
            }
        }

        public void OnConfirmButtonClick()
        {
            this.SoundManager.PlayButtonBuy();
            var mail = UserService.UserMail.Mail;
            if (mail.MailType == "CoinDrop")
            {
                // Only coin drops trigger the coin effect; gem drops and skills close without it.
                EffectManager.MassiveCoinEffect();
            }
            UserService.ActiveUserMail();
            Close();
        }

        public override void OnCloseButtonClick()
        {
            base.OnCloseButtonClick();
            // The tracking event is sent after the base close handling has run.
            TapjoyService.TrackEvent("mail_videogem_tapx");
        }
    }
}
