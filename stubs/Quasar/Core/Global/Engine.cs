// Stand-in for the engine's global state: the engine-wide services the game reaches statically.
using Microsoft.Xna.Framework;
using Quasar.ContentPipeline;
using Quasar.GameUtils.Sections;

namespace Quasar.Global
{
    public static class Engine
    {
        #region Fields

        private static XmlContentManager contentManager;
        private static BaseGame game;
        private static XNAGame xnaGame;
        private static Point backBufferSize = new Point(1280, 720);

        #endregion

        #region Properties

        /// <summary>Created on first use.</summary>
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

        /// <summary>Set when the game starts.</summary>
        public static BaseGame Game
        {
            get { return game; }
            internal set { game = value; }
        }

        /// <summary>Null when the game is stepped without a window.</summary>
        internal static XNAGame XNAGame
        {
            get { return xnaGame; }
            set { xnaGame = value; }
        }

        /// <summary>Pixels; 1280x720 until a window sets it.</summary>
        public static Point BackBufferSize
        {
            get { return backBufferSize; }
            internal set { backBufferSize = value; }
        }

        public static float AspectRatio
        {
            get { return (float)backBufferSize.X / backBufferSize.Y; }
        }

        #endregion
    }
}
