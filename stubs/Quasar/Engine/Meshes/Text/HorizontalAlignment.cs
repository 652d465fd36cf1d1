// Stand-in for the engine's horizontal text alignment (the game writes both Left/Center/Right and LEFT/CENTER).
namespace Quasar.Meshes.Text
{
    /// <summary>
    /// Horizontal alignment of text.
    /// </summary>
    public enum HorizontalAlignment
    {
        /// <summary>Aligned on the left.</summary>
        Left,
        /// <summary>Centred.</summary>
        Center,
        /// <summary>Aligned on the right.</summary>
        Right,
        /// <summary>Same as Left.</summary>
        LEFT = Left,
        /// <summary>Same as Center.</summary>
        CENTER = Center
    }
}
