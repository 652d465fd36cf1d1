/*
 * Implements the player's shot. Init fixes a velocity along the unit direction, an id and a start
 * time. Update retires the bullet through the stage once it leaves the exterior arena box or
 * outlives its lifespan. Otherwise it first tests the nearest enemy weapon against this frame's
 * path, then falls back to the base ray cast over Cat2 fixtures. Live attachables hit by the ray
 * take damage and stop it, while missiles are removed and the ray continues.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar.Global;
using InfinityDanger.Logic.Boss;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics;

namespace InfinityDanger.Logic
{
    class PlayerBullet : Bullet
    {
        public delegate void BulletHitHandler(PlayerBullet bullet, Attachable attachable);
        public event BulletHitHandler OnHit;
        
        public delegate void BulletHitMissileHandler(PlayerBullet bullet, Missile missile);
        public event BulletHitMissileHandler OnHitMissile;

        private Vector2 direction;
        private int id;
        private long startTime;
        
        public PlayerBullet(Stage stage)
            : base(stage)
        {
            collisionCategory = Category.Cat2;
        }
		
		/// <summary>
		/// Drops all subscribers so a pooled bullet reused later does not notify handlers attached
		/// during its previous flight.
		/// </summary>
		public override void Release ()
		{
			OnHit = null;
            OnHitMissile = null;
			
			base.Release ();
		}
		
		protected override bool OnCollision( Fixture f )
		{
			Attachable att = f.UserData as Attachable;
            if (att != null)
            {
                // A dead attachable returns false, letting the ray pass through to fixtures behind
                // it.
                if (!att.IsAlive)
                    return false;

                att.Damage(GameGlobals.PlayerBulletDamage);
                if (OnHit != null)
                    OnHit(this, att);

                return true;
            }
			
			Missile m = f.UserData as Missile;
            if (m != null)
            {
                stage.RemoveMissile(m);
                if (OnHitMissile != null)
                    OnHitMissile(this, m);
            }
            return false;
		}

        public Vector2 Direction { get { return direction; } }
        public int Id { get { return id; } }
        public long Life { get { return stage.Timer.TimeSince(startTime); } }
        public void Init( Vector2 position, Vector2 direction, int id)
        {
            this.direction = direction;
            // Vector2 is a struct, so this normalizes only the parameter: Direction keeps the
            // vector as passed, while velocity uses the unit copy.
            direction.Normalize();
            linearVelocity = direction * GameGlobals.PlayerBulletSpeed;
            this.id = id;
            startTime = stage.Timer.TotalTime;

            Init(position);
        }

        /// <summary>
        /// Declared without override, so it hides Bullet.Update and runs only when called through a
        /// PlayerBullet reference.
        /// </summary>
        public void Update()
        {
            if (!GameMath.InsideBox(Vector2.Zero, GameGlobals.ExteriorArenaSize, Position))
            {
                stage.RemovePlayerBullet(this);
                return;
            }
            if (stage.Timer.TimeSince(startTime) > GameGlobals.PlayerBulletLifespan)
            {
                stage.RemovePlayerBullet(this);
                return;
            }
            Vector2 lin = linearVelocity * stage.Timer.LastIntervalSeconds;
            float length = lin.Length();
            // The search circle is centred on the step's midpoint with a radius of half the step
            // plus 15; a 20-unit step gives a centre 10 units ahead and radius 25.
            Weapon enemy = stage.WeaponHash.GetNearestEnemy(position + (lin * 0.5f), (length + 30) * 0.5f);
            if (enemy != null && GameMath.DistancePointToLine(position,position + lin,enemy.Transform.WorldTranslation) < 15
                && enemy.IsAlive)
            {
                enemy.Damage(GameGlobals.PlayerBulletDamage);
                if (OnHit != null)
                    OnHit(this, enemy);
                // Returning here skips base.Update, so the bullet does not advance this frame.
                return;
            }
            base.Update();
        }
    }
}
