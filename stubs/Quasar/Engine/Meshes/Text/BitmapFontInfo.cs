// Stand-in for the engine's bitmap font metrics.
namespace Quasar.Meshes.Text
{
    /// <summary>
    /// Metrics of a bitmap font.
    /// </summary>
    public class BitmapFontInfo
    {
        #region Properties
        /// <summary>
        /// Distance between two lines, in pixels.
        /// </summary>
        public int LineHeight { get; set; }
        #endregion
    }
}
