// Stand-in for the engine's element loader: builds an element from a model file.
using Quasar.Global;

namespace Quasar.Render
{
    /// <summary>
    /// Loads elements from model files. No model files ship, so a loaded element is blank.
    /// </summary>
    public static class ElementLoader
    {
        #region Methods
        /// <summary>
        /// Loads the element of a model path; with no model files it is a blank render item.
        /// </summary>
        public static Element Load(string path)
        {
            return new RenderItem();
        }
        #endregion
    }
}
