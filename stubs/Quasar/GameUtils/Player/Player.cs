// Stand-in for the framework's player helpers: names and sign-in state per controller slot.
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.Player
{
    /// <summary>
    /// The local players, looked up by controller slot through the platform.
    /// </summary>
    public static class Player
    {
        #region Methods

        /// <summary>
        /// The signed-in gamer's name, or "Player N" (N from 1) when nobody is signed in on the slot.
        /// </summary>
        public static string GetPlayerName(PlayerIndex who)
        {
            IGamer gamer = GetGamer(who);
            if (gamer != null)
            {
                return gamer.Gamertag;
            }
            return "Player " + ((int)who + 1);
        }

        /// <summary>
        /// Whether a gamer is signed in on the slot.
        /// </summary>
        public static bool IsSignedIn(PlayerIndex who)
        {
            return GetGamer(who) != null;
        }

        /// <summary>
        /// Whether the gamer on the slot is signed in and may share scores.
        /// </summary>
        public static bool IsSignedInToLive(PlayerIndex who)
        {
            ISignedInGamer gamer = GetGamer(who);
            return gamer != null && gamer.AllowOnlineSessions;
        }

        /// <summary>
        /// Sets the presence of every signed-in gamer.
        /// </summary>
        public static void SetPresence(GamerPresenceMode presenceMode)
        {
            if (PlatformInterface.Instance == null)
            {
                return;
            }
            foreach (ISignedInGamer gamer in PlatformInterface.Instance.SignedInGamers)
            {
                gamer.SetPresence(presenceMode);
            }
        }

        private static ISignedInGamer GetGamer(PlayerIndex who)
        {
            if (PlatformInterface.Instance == null)
            {
                return null;
            }
            return PlatformInterface.Instance.GetGamer(who);
        }

        #endregion
    }
}
