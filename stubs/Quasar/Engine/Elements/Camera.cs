// Stand-in for the engine's camera element: view and projection of a scene.
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace Quasar.Elements
{
    /// <summary>
    /// Subclasses set <see cref="cameraTransform"/> (the view) and <see cref="projection"/>; the values
    /// are kept, nothing is drawn.
    /// </summary>
    public class Camera : Element
    {
        #region Fields
        protected Matrix projection = Matrix.Identity;

        protected Transform cameraTransform = new Transform();
        #endregion
    }
}
