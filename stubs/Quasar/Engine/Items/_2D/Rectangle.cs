// Stand-in for the engine's textured 2D panel item.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Meshes;

namespace Quasar.Items._2D
{
    /// <summary>
    /// A render item holding one textured rectangle of a given size. Nothing is drawn.
    /// </summary>
    public class Rectangle : RenderItem
    {
        #region Constructors
        /// <summary>
        /// Creates the panel with its texture (null for a missing one) and size.
        /// </summary>
        public Rectangle(Texture2D texture, Vector2 size)
            : base(new Sized2DRectangleMesh(size, texture))
        {
        }
        #endregion
    }
}
