/*
 * Drives the henchman screens end to end: each test builds a fresh save from a base one plus SQL
 * statements, starts the game on it, sends text commands that tap a view's handler or print the
 * screen, then checks the printed text, the live panel objects and the values written to the save.
 * Start must come first in a test, since it sets _save, which Saved reads. Play fails the test on
 * any "error:" in the output. In the save, henchman 1 is Rookie, 2 Snoop, 4 Tycoon and 5 Whisper,
 * as the screens asserted below show.
 */
using System;
using System.Linq;
using EVL.Services;
using Xunit;

namespace EVL.Tests {
    [Collection("Save")]
    public class HenchmanTests {
        /// <summary>
        /// A prefix for tutorial updates: the caller adds the state and an optional WHERE, and
        /// without one every tutorial gets that state.
        /// </summary>
        private const string Tutorial = "UPDATE user_tutorial SET action_type = ";
        /// <summary>
        /// Henchmen 1, 2, 4 and 5 become owned; the rest keep the base save's state.
        /// </summary>
        private const string Owned = "UPDATE user_henchman SET is_owned = 1 WHERE henchman_id IN (1, 2, 4, 5)";
        private const string Gems = "SELECT user_gem FROM user_data";
        private string _save;

        // A player past the tutorials, on a save with the statements run first.
        private UserService Start(params string[] statements) {
            // The base statements mark the player inited and every tutorial Finished, and run
            // before the test's own, so a test can reopen single tutorials.
            _save = Game.NewSave(new[] { "UPDATE user_data SET inited = 1", Tutorial + "'Finished'" }.Concat(statements).ToArray());
            return Game.Start(_save);
        }

        private long Saved(string sql) {
            return Convert.ToInt64(Game.Row(_save, sql));
        }

        private static string Play(params string[] lines) {
            var output = Game.Run(lines);
            Assert.DoesNotContain("error:", output);
            return output;
        }

        [Fact]
        public void HenchmanListShowsSpotsAndEarningsUpgradesAndRecovers() {
            // Sixty coins and 15 gems; Snoop (2) is wounded for 300 and Whisper (5) for 60; spots
            // 1 to 3 hold 1, 2 and 5, and only spots 1 to 4 are shown, so spot 4 appears empty.
            Start("UPDATE user_data SET user_coin = 60, user_gem = 15", Owned,
                "UPDATE user_henchman SET action_type = 'Wounded', action_remain_time = 300 WHERE henchman_id = 2",
                "UPDATE user_henchman SET action_type = 'Wounded', action_remain_time = 60 WHERE henchman_id = 5",
                "UPDATE user_henchman_spot SET henchman_id = CASE spot WHEN 1 THEN 1 WHEN 2 THEN 2 WHEN 3 THEN 5 ELSE 0 END, show = spot <= 4");

            var screen = Play("tap MenuButtonView OnHenchmanButtonClick", "screen");
            Assert.Contains("EarnCoinText: 30/min", screen);
            Assert.Contains("HenchmanNameText: Rookie\n  AccuracyText: 50%\n  MainStatText: 30/min\n  UpgradeText: Upgrade\n  UpgradeCostText: 50", screen);
            // Recovery costs 15 gems with 300 left and 6 with 60.
            Assert.Contains("RecoverCostText: 15", screen);
            Assert.Contains("RecoverCostText: 6", screen);
            // Six spot rows exist; the four with show set are active.
            Assert.Equal(new[] { true, true, true, true, false, false }, Game.Views.HenchmanMenuPanelView.List.Select(x => x.gameObject.activeSelf));
            Assert.True(Game.Views.HenchmanMenuPanelView.List[3].EmptyContainer.activeSelf);

            // The second upgrade's 150 coins are short.
            screen = Play("tap HenchmanElementView OnUpgradeButtonClick", "tap HenchmanElementView OnUpgradeButtonClick", "screen");
            Assert.Contains("EarnCoinText: 60/min", screen);
            Assert.Contains("UpgradeCostText: 150", screen);
            Assert.Equal(2, Saved("SELECT level FROM user_henchman WHERE henchman_id = 1"));
            // The first upgrade costs 50 of the 60 coins, leaving 10, short of 150, so the level
            // stops at 2 and earnings go from 30 to 60/min.
            Assert.Equal(10, Saved("SELECT user_coin FROM user_data"));

            // 15 gems recover the first; the 6 the second costs are then short.
            Play("tap HenchmanElementView:1 OnRecoverButtonClick", "tap HenchmanElementView:2 OnRecoverButtonClick");
            Assert.Equal(0, Saved(Gems));
            Assert.Equal(1, Saved("SELECT count(*) FROM user_henchman WHERE action_type = 'Wounded'"));
            Assert.Contains("TitleText: Not enough Gems", Play("screen"));

            Play("tap CurrencyStorePanelView OnCloseButtonClick", "tap HenchmanElementView OnHenchmanButtonClick");
            Assert.Equal(1, Game.Views.HenchmanDetailPanelView.UserHenchman.HenchmanId);
            // Element 3 is the shown but empty spot 4, whose switch button opens the switch menu.
            Play("tap HenchmanDetailPanelView OnCloseButtonClick", "tap HenchmanElementView:3 OnSwitchButtonClick");
            Assert.True(Game.Views.SwitchHenchmanMenuPanelView.gameObject.activeSelf);
            Play("tap SwitchHenchmanMenuPanelView OnCloseButtonClick", "tap HenchmanMenuPanelView OnHireHenchmanButtonClick");
            Assert.True(Game.Views.HenchmanCollectionPanelView.gameObject.activeSelf);
        }

