// Stand-in for the engine's textured 2D panel item.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Meshes;

namespace Quasar.Items._2D
{
    public class Rectangle : RenderItem
    {
        #region Constructors
        /// <summary><paramref name="texture"/> is null for a missing texture.</summary>
        public Rectangle(Texture2D texture, Vector2 size)
            : base(new Sized2DRectangleMesh(size, texture))
        {
        }
        #endregion
    }
}
