/*
 * Checks the rules of UserService against a real SQLite save built from the evl.sql script, with
 * no scene or views. Each test calls NewGame to get its own database file, which becomes the
 * shared static connection before a UserService is built, so the service loads from it. Tests then
 * change currency, levels or rows and read the results back. Building a second UserService on the
 * same connection shows which changes were saved.
 */
using System;
using System.IO;
using EVL.Business;
using EVL.Services;
using Melsatra.Data;
using SQLite4Unity3d;
using UnityEngine;
using Xunit;

namespace EVL.Tests {
    /// <summary>
    /// Shares the Save collection so that no other test swaps the static connection while this one
    /// runs.
    /// </summary>
    [Collection("Save")]
    public class UserServiceTests {
        // A new save made from evl.sql; rows a test needs beforehand are added before the service loads.
        private static UserService NewGame(Action addRows = null) {
            // A new GUID file name gives every test its own database, so rows saved by one test
            // never show up in another.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // The connection is static and used by every data-access call, so it must be set
            // before the script runs and before UserService is built.
            IDataAccessObjectExtensionMethods.Connection = new SQLiteConnection(path);
            IDataAccessObjectExtensionMethods.Connection.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "evl.sql")));
            if (addRows != null) {
                addRows();
            }
            return new UserService();
        }

        /// <summary>
        /// Hires through the gacha with no currency and a cost of 0, so no balance is needed and
        /// totals stay unchanged; the rolled skill name and level are discarded.
        /// </summary>
        private static UserHenchman Hire(UserService userService, int henchmanId) {
            string skillName = string.Empty;
            int skillLevel = 0;
            userService.GachaHenchman(string.Empty, 0, ref skillName, ref skillLevel, henchmanId);
            return userService.GetUserHenchman(henchmanId);
        }

        [Fact]
        public void SpendIsRefusedWhenShortAndChangesNothing() {
            var userService = NewGame();
            var userHenchman = Hire(userService, 1);
            // With 0 gems a spend of 1 is refused and the balance stays 0.
            Assert.False(userService.SpendCurrency("Gem", 1));
            Assert.Equal(0, userService.UserData.UserGem);

            // The first upgrade costs 50 coins. With 0 coins it fails; after earning 60 it
            // succeeds, taking level 1 to 2 and leaving 10.
            userService.UpgradeHenchman(userHenchman);
            Assert.Equal(1, userHenchman.Level);
            Assert.Equal(0, userService.UserData.UserCoin);

            userService.EarnCoin(60);
            userService.UpgradeHenchman(userHenchman);
            Assert.Equal(2, userHenchman.Level);
            Assert.Equal(10, userService.UserData.UserCoin);
        }

        [Fact]
        public void UpgradeAtTheTopLevelIsRefused() {
            var userService = NewGame();
            var intelTap = userService.GetUserPlayerSkill(103);
            userService.EarnIntel(1000);
            // Upgrading skill 103 from level 1 costs 20 intel, taking 1000 to 980.
            userService.UpgradeUserPlayerSkill(intelTap);
            Assert.Equal(1, intelTap.Level);
            Assert.Equal(980, userService.UserData.UserIntel);

            // At level 3 the skill takes no upgrade and keeps the intel; henchman 2 at level 5
            // likewise keeps all 100000 coins.
            intelTap.Level = 3;
            userService.UpgradeUserPlayerSkill(intelTap);
            Assert.Equal(3, intelTap.Level);
            Assert.Equal(980, userService.UserData.UserIntel);

            var userHenchman = Hire(userService, 2);
            userHenchman.Level = 5;
            userService.EarnCoin(100000);
            userService.UpgradeHenchman(userHenchman);
            Assert.Equal(5, userHenchman.Level);
            Assert.Equal(100000, userService.UserData.UserCoin);
        }

        [Fact]
        public void TutorialStepsOnlyMoveForwardAndAreSaved() {
            var userService = NewGame();
            Assert.False(userService.IsTutorialStarted("HenchmanMenuButton"));
            // CheckStartTutorial is true only on the first call for a step, and stays false once
            // the step is finished.
            Assert.True(userService.CheckStartTutorial("HenchmanMenuButton"));
            Assert.False(userService.CheckStartTutorial("HenchmanMenuButton"));
            Assert.True(userService.IsTutorialStarted("HenchmanMenuButton"));
            Assert.True(userService.CheckFinishTutorial("HenchmanMenuButton"));
            Assert.False(userService.CheckStartTutorial("HenchmanMenuButton"));
            Assert.True(userService.IsTutorialFinished("HenchmanMenuButton"));
            // A step that never started can be finished (skipped).
            Assert.True(userService.CheckFinishTutorial("NinethHenchmanDialog"));

            // InitGame saves through the static connection. A second UserService then reads back
            // the finished step, the started intro step, Inited, 100 coins and the player name.
            userService.InitGame("Boss", 101);
            var reloaded = new UserService();
            Assert.True(reloaded.IsTutorialFinished("HenchmanMenuButton"));
            Assert.True(reloaded.IsTutorialStarted("IntroDialog1"));
            Assert.True(reloaded.UserData.Inited);
            Assert.Equal(100, reloaded.UserData.UserCoin);
            Assert.Equal("Boss", reloaded.UserPlayer.PlayerName);
        }

        [Fact]
        public void AchievementRewardIsCollectedOncePerTier() {
            var userService = NewGame();
            var userAchievement = userService.UserAchievementDict["BossTap"];
            // 99 is one short of the first tier; the single BossTap stat update brings the amount
            // to 100 and makes the reward collectable.
            userAchievement.Amount = 99;
            Assert.False(userService.CanCollectUserAchievementReward(userAchievement));

            userService.UpdateStatsAction("BossTap", 1);
            Assert.True(userService.CanCollectUserAchievementReward(userAchievement));
            userService.CollectUserAchievementReward(userAchievement);
            // The second collect in a row changes nothing. The rating stays 1, and the achievement
            // now reads Amount 1000, which 100 does not reach.
            userService.CollectUserAchievementReward(userAchievement);
            Assert.Equal(1, userAchievement.Rating);
            Assert.False(userService.CanCollectUserAchievementReward(userAchievement));
            Assert.Equal(1000, userAchievement.Achievement.Amount);
        }

        [Fact]
        public void SalesmanSellsAtTheDiscountPrice() {
            // The salesman row is inserted inside addRows so it exists when UserService loads; it
            // offers decoration 2 at a 0.7 discount.
            var userService = NewGame(() => IDataAccessObjectExtensionMethods.Connection.Insert(new Models.DB.UserSalesman { DecorationId = 2, ActionType = "Idle", Discount = 0.7f }));
            var decoration = userService.GetDecoration(2);
            Assert.Equal(3500, userService.GetDecorationDiscountPrice(decoration));

            // One coin short of the 3500 price buys nothing; exactly 3500 buys the decoration and
            // leaves 0.
            userService.EarnCoin(3499);
            userService.BuyDecoration(decoration, true);
            Assert.False(userService.GetUserDecoration(2).IsOwned);

            userService.EarnCoin(1);
            userService.BuyDecoration(decoration, true);
            Assert.True(userService.GetUserDecoration(2).IsOwned);
            Assert.Equal(0, userService.UserData.UserCoin);
        }

        [Fact]
        public void GachaOfAnOwnedHenchmanRaisesItsSkillUpToFive() {
            var userService = NewGame();
            string skillName = string.Empty;
            int skillLevel = 0;
            // A roll costing 100 gems is refused with 0 gems and hires nothing.
            Assert.False(userService.GachaHenchman("Gem", 100, ref skillName, ref skillLevel, 3));
            Assert.False(userService.IsHenchmanOwned(3));

            userService.EarnGem(100);
            Assert.True(userService.GachaHenchman("Gem", 100, ref skillName, ref skillLevel, 3));
            Assert.True(userService.IsHenchmanOwned(3));
            // A new hire joins the idle list, and the 100 gems are spent.
            Assert.Contains(userService.GetUserHenchman(3), userService.IdleHenchmanList);
            Assert.Equal(0, userService.UserData.UserGem);

            // The language is set first because the skill name returned through ref comes from the
            // current language's texts.
            userService.SetLanguage("EN");
            // Five more rolls of the now-owned henchman 3 only raise its skill, which stops at 5.
            for (int i = 0; i < 5; i++) {
                userService.GachaHenchman(string.Empty, 0, ref skillName, ref skillLevel, 3);
            }
            Assert.Equal("Iron Fist", skillName);
            Assert.Equal(5, skillLevel);
            Assert.Equal(5, userService.GetUserHenchman(3).SkillLevel);
        }

        [Fact]
        public void TextsFollowTheLanguageAndAMissingKeyIsEmpty() {
            var userService = NewGame();
            userService.SetLanguage("EN");
            Assert.Equal("Buy", userService.GetUIText("BuyText"));
            Assert.Equal("Rookie", userService.GetHenchmanText("Name", 1));
            userService.SetLanguage("zhTW");
            Assert.Equal("購買", userService.GetUIText("BuyText"));
            Assert.Equal("鋼鐵王座", userService.GetOtherText("DecorationName", 2));
            userService.SetLanguage("zhCN");
            Assert.Equal("zhCN", userService.CurrentLanguage);
            // The chosen language is also written to PlayerPrefs under the key language.
            Assert.Equal("zhCN", PlayerPrefs.GetString("language"));
            Assert.Equal("购买", userService.GetUIText("BuyText"));
            // Unknown keys or ids give an empty text and a config of 0 rather than an exception.
            Assert.Equal(string.Empty, userService.GetUIText("NoSuchText"));
            Assert.Equal(string.Empty, userService.GetOtherText("DecorationName", 99));
            Assert.Equal(0, userService.GetGeneralConfig("NoSuchKey"));
        }

        [Fact]
        public void TapThresholdsShrinkWithSkills103And104() {
            var userService = NewGame();
            var userData = userService.UserData;
            // A fresh save draws the gem threshold from 20–30 and the intel threshold from 5–10.
            Assert.InRange(userData.RewardGemTapCount, 20, 30);
            Assert.InRange(userData.RewardIntelTapCount, 5, 10);

            // The skill levels are set directly and both thresholds redrawn; at level 3 the ranges
            // shrink to 14–21 and 4–7.
            userService.GetUserPlayerSkill(104).Level = 3;
            userService.GetUserPlayerSkill(103).Level = 3;
            userService.ResetGemTapCount();
            userService.ResetIntelTapCount();
            Assert.InRange(userData.RewardGemTapCount, 14, 21);
            Assert.InRange(userData.RewardIntelTapCount, 4, 7);

            // Starting two below the threshold, each update adds one. The first update leaves
            // TriggerPopGem at 0; the second reaches the threshold, sets it to 1 and resets the
            // count to 0.
            userData.CurrentGemTapCount = userData.RewardGemTapCount - 2;
            userService.UpdateGemTapCount();
            Assert.Equal(0, userService.UserPlayer.TriggerPopGem);
            userService.UpdateGemTapCount();
            Assert.Equal(1, userService.UserPlayer.TriggerPopGem);
            Assert.Equal(0, userData.CurrentGemTapCount);
        }

        [Fact]
        public void OfflineVaultNeedsFiveMinutesAndStopsAtItsCap() {
            var userService = NewGame();
            userService.AssignHenchman(Hire(userService, 1), userService.UserHenchmanSpotList[0]);
            // 5 coins every 10 s: 0.5 a second.
            userService.UpdateOfflineVaultCoin(299);
            Assert.Equal(0, userService.UserData.OfflineVaultCoin);
            // 1000 s gives 1000 × 0.5 = 500. The 299 s before it, just under five minutes, gave 0,
            // and 100000 s stops at the cap of 1000.
            userService.UpdateOfflineVaultCoin(1000);
            Assert.Equal(500, userService.UserData.OfflineVaultCoin);
            userService.UpdateOfflineVaultCoin(100000);
            Assert.Equal(1000, userService.UserData.OfflineVaultCoin);

            // Collecting moves the whole vault into coins; with skill 102 at level 0, nothing
            // accrues any more.
            userService.CollectOfflineVaultCoin();
            Assert.Equal(1000, userService.UserData.UserCoin);
            userService.GetUserPlayerSkill(102).Level = 0;
            userService.UpdateOfflineVaultCoin(1000);
            Assert.Equal(0, userService.UserData.OfflineVaultCoin);
        }

        [Fact]
        public void RushGemFollowsItsTiers() {
            var userService = NewGame();
            // 60 and 61 fall in different tiers, so 60 belongs to the lower tier; a very large
            // input gives 2000.
            Assert.Equal(6, userService.GetRushGem(60));
            Assert.Equal(4, userService.GetRushGem(61));
            Assert.Equal(2000, userService.GetRushGem(100000));
        }
    }
}
