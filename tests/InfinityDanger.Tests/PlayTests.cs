/*
 * Starts a solo game from the main menu and plays it by holding a key until a boss weapon is
 * destroyed. StartSoloGame is also used by the pause, menu and trial tests.
 */
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using InfinityDanger.Logic.Mode.Arcade;
using InfinityDanger.Sections;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Logic.Mode;
using Xunit;

namespace InfinityDanger.Tests
{
    public class PlayTests
    {
        readonly GameDriver driver = GameDriver.Instance;

        /// <summary>Presses Play in the main menu and waits for the loaded stage.</summary>
        internal static Stage StartSoloGame(GameDriver driver)
        {
            // Going to the main menu first lets this be called from any screen.
            driver.ToMainMenu();
            driver.FocusOn("Play");
            driver.Press(Keys.Enter);
            driver.StepUntil(() => driver.Section is StageSection, 300);
            // The game manager's current stage is cast to this game's Stage type.
            return (Stage)GameManager.CurrentGame.Stage;
        }

        [Fact]
        public void PlayShootsAWeaponOffTheBossAndScores()
        {
            Stage stage = StartSoloGame(driver);
            ArcadeGameData data = (ArcadeGameData)GameManager.CurrentGame;
            Weapon destroyed = null;
            // Records only the first Weapon that dies among the core's children; other pieces and
            // later weapon deaths are ignored.
            stage.Boss.Core.OnChildDeath += (piece, isSibling) =>
            {
                if (destroyed == null && piece is Weapon)
                {
                    destroyed = (Weapon)piece;
                }
            };
            // Input waits until the boss is fighting, for up to 2000 steps.
            driver.StepUntil(() => stage.Boss.State == Boss.BossState.Fighting, 2000);
            long scoreBefore = data.Score.Score;

            // Up is held until a weapon dies, for up to 4000 steps, then released; the extra step
            // lets the score update before the asserts.
            driver.Hold(Keys.Up);
            driver.StepUntil(() => destroyed != null, 4000);
            driver.Release();
            driver.Step();

            Assert.False(destroyed.IsAlive);
            Assert.True(data.Score.Score > scoreBefore);
        }
    }
}
