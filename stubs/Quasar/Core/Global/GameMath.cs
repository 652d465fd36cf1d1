// Stand-in for the engine's maths helpers: angles, vectors, damping, colours, number formatting.
using System;
using System.Globalization;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    /// <summary>
    /// Angles are radians, measured from +X towards +Y (<see cref="VectorFromAngle(float)"/> gives
    /// (cos, sin)). Numbers are formatted with the invariant culture.
    /// </summary>
    public static class GameMath
    {
        #region Fields

        private static readonly RandomGenerator random = new RandomGenerator();

        #endregion

        #region Properties

        public static RandomGenerator Random
        {
            get { return random; }
        }

        #endregion

        #region Methods

        /// <summary>Into (-pi, pi].</summary>
        public static float WrapAngle(float angle)
        {
            return MathHelper.WrapAngle(angle);
        }

        /// <summary>
        /// The shortest signed angle from <paramref name="b"/> to <paramref name="a"/> (a - b), in (-pi, pi].
        /// </summary>
        public static float AngleDifferenceRadians(float a, float b)
        {
            return MathHelper.WrapAngle(a - b);
        }

        /// <summary>
        /// Turns <paramref name="from"/> towards <paramref name="to"/> the short way, by at most
        /// <paramref name="maxStep"/> radians.
        /// </summary>
        public static float AngleApproximate(float from, float to, float maxStep)
        {
            float diff = MathHelper.WrapAngle(to - from);
            if (Math.Abs(diff) <= maxStep)
            {
                return from + diff;
            }
            return from + Math.Sign(diff) * maxStep;
        }

        /// <summary>
        /// Moves an angle towards a target the short way, keeping the fraction <paramref name="damping"/> of
        /// the difference per second of <paramref name="elapsedSeconds"/>.
        /// </summary>
        public static float AngleDamping(float current, float target, float damping, float elapsedSeconds)
        {
            float diff = MathHelper.WrapAngle(current - target);
            return target + diff * (float)Math.Pow(damping, elapsedSeconds);
        }

        /// <summary>
        /// Keeps the fraction <paramref name="factor"/> of the difference to the target (one step per call).
        /// </summary>
        public static float Damping(float current, float target, float factor)
        {
            return target + (current - target) * factor;
        }

        public static float Interpolate(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        public static float Clamp(float min, float max, float value)
        {
            return value < min ? min : (value > max ? max : value);
        }

        /// <summary>Exactly zero, no tolerance.</summary>
        public static bool ZeroLength(this Vector2 v)
        {
            return v.X == 0f && v.Y == 0f;
        }

        public static Vector2 VectorAbs(Vector2 v)
        {
            return new Vector2(Math.Abs(v.X), Math.Abs(v.Y));
        }

        public static float VectorAngle(Vector2 v)
        {
            return (float)Math.Atan2(v.Y, v.X);
        }

        public static float VectorAngle(ref Vector2 v)
        {
            return (float)Math.Atan2(v.Y, v.X);
        }

        public static Vector2 VectorFromAngle(float angle)
        {
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        public static Vector2 VectorFromAngle(float angle, float length)
        {
            return VectorFromAngle(angle) * length;
        }

        /// <summary>Zero stays zero.</summary>
        public static Vector2 VectorSetLength(Vector2 v, float length)
        {
            Vector2 result;
            VectorSetLength(ref v, length, out result);
            return result;
        }

        /// <summary>Zero stays zero.</summary>
        public static void VectorSetLength(ref Vector2 v, float length, out Vector2 result)
        {
            float current = v.Length();
            result = current > 0f ? v * (length / current) : Vector2.Zero;
        }

        /// <summary>
        /// Distance from <paramref name="point"/> to the segment from <paramref name="a"/> to
        /// <paramref name="b"/>, not to the infinite line.
        /// </summary>
        public static float DistancePointToLine(Vector2 a, Vector2 b, Vector2 point)
        {
            Vector2 ab = b - a;
            float lengthSquared = ab.LengthSquared();
            if (lengthSquared <= 0f)
            {
                return Vector2.Distance(a, point);
            }
            float t = MathHelper.Clamp(Vector2.Dot(point - a, ab) / lengthSquared, 0f, 1f);
            return Vector2.Distance(a + ab * t, point);
        }

        /// <summary>
        /// <paramref name="size"/> is the box's full size (not half), centred on <paramref name="center"/>.
        /// </summary>
        public static bool InsideBox(Vector2 center, Vector2 size, Vector2 point)
        {
            Vector2 d = point - center;
            return Math.Abs(d.X) <= size.X * 0.5f && Math.Abs(d.Y) <= size.Y * 0.5f;
        }

        /// <summary>
        /// Unit direction a shot of speed <paramref name="speed"/> from <paramref name="shooter"/> must take
        /// to meet the moving target. Aims straight at the target when it cannot be met.
        /// </summary>
        public static Vector2 Intercept(Vector2 targetPosition, Vector2 targetVelocity, Vector2 shooter, float speed)
        {
            Vector2 d = targetPosition - shooter;
            float a = targetVelocity.LengthSquared() - speed * speed;
            float b = 2f * Vector2.Dot(d, targetVelocity);
            float c = d.LengthSquared();
            float t = -1f;
            if (Math.Abs(a) < 1e-6f)
            {
                if (Math.Abs(b) > 1e-6f)
                {
                    t = -c / b;
                }
            }
            else
            {
                float discriminant = b * b - 4f * a * c;
                if (discriminant >= 0f)
                {
                    float root = (float)Math.Sqrt(discriminant);
                    float t1 = (-b - root) / (2f * a);
                    float t2 = (-b + root) / (2f * a);
                    t = Math.Min(t1, t2);
                    if (t < 0f)
                    {
                        t = Math.Max(t1, t2);
                    }
                }
            }
            Vector2 aim = t > 0f ? d + targetVelocity * t : d;
            if (ZeroLength(aim))
            {
                return Vector2.UnitX;
            }
            aim.Normalize();
            return aim;
        }

        /// <summary>In [0, 2pi).</summary>
        public static float RandomAngle()
        {
            return random.NextFloat(MathHelper.TwoPi);
        }

        /// <summary>Each component in [0, 1).</summary>
        public static Vector2 RandomVector2()
        {
            return new Vector2(random.NextFloat(1f), random.NextFloat(1f));
        }

        /// <summary>Each component in [0, 1).</summary>
        public static Vector3 RandomVector3()
        {
            return new Vector3(random.NextFloat(1f), random.NextFloat(1f), random.NextFloat(1f));
        }

        /// <summary>0-255 components to 0-1.</summary>
        public static Vector3 RGBToVector(int r, int g, int b)
        {
            return new Vector3(r / 255f, g / 255f, b / 255f);
        }

        /// <summary>0-255 components to 0-1, alpha 1.</summary>
        public static Vector4 RGBAToVector(int r, int g, int b)
        {
            return new Vector4(r / 255f, g / 255f, b / 255f, 1f);
        }

        public static string IntToString(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string IntToString(this int value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        public static string UIntToString(this uint value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string UIntToString(this uint value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        public static string LongToString(this long value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>English ordinal suffix only: "st", "nd", "rd" or "th".</summary>
        public static string OrdinalFor(this int value)
        {
            int lastTwo = Math.Abs(value) % 100;
            if (lastTwo >= 11 && lastTwo <= 13)
            {
                return "th";
            }
            switch (Math.Abs(value) % 10)
            {
                case 1:
                    return "st";
                case 2:
                    return "nd";
                case 3:
                    return "rd";
                default:
                    return "th";
            }
        }

        /// <summary>0 when the text is not a whole number.</summary>
        public static long ParseLong(string text)
        {
            long value;
            return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0L;
        }

        /// <summary>0 when the text is not a non-negative whole number.</summary>
        public static uint ParseUInt(string text)
        {
            uint value;
            return uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0u;
        }

        #endregion
    }
}
