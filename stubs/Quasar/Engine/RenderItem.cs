// Stand-in for the engine's render item: an element that holds meshes.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.Meshes;

namespace Quasar
{
    /// <summary>
    /// Element holding meshes and a tint. It keeps them; nothing is drawn.
    /// </summary>
    public class RenderItem : Element
    {
        #region Fields
        private readonly List<Mesh> meshes = new List<Mesh>();
        private Vector3 diffuse = Vector3.One;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an item with no mesh.
        /// </summary>
        public RenderItem()
        {
        }

        /// <summary>
        /// Creates an item holding one mesh.
        /// </summary>
        public RenderItem(Mesh mesh)
        {
            addMesh(mesh);
        }
        #endregion

        #region Properties
        /// <summary>
        /// First mesh of the item, or null.
        /// </summary>
        public Mesh Mesh
        {
            get { return meshes.Count > 0 ? meshes[0] : null; }
        }

        /// <summary>
        /// Colour tint applied to the item.
        /// </summary>
        public Vector3 Diffuse
        {
            get { return diffuse; }
            set { diffuse = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a mesh to the item.
        /// </summary>
        public void addMesh(Mesh mesh)
        {
            if (mesh != null)
                meshes.Add(mesh);
        }
        #endregion
    }
}
