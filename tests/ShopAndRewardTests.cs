/*
 * Checks the salesman, achievement, mail and currency store flows by starting the game on seeded
 * rows and then reading the results straight from the save's tables. Rows reads a whole table
 * through the shared connection, so the assertions see what was written and not only the in-memory
 * objects. Mail builds one server mail as JSON for the mailbox file. Several tests compare the
 * live user data with the table row, which shows that a change both took effect and was saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melsatra;
using Melsatra.Data;
using Melsatra.MailService;
using Xunit;
using DB = EVL.Models.DB;

namespace EVL.Tests {
    [Collection("Save")]
    public class ShopAndRewardTests {
        /// <summary>
        /// Reads every row of table T through the connection the game writes to.
        /// </summary>
        private static List<T> Rows<T>() where T : new() {
            return IDataAccessObjectExtensionMethods.Connection.Table<T>().ToList();
        }

        /// <summary>
        /// Builds one mailbox entry with an id, a message and a single reward of the given type and
        /// value; message and type are inserted as given.
        /// </summary>
        private static string Mail(int id, string message, string type, long value) {
            return "{\"MailId\":" + id + ",\"Message\":\"" + message + "\",\"RewardList\":[{\"RewardType\":\"" + type + "\",\"RewardValue\":" + value + "}]}";
        }

        [Fact]
        public void SalesmanSellsAtHisDiscountPausedWhileOpenAndLeavesWhenRejected() {
            // The salesman row's columns are positional; its 0.7 is shown as a 30% discount.
            var userService = Game.StartInited("INSERT INTO user_salesman VALUES (1, 2, 'Idle', 100, 0.7)", "UPDATE user_data SET user_coin = 3000");
            // The first buy with 3000 coins is short of the 3.5K price, so nothing is spent and no
            // store opens.
            var screen = Game.Run("tap CharacterListView OnSalesmanClick", "screen", "tap SalesmanPanelView OnBuyButtonClick");
            Assert.DoesNotContain("error:", screen);
            Assert.Contains("DiscountText: 30%", screen);
            Assert.Contains("BuyCurrencyText: 3.5K", screen);
            // The salesman's timer is paused while his panel is open.
            Assert.True(userService.UserSalesman.Paused);
            Assert.Equal(3000, userService.UserData.UserCoin);
            Assert.False(Game.Views.CurrencyStorePanelView.gameObject.activeSelf);

            // 1000 more coins make 4000, and the buy leaves 500, matching the 3.5K price.
            userService.EarnCoin(1000);
            Assert.DoesNotContain("error:", Game.Run("tap SalesmanPanelView OnBuyButtonClick"));
            Assert.Equal(500, Rows<DB.UserData>()[0].UserCoin);
            Assert.True(Rows<DB.UserDecoration>().Single(x => x.DecorationId == 2).IsOwned);
            Assert.False(Game.Views.SalesmanPanelView.gameObject.activeSelf);
            // Buying grants decoration 2, closes the panel and resumes the timer.
            Assert.False(userService.UserSalesman.Paused);

            // After a reject, a second tap on the salesman opens nothing, since he is leaving.
            Assert.Equal("", Game.Run("tap CharacterListView OnSalesmanClick", "tap SalesmanPanelView OnRejectButtonClick", "tap CharacterListView OnSalesmanClick"));
            Assert.Equal("LeaveTransition", Rows<DB.UserSalesman>()[0].ActionType);
            Assert.False(Game.Views.SalesmanPanelView.gameObject.activeSelf);
        }

        [Fact]
        public void AchievementRewardCreditsItsGemsAndRaisesTheRatingOnce() {
            // The next tier pays coins: the collected tier's gems are what is credited.
            var userService = Game.StartInited("UPDATE user_achievement SET amount = 150 WHERE achievement_type = 'BossTap'", "UPDATE user_data SET user_gem = 7",
                "UPDATE achievement SET reward_type = 'Coin' WHERE achievement_type = 'BossTap' AND rating = 2");
            // 150 boss taps against 100 for tier I, while another achievement still shows 0 of 5.
            var screen = Game.Run("tap HUDView OnSettingButtonClick", "tap SettingPanelView OnAchievementButtonClick", "screen");
            Assert.Contains("AchievementNameText: Boss Tapper I\n", screen.Replace("\r", ""));
            Assert.Contains("AmountText: 150/100", screen);
            Assert.Contains("AmountText: 0/5", screen);

            // The first tap claims tier I, and its button then hides, so the second tap is the
            // only error.
            Assert.Equal("error: RewardButton is hidden\n", Game.Run("tap AchievementElementView OnRewardButtonClick", "wait 2",
                "tap AchievementElementView OnRewardButtonClick", "wait 2").Replace("\r", ""));
            screen = Game.Run("screen");
            Assert.Contains("AchievementNameText: Boss Tapper II", screen);
            Assert.Contains("AmountText: 150/1K", screen);
            // 7 gems plus tier I's 5 make 12, and the coins stay at 0 even though tier II pays
            // coins.
            Assert.Equal(12, userService.UserData.UserGem);
            Assert.Equal(12, Rows<DB.UserData>()[0].UserGem);
            Assert.Equal(0, Rows<DB.UserData>()[0].UserCoin);
            // A rating of 1 after two taps shows that only one claim went through.
            Assert.Equal(1, Rows<DB.UserAchievement>().Single(x => x.AchievementType == "BossTap").Rating);
            // The stats keep the 5 gems earned from achievements.
            Assert.Equal(5, Rows<DB.UserStats>()[0].AchievementGems);
        }

        [Fact]
        public void AdMailShowsTheAdLayoutUntilWatchedThenConfirmGrantsItsGems() {
            // The mail offers 7 gems, as CurrencyText shows, to a player holding 3.
            var userService = Game.StartInited("INSERT INTO user_mail VALUES (1, 2, 7, 'Idle', 100, 0)", "UPDATE user_data SET user_gem = 3");
            var panel = Game.Views.MailRewardPanelView;
            // The watch tap and one second are not enough for the ad to finish.
            var screen = Game.Run("tap CharacterListView OnMailClick", "screen", "tap MailRewardPanelView OnWatchButtonClick", "wait 1");
            Assert.Contains("AdsTitleText: Free gems for you!", screen);
            Assert.Contains("CurrencyText: +7", screen);
            Assert.True(panel.AdsContainer.activeSelf);
            Assert.False(Rows<DB.UserMail>()[0].AdsWatched);

            // After 2.5 seconds in all, the ad counts as watched and the panel switches to the
            // normal layout.
            Game.Run("wait 1.5");
            Assert.True(Rows<DB.UserMail>()[0].AdsWatched);
            Assert.True(panel.NormalContainer.activeSelf);
            Assert.False(panel.AdsContainer.activeSelf);

            // Confirm grants the gems, 3 + 7 = 10, and deletes the mail, so the next tap on the
            // mail opens nothing.
            Assert.Equal("", Game.Run("tap MailRewardPanelView OnConfirmButtonClick", "tap CharacterListView OnMailClick"));
            Assert.Equal(10, userService.UserData.UserGem);
            Assert.Empty(Rows<DB.UserMail>());
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void PaidPlayersSkillMailShowsItsBuffAndRejectDropsItWithoutReward() {
            // A mail for paid players that grants a timed buff instead of currency.
            Game.StartInited("INSERT INTO user_mail VALUES (1, 4, 0, 'Idle', 100, 0)", "UPDATE user_stats SET paid = 1");
            var screen = Game.Run("tap CharacterListView OnMailClick", "screen");
            Assert.Contains("SkillText: Trade profit +50% for 60 seconds", screen);
            Assert.True(Game.Views.MailRewardPanelView.NormalContainer.activeSelf);

            // Rejecting deletes the mail and adds no buff.
            Assert.Equal("", Game.Run("tap MailRewardPanelView OnRejectButtonClick"));
            Assert.Empty(Rows<DB.UserMail>());
            Assert.Empty(Rows<DB.UserBuff>());
        }

        [Fact]
        public void ServerMailCreditsEachRewardTypeAndAFailedRemovalLeavesTheRow() {
            // Uses its own save so that the mailbox file can sit in the save folder.
            var saveFolder = Game.NewSave("UPDATE user_data SET inited = 1");
            var userService = Game.Start(saveFolder);
            // A static path, set back to null before the asserts so later tests do not read this
            // file.
            MailService.MailboxPath = Path.Combine(saveFolder, "mailbox.json");
            var kept = string.Join(",", Mail(1, "Coins", "coin", 1500), Mail(2, "Intel", "learning", 40), Mail(3, "Tokens", "token", 3), Mail(4, "Henchman", "trader", 2));
            // Mail 9 is in the list as first shown but is missing from the file when it is
            // collected.
            File.WriteAllText(MailService.MailboxPath, "[" + kept + "," + Mail(9, "Gone", "coin", 99) + "]");
            var screen = Game.Run("tap HUDView OnSettingButtonClick", "tap SettingPanelView OnServerMailButtonClick", "screen");
            File.WriteAllText(MailService.MailboxPath, "[" + kept + "]");
            // Five taps on the first row: four collect the kept mails in order, and the fifth
            // reaches mail 9, whose removal fails, so it stays.
            var collect = Enumerable.Repeat("tap ServerMailElementView OnRewardButtonClick", 5);
            var output = Game.Run(collect.Take(3).Append("screen").ToArray());
            var last = Game.Run(collect.Skip(3).Append("screen").ToArray());
            Assert.Equal(9, Game.Views.ServerMailMenuPanelView.List.Single().MailInfo.MailId);
            // The row that showed the coins is reused for a mail with no reward.
            File.WriteAllText(MailService.MailboxPath, "[{\"MailId\":5,\"Message\":\"Hello\",\"RewardList\":[]}]");
            // Reopening the list with the file now holding only mail 5.
            var reused = Game.Run("tap ServerMailMenuPanelView OnSettingButtonClick", "tap SettingPanelView OnServerMailButtonClick", "screen");
            MailService.MailboxPath = null;

            Assert.Contains("MailCountText: 5 / 30", screen);
            Assert.Contains("AmountText: +3", output);
            Assert.DoesNotContain("error:", output + last);
            Assert.Contains("MailCountText: 1 / 30", last);
            var userData = Rows<DB.UserData>()[0];
            // Each reward type lands in its own currency: coin as coins, learning as intel and
            // token as phase tokens.
            Assert.Equal(new long[] { 1500, 40, 3 }, new[] { userData.UserCoin, userData.UserIntel, userData.UserPhaseToken });
            // The trader reward of 2 grants henchman 2 and shows the earn overlay.
            Assert.True(userService.IsHenchmanOwned(2));
            Assert.True(Game.Views.EarnHenchmanOverlayView.gameObject.activeSelf);
            Assert.Contains("ServerMailElementView\n  MailMessageText: Hello\n", reused.Replace("\r", ""));
            // A mail without rewards hides the currency text and icon that its reused row showed
            // for the coin mail.
            Assert.DoesNotContain("MailCurrencyText", reused);
            Assert.False(Game.Views.ServerMailMenuPanelView.List.Single().MailCurrencyIcon.gameObject.activeSelf);
        }

        [Fact]
        public void CurrencyStoreOffersTheFirstPackThatCoversTheShortfallAndTheLargest() {
            // Decoration 3 now costs 500 gems against 20 held, a shortfall of 480.
            Game.StartInited("INSERT INTO user_salesman VALUES (1, 3, 'Idle', 100, 0.8)", "UPDATE decoration SET currency_amount = 500 WHERE decoration_id = 3",
                "UPDATE user_data SET user_gem = 20");
            var screen = Game.Run("tap CharacterListView OnSalesmanClick", "tap SalesmanPanelView OnBuyButtonClick", "screen");
            Assert.Contains("TitleText: Not enough Gems", screen);
            Assert.Contains("NameText: Bag of Gems\n  CostText: $4.99 USD", screen.Replace("\r", ""));
            Assert.Contains("NameText: Chest of Gems\n  CostText: $9.99 USD", screen.Replace("\r", ""));
            var list = Game.Views.CurrencyStorePanelView.List;
            // The first pack in the list carries the best value icon and the second does not.
            Assert.Equal(new[] { true, false }, list.Select(x => x.BestValueIcon.activeSelf));
            // Opening the store spends nothing.
            Assert.Equal(20, Rows<DB.UserData>()[0].UserGem);
        }

        [Fact]
        public void CurrencyStoreListsTheLargestPackOnceWhenOnlyItCovers() {
            // 1500 gems against 20 held is a 1480 shortfall, which only the largest pack covers,
            // so it is listed once.
            Game.StartInited("INSERT INTO user_salesman VALUES (1, 3, 'Idle', 100, 0.8)", "UPDATE decoration SET currency_amount = 1500 WHERE decoration_id = 3",
                "UPDATE user_data SET user_gem = 20");
            Assert.Equal("", Game.Run("tap CharacterListView OnSalesmanClick", "tap SalesmanPanelView OnBuyButtonClick"));
            var list = Game.Views.CurrencyStorePanelView.List;
            Assert.Equal(new[] { "gem_1200" }, list.Select(x => x.StoreProduct.Sku));
            Assert.True(list[0].BestValueIcon.activeSelf);
        }
    }
}
