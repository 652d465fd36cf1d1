using System;
using System.IO;
using InfinityDanger;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InfinityDanger.Tests
{
    /// <summary>
    /// Runs the program's own game without a window, as Program joins it, with its saved files in
    /// a temporary folder and keys fed to the input layer.
    /// </summary>
    public sealed class GameDriver
    {
        public const int Frame = 16;

        static readonly object sync = new object();
        static GameDriver instance;

        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "InfinityDangerTests-" + Guid.NewGuid().ToString("N"));

        internal InfinityDangerGame Game { get; private set; }

        /// <summary>Title of the dialog shown on the first main menu of this process ("" for none).</summary>
        internal string FirstMenuDialogTitle { get; private set; }

        public static GameDriver Instance
        {
            get
            {
                lock (sync)
                {
                    if (instance == null)
                    {
                        Directory.CreateDirectory(DataHome);
                        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
                        instance = new GameDriver();
                        instance.Game = Program.CreateGame(null);
                        instance.Boot();
                    }
                    return instance;
                }
            }
        }

        public string SaveFolder => Path.Combine(DataHome, InfinityDangerGame.ContainerName);

        /// <summary>Starts a new game object, as a new start of the program does, and runs it to the main menu.</summary>
        internal void Restart()
        {
            if (!Game.IsFinished)
            {
                Game.Dispose();
            }
            Game = new InfinityDangerGame();
            Boot();
        }

        void Boot()
        {
            Release();
            Game.Start();
            Step();
            Assert.Equal(1, Game.State);
            StepUntil(() => Game.CurrentSection is Sections.MainMenuSection, 200);
            FirstMenuDialogTitle ??= Layout.ActiveDialog?.Title ?? string.Empty;
            Assert.NotEqual(1, Game.State);
        }

        internal GameSection Section => Game.CurrentSection;

        internal Layout Layout => (Section as GUISection)?.Layout;

        internal void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Game.Step(Frame);
            }
        }

        internal void StepUntil(Func<bool> condition, int maxFrames = 2000)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Game.Step(Frame);
            }
            Assert.True(condition(), "condition not reached");
        }

        /// <summary>Holds the keys down for one frame, then releases them for one frame.</summary>
        internal void Press(params Keys[] keys)
        {
            InputManager.KeyboardOverride = new KeyboardState(keys);
            Step();
            Release();
            Step();
        }

        internal void Hold(params Keys[] keys)
        {
            InputManager.KeyboardOverride = new KeyboardState(keys);
        }

        internal void Release()
        {
            InputManager.KeyboardOverride = new KeyboardState();
        }

        /// <summary>A new main menu, from wherever the last test left the game.</summary>
        internal void ToMainMenu()
        {
            if (Game.IsFinished)
            {
                Restart();
                return;
            }
            Release();
            // A test may leave a paused stage, which keeps input on the pausing pad.
            Controls.ClearForcedPlayerIndex();
            var last = Section;
            Game.GoToMainMenu();
            StepUntil(() => Section is Sections.MainMenuSection && Section != last);
            while (Layout.IsDialogShown)
            {
                Press(Keys.Escape);
            }
        }

        /// <summary>Moves the focus of the current layout to the control with the given id.</summary>
        internal void FocusOn(string id)
        {
            for (int i = 0; i < 10 && Layout.FocusedControl?.Id != id; i++)
            {
                Press(Keys.Down);
            }
            for (int i = 0; i < 10 && Layout.FocusedControl?.Id != id; i++)
            {
                Press(Keys.Up);
            }
            Assert.Equal(id, Layout.FocusedControl?.Id);
        }
    }
}
