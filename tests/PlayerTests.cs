/*
 * Drives the game through scripted commands against fresh save folders and checks both the live
 * view objects and the rows written to the save database. Each test builds a save with Save and
 * starts the game on it. It then feeds taps, waits and screen dumps through Game.Run, whose
 * returned text is empty when every command ran without an error. Tests that check persistence
 * broadcast OnApplicationQuit before starting the same save again. The Save collection stops these
 * tests from running in parallel with the other classes that share that collection's save state.
 */
using System;
using System.IO;
using System.Linq;
using Melsatra;
using UnityEngine;
using Xunit;

namespace EVL.Tests {
    // The boss, the menu bar, the investments, the player's rules and the save that lasts.
    [Collection("Save")]
    public class PlayerTests {
        /// <summary>
        /// Marks every tutorial finished so that no menu or panel is gated by a tutorial step,
        /// unless a later statement sets one back.
        /// </summary>
        private const string AllFinished = "UPDATE user_tutorial SET action_type = 'Finished'";
        /// <summary>
        /// A full tap on the boss is a Down followed by an Up; the boss test relies on a repeated
        /// Down before the Up counting only once.
        /// </summary>
        private const string Down = "tap LimitTapButton OnPointerDown", Up = "tap LimitTapButton OnPointerUp";

        // An inited save in English.
        private static string Save(params string[] statements) {
            // Puts the inited flag ahead of the caller's statements so the first-run panel is
            // skipped, and a caller can still override anything after it.
            var save = Game.NewSave(new[] { "UPDATE user_data SET inited = 1" }.Concat(statements).ToArray());
            // A saved language takes precedence over the system's, so every text assertion reads
            // English whatever the machine is set to.
            File.WriteAllText(Path.Combine(save, "prefs.json"), "{\"Strings\":{\"language\":\"EN\"}}");
            return save;
        }

        /// <summary>
        /// Reads activeSelf in argument order, so one array comparison checks a whole row of
        /// highlights or blocks.
        /// </summary>
        private static bool[] Active(params GameObject[] all) {
            return all.Select(x => x.activeSelf).ToArray();
        }

        [Fact]
        public void TappingTheBossEarnsItsLevelAndThePoppedIntelAndGemReachThePlayer() {
            // Skill 101 at level 2 sets the boss's tap earnings; 30 counted taps giving 60 coins
            // means 2 coins a tap.
            var save = Save("UPDATE user_player_skill SET level = 2 WHERE player_skill_id = 101");
            Game.Start(save);
            // A second finger on the boss before the first is lifted counts once.
            var output = Game.Run(Down, Down, Up);
            // Starts at 1 because the first tap was already sent above, making 30 taps in all.
            for (int i = 1; i < 30; i++) {
                output += Game.Run(Down, Up);
            }
            // The wait gives the popped intel and gem time to reach the player before the totals
            // are read.
            output += Game.Run("wait 1.5");

            Assert.Equal("", output);
            // Thresholds of 20 to 30 taps pop one gem in 30 taps; of 5 to 10, three to six intel.
            Assert.Equal("60|1", Game.Row(save, "SELECT user_coin || '|' || user_gem FROM user_data"));
            Assert.InRange(int.Parse(Game.Row(save, "SELECT user_intel FROM user_data")), 3, 6);
        }

        [Fact]
        public void TheFightsHealthBarsShowOnlyWhileAnAgentFightsAHenchman() {
            // The henchman must also be placed in spot 1 to take part in the fight.
            var userService = Game.Start(Save("UPDATE user_agent SET action_type = 'Fight', current_health = 25",
                "UPDATE user_henchman SET is_owned = 1, action_type = 'Fight', current_health = 50 WHERE henchman_id = 1",
                "UPDATE user_henchman_spot SET henchman_id = 1 WHERE spot = 1"));
            var hud = Game.Views.BackHUDView;
            Assert.True(hud.FightAgentContainer.activeSelf);
            // Fill amounts of 0.5 and 0.25 from health 50 and 25 mean a full bar at 100 for both.
            Assert.Equal(0.5f, hud.HenchmanHPBar.fillAmount);
            Assert.Equal(0.25f, hud.AgentHPBar.fillAmount);

            // Changing the action type on the live object hides the container at once, with no
            // command or frame in between.
            userService.UserAgent.ActionType = "Idle";
            Assert.False(hud.FightAgentContainer.activeSelf);
        }

