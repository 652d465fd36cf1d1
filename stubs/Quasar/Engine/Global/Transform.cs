// Stand-in for the engine's 3D transform of an element: translation, rotation and scale.
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    /// <summary>Placement of an element relative to its parent.</summary>
    public class Transform
    {
        #region Fields
        private Vector3 translation = Vector3.Zero;
        private Quaternion rotation = Quaternion.Identity;
        private Vector3 scale = Vector3.One;
        #endregion

        #region Properties
        public Vector3 Translation
        {
            get { return translation; }
            set { translation = value; }
        }

        public Quaternion Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>When true the element is placed in world space, ignoring its parent.</summary>
        public bool IgnoreParent { get; set; }

        /// <summary>
        /// Scale, then rotation, then translation. Setting it decomposes it; a matrix that does not
        /// decompose keeps only its translation.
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
