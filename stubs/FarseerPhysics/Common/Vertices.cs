// Stand-in for FarseerPhysics.Common.Vertices: a polygon outline as a list of points.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    public class Vertices : List<Vector2>
    {
        #region Constructors

        public Vertices()
        {
        }

        public Vertices(IEnumerable<Vector2> vertices)
            : base(vertices)
        {
        }

        #endregion

        #region Methods

        public void Scale(ref Vector2 value)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i] *= value;
            }
        }

        public void ForceCounterClockWise()
        {
            if (SignedArea(this) < 0)
            {
                Reverse();
            }
        }

        internal static float SignedArea(IList<Vector2> points)
        {
            float area = 0;
            for (int i = 0; i < points.Count; i++)
            {
                Vector2 a = points[i];
                Vector2 b = points[(i + 1) % points.Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            return area * 0.5f;
        }

        #endregion
    }
}
