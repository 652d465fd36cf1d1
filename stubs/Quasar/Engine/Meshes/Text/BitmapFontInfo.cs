// Stand-in for the engine's bitmap font metrics.
namespace Quasar.Meshes.Text
{
    public class BitmapFontInfo
    {
        #region Properties
        /// <summary>Distance between two lines, in pixels; 0 for a blank font.</summary>
        public int LineHeight { get; set; }
        #endregion
    }
}
