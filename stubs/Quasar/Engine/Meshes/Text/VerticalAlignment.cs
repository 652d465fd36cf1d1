// Stand-in for the engine's vertical text alignment.
namespace Quasar.Meshes.Text
{
    /// <summary>
    /// Vertical alignment of text.
    /// </summary>
    public enum VerticalAlignment
    {
        /// <summary>Aligned on the top.</summary>
        TOP,
        /// <summary>Centred.</summary>
        CENTER
    }
}
