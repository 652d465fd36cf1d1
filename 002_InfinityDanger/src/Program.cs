using Microsoft.Xna.Framework.GamerServices;
using Quasar.Global;
using Quasar.GameUtils.Neutral.Config;
using Quasar.GameUtils.Neutral.Game;
using InfinityDanger.Config;

namespace InfinityDanger
{
    static class Program
    {
        #region Static Methods
        static void Main(string[] args)
        {
            // Starts the game at a 1280x720 back buffer.
            XNAGame XNAGame = new XNAGame(1280, 720, true, true, true);
            XNAGame.Run(CreateGame(XNAGame));
        }

        /// <summary>
        /// Joins the local platform layer: trial as the platform reports it, no purchase address,
        /// and the local profile signed in from config.xml when the game loads its config.
        /// </summary>
        internal static InfinityDangerGame CreateGame(XNAGame XNAGame)
        {
            NeutralPlatformInterface.Init(XNAGame, Guide.IsTrialMode, "", true);
            GameConfig.Instance.AddItem(new NeutralConfigSection());
            return new InfinityDangerGame();
        }
        #endregion Static Methods
    }
}
