/*
 * Opens each paged extras screen, turns its pages with Enter and compares what was shown against
 * the award and stat managers or against fixed counts. Control<T> finds the one control of a given
 * type in the current layout, and Back<TScreen> presses Escape and waits for the screen it should
 * return to. Awards and Stats go back to the main menu, while Credits and Other Games go back to
 * Extras.
 */
using System.Collections.Generic;
using System.Linq;
using InfinityDanger.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Awards;
using Quasar.GameUtils.Stats;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI.Controls;
using Xunit;

namespace InfinityDanger.Tests
{
    /// <summary>
    /// The paged screens of the extras menu: awards, stats, credits and other games.
    /// </summary>
    public class PagesTests
    {
        /// <summary>
        /// Same shared driver as the other test classes, so each test first navigates from the main
        /// menu.
        /// </summary>
        readonly GameDriver driver = GameDriver.Instance;

        T Control<T>()
        {
            // Single throws when the layout holds none or several controls of that type, so every
            // lookup also checks that exactly one is present.
            return driver.Layout.Controls.OfType<T>().Single();
        }

        void Back<TScreen>()
        {
            driver.Press(Keys.Escape);
            driver.StepUntil(() => driver.Section is TScreen, 10);
        }

        [Fact]
        public void AwardsPagesListEveryAwardForThePlayerAndBackGoesToTheMainMenu()
        {
            MenuTests.OpenFromExtras(driver, "Awards");
            Awards awards = Control<Awards>();
            Assert.Equal(PlayerIndex.One, awards.Player);
            List<string> seen = new List<string>();
            // Enter turns one page each time; after NumPages presses the list is back on page 0,
            // so the pages wrap around.
            for (int page = 0; page < awards.NumPages; page++)
            {
                Assert.Equal(page, awards.CurrentPage);
                seen.AddRange(awards.PageItems.Select(a => a.Id));
                driver.Press(Keys.Enter);
            }
            Assert.Equal(0, awards.CurrentPage);
            // The comparison is ordered: the pages must show every award once, in the manager's
            // order.
            Assert.Equal(AwardManager.Instance.Awards.Select(a => a.Id), seen);
            // The award list has 18 entries in all.
            Assert.Equal(18, seen.Count);
            Back<MainMenuSection>();
        }

        [Fact]
        public void StatsPagesListEveryStatForThePlayerAndBackGoesToTheMainMenu()
        {
            MenuTests.OpenFromExtras(driver, "Stats");
            Stats stats = Control<Stats>();
            Assert.Equal(PlayerIndex.One, stats.Player);
            List<string> seen = new List<string>();
            // Page numbers are not checked here, only that the pages together list every stat in
            // order.
            for (int page = 0; page < stats.NumPages; page++)
            {
                seen.AddRange(stats.PageItems.Select(s => s.Id));
                driver.Press(Keys.Enter);
            }
            Assert.Equal(StatsManager.Instance.Stats.Select(s => s.Id), seen);
            Assert.Contains("bosses_destroyed", seen);
            Back<MainMenuSection>();
        }

        [Fact]
        public void CreditsTurnToTheLastPageWithoutNextAndBackGoesToExtras()
        {
            MenuTests.OpenFromExtras(driver, "Credits");
            Credits credits = Control<Credits>();
            ButtonInstructions instructions = Control<ButtonInstructions>();
            // Three credit entries and two button hints, a next hint and a cancel hint, on the
            // first page.
            Assert.Equal(3, credits.Entries.Count);
            Assert.Equal(2, instructions.Instructions.Count);
            driver.Press(Keys.Enter);
            driver.Press(Keys.Enter);
            // Three presses from page 0 end on page 2, not beyond, so the credits stop at the last
            // page rather than wrapping like awards.
            driver.Press(Keys.Enter);
            Assert.Equal(2, credits.CurrentPage);
            // On the last page only the Cancel hint is left.
            Assert.Equal(ButtonInstructions.InstructionsButtons.Cancel, instructions.Instructions.Single().Key);
            Back<ExtrasSection>();
        }

        [Fact]
        public void OtherGamesTurnToTheLastGameWithoutNextAndBackGoesToExtras()
        {
            MenuTests.OpenFromExtras(driver, "OtherGames");
            OtherGames games = Control<OtherGames>();
            ButtonInstructions instructions = Control<ButtonInstructions>();
            Assert.Equal(6, games.NumItems);
            Assert.Equal(2, instructions.Instructions.Count);
            // Six presses from game 0 end on index 5, the last of six, so the list does not wrap.
            for (int i = 0; i < 6; i++)
            {
                driver.Press(Keys.Enter);
            }
            Assert.Equal(5, games.CurrentItemIndex);
            Assert.Equal("Wool", games.Games[5].Name);
            // On the last game only the B hint remains.
            Assert.Equal(ButtonInstructions.InstructionsButtons.B, instructions.Instructions.Single().Key);
            Back<ExtrasSection>();
        }
    }
}
