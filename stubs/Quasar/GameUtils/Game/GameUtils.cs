// Stand-in for the framework's game helpers: shortcuts to platform services.
using Microsoft.Xna.Framework;
using Quasar.GUI;

namespace Quasar.GameUtils.Game
{
    public static class GameUtils
    {
        #region Methods

        /// <summary>Does nothing when no platform is set up.</summary>
        public static void TryBuy(PlayerIndex who, Layout layout)
        {
            if (PlatformInterface.Instance != null)
            {
                PlatformInterface.Instance.TryBuy(who, layout);
            }
        }

        #endregion
    }
}
