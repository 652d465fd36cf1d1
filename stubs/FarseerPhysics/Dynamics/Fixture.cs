// Stand-in for FarseerPhysics.Dynamics.Fixture: a polygon attached to a body, with collision filter and events.
using System;
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Raised on a fixture as a contact begins: the fixture itself, the other fixture and the
    /// contact. Returning false asks again on the next step while the two still overlap; true
    /// holds until they separate.
    /// </summary>
    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    /// <summary>
    /// A convex polygon fixed to a body. Overlaps are only reported (there is no collision
    /// response), so a fixture acts as a sensor whatever IsSensor says.
    /// </summary>
    public class Fixture
    {
        #region Fields

        private static int nextId;
        internal readonly int Id;
        private readonly List<Vector2> worldVertices = new List<Vector2>();
        private Vector2 lowerBound;
        private Vector2 upperBound;

        #endregion

        #region Properties

        public Body Body { get; }

        public PolygonShape Shape { get; }

        public object UserData { get; set; }

        public bool IsSensor { get; set; }

        public CollisionFilter CollisionFilter { get; } = new CollisionFilter();

        #endregion

        #region Events

        public event OnCollisionEventHandler OnCollision;

        #endregion

        #region Constructors

        internal Fixture(Body body, PolygonShape shape)
        {
            Id = ++nextId;
            Body = body;
            Shape = shape;
            body.FixtureList.Add(this);
        }

        #endregion

        #region Methods

        internal bool RaiseOnCollision(Fixture other, Contact contact)
        {
            OnCollisionEventHandler handler = OnCollision;
            return handler == null || handler(this, other, contact);
        }

        /// <summary>Recomputes the polygon in world coordinates and its bounds.</summary>
        internal void Synchronize()
        {
            float cos = (float)Math.Cos(Body.Rotation);
            float sin = (float)Math.Sin(Body.Rotation);
            Vector2 position = Body.Position;
            worldVertices.Clear();
            lowerBound = new Vector2(float.MaxValue);
            upperBound = new Vector2(float.MinValue);
            foreach (Vector2 v in Shape.Vertices)
            {
                Vector2 w = new Vector2(position.X + v.X * cos - v.Y * sin, position.Y + v.X * sin + v.Y * cos);
                worldVertices.Add(w);
                lowerBound = Vector2.Min(lowerBound, w);
                upperBound = Vector2.Max(upperBound, w);
            }
        }

        /// <summary>Separating-axis test of the two synchronized polygons; touching is not overlapping.</summary>
        internal bool Overlaps(Fixture other)
        {
            if (worldVertices.Count == 0 || other.worldVertices.Count == 0
                || upperBound.X <= other.lowerBound.X || other.upperBound.X <= lowerBound.X
                || upperBound.Y <= other.lowerBound.Y || other.upperBound.Y <= lowerBound.Y)
            {
                return false;
            }
            return !HasSeparatingAxis(worldVertices, other.worldVertices)
                && !HasSeparatingAxis(other.worldVertices, worldVertices);
        }

        private static bool HasSeparatingAxis(List<Vector2> polygon, List<Vector2> other)
        {
            for (int i = 0; i < polygon.Count; i++)
            {
                Vector2 edge = polygon[(i + 1) % polygon.Count] - polygon[i];
                Vector2 axis = new Vector2(-edge.Y, edge.X);
                float minA = float.MaxValue, maxA = float.MinValue;
                float minB = float.MaxValue, maxB = float.MinValue;
                foreach (Vector2 v in polygon)
                {
                    float d = Vector2.Dot(axis, v);
                    minA = Math.Min(minA, d);
                    maxA = Math.Max(maxA, d);
                }
                foreach (Vector2 v in other)
                {
                    float d = Vector2.Dot(axis, v);
                    minB = Math.Min(minB, d);
                    maxB = Math.Max(maxB, d);
                }
                if (maxA <= minB || maxB <= minA)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Where the segment from p1 to p2 enters the synchronized polygon: the fraction along the
        /// segment and the outward normal of the edge crossed. A segment starting inside does not
        /// enter it.
        /// </summary>
        internal bool RayCast(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            fraction = 0;
            normal = Vector2.Zero;
            int count = worldVertices.Count;
            if (count < 3)
            {
                return false;
            }
            float orientation = Vertices.SignedArea(worldVertices) < 0 ? -1 : 1;
            Vector2 d = p2 - p1;
            float enter = float.NegativeInfinity;
            float leave = 1;
            for (int i = 0; i < count; i++)
            {
                Vector2 v = worldVertices[i];
                Vector2 edge = worldVertices[(i + 1) % count] - v;
                Vector2 outward = new Vector2(edge.Y, -edge.X) * orientation;
                float distance = Vector2.Dot(outward, v - p1);
                float approach = Vector2.Dot(outward, d);
                if (approach == 0)
                {
                    if (distance < 0)
                    {
                        return false;
                    }
                    continue;
                }
                float t = distance / approach;
                if (approach < 0)
                {
                    if (t > enter)
                    {
                        enter = t;
                        normal = outward;
                    }
                }
                else if (t < leave)
                {
                    leave = t;
                }
                if (enter > leave)
                {
                    return false;
                }
            }
            if (enter < 0)
            {
                return false;
            }
            fraction = enter;
            normal.Normalize();
            return true;
        }

        #endregion
    }
}
