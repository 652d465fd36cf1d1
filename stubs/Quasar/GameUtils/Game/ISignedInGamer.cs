// Stand-in for the framework's signed-in gamer interface: a profile bound to a controller slot.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Game
{
    public interface ISignedInGamer : IGamer
    {
        PlayerIndex PlayerIndex { get; }

        /// <summary>Whether the gamer may share scores and play online.</summary>
        bool AllowOnlineSessions { get; }

        IEnumerable<IFriendGamer> GetFriends();
    }
}
