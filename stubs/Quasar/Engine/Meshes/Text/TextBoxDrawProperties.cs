// Stand-in for the engine's text box layout settings: box size, alignments, scale and offset.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextBoxDrawProperties
    {
        #region Constructors
        public TextBoxDrawProperties(HorizontalAlignment alignment, Vector2 size, float scale, VerticalAlignment verticalAlignment, Vector2 offset)
        {
            Offset = offset;
        }
        #endregion

        #region Properties

        /// <summary>Of the box, from the item's origin.</summary>
        public Vector2 Offset { get; set; }
        #endregion
    }
}
