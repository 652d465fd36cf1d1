using Microsoft.Xna.Framework;
using Quasar;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Elements.Cameras;
using Quasar.Input;
using InfinityDanger.Logic.Mode.Arcade.Solo;
using Quasar.Logic.Leaderboards;
using Quasar.Drawing;
using Quasar.Meshes;
using Quasar.GameUtils;
using Quasar.GameUtils.Meshes;
using Quasar.Viewport;
using Quasar.Meshes.Text;
using Quasar.Sprites;
using Quasar.Logic.Collision;
using Quasar.Global;
using Quasar.Logic.Collision.Filters;
using InfinityDanger.Logic;
using Quasar.Logic.Game;
using Quasar.Sprites.Animations;
using InfinityDanger.Logic.Boss;
using FarseerPhysics.Factories;
using Quasar.Sprites.Loading;
using InfinityDanger.Logic.Boss.Behaviours;
using Quasar.Logic.Collision.Aabb;
using InfinityDanger.Logic.Boss.Pieces.Arms.Bosses.Boss4.Cables.Special;
using FarseerPhysics;
using Quasar.Logic.States;
using Quasar.Logic.States.Transitions;
using FarseerPhysics.Collision;
using Quasar.Tweening;
using Quasar.Tweening.Equations;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using InfinityDanger.Template.Controls;
using InfinityDanger.Logic.Boss.Generators;
using Quasar.GUI.Controls;
using Quasar.Game.Screens;
using Quasar.GameUtils.Gui.Dialogs;
using Quasar.GameUtils.Particles;
using InfinityDanger.Scores;
using Quasar.Game;
using Quasar.GameUtils.Gui.Settings;
using Quasar.Achievements;
using Quasar.GameUtils.Template;
using InfinityDanger.Pages.MainMenu;
using Quasar.Logic.Lighting;
using Quasar.Game.Utils;
using InfinityDanger.Logic.Boss.Pieces.Arms.Bosses.Boss4.Cables;
using Quasar.Logic.Collision.QuadTree;
using InfinityDanger.Logic.Boss.Pieces.Arms.Bosses.Boss3;
using Quasar.Tweening.Tweeners;
using Quasar.GUI;
using InfinityDanger.Items.Game.HUD;
using Quasar.Elements;
using Quasar.Input.Keyboard;
using Quasar.Util;
using InfinityDanger.Items.Helpers;

using Quasar.GameUtils.Config;
using Quasar.Language;

namespace InfinityDanger.Config
{
    /// <summary>
    /// Persists player settings to "config.xml" under a "Config" root with one "General" section.
    /// Gather copies live engine values into the parameters and Apply pushes stored values back, so
    /// the two must list the same keys.
    /// </summary>
    class GameConfig : ConfigFile
    {
        const string GENERAL = "General";
        const string VERSUS = "Versus";
        const string LANGUAGE = "Language";
        const string SOUND_VOLUME = "Sound";
        const string MUSIC_VOLUME = "Music";
        const string HIGHSCORES_WARNING_SHOWN = "HighScoresWarningShown";
        const string VIBRATION_ENABLED = "Vibration";
        const string NEXT_TIP = "NextTip";

        static GameConfig instance;
        public static GameConfig Instance { get { return instance; } }

        /// <summary>
        /// The static constructor creates the single instance, so the static accessors below can be
        /// used before any other setup touches this class.
        /// </summary>
        static GameConfig()
        {
            instance = new GameConfig();
        }

        public GameConfig()
            : base("config.xml", "Config")
        {
            ConfigSection generalSection = new ConfigSection(GENERAL);

            generalSection.AddItem(ConfigParameter.CreateFloatParameter(SOUND_VOLUME, 0.8f));
            generalSection.AddItem(ConfigParameter.CreateFloatParameter(MUSIC_VOLUME, 0.6f));
            // The default language is whatever LanguageManager reports at the moment this instance
            // is built.
            generalSection.AddItem(ConfigParameter.CreateStringParameter(LANGUAGE, LanguageManager.Language));
            generalSection.AddItem(ConfigParameter.CreateBoolParameter(HIGHSCORES_WARNING_SHOWN, false));
            generalSection.AddItem(ConfigParameter.CreateBoolParameter(VIBRATION_ENABLED, true));
            // Index of the next gameplay tip to show; 0 starts with the first tip.
            generalSection.AddItem(ConfigParameter.CreateIntParameter(NEXT_TIP, 0));

            AddItem(generalSection);
        }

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
        /// Sets the flag and writes the file at once, so the warning stays dismissed even if no
        /// later save happens.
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
        /// HighScoresWarningShown is not copied here; it changes only through its property.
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
        /// Mirror of Gather: each stored value overwrites the matching runtime setting.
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
