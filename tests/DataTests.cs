/*
 * Checks the model layer without the game running: property subscriptions fire only for their own
 * property and only on a real change, hold their listener weakly and stop when disposed; Create,
 * Save and Remove reach a fresh SQLite file; and derived properties such as next upgrades,
 * achievement targets, availability and sort order behave at their ends. The database test
 * replaces the static IDataAccessObjectExtensionMethods.Connection, which stays set for later
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using EVL.Business;
using EVL.Models;
using Melsatra;
using Melsatra.Data;
using SQLite4Unity3d;
using Xunit;

namespace EVL.Tests {
    /// <summary>
    /// xUnit runs the classes of one collection one at a time, so these never overlap other classes
    /// marked Save.
    /// </summary>
    [Collection("Save")]
    public class DataTests {
        /// <summary>
        /// Records "changed" from the plain callback and the argument itself from the one-argument
        /// callback, in call order, so one list shows which subscription fired and with what.
        /// </summary>
        private class Listener {
            public List<object> Calls = new List<object>();
            public void OnChanged() { Calls.Add("changed"); }
            public void OnChangedWith(object arg) { Calls.Add(arg); }
        }

        [Fact]
        public void SubscriptionFiresForItsPropertyOnlyWithItsArgumentUntilDisposed() {
            var henchman = new UserHenchman();
            var listener = new Listener();
            var level = PropertyWeakSubscription.Subscribe(henchman, () => henchman.Level, listener.OnChanged);
            PropertyWeakSubscription.Subscribe<UserHenchman, int>(henchman, () => henchman.CurrentHealth, listener.OnChangedWith, true);

            // ActionType is not watched, so this write must add nothing; the two writes of 2 must
            // add one "changed", as the second leaves the value the same.
            henchman.ActionType = "Idle";
            henchman.Level = 2;
            henchman.Level = 2;
            // The one-argument callback must receive true, not the new health of 5.
            henchman.CurrentHealth = 5;
            Assert.Equal(new object[] { "changed", true }, listener.Calls);

            level.Dispose();
            henchman.Level = 3;
            Assert.Equal(2, listener.Calls.Count);
        }

        [Fact]
        public void SubscriptionDoesNotKeepItsTargetAlive() {
            var tutorial = new UserTutorial();
            var target = SubscribeListener(tutorial);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(target.IsAlive);
            tutorial.ActionType = "Started";
        }

        /// <summary>
        /// If inlined, the helper's listener could stay reachable from the test's frame past the
        /// collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference SubscribeListener(UserTutorial tutorial) {
            var listener = new Listener();
            PropertyWeakSubscription.Subscribe(tutorial, () => tutorial.ActionType, listener.OnChanged);
            return new WeakReference(listener);
        }

        [Fact]
        public void CreateGivesTheRowItsKeyAndSaveAndRemoveReachTheFile() {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            IDataAccessObjectExtensionMethods.Connection = new SQLiteConnection(path);
            // Builds the schema from the evl.sql script copied beside the test binaries; rows it
            // may seed are why before is read.
            IDataAccessObjectExtensionMethods.Connection.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "evl.sql")));
            // Each read opens its own connection, so asserts see what reached the file rather than
            // objects in memory.
            Func<List<Models.DB.UserPlayerInvestment>> stored = () => new SQLiteConnection(path).Table<Models.DB.UserPlayerInvestment>().ToList();
            var before = stored().Count;

            var first = new UserPlayerInvestment { InvestmentId = 7, ShareCount = 3 };
            var second = new UserPlayerInvestment { InvestmentId = 8 };
            first.Create();
            second.Create();
            Assert.NotEqual(0, first.UserPlayerInvestmentId);
            Assert.NotEqual(first.UserPlayerInvestmentId, second.UserPlayerInvestmentId);

            first.ShareCount = 9;
            first.Save();
            Assert.Equal(9, stored().Single(x => x.UserPlayerInvestmentId == first.UserPlayerInvestmentId).ShareCount);

            first.Remove();
            Assert.DoesNotContain(stored(), x => x.UserPlayerInvestmentId == first.UserPlayerInvestmentId);
            Assert.Equal(before + 1, stored().Count);

            // Rows keyed by the game's own ids are created again under the same id once removed.
            var quest = new UserQuest { QuestId = 99 };
            var slot = new UserQuestSlot { Slot = 9 };
            var skill = new UserPlayerSkill { PlayerSkillId = 999 };
            for (var i = 0; i < 2; i++) {
                quest.Create();
                slot.Create();
                skill.Create();
                quest.Remove();
                slot.Remove();
                skill.Remove();
            }
            // After two rounds of Create and Remove, a third Create must leave exactly one row
            // with QuestId 99; slot and skill only have to survive the cycle.
            quest.Create();
            Assert.Single(new SQLiteConnection(path).Table<Models.DB.UserQuest>().ToList(), x => x.QuestId == 99);
        }

        [Fact]
        public void NextUpgradeAndSkillLevelsStopAtTheirEnds() {
            var henchman = new UserHenchman {
                Henchman = new Henchman { GrowthType = "Fast" }, Level = 1,
                HenchmanUpgradeList = new List<HenchmanUpgrade> {
                    new HenchmanUpgrade { GrowthType = "Fast", Level = 2 }, new HenchmanUpgrade { GrowthType = "Slow", Level = 3 } }
            };
            // Only upgrades of the henchman's growth type count: at level 1 the Fast level-2 entry
            // is next, and at level 2 nothing Fast lies above, the Slow level-3 entry being
            // ignored.
            Assert.Equal(2, henchman.NextHenchmanUpgrade.Level);
            henchman.Level = 2;
            Assert.Null(henchman.NextHenchmanUpgrade);

            var skill = new UserPlayerSkill {
                PlayerSkillId = 101,
                PlayerSkillUpgradeList = new List<PlayerSkillUpgrade> {
                    new PlayerSkillUpgrade { PlayerSkillId = 101, Level = 1 }, new PlayerSkillUpgrade { PlayerSkillId = 102, Level = 2 } }
            };
            // Upgrades are matched by PlayerSkillId: before Level is set there is no current one
            // and the next is level 1; at level 1 the level-2 entry belongs to skill 102, so next
            // is null.
            Assert.Null(skill.CurrentPlayerSkillUpgrade);
            Assert.Equal(1, skill.NextPlayerSkillUpgrade.Level);
            skill.Level = 1;
            Assert.Equal(1, skill.CurrentPlayerSkillUpgrade.Level);
            Assert.Null(skill.NextPlayerSkillUpgrade);
        }

        [Fact]
        public void AchievementAimsOneRatingAboveUntilTheTop() {
            var achievement = new UserAchievement {
                AchievementType = "Tap",
                AchievementList = new List<Achievement> {
                    new Achievement { AchievementType = "Tap", Rating = 2 }, new Achievement { AchievementType = "Tap", Rating = 1 },
                    new Achievement { AchievementType = "Gem", Rating = 3 } }
            };
            // The list is out of rating order and holds a Gem entry; with Rating unset the target
            // is Tap rating 1, and at Tap's top rating of 2 it stays at 2.
            Assert.Equal(1, achievement.Achievement.Rating);
            achievement.Rating = 2;
            Assert.Equal(2, achievement.Achievement.Rating);
        }

        [Theory]
        [InlineData("Idle", true, true)]
        [InlineData("Idle", false, false)]
        [InlineData("Disabled", true, false)]
        [InlineData("Wounded", true, false)]
        [InlineData("Fight", true, false)]
        [InlineData("StartQuest", true, false)]
        public void SwitchAndAvailabilityFollowTheActionType(string actionType, bool isOwned, bool expected) {
            var henchman = new UserHenchman { ActionType = actionType, IsOwned = isOwned };
            Assert.Equal(expected, henchman.IsAvailable);
            // CanSwitch holds when available or not owned: ("Idle", false) is unavailable yet
            // switchable, ("Wounded", true) is neither.
            Assert.Equal(expected || !isOwned, henchman.CanSwitch);
        }

        [Fact]
        public void DescendingSortPutsRankThenLevelFirst() {
            Func<int, int, int, UserHenchman> make = (id, rank, level) => new UserHenchman { HenchmanId = id, Level = level, Henchman = new Henchman { Rank = rank } };
            var list = new List<UserHenchman> { make(1, 1, 5), make(2, 2, 1), make(3, 1, 9), make(4, 1, 9) };
            list.Sort(UserHenchman.DescendingSort());
            // Rank decides first, so id 2 at rank 2 leads despite level 1; within rank 1, level 9
            // beats 5. Ids 3 and 4 tie on both, and since List.Sort is not stable, the comparer
            // itself must put 3 before 4.
            Assert.Equal(new[] { 2, 3, 4, 1 }, list.Select(x => x.HenchmanId));
        }
    }
}
