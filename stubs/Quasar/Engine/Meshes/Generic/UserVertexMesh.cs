// Stand-in for the engine's mesh built from vertices the game writes itself.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Meshes;

namespace Quasar.Meshes.Generic
{
    /// <summary>
    /// A mesh whose vertices the subclass writes into <see cref="verticesBuffer"/>; the first
    /// <see cref="PrimitiveCount"/> primitives of <see cref="PrimitiveType"/> are the shape.
    /// Nothing is drawn.
    /// </summary>
    public class UserVertexMesh<T> : Mesh where T : struct, IVertexType
    {
        #region Fields
        /// <summary>
        /// The vertices, allocated by <see cref="initMesh"/>.
        /// </summary>
        protected T[] verticesBuffer = new T[0];
        private PrimitiveType primitiveType = PrimitiveType.TriangleList;
        private int primitiveCount;
        #endregion

        #region Properties
        /// <summary>
        /// Kind of primitive the vertices form.
        /// </summary>
        public PrimitiveType PrimitiveType
        {
            get { return primitiveType; }
            set { primitiveType = value; }
        }

        /// <summary>
        /// Number of primitives to draw.
        /// </summary>
        public int PrimitiveCount
        {
            get { return primitiveCount; }
            set { primitiveCount = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Allocates a zeroed vertex buffer of the given size.
        /// </summary>
        protected void initMesh(int vertexCount)
        {
            verticesBuffer = new T[vertexCount];
        }
        #endregion
    }
}
