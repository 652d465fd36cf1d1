/*
 * Represents a player known only by a fixed gamertag, with the same guest avatar texture for every
 * instance and presence updates that change nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.GameUtils.Game;
using Quasar.Textures;

namespace Quasar.GameUtils.Neutral.Game
{
    class NeutralGamer : IGamer
    {
        private string gamertag;

        public NeutralGamer(string gamertag)
        {
            this.gamertag = gamertag;
        }

        public string Gamertag
        {
            get { return gamertag; }
        }

        /// <summary>
        /// Each call looks up the same key in TextureManager.Textures; the gamertag plays no part.
        /// </summary>
        public Texture2D GetTexture()
        {
            return TextureManager.Textures["HUD/Guest_Avatar"];
        }

        public void SetPresence(GamerPresenceMode presenceMode)
        {
           // Do Nothing
        }

        public void SetPresence(GamerPresenceMode presenceMode, int presenceValue)
        {
            // Do Nothing
        }
    }
}
