// Stand-in for the engine's render item: an element that holds meshes.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.Meshes;

namespace Quasar
{
    /// <summary>Keeps its meshes and tint; nothing is drawn.</summary>
    public class RenderItem : Element
    {
        #region Fields
        private readonly List<Mesh> meshes = new List<Mesh>();
        private Vector3 diffuse = Vector3.One;
        #endregion

        #region Constructors
        public RenderItem()
        {
        }

        public RenderItem(Mesh mesh)
        {
            addMesh(mesh);
        }
        #endregion

        #region Properties
        /// <summary>First mesh, or null when there is none.</summary>
        public Mesh Mesh
        {
            get { return meshes.Count > 0 ? meshes[0] : null; }
        }

        public Vector3 Diffuse
        {
            get { return diffuse; }
            set { diffuse = value; }
        }
        #endregion

        #region Methods
        /// <summary>A null mesh is ignored.</summary>
        public void addMesh(Mesh mesh)
        {
            if (mesh != null)
                meshes.Add(mesh);
        }
        #endregion
    }
}
