// Stand-in for the engine's camera that looks at a target point.
using Microsoft.Xna.Framework;
using Quasar.Elements;

namespace Quasar.Elements.Cameras
{
    /// <summary>Keeps the target; nothing is drawn.</summary>
    public class LookAtCamera : Camera
    {
        #region Fields
        private Vector3 target = Vector3.Zero;
        #endregion

        #region Properties
        public Vector3 Target
        {
            get { return target; }
            set { target = value; }
        }
        #endregion
    }
}
