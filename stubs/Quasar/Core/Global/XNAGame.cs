// Stand-in for the engine's window: MonoGame's Game stepping a BaseGame each frame, drawing nothing.
using System;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Sections;
using Quasar.Input;

namespace Quasar.Global
{
    /// <summary>
    /// The game window. <see cref="Run(BaseGame)"/> starts the game once the window is up; each
    /// update steps it by the frame's real time (whole milliseconds, the remainder carried to the
    /// next frame) and reads the real keyboard and pads; each draw only clears the screen.
    /// Closing the window disposes the game if it has not finished.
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

        /// <summary>
        /// Creates a window with a back buffer of the given size, with or without vertical sync,
        /// a fixed time step (60 updates a second) and a visible mouse cursor.
        /// </summary>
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

        /// <summary>
        /// Runs the window with the given game until the game finishes or the window closes.
        /// </summary>
        public void Run(BaseGame game)
        {
            this.game = game;
            Engine.Game = game;
            Run();
        }

        /// <summary>
        /// Starts the game once the graphics device exists.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            Engine.BackBufferSize = new Point(GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight);
            InputManager.DevicesEnabled = true;
            game.Start();
        }

        /// <summary>
        /// Steps the game by this frame's time.
        /// </summary>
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

        /// <summary>
        /// Clears the screen; nothing else is drawn.
        /// </summary>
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
