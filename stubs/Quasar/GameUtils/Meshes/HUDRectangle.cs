// Stand-in for the framework's HUD rectangle: a bordered HUD panel mesh (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.Meshes;

namespace Quasar.GameUtils.Meshes
{
    public class HUDRectangle : Mesh
    {
        #region Fields
        private Vector2 size;
        #endregion

        #region Properties
        public Vector2 Size
        {
            get { return size; }
            set { size = value; }
        }
        #endregion

        #region Constructors
        public HUDRectangle(Vector2 size)
        {
            this.size = size;
        }
        #endregion
    }
}