        [Fact]
        public void EachMenuButtonOpensOrClosesItsPanelWithOneHighlight() {
            // Every tutorial is finished except AgentDialog, which is set back to None.
            Game.Start(Save(AllFinished, "UPDATE user_tutorial SET action_type = 'None' WHERE tutorial_name = 'AgentDialog'"));
            var menu = Game.Views.MenuButtonView;
            // Highlights in bar order: player, henchman, investment, decoration, event, store.
            Func<bool[]> highlights = () => Active(menu.PlayerButtonHighlight, menu.HenchmanButtonHighlight, menu.PlayerInvestmentButtonHighlight,
                menu.DecorationButtonHighlight, menu.EventButtonHighlight, menu.StoreButtonHighlight);

            // After CloseHenchmanCollectionPanel and before AgentDialog the henchman menu stays locked.
            var screen = Game.Run("tap MenuButtonView OnHenchmanButtonClick", "tap MenuButtonView OnPlayerButtonClick", "screen");
            Assert.DoesNotContain("HenchmanMenuPanelView", screen);
            Assert.Contains("PlayerSkillMenuPanelView", screen);
            Assert.Equal(new[] { true, false, false, false, false, false }, highlights());

            // Opening another panel closes the open one and moves the single highlight.
            screen = Game.Run("tap MenuButtonView OnStoreButtonClick", "screen");
            Assert.DoesNotContain("PlayerSkillMenuPanelView", screen);
            Assert.Contains("StorePanelView", screen);
            Assert.Equal(new[] { false, false, false, false, false, true }, highlights());

            // A second tap on the same button closes its panel without an error.
            screen = Game.Run("tap MenuButtonView OnStoreButtonClick", "screen");
            Assert.DoesNotContain("StorePanelView", screen);
            Assert.DoesNotContain("error:", screen);
        }

        [Fact]
        public void TheBarIsHiddenAndItsButtonsBlockedAsTheTutorialSays() {
            // With no tutorial started, the bar's content is scaled to zero, which hides it.
            Game.Start(Save());
            var menu = Game.Views.MenuButtonView;
            Func<bool[]> blocks = () => Active(menu.PlayerBlock, menu.HenchmanBlock, menu.PlayerInvestmentBlock, menu.DecorationBlock, menu.EventBlock, menu.StoreBlock);
            Assert.Equal(Vector3.zero, menu.Content.transform.localScale);

            // With HenchmanMenuButton started, the bar shows and only the henchman button is left
            // unblocked.
            var userService = Game.Start(Save("UPDATE user_tutorial SET action_type = 'Started' WHERE tutorial_name = 'HenchmanMenuButton'"));
            menu = Game.Views.MenuButtonView;
            Assert.Equal(Vector3.one, menu.Content.transform.localScale);
            Assert.Equal(new[] { true, false, true, true, true, true }, blocks());

            // Tapping the one open button opens its panel and starts HireHenchmanButton, which
            // then blocks all six buttons.
            Assert.Equal("", Game.Run("tap MenuButtonView OnHenchmanButtonClick"));
            Assert.True(Game.Views.HenchmanMenuPanelView.gameObject.activeSelf);
            Assert.True(userService.IsTutorialStarted("HireHenchmanButton"));
            Assert.All(blocks(), Assert.True);
        }

