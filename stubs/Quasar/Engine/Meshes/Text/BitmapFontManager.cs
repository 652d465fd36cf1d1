// Stand-in for the engine's font manager: bitmap fonts by asset name.
using Quasar.Render;

namespace Quasar.Meshes.Text
{
    /// <summary>No font files ship, so a missing font is a blank font.</summary>
    public static class BitmapFontManager
    {
        #region Fields
        private static readonly NamedCollection<BitmapFont> fonts = new NamedCollection<BitmapFont>(name => new BitmapFont());
        #endregion

        #region Properties
        public static NamedCollection<BitmapFont> Fonts
        {
            get { return fonts; }
        }
        #endregion
    }
}
