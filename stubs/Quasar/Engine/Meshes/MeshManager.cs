// Stand-in for the engine's mesh manager: meshes by asset name.
using Quasar.Render;

namespace Quasar.Meshes
{
    /// <summary>No model files ship, so a missing mesh is a blank mesh.</summary>
    public static class MeshManager
    {
        #region Fields
        private static readonly NamedCollection<Mesh> meshes = new NamedCollection<Mesh>(name => new Mesh());
        #endregion

        #region Properties
        public static NamedCollection<Mesh> Meshes
        {
            get { return meshes; }
        }
        #endregion
    }
}
