/*
 * Shows the loading screen for a stage. The constructor adds the shared background section,
 * creates a StageLoader control with a creator that wraps the loaded stage in a StageSection with
 * its scenes built, and subscribes to the loader's finish, interaction and error events.
 * initScenes starts the load. On interaction the loaded section becomes the game's next section,
 * and on error the game returns to the main menu. Dispose disposes the loaded section only if it
 * was never handed over, then removes the background section this section added.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;
using Quasar;
using Quasar.GUI;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Logic.Mode;
using InfinityDanger.Config;
using Quasar.Input;
using InfinityDanger.Template;
using InfinityDanger.Template.Controls;
using Quasar.GameUtils.Template.Controls;

namespace InfinityDanger.Sections
{
    class LoadingSection : GUISection
    {
        private StageLoader loader;
        private bool accepted;
        public LoadingSection()
            : base(InfinityDangerGame.LOADING, new Layout(Quasar.Language.LanguageManager.Texts["LOADING_TITLE"], ExtendedGameTemplate.Template))
        {
            Quasar.Global.Engine.Game.AddExtraSection(BGSection.Instance);

            loader = new StageLoader(Layout);
            // The loaded stage is handed on as its section with its scenes built; the game sets up
            // its render processes when it switches to it.
            StageLoader.SectionCreator = stage => { StageSection section = new StageSection((Logic.Stage)stage); section.InitScenes(); return section; };
            // With confirmation turned off, the vibration branch in OnFinishLoad only runs if this
            // is set to true elsewhere.
            loader.NeedsUserConfirm = false;

            loader.LoadFinished += new LoaderEvent(OnFinishLoad);
            loader.OnInteraction += new LoaderEvent(OnInteraction);
            loader.LoadError += new LoaderEvent(OnLoadError);

            Layout.AddControl(loader);
        }

        private void OnInteraction() 
        {
            // Marks the handover so Dispose leaves the loaded section alone, since the game now
            // owns it.
            accepted = true;
            Quasar.Global.Engine.Game.NextGameSection = loader.LoadedSection;
        }

        private void OnLoadError() 
        {
            Quasar.Global.Engine.Game.GoToMainMenu();
        }

        private void OnFinishLoad()
        {
            Layout.Title = Quasar.Language.LanguageExtender.Translate("LOAD_COMPLETE_TITLE");

            // Vibrates the pad of every configured player, but only when a confirm is needed and
            // vibration is enabled in the config.
            if (loader.NeedsUserConfirm && Config.GameConfig.VibrationEnabled)
            {
                foreach (var who in GameManager.CurrentConfig.PlayerIndices)
                {
                    Gamepad.Instance(who).vibrateFor(0.4f, 0.4f, 333);
                }
            }
        }

        protected override void initScenes()
        {
            loader.startLoading();

            base.initScenes();
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                // Set on every signed-in gamer on each loop while this section runs.
                gamer.Presence.PresenceMode = (GamerPresenceMode)47;
            }

            base.MainLoop();
        }

        public override void Dispose()
        {
            if (!accepted)
            {
                // Any exception from disposing the unused section is caught, so the background
                // section is still removed and base.Dispose still runs.
                try
                {
                    if (loader.LoadedSection != null)
                        loader.LoadedSection.Dispose();
                }
                catch (Exception)
                {
                }
            }

            // Pairs with AddExtraSection in the constructor.
            Quasar.Global.Engine.Game.RemoveExtraSection(BGSection.Instance);

            base.Dispose();
        }
    }
}
