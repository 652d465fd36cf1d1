// Stand-in for the engine's text box layout settings: box size, alignments, scale and offset.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    /// <summary>
    /// How a text box lays out its text: alignments, box size, scale and offset.
    /// </summary>
    public class TextBoxDrawProperties
    {
        #region Constructors
        /// <summary>
        /// Creates the settings.
        /// </summary>
        public TextBoxDrawProperties(HorizontalAlignment alignment, Vector2 size, float scale, VerticalAlignment verticalAlignment, Vector2 offset)
        {
            Alignment = alignment;
            Size = size;
            Scale = scale;
            VerticalAlignment = verticalAlignment;
            Offset = offset;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Horizontal alignment of each line.
        /// </summary>
        public HorizontalAlignment Alignment { get; set; }

        /// <summary>
        /// Size of the box the text wraps in.
        /// </summary>
        public Vector2 Size { get; set; }

        /// <summary>
        /// Text scale.
        /// </summary>
        public float Scale { get; set; }

        /// <summary>
        /// Vertical alignment in the box.
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Offset of the box from the item's origin.
        /// </summary>
        public Vector2 Offset { get; set; }
        #endregion
    }
}
