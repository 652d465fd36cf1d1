// Stand-in for the framework's gamer presence modes: the rich presence a gamer shows to friends.
namespace Quasar.GameUtils.Game
{
    /// <summary>Values the game casts from numbers need no name.</summary>
    public enum GamerPresenceMode
    {
        AtMenu = 1,
        BrowsingMainMenu = 2,
        /// <summary>Looking at a summary or settings screen.</summary>
        Sumarizing = 3,
        /// <summary>Playing, with the score as the presence value.</summary>
        BoostWithFriends = 4,
        WatchingCredits = 5
    }
}
