/*
 * Serves as the game's entry class on top of BaseGame. LoadConfig sets the splash shader, game
 * config, physics sleeping, the award popup section and the pad deadzone, and gives the award,
 * stats and peer-to-peer score managers a first update. MainLoop updates those three managers
 * every frame except in state 1. GetSection builds a fresh section object for each known id, and
 * PreloadThings loads asset folders and initializes weapon and piece items before the base
 * preload. A shared antialias pass is created on first use, and Dispose saves awards and stats
 * before the base teardown.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

using Quasar.GameUtils.Sections;
using InfinityDanger.Template;

using Quasar;
using Quasar.Render;
using Quasar.GameUtils.Awards;
using Quasar.GameUtils.Stats;
using Quasar.GameUtils.Templates;
using Quasar.Audios;
using Quasar.Input;
using Quasar.ContentPipeline;
using Quasar.Render.Passes;
using Quasar.GameUtils.Game;
using InfinityDanger.Config;

using InfinityDanger.Items.Game;
using InfinityDanger.Logic.Boss;
using Quasar.GUI;
using Quasar.GUI.Controls;

using InfinityDanger.Logic;
using InfinityDanger.Scores;
using InfinityDanger.Template.Controls;
using InfinityDanger.Sections;
using Quasar.GameUtils;
using Quasar.GameUtils.Scores;
using Quasar.GameUtils.Player;

namespace InfinityDanger
{
    public class InfinityDangerGame : BaseGame
    {
        /// <summary>
        /// Passed to the base constructor as the container name.
        /// </summary>
        public const string ContainerName = "InfinityDanger";

        /// <summary>
        /// Backing field for AntialiasPass; it is static, so one pass is shared across the process
        /// and built on first read.
        /// </summary>
        private static RenderPass2D aaPass;

        public InfinityDangerGame()
            : base(ContainerName)
        {
        }

        public override void LoadConfig()
        {
            Quasar.Sections.SplashScreenSection.Shader = "SplashScreen2";

            GameConfig.LoadConfig();

            // The managers get one update here during configuration; MainLoop keeps updating them
            // afterwards.
            AwardManager.Instance.Update();
            StatsManager.Instance.Update();

            // Turning sleep off in Farseer means no body is put to sleep while it is at rest.
            FarseerPhysics.Settings.AllowSleep = false;

            GameP2PScoreManager.Instance.Update();

            // Ensure award popups are always working
            AddExtraSection(Quasar.GameUtils.Awards.AwardsSection.Instance);

            // Adjust deadzone
            Gamepad.SetDeadZone(0.25f);
        }

        public override void MainLoop()
        {
            base.MainLoop();

            // State 1 skips the manager updates; IsMenuState also counts state 1 as a non-menu
            // state.
            if (this.state != 1)
            {
                AwardManager.Instance.Update();
                StatsManager.Instance.Update();
                GameP2PScoreManager.Instance.Update();
            }
        }

        public override void InitGame()
        {
            base.InitGame();
        }

        protected override void LoadTemplate()
        {
            // Add the xml template
            TemplateManager.Templates.AddTemplate(ExtendedGameTemplate.Template, new ExtendedGameTemplate());
        }

        protected override bool IsSignInSafe(int state) 
        {
            // Sign-in changes are refused while playing or loading.
            return state != ExtendedGameState.Playing && state != LOADING;
        }

        protected override bool IsMenuState(int state)
        {
            // Playing and states 1 and 2 are not treated as menus.
            return state != ExtendedGameState.Playing && state != 1 && state != 2;
        }

        /// <summary>
        /// Each call returns a new section instance, and ids not listed fall through to the base
        /// implementation.
        /// </summary>
        public override GameSection GetSection(int sectionId)
        {
            // Get the section depending on the sectionId
            switch (sectionId)
            {
                case MAIN_MENU:
                    return new MainMenuSection();
                case LOADING:
                    return new LoadingSection();
                case SETTINGS:
                    return new SettingsSection();
                case HIGHSCORES:
                    return new HighScoresSection();
                case EXTRAS:
                    return new ExtrasSection();
                case CREDITS:
                    return new CreditsSection();
                case OTHER_GAMES:
                    return new OtherGamesSection();
                default:
                    return base.GetSection(sectionId);
            }
        }

        protected override void PreloadThings()
        {
            // Preload in this section all the common or heavy loading things
            // preload GUI textures
            preloadAssetDir<Texture>("Textures/GUI/");
            preloadAssetDir<XmlSource>("Layouts/");
            // preload standard textures
            preloadAssetDir<Texture>("Textures/");
            preloadAssetDir<Song>("MenuMusic/");
            preloadAssetDir<Effect>("Shaders/");
            preloadAssetDir<Effect>("Shaders/Particles/");
            // Preload all sounds
            preloadAssetDir<SoundEffect>("Sounds/");

            // These run after the generic textures, shaders and sounds are preloaded and before
            // the bullet, background, particle and other texture folders and the music folder; the
            // base preload runs last of all.
            WeaponItem.Initialize();
            PieceItem.Initialize();

            preloadAssetDir<Texture>("Textures/Bullets/");
            preloadAssetDir<Texture>("Textures/Backgrounds/");
            preloadAssetDir<Texture>("Textures/Particles/");
            preloadAssetDir<Texture>("Textures/Credits/");
            preloadAssetDir<Texture>("Textures/HUD/");
            preloadAssetDir<Texture>("Textures/OtherGames/");
            preloadAssetDir<Texture>("Textures/Awards/");
            preloadAssetDir<XmlSource>("Particles/");

            preloadAssetDir<Song>("Music/");

            base.PreloadThings();
        }

        /// <summary>
        /// The pass is sized from the back buffer size at the first access and reused after that; 4
        /// is passed to the constructor as given.
        /// </summary>
        public static RenderPass2D AntialiasPass
        {
            get
            {
                if (aaPass == null)
                    aaPass = new AntialiasRenderPass(Quasar.Global.Engine.BackBufferSize, 4);
                return aaPass;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Awards and stats are saved before base.Dispose tears down the rest of the game.
        /// </summary>
        public override void Dispose()
        {
            AwardManager.Instance.Save();
            StatsManager.Instance.Save();
            base.Dispose();
        }
        #endregion
    }
}
