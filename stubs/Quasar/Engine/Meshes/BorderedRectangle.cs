// Stand-in for the engine's nine-slice rectangle mesh: a textured box with fixed-size borders.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Meshes
{
    /// <summary>Borders keep their size when the box is resized; nothing is drawn.</summary>
    public class BorderedRectangle : Mesh
    {
        #region Constructors
        /// <summary><paramref name="texture"/> is null for a missing texture.</summary>
        public BorderedRectangle(Texture2D texture, Vector2 size, float[] borders)
        {
        }
        #endregion
    }
}
