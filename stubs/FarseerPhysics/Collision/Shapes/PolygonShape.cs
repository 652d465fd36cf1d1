// Stand-in for FarseerPhysics.Collision.Shapes.PolygonShape: a convex polygon in body space.
using FarseerPhysics.Common;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>Vertices may be changed in place; collisions and ray casts read them afresh each time.</summary>
    public class PolygonShape
    {
        #region Properties

        /// <summary>Counter-clockwise, in body coordinates.</summary>
        public Vertices Vertices { get; }

        #endregion

        #region Constructors

        internal PolygonShape(Vertices vertices)
        {
            Vertices = vertices;
        }

        #endregion
    }
}
