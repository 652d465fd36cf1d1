// Stand-in for the engine's window: MonoGame's Game stepping a BaseGame each frame, drawing nothing.
using System;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Sections;
using Quasar.Input;

namespace Quasar.Global
{
    /// <summary>
    /// <see cref="Run(BaseGame)"/> starts the game once the window is up; each update steps it by the frame's
    /// real time (whole milliseconds, the remainder carried to the next frame) and reads the real keyboard
    /// and pads; each draw only clears the screen. Closing the window disposes the game if it has not
    /// finished.
    /// </summary>
    public class XNAGame : Microsoft.Xna.Framework.Game
    {
        #region Fields

        private readonly GraphicsDeviceManager graphics;
        private BaseGame game;
        private double realMilliseconds;
        private long clockedMilliseconds;

        #endregion

        #region Constructors

        /// <summary>A fixed time step runs 60 updates a second.</summary>
        public XNAGame(int width, int height, bool verticalSync, bool fixedTimeStep, bool mouseVisible)
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = width;
            graphics.PreferredBackBufferHeight = height;
            graphics.SynchronizeWithVerticalRetrace = verticalSync;
            IsFixedTimeStep = fixedTimeStep;
            IsMouseVisible = mouseVisible;
            Engine.BackBufferSize = new Point(width, height);
            Engine.XNAGame = this;
            Exiting += OnWindowExiting;
        }

        #endregion

        #region Methods

        /// <summary>Returns when the game finishes or the window closes.</summary>
        public void Run(BaseGame game)
        {
            this.game = game;
            Engine.Game = game;
            Run();
        }

        protected override void Initialize()
        {
            base.Initialize();
            Engine.BackBufferSize = new Point(GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight);
            InputManager.DevicesEnabled = true;
            game.Start();
        }

        protected override void Update(GameTime gameTime)
        {
            realMilliseconds += gameTime.ElapsedGameTime.TotalMilliseconds;
            int step = (int)(Math.Floor(realMilliseconds) - clockedMilliseconds);
            clockedMilliseconds += step;
            game.Step(step);
            if (game.IsFinished)
            {
                Exit();
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }

        private void OnWindowExiting(object sender, EventArgs args)
        {
            if (game != null && !game.IsFinished)
            {
                game.Dispose();
            }
        }

        #endregion
    }
}
