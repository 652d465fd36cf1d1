/*
 * Drives one controller-owned player entity. Each Update while alive reads movement and aim input,
 * then sets the body velocity and rotation. It also adjusts the shot spread from the triggers and
 * fires through Stage.PerformShoot at a rate carried over between frames in shootFactor. Die moves
 * the player to Dead unless a respawn shield protects it, and notifies OnDeath subscribers.
 * Respawn resets the pose and opens a new shield window. The physics body is switched from the
 * base kinematic setup to a dynamic one with its own collision filtering.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using Quasar.Global;
using Quasar.Input;
using FarseerPhysics.Collision.Shapes;

namespace InfinityDanger.Logic
{
    class Player : Entity
    {
        #region DeathReason

        public enum DeathReason
        { 
            Vulcan,
            Beam,
            Smash,
            Needle,
            Ballistic,
            Cannon,
            Missile,
            TimeOut,
            Collision
        }

        #endregion

        #region PlayerState

        public enum PlayerState
        { 
            Alive,
            Dead
        }

        #endregion

        #region Delegates

        public delegate void PlayerDeathHandler(Player player, DeathReason reason);
        
        #endregion

        #region Events

        PlayerDeathHandler playerDeath;

        public event PlayerDeathHandler OnDeath
        {
            // Custom accessors keep the subscriber chain in the private playerDeath field, which
            // Die invokes directly.
            add { playerDeath = (PlayerDeathHandler)Delegate.Combine(playerDeath, value); }
            remove { playerDeath = (PlayerDeathHandler)Delegate.Remove(playerDeath, value); }
        }

        #endregion

        #region Access

        PlayerState playerState = PlayerState.Alive;
        public bool IsAlive
        {
            get { return playerState == PlayerState.Alive; }
        }

        public PlayerState State
        {
            get { return playerState; }
        }

        PlayerIndex owner;

        public PlayerIndex Owner
        {
            get { return owner; }
        }

        #endregion

        #region Shooting

        Vector2 shootDirection;

        public Vector2 ShootDirection
        {
            get { return shootDirection; }
        }
        float shootFactor = 0f;


        #endregion

        #region Shield

        /// <summary>
        /// The start is placed one full shield duration in the past, so a newly built player begins
        /// unshielded. Only Respawn opens a shield window.
        /// </summary>
        long shieldStartTime = -GameGlobals.RespawnShieldDuration;

        public bool IsShielded
        {
            // The player stays shielded for RespawnShieldDuration measured from the last Respawn.
            get { return Stage.Timer.TimeSince(shieldStartTime) < GameGlobals.RespawnShieldDuration; }
        }

        #endregion

        #region Shot aperture

        float shootAperture = GameGlobals.MinShootAperture;

        public float ShootAperture
        {
            get { return shootAperture; }
        }

        #endregion

        #region Rotation

        float rotation = (float)Math.PI / 2;

        public float Rotation
        {
            get { return rotation; }
        }

        #endregion

        #region Instantiation

        public Player(Stage stage, PlayerIndex owner)
            : base(stage, GameGlobals.PlayerRadius)
        {
            this.owner = owner;
            // The constructor only positions the player; it does not start a shield the way
            // Respawn does.
            SetPosition(GameGlobals.PlayerRespawnPosition);
        }

        public void Respawn()
        {
            rotation = (float)Math.PI / 2;
            SetPosition(GameGlobals.PlayerRespawnPosition);
            playerState = PlayerState.Alive;
            // Recording the current total time opens the shield window that IsShielded tests.
            shieldStartTime = Stage.Timer.TotalTime;
        }

        #endregion

        public bool IsShooting
        {
            get { return !shootDirection.ZeroLength(); }
        }

        protected override void InitPhysics(FarseerPhysics.Dynamics.World world, float radius)
        {
            base.InitPhysics(world, radius);
            // The base body is kinematic; making it dynamic lets the velocity set in Update drive
            // it through the physics step. The fixture collides with Cat2 and also joins Cat1.
            Fixture.Body.BodyType = BodyType.Dynamic;
            Fixture.CollisionFilter.CollidesWith = Category.Cat2;
            Fixture.CollisionFilter.AddCollisionCategory(Category.Cat1);
        }

        #region Methods

        public override void Update()
        {
            if (IsAlive)
            {
                // Movement

                Vector2 controlsMovement = Controls.Movement(owner);

                // Stick input longer than 1 is cut to unit length so diagonals are not faster.
                // Shorter vectors are kept, so partial tilt gives partial speed.
                if (controlsMovement.LengthSquared() > 1)
                {
                    controlsMovement.Normalize();
                }

                Body.LinearVelocity = controlsMovement * GameGlobals.PlayerSpeed;
                rotation = GameMath.VectorAngle(ref controlsMovement);

                // Shooting

                Vector2 controlsShooting = Controls.Aim(owner);
                this.shootDirection = controlsShooting;
                float shootUp = Quasar.Input.Gamepad.Instance(owner).TriggerPosition(Trigger.Right);
                float shootDown = Quasar.Input.Gamepad.Instance(owner).TriggerPosition(Trigger.Left);
                // The right trigger widens the aperture and the left narrows it, each scaled by
                // the frame time and ShootApertureChangeSpeed, with the result clamped between
                // MinShootAperture and MaxShootAperture. For example, a fully pressed right
                // trigger during a 0.5 s frame adds half of ShootApertureChangeSpeed.
                shootAperture = GameMath.Clamp(GameGlobals.MinShootAperture, GameGlobals.MaxShootAperture, shootAperture + shootUp * GameGlobals.ShootApertureChangeSpeed * Stage.Timer.LastIntervalSeconds - shootDown * GameGlobals.ShootApertureChangeSpeed * Stage.Timer.LastIntervalSeconds);

                if (!controlsShooting.ZeroLength())
                {
                    // shootFactor accumulates fractional shots. With a ShootRate of 10 and a 0.016
                    // s frame it gains 0.16 per frame, so one shot fires about every seventh
                    // frame. Only the integer part fires, and the remainder is kept at the
                    // subtraction below.
                    shootFactor += Stage.Timer.LastIntervalSeconds * GameGlobals.ShootRate;
                    int shotsToPerform = (int)shootFactor;
                    for (int i = 0; i < shotsToPerform; i++)
                    {
                        // Each shot takes the aim angle and adds a uniform random offset within
                        // plus or minus half the aperture.
                        float angle = GameMath.VectorAngle(ref shootDirection);
                        Stage.PerformShoot(GameMath.VectorFromAngle(angle + GameMath.Random.NextFloat(-shootAperture * 0.5f, shootAperture * 0.5f)));
                    }
                    shootFactor -= shotsToPerform;
                }
                else
                {
                    // Releasing the aim discards any partial shot, so the next burst starts from
                    // zero.
                    shootFactor = 0f;
                }
            }

            // This clamp runs even when the player is dead. It keeps the body inside an arena
            // centred on the origin, extending half of ArenaSize in each direction.
            Body.Position = Vector2.Clamp(Body.Position, -GameGlobals.ArenaSize * 0.5f, GameGlobals.ArenaSize * 0.5f);

            base.Update();
        }

        /// <summary>
        /// Returns true only when this call moves the player to Dead. An already dead player
        /// returns false, and a shielded player also returns false unless forceDeath is set. On
        /// success the velocity is zeroed, the owner's gamepad vibrates, and OnDeath fires with the
        /// reason.
        /// </summary>
        public bool Die(bool forceDeath, DeathReason reason)
        {
            if (playerState != PlayerState.Dead)
            {
                if (!IsShielded || forceDeath)
                {
                    Body.LinearVelocity = Vector2.Zero;
                    playerState = PlayerState.Dead;
                    Quasar.Input.Gamepad.Instance(owner).vibrateFor(0.5f, 0.5f, 600);
                    if (playerDeath != null)
                    {
                        playerDeath(this, reason);
                    }
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
