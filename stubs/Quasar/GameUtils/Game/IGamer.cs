// Stand-in for the framework's gamer interface: a profile with a gamertag, picture and presence.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.GameUtils.Game
{
    /// <summary>
    /// A gamer profile known to the platform.
    /// </summary>
    public interface IGamer
    {
        /// <summary>
        /// The gamer's name.
        /// </summary>
        string Gamertag { get; }

        /// <summary>
        /// The gamer's picture.
        /// </summary>
        Texture2D GetTexture();

        /// <summary>
        /// Sets what the gamer is shown to be doing.
        /// </summary>
        void SetPresence(GamerPresenceMode presenceMode);

        /// <summary>
        /// Sets what the gamer is shown to be doing, with a number such as the score.
        /// </summary>
        void SetPresence(GamerPresenceMode presenceMode, int presenceValue);
    }
}