        [Fact]
        public void HenchmanDetailFillsTheSkillTextPagesClosesAndDismisses() {
            // Tycoon (4), Whisper (5) and Rookie (1) fill spots 1 to 3; the
            // CloseHenchmanCollectionPanel step is Started and AgentDialog is None.
            Start(Owned, "UPDATE user_henchman_spot SET henchman_id = CASE spot WHEN 1 THEN 4 WHEN 2 THEN 5 WHEN 3 THEN 1 ELSE 0 END",
                Tutorial + "'Started' WHERE tutorial_name = 'CloseHenchmanCollectionPanel'",
                Tutorial + "'None' WHERE tutorial_name = 'AgentDialog'");

            var screen = Play("tap MenuButtonView OnHenchmanButtonClick", "tap HenchmanElementView OnHenchmanButtonClick", "screen");
            Assert.Contains("HenchmanNameText: Tycoon", screen);
            Assert.Contains("SkillDescriptionText: +<color=#1ED1D8>5</color>% coins for <color=#1ED1D8>Coin</color> henchmen up to rank <color=#1ED1D8>4</color>.", screen);
            Assert.Contains("EarnCoinText: <color=#00ff00>31/min</color>", screen);
            Assert.Contains("HenchmanNameText: Whisper", Play("tap HenchmanDetailPanelView OnNextButtonClick", "screen"));
            // Paging wraps from Tycoon in spot 1 to Rookie in spot 3, who has no skill to show.
            Assert.DoesNotContain("Skill", Play("tap HenchmanDetailPanelView OnPrevButtonClick", "tap HenchmanDetailPanelView OnPrevButtonClick", "screen"));
            Assert.False(Game.Views.HenchmanDetailPanelView.SkillIcon.gameObject.activeSelf);
            Assert.Equal(1, Game.Views.HenchmanDetailPanelView.UserHenchman.HenchmanId);

            Play("tap HenchmanDetailPanelView OnDismissButtonClick");
            // Dismissing empties spot 3 and leaves the switch menu listing Snoop and Rookie, the
            // owned henchmen without a spot.
            Assert.Equal(0, Saved("SELECT henchman_id FROM user_henchman_spot WHERE spot = 3"));
            Assert.False(Game.Views.HenchmanDetailPanelView.gameObject.activeSelf);
            Assert.Equal(new[] { 2, 1 }, Game.Views.SwitchHenchmanMenuPanelView.List.Select(x => x.UserHenchman.HenchmanId));
            Assert.True(Game.Views.HenchmanMenuPanelView.List[2].EmptyContainer.activeSelf);

            // Closing before the agent dialog closes every panel.
            Play("tap SwitchHenchmanMenuPanelView OnCloseButtonClick", "tap HenchmanElementView OnHenchmanButtonClick", "tap HenchmanDetailPanelView OnCloseButtonClick");
            Assert.False(Game.Views.HenchmanMenuPanelView.gameObject.activeSelf);
            // That close also marks the Started step Finished.
            Assert.Equal(1, Saved("SELECT count(*) FROM user_tutorial WHERE tutorial_name = 'CloseHenchmanCollectionPanel' AND action_type = 'Finished'"));
        }

