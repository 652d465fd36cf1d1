/*
 * Moves a projectile each frame by its velocity times the last frame interval and ray-casts that
 * step through the physics world. Each fixture whose collision categories contain every bit of
 * collisionCategory goes to the subclass's OnCollision. Released is true from construction until
 * Init, and Release sets it again, so instances can be reused.
 */
using Microsoft.Xna.Framework;
using Quasar.Global;
using InfinityDanger.Logic.Boss;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Audio;
using Quasar.Audios;
namespace InfinityDanger.Logic
{
    abstract class Bullet
    {
        protected Stage stage;
        private bool released;
        protected Vector2 position;
        protected Vector2 linearVelocity;
        protected Category collisionCategory;
        private RayCastCallback callback;

        public Bullet(Stage stage)
        {
            released = true;
            this.stage = stage;
            // Cached once so every Update passes the same delegate instead of converting the
            // method group again.
            callback = RayCastCallback;
        }
        public bool Released { get { return released; } }
        public Vector2 Position { get { return position; } }
        protected void Init(Vector2 position)
        {
            this.position = position;
            released = false;
        }
        abstract protected bool OnCollision(Fixture f);
        public virtual void Release()
        {
            released = true;
        }
        public Vector3 WorldPosition { get { return stage.WorldPosition(position); } }
        public virtual void Update()
        {
            Vector2 lin = linearVelocity * stage.Timer.LastIntervalSeconds;
            stage.World.RayCast( callback, position, position + lin );

            position += lin;
        }
		
		
		protected float RayCastCallback( Fixture fixture, Vector2 point, Vector2 normal, float fraction )
        {
            // Farseer reads -1 as skip this fixture, 0 as end the ray and 1 as continue, so a
            // reported hit stops the cast.
            if ((fixture.CollisionFilter.CollisionCategories & collisionCategory) != collisionCategory)
                return -1;

            bool hit = OnCollision( fixture );
            return hit ? 0 : 1;
        }
    }
}
