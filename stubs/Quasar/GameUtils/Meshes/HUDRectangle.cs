// Stand-in for the framework's HUD rectangle: a bordered HUD panel mesh (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Template;
using Quasar.Meshes;

namespace Quasar.GameUtils.Meshes
{
    /// <summary>
    /// Bordered panel of the HUD. It keeps its size and the template's border sizes; nothing is drawn.
    /// </summary>
    public class HUDRectangle : Mesh
    {
        #region Fields
        private Vector2 size;
        private float[] margins;
        #endregion

        #region Properties
        /// <summary>
        /// Size of the panel.
        /// </summary>
        public Vector2 Size
        {
            get { return size; }
            set { size = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a panel of a size.
        /// </summary>
        public HUDRectangle(Vector2 size)
        {
            this.size = size;
            margins = (float[])GameTemplate.HUDRectangleMargins.Clone();
        }
        #endregion
    }
}
