/*
 * Tests pausing a stage: the P key, the pause menu, the music volume and the stage timer.
 * StartPlaying waits past the wave's starting state, because pausing is ignored before then. The
 * pause layout and its scene are private fields of StageSection, so PauseLayout and PauseShown
 * read them through reflection. TrialTests calls these two helpers as well.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Mode.Arcade;
using InfinityDanger.Scores;
using InfinityDanger.Sections;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Global;
using Quasar.GUI;
using Xunit;

namespace InfinityDanger.Tests
{
    public class PauseTests
    {
        readonly GameDriver driver = GameDriver.Instance;

        /// <summary>Starts a solo game and waits until its first wave is being played.</summary>
        internal static Stage StartPlaying(GameDriver driver)
        {
            Stage stage = PlayTests.StartSoloGame(driver);
            // Waits up to 400 steps for the first wave to become playable.
            driver.StepUntil(() => stage.IsInPlayableState, 400);
            return stage;
        }

        /// <summary>The running stage section's pause layout.</summary>
        internal static Layout PauseLayout(GameDriver driver)
        {
            // Reflection on the private field name; if the field is renamed GetField returns null
            // and this line throws.
            return (Layout)Field("pauseLayout").GetValue(driver.Section);
        }

        /// <summary>Whether the running stage section shows its pause layout's scene.</summary>
        internal static bool PauseShown(GameDriver driver)
        {
            // The pause menu counts as shown when the scene that draws the layout is enabled.
            return ((Scene)Field("layoutScene").GetValue(driver.Section)).Enabled;
        }

        static FieldInfo Field(string name)
        {
            return typeof(StageSection).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        [Fact]
        public void StartPausesWithHalfMusicAndResumeOrBackPlaysOn()
        {
            Stage stage = StartPlaying(driver);
            Assert.False(PauseShown(driver));
            // Music plays at full volume until the pause, which halves it to 0.5.
            Assert.Equal(1f, Jukebox.Instance.Volume);

            driver.Press(Keys.P);
            Assert.True(stage.IsPaused);
            Assert.True(PauseShown(driver));
            Assert.Equal(0.5f, Jukebox.Instance.Volume);
            // The stage timer must not move during ten paused steps.
            long time = stage.Timer.TotalTime;
            driver.Step(10);
            Assert.Equal(time, stage.Timer.TotalTime);

            Assert.Equal("Resume", PauseLayout(driver).FocusedControl.Id);
            driver.Press(Keys.Enter);
            Assert.False(stage.IsPaused);
            Assert.False(PauseShown(driver));
            Assert.Equal(1f, Jukebox.Instance.Volume);
            Assert.True(stage.Timer.TotalTime > time);

            driver.Press(Keys.P);
            Assert.True(stage.IsPaused);
            // Escape while paused resumes the game like Resume does and stays in the stage
            // section.
            driver.Press(Keys.Escape);
            Assert.False(stage.IsPaused);
            Assert.Equal(1f, Jukebox.Instance.Volume);
            Assert.IsType<StageSection>(driver.Section);
        }

        [Fact]
        public void ExitFromPauseEndsTheGameWithResultsAndKeepsTheScore()
        {
            Stage stage = StartPlaying(driver);
            ArcadeGameData data = (ArcadeGameData)GameManager.CurrentGame;
            // Destroying the front-left corner earns the points the test later expects to find in
            // the high scores.
            stage.Boss.Core.FrontLeftCorner.Damage(1000000);
            long score = data.Score.Score;
            Assert.True(score > 0);
            bool results = false;
            // The high-score list is copied before exiting so that NewEntry can pick out the one
            // entry added.
            var entries = GameP2PScoreManager.Instance.Highscores.ToList();
            data.OnStageFinished += d => results = true;

            driver.Press(Keys.P);
            driver.Press(Keys.Down);
            // Down from Resume reaches Unlock; in trial mode pressing it leaves the stage paused
            // and running.
            Assert.Equal("Unlock", PauseLayout(driver).FocusedControl.Id);
            driver.Press(Keys.Enter);
            Assert.True(stage.IsPaused);
            Assert.False(stage.IsFinished);

            driver.Press(Keys.Down);
            Assert.Equal("Exit", PauseLayout(driver).FocusedControl.Id);
            driver.Press(Keys.Enter);
            // Exit finishes both the game data and the stage and raises OnStageFinished, with the
            // score unchanged.
            Assert.True(results);
            Assert.True(data.IsFinished);
            Assert.True(stage.IsFinished);
            Assert.Equal(score, data.Score.Score);
            GameHighscore made = HighScoresTests.NewEntry(entries);
            Assert.Equal(score, made.Score);

            driver.StepUntil(() => driver.Section is MainMenuSection, 100);
            // Each saved line has its first two characters dropped before decoding; a line matches
            // on both the score and the exact timestamp of the new entry.
            Assert.Contains(File.ReadAllLines(Path.Combine(driver.SaveFolder, "highscores.txt")), line =>
            {
                GameHighscore saved = new GameHighscore();
                return saved.Decode(line.Substring(2)) && saved.Score == score && saved.When.Ticks == made.When.Ticks;
            });
        }

        [Fact]
        public void StartIsIgnoredWhileTheWaveIsNotBeingPlayed()
        {
            Stage stage = PlayTests.StartSoloGame(driver);
            // Right after loading, the stage is still starting its wave, and P leaves it unpaused
            // at full volume.
            Assert.Equal(StageState.WaveStarting, stage.StageState);
            driver.Press(Keys.P);
            Assert.False(stage.IsPaused);
            Assert.False(PauseShown(driver));
            Assert.Equal(1f, Jukebox.Instance.Volume);
        }
    }
}
