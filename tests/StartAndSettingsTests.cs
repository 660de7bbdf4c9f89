/*
 * Covers the path from the scene's start to a playable game, along with the settings reached from
 * the HUD. Open sets the save folder and prefs file and starts the scene, leaving the loading
 * screen visible. RunCapturing redirects the console around Game.Run, so what the engine prints
 * for opened links and quitting is included, and it always puts the old writer back. Tests that
 * change static state, such as the system language, the cheat flag or the cloud directory, restore
 * it in finally blocks, because the Save collection shares that state across tests.
 */
using System;
using System.IO;
using EVL.Business;
using EVL.Managers;
using EVL.Services;
using Melsatra;
using UnityEngine;
using Xunit;

namespace EVL.Tests {
    /// <summary>
    /// Start and loading, the first run, the settings, the cloud save, the alert and the quit panel.
    /// </summary>
    [Collection("Save")]
    public class StartAndSettingsTests {
        /// <summary>
        /// Marks a save as past its first run.
        /// </summary>
        private const string Inited = "UPDATE user_data SET inited = 1";

        // The scene's first frame only, so the loading screen is still up.
        private static void Open(string saveFolder) {
            // The folder and the prefs path are set before the scene starts, since loading reads
            // both.
            Application.persistentDataPath = saveFolder;
            PlayerPrefs.FilePath = Path.Combine(saveFolder, "prefs.json");
            Host.Scene.Start();
        }

        // What the commands and the engine (links, quit) printed.
        private static string RunCapturing(params string[] lines) {
            // Captures everything written to the console from here on; the finally restores the
            // previous writer even if a command throws.
            var console = new StringWriter();
            var old = Console.Out;
            Console.SetOut(console);
            try {
                // The command output comes first, then the captured console text.
                return Game.Run(lines) + console;
            } finally {
                Console.SetOut(old);
            }
        }

        /// <summary>
        /// A saved language wins over the system's; without one, the system language picks the
        /// loading text.
        /// </summary>
        [Theory]
        [InlineData(null, SystemLanguage.ChineseSimplified, "载入中")]
        [InlineData(null, SystemLanguage.English, "Loading")]
        [InlineData("zhTW", SystemLanguage.ChineseSimplified, "載入中")]
        public void LoadingTextsFollowTheSavedLanguageElseTheSystemsThenThePanelsAreReady(string saved, SystemLanguage system, string loading) {
            var saveFolder = Game.NewSave();
            if (saved != null) {
                File.WriteAllText(Path.Combine(saveFolder, "prefs.json"), "{\"Strings\":{\"language\":\"" + saved + "\"}}");
            }
            // A static setting, reset to English in the finally block so later tests keep English
            // texts.
            Application.systemLanguage = system;
            try {
                Open(saveFolder);
                var first = Game.Run("screen");
                var second = Game.Run("wait 0.5", "screen");
                // Waiting the full loading time closes the loading views and opens the first-run
                // panel.
                var ready = Game.Run("wait " + ProjectRoot.LOADING_TIME, "screen");

                // The loading screen shows three dots at once, while the loading text view starts
                // at one and has two after 0.5 s.
                Assert.Contains("LoadingScreenView\n  LoadingText: " + loading + "...\n", first.Replace("\r", ""));
                Assert.Contains("LoadingTextView\n  LoadingText: " + loading + ".\n", first.Replace("\r", ""));
                Assert.Contains("LoadingTextView\n  LoadingText: " + loading + "..\n", second.Replace("\r", ""));
                Assert.DoesNotContain("Loading", ready);
                Assert.Contains("InitGamePanelView", ready);
                // The save database is created during loading.
                Assert.True(File.Exists(Path.Combine(saveFolder, "evl.db")));
            } finally {
                Application.systemLanguage = SystemLanguage.English;
            }
        }

