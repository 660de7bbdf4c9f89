/*
 * Shows the player's server mail as a list of pooled rows and grants rewards when a mail is
 * collected. Init asks the mail service for the list, and in its callback takes one row per mail
 * from the pool or a new prefab instance, parents it under the grid and fills it. Collecting
 * removes the mail by id; a non-null reply grants its first reward and sends the row back to the
 * pool under a holder object. List holds the rows on screen and CacheQueue the idle ones, and
 * Close moves every shown row back to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EVL.Business;
using EVL.Models;
using Melsatra;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Melsatra.MailService;
using EVL.Services;

namespace EVL.Views
{
    public class ServerMailMenuPanelView : BasePanelView
    {
        /// <summary>
        /// Used only for the "count / max" label. No limit is applied to how many rows are created.
        /// </summary>
        public const int MAX_MAIL_COUNT = 30;

        private ServerMailService _ServerMailService;
        /// <summary>
        /// Resolved from the service container on first read and then kept, so later reads skip the
        /// lookup.
        /// </summary>
        public ServerMailService ServerMailService
        {
            get
            {
                if ( _ServerMailService == null )
                {
                    _ServerMailService = SC.Resolve<ServerMailService>();
                }
                return _ServerMailService;
            }
        }

        public Text MailCountText;
        public LayoutGroup ServerMailElementGrid;
        public GameObject ServerMailElementPrefab;
        public RectTransform CacheElementObject;

        /// <summary>
        /// Rows currently parented under the grid, in mail order; its count drives the "count /
        /// max" label.
        /// </summary>
        public List<ServerMailElementView> List = new List<ServerMailElementView>();
        /// <summary>
        /// Idle rows waiting for reuse, parented under CacheElementObject so they sit outside the
        /// grid layout.
        /// </summary>
        public Queue<ServerMailElementView> CacheQueue = new Queue<ServerMailElementView>();

        public void Init()
        {
            ViewManager.ShowLoadingText( true );
            // The loading text stays up until the callback runs, which hides it after all rows are
            // added and the count label is set.
            ServerMailService.GetMailList( delegate ( List<MailInfo> mailInfoList )
            {
                for ( int i = 0; i < mailInfoList.Count; i++ )
                {
                    var view = GetCacheElement();
                    view.transform.SetParent( ServerMailElementGrid.transform );
                    // SetParent keeps the world transform by default, which can alter local scale,
                    // so scale is reset to one after parenting; this covers both pooled and new
                    // rows.
                    view.transform.localScale = Vector3.one;
                    view.Init( mailInfoList[ i ] );

                    List.Add( view );
                }

                UpdateMailCount();
                ViewManager.ShowLoadingText( false );
            }, false );

            RefreshLanguage();
        }

        private void UpdateMailCount()
        {
            // For example, 4 rows on screen gives the label "4 / 30".
            MailCountText.text = string.Format( "{0} / {1}", List.Count, MAX_MAIL_COUNT );
        }

        private void CacheElement( ServerMailElementView view )
        {
            view.transform.SetParent( CacheElementObject.transform );
            CacheQueue.Enqueue( view );
        }

        /// <summary>
        /// Reuses the oldest pooled row before creating a new one. A reused row is detached from
        /// the holder here, and the caller re-parents it under the grid.
        /// </summary>
        private ServerMailElementView GetCacheElement()
        {
            if ( CacheQueue.Count > 0 )
            {
                ServerMailElementView view = CacheQueue.Dequeue();
                view.transform.SetParent( null );
                return view;
            }
            else
            {
                var newElement = GameObject.Instantiate( ServerMailElementPrefab );
                newElement.transform.localScale = Vector3.one;
                var elementView = newElement.GetComponent<ServerMailElementView>();
                return elementView;
            }
        }

        public void CollectMail( ServerMailElementView view )
        {
            ViewManager.ShowLoadingText( true );
            // Removal goes through MailService.Instance rather than the resolved
            // ServerMailService. A null reply leaves the row, List and count label unchanged and
            // only logs.
            MailService.Instance.RemoveMail( view.MailInfo.MailId, delegate ( MailInfo mailInfo )
            {
                if ( mailInfo != null )
                {
                    // Only the first reward is granted, matching what the row displayed.
                    if ( mailInfo.RewardList.Count > 0 )
                    {
                        CollectMailReward( mailInfo.RewardList[ 0 ] );
                    }

                    // The row is pooled and dropped from List before the label is rebuilt, so the
                    // count reflects the remaining rows.
                    CacheElement( view );
                    List.Remove( view );
                    UpdateMailCount();
                }
                else
                {
                    Debug.Log( "mail info is null maybe server problem" );
                }

                ViewManager.ShowLoadingText( false );
            } );
        }

        /// <summary>
        /// Each known reward type credits the player, plays its effect and opens a result view with
        /// the amount. Unrecognised types match no case and grant nothing.
        /// </summary>
        private void CollectMailReward( MailRewardInfo mailRewardInfo )
        {
            if( mailRewardInfo == null )
            {
                return;
            }

            switch ( mailRewardInfo.RewardType )
            {
                case "coin":
                    UserService.EarnCoin( mailRewardInfo.RewardValue );
                    EffectManager.MassiveCoinEffect();

                    ViewManager.EarnCurrencyPanelView.Show();
                    ViewManager.EarnCurrencyPanelView.Init( "Coin", mailRewardInfo.RewardValue, EarnType.Others );
                    break;

                case "learning":
                    UserService.EarnIntel( mailRewardInfo.RewardValue );
                    EffectManager.MassiveIntelEffect();

                    ViewManager.EarnCurrencyPanelView.Show();
                    ViewManager.EarnCurrencyPanelView.Init( "Intel", mailRewardInfo.RewardValue, EarnType.Others );
                    break;

                case "gem":
                case "gem_no_ads":
                    UserService.EarnGem( mailRewardInfo.RewardValue );
                    EffectManager.MassiveGemEffect();

                    ViewManager.EarnCurrencyPanelView.Show();
                    ViewManager.EarnCurrencyPanelView.Init( "Gem", mailRewardInfo.RewardValue, EarnType.Others );
                    break;

                case "token":
                    UserService.EarnPhaseToken( mailRewardInfo.RewardValue );
                    EffectManager.MassivePhaseTokenEffect();

                    ViewManager.EarnCurrencyPanelView.Show();
                    ViewManager.EarnCurrencyPanelView.Init( "PhaseToken", mailRewardInfo.RewardValue, EarnType.Others );
                    break;

                // For a character reward, RewardValue carries the character id, and the value is
                // cast to int. The grant call fills in skillName and skillLevel through ref,
                // and those values are then shown on the overlay.
                case "trader":
                    string skillName = string.Empty;
                    int skillLevel = 0;
                    UserService.GachaHenchman( string.Empty, 0, ref skillName, ref skillLevel, (int)mailRewardInfo.RewardValue );

                    UserHenchman userHenchman = UserService.GetUserHenchman( (int)mailRewardInfo.RewardValue );
                    ViewManager.EarnHenchmanOverlayView.Show();
                    ViewManager.EarnHenchmanOverlayView.Init( userHenchman, skillName, skillLevel );
                    break;
            }
        }

        /// <summary>
        /// Close runs first, so the mail rows go back to the pool before the achievement panel
        /// opens.
        /// </summary>
        public void OnAchievementButtonClick()
        {
            Close();
            SoundManager.PlayButtonGeneral();

            ViewManager.AchievementMenuPanelView.Show();
            ViewManager.AchievementMenuPanelView.Init();
        }

        public void OnSettingButtonClick()
        {
            Close();
            SoundManager.PlayButtonGeneral();

            ViewManager.SettingPanelView.Show();
            ViewManager.SettingPanelView.Init();
        }

        public override void Close( bool transition = true )
        {
            // List cannot be changed while it is enumerated, so rows are pooled inside the loop
            // and the list is cleared afterward.
            foreach ( ServerMailElementView view in List )
            {
                CacheElement( view );
            }
            List.Clear();

            base.Close( transition );
        }
        
        /// <summary>
        /// Every row refreshes its own text before the base panel refreshes.
        /// </summary>
        public override void RefreshLanguage()
        {
            foreach ( ServerMailElementView view in List )
            {
                view.RefreshLanguage();
            }

            base.RefreshLanguage();
        }
    }
}
