// Stand-in for the framework's HUD detail rectangle: the inner panel mesh of HUD windows (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.Meshes;

namespace Quasar.GameUtils.Meshes
{
    /// <summary>
    /// Inner detail panel of a HUD window. It keeps its size; nothing is drawn.
    /// </summary>
    public class HUDDetailRectangle : Mesh
    {
        #region Fields
        private Vector2 size;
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
        public HUDDetailRectangle(Vector2 size)
        {
            this.size = size;
        }
        #endregion
    }
}