        [Fact]
        public void FirstRunConfirmsOnlyWithANameAndAGenderAndSetsThePlayerUp() {
            // A save with no statements starts on the first-run panel.
            var saveFolder = Game.NewSave();
            Game.Start(saveFolder);
            var panel = Game.Views.InitGamePanelView;
            Assert.False(panel.ConfirmButton.gameObject.activeSelf);

            // A gender and an empty name leave the confirm button hidden, so the tap reports an
            // error and nothing is inited.
            Assert.Equal("error: ConfirmButton is hidden\n", Game.Run("tap InitGamePanelView OnFemaleButtonClick", "type InitGamePanelView PlayerNameText",
                "tap InitGamePanelView OnConfirmButtonClick").Replace("\r", ""));
            Assert.True(panel.ConfirmBlock.activeSelf);
            Assert.Equal("0", Game.Row(saveFolder, "SELECT COUNT(*) FROM user_data WHERE inited = 1"));

            // Typing a name once a gender is chosen reveals the button.
            Assert.Equal("", Game.Run("type InitGamePanelView PlayerNameText Ada"));
            Assert.True(panel.ConfirmButton.gameObject.activeSelf);
            Assert.Equal("", Game.Run("tap InitGamePanelView OnConfirmButtonClick"));

            Assert.DoesNotContain("InitGamePanelView", Game.Run("screen"));
            // The female choice gives character 201.
            Assert.Equal("Ada|201", Game.Row(saveFolder, "SELECT player_name || '|' || player_character_id FROM user_player"));
            // The starting currencies are copied from initial_config, whatever its values are.
            Assert.Equal(Game.Row(saveFolder, "SELECT initial_coin || '|' || initial_gem || '|' || initial_intel FROM initial_config"),
                Game.Row(saveFolder, "SELECT user_coin || '|' || user_gem || '|' || user_intel FROM user_data WHERE inited = 1"));
            Assert.Equal("Started", Game.Row(saveFolder, "SELECT action_type FROM user_tutorial WHERE tutorial_name = 'IntroDialog1'"));
        }

        [Fact]
        public void SettingsCycleTheVolumesSwitchNotificationsAndLanguageAndOpenTheLinks() {
            Game.StartInited();
            // The settings are opened again after the achievement panel, because the later taps
            // are on the setting panel.
            var output = RunCapturing("tap HUDView OnSettingButtonClick", "tap SettingPanelView OnAchievementButtonClick",
                "tap HUDView OnSettingButtonClick", "tap SettingPanelView OnMusicButtonClick", "tap SettingPanelView OnMusicButtonClick",
                "tap SettingPanelView OnSoundButtonClick", "tap SettingPanelView OnNotificationButtonClick",
                "tap SettingPanelView OnLanguageButtonClick", "tap SettingPanelView OnZHCNButtonClick", "screen",
                "tap SettingPanelView OnMailButtonClick", "tap SettingPanelView OnFollowUsButtonClick", "tap SettingPanelView OnMelsatraButtonClick");

            Assert.DoesNotContain("error:", output);
            Assert.Contains("MusicText: 音乐:中", output);
            Assert.Contains("SoundText: 音效:低", output);
            Assert.Contains("NotificationText: 通知:开", output);
            Assert.Contains("AchievementNameText: 老大点击者 I", output);
            Assert.Contains("Open URL: mailto:support@studio.example?subject=", output);
            Assert.Contains("Open URL: https://social.example/examplegame/", output);
            Assert.Contains("Open URL: http://www.studio.example", output);
            // Two music taps reach 0.7 and one sound tap reaches 0.35, so each tap steps by 0.35.
            Assert.Equal(0.7f, SC.Resolve<SoundManager>().MusicVolume);
            Assert.Equal(0.35f, SC.Resolve<SoundManager>().SoundVolume);
            Assert.Equal("zhCN", PlayerPrefs.GetString("language"));
            Assert.Equal(1f, PlayerPrefs.GetFloat("notification_enabled"));

            // Two more taps bring the music to 0, so it wraps around after four steps.
            Game.Run("tap SettingPanelView OnMusicButtonClick", "tap SettingPanelView OnMusicButtonClick");
            Assert.Equal(0f, PlayerPrefs.GetFloat("music_volume"));
            Assert.Equal(0f, SC.Resolve<SoundManager>().MusicVolume);
        }

        [Fact]
        public void DebugButtonsGrantUnlockAndResetTheGameOnTheSecondTap() {
            // Cheats are a static flag, restored in the finally block.
            EVLApplicationDetails.CurrentDetails.EnableCheat = true;
            try {
                Game.StartInited("UPDATE user_data SET user_coin = 5");
                var saveFolder = Application.persistentDataPath;
                // The currency reset runs before the grants, so the 5 seeded coins do not show in
                // the totals.
                Assert.Equal("", Game.Run("tap HUDView OnSettingButtonClick", "tap SettingPanelView OnResetCurrencyButtonClick",
                    "tap SettingPanelView OnEarnCurrencyButtonClick", "tap SettingPanelView OnEarnPhaseTokenButtonClick",
                    "tap SettingPanelView OnUnlockAllButtonClick", "tap SettingPanelView OnSkipQuestButtonClick"));
                Assert.Equal("1000000000000|1000000000000|1000000000000|1000", Game.Row(saveFolder,
                    "SELECT user_coin || '|' || user_gem || '|' || user_intel || '|' || user_phase_token FROM user_data"));
                Assert.Equal("0", Game.Row(saveFolder, "SELECT COUNT(*) FROM user_henchman WHERE is_owned = 0"));
                Assert.Equal("0", Game.Row(saveFolder, "SELECT COUNT(*) FROM user_quest WHERE action_type <> 'Rewarded'"));

                // The first reset tap only asks for confirmation, and the save stays inited.
                Assert.Contains("ResetText: Tap again to Reset!", Game.Run("tap SettingPanelView OnResetButtonClick", "screen"));
                Assert.Equal("1", Game.Row(saveFolder, "SELECT inited FROM user_data"));
                // The second tap resets, and after 2 seconds the first-run panel is back with
                // coins at 0.
                Assert.Contains("InitGamePanelView", Game.Run("tap SettingPanelView OnResetButtonClick", "wait 2", "screen"));
                Assert.Equal("0|0", Game.Row(saveFolder, "SELECT inited || '|' || user_coin FROM user_data"));
            } finally {
                EVLApplicationDetails.CurrentDetails.EnableCheat = false;
            }
        }

