// Stand-in for the framework's player helpers: names and sign-in state per controller slot.
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.Player
{
    public static class Player
    {
        #region Methods

        /// <summary>The signed-in gamer's name, or "Player N" (N from 1) when nobody is signed in on the slot.</summary>
        public static string GetPlayerName(PlayerIndex who)
        {
            IGamer gamer = GetGamer(who);
            if (gamer != null)
            {
                return gamer.Gamertag;
            }
            return "Player " + ((int)who + 1);
        }

        public static bool IsSignedIn(PlayerIndex who)
        {
            return GetGamer(who) != null;
        }

        /// <summary>Signed in and allowed to share scores (online sessions).</summary>
        public static bool IsSignedInToLive(PlayerIndex who)
        {
            ISignedInGamer gamer = GetGamer(who);
            return gamer != null && gamer.AllowOnlineSessions;
        }

        /// <summary>Sets it for every signed-in gamer.</summary>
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
