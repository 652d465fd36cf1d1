// Stand-in for the engine's textured rectangle mesh of a given size.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Meshes
{
    /// <summary>Keeps its values; nothing is drawn.</summary>
    public class Sized2DRectangleMesh : Mesh
    {
        #region Fields
        private float rotation;
        #endregion

        #region Constructors
        /// <summary><paramref name="texture"/> is null for a missing texture.</summary>
        public Sized2DRectangleMesh(Vector2 size, Texture2D texture)
        {
        }
        #endregion

        #region Properties
        /// <summary>In the rectangle's plane, in radians.</summary>
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
        #endregion
    }
}
