// Stand-in for the engine's text box layout settings: box size, alignments, scale and offset.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextBoxDrawProperties
    {
        #region Constructors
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
        /// <summary>Applies to each line.</summary>
        public HorizontalAlignment Alignment { get; set; }

        /// <summary>Box the text wraps in.</summary>
        public Vector2 Size { get; set; }

        public float Scale { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>Of the box, from the item's origin.</summary>
        public Vector2 Offset { get; set; }
        #endregion
    }
}
