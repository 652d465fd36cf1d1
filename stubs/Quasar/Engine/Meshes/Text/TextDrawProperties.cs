// Stand-in for the engine's text layout settings: scale, offset and alignment.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    /// <summary>
    /// How a text mesh lays out its text: scale, offset and horizontal alignment.
    /// </summary>
    public class TextDrawProperties
    {
        #region Constructors
        /// <summary>
        /// Creates the settings from a scale, an offset and an alignment.
        /// </summary>
        public TextDrawProperties(float scale, Vector2 offset, HorizontalAlignment alignment)
        {
            Scale = scale;
            Offset = offset;
            Alignment = alignment;
        }

        /// <summary>
        /// Creates the settings with no offset.
        /// </summary>
        public TextDrawProperties(float scale, HorizontalAlignment alignment)
            : this(scale, Vector2.Zero, alignment)
        {
        }

        /// <summary>
        /// Creates the settings with a scale of 1.
        /// </summary>
        public TextDrawProperties(Vector2 offset, HorizontalAlignment alignment)
            : this(1f, offset, alignment)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Text scale.
        /// </summary>
        public float Scale { get; set; }

        /// <summary>
        /// Offset of the text from the item's origin.
        /// </summary>
        public Vector2 Offset { get; set; }

        /// <summary>
        /// Horizontal alignment about the offset.
        /// </summary>
        public HorizontalAlignment Alignment { get; set; }
        #endregion
    }
}
