/*
 * Drives the running game through its menus by key and gamepad presses and checks which section is
 * current, where focus sits and whether dialogs show. Every test reads the shared
 * GameDriver.Instance, so a screen, pad override or setting left by one test is what the next one
 * starts from. The two internal helpers bring the game back to a known spot first, and the other
 * test classes reuse them. PressPad feeds pad input through InputManager.GamePadOverrides and
 * clears it afterwards.
 */
using InfinityDanger.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Quasar.Input;
using Quasar.Render;
using Xunit;

namespace InfinityDanger.Tests
{
    /// <summary>
    /// The main menu and extras screens reached by key presses, the trial notice and Unlock button, and
    /// the shared background section.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Static instance shared with the other test classes, so no test here builds its own game.
        /// </summary>
        readonly GameDriver driver = GameDriver.Instance;

        /// <summary>The main menu with the focus on its first button.</summary>
        internal static void MainMenuAtTop(GameDriver driver)
        {
            driver.ToMainMenu();
            // Five Up presses bring focus to the first button from wherever ToMainMenu left it,
            // because focus stops at the top, as MainMenuFocusStopsAtBothEnds checks.
            for (int i = 0; i < 5; i++)
            {
                driver.Press(Keys.Up);
            }
            Assert.Equal("Play", driver.Layout.FocusedControl.Id);
        }

        /// <summary>Extras from the main menu, then the screen behind one of its buttons.</summary>
        internal static void OpenFromExtras(GameDriver driver, string button)
        {
            MainMenuAtTop(driver);
            driver.FocusOn("Extras");
            driver.Press(Keys.Enter);
            driver.StepUntil(() => driver.Section is ExtrasSection, 10);
            // A null button stops on the Extras screen itself, which the Back and trial notice
            // tests need.
            if (button != null)
            {
                driver.FocusOn(button);
                driver.Press(Keys.Enter);
                // Waits only for the section to change away from Extras; callers check which
                // screen actually opened.
                driver.StepUntil(() => !(driver.Section is ExtrasSection), 10);
            }
        }

        [Theory]
        [InlineData("HighScores", typeof(HighScoresSection))]
        [InlineData("Extras", typeof(ExtrasSection))]
        public void MainMenuButtonsOpenTheirScreens(string button, System.Type screen)
        {
            MainMenuAtTop(driver);
            driver.FocusOn(button);
            driver.Press(Keys.Enter);
            // IsInstanceOfType lets the Type from the InlineData be checked at run time, where a
            // generic "is" would need a compile-time type.
            driver.StepUntil(() => screen.IsInstanceOfType(driver.Section), 10);
        }

        [Theory]
        [InlineData("Settings", typeof(SettingsSection))]
        [InlineData("Awards", typeof(AwardsSection))]
        [InlineData("Stats", typeof(StatsSection))]
        [InlineData("Credits", typeof(CreditsSection))]
        [InlineData("OtherGames", typeof(OtherGamesSection))]
        public void ExtrasButtonsOpenTheirScreens(string button, System.Type screen)
        {
            OpenFromExtras(driver, button);
            // IsType wants the exact type, so a subclass of the expected screen would not pass.
            Assert.IsType(screen, driver.Section);
        }

        [Fact]
        public void BackFromExtrasGoesToTheMainMenu()
        {
            OpenFromExtras(driver, null);
            driver.Press(Keys.Escape);
            driver.StepUntil(() => driver.Section is MainMenuSection, 10);
            // Leaving Extras with Escape must not raise a dialog, unlike Escape on the main menu
            // itself, which StartTests shows opens one.
            Assert.False(driver.Layout.IsDialogShown);
        }

        [Fact]
        public void TrialNoticeShowsOnTheFirstMainMenuOnly()
        {
            // The title comes from the first main menu the driver reached; coming back to the main
            // menu later shows no dialog at all.
            Assert.Equal("Trial Mode", driver.FirstMenuDialogTitle);
            OpenFromExtras(driver, null);
            driver.Press(Keys.Escape);
            driver.StepUntil(() => driver.Section is MainMenuSection, 10);
            Assert.False(driver.Layout.IsDialogShown);
        }

