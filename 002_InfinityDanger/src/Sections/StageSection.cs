/*
 * Runs the in-play section of a stage. It builds the stage, HUD, pause-layout and awards scenes,
 * and chains an antialias pass into bloom and then into a final post-process scene, which is drawn
 * beneath the HUD and pause layout. Each MainLoop pushes presence, updates the current game and
 * handles pausing from the Start button, a disconnected gamepad or the guide opening, lowering the
 * music while paused. In trial mode, losing a piece from wave 6 on pauses the stage behind a
 * buy-or-exit dialog. Saving is off for the section's lifetime until Dispose turns it back on, and
 * InitScenes must run before InitRenderProcesses because the render chain reads the scenes it
 * creates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Quasar;
using Quasar.Global;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.Awards;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Render;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Storage;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Input;
using Quasar.Language;
using Quasar.Render;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using InfinityDanger.Logic.Mode;
using InfinityDanger.Logic.Mode.Arcade;
using InfinityDanger.Scenes;

namespace InfinityDanger.Sections
{
    class StageSection : GameSection
    {
        StageScene scene;
        HUDScene HUDScene;
        Scene layoutScene;
        Stage stage;
        Layout pauseLayout;
        ANFinalScene finalPP;

        /// <summary>
        /// Path of the buy button inside the pause layout; the same path hooks the button in the
        /// constructor and removes it in CheckPurchaseButton.
        /// </summary>
        const string UnlockButton = "MainMenuGroup/Unlock";
        bool purchaseButtonRemoved = false;

        /// <summary>
        /// trialCausedPause keeps the trial dialog being shown again while paused; guideCausedPause
        /// marks a pause started by the guide, so the stage resumes once the guide closes.
        /// </summary>
        bool trialCausedPause = false;
        bool guideCausedPause = false;

        public StageSection(Stage stage)
            : base(ExtendedGameState.Playing)
        {
            StorageManager.Instance.SaveEnabled = false;

            GameManager.CurrentGame.OnStageFinished += OnStageFinished;
            this.stage = stage;
            stage.Boss.Core.OnChildDeath += OnChildDeath;
            pauseLayout = Layout.Load("Pause");
            ((Group)pauseLayout.GetControl("MainMenuGroup")).OnCancel += OnResume;
            ((Button)pauseLayout.GetControl(UnlockButton)).OnInteraction += PurchaseButtonClick;
            ((Button)pauseLayout.GetControl("MainMenuGroup/Resume")).OnInteraction += OnResume;
            ((Button)pauseLayout.GetControl("MainMenuGroup/Exit")).OnInteraction += OnExit;

            pauseLayout.OnCancel += OnResume;
        }

        void OnChildDeath(Attachable piece, bool isSibling)
        {
            // The trial lock fires only while the stage is playable, for a lost Piece, from wave 6
            // onward and in trial mode; the dialog is shown before the stage pauses.
            if (stage.IsInPlayableState
                && piece is Piece
                && stage.WaveManager.CurrentWave >= 6
                && Guide.IsTrialMode)
            {
                Controls.IgnoreIndices = false;

                trialCausedPause = true;
                ShowTrialDialog();
                stage.Pause();
            }
        }

        void ShowTrialDialog()
        {
            // The message template is filled with the glyphs for the A and B buttons, and
            // OnTrialModeDialog receives the answer.
            pauseLayout.ShowDialog(LanguageManager.Texts["TRIAL_ENDED_TITLE"],
                string.Format(LanguageManager.Texts["TRIAL_ENDED_{0}_{1}"], ButtonInstructions.ButtonToCharacter(ButtonInstructions.InstructionsButtons.A), ButtonInstructions.ButtonToCharacter(ButtonInstructions.InstructionsButtons.B)),
                DialogOptions.YesNo, 1000, OnTrialModeDialog);
        }

        void OnTrialModeDialog(DialogResult result, PlayerIndex whoPressed)
        {
            // Yes tries a purchase and leaves the stage paused, so MainLoop shows the dialog again
            // while the game is still in trial mode; any other answer exits the stage.
            if (result == DialogResult.Yes)
            {
                GameUtils.TryBuy(whoPressed, pauseLayout);
                return;
            }

            ForceExit();
        }

        bool OnResume(Group group, PlayerIndex whoPressed)
        {
            Resume();
            return true;
        }

        void Resume()
        {
            // Clears the forced player index that a Start-button pause sets in MainLoop, before
            // unpausing.
            Controls.ClearForcedPlayerIndex();
            stage.Resume();
        }

        bool OnResume(Layout layout, PlayerIndex whoPressed)
        {
            Resume();
            return true;
        }
        void OnResume(Button buttonPressed, PlayerIndex whoPressed)
        {
            Resume();
        }

        public override void InitSection()
        {
            base.InitSection();
        }

        /// <summary>
        /// Scenes are added as stage, HUD, pause layout, then awards. This must run before MainLoop
        /// or OnStageFinished, which use HUDScene.
        /// </summary>
        public void InitScenes()
        {
            scene = new StageScene(stage);
            AddScene(scene);

            HUDScene = new HUDScene(stage);
            HUDScene.OnFinishConfirm += OnFinishConfirm;
            AddScene(HUDScene);

            layoutScene = new LayoutScene(pauseLayout);
            AddScene(layoutScene);

            AddScene(AwardsScene.Instance);
        }

        public void InitRenderProcesses()
        {
            initRenderProcesses();
        }

        /// <summary>
        /// Left empty; scenes are built through the public InitScenes instead.
        /// </summary>
        protected override void initScenes()
        {

        }

        protected override void initRenderProcesses()
        {
            // The shared antialias pass is cleared and fed only the stage scene, keeping colour
            // but clearing depth. Its target feeds bloom, bloom renders into a new 2D target, and
            // ANFinalScene reads that target.
            var antialiasPass = InfinityDangerGame.AntialiasPass;
            antialiasPass.Clear();
            antialiasPass.MustClearColor = false;
            antialiasPass.MustClearDepth = true;
            antialiasPass.ZCull = true;
            antialiasPass.addSource(scene);
            AddExtraRenderProcess(new RenderProcess(antialiasPass));

            var bloomRenderProcess = new BloomRenderProcess(antialiasPass.RenderTarget);
            AddExtraRenderProcess(bloomRenderProcess);

            bloomRenderProcess.SetRenderTarget(RenderPass2D.CreateRenderTarget(), true);

            finalPP = new ANFinalScene(bloomRenderProcess.RenderTarget, stage);
            AddScene(finalPP);

            // The final post-process, HUD and pause layout are added as sources in that order, so
            // the HUD and pause layout never pass through antialias or bloom.
            mainRenderPass = new RenderPass2D(false);
            MainRenderPass.addSource(finalPP);
            MainRenderPass.addSource(HUDScene);
            MainRenderPass.addSource(layoutScene);
        }

        void CheckPurchaseButton()
        {
            // Once the game leaves trial mode, for example after a purchase from the pause menu,
            // the Unlock button is unhooked and removed. The flag makes this happen once, even if
            // the control is already gone.
            if (!Guide.IsTrialMode && !purchaseButtonRemoved)
            {
                if (pauseLayout.GetControl(UnlockButton) is Button btn)
                {
                    btn.OnInteraction -= PurchaseButtonClick;
                    pauseLayout.Remove(UnlockButton);
                }

                this.purchaseButtonRemoved = true;
            }
        }

        public void PurchaseButtonClick(Button button, PlayerIndex whoPressed)
        {
            GameUtils.TryBuy(whoPressed, pauseLayout);
        }
        
        void OnExit(Button buttonPressed, PlayerIndex whoPressed)
        {
            ForceExit();
        }

        /// <summary>
        /// Finishes the stage data, then picks the next section as an Exit action, which in
        /// ArcadeSolo leads to the main menu.
        /// </summary>
        void ForceExit()
        {
            Controls.ClearForcedPlayerIndex();
            GameManager.CurrentGame.FinishStage();
            Finish(HUDScene.EFinishAction.Exit);
        }

        void OnFinishConfirm(HUDScene.EFinishAction action)
        {
            Finish(action);
        }

        void OnStageFinished(GameData data)
        {
            // Null data leaves the music playing; the HUD shows results either way, and the
            // player's choice comes back through OnFinishConfirm to Finish.
            if (data != null)
            {
                Jukebox.Instance.Stop();
            }

            HUDScene.ShowResults();
        }

        /// <summary>
        /// Only ArcadeSolo picks a next section. Retry reloads arcade, and every other action
        /// returns to the main menu. Other modes leave NextGameSectionId as it is.
        /// </summary>
        void Finish(HUDScene.EFinishAction action)
        {
            switch ((GameMode)GameManager.GameMode)
            {
                case GameMode.ArcadeSolo:
                    switch (action)
                    {
                        case HUDScene.EFinishAction.Retry:
                            Engine.Game.NextGameSectionId = ExtendedGameState.Loading;
                            break;
                        default:
                            Engine.Game.NextGameSectionId = BaseGame.MAIN_MENU;
                            break;
                    }
                    break;
            }
        }

        public override void MainLoop()
        {
            foreach (var gamer in SignedInGamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = GamerPresenceMode.BoostWithFriends;
                switch ((GameMode)GameManager.GameMode)
                {
                    case GameMode.ArcadeSolo:
                        // The cast expects CurrentGame to be ArcadeGameData in ArcadeSolo; the
                        // score becomes the presence value.
                        var game = GameManager.CurrentGame as ArcadeGameData;
                        gamer.Presence.PresenceValue = (int)game.Score.Score;
                        break;
                }
            }

            GameManager.CurrentGame.Update();

            HUDScene.Enabled = !stage.IsPaused;

            // While paused, music plays at half volume. A guide-caused pause resumes once the
            // guide closes, skipping the layout update that frame, and the trial dialog is shown
            // again if it closed while still in trial mode.
            if (stage.IsPaused)
            {
                if (Jukebox.Instance.Volume != 0.5f)
                {
                    Jukebox.Instance.Volume = 0.5f;
                }

                CheckPurchaseButton();

                if (guideCausedPause && !Guide.IsVisible)
                {
                    guideCausedPause = false;
                    Resume();
                }
                else
                {
                    pauseLayout.Update();
                }

                if (trialCausedPause && Guide.IsTrialMode && !pauseLayout.IsDialogShown)
                {
                    //NOTE: Fixes a bug where the dialog doesn't appear sometimes.
                    ShowTrialDialog();
                }
            }
            else
            {
                if (Jukebox.Instance.Volume != 1f)
                {
                    Jukebox.Instance.Volume = 1f;
                }

                // The three pause triggers are checked in order, and the guide check runs last, so
                // an open guide marks the pause as guide-caused even if another trigger fired.
                // Only the Start button forces the player index.
                var player = stage.Player;
                if (!Gamepad.Instance(player.Owner).Connected)
                {
                    guideCausedPause = false;
                    stage.Pause();
                }
                if (Controls.Start(player.Owner))
                {
                    guideCausedPause = false;
                    Controls.SetForcedPlayerIndex(player.Owner);
                    stage.Pause();
                }
                if (Guide.IsVisible)
                {
                    guideCausedPause = true;
                    stage.Pause();
                }
            }

            // Set after this frame's pause checks, so the pause layout draws on the same frame the
            // stage pauses.
            layoutScene.Enabled = stage.IsPaused;
        }

        /// <summary>
        /// Restores saving and music volume, stops the music, unsubscribes from stage-finished,
        /// disposes the scenes and the stage through the game data, and clears the shared antialias
        /// pass that initRenderProcesses filled.
        /// </summary>
        public override void Dispose()
        {
            StorageManager.Instance.SaveEnabled = true;
            Jukebox.Instance.Volume = 1f;
            Jukebox.Instance.Stop();

            if (GameManager.CurrentGame != null)
            {
                GameManager.CurrentGame.OnStageFinished -= OnStageFinished;
            }
            
            if (scene != null)
            {
                scene.Dispose();
            }
            scene = null;
            if (HUDScene != null)
            {
                HUDScene.Dispose();
            }

            if (GameManager.CurrentGame != null)
            {
                GameManager.CurrentGame.DisposeStage();
            }

            InfinityDangerGame.AntialiasPass.Clear();

            HUDScene = null;
            stage = null;
            
            base.Dispose();

            // The second collection reclaims objects whose finalizers ran during
            // WaitForPendingFinalizers.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }
    }
}
