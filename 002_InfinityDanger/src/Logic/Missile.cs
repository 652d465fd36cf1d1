/*
 * Models a pooled homing missile fired by a boss weapon. Init places it at the weapon, records its
 * id, source and start time, takes its heading from the weapon's rotation and sets up a kinematic
 * body with a collision filter. While the pursue time lasts, Update turns the heading toward the
 * player at a limited rate. It returns true once the missile leaves the exterior arena, so the
 * caller knows to drop it. A collision with a living player kills them, credits the source weapon
 * and raises OnHit; Release clears the source and the OnHit subscribers before the base release.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;

using Quasar.Global;

namespace InfinityDanger.Logic
{
    class Missile : ReusableEntity
    {
        public delegate void MissileHitHandler(Missile missile, Player player);

        private Boss.Weapon source;

        private int id;

        private Vector2 direction;

        private long startTime;

        public Missile(Stage stage)
            : base(stage, 10)
        {
        }

        public Boss.Weapon Source { get { return source; } }

        public int Id { get { return id; } }

        public Vector2 Direction { get { return direction; } }

        public event MissileHitHandler OnHit;

        /// <summary>
        /// Must run before Update, because Update reads startTime, direction and the stage player
        /// set up here.
        /// </summary>
        public void Init(int id, Boss.Weapon weapon)
        {
            this.Init(weapon.Transform.WorldTranslation, GameGlobals.MissileSize);

            this.id = id;
            this.source = weapon;
            this.startTime = Stage.Timer.TotalTime;

            direction = GameMath.VectorFromAngle(source.Transform.WorldMatrix.Rotation);
            Fixture.OnCollision += OnCollision;
            Fixture.Body.BodyType = BodyType.Kinematic;

            // The missile collides only with Cat1 fixtures and adds Cat2 to its own categories.
            Fixture.CollisionFilter.CollidesWith = Category.Cat1;
            Fixture.CollisionFilter.AddCollisionCategory(Category.Cat2);
        }

        bool OnCollision(Fixture f1, Fixture f2, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            var p = f2.UserData as Player;

            if (p != null)
            {
                // Returning false for a dead player tells Farseer to ignore the contact, so the
                // missile passes through.
                if (!p.IsAlive)
                    return false;

                // The weapon gets credit only when Die reports a kill, but OnHit fires for any
                // living player that was touched.
                if (p.Die(false, Player.DeathReason.Missile))
                {
                    source.HitEnemy();
                }

                if (OnHit != null)
                    OnHit(this, p);

                return true;
            }

            return false;
        }

        public override void Release()
        {
            source = null;
            OnHit = null;
            base.Release();
        }

        public bool Update()
        {
            // For 3 seconds track the player
            if (Stage.Timer.TimeSince(startTime) < GameGlobals.MissilePursueTime)
            {
                // Each frame the heading steps toward the bearing to the player by at most
                // MissileTurnSpeed × delta; a turn speed of 2 at 0.016 s allows 0.032 rad per
                // frame.
                float delta = Stage.Timer.LastIntervalSeconds;
                float dir = GameMath.VectorAngle(ref direction);
                float fin = GameMath.VectorAngle(Stage.Player.Position - Position);
                dir = GameMath.AngleApproximate(dir, fin, GameGlobals.MissileTurnSpeed * delta);
                direction = GameMath.VectorFromAngle(dir);
                // After the pursue time no velocity is set, so the missile keeps its last heading.
                Body.LinearVelocity = direction * GameGlobals.MissileSpeed;
            }

            // Once the missile is outside the box of ExteriorArenaSize around the origin, it
            // returns true at once and skips base.Update for that frame.
            if (!GameMath.InsideBox(Vector2.Zero, GameGlobals.ExteriorArenaSize, Position))
                return true;

            base.Update();

            return false;
        }
    }
}
