// Stand-in for the engine's 3D transform of an element: translation, rotation and scale.
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    /// <summary>
    /// Local placement of an element: translation, rotation and scale, also readable and
    /// writable as one matrix (scale, then rotation, then translation).
    /// </summary>
    public class Transform
    {
        #region Fields
        private Vector3 translation = Vector3.Zero;
        private Quaternion rotation = Quaternion.Identity;
        private Vector3 scale = Vector3.One;
        #endregion

        #region Properties
        /// <summary>
        /// Position relative to the parent.
        /// </summary>
        public Vector3 Translation
        {
            get { return translation; }
            set { translation = value; }
        }

        /// <summary>
        /// Orientation relative to the parent.
        /// </summary>
        public Quaternion Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// Scale on each axis.
        /// </summary>
        public Vector3 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// When true the element is placed in world space, ignoring its parent's transform.
        /// </summary>
        public bool IgnoreParent { get; set; }

        /// <summary>
        /// The transform as a matrix; setting it decomposes it into scale, rotation and translation.
        /// </summary>
        public Matrix Matrix
        {
            get
            {
                return Matrix.CreateScale(scale) * Matrix.CreateFromQuaternion(rotation) * Matrix.CreateTranslation(translation);
            }
            set
            {
                if (!value.Decompose(out scale, out rotation, out translation))
                {
                    scale = Vector3.One;
                    rotation = Quaternion.Identity;
                    translation = value.Translation;
                }
            }
        }
        #endregion
    }
}
