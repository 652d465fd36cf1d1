// Stand-in for the engine's instanced mesh: one mesh drawn at many placements.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes
{
    /// <summary>
    /// A named mesh drawn once per instance matrix, up to a capacity. It keeps the instances;
    /// nothing is drawn.
    /// </summary>
    public class InstancedMesh : Mesh
    {
        #region Fields
        private readonly string meshName;
        private readonly int capacity;
        private readonly List<Matrix> instances;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the instanced mesh for a mesh asset and a maximum instance count.
        /// </summary>
        public InstancedMesh(string meshName, int capacity)
        {
            this.meshName = meshName;
            this.capacity = capacity;
            instances = new List<Matrix>(capacity);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds an instance placement; instances beyond the capacity are dropped.
        /// </summary>
        public void AddInstance(ref Matrix world, bool visible)
        {
            if (visible && instances.Count < capacity)
                instances.Add(world);
        }

        /// <summary>
        /// Removes every instance.
        /// </summary>
        public void ClearInstances()
        {
            instances.Clear();
        }

        /// <summary>
        /// Sends the instances to the graphics card; there is none, so nothing is sent.
        /// </summary>
        public void UpdateData()
        {
        }
        #endregion
    }
}