        [Fact]
        public void TheLicenceUpgradeRaisesTheLotsOfItsTabAndClosingIsATutorialStep() {
            // 600 coins, investment 1 unlocked with 3 shares, and the BuyPlayerInvestmentButton
            // step started.
            var save = Save("UPDATE user_data SET user_coin = 600", "UPDATE user_player_investment SET unlocked = 1, share_count = 3 WHERE investment_id = 1",
                "UPDATE user_tutorial SET action_type = 'Finished' WHERE tutorial_name = 'FinishDialog'",
                "UPDATE user_tutorial SET action_type = 'Started' WHERE tutorial_name = 'BuyPlayerInvestmentButton'");
            var userService = Game.Start(save);
            var panel = Game.Views.BuyPlayerInvestmentPanelView;
            var before = Game.Run("tap MenuButtonView OnPlayerInvestmentButtonClick", "tap PlayerInvestmentMenuPanelView OnBuyPlayerInvestmentButtonClick", "screen");
            Assert.Contains("No licence", before);
            // Three lots held against a limit of 10, which the first licence level raises to 11.
            Assert.Contains("LotCountText: 3/10", before);
            Assert.DoesNotContain("Gold", before);

            // The second upgrade is short of 2000 coins and changes nothing.
            var after = Game.Run("tap BuyPlayerInvestmentPanelView OnUpgradeButtonClick", "tap BuyPlayerInvestmentPanelView OnUpgradeButtonClick", "screen");
            Assert.Contains("SkillLevelText: <color=white>Lv.</color> 1", after);
            Assert.Contains("SkillDescriptionText: +10%", after);
            Assert.Contains("LotCountText: 3/11", after);
            // 600 coins less the first upgrade leaves 100, so that upgrade cost 500; skill 301
            // holds the licence level.
            Assert.Equal("100|1", Game.Row(save, "SELECT user_coin || '|' || level FROM user_data, user_player_skill WHERE player_skill_id = 301"));
            // Gold unlocks for the 100 coins left; Shady Bank's 1000 are out of reach.
            Assert.Equal(new[] { false, true }, Active(panel.StockNotice, panel.ResourceNotice));

            // The resource tab shows the resource licence, with its upgrade button hidden and the
            // locked container shown instead.
            var resource = Game.Run("tap BuyPlayerInvestmentPanelView OnResourceButtonClick", "screen");
            Assert.Contains("SkillNameText: Resource Licence", resource);
            Assert.Contains("InvestmentNameText: Gold", resource);
            Assert.DoesNotContain("Evil Corp", resource);
            Assert.Equal(new[] { false, true }, Active(panel.UpgradeButton.gameObject, panel.LockedContainer));

            // Closing the panel finishes this tutorial step and starts StartQuestDialog.
            Assert.Equal("", Game.Run("tap BuyPlayerInvestmentPanelView OnCloseButtonClick"));
            Assert.True(userService.IsTutorialFinished("CloseBuyPlayerInvestmentPanel"));
            Assert.Equal("Started", Game.Row(save, "SELECT action_type FROM user_tutorial WHERE tutorial_name = 'StartQuestDialog'"));
        }

        [Fact]
        public void AReturnAfterHoursCollectsTheVaultAtItsCapAndOneUnderFiveMinutesNothing() {
            // Moves sign_out_time back by 36000 seconds in 100-nanosecond ticks, ten million to
            // the second.
            var save = Save("UPDATE user_data SET user_coin = 100, sign_out_time = sign_out_time - 36000 * 10000000",
                "UPDATE user_henchman SET is_owned = 1 WHERE henchman_id = 1", "UPDATE user_henchman_spot SET henchman_id = 1 WHERE spot = 1");
            Game.Start(save);
            // 0.5 coins a second for ten hours passes the cap of 1000 that skill 102 sets.
            Assert.Contains("AmountText: +1K", Game.Run("screen"));
            // 100 starting coins plus the capped 1000 gives 1100, and the vault is emptied.
            Assert.Equal("1100|0", Game.Row(save, "SELECT user_coin || '|' || offline_vault_coin FROM user_data"));

            // The quit broadcast comes just before the restart, so the second start is well under
            // five minutes later and no earnings panel shows.
            EngineLoop.Broadcast("OnApplicationQuit");
            Game.Start(save);
            Assert.DoesNotContain("EarnCurrencyPanelView", Game.Run("screen"));
            Assert.Equal("1100|0", Game.Row(save, "SELECT user_coin || '|' || offline_vault_coin FROM user_data"));
        }

