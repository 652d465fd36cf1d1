// Stand-in for the engine's global state: the engine-wide services the game reaches statically.
using Microsoft.Xna.Framework;
using Quasar.ContentPipeline;
using Quasar.GameUtils.Sections;

namespace Quasar.Global
{
    /// <summary>
    /// Engine-wide services.
    /// </summary>
    public static class Engine
    {
        #region Fields

        private static XmlContentManager contentManager;
        private static BaseGame game;
        private static XNAGame xnaGame;
        private static Point backBufferSize = new Point(1280, 720);

        #endregion

        #region Properties

        /// <summary>
        /// The content manager of the engine, created on first use for the "Content" folder.
        /// </summary>
        public static XmlContentManager ContentManager
        {
            get
            {
                if (contentManager == null)
                {
                    contentManager = new XmlContentManager();
                }
                return contentManager;
            }
        }

        /// <summary>
        /// The running game (set when it starts).
        /// </summary>
        public static BaseGame Game
        {
            get { return game; }
            internal set { game = value; }
        }

        /// <summary>
        /// The window running the game, or null when the game is stepped without one.
        /// </summary>
        internal static XNAGame XNAGame
        {
            get { return xnaGame; }
            set { xnaGame = value; }
        }

        /// <summary>
        /// Size of the back buffer in pixels (1280x720 until a window sets it).
        /// </summary>
        public static Point BackBufferSize
        {
            get { return backBufferSize; }
            internal set { backBufferSize = value; }
        }

        /// <summary>
        /// Width of the back buffer divided by its height.
        /// </summary>
        public static float AspectRatio
        {
            get { return (float)backBufferSize.X / backBufferSize.Y; }
        }

        #endregion
    }
}
