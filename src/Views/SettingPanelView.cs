/*
 * Runs the settings panel: music, sound and notification toggles kept in PlayerPrefs, a language
 * picker, support links and mail, cloud save, purchase restore, and a set of debug actions. Init
 * loads the stored values into fields, pushes the volumes to the sound manager and builds every
 * label. Each toggle handler then changes a field and calls the matching Update method, which
 * writes the value back and redraws its label. The debug and ad test buttons are shown only when
 * the EnableCheat application flag is set, and they change the user service's data directly and
 * save each changed record through its Dao.
 */
using System;
using System.Linq;
using EVL.Business;
using EVL.Models;
using EVL.Services;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;

namespace EVL.Views
{
    public class SettingPanelView : BasePanelView
    {
        public Text MusicText;
        public Text SoundText;
        public Text NotificationText;

        public GameObject MusicOff;
        public GameObject SoundOff;
        public GameObject NotificationOff;

        public Button CloudSaveButton;
        public Button RestoreButton;

        public GameObject LanguageContainer;
        public Image ENBackground;
        public Image ZHTWBackground;
        public Image ZHCNBackground;

        public Button UnlockAllButton;
        public Button EarnCurrencyButton;
        public Button EarnPhaseTokenButton;
        public Button ResetCurrencyButton;
        public Button RefreshSkillButton;
        public Button SkipQuestButton;
        public Button ResetButton;
        public Text ResetText;
        public Button AdColonyConfigButton;
        public Button AdColonyRequestButton;
        public Button AdColonyPlayButton;

        /// <summary>
        /// Current music level; one of 0, 0.35, 0.7 or 1 when set through the button.
        /// </summary>
        float _musicVolume;
        float _soundVolume;
        /// <summary>
        /// Kept in PlayerPrefs as a float, 1 for on and 0 for off.
        /// </summary>
        bool _notificationEnabled;
        /// <summary>
        /// Counts taps on the reset button; Init sets it back to 0, so each opening of the panel
        /// needs two fresh taps.
        /// </summary>
        int _resetCount;

        /// <summary>
        /// Resolved on first use by whichever of the three ad test handlers runs first, then shared
        /// between them.
        /// </summary>
        AdColonyService _AdColonyService;

