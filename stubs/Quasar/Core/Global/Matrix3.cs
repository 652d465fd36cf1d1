// Stand-in for the engine's 2D affine matrix: a 3x3 matrix for points (x, y, 1) in row-vector form.
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    /// <summary>
    /// Applied to row vectors (x, y, 1), like XNA's matrices: <c>a * b</c> applies <c>a</c> first, then
    /// <c>b</c>. The third row holds the translation.
    /// </summary>
    public struct Matrix3
    {
        #region Fields

        public float M11, M12, M13, M21, M22, M23, M31, M32, M33;

        #endregion

        #region Properties

        public static Matrix3 Identity
        {
            get
            {
                Matrix3 m = new Matrix3();
                m.M11 = 1f;
                m.M22 = 1f;
                m.M33 = 1f;
                return m;
            }
        }

        public Vector2 Translation
        {
            get { return new Vector2(M31, M32); }
        }

        /// <summary>Radians; angle of the transformed X axis.</summary>
        public float Rotation
        {
            get { return (float)Math.Atan2(M12, M11); }
        }

        /// <summary>The transformed X axis.</summary>
        public Vector2 Right
        {
            get { return new Vector2(M11, M12); }
        }

        #endregion

        #region Methods

        /// <summary>Rotates (radians), then translates.</summary>
        public static Matrix3 CreateTransform(float rotation, Vector2 translation)
        {
            float c = (float)Math.Cos(rotation);
            float s = (float)Math.Sin(rotation);
            Matrix3 m = Identity;
            m.M11 = c;
            m.M12 = s;
            m.M21 = -s;
            m.M22 = c;
            m.M31 = translation.X;
            m.M32 = translation.Y;
            return m;
        }

        public Vector2 TransformPoint(Vector2 point)
        {
            return new Vector2(point.X * M11 + point.Y * M21 + M31, point.X * M12 + point.Y * M22 + M32);
        }

        public static Matrix3 operator *(Matrix3 a, Matrix3 b)
        {
            Matrix3 r;
            r.M11 = a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31;
            r.M12 = a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32;
            r.M13 = a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33;
            r.M21 = a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31;
            r.M22 = a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32;
            r.M23 = a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33;
            r.M31 = a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31;
            r.M32 = a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32;
            r.M33 = a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33;
            return r;
        }

        #endregion
    }
}
