/*
 * Draws and animates the player's ship from the Stage's Player state. The constructor builds the
 * child elements: the boost trail, the ship model, the shield, thruster and shot emitters, and a
 * looping shot sound, which stops when the stage reports the game finished. Each DoUpdate turns
 * emitters and sound on or off from the player's shooting, shield, movement and alive flags. It
 * then moves the item to the player's world position and eases its heading and banking roll toward
 * a target angle before letting the children update.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

using FarseerPhysics.Dynamics;

using Quasar;
using Quasar.Global;
using Quasar.Render;
using Quasar.Audios;
using Quasar.Particles;

using InfinityDanger.Logic;

namespace InfinityDanger.Items.Game
{
    class PlayerItem : RenderItem
    {
        private Player player;
        Element ship;
        ParticleSystem boostParticles;
        ParticleSystem shieldParticles;
        ParticleSystem thrusterParticles;
        ParticleSystem shootParticles;
        Audio playerShotAudio;

        /// <summary>
        /// The smoothed heading in radians, used as the yaw about Y; it starts from the player's
        /// rotation and eases toward the target in DoUpdate.
        /// </summary>
        private float rotation;
        /// <summary>
        /// The smoothed bank angle about X, eased toward a target each frame.
        /// </summary>
        private float roll;

        public PlayerItem(Stage stage)
        {
            player = stage.Player;

            rotation = stage.Player.Rotation;

            // Create the particle system and add it to the item
            boostParticles = ParticleSystem.Load("ShipBoost");
            // Placed 30 units back on local X, so the trail follows the ship's rotation as a
            // child.
            boostParticles.Transform.Translation = new Vector3(-30, 0, 0);
            addChild(boostParticles);

            // Create the model and it to the item
            ship = ElementLoader.Load("Models/Player/Player");
            addChild(ship);

            // Create the shield particle system and add it to the item
            shieldParticles = ParticleSystem.Load("ShipShield");
            addChild(shieldParticles);
            shieldParticles.EnableEmitters = false;

            thrusterParticles = ParticleSystem.Load("Thrusters");
            thrusterParticles.EnableEmitters = false;
            // DoUpdate sets the thruster and shot emitter translations itself from this item's
            // translation, so they take no transform from the ship.
            thrusterParticles.Transform.IgnoreParent = true;
            addChild(thrusterParticles);

            shootParticles = ParticleSystem.Load("PlayerShoot");
            shootParticles.EnableEmitters = false;
            shootParticles.Transform.IgnoreParent = true;
            shootParticles.Transform.Translation = new Vector3(0, -16, 0);

            addChild(shootParticles);

            playerShotAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Player"]);
            // The sound loops; DoUpdate calls Start on every shooting frame and Stop otherwise,
            // and the game-finished handler stops it as well.
            playerShotAudio.Loop = true;
            playerShotAudio.Volume = 0.5f;

            // Listen to game finished
            stage.OnGameFinished += stage_OnGameFinished;
        }

        void stage_OnGameFinished(Stage s)
        {
            playerShotAudio.Stop();
        }

        /// <summary>
        /// Handles player update event.
        /// </summary>
        protected override void DoUpdate()
        {
            // Shot effects need all three: the stage not paused, the player shooting and the
            // player alive.
            if (!player.Stage.IsPaused && player.IsShooting && player.IsAlive)
            {
                playerShotAudio.Start();
                // Enable shoot emitter
                shootParticles.EnableEmitters = true;
                // The emitter sits 16 units out along the shoot direction, as mapped by
                // Stage.WorldPosition, and then shifted down 16 on Y.
                shootParticles.Transform.Translation = transform.Translation + player.Stage.WorldPosition(player.ShootDirection) * 16 + new Vector3(0, -16, 0);
            }
            else
            {
                // Disable shoot emitter
                shootParticles.EnableEmitters = false;
                playerShotAudio.Stop();
            }

            // Enable shield emitter
            if (player.IsAlive && player.IsShielded)
            {
                shieldParticles.EnableEmitters = true;
            }
            else
            {
                // Disable shield emitter
                shieldParticles.EnableEmitters = false;
            }

            if (player.IsAlive && !GameMath.ZeroLength(player.Speed))
            {
                thrusterParticles.Transform.Translation = transform.Translation + new Vector3(0, -16, 0);

                // The thruster faces the direction of movement, taken as the speed vector's angle
                // plus a quarter turn, about the Y axis.
                thrusterParticles.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitY, GameMath.VectorAngle(player.Speed) + MathHelper.PiOver2);

                thrusterParticles.EnableEmitters = true;
            }
            else
            {
                thrusterParticles.EnableEmitters = false;
            }


            // Enable/Disable element rendering
            ship.Visible = player.IsAlive;
            // The boost trail follows ship visibility, so a dead ship leaves no trail.
            boostParticles.EnableEmitters = ship.Visible;

            transform.Translation = player.WorldPosition;

            // Calculate maximum aim direction
            float dir = 0;
            float rol = 0;
            
            // Target heading, in order of preference: the aim direction, then the player's
            // rotation while it moves, else the current heading, which leaves no turn.
            if (!GameMath.ZeroLength(player.ShootDirection))
            {
                dir = GameMath.VectorAngle(player.ShootDirection);
            }
            else if (!GameMath.ZeroLength(player.Speed))
            {
                dir = player.Rotation;
            }
            else
            {
                dir = rotation;
            }

            float diff = GameMath.AngleDifferenceRadians(rotation, dir);

            // The base roll is the remaining turn bounded to ±π/2, so a heading error of 0.3 rad
            // banks 0.3, while 2.0 rad banks only 1.5708.
            rol = GameMath.Clamp(-MathHelper.PiOver2, MathHelper.PiOver2, diff);

            if (!GameMath.ZeroLength(player.ShootDirection) && !GameMath.ZeroLength(player.Speed))
            {
                // Calculate roll for direction
                diff = GameMath.AngleDifferenceRadians(dir, player.Rotation);
                // When the player aims and moves at once, an extra bank is interpolated between 0
                // and π/4 from the sine of the angle between aim and movement, so moving sideways
                // to the aim banks the most.
                rol += GameMath.Interpolate(0, MathHelper.PiOver4, (float)Math.Sin(diff));
            }

            // Roll and heading approach their targets through AngleDamping with the frame
            // interval, roll with 0.025 and heading with 0.008, so the ship eases rather than
            // snapping.
            roll = GameMath.AngleDamping(roll, rol, 0.025f, Timer.DefaultTimer.LastIntervalSeconds);

            rotation = GameMath.AngleDamping(rotation, dir, 0.008f, Timer.DefaultTimer.LastIntervalSeconds);

            // The yaw about Y is combined with the roll about X; swapping the quaternion order
            // would bank around a different axis.
            transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitY, rotation) * Quaternion.CreateFromAxisAngle(Vector3.UnitX, roll);
            
            // The base update runs after this item's transform is set, so the children see this
            // frame's position and rotation.
            base.DoUpdate();
        }
    }
}
