// Stand-in for FarseerPhysics.Dynamics.World: steps bodies, finds overlaps, casts rays.
using System.Collections.Generic;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Called for each fixture a ray cast enters, nearest first: the fixture, the entry point, the
    /// outward normal there and the fraction along the ray. Returning -1 ignores the fixture, 0
    /// ends the cast, 1 goes on, and a fraction in between shortens the ray to it.
    /// </summary>
    public delegate float RayCastCallback(Fixture fixture, Vector2 point, Vector2 normal, float fraction);

    /// <summary>
    /// Holds the bodies. A step moves enabled bodies by their velocity, then finds the fixture
    /// pairs that overlap and may collide, and raises OnCollision on both fixtures of each new
    /// contact (and again each step on a side whose handler returned false, while they overlap).
    /// </summary>
    public class World
    {
        #region Fields

        private readonly Vector2 gravity;
        private readonly Dictionary<(Fixture, Fixture), Contact> contacts = new Dictionary<(Fixture, Fixture), Contact>();
        private readonly List<Fixture> active = new List<Fixture>();
        private readonly List<Contact> touching = new List<Contact>();
        private readonly List<Contact> ended = new List<Contact>();
        private int stamp;
        internal readonly List<Body> BodyList = new List<Body>();

        #endregion

        #region Constructors

        /// <summary>Gravity in units per second squared.</summary>
        public World(Vector2 gravity)
        {
            this.gravity = gravity;
        }

        #endregion

        #region Methods

        /// <summary>
        /// dt in seconds: moves bodies, then updates contacts and raises OnCollision for the ones that
        /// begin or are not yet accepted.
        /// </summary>
        public void Step(float dt)
        {
            foreach (Body body in BodyList)
            {
                if (!body.Enabled || body.BodyType == BodyType.Static)
                {
                    continue;
                }
                if (body.BodyType == BodyType.Dynamic && !body.IgnoreGravity)
                {
                    body.LinearVelocity += gravity * dt;
                }
                body.Position += body.LinearVelocity * dt;
            }

            CollectActiveFixtures();
            stamp++;
            touching.Clear();
            for (int i = 0; i < active.Count; i++)
            {
                Fixture a = active[i];
                for (int j = i + 1; j < active.Count; j++)
                {
                    Fixture b = active[j];
                    if (a.Body == b.Body || !a.CollisionFilter.ShouldCollide(b.CollisionFilter) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    if (!contacts.TryGetValue((a, b), out Contact contact))
                    {
                        contact = new Contact(a, b);
                        contacts.Add((a, b), contact);
                    }
                    contact.Stamp = stamp;
                    touching.Add(contact);
                }
            }

            ended.Clear();
            foreach (Contact contact in contacts.Values)
            {
                if (contact.Stamp != stamp)
                {
                    ended.Add(contact);
                }
            }
            foreach (Contact contact in ended)
            {
                contacts.Remove((contact.FixtureA, contact.FixtureB));
            }

            foreach (Contact contact in touching)
            {
                if (!contact.AcceptedA && IsLive(contact))
                {
                    contact.AcceptedA = contact.FixtureA.RaiseOnCollision(contact.FixtureB, contact);
                }
                if (!contact.AcceptedB && IsLive(contact))
                {
                    contact.AcceptedB = contact.FixtureB.RaiseOnCollision(contact.FixtureA, contact);
                }
            }
        }

        /// <summary>Does nothing: bodies here carry no forces between steps.</summary>
        public void ClearForces()
        {
        }

        /// <summary>
        /// Casts the segment from point1 to point2 through the enabled fixtures and calls back for
        /// each one it enters, nearest first (see the delegate for the return values). Collision
        /// filters are not applied; a fixture the segment starts inside is not reported.
        /// </summary>
        public void RayCast(RayCastCallback callback, Vector2 point1, Vector2 point2)
        {
            CollectActiveFixtures();
            List<RayHit> hits = new List<RayHit>();
            foreach (Fixture fixture in active)
            {
                if (fixture.RayCast(point1, point2, out float fraction, out Vector2 normal))
                {
                    hits.Add(new RayHit(fixture, normal, fraction));
                }
            }
            hits.Sort((x, y) => x.Fraction != y.Fraction ? x.Fraction.CompareTo(y.Fraction) : x.Fixture.Id.CompareTo(y.Fixture.Id));

            float maxFraction = 1;
            foreach (RayHit hit in hits)
            {
                if (hit.Fraction > maxFraction)
                {
                    break;
                }
                if (!hit.Fixture.Body.Enabled)
                {
                    continue;
                }
                Vector2 point = point1 + (point2 - point1) * hit.Fraction;
                float result = callback(hit.Fixture, point, hit.Normal, hit.Fraction);
                if (result == 0)
                {
                    break;
                }
                if (result > 0 && result < maxFraction)
                {
                    maxFraction = result;
                }
            }
        }

        internal void DestroyContacts(Body body)
        {
            ended.Clear();
            foreach (Contact contact in contacts.Values)
            {
                if (contact.FixtureA.Body == body || contact.FixtureB.Body == body)
                {
                    ended.Add(contact);
                }
            }
            foreach (Contact contact in ended)
            {
                contacts.Remove((contact.FixtureA, contact.FixtureB));
            }
        }

        private void CollectActiveFixtures()
        {
            active.Clear();
            foreach (Body body in BodyList)
            {
                if (!body.Enabled)
                {
                    continue;
                }
                foreach (Fixture fixture in body.FixtureList)
                {
                    fixture.Synchronize();
                    active.Add(fixture);
                }
            }
        }

        private static bool IsLive(Contact contact)
        {
            return contact.FixtureA.Body.Enabled && contact.FixtureB.Body.Enabled;
        }

        #endregion

        #region Nested types

        private readonly struct RayHit
        {
            public readonly Fixture Fixture;
            public readonly Vector2 Normal;
            public readonly float Fraction;

            public RayHit(Fixture fixture, Vector2 normal, float fraction)
            {
                Fixture = fixture;
                Normal = normal;
                Fraction = fraction;
            }
        }

        #endregion
    }
}