        public void Init()
        {
            _resetCount = 0;
            ResetText.text = "Reset Game!";

            // PlayerPrefs.GetFloat returns 0 for a missing key, so on first run music and sound
            // start off and notifications read as disabled.
            _musicVolume = PlayerPrefs.GetFloat( "music_volume" );
            _soundVolume = PlayerPrefs.GetFloat( "sound_volume" );
            // Because the value is stored as a float, only exactly 1 counts as enabled.
            _notificationEnabled = PlayerPrefs.GetFloat( "notification_enabled" ) == 1f;

            NotificationOff.SetActive( !_notificationEnabled );
            NotificationText.text = UserService.GetUIText( "NotificationText" ) + ":" + ( _notificationEnabled ? UserService.GetUIText( "OnText" ) : UserService.GetUIText( "OffText" ) );

            // These do more than set labels: they also write the loaded levels back to PlayerPrefs
            // and apply them to the sound manager.
            UpdateMusicVolume();
            UpdateSoundVolume();

            InvokeCommitDatabase();

            // Cloud save and restore show; the language picker starts hidden. The picker opens through
            // OnLanguageButtonClick.
            CloudSaveButton.gameObject.SetActive( true );
            RestoreButton.gameObject.SetActive( true );
            LanguageContainer.SetActive( false );

            // Every debug button and the three ad test buttons below follow the same EnableCheat
            // flag.
            UnlockAllButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );
            EarnCurrencyButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );
            EarnPhaseTokenButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );
            ResetCurrencyButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );
            RefreshSkillButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );
            SkipQuestButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );
            ResetButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );

            AdColonyConfigButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );
            AdColonyRequestButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );
            AdColonyPlayButton.gameObject.SetActive( EVLApplicationDetails.CurrentDetails.EnableCheat );

            RefreshLanguage();
        }

        /// <summary>
        /// Saves, applies and labels the music level. The label is chosen by an exact float match
        /// against the four steps. These comparisons hold because the same literals are stored and
        /// read back unchanged. A stored value that matches none of them leaves the label as it
        /// was.
        /// </summary>
        public void UpdateMusicVolume()
        {
            PlayerPrefs.SetFloat( "music_volume", _musicVolume );
            SoundManager.MusicVolume = _musicVolume;
            MusicOff.SetActive( _musicVolume == 0f );

            if ( _musicVolume == 0f )
            {
                MusicText.text = UserService.GetUIText( "MusicText" ) + ":" + UserService.GetUIText( "OffText" );
            }
            else if ( _musicVolume == 0.35f )
            {
                MusicText.text = UserService.GetUIText( "MusicText" ) + ":" + UserService.GetUIText( "LowText" );
            }
            else if ( _musicVolume == 0.7f )
            {
                MusicText.text = UserService.GetUIText( "MusicText" ) + ":" + UserService.GetUIText( "MediumText" );
            }
            else if ( _musicVolume == 1f )
            {
                MusicText.text = UserService.GetUIText( "MusicText" ) + ":" + UserService.GetUIText( "HighText" );
            }
        }

        /// <summary>
        /// Same steps as UpdateMusicVolume, applied to sound effects with their own key and label.
        /// </summary>
        public void UpdateSoundVolume()
        {
            PlayerPrefs.SetFloat( "sound_volume", _soundVolume );
            SoundManager.SoundVolume = _soundVolume;
            SoundOff.SetActive( _soundVolume == 0f );

            if ( _soundVolume == 0f )
            {
                SoundText.text = UserService.GetUIText( "SoundText" ) + ":" + UserService.GetUIText( "OffText" );
            }
            else if ( _soundVolume == 0.35f )
            {
                SoundText.text = UserService.GetUIText( "SoundText" ) + ":" + UserService.GetUIText( "LowText" );
            }
            else if ( _soundVolume == 0.7f )
            {
                SoundText.text = UserService.GetUIText( "SoundText" ) + ":" + UserService.GetUIText( "MediumText" );
            }
            else if ( _soundVolume == 1f )
            {
                SoundText.text = UserService.GetUIText( "SoundText" ) + ":" + UserService.GetUIText( "HighText" );
            }
        }

        public void OnServerMailButtonClick()
        {
            Close();
            SoundManager.PlayButtonGeneral();

            ViewManager.ServerMailMenuPanelView.Show();
            ViewManager.ServerMailMenuPanelView.Init();
        }

        public void OnAchievementButtonClick()
        {
            Close();
            SoundManager.PlayButtonGeneral();

            ViewManager.AchievementMenuPanelView.Show();
            ViewManager.AchievementMenuPanelView.Init();
        }

        /// <summary>
        /// Cycles through 0, 0.35, 0.7 and 1, then back to 0. For example, a tap at 0.7 sets 1, and
        /// the next tap sets 0 and shows the off marker. A value outside these four steps is left
        /// unchanged.
        /// </summary>
        public void OnMusicButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            if ( _musicVolume == 0f )
            {
                _musicVolume = 0.35f;
            }
            else if ( _musicVolume == 0.35f )
            {
                _musicVolume = 0.7f;
            }
            else if ( _musicVolume == 0.7f )
            {
                _musicVolume = 1f;
            }
            else if ( _musicVolume == 1f )
            {
                _musicVolume = 0f;
            }

            UpdateMusicVolume();
        }

        /// <summary>
        /// Same cycle as OnMusicButtonClick, applied to the sound level.
        /// </summary>
        public void OnSoundButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            if ( _soundVolume == 0f )
            {
                _soundVolume = 0.35f;
            }
            else if ( _soundVolume == 0.35f )
            {
                _soundVolume = 0.7f;
            }
            else if ( _soundVolume == 0.7f )
            {
                _soundVolume = 1f;
            }
            else if ( _soundVolume == 1f )
            {
                _soundVolume = 0f;
            }

            UpdateSoundVolume();
        }

        /// <summary>
        /// Flips the flag, stores it as 1 or 0, and redraws the marker and label here directly
        /// rather than through an Update method.
        /// </summary>
        public void OnNotificationButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            _notificationEnabled = !_notificationEnabled;
            PlayerPrefs.SetFloat( "notification_enabled", _notificationEnabled ? 1f : 0f );

            NotificationOff.SetActive( !_notificationEnabled );
            NotificationText.text = UserService.GetUIText( "NotificationText" ) + ":" + ( _notificationEnabled ? UserService.GetUIText( "OnText" ) : UserService.GetUIText( "OffText" ) );
        }

        public void OnRateUsButtonClick()
        {
            SoundManager.PlayButtonGeneral();
        }

        public void OnFollowUsButtonClick()
        {
            Application.OpenURL( "https://social.example/examplegame/" );
        }

        public void OnMelsatraButtonClick()
        {
            Application.OpenURL( "http://www.studio.example" );
        }

        public void OnCloudSaveButtonClick()
        {
            ViewManager.CloudActionPanelView.Init( false, null );
            ViewManager.CloudActionPanelView.Show();
        }

        /// <summary>
        /// If the starter pack is already bought, the same alert text as a successful restore is
        /// shown without calling the purchase service. Otherwise the purchase service restores, and
        /// its callback picks one of two alert texts by the success flag.
        /// </summary>
        public void OnRestoreButtonClick()
        {
            if ( UserService.IsStarterPackBought() )
            {
                ViewManager.AlertPanelView.Show();
                ViewManager.AlertPanelView.Init( UserService.GetUIText( "AlertPanelText2" ) );
            }
            else
            {
                var iapService = SC.Resolve<IAPService>();
                iapService.Restore( delegate ( bool success )
                {
                    if ( success )
                    {
                        ViewManager.AlertPanelView.Show();
                        ViewManager.AlertPanelView.Init( UserService.GetUIText( "AlertPanelText2" ) );
                    }
                    else
                    {
                        ViewManager.AlertPanelView.Show();
                        ViewManager.AlertPanelView.Init( UserService.GetUIText( "AlertPanelText3" ) );
                    }
                } );
            }
        }

        public void OnCreditsButtonClick()
        {
            SoundManager.PlayButtonGeneral();
        }

        /// <summary>
        /// Opens a mail draft to support through a mailto link, with an escaped subject and a body
        /// that begins with a block of build and device details.
        /// </summary>
        public void OnMailButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            string emailAddress = "support@studio.example"; 
            string subject = EscapeURL( "Support For Tap Tap Evil Mastermind" );

            // {6} becomes Environment.NewLine, so each field sits on its own line; {0} to {5} take
            // UTC time, skin name, version, device identifier, device model and OS, in that order.
            string formatBody = "--------DO NOT DELETE!--------{6} " +
                                "UTC Time:{0}{6} " +
                                "Game:{1}{6} " +
                                "Version:{2}{6} " +
                                "Reference ID:{3}{6}" +
                                "{4} OS:{5}{6}" +
                                "--------DO NOT DELETE!--------{6}";


            string plainText = string.Format(
                formatBody,
                DateTime.UtcNow.ToUniversalTime(),
                ApplicationDetails.CurrentDetails.SkinName,
                ApplicationDetails.CurrentDetails.ApplicationVersion,
                SystemInfo.deviceUniqueIdentifier,
                SystemInfo.deviceModel,
                SystemInfo.operatingSystem,
                Environment.NewLine
            );

            // Subject and body are escaped separately so their spaces and line breaks survive
            // inside the URL, while the address and the ?subject= and &body= separators stay
            // unescaped.
            string body = EscapeURL( plainText  + "Dear Melsatra, " + Environment.NewLine );


            Debug.Log( "mailto:" + emailAddress + "?subject=" + subject + "&body=" + body );
            Application.OpenURL( "mailto:" + emailAddress + "?subject=" + subject + "&body=" + body );
        }

        string EscapeURL( string url )
        {
            return WWW.EscapeURL( url ).Replace( "+", "%20" );
        }

        /// <summary>
        /// Opening the picker also marks the current language, because the button backgrounds are
        /// only updated here and when a language is chosen.
        /// </summary>
        public void OnLanguageButtonClick()
        {
            LanguageContainer.SetActive( true );
            UpdateLanguageBackground();
        }

        public void OnLanguageCloseButtonClick()
        {
            LanguageContainer.SetActive( false );
        }

        /// <summary>
        /// Sets the language, re-marks the picker and then has ViewManager refresh the displayed
        /// text; the zhTW and zhCN handlers below do the same with their codes.
        /// </summary>
        public void OnENButtonClick()
        {
            UserService.SetLanguage( "EN" );
            UpdateLanguageBackground();
            ViewManager.RefreshLanguage();
        }

        public void OnZHTWButtonClick()
        {
            UserService.SetLanguage( "zhTW" );
            UpdateLanguageBackground();
            ViewManager.RefreshLanguage();
        }

        public void OnZHCNButtonClick()
        {
            UserService.SetLanguage( "zhCN" );
            UpdateLanguageBackground();
            ViewManager.RefreshLanguage();
        }

        /// <summary>
        /// The active language's button gets the grey sprite and the others get green. For example,
        /// with CurrentLanguage "zhTW", ZHTW turns grey while EN and ZHCN stay green. A code
        /// matching none of the three leaves all three green.
        /// </summary>
        public void UpdateLanguageBackground( )
        {
            ENBackground.sprite = UserService.CurrentLanguage == "EN" ? ViewManager.UIAtlas.GetSprite( "button_grey2" ) : ViewManager.UIAtlas.GetSprite( "button_green" );
            ZHTWBackground.sprite = UserService.CurrentLanguage == "zhTW" ? ViewManager.UIAtlas.GetSprite( "button_grey2" ) : ViewManager.UIAtlas.GetSprite( "button_green" );
            ZHCNBackground.sprite = UserService.CurrentLanguage == "zhCN" ? ViewManager.UIAtlas.GetSprite( "button_grey2" ) : ViewManager.UIAtlas.GetSprite( "button_green" );
        }

        /// <summary>
        /// Debug action: grants every unowned henchman at level 1, in the Idle action, with earn
        /// timers set from its own periods. It also shows every hidden spot and owns every
        /// decoration, saving each record as it changes.
        /// </summary>
        public void OnUnlockAllButtonClick()
        {
            foreach ( UserHenchman userHenchman in UserService.UserHenchmanDict.Values.Where( x => !x.IsOwned ) )
            {
                userHenchman.ActionRemainTime = UserService.GetHenchmanAnimationTime( "Idle" );
                userHenchman.ActionType = "Idle";
                userHenchman.Level = 1;
                userHenchman.EarnCoinRemainTime = userHenchman.Henchman.EarnCoinPeriod;
                userHenchman.EarnIntelRemainTime = userHenchman.Henchman.EarnIntelPeriod;
                userHenchman.IsOwned = true;

                UserHenchmanDao.Save( userHenchman );

                // The Contains check keeps a henchman from appearing twice in the idle list, and
                // the list is re-sorted with DescendingSort on every pass of the loop.
                if ( !UserService.IdleHenchmanList.Contains( userHenchman ) )
                {
                    UserService.IdleHenchmanList.Add( userHenchman );
                }

                UserService.IdleHenchmanList.Sort( UserHenchman.DescendingSort() );
            }

            foreach ( UserHenchmanSpot userHenchmanSpot in UserService.UserHenchmanSpotList.Where( x => !x.Show ) )
            {
                userHenchmanSpot.Show = true;
                UserHenchmanSpotDao.Save( userHenchmanSpot );
            }

            foreach ( UserDecoration userDecoration in UserService.UserDecorationDict.Values.Where( x => !x.IsOwned ) )
            {
                userDecoration.IsOwned = true;
                UserDecorationDao.Save( userDecoration );
            }
        }

        /// <summary>
        /// Debug action: adds 1,000,000,000,000 each of coin, intel and gems.
        /// </summary>
        public void OnEarnCurrencyButtonClick()
        {
            UserService.EarnCoin( 1000000000000 );
            UserService.EarnIntel( 1000000000000 );
            UserService.EarnGem( 1000000000000 );
        }

        public void OnEarnPhaseTokenButtonClick()
        {
            UserService.EarnPhaseToken( 1000 );
        }

        /// <summary>
        /// Debug action: zeroes all four currencies with a single save, then clears the amount and
        /// rating of every achievement, saving each one.
        /// </summary>
        public void OnResetCurrencyButtonClick()
        {
            UserService.UserData.UserCoin = 0;
            UserService.UserData.UserGem = 0;
            UserService.UserData.UserIntel = 0;
            UserService.UserData.UserPhaseToken = 0;
            UserDataDao.Save( UserService.UserData );

            foreach ( UserAchievement userAchievement in UserService.UserAchievementDict.Values )
            {
                userAchievement.Amount = 0;
                userAchievement.Rating = 0;
                UserAchievementDao.Save( userAchievement );
            }
        }

        /// <summary>
        /// Debug action: refreshes all player skills, then clears and despawns every SequenceObject
        /// under the object tagged BuffEffectParent, removing the buff effects currently shown.
        /// </summary>
        public void OnRefreshSkillButtonClick()
        {
            UserService.RefreshAllPlayerSkill();

            GameObject buffParentObject = GameObject.FindGameObjectWithTag( "BuffEffectParent" );
            SequenceObject[] sequenceObjects = buffParentObject.GetComponentsInChildren<SequenceObject>();
            foreach ( SequenceObject sequenceObject in sequenceObjects )
            {
                sequenceObject.ClearSequence();
                EffectManager.Despawn( sequenceObject.gameObject );
            }
        }

        /// <summary>
        /// Debug action: marks every quest with id 40 or lower as Rewarded, then has the user
        /// service update main quest prerequisites from 40. For example, quest 40 is marked and
        /// quest 41 is left as it is.
        /// </summary>
        public void OnSkipQuestButtonClick()
        {
            foreach ( UserQuest userQuest in UserService.UserQuestDict.Values )
            {
                if ( userQuest.QuestId <= 40 )
                {
                    userQuest.ActionType = "Rewarded";
                    UserQuestDao.Save( userQuest );
                }
            }

            UserService.UpdateMainQuestPrerequisites( 40 );
        }

        /// <summary>
        /// Two-tap confirmation: the first tap only raises the counter and changes the label, and
        /// the second calls ResetGame on the ProjectRoot object's component. Because Init zeroes
        /// the counter, reopening the panel starts the confirmation over.
        /// </summary>
        public void OnResetButtonClick()
        {
            if ( _resetCount == 0 )
            {
                _resetCount++;
                ResetText.text = "Tap again to Reset!";
            }
            else
            {
                GameObject.Find( "ProjectRoot" ).GetComponent<ProjectRoot>().ResetGame();
            }
        }

        public void OnCheatAdColonyConfig()
        {
            if ( _AdColonyService == null )
            {
                SC.TryResolve( out _AdColonyService );
            }

            _AdColonyService.Configure();
        }

        public void OnCheatAdColonyRequest()
        {
            if ( _AdColonyService == null )
            {
                SC.TryResolve( out _AdColonyService );
            }

            _AdColonyService.RequestAd();
        }

        public void OnCheatAdColonyPlay()
        {
            if ( _AdColonyService == null )
            {
                SC.TryResolve( out _AdColonyService );
            }

            _AdColonyService.PlayVideo();
        }

        public override void Close( bool transition = true )
        {
            base.Close( transition );
        }
        /// <summary>
        /// Labels are rebuilt through UpdateMusicVolume and UpdateSoundVolume, so a language change
        /// also writes the current levels back to PlayerPrefs and the sound manager.
        /// </summary>
        public override void RefreshLanguage()
        {
            UpdateMusicVolume();
            UpdateSoundVolume();

            NotificationText.text = UserService.GetUIText( "NotificationText" ) + ":" + ( _notificationEnabled ? UserService.GetUIText( "OnText" ) : UserService.GetUIText( "OffText" ) );

            base.RefreshLanguage();
        }
    }
}
