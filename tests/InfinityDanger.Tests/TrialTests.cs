/*
 * Tests the trial limit: from wave 6 on, destroying a boss piece that is not a weapon pauses the
 * stage with a "Trial Over" dialog, and below wave 6 it does not. PlayWave skips waves while the
 * stage is still starting, and FirstWeapon searches the boss for a living weapon. The last test
 * turns trial mode off and restores it in finally, because the other tests expect
 * Guide.IsTrialMode to be true.
 */
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using InfinityDanger.Sections;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Quasar.GUI;
using Xunit;

namespace InfinityDanger.Tests
{
    public class TrialTests
    {
        readonly GameDriver driver = GameDriver.Instance;

        /// <summary>
        /// Starts a solo game, moves its wave manager on to the given wave before the first wave
        /// begins, and waits until that wave is being played.
        /// </summary>
        Stage PlayWave(int wave)
        {
            Stage stage = PlayTests.StartSoloGame(driver);
            Assert.Equal(StageState.WaveStarting, stage.StageState);
            // NextWave runs while the stage is still starting, so play begins on the target wave;
            // a target at or below the current wave skips nothing.
            while (stage.WaveManager.CurrentWave < wave)
            {
                stage.WaveManager.NextWave();
            }
            driver.StepUntil(() => stage.IsInPlayableState, 400);
            return stage;
        }

        static Weapon FirstWeapon(Piece piece)
        {
            // A depth-first search: an attached living weapon is returned at once, otherwise the
            // attached piece is searched before the next point. Returns null when no living weapon
            // is found.
            foreach (AttachmentPoint point in piece.Attachments)
            {
                if (point.AttachedItem is Weapon weapon && weapon.IsAlive)
                {
                    return weapon;
                }
                if (point.AttachedItem is Piece child && FirstWeapon(child) is Weapon found)
                {
                    return found;
                }
            }
            return null;
        }

        [Fact]
        public void FromWaveSixADestroyedPieceStopsPlayUntilNoEndsTheGame()
        {
            Assert.True(Guide.IsTrialMode);
            Stage stage = PlayWave(6);
            Layout pause = PauseTests.PauseLayout(driver);

            stage.Boss.Core.FrontLeftCorner.Damage(1000000);
            Assert.True(stage.IsPaused);
            Assert.True(pause.IsDialogShown);
            Assert.Equal("Trial Over", pause.ActiveDialog.Title);
            Dialog first = pause.ActiveDialog;

            // Seventy steps pass before each key. Enter keeps trial mode and replaces the dialog
            // with a different one, while Escape then ends the stage.
            driver.Step(70);
            driver.Press(Keys.Enter);
            Assert.True(Guide.IsTrialMode);
            Assert.True(stage.IsPaused);
            Assert.True(pause.IsDialogShown);
            Assert.NotSame(first, pause.ActiveDialog);

            driver.Step(70);
            driver.Press(Keys.Escape);
            Assert.True(stage.IsFinished);
            driver.StepUntil(() => driver.Section is MainMenuSection, 100);
        }

        [Fact]
        public void BeforeWaveSixADestroyedPieceDoesNotStopPlay()
        {
            Stage stage = PlayWave(5);
            stage.Boss.Core.FrontLeftCorner.Damage(1000000);
            // On wave 5 the corner dies but the stage keeps running with no pause menu.
            Assert.False(stage.Boss.Core.FrontLeftCorner.IsAlive);
            driver.Step();
            Assert.False(stage.IsPaused);
            Assert.False(PauseTests.PauseShown(driver));
        }

        [Fact]
        public void DestroyedWeaponsNeverStopPlay()
        {
            Stage stage = PlayWave(6);
            Weapon weapon = FirstWeapon(stage.Boss.Core);
            // Even from wave 6 on, a destroyed weapon raises no trial dialog.
            weapon.Damage(1000000);
            Assert.False(weapon.IsAlive);
            driver.Step();
            Assert.False(stage.IsPaused);
            Assert.False(PauseTests.PauseLayout(driver).IsDialogShown);
        }

        [Fact]
        public void OnceBoughtTheUnlockButtonsGoAndPiecesNoLongerStopPlay()
        {
            driver.ToMainMenu();
            // With trial mode off, the main menu drops its Unlock button after one step.
            Guide.IsTrialMode = false;
            try
            {
                driver.Step();
                Assert.Null(driver.Layout.GetControl("MainMenuGroup/Unlock"));

                Stage stage = PlayWave(6);
                stage.Boss.Core.FrontLeftCorner.Damage(1000000);
                driver.Step();
                Assert.False(stage.IsPaused);

                // P still pauses normally, but with no dialog and no Unlock button in the pause
                // layout.
                driver.Press(Keys.P);
                Assert.True(stage.IsPaused);
                Assert.False(PauseTests.PauseLayout(driver).IsDialogShown);
                Assert.Null(PauseTests.PauseLayout(driver).GetControl("MainMenuGroup/Unlock"));
            }
            finally
            {
                // Restored even if an assertion throws, since the other tests assert trial mode.
                Guide.IsTrialMode = true;
            }
        }
    }
}
