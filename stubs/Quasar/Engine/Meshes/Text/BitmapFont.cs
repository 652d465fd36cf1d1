// Stand-in for the engine's bitmap font: a named font with its metrics, no glyphs.
namespace Quasar.Meshes.Text
{
    /// <summary>No font files ship, so it has metrics only.</summary>
    public class BitmapFont
    {
        #region Fields
        private readonly BitmapFontInfo fontInfo = new BitmapFontInfo();
        #endregion

        #region Properties
        public BitmapFontInfo FontInfo
        {
            get { return fontInfo; }
        }
        #endregion
    }
}
