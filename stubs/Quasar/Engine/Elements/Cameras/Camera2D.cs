// Stand-in for the engine's 2D camera and its fixed virtual screen size.
using Quasar.Elements;

namespace Quasar.Elements.Cameras
{
    /// <summary>
    /// Camera for 2D scenes. 2D items are laid out on a virtual 1280x720 screen centred on the
    /// origin, whatever the window size.
    /// </summary>
    public class Camera2D : Camera
    {
        #region Properties
        /// <summary>
        /// Width of the virtual 2D screen.
        /// </summary>
        public static float PseudoBackBufferWidth
        {
            get { return 1280f; }
        }

        /// <summary>
        /// Height of the virtual 2D screen.
        /// </summary>
        public static float PseudoBackBufferHeight
        {
            get { return 720f; }
        }
        #endregion
    }
}
