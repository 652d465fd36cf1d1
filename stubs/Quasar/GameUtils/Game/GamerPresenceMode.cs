// Stand-in for the framework's gamer presence modes: the rich presence a gamer shows to friends.
namespace Quasar.GameUtils.Game
{
    /// <summary>
    /// What a gamer is doing, as shown to friends. Values the game casts from numbers need no name.
    /// </summary>
    public enum GamerPresenceMode
    {
        /// <summary>No presence set.</summary>
        None = 0,
        /// <summary>In a menu.</summary>
        AtMenu = 1,
        /// <summary>Browsing the main menu.</summary>
        BrowsingMainMenu = 2,
        /// <summary>Looking at a summary or settings screen.</summary>
        Sumarizing = 3,
        /// <summary>Playing, with the score as the presence value.</summary>
        BoostWithFriends = 4,
        /// <summary>Watching the credits.</summary>
        WatchingCredits = 5
    }
}
