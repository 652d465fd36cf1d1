// Stand-in for the framework's HUD rectangle: a bordered HUD panel mesh (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.Meshes;

namespace Quasar.GameUtils.Meshes
{
    public class HUDRectangle : Mesh
    {
        #region Constructors
        public HUDRectangle(Vector2 size)
        {
        }
        #endregion
    }
}
