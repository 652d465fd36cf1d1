// Stand-in for the engine's 2D camera and its fixed virtual screen size.
using Quasar.Elements;

namespace Quasar.Elements.Cameras
{
    /// <summary>
    /// 2D items are laid out on a virtual 1280x720 screen centred on the origin, whatever the window
    /// size.
    /// </summary>
    public class Camera2D : Camera
    {
        #region Properties
        public static float PseudoBackBufferWidth
        {
            get { return 1280f; }
        }

        public static float PseudoBackBufferHeight
        {
            get { return 720f; }
        }
        #endregion
    }
}