        [Fact]
        public void ClosingTheDetailAtTheNinthHenchmanEndsItsStepsOrStartsItsDialog() {
            foreach (var spotsFull in new[] { false, true }) {
                // Henchmen 7 to 9 are added and every henchman owned; with spotsFull each spot
                // holds the henchman of its own number, otherwise spot * (spot = 1) puts 1 in spot
                // 1 and 0 elsewhere.
                var userService = Start("INSERT INTO henchman (henchman_id, henchman_type, growth_type, rank) VALUES (7, 'Coin', 'Coin', 1), (8, 'Coin', 'Coin', 1), (9, 'Coin', 'Coin', 1)",
                    "INSERT INTO user_henchman (henchman_id, level, action_type) SELECT henchman_id, 1, 'Idle' FROM henchman WHERE henchman_id > 6",
                    "UPDATE user_henchman SET is_owned = 1", "UPDATE user_henchman_spot SET henchman_id = " + (spotsFull ? "spot" : "spot * (spot = 1)"),
                    Tutorial + "'None' WHERE tutorial_name IN ('NinethHenchmanDialog', 'HenchmanDetailButton', 'SwitchHenchmanButton')");
                Play("tap MenuButtonView OnHenchmanButtonClick", "tap HenchmanElementView OnHenchmanButtonClick", "tap HenchmanDetailPanelView OnCloseButtonClick");
                // With the spots full, closing the detail starts the ninth-henchman dialog, leaves
                // the two button steps None and closes the menu; otherwise all three steps end and
                // the menu stays open.
                Assert.Equal(spotsFull ? "Started None None" : "Finished Finished Finished", string.Join(" ", new[] { "NinethHenchmanDialog", "HenchmanDetailButton", "SwitchHenchmanButton" }
                    .Select(x => userService.GetUserTutorial(x).ActionType)));
                Assert.Equal(!spotsFull, Game.Views.HenchmanMenuPanelView.gameObject.activeSelf);
            }
        }

        [Fact]
        public void SwitchMenuOffersTheIdleHenchmenAndPutsTheChosenOneInTheSpot() {
            // Rookie (1) and Tycoon (4) hold spots 1 and 2, so the switch menu for spot 3 offers
            // only Whisper and Snoop.
            Start(Owned, "UPDATE user_henchman_spot SET henchman_id = CASE spot WHEN 1 THEN 1 WHEN 2 THEN 4 ELSE 0 END");

            Play("tap MenuButtonView OnHenchmanButtonClick", "tap HenchmanElementView:2 OnSwitchButtonClick");
            Assert.Equal(new[] { 5, 2 }, Game.Views.SwitchHenchmanMenuPanelView.List.Select(x => x.UserHenchman.HenchmanId));
            // Opening Whisper's detail and paging once reaches Snoop, who is selected into spot 3.
            Play("tap SwitchHenchmanElementView OnHenchmanButtonClick", "tap HenchmanDetailPanelView OnNextButtonClick", "tap HenchmanDetailPanelView OnSelectButtonClick");

            Assert.Equal(2, Saved("SELECT henchman_id FROM user_henchman_spot WHERE spot = 3"));
            Assert.False(Game.Views.SwitchHenchmanMenuPanelView.gameObject.activeSelf);
            Assert.Contains("HenchmanNameText: Snoop", Play("screen"));
        }

