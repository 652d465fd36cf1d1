// Stand-in for the framework's HUD rectangle: a bordered HUD panel mesh (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.Meshes;

namespace Quasar.GameUtils.Meshes
{
    /// <summary>
    /// Bordered panel of the HUD. It keeps its size; nothing is drawn.
    /// </summary>
    public class HUDRectangle : Mesh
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
        public HUDRectangle(Vector2 size)
        {
            this.size = size;
        }
        #endregion
    }
}
