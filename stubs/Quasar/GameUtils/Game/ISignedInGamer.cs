// Stand-in for the framework's signed-in gamer interface: a profile bound to a controller slot.
using System.Collections.Generic;

namespace Quasar.GameUtils.Game
{
    public interface ISignedInGamer : IGamer
    {
        /// <summary>Whether the gamer may share scores and play online.</summary>
        bool AllowOnlineSessions { get; }

        IEnumerable<IFriendGamer> GetFriends();
    }
}
