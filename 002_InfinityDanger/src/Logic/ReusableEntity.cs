/*
 * Adapts a physics entity for pooling: its body stays disabled while released, and Init moves it,
 * reshapes its box fixture and enables it again.
 */
using Microsoft.Xna.Framework;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using Quasar.Global;

namespace InfinityDanger.Logic
{
    class ReusableEntity : Entity
    {

        private bool released;
        public bool Released { get { return released; } }
        public ReusableEntity(Stage stage, float radius)
            : base(stage, radius)
        {
            released = true;
            Body.Enabled = false;
        }

        protected void Init(Vector2 position, Vector2 size)
        {
            SetPosition(position);
            Resize(size);
            Body.Enabled = true;
            released = false;
        }

        /// <summary>
        /// Expects a PolygonShape with at least four vertices and writes a box of half-extents size
        /// around the body origin, counterclockwise; size (10, 5) gives a 20 by 10 box.
        /// </summary>
        private void Resize(Vector2 size)
        {
            PolygonShape shape = (PolygonShape)Fixture.Shape;
            shape.Vertices[0] = new Vector2(-size.X, -size.Y);
            shape.Vertices[1] = new Vector2(size.X, -size.Y);
            shape.Vertices[2] = new Vector2(size.X, size.Y);
            shape.Vertices[3] = new Vector2(-size.X, size.Y);
        }
        public virtual void Release()
        {
            Body.Enabled = false;
            released = true;
        }
        public override void Dispose()
        {
            // Releasing first disables the body before the base disposal runs.
            if (!Released)
                Release();
            base.Dispose();
        }
    }
}
