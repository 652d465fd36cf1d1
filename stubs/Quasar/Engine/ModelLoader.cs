// Stand-in for the engine's model definition loader: builds a render item from a model definition.
using Quasar.Meshes;

namespace Quasar
{
    /// <summary>
    /// No model files ship, so a loaded item holds a blank mesh whose first material has one float
    /// parameter (the models' shader value).
    /// </summary>
    public static class ModelLoader
    {
        #region Methods
        /// <summary>Each call gives a new render item with its own mesh.</summary>
        public static RenderItem LoadModelDefinition(string path)
        {
            Mesh mesh = new Mesh();
            mesh.FirstMaterial.FloatParameters.Add(1f);
            return new RenderItem(mesh);
        }
        #endregion
    }
}
