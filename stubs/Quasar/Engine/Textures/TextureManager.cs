// Stand-in for the engine's texture manager: textures by asset name.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Render;

namespace Quasar.Textures
{
    /// <summary>No texture files ship and no graphics device is made: a missing texture is null.</summary>
    public static class TextureManager
    {
        #region Fields
        private static readonly NamedCollection<Texture2D> textures = new NamedCollection<Texture2D>(name => null);
        #endregion

        #region Properties
        public static NamedCollection<Texture2D> Textures
        {
            get { return textures; }
        }
        #endregion
    }
}
