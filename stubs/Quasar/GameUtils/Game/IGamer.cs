// Stand-in for the framework's gamer interface: a profile with a gamertag, picture and presence.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.GameUtils.Game
{
    public interface IGamer
    {
        string Gamertag { get; }

        /// <summary>The gamer's picture.</summary>
        Texture2D GetTexture();

        void SetPresence(GamerPresenceMode presenceMode);

        /// <summary>With a number such as the score.</summary>
        void SetPresence(GamerPresenceMode presenceMode, int presenceValue);
    }
}
