/*
 * Holds the game's settings in one shared config object built from typed parameters with default
 * values, and exposes static accessors over them. The constructor registers a General section
 * (sound and music volume, language, high-score warning flag, vibration, tip index) and a Graphics
 * section (resolution, fullscreen, vsync, antialiasing). Each accessor looks up its section and
 * parameter by key on every access rather than caching them. Volume, language, vibration and tip
 * index are copied to and from their engine owners in Gather and Apply. Graphics values and the
 * warning flag are not touched there and are set only through their properties. SaveConfig and
 * LoadConfig forward to the base Save and Load.
 */
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Elements.Cameras;
using Quasar.Input;
using InfinityDanger.Logic.Mode.Arcade.Solo;
using Quasar.Drawing;
using Quasar.Meshes;
using Quasar.GameUtils;
using Quasar.GameUtils.Meshes;
using Quasar.Meshes.Text;
using Quasar.Global;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using FarseerPhysics.Factories;
using FarseerPhysics;
using FarseerPhysics.Collision;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using InfinityDanger.Template.Controls;
using Quasar.GUI.Controls;
using InfinityDanger.Scores;
using Quasar.GameUtils.Template;
using Quasar.GUI;
using InfinityDanger.Items.Game.HUD;
using Quasar.Elements;

using Quasar.GameUtils.Config;
using Quasar.Language;

namespace InfinityDanger.Config
{
    /// <summary>
    /// Persists player settings to "config.xml" under a "Config" root with a "General" and a "Graphics" section.
    /// Gather copies live engine values into the parameters and Apply pushes stored values back, so
    /// the two must list the same keys.
    /// </summary>
    class GameConfig : ConfigFile
    {
        /// <summary>
        /// The same constant is used to register a parameter in the constructor and to look it up
        /// in the accessors, so each key has to match in both places.
        /// </summary>
        const string GENERAL = "General";
        const string VERSUS = "Versus";
        const string LANGUAGE = "Language";
        const string SOUND_VOLUME = "Sound";
        const string MUSIC_VOLUME = "Music";
        const string HIGHSCORES_WARNING_SHOWN = "HighScoresWarningShown";
        const string VIBRATION_ENABLED = "Vibration";
        const string NEXT_TIP = "NextTip";
        const string GRAPHICS = "Graphics";
        const string SCREEN_WIDTH = "ScreenWidth";
        const string SCREEN_HEIGHT = "ScreenHeight";
        const string FULLSCREEN = "Fullscreen";
        const string VSYNC = "VSync";
        const string ANTIALIASING = "Antialiasing";

        /// <summary>
        /// Created in the static constructor, so it already exists when any static accessor below
        /// dereferences it.
        /// </summary>
        static GameConfig instance;
        public static GameConfig Instance { get { return instance; } }

        static GameConfig()
        {
            instance = new GameConfig();
        }

        /// <summary>
        /// These defaults stand until a load replaces them. The language default is
        /// LanguageManager.Language as it is when the class is first used, since that is when the
        /// static constructor builds this object.
        /// </summary>
        public GameConfig()
            : base("config.xml", "Config")
        {
            ConfigSection generalSection = new ConfigSection(GENERAL);

            generalSection.AddItem(ConfigParameter.CreateFloatParameter(SOUND_VOLUME, 0.8f));
            generalSection.AddItem(ConfigParameter.CreateFloatParameter(MUSIC_VOLUME, 0.6f));
            generalSection.AddItem(ConfigParameter.CreateStringParameter(LANGUAGE, LanguageManager.Language));
            generalSection.AddItem(ConfigParameter.CreateBoolParameter(HIGHSCORES_WARNING_SHOWN, false));
            generalSection.AddItem(ConfigParameter.CreateBoolParameter(VIBRATION_ENABLED, true));
            generalSection.AddItem(ConfigParameter.CreateIntParameter(NEXT_TIP, 0));

            AddItem(generalSection);

            ConfigSection graphicsSection = new ConfigSection(GRAPHICS);
            // Default graphics are a 1280x720 window with vsync and antialiasing on.
            graphicsSection.AddItem(ConfigParameter.CreateIntParameter(SCREEN_WIDTH, 1280));
            graphicsSection.AddItem(ConfigParameter.CreateIntParameter(SCREEN_HEIGHT, 720));
            graphicsSection.AddItem(ConfigParameter.CreateBoolParameter(FULLSCREEN, false));
            graphicsSection.AddItem(ConfigParameter.CreateBoolParameter(VSYNC, true));
            graphicsSection.AddItem(ConfigParameter.CreateBoolParameter(ANTIALIASING, true));
            AddItem(graphicsSection);
        }

        /// <summary>
        /// Screen settings kept in the "Graphics" section; GraphicsSettingsSection reads and changes them.
        /// </summary>
        public static readonly GraphicsSettings Graphics = new GraphicsSettings();

