/*
 * Shows a cloud save dialog in one of two modes. Backup mode uploads the save through CloudService
 * and then swaps to a result view. Restore mode asks whether to use an uploaded save and reports
 * the answer to a callback supplied by the caller. Texts come from dictionaries in this panel
 * keyed by language code, not from UserService, and Init picks the language and fills whichever
 * container the mode shows.
 */
namespace EVL.Views
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using EVL.Business;
    using EVL.Managers;
    using EVL.Services;
    using Melsatra;

    public class CloudActionPanelView : BasePanelView
    {
        /// <summary>
        /// Backing field for the lazily resolved service.
        /// </summary>
        private CloudService _CloudService;

        /// <summary>
        /// Resolved through SC on first access and cached afterwards.
        /// </summary>
        public CloudService CloudService {
            get {
                if (_CloudService==null) {
                    _CloudService = SC.Resolve<CloudService>();
                }
                return _CloudService;
            }
        }

        public GameObject ResultContainer;

        public Text ResultText;

        public Text ResultDescriptionText;

        public Image ResultIcon;

        public Text ConfirmButtonText;

        public GameObject BackupContainer;

        public Text BackupText;

        public Text BackupDescriptionText;

        public Text LastUploadText;

        public Text UploadButtonText;

        public GameObject RestoreContainer;

        public Text RestoreText;

        public Text RestoreDescriptionText;

        public Text RestoreDescriptionText2;

        public Text RejectButtonText;

        public Text RestoreButtonText;

        /// <summary>
        /// True shows the restore prompt and false the backup prompt. Init sets it.
        /// </summary>
        private bool _restore = true;

        /// <summary>
        /// Receives the answer to the restore prompt. It stays null unless Init is given one.
        /// </summary>
        private Action<bool> _restoreCallback;

        /// <summary>
        /// Used as the key into every text dictionary below, so it must be "EN", "zhTW" or "zhCN",
        /// or the lookups throw.
        /// </summary>
        private string _language = "EN";

        /// <summary>
        /// Each dictionary maps those three language codes to one text.
        /// </summary>
        private Dictionary<string, string> CloudActionPanelText1 = new Dictionary<string, string>{{"EN", "Last upload:"}, {"zhTW", "最後上傳時間:"}, {"zhCN", "最后上传时间:"}};

        private Dictionary<string, string> CloudActionPanelText2 = new Dictionary<string, string>{{"EN", "Cloud save success!"}, {"zhTW", "雲端儲存成功!"}, {"zhCN", "云端储存成功!"}};

        private Dictionary<string, string> CloudActionPanelText3 = new Dictionary<string, string>{{"EN", "Cloud save failed!"}, {"zhTW", "雲端儲存失敗!"}, {"zhCN", "云端储存失败!"}};

        private Dictionary<string, string> CloudActionPanelText4 = new Dictionary<string, string>{{"EN", "Cloud save failed, go to Settings > iCloud to check if you have signed into iCloud."}, {"zhTW", "雲端儲存失敗! 請重新登入iCloud。"}, {"zhCN", "云端储存失败! 请重新登入iCloud。"}};

        private Dictionary<string, string> CloudConfirmText = new Dictionary<string, string>{{"EN", "OKAY"}, {"zhTW", "好"}, {"zhCN", "好"}};

        private Dictionary<string, string> CloudActionPanelText5 = new Dictionary<string, string>{{"EN", "Cloud Save"}, {"zhTW", "雲端儲存"}, {"zhCN", "云端储存"}};

        private Dictionary<string, string> CloudActionPanelText6 = new Dictionary<string, string>{{"EN", "After your first upload, your save will be automatically uploaded in the future."}, {"zhTW", "在第一次儲存成功後，我們將定期備份你的遊戲記錄。"}, {"zhCN", "在第一次储存成功后，我们将定期备份你的游戏记录。"}};

        private Dictionary<string, string> CloudUploadText = new Dictionary<string, string>{{"EN", "Upload"}, {"zhTW", "上傳"}, {"zhCN", "上传"}};

        private Dictionary<string, string> CloudActionPanelText7 = new Dictionary<string, string>{{"EN", "Cloud Restore"}, {"zhTW", "復原遊戲記錄"}, {"zhCN", "复原游戏记录"}};

        private Dictionary<string, string> CloudActionPanelText8 = new Dictionary<string, string>{{"EN", "We have detected a uploaded cloud version of the game, use that saved file?"}, {"zhTW", "我們找到你有上傳了的遊戲記錄，是否使用?"}, {"zhCN", "我们找到你有上传了的游戏记录，是否使用?"}};

        private Dictionary<string, string> CloudActionPanelText9 = new Dictionary<string, string>{{"EN", "You can restore once per day!"}, {"zhTW", "每天只可以上傳一次。"}, {"zhCN", "每天只可以上传一次。"}};

        private Dictionary<string, string> CloudRejectText = new Dictionary<string, string>{{"EN", "No Thanks"}, {"zhTW", "不用了"}, {"zhCN", "不用了"}};

        private Dictionary<string, string> CloudRestoreText = new Dictionary<string, string>{{"EN", "Restore"}, {"zhTW", "使用"}, {"zhCN", "使用"}};

        /// <summary>
        /// Must run before the panel is shown. It sets the mode, picks the language and fills the
        /// texts for that mode, and the result container starts hidden in both modes.
        /// </summary>
        public void Init(bool restore=true, Action<bool> restoreCallback=null)
        {
            _restore = restore;
            _restoreCallback = restoreCallback;
            // Language
            if (!PlayerPrefs.HasKey("language")) {
                // Reached only without a saved language preference. A Traditional or Simplified
                // Chinese system language picks zhTW or zhCN, and any other language keeps "EN".
                if (Application.systemLanguage==SystemLanguage.ChineseTraditional) {
                    _language = "zhTW";
                } else if (Application.systemLanguage==SystemLanguage.ChineseSimplified) {
                    _language = "zhCN";
                }
            } else {
                // A saved preference is used directly as the dictionary key.
                _language = PlayerPrefs.GetString("language");
            }
            // Panel
            BackupContainer.SetActive(!_restore);
            // Exactly one of the backup and restore containers is visible.
            RestoreContainer.SetActive(_restore);
            ResultContainer.SetActive(false);
            if (!_restore) {
                BackupText.text = CloudActionPanelText5[_language];
                BackupDescriptionText.text = CloudActionPanelText6[_language];
                UploadButtonText.text = CloudUploadText[_language];
                // With a stored date the text reads "Last upload:", a line break, a space and the
                // date. Without a stored date the line is left empty.
                if (PlayerPrefs.HasKey("last_cloud_save_date")) {
                    LastUploadText.text = string.Format(CloudActionPanelText1[_language]+"\n {0}", PlayerPrefs.GetString("last_cloud_save_date"));
                } else {
                    LastUploadText.text = string.Empty;
                }
            } else {
                RestoreText.text = CloudActionPanelText7[_language];
                RestoreDescriptionText.text = CloudActionPanelText8[_language];
                RestoreDescriptionText2.text = CloudActionPanelText9[_language];
                RejectButtonText.text = CloudRejectText[_language];
                RestoreButtonText.text = CloudRestoreText[_language];
            }
        }

        /// <summary>
        /// The upload result arrives in a callback. The callback hides the backup view, shows the
        /// result view, and sets the confirm button text for both outcomes.
        /// </summary>
        public void OnUploadButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            CloudService.UploadDatabaseToCloud(result => {
                BackupContainer.SetActive(false);
                ResultContainer.SetActive(true);
                if (result) {
                    ResultIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_panel_cloud");
                    ResultText.text = CloudActionPanelText2[_language];
                    // On success, the date is read from PlayerPrefs when the callback runs and
                    // shown in green below the success message.
                    ResultDescriptionText.text = CloudActionPanelText2[_language]+"\n"+string.Format("<color=#62E951>"+CloudActionPanelText1[_language]+" {0}</color>", PlayerPrefs.GetString("last_cloud_save_date"));
                } else {
                    ResultIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_panel_cloud_fail");
                    ResultText.text = CloudActionPanelText3[_language];
                    // On failure, the longer hint appears under the short failure title.
                    ResultDescriptionText.text = CloudActionPanelText4[_language];
                }
                ConfirmButtonText.text = CloudConfirmText[_language];
            });
        }

        /// <summary>
        /// Both answers need a callback from Init, and the panel does not close itself here.
        /// </summary>
        public void OnRejectButtonClick()
        {
            SoundManager.PlayButtonNegative();
            _restoreCallback(false);
        }

        public void OnRestoreButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            _restoreCallback(true);
        }
    }
}