        [Fact]
        public void RecommendedHenchmanIsHiredForItsGemsOrSentAway() {
            // Whisper (5) visits for 120 with the Idle action.
            const string visit = "INSERT INTO user_recommend_henchman (henchman_id, action_type, action_remain_time) VALUES (5, 'Idle', 120)";
            var userService = Start("UPDATE user_data SET user_gem = 200", visit);
            Play("tap CharacterListView OnRecommendHenchmanClick");
            // The visit pauses while its panel is open and resumes after hiring or rejecting.
            Assert.True(userService.UserRecommendHenchman.Paused);
            var screen = Play("tap RecommendHenchmanPanelView OnHireButtonClick", "screen");
            Assert.Contains("EarnHenchmanPanelView\n  HenchmanRankText: 5\n  HenchmanNameText: Whisper", screen);
            // Hiring costs 150, so 200 gems leave 50, and 100 are short.
            Assert.Equal(50, Saved(Gems));
            Assert.Equal(1, Saved("SELECT is_owned FROM user_henchman WHERE henchman_id = 5"));
            Assert.False(userService.UserRecommendHenchman.Paused);

            userService = Start("UPDATE user_data SET user_gem = 100", visit);
            screen = Play("tap CharacterListView OnRecommendHenchmanClick", "tap RecommendHenchmanPanelView OnHireButtonClick", "screen");
            Assert.Contains("TitleText: Not enough Gems", screen);
            Play("tap CurrencyStorePanelView OnCloseButtonClick", "tap RecommendHenchmanPanelView OnRejectButtonClick", "tap CharacterListView OnRecommendHenchmanClick");
            // After rejecting, the visitor is leaving, so tapping it again does not reopen the
            // panel, and no gems are spent.
            Assert.False(Game.Views.RecommendHenchmanPanelView.gameObject.activeSelf);
            Assert.Equal(100, Saved(Gems));
            Assert.Equal(1, Saved("SELECT count(*) FROM user_recommend_henchman WHERE action_type = 'LeaveTransition'"));
            Assert.False(userService.UserRecommendHenchman.Paused);
        }

        [Fact]
        public void QuestTasksShowProgressByTypeAndTheSwitchMenuFillsTheSlotForGems() {
            // Stored task values are 20, 3, 0 and one 1, so 40/100 comes from no stored value;
            // besides these, the save changes only gems, ownership and investment shares.
            Start("UPDATE user_data SET user_gem = 15", Owned, "UPDATE user_quest_slot SET henchman_id = 1",
                "UPDATE user_quest_task SET value = CASE user_quest_task_id WHEN 1 THEN 20 WHEN 2 THEN 3 ELSE 0 END",
                "INSERT INTO user_quest_slot VALUES (2, 2, 0, 4, 'Active', 0)", "INSERT INTO user_quest_task (slot, quest_task_id, value) VALUES (2, 5, 0), (2, 6, 0), (2, 7, 0), (2, 8, 1)",
                "UPDATE user_player_investment SET share_count = 4 WHERE investment_id = 1");

            var screen = Play("tap HUDView OnQuestButtonClick", "screen");
            Assert.Contains("QuestTaskText: 3/10", screen);
            Assert.Contains("QuestTaskText: 40/100", screen);
            Assert.Equal(new[] { true, false, true, false, false, false, true, true },
                Game.Views.QuestPanelView.List.SelectMany(x => x.List).Select(x => x.TaskCompleted.activeSelf));

            // Rookie holds the slot; by accuracy, Tycoon's 50% comes last.
            Play("tap QuestSlotElementView OnSwitchButtonClick");
            var rows = Game.Views.QuestSwitchHenchmanMenuPanelView.List.Where(x => x.gameObject.activeSelf).OrderBy(x => x.transform.GetSiblingIndex());
            // Rows are read in sibling order, the order shown; only the active ones count.
            Assert.Equal(new[] { 2, 5, 4 }, rows.Select(x => x.UserHenchman.HenchmanId));
            Play("tap QuestSwitchHenchmanElementView:1 OnSwitchButtonClick");
            Assert.Equal(5, Saved("SELECT henchman_id FROM user_quest_slot WHERE slot = 1"));
            // The switch costs 10 of the 15 gems; the next one finds 5 too few and leaves Whisper
            // in the slot.
            Assert.Equal(5, Saved(Gems));
            Assert.Contains("HenchmanNameText: Whisper", Play("screen"));

            screen = Play("tap QuestSlotElementView OnSwitchButtonClick", "tap QuestSwitchHenchmanElementView OnSwitchButtonClick", "screen");
            Assert.Contains("TitleText: Not enough Gems", screen);
            Assert.Equal(5, Saved("SELECT henchman_id FROM user_quest_slot WHERE slot = 1"));
        }
    }
}
