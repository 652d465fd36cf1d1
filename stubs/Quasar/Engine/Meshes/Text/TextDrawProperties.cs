// Stand-in for the engine's text layout settings: scale, offset and alignment.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextDrawProperties
    {
        #region Constructors
        public TextDrawProperties(float scale, Vector2 offset, HorizontalAlignment alignment)
        {
            Scale = scale;
            Offset = offset;
            Alignment = alignment;
        }

        /// <summary>No offset.</summary>
        public TextDrawProperties(float scale, HorizontalAlignment alignment)
            : this(scale, Vector2.Zero, alignment)
        {
        }

        /// <summary>Scale of 1.</summary>
        public TextDrawProperties(Vector2 offset, HorizontalAlignment alignment)
            : this(1f, offset, alignment)
        {
        }
        #endregion

        #region Properties
        public float Scale { get; set; }

        /// <summary>From the item's origin.</summary>
        public Vector2 Offset { get; set; }

        /// <summary>About the offset.</summary>
        public HorizontalAlignment Alignment { get; set; }
        #endregion
    }
}
