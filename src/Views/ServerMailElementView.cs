/*
 * Fills one mail row in a scrolling list from a mail record and passes taps on its collect button
 * to the mail panel. Init stores the record, shows its message and displays only the first reward:
 * its amount as text, plus an icon chosen from the reward type string. The icon is hidden for
 * unknown types, and both the amount and icon are hidden when there are no rewards. The panel
 * later reads the stored record to remove the mail by id.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace EVL.Views
{
    public class ServerMailElementView : BaseElementView
    {
        public Text MailMessageText;
        public Text MailCurrencyText;
        public Image MailCurrencyIcon;

        public Melsatra.MailService.MailInfo MailInfo { get; set; }

        public void Init(Melsatra.MailService.MailInfo mailInfo)
        {
            MailInfo = mailInfo;

            MailMessageText.text = MailInfo.Message;

            // Only RewardList[0] is shown; any further rewards in the list get no text or icon
            // here.
            if ( MailInfo.RewardList.Count > 0 )
            {
                Melsatra.MailService.MailRewardInfo reward = MailInfo.RewardList[ 0 ];
                MailCurrencyText.text = Converters.ShortenNumberText( reward.RewardValue );

                switch ( reward.RewardType )
                {
                    case "coin":
                        MailCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite( "icon_coin" );
                        MailCurrencyIcon.gameObject.SetActive( true );
                        break;

                    case "gem":
                    case "gem_no_ads":
                        MailCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite( "icon_gem" );
                        MailCurrencyIcon.gameObject.SetActive( true );
                        break;

                    case "learning":
                        MailCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite( "icon_intel" );
                        MailCurrencyIcon.gameObject.SetActive( true );
                        break;

                    case "token":
                        MailCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite( "icon_phasetoken" );
                        MailCurrencyIcon.gameObject.SetActive( true );
                        break;

                    // An unrecognised reward type still shows its amount text, just without an
                    // icon.
                    default:
                        MailCurrencyIcon.gameObject.SetActive( false );
                        break;
                }
            }
            else
            {
                // With no rewards, a pooled row's earlier amount and icon are cleared.
                MailCurrencyText.text = string.Empty;
                MailCurrencyIcon.gameObject.SetActive( false );
            }

            UpdateScrollRect();
        }

        /// <summary>
        /// Passes this row itself, so the panel can read MailInfo and return the row to its pool
        /// after collection.
        /// </summary>
        public void OnRewardButtonClick()
        {
            ViewManager.ServerMailMenuPanelView.CollectMail( this );
        }
    }
}