        [Fact]
        public void CloudUploadStoresTheSaveWithTheDateOrTellsOfTheFailure() {
            // The cloud directory is a fresh save folder, so the uploaded database can be read
            // with Game.Row.
            var cloud = Game.NewSave();
            try {
                Game.StartInited();
                CloudService.CloudDirectory = cloud;
                var success = Game.Run("tap HUDView OnSettingButtonClick", "tap SettingPanelView OnCloudSaveButtonClick",
                    "tap CloudActionPanelView OnUploadButtonClick", "screen");
                // With no cloud directory the upload fails, and the panel says so without an
                // error.
                CloudService.CloudDirectory = null;
                var failure = Game.Run("tap SettingPanelView OnCloudSaveButtonClick", "tap CloudActionPanelView OnUploadButtonClick", "screen");

                Assert.Equal("1", Game.Row(cloud, "SELECT inited FROM user_data"));
                Assert.Contains("ResultText: Cloud save success!", success);
                // The date shown is the one stored in prefs by the upload.
                Assert.Contains("Last upload: " + PlayerPrefs.GetString("last_cloud_save_date"), success);
                Assert.Contains("ResultText: Cloud save failed!", failure);
                Assert.DoesNotContain("error:", success + failure);
            } finally {
                CloudService.CloudDirectory = null;
            }
        }

        [Fact]
        public void CloudRestoreOfferOnAFirstRunFollowsThePlayersChoice() {
            // An inited save in the cloud directory makes a first run offer a restore.
            var cloud = Game.NewSave(Inited, "UPDATE user_player SET player_name = 'Ada'");
            CloudService.CloudDirectory = cloud;
            try {
                var rejected = Game.NewSave();
                Game.Start(rejected);
                Assert.Contains("RestoreButtonText: Restore", Game.Run("screen"));
                Assert.Equal("", Game.Run("tap CloudActionPanelView OnRejectButtonClick"));
                Assert.DoesNotContain("CloudActionPanelView", Game.Run("screen"));
                // Rejecting the offer closes it and leaves the new save uninited.
                Assert.Equal("0", Game.Row(rejected, "SELECT inited FROM user_data"));

                var restored = Game.NewSave();
                Game.Start(restored);
                // Restoring takes the cloud save, and after 2 seconds the first-run panel is
                // skipped.
                var screen = Game.Run("tap CloudActionPanelView OnRestoreButtonClick", "wait 2", "screen");
                Assert.DoesNotContain("InitGamePanelView", screen);
                Assert.DoesNotContain("error:", screen);
                Assert.Equal("Ada", SC.Resolve<UserService>().UserPlayer.PlayerName);
            } finally {
                CloudService.CloudDirectory = null;
            }
        }

        [Fact]
        public void AlertClosesOnConfirmAndTheBackKeyAsksToQuit() {
            Game.StartInited();
            // With no cloud directory set, restore shows an alert.
            var alert = Game.Run("tap HUDView OnSettingButtonClick", "tap SettingPanelView OnRestoreButtonClick", "screen");
            Assert.Contains("AlertPanelView\n  AlertText: Nothing to restore.", alert.Replace("\r", ""));
            Assert.Equal("", Game.Run("tap AlertPanelView OnConfirmButtonClick"));
            Assert.False(Game.Views.AlertPanelView.gameObject.activeSelf);

            // Escape opens the quit panel, and Yes makes the engine print Quit, which RunCapturing
            // collects.
            var output = RunCapturing("key Escape", "screen", "tap QuitGamePanelView OnYesButtonClick");
            Assert.Contains("QuitGamePanelView", output);
            // The panel's name is removed first so that it cannot match the search for Quit.
            Assert.Contains("Quit", output.Replace("QuitGamePanelView", ""));
            Assert.DoesNotContain("error:", output);
        }
    }
}