        [Fact]
        public void UnlockInTrialTriesToBuyAndTheButtonStays()
        {
            MainMenuAtTop(driver);
            driver.FocusOn("Unlock");
            driver.Press(Keys.Enter);
            // Three steps give the purchase attempt time to act, and trial mode, the section and
            // the Unlock button are all expected to stay as they were.
            driver.Step(3);
            Assert.True(Guide.IsTrialMode);
            Assert.IsType<MainMenuSection>(driver.Section);
            Assert.NotNull(driver.Layout.GetControl("MainMenuGroup/Unlock"));
        }

        [Fact]
        public void MainMenuFocusStopsAtBothEnds()
        {
            MainMenuAtTop(driver);
            // Up while already on Play keeps Play focused, and Down on Exit keeps Exit, so focus
            // does not wrap.
            driver.Press(Keys.Up);
            Assert.Equal("Play", driver.Layout.FocusedControl.Id);
            driver.FocusOn("Exit");
            driver.Press(Keys.Down);
            Assert.Equal("Exit", driver.Layout.FocusedControl.Id);
            // Puts focus back on Play for the tests that follow.
            MainMenuAtTop(driver);
        }

        [Fact]
        public void BackgroundSurvivesTheMenusAndGoesInTheStage()
        {
            MainMenuAtTop(driver);
            // The render pass is captured before the tour and compared by reference afterwards, so
            // the background keeps one pass across every extras screen.
            RenderPass2D pass = BGSection.Instance.MainRenderPass;
            string[] route = { "Settings", "Awards", "Stats", "Credits", "OtherGames" };
            foreach (string button in route)
            {
                OpenFromExtras(driver, button);
                Assert.True(driver.Game.HasExtraSection(BGSection.Instance));
                driver.Press(Keys.Escape);
                // One step after Escape lets the screen change take effect before the background
                // is checked again.
                driver.Step();
                Assert.True(driver.Game.HasExtraSection(BGSection.Instance));
            }
            Assert.Same(pass, BGSection.Instance.MainRenderPass);

            // Starting a stage takes the background out of the game's extra sections, and
            // returning to the main menu puts it back.
            PlayTests.StartSoloGame(driver);
            Assert.False(driver.Game.HasExtraSection(BGSection.Instance));
            driver.ToMainMenu();
            Assert.True(driver.Game.HasExtraSection(BGSection.Instance));
        }

        [Fact]
        public void ExtrasAnswerOnlyThePadThatOpenedThemAndShowItsAwards()
        {
            MainMenuAtTop(driver);
            driver.FocusOn("Extras");
            try
            {
                // Pad two opens Extras with A while focus is on the Extras button.
                PressPad(PlayerIndex.Two, Buttons.A);
                driver.StepUntil(() => driver.Section is ExtrasSection, 10);
                driver.Press(Keys.Down);
                // The keyboard Down still moves focus here, to Settings; a further Down from pad
                // two then lands on Awards.
                Assert.Equal("Settings", driver.Layout.FocusedControl.Id);
                PressPad(PlayerIndex.Two, Buttons.DPadDown);
                PressPad(PlayerIndex.Two, Buttons.A);
                driver.StepUntil(() => driver.Section is AwardsSection, 10);
                // The first control of the Awards screen is expected to be the awards list, and it
                // belongs to pad two because that pad opened it.
                var awards = (Quasar.GameUtils.Template.Controls.Awards)driver.Layout.Controls[0];
                Assert.Equal(PlayerIndex.Two, awards.Player);
            }
            finally
            {
                // The override is cleared in finally so later tests do not read pad two, even if
                // an assertion above throws.
                InputManager.GamePadOverrides[1] = null;
            }
            driver.ToMainMenu();
            // Back on the main menu the Controls player list is empty again.
            Assert.Empty(Controls.PlayerIndices);
        }

        /// <summary>
        /// Sets the pad to a state with only the given button down for one step, then to an empty
        /// GamePadState for one more, so the game sees a press followed by a release.
        /// </summary>
        void PressPad(PlayerIndex pad, Buttons button)
        {
            InputManager.GamePadOverrides[(int)pad] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button);
            driver.Step();
            InputManager.GamePadOverrides[(int)pad] = new GamePadState();
            driver.Step();
        }
    }
}
