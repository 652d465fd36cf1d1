// Stand-in for FarseerPhysics.Factories.FixtureFactory: creates polygon fixtures on bodies.
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Factories
{
    /// <summary>Densities are accepted but unused: bodies here have no mass.</summary>
    public static class FixtureFactory
    {
        #region Methods

        /// <summary>
        /// Box centred on offset (body coordinates), its four corners counter-clockwise from
        /// (-width/2, -height/2).
        /// </summary>
        public static Fixture CreateRectangle(float width, float height, float density, Vector2 offset, Body body)
        {
            float x = width * 0.5f;
            float y = height * 0.5f;
            Vertices box = new Vertices
            {
                offset + new Vector2(-x, -y),
                offset + new Vector2(x, -y),
                offset + new Vector2(x, y),
                offset + new Vector2(-x, y)
            };
            return new Fixture(body, new PolygonShape(box));
        }

        /// <summary>One fixture per convex part (each a copy), all with the given user data.</summary>
        public static List<Fixture> CreateCompoundPolygon(List<Vertices> list, float density, Body body, object userData)
        {
            List<Fixture> fixtures = new List<Fixture>(list.Count);
            foreach (Vertices part in list)
            {
                Fixture fixture = new Fixture(body, new PolygonShape(new Vertices(part)));
                fixture.UserData = userData;
                fixtures.Add(fixture);
            }
            return fixtures;
        }

        #endregion
    }
}
