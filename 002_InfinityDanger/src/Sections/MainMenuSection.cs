/*
 * Runs the main menu. The constructor adds the shared background section, clears controller
 * indices, binds each menu button and sends cancel to the exit prompt. In trial mode it also shows
 * a trial message, once per run. Play, High Scores and Extras each record the pressing controller
 * before changing section, and Play also configures and starts a solo game. MainLoop sets gamer
 * presence and handles the Y button for score notification. It also removes the Unlock button once
 * the game is no longer a trial.
 */
using System.Collections.Generic;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Player;
using Quasar.Language;
using Quasar.GameUtils.Logic.Mode;
using InfinityDanger.Logic.Mode.Arcade.Solo;
using Quasar.GUI.Controls.GroupControls;
using Quasar.GUI;
using Quasar.GameUtils.Game;
using Quasar.Global;
using Microsoft.Xna.Framework;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;
using InfinityDanger.Scores;
using Quasar.Input;

namespace InfinityDanger.Sections
{
    class MainMenuSection : GUISection
    {
        #region Constants
        const string PlayButton = "MainMenuGroup/Play";
        const string HighScoresButton = "MainMenuGroup/HighScores";
        const string ExtrasButton = "MainMenuGroup/Extras";
        const string UnlockButton = "MainMenuGroup/Unlock";
        const string ExitButton = "MainMenuGroup/Exit";
        #endregion

        #region Fields
        /// <summary>
        /// The field is static, so the trial message appears once per run even though a new menu
        /// instance is built every time the menu is entered.
        /// </summary>
        private static bool shownTrialMessage = false;
        private long startTime;
        /// <summary>
        /// This flag ensures the Unlock button removal is attempted only once.
        /// </summary>
        private bool purchaseButtonRemoved = false;
        #endregion

        #region Instantiation
        public MainMenuSection()
            : base(BaseGame.MAIN_MENU, "MainMenu")
        {
            Engine.Game.AddExtraSection(BGSection.Instance);
            // Indices are cleared here, and each handler that leaves the menu sets the index to
            // the controller that pressed.
            Controls.ClearIndices();
            RegisterButtonEvent(ExitButton, ExitButtonClick);
            RegisterButtonEvent(PlayButton, PlayButtonClick);
            RegisterButtonEvent(HighScoresButton, HighScoresButtonClick);
            RegisterButtonEvent(ExtrasButton, ExtrasButtonClick);
            RegisterButtonEvent(UnlockButton, PurchaseButtonClick);
            Layout.OnCancel += OnCancel;
            startTime = Quasar.Global.Timer.DefaultTimer.TotalTime;
            if (Guide.IsTrialMode && !shownTrialMessage)
            {
                Layout.ShowMessage(LanguageExtender.Translate("TRIAL_MODE_TITLE"), string.Format(LanguageExtender.Translate("TRIAL_MODE_INFO_{0}"), LanguageExtender.Translate("GAME_TITLE_LOWCASE")));
                shownTrialMessage = true;
            }
        }
        #endregion

        #region Overridables
        public override void InitSection()
        {
            // GameManager.Clear runs before the base initialisation, so the menu starts with no
            // game state left from an earlier session.
            GameManager.Clear();
            base.InitSection();
        }
        #endregion

        #region Button handlers
        private bool OnCancel(Quasar.GUI.Layout layout, PlayerIndex whoPressed)
        {
            PromptExit(whoPressed);
            return true;
        }

        private void HighScoresButtonClick(Button button, PlayerIndex whoPressed)
        {
            Controls.SetIndex(whoPressed);
            Engine.Game.NextGameSectionId = ExtendedGameState.HighScores;
        }

        private void ExitButtonClick(Button button, PlayerIndex whoPressed)
        {
            PromptExit(whoPressed);
        }

        private void PromptExit(PlayerIndex whoPressed)
        {
            // This opens a yes/no dialog; OnExitDialog finishes the game only when the answer is
            // Yes.
            Layout.ShowDialog(
                LanguageManager.Texts["EXIT"],
                LanguageManager.Texts["EXIT_PROMPT"],
                Quasar.GUI.DialogOptions.YesNo,
                OnExitDialog);
        }

        private void ExtrasButtonClick(Button button, PlayerIndex whoPressed)
        {
            Controls.SetIndex(whoPressed);
            Engine.Game.NextGameSectionId = ExtendedGameState.Extras;
        }

        private void OnExitDialog(Quasar.GUI.DialogResult result, PlayerIndex whoPressed)
        {
            if (result == Quasar.GUI.DialogResult.Yes)
                Engine.Game.FinishGame();
        }

        private void PlayButtonClick(Button button, PlayerIndex whoPressed)
        {
            // The solo config is set for the pressing controller before StartGame, and only then
            // does the section switch to Loading.
            GameManager.SetConfig(new SoloGameConfig(whoPressed));
            Controls.SetIndex(whoPressed);
            GameManager.StartGame();
            Engine.Game.NextGameSectionId = ExtendedGameState.Loading;
        }
        #endregion

        #region Purchase
        void CheckPurchaseButton()
        {
            // Once the game is no longer a trial, the button's handler is unregistered and the
            // control removed. The flag is set even if the control was absent, so the lookup is
            // not repeated.
            if (!Guide.IsTrialMode && !purchaseButtonRemoved)
            {
                var b = Layout.GetControl(UnlockButton);
                if (b != null)
                {
                    UnRegisterButtonEvent(UnlockButton, PurchaseButtonClick);
                    Layout.Remove(UnlockButton);
                }
                purchaseButtonRemoved = true;
            }
        }

        public void PurchaseButtonClick(Button button, PlayerIndex whoPressed)
        {
            GameUtils.TryBuy(whoPressed, Layout);
        }
        #endregion

        #region Sections
        protected override void initScenes()
        {
            base.initScenes();
        }

        protected override void initRenderProcesses()
        {
            base.initRenderProcesses();
        }
        #endregion

        #region Disposable
        public override void Dispose()
        {
            Engine.Game.RemoveExtraSection(BGSection.Instance);
            base.Dispose();
        }
        #endregion

        #region Update
        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = (GamerPresenceMode)46;
            }
            PlayerIndex whoPressed = PlayerIndex.One;
            // The Y button is ignored while a dialog is open.
            if (!Layout.IsDialogShown && Controls.ButtonY(ref whoPressed))
            {
                // Scores are notified only for a controller signed in to Live; any other
                // controller gets an error message instead.
                if (Player.IsSignedInToLive(whoPressed))
                {
                    GameP2PScoreManager.Instance.NotifyScores(whoPressed);
                }
                else
                {
                    Layout.ShowMessage(LanguageExtender.Translate("DOH"), LanguageExtender.Translate("ERROR_CHALLENGE"));
                }
            }
            // Checking every frame removes the Unlock button as soon as the game stops being a
            // trial while the menu is open.
            CheckPurchaseButton();
            base.MainLoop();
        }
        #endregion
    }
}
