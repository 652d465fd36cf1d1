// Stand-in for FarseerPhysics.Dynamics.Body: a moving frame that carries fixtures.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// How a body moves: static bodies stay put; kinematic and dynamic ones move by their velocity
    /// (dynamic ones also fall with the world's gravity unless it is ignored).
    /// </summary>
    public enum BodyType
    {
        Static,

        Kinematic,

        Dynamic
    }

    /// <summary>A disabled body neither moves, collides nor is hit by ray casts.</summary>
    public class Body
    {
        #region Fields

        private readonly World world;
        private bool enabled = true;
        internal readonly List<Fixture> FixtureList = new List<Fixture>();

        #endregion

        #region Properties

        /// <summary>World units.</summary>
        public Vector2 Position { get; set; }

        /// <summary>Radians, counter-clockwise (as from (1, 0) towards (0, 1)).</summary>
        public float Rotation { get; private set; }

        /// <summary>World units per second, applied by each world step.</summary>
        public Vector2 LinearVelocity { get; set; }

        public bool IgnoreGravity { get; set; }

        public BodyType BodyType { get; set; }

        /// <summary>
        /// Disabling it ends its contacts, so enabling it again over another fixture is a new contact.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                {
                    return;
                }
                enabled = value;
                if (!value)
                {
                    world.DestroyContacts(this);
                }
            }
        }

        #endregion

        #region Constructors

        internal Body(World world, Vector2 position)
        {
            this.world = world;
            Position = position;
            world.BodyList.Add(this);
        }

        #endregion

        #region Methods

        public void SetTransform(Vector2 position, float rotation)
        {
            Position = position;
            Rotation = rotation;
        }

        #endregion
    }
}
