/*
 * Adds a player slot to a named gamer, forming the signed-in player record that the neutral
 * platform stores per slot; it always allows online sessions and has no friends.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.Neutral.Game
{
    class NeutralSignedInGamer : NeutralGamer, ISignedInGamer
    {
        private PlayerIndex playerIndex;

        public NeutralSignedInGamer(PlayerIndex playerIndex, string gamertag)
            : base(gamertag)
        {
            this.playerIndex = playerIndex;
        }
        
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        public bool AllowOnlineSessions
        {
            get { return true; }
        }

        public IEnumerable<IFriendGamer> GetFriends()
        {
            yield break;
        }
    }
}
