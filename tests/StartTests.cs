/*
 * Runs the game end to end from a fresh save folder: Game.NewSave makes the folder, Game.Start
 * loads it and returns the user service, and Game.Run drives taps on views. After each tap the
 * tests read state back from the service and the views. They cover the config and first panel of a
 * new save, a store purchase that is either paid or not, and collecting one mail from a file-based
 * mailbox.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EVL.Managers;
using EVL.Services;
using Melsatra;
using Melsatra.MailService;
using UnityEngine;
using Xunit;

namespace EVL.Tests {
    /// <summary>
    /// xUnit never runs tests of the same collection in parallel. These tests share static state,
    /// such as the purchase flag and the mailbox path, with the other Save tests.
    /// </summary>
    [Collection("Save")]
    public class StartTests {
        [Fact]
        public void NewSaveIsMadeFromTheScriptWithTheConfigTheGameNeeds() {
            var saveFolder = Game.NewSave();
            var userService = Game.Start(saveFolder);

            Assert.True(File.Exists(Path.Combine(saveFolder, "evl.db")));
            foreach (var key in new[] { "GemTapCountMin", "GemTapCountMax", "IntelTapCountMin", "IntelTapCountMax", "QuestSelectHenchmanGem" }) {
                Assert.True(userService.GetGeneralConfig(key) > 0, key);
            }
            Assert.NotNull(userService.InitialConfig);
            Assert.NotEmpty(userService.RushGemConfigList);
            Assert.Contains(userService.StoreProductList, x => x.PurchaseType == "IAP");
            Assert.NotNull(userService.UserPlayerSkillDict[102].CurrentPlayerSkillUpgrade);
            // A fresh save has not been through InitGame yet, so Inited is false and the init
            // panel shows instead of the loading screen.
            Assert.False(userService.UserData.Inited);
            var viewManager = SC.Resolve<ViewManager>();
            Assert.True(viewManager.InitGamePanelView.gameObject.activeSelf);
            Assert.False(viewManager.LoadingScreenView.gameObject.activeSelf);
        }

        [Fact]
        public void OnlyAPaidPurchaseGrantsTheProductAndEitherWayPurchasingEnds() {
            var userService = Game.Start(Game.NewSave());
            var store = SC.Resolve<ViewManager>().StorePanelView;
            store.Show();
            store.Init();
            var product = store.List[0].StoreProduct;
            var gems = userService.UserData.UserGem;

            // With PayNextPurchase not set, the tap must leave gems unchanged and still end
            // purchasing.
            Assert.Equal("", Game.Run("tap CurrencyStoreElementView OnBuyButtonClick"));
            Assert.Equal(gems, userService.UserData.UserGem);
            Assert.False(store.IsPurchasing);

            // Only once this is set does the same tap add the product's Amount to gems;
            // IsPurchasing must end false in both cases.
            IAPService.PayNextPurchase = true;
            Game.Run("tap CurrencyStoreElementView OnBuyButtonClick");
            Assert.Equal("Gem", product.ProductType);
            Assert.Equal(gems + (long)product.Amount, userService.UserData.UserGem);
            Assert.False(store.IsPurchasing);
        }

        [Fact]
        public void CollectingAMailRemovesItAndOnlyItFromTheMailbox() {
            var saveFolder = Game.NewSave();
            var userService = Game.Start(saveFolder);
            // The mailbox path is static. Pointing it into this save folder keeps the mail file
            // per test, and it is cleared again once the list has been read.
            MailService.MailboxPath = Path.Combine(saveFolder, "mailbox.json");
            File.WriteAllText(MailService.MailboxPath, "[{\"MailId\":7,\"Message\":\"Gift\",\"RewardList\":[{\"RewardType\":\"gem\",\"RewardValue\":50}]},"
                + "{\"MailId\":8,\"Message\":\"Coins\",\"RewardList\":[{\"RewardType\":\"coin\",\"RewardValue\":10}]}]");
            var gems = userService.UserData.UserGem;
            var panel = SC.Resolve<ViewManager>().ServerMailMenuPanelView;
            panel.Show();
            panel.Init();

            Assert.Equal("", Game.Run("tap ServerMailElementView OnRewardButtonClick"));
            List<MailInfo> mails = null;
            // The list comes through a callback and mails is read right after, so the callback is
            // expected to run before GetMailList returns.
            MailService.Instance.GetMailList(x => mails = x);
            MailService.MailboxPath = null;
            // The tap collects mail 7, the first listed, so only mail 8 remains, gems rise by its
            // 50 and the panel keeps one element.
            Assert.Equal(new long[] { 8 }, mails.Select(x => x.MailId));
            Assert.Equal(gems + 50, userService.UserData.UserGem);
            Assert.Single(panel.List);
        }
    }
}
