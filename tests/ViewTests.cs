/*
 * Checks view and frame behaviour with hand-built game objects instead of a loaded save. NewScene
 * resets the engine loop and registers a fresh ViewManager. It gives the manager three views whose
 * RefreshLanguage only counts calls, so tests can see which views a refresh reaches. Further tests
 * drive UpdateManager jobs through EngineLoop.Frame and check the Converters number and timer
 * texts at their boundaries.
 */
using EVL.Managers;
using EVL.Views;
using Melsatra;
using UnityEngine;
using Xunit;

namespace EVL.Tests {
    [Collection("Save")]
    public class ViewTests {
        /// <summary>
        /// Each counting view overrides RefreshLanguage to add one to Count instead of touching
        /// texts, so a test can tell whether the view manager called it.
        /// </summary>
        private class CountingSkillPanel : PlayerSkillMenuPanelView {
            public int Count;
            public override void RefreshLanguage() { Count++; }
        }

        private class CountingEventPanel : EventPanelView {
            public int Count;
            public override void RefreshLanguage() { Count++; }
        }

        private class CountingHUD : HUDView {
            public int Count;
            public override void RefreshLanguage() { Count++; }
        }

        /// <summary>
        /// Makes a new game object named after the type and returns the component attached to it.
        /// </summary>
        private static T Add<T>() where T : Component {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }

        // A scene with the view manager and two closed menu panels.
        private static ViewManager NewScene() {
            // Resetting first keeps objects and registrations left by an earlier test out of this
            // scene.
            EngineLoop.Reset();
            SC.Clear();
            var viewManager = Add<ViewManager>();
            SC.Register(viewManager);
            viewManager.PlayerSkillMenuPanelView = Add<CountingSkillPanel>();
            viewManager.EventPanelView = Add<CountingEventPanel>();
            viewManager.HUDView = Add<CountingHUD>();
            // HideAllPanels closes the two panels but leaves the HUD active, which later tests
            // rely on.
            viewManager.HideAllPanels();
            return viewManager;
        }

        [Fact]
        public void ToggleShowOpensAClosedPanelAndClosesAnOpenOne() {
            var viewManager = NewScene();
            var skillPanel = viewManager.PlayerSkillMenuPanelView;
            var eventPanel = viewManager.EventPanelView;

            // ToggleShow returns true when it opens the panel and false when it closes it.
            Assert.True(viewManager.ToggleShow(skillPanel));
            Assert.True(skillPanel.gameObject.activeSelf);

            // Opening another panel closes the open one.
            Assert.True(viewManager.ToggleShow(eventPanel));
            Assert.False(skillPanel.gameObject.activeSelf);
            Assert.True(eventPanel.gameObject.activeSelf);

            Assert.False(viewManager.ToggleShow(eventPanel));
            Assert.False(eventPanel.gameObject.activeSelf);
        }

        [Fact]
        public void CloseAllPanelClosesEveryOpenPanelAndLeavesTheHUD() {
            var viewManager = NewScene();
            viewManager.PlayerSkillMenuPanelView.Show();
            viewManager.EventPanelView.Show();

            viewManager.CloseAllPanel();

            Assert.False(viewManager.PlayerSkillMenuPanelView.gameObject.activeSelf);
            Assert.False(viewManager.EventPanelView.gameObject.activeSelf);
            Assert.True(viewManager.HUDView.gameObject.activeSelf);
        }

        [Fact]
        public void RefreshLanguageReachesEveryOpenViewOnly() {
            var viewManager = NewScene();
            viewManager.PlayerSkillMenuPanelView.Show();

            viewManager.RefreshLanguage();

            // Only active views are refreshed: the open skill panel and the HUD once each, the
            // closed event panel never.
            Assert.Equal(1, ((CountingSkillPanel) viewManager.PlayerSkillMenuPanelView).Count);
            Assert.Equal(1, ((CountingHUD) viewManager.HUDView).Count);
            Assert.Equal(0, ((CountingEventPanel) viewManager.EventPanelView).Count);
        }

        [Fact]
        public void AnUpdateJobRunsEachFrameWhileItsObjectIsActiveAndEndsWithIt() {
            NewScene();
            var updateManager = Add<UpdateManager>();
            var owner = new GameObject("Owner");
            int first = 0, second = 0;
            updateManager.AddUpdateJob(owner, () => first++);
            // Adding again for the same object replaces its job.
            updateManager.AddUpdateJob(owner, () => second++);

            // Each frame runs every job once, so the replaced job never runs and the new one runs
            // twice.
            EngineLoop.Frame(0.1f);
            EngineLoop.Frame(0.1f);
            Assert.Equal(0, first);
            Assert.Equal(2, second);

            // An inactive owner skips its job without losing it, and the job resumes once the
            // owner is reactivated.
            owner.SetActive(false);
            EngineLoop.Frame(0.1f);
            Assert.Equal(2, second);

            owner.SetActive(true);
            EngineLoop.Frame(0.1f);
            Assert.Equal(3, second);

            // Once the owner is destroyed, its job no longer runs.
            Object.Destroy(owner);
            EngineLoop.Frame(0.1f);
            Assert.Equal(3, second);
        }

        [Fact]
        public void NumberAndTimerTextsAtTheirBoundaries() {
            // ShortenNumberText keeps up to two decimals and rounds, so 999999 becomes 1M, while
            // FloorNumberText truncates the same value to 999.99K.
            Assert.Equal("999", Converters.ShortenNumberText(999));
            Assert.Equal("1K", Converters.ShortenNumberText(1000));
            Assert.Equal("1.5K", Converters.ShortenNumberText(1500));
            Assert.Equal("1M", Converters.ShortenNumberText(999999));
            Assert.Equal("1.23M", Converters.ShortenNumberText(1234567));
            Assert.Equal("999.99K", Converters.FloorNumberText(999999));
            Assert.Equal("1M", Converters.FloorNumberText(1000000));
            // (1f - 0.7f) * 100f comes out slightly above 30 in float arithmetic, yet the text is
            // 30.
            Assert.Equal("30", Converters.FloatText((1f - 0.7f) * 100f));

            // Under a minute shows seconds only. Under an hour shows minutes and zero-padded
            // seconds. From an hour it shows hours and padded minutes with seconds dropped: 3725
            // is 1 h 2 m 5 s, shown as 1h 02m.
            Assert.Equal("59s", Converters.UnitTimerText(59));
            Assert.Equal("1m 00s", Converters.UnitTimerText(60));
            Assert.Equal("59m 59s", Converters.UnitTimerText(3599));
            Assert.Equal("1h 00m", Converters.UnitTimerText(3600));
            Assert.Equal("1h 02m", Converters.UnitTimerText(3725));
        }
    }
}
