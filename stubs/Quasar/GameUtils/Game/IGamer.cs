// Stand-in for the framework's gamer interface: a profile with a gamertag, picture and presence.

namespace Quasar.GameUtils.Game
{
    public interface IGamer
    {
        string Gamertag { get; }

        void SetPresence(GamerPresenceMode presenceMode);
    }
}
