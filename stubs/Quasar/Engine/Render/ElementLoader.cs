// Stand-in for the engine's element loader: builds an element from a model file.
using Quasar.Global;

namespace Quasar.Render
{
    /// <summary>No model files ship, so a loaded element is a blank render item.</summary>
    public static class ElementLoader
    {
        #region Methods
        public static Element Load(string path)
        {
            return new RenderItem();
        }
        #endregion
    }
}
