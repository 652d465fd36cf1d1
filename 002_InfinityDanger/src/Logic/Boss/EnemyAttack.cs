/*
 * Models one reusable boss projectile or beam. The constructor leaves it released, Init arms it
 * from a firing Weapon and picks its direction by attack type, Update moves it once per frame and
 * reports when it should be removed, and Release clears its links to the weapon and to hit
 * handlers. A beam differs from other attacks: Update pins it to the weapon's current muzzle each
 * frame and ignores hits until its charge time has passed. A hit asks the stage's player to die,
 * then notifies the source weapon and the OnHit subscribers.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar.Items._2D;
using Quasar.Global;
using Quasar.Items;

namespace InfinityDanger.Logic.Boss
{
    class EnemyAttack
    {
        /// <summary>
        /// Values are cast to Player.DeathReason when the player is hit, so this order must stay in
        /// step with that enum. The order differs from Weapon.WeaponType, which is why Weapon maps
        /// between the two with a switch.
        /// </summary>
        public enum AttackType
        {
            Vulcan = 0,
            Beam,
            Smash,
            Needle,
            Ballistic,
            Cannon,
        }

        public struct AttackInitData
        {
            /// <summary>
            /// Index of this shot within a needle spread; only Needle attacks read it.
            /// </summary>
            public int needleId;
        }

        bool released;
        public bool Released { get { return released; } }

        public delegate void EnemyAttackHitHandler(EnemyAttack attack, Player player);
        public event EnemyAttackHitHandler OnHit;

        Stage stage;
        protected Vector2 position;
        public Vector2 Position { get { return position; } }
        protected Vector2 linearVelocity;

        int id;
        public int Id { get { return id; } }

        /// <summary>
        /// Copied from the weapon's AttackStartTime, so a beam's charge and lifetime are measured
        /// from the start of the weapon's burst, not from this shot.
        /// </summary>
        long beamStartTime;
        /// <summary>
        /// Stored in seconds, while beamStartTime is in milliseconds taken from the weapon.
        /// </summary>
        float attackStartTime;

        Weapon source;
        public Weapon Source { get { return source; } }
        AttackType type;
        public AttackType Type { get { return type; } }
        public bool IsBeam { get { return Type == AttackType.Beam; } }
        /// <summary>
        /// False for every non-beam attack; a beam can hit only once its burst has run for
        /// BeamChargeTime.
        /// </summary>
        public bool IsBeamActive
        {
            get { 
                if(!IsBeam){ return false; }
                return stage.Timer.TimeSince(beamStartTime) >= GameGlobals.BeamChargeTime;
            }
        }

        Vector2 direction;
        public Vector2 Direction { get { return direction; } }

        public Vector3 WorldPosition { get { return stage.WorldPosition(position); } }

        /// <summary>
        /// Starts released, so a freshly built instance counts as free until Init claims it.
        /// </summary>
        public EnemyAttack(Stage stage)
        {
            released = true;
            this.stage = stage;
        }
        public void Init(int id, Weapon source, AttackType type, AttackInitData initData)
        {
            // Spawns at the weapon's current world position.
            position = source.Transform.WorldTranslation;
            released = false;
            beamStartTime = source.AttackStartTime;
            attackStartTime = stage.Timer.TotalTimeSeconds;

            switch (type)
            {
                case AttackType.Needle:
                    // Spreads shots evenly around a full circle: with a needle count of 8, id 2
                    // flies at 2 × 2π / 8 = π/2.
                    direction = GameMath.VectorFromAngle(initData.needleId * MathHelper.TwoPi / GameGlobals.NeedleAttackCount);
                    break;
                case AttackType.Ballistic:
                    {
                        // Aims at where the player will be, using the player's position and
                        // velocity and this attack's speed, rather than where the player is now.
                        direction = GameMath.Intercept(stage.Player.Position, stage.Player.Speed, position, GameGlobals.EnemyAttackSpeed(type));
                    } break;
                case AttackType.Smash:
                    {
                        // Adds a random spread of up to ±Smash_RandomAngle to the weapon's facing.
                        float rand = GameMath.Random.NextFloat(-GameGlobals.Smash_RandomAngle, GameGlobals.Smash_RandomAngle);
                        direction = GameMath.VectorFromAngle(source.Transform.WorldMatrix.Rotation + rand);
                    } break;
                default:
                    direction = GameMath.VectorFromAngle(source.Transform.WorldMatrix.Rotation);
                    break;
            }

            this.id = id;
            this.source = source;
            this.type = type;
        }

        public void Release()
        {
            // Dropping the weapon and all subscribers keeps a recycled instance from reporting
            // hits for its previous owner.
            source = null;
            OnHit = null;

            released = true;
        }

        /// <summary>
        /// Returns true when the attack should be removed: it left the exterior arena, a beam
        /// outlived BeamTotalTime, or it hit the player.
        /// </summary>
        public bool Update()
        {
            switch (type)
            {
                case AttackType.Vulcan:
                case AttackType.Smash:
                case AttackType.Needle:
                case AttackType.Ballistic:
                case AttackType.Cannon:
                    if (!GameMath.InsideBox(Vector2.Zero, GameGlobals.ExteriorArenaSize, Position))
                    {
                        return true;
                    }
                    // Straight shots keep a constant velocity along the direction fixed in Init.
                    linearVelocity = direction * GameGlobals.EnemyAttackSpeed(type);
                    break;
                case AttackType.Beam:
                    if (!GameMath.InsideBox(Vector2.Zero, GameGlobals.ExteriorArenaSize, Position))
                    {
                        return true;
                    }

                    if (stage.Timer.TimeSince(beamStartTime) > GameGlobals.BeamTotalTime)
                    {
                        return true;
                    }

                    float speed = GameGlobals.EnemyAttackSpeed(type);

                    // Beam length grows with the time since the attack began, counted from one
                    // frame earlier so the first frame already has length. For example, 0.5 s
                    // elapsed, a 0.016 s frame and speed 1000 give 516 units.
                    float beamDistance = stage.Timer.TimeSince(attackStartTime - stage.Timer.LastIntervalSeconds) * speed;
                    // Re-reads the weapon's rotation and position each frame, so the beam follows
                    // the turret's current aim.
                    direction = GameMath.VectorFromAngle(source.Transform.WorldMatrix.Rotation);
                    position = source.Transform.WorldTranslation + direction * beamDistance;
                    linearVelocity = direction * speed;
                    break;
            }

            // Distance covered this frame; it is used both for the sweep test and for the move.
            Vector2 travelled = linearVelocity * stage.Timer.LastIntervalSeconds;

            if (!IsBeam || IsBeamActive)
            {
                if (stage.Player.IsAlive)
                {
                    // Tests the whole segment covered this frame, not just its end point, so a
                    // fast shot cannot skip past the player between frames.
                    if (GameMath.DistancePointToLine(position, position + travelled, stage.Player.Position) < GameGlobals.PlayerRadius)
                    {
                        // Only a hit that kills (Die returns true) credits the source weapon;
                        // OnHit fires either way.
                        if (stage.Player.Die(false, (Player.DeathReason)type))
                        {
                            source.HitEnemy();
                        }

                        if (OnHit != null)
                        {
                            OnHit(this, stage.Player);
                        }

                        return true;
                    }
                }
            }

            // Reached only without a hit, so a shot that hits stays where it was at the start of
            // this frame.
            position += travelled;

            return false;
        }
    }
}
