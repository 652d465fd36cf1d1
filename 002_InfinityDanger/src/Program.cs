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
            // Local profiles only: trial as the platform reports it, and no purchase address.
            NeutralPlatformInterface.Init(XNAGame, Guide.IsTrialMode, "", true);
            // The local profile signs in from config.xml when the game loads its config.
            GameConfig.Instance.AddItem(new NeutralConfigSection());
            XNAGame.Run(new InfinityDangerGame());
        }
        #endregion Static Methods
    }
}
