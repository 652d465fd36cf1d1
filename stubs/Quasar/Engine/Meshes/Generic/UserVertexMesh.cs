// Stand-in for the engine's mesh built from vertices the game writes itself.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Meshes;

namespace Quasar.Meshes.Generic
{
    /// <summary>
    /// The subclass writes <see cref="verticesBuffer"/>; the first <see cref="PrimitiveCount"/>
    /// primitives of <see cref="PrimitiveType"/> are the shape. Nothing is drawn.
    /// </summary>
    public class UserVertexMesh<T> : Mesh where T : struct, IVertexType
    {
        #region Fields
        /// <summary>Empty until <see cref="initMesh"/> allocates it.</summary>
        protected T[] verticesBuffer = new T[0];
        private PrimitiveType primitiveType = PrimitiveType.TriangleList;
        private int primitiveCount;
        #endregion

        #region Properties
        public PrimitiveType PrimitiveType
        {
            get { return primitiveType; }
            set { primitiveType = value; }
        }

        public int PrimitiveCount
        {
            get { return primitiveCount; }
            set { primitiveCount = value; }
        }
        #endregion

        #region Methods
        /// <summary>Replaces <see cref="verticesBuffer"/> with a zeroed buffer of that size.</summary>
        protected void initMesh(int vertexCount)
        {
            verticesBuffer = new T[vertexCount];
        }
        #endregion
    }
}
