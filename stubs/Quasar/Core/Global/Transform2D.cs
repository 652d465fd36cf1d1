// Stand-in for the engine's 2D transform: translation and rotation under a parent matrix.
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    /// <summary>
    /// Rotation is in radians. The parent is a value: assigning another transform copies that transform's
    /// world matrix at that moment.
    /// </summary>
    public class Transform2D
    {
        #region Fields

        private Vector2 translation;
        private float rotation;
        private Matrix3 parent = Matrix3.Identity;

        #endregion

        #region Properties

        public Vector2 Translation
        {
            get { return translation; }
            set { translation = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>Identity by default.</summary>
        public Matrix3 Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>Local: rotation, then translation.</summary>
        public Matrix3 Matrix
        {
            get { return Matrix3.CreateTransform(rotation, translation); }
        }

        /// <summary>The local matrix followed by the parent matrix.</summary>
        public Matrix3 WorldMatrix
        {
            get { return Matrix * parent; }
        }

        public Vector2 WorldTranslation
        {
            get { return parent.TransformPoint(translation); }
        }

        #endregion

        #region Methods

        /// <summary>Local point to world space.</summary>
        public void TransformPoint(ref Vector2 point, out Vector2 result)
        {
            result = WorldMatrix.TransformPoint(point);
        }

        public void Assign(Transform2D other)
        {
            translation = other.translation;
            rotation = other.rotation;
            parent = other.parent;
        }

        /// <summary>
        /// Reads <c>translation="x,y"</c> and <c>rotation="degrees"</c>; an absent attribute reads as zero.
        /// The parent is not changed.
        /// </summary>
        public void FromXml(XElement element)
        {
            translation = XDocHelper.ParseXMLVector2Attribute(element, "translation");
            rotation = MathHelper.ToRadians(XDocHelper.ParseXMLFloatAttribute(element, "rotation", 0f));
        }

        public static implicit operator Matrix3(Transform2D transform)
        {
            return transform.WorldMatrix;
        }

        #endregion
    }
}
