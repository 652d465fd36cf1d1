/*
 * Checks startup and shutdown: the signed-in first profile, the player name kept in config.xml
 * across restarts, and the exit dialog that finishes the game and writes the award and stat files.
 * The last test restarts the driver so later tests get a running game again.
 */
using System.IO;
using System.Xml.Linq;
using InfinityDanger.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Player;
using Xunit;

namespace InfinityDanger.Tests
{
    public class StartTests
    {
        readonly GameDriver driver = GameDriver.Instance;

        [Fact]
        public void StartSignsInTheProfileAndReachesTheMainMenu()
        {
            driver.ToMainMenu();
            Assert.IsType<MainMenuSection>(driver.Section);
            Assert.True(Player.IsSignedIn(PlayerIndex.One));
            // The default profile name is expected to start with "Player".
            Assert.StartsWith("Player", Player.GetPlayerName(PlayerIndex.One));
            Assert.True(driver.Game.HasExtraSection(BGSection.Instance));
        }

        [Fact]
        public void ProfileNameIsKeptInConfigAcrossStarts()
        {
            driver.ToMainMenu();
            string name = Player.GetPlayerName(PlayerIndex.One);
            driver.Restart();
            Assert.Equal(name, Player.GetPlayerName(PlayerIndex.One));
            XDocument config = XDocument.Load(Path.Combine(driver.SaveFolder, "config.xml"));
            // The name is kept under Neutral/Player_Profile.
            Assert.Equal(name, config.Root.Element("Neutral").Element("Player_Profile").Value);
        }

        [Fact]
        public void ExitAsksYesNoThenClosesTheGameAndSavesAwardsAndStats()
        {
            driver.ToMainMenu();
            // Escape on the main menu opens the exit dialog, and a second Escape closes it without
            // finishing the game.
            driver.Press(Keys.Escape);
            Assert.True(driver.Layout.IsDialogShown);
            driver.Press(Keys.Escape);
            Assert.False(driver.Layout.IsDialogShown);
            Assert.False(driver.Game.IsFinished);

            driver.FocusOn("Exit");
            driver.Press(Keys.Enter);
            Assert.True(driver.Layout.IsDialogShown);
            // Enter in the dialog confirms; the game finishes and has written awards.xml and
            // stats.xml to the save folder.
            driver.Press(Keys.Enter);
            Assert.True(driver.Game.IsFinished);
            Assert.True(File.Exists(Path.Combine(driver.SaveFolder, "awards.xml")));
            Assert.True(File.Exists(Path.Combine(driver.SaveFolder, "stats.xml")));
            driver.Restart();
        }
    }
}
