// Stand-in for the engine's instanced mesh: one mesh drawn at many placements.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes
{
    /// <summary>Keeps the instances, up to the capacity; nothing is drawn.</summary>
    public class InstancedMesh : Mesh
    {
        #region Fields
        private readonly int capacity;
        private readonly List<Matrix> instances;
        #endregion

        #region Constructors
        public InstancedMesh(string meshName, int capacity)
        {
            this.capacity = capacity;
            instances = new List<Matrix>(capacity);
        }
        #endregion

        #region Methods
        /// <summary>Invisible instances and those beyond the capacity are dropped.</summary>
        public void AddInstance(ref Matrix world, bool visible)
        {
            if (visible && instances.Count < capacity)
                instances.Add(world);
        }

        public void ClearInstances()
        {
            instances.Clear();
        }

        /// <summary>Would send the instances to the graphics card; does nothing here.</summary>
        public void UpdateData()
        {
        }
        #endregion
    }
}
