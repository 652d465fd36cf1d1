/*
 * Builds the in-game HUD scene for a stage on a static 2D camera, with content chosen by game
 * mode. Arcade solo gets the boss briefing, the arcade HUD and the wave results, while other modes
 * get none of these. ShowResults adds a results node whose confirmation is forwarded to
 * OnFinishConfirm subscribers as an EFinishAction.
 */
using Quasar.Scenes;
using Quasar.Elements;
using Quasar.Items;
using Quasar.Meshes;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Elements.Cameras;
using InfinityDanger.Template;
using Quasar.Meshes.Text;
using Quasar.Shaders;
using Quasar.Global;
using InfinityDanger.Items.Game.HUD;
using Quasar.Language;

using InfinityDanger.Logic.Mode;
using Quasar.GameUtils.Logic.Mode;

namespace InfinityDanger.Scenes
{
    class HUDScene : Scene2D
    {
        #region Fields

        public const uint GameEndLingerTime = 3000;
        /// <summary>
        /// Set only in arcade solo mode and stays null otherwise.
        /// </summary>
        ArcadeWaveResults arcadeWaveResults;

        public delegate void FinishConfirmation(EFinishAction action);
        public enum EFinishAction
        {
            Retry,
            Continue,
            Exit
        }

        FinishConfirmation OnFinishConfirmEvent;
        public event FinishConfirmation OnFinishConfirm
        {
            add { OnFinishConfirmEvent += value; }
            remove { OnFinishConfirmEvent -= value; }
        }

        protected Logic.Stage stage;

        #endregion Fields

        #region Constructors

        public HUDScene(Logic.Stage stage)
        {
            this.stage = stage;
            Camera = new StaticCamera2D();

            switch ((GameMode)GameManager.GameMode)
            {
                case GameMode.ArcadeSolo:
                    Add(new BossDescription(stage));
                    Add(new ArcadeHUD(stage));
                    arcadeWaveResults = new ArcadeWaveResults(stage);
                    Add(this.arcadeWaveResults);
                    break;
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Raises OnFinishConfirm only when someone is subscribed; with no subscribers, the action
        /// is dropped.
        /// </summary>
        protected void InvokeFinishConfirm(EFinishAction action)
        {
            if (OnFinishConfirmEvent != null)
            {
                OnFinishConfirmEvent(action);
            }
        }

        private void OnConfirm(EFinishAction action)
        {
            InvokeFinishConfirm(action);
        }

        /// <summary>
        /// Each call makes, shows and adds a new ArcadeResultsNode wired to OnConfirm; outside
        /// arcade solo it does nothing.
        /// </summary>
        public void ShowResults()
        {
            ArcadeResultsNode results;

            switch ((GameMode)GameManager.GameMode)
            {
                case GameMode.ArcadeSolo:
                    results = new ArcadeResultsNode(stage);
                    results.OnConfirm += OnConfirm;
                    results.Show();
                    Add(results);
                    break;
            }
        }

        #endregion Methods
    }
}