        [Fact]
        public void IntelCountsForItsQuestEarningsPerMinuteAndOnlyABeatenRecordIsNews() {
            // Henchmen 1 and 2, owned and placed in spots 1 and 2, give the per-minute rates
            // checked below.
            var save = Save("UPDATE user_henchman SET is_owned = 1 WHERE henchman_id IN (1, 2)",
                "UPDATE user_henchman_spot SET henchman_id = spot WHERE spot IN (1, 2)");
            var userService = Game.Start(save);
            userService.EarnIntel(30);
            userService.SpendIntel(10);
            userService.EarnPhaseToken(5);
            userService.SpendPhaseToken(2);
            // 30 intel earned less 10 spent is 20, 5 tokens less 2 is 3, and quest task 2 counts
            // all 30 intel earned, with spending not subtracted.
            Assert.Equal("20|3|30", Game.Row(save, "SELECT user_intel || '|' || user_phase_token || '|' || value FROM user_data, user_quest_task WHERE quest_task_id = 2"));

            // 5 coins every 10 s and 1 intel every 20 s.
            Assert.Equal(30f, userService.GetTotalEarnCoinPerMin());
            // Six 10-second periods make 30 coins a minute and three 20-second periods make 3
            // intel.
            Assert.Equal(3f, userService.GetTotalEarnIntelPerMin());

            // The second call does not beat the first record of 500, so only one news item is
            // queued.
            userService.CheckUpdateMaxProfit(500);
            userService.CheckUpdateMaxProfit(500);
            Assert.Single(userService.NewsRecordQueue);
            Assert.Equal("500", Game.Row(save, "SELECT max_player_investment_profit FROM user_stats"));
        }

        [Fact]
        public void WhatARunChangedIsThereWhenTheGameStartsAgain() {
            // 200 coins and 40 gems, all tutorials finished, henchman 1 placed, and henchman 2
            // waiting as a recommended hire.
            var save = Save("UPDATE user_data SET user_coin = 200, user_gem = 40", AllFinished,
                "UPDATE user_henchman SET is_owned = 1 WHERE henchman_id = 1", "UPDATE user_henchman_spot SET henchman_id = 1 WHERE spot = 1",
                "INSERT INTO user_recommend_henchman (henchman_id, action_type, action_remain_time) VALUES (2, 'Idle', 60)");
            Game.Start(save);
            // One boss tap, the hire of henchman 2, an upgrade of henchman 1, one music step and a
            // switch of language, all without errors.
            Assert.Equal("", Game.Run(Down, Up, "tap CharacterListView OnRecommendHenchmanClick", "tap RecommendHenchmanPanelView OnHireButtonClick",
                "tap EarnHenchmanPanelView OnCloseButtonClick", "tap MenuButtonView OnHenchmanButtonClick", "tap HenchmanElementView OnUpgradeButtonClick",
                "tap HUDView OnSettingButtonClick", "tap SettingPanelView OnMusicButtonClick", "tap SettingPanelView OnZHTWButtonClick"));
            // The quit broadcast comes before the restart so the run's changes are there to be
            // read.
            EngineLoop.Broadcast("OnApplicationQuit");

            var userService = Game.Start(save);
            // The totals differ from 200 and 40 by what the tap earned and what the hire and
            // upgrade cost.
            Assert.Equal(151, userService.UserData.UserCoin);
            Assert.Equal(10, userService.UserData.UserGem);
            Assert.Equal(2, userService.GetUserHenchman(1).Level);
            Assert.Contains(userService.GetUserHenchman(2), userService.IdleHenchmanList);
            Assert.Equal(0.35f, SC.Resolve<Managers.SoundManager>().MusicVolume);
            // After the restart the texts come in the language chosen before quitting.
            var screen = Game.Run("tap MenuButtonView OnHenchmanButtonClick", "tap HUDView OnSettingButtonClick", "screen");
            Assert.Contains("HenchmanLevelText: <color=white>等級 </color>2", screen);
            Assert.Contains("MusicText: 音樂:低", screen);
        }
    }
}
