// Stand-in for the framework's HUD detail rectangle: the inner panel mesh of HUD windows (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.Meshes;

namespace Quasar.GameUtils.Meshes
{
    public class HUDDetailRectangle : Mesh
    {
        #region Constructors
        public HUDDetailRectangle(Vector2 size)
        {
        }
        #endregion
    }
}
