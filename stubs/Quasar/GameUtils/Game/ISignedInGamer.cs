// Stand-in for the framework's signed-in gamer interface: a profile bound to a controller slot.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Game
{
    /// <summary>
    /// A gamer signed in on one controller slot.
    /// </summary>
    public interface ISignedInGamer : IGamer
    {
        /// <summary>
        /// The controller slot the gamer is signed in on.
        /// </summary>
        PlayerIndex PlayerIndex { get; }

        /// <summary>
        /// Whether the gamer may share scores and play online.
        /// </summary>
        bool AllowOnlineSessions { get; }

        /// <summary>
        /// The gamer's friends.
        /// </summary>
        IEnumerable<IFriendGamer> GetFriends();
    }
}
