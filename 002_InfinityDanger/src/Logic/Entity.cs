/*
 * Wraps a Farseer physics body for an object on a stage. The constructor stores the stage and
 * radius, then calls the virtual InitPhysics. The base InitPhysics builds a gravity-free kinematic
 * body carrying a square sensor fixture whose UserData points back to the entity. Properties read
 * position, velocity and enabled state straight from that body, and WorldPosition converts the
 * position through the stage. Subclasses change behaviour by overriding InitPhysics, SetEnabled,
 * Update and Dispose.
 */
using System;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Quasar.Global;
using FarseerPhysics.Factories;

namespace InfinityDanger.Logic
{
    class Entity : IDisposable
    {
        float radius;
        protected Body entityBody;
        protected Fixture entityFixture;
        Stage stage;

        public Entity(Stage stage, float radius)
        {
            this.stage = stage;
            this.radius = radius;
            // InitPhysics is virtual and runs inside the base constructor, so an override executes
            // before the derived constructor body has assigned its own fields.
            InitPhysics(stage.World, radius);
        }

        public float Radius
        {
            get { return radius; }
        }

        protected virtual void InitPhysics(FarseerPhysics.Dynamics.World world, float radius)
        {
            entityBody = BodyFactory.CreateBody(world, Vector2.Zero);
            entityBody.IgnoreGravity = true;
            entityBody.BodyType = BodyType.Kinematic;
            // The radius is the half-side of a square of density 1 centred on the body, so a
            // radius of 0.5 gives a 1 by 1 fixture.
            entityFixture = FixtureFactory.CreateRectangle(radius * 2, radius * 2, 1, Vector2.Zero, entityBody);
            // Storing the entity as UserData lets collision code get from a fixture back to the
            // object that owns it.
            entityFixture.UserData = this;
            // As a sensor the fixture reports overlaps but produces no physical collision
            // response.
            entityFixture.IsSensor = true;
        }

        public Body Body
        {
            get { return entityBody; }
        }

        public Fixture Fixture
        {
            get { return entityFixture; }
        }

        public bool Enabled
        {
            get { return entityBody.Enabled; }
            set { SetEnabled(value); }
        }

        public Stage Stage
        {
            get { return stage; }
        }

        public Vector2 Speed
        {
            get { return entityBody.LinearVelocity; }
        }

        public bool Moving
        {
            get { return !entityBody.LinearVelocity.ZeroLength(); }
        }

        public Vector2 Position
        {
            get { return entityBody.Position; }
        }
        
        public void SetPosition(Vector2 position)
        {
            entityBody.Position = position;
        }

        public Vector3 WorldPosition
        {
            // The stage maps the 2D physics position into its 3D world coordinates.
            get { return stage.WorldPosition(Position); }
        }

        protected virtual void SetEnabled(bool value)
        {
            // Assigning to the body happens only on an actual change, so setting the current value
            // again does nothing.
            if (Enabled == value) return;
            entityBody.Enabled = value;
        }

        #region IDisposable Members

        public virtual void Dispose()
        {
        }

        #endregion

        #region Main methods

        public virtual void Update()
        {
        }

        #endregion
    }
}