        /// <summary>
        /// Holds no state of its own. Each property resolves the Graphics section and parameter on
        /// the shared instance, so reads and writes go straight to the stored parameter objects.
        /// </summary>
        public class GraphicsSettings
        {
            public int ScreenWidth
            {
                // The type argument of GetItem must match the type the parameter was created with
                // in the constructor: int for the resolution, bool for the three flags below.
                get { return instance.GetSectionItem(GRAPHICS).GetItem<int>(SCREEN_WIDTH).Value; }
                set { instance.GetSectionItem(GRAPHICS).GetItem<int>(SCREEN_WIDTH).Value = value; }
            }

            public int ScreenHeight
            {
                get { return instance.GetSectionItem(GRAPHICS).GetItem<int>(SCREEN_HEIGHT).Value; }
                set { instance.GetSectionItem(GRAPHICS).GetItem<int>(SCREEN_HEIGHT).Value = value; }
            }

            public bool Fullscreen
            {
                get { return instance.GetSectionItem(GRAPHICS).GetItem<bool>(FULLSCREEN).Value; }
                set { instance.GetSectionItem(GRAPHICS).GetItem<bool>(FULLSCREEN).Value = value; }
            }

            public bool VSync
            {
                get { return instance.GetSectionItem(GRAPHICS).GetItem<bool>(VSYNC).Value; }
                set { instance.GetSectionItem(GRAPHICS).GetItem<bool>(VSYNC).Value = value; }
            }

            public bool Antialiasing
            {
                get { return instance.GetSectionItem(GRAPHICS).GetItem<bool>(ANTIALIASING).Value; }
                set { instance.GetSectionItem(GRAPHICS).GetItem<bool>(ANTIALIASING).Value = value; }
            }
        }

        /// <summary>
        /// Gather and Apply do not include this flag, so its value lives only in the parameter, and
        /// a change is persisted only when the config is saved.
        /// </summary>
        public static bool HighScoresWarningShown
        {
            get { return instance.GetSectionItem(GENERAL).GetItem<bool>(HIGHSCORES_WARNING_SHOWN).Value; }
            set { instance.GetSectionItem(GENERAL).GetItem<bool>(HIGHSCORES_WARNING_SHOWN).Value = value; }
        }

        public static bool VibrationEnabled
        {
            get { return instance.GetSectionItem(GENERAL).GetItem<bool>(VIBRATION_ENABLED).Value; }
            set { instance.GetSectionItem(GENERAL).GetItem<bool>(VIBRATION_ENABLED).Value = value; }
        }

        /// <summary>
        /// Sets the flag and saves at once, so the flag reaches the file without waiting for some
        /// later save.
        /// </summary>
        public static void HighScoresWarningIsShown()
        {
            HighScoresWarningShown = true;
            instance.Save();
        }

        public static void SaveConfig()
        {
            instance.Save();
        }

        public static void LoadConfig()
        {
            instance.Load();
        }

        /// <summary>
        /// Fills the shared instance from the audio, language, gamepad and tip owners. Graphics
        /// values and the warning flag are not gathered here because their setters write directly
        /// into the parameters.
        /// </summary>
        protected override void Gather()
        {
            instance.GetSectionItem(GENERAL).GetItem<float>(MUSIC_VOLUME).Value = Audio.MusicVolume;
            instance.GetSectionItem(GENERAL).GetItem<float>(SOUND_VOLUME).Value = Audio.SoundVolume;
            instance.GetSectionItem(GENERAL).GetItem<string>(LANGUAGE).Value = LanguageManager.Language;
            instance.GetSectionItem(GENERAL).GetItem<bool>(VIBRATION_ENABLED).Value = Gamepad.VibrationEnabled;
            instance.GetSectionItem(GENERAL).GetItem<int>(NEXT_TIP).Value = TipItem.NextTip;
        }

        /// <summary>
        /// Restoring TipItem.NextTip lets the next TipItem continue the tip rotation from the
        /// stored index instead of starting again at 0.
        /// </summary>
        protected override void Apply()
        {
            Audio.MusicVolume = instance.GetSectionItem(GENERAL).GetItem<float>(MUSIC_VOLUME).Value;
            Audio.SoundVolume = instance.GetSectionItem(GENERAL).GetItem<float>(SOUND_VOLUME).Value;
            LanguageManager.Language = instance.GetSectionItem(GENERAL).GetItem<string>(LANGUAGE).Value;
            Gamepad.VibrationEnabled = instance.GetSectionItem(GENERAL).GetItem<bool>(VIBRATION_ENABLED).Value;
            TipItem.NextTip = instance.GetSectionItem(GENERAL).GetItem<int>(NEXT_TIP).Value;
        }
    }
}
