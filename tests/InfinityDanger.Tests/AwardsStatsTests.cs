/*
 * Checks that award progress unlocks an award at exactly its target, shows a popup and survives a
 * restart. It also checks that stats change in memory during a stage but reach stats.xml only once
 * the game is back at the main menu. Both tests use the shared GameDriver, so progress is read
 * first and raised only by the amount still needed.
 */
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Awards;
using Quasar.GameUtils.Stats;
using Quasar.GameUtils.Storage;
using Xunit;

namespace InfinityDanger.Tests
{
    public class AwardsStatsTests
    {
        readonly GameDriver driver = GameDriver.Instance;

        [Fact]
        public void AwardProgressUnlocksItWithAPopupAndItStaysUnlockedAfterANewStart()
        {
            driver.ToMainMenu();
            Assert.True(driver.Game.HasExtraSection(Quasar.GameUtils.Awards.AwardsSection.Instance));
            AwardManager awards = AwardManager.Instance;
            uint target = awards.GetAward(GameAwards.Dormin).Target;
            // Progress is raised to one short of the target, then by one: with a target of 10 and
            // progress of 3, adding 6 leaves it locked at 9, and the last 1 unlocks it at 10.
            uint left = target - awards.GetAwardProgress(PlayerIndex.One, GameAwards.Dormin);

            awards.IncAwardProgress(PlayerIndex.One, GameAwards.Dormin, left - 1);
            Assert.False(awards.IsUnlocked(PlayerIndex.One, GameAwards.Dormin));
            awards.IncAwardProgress(PlayerIndex.One, GameAwards.Dormin, 1);
            Assert.True(awards.IsUnlocked(PlayerIndex.One, GameAwards.Dormin));
            driver.StepUntil(() => AwardsScene.Instance.Popup?.Award.Id == GameAwards.Dormin, 2000);
            Assert.Equal("Dormin", AwardsScene.Instance.Title);

            // After a new game start, a new AwardManager reads the saved award back, unlocked and
            // with full progress.
            driver.Restart();
            AwardManager reloaded = new AwardManager();
            Assert.True(reloaded.IsUnlocked(PlayerIndex.One, GameAwards.Dormin));
            Assert.Equal(target, reloaded.GetAwardProgress(PlayerIndex.One, GameAwards.Dormin));
        }

        [Fact]
        public void StatsAreSavedOnlyOnceTheStageEndsAndRecordsKeepTheirHighest()
        {
            PlayTests.StartSoloGame(driver);
            string file = Path.Combine(driver.SaveFolder, "stats.xml");
            string before = File.ReadAllText(file);
            uint shots = StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.ShotsFired);

            driver.Hold(Keys.Up);
            driver.Step(60);
            driver.Release();
            uint shotsNow = StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.ShotsFired);
            Assert.True(shotsNow > shots);
            // Saving is off while the stage runs, so the file is unchanged though ShotsFired has
            // risen.
            Assert.False(StorageManager.Instance.SaveEnabled);
            Assert.Equal(before, File.ReadAllText(file));

            driver.ToMainMenu();
            driver.Step();
            Assert.Equal(shotsNow, new StatsManager().GetStatProgress(PlayerIndex.One, GameStats.ShotsFired));

            // MaxLevel keeps its highest value, 50 over 3, while Crashes takes the last value set,
            // 2 over 5; after one step a new manager reads them back so.
            StatsManager.Instance.SetStatProgress(PlayerIndex.One, GameStats.MaxLevel, 50);
            StatsManager.Instance.SetStatProgress(PlayerIndex.One, GameStats.MaxLevel, 3);
            StatsManager.Instance.SetStatProgress(PlayerIndex.One, GameStats.Crashes, 5);
            StatsManager.Instance.SetStatProgress(PlayerIndex.One, GameStats.Crashes, 2);
            driver.Step();
            StatsManager reloaded = new StatsManager();
            Assert.Equal(50u, reloaded.GetStatProgress(PlayerIndex.One, GameStats.MaxLevel));
            Assert.Equal(2u, reloaded.GetStatProgress(PlayerIndex.One, GameStats.Crashes));
        }
    }
}
