/*
 * Draws every live enemy projectile each frame by copying attack positions from the stage into
 * fixed-size particle meshes, one mesh per attack type, and plays the matching sounds. The
 * constructor loads textures, shaders and sounds, then subscribes to the stage's spawn events,
 * which fire a muzzle burst and a one-shot sound as attacks or missiles appear. DoUpdate rebuilds
 * all particle data from scratch. It zeroes the counters, returns last frame's beam items to the
 * shared pool, walks the boss's piece tree for firing beam weapons, then sorts stage.EnemyAttacks
 * into meshes by type. The looping laser sound runs only while this frame found at least one beam
 * item and the stage is not paused.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Quasar;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Particles;
using Quasar.Shaders;
using Quasar.Textures;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using Quasar.GameUtils.Logic;
using Quasar.Audios;
using Quasar.GameUtils.Render;

namespace InfinityDanger.Items.Game
{
    class EnemyAttacksItem : RenderItem
    {
        /// <summary>
        /// Each limit is the capacity of its mesh, e.g. 0x800 = 2048 plain shots and 0x200 = 512
        /// for the others; attacks past a limit in one frame are not drawn.
        /// </summary>
        private const int SHOT_LIMIT = 0x800;
        private const int LASER_LIMIT = 0x200;
        private const int LASER_READY_LIMIT = 0x200;
        private const int NEEDLE_LIMIT = 0x200;
        private const int SMASH_LIMIT = 0x200;
        private const int BALLISTIC_LIMIT = 0x200;
        private const int CANNON_LIMIT = 0x200;
        /// <summary>
        /// Caps the muzzle flashes that CheckBeams adds per frame.
        /// </summary>
        private const int BEAMSHOOT_LIMIT = 16;

        private Stage stage;

        // Projectile Meshes
        ParticleMesh shotParticles;
        private int shotCount = 0;

        ParticleMesh laserParticles;
        private int laserCount = 0;
        private int laserReadyCount = 0;
        /// <summary>
        /// Holds only the BeamItems fetched this frame; DoUpdate returns them all to the pool and
        /// clears the list before CheckBeams refills it.
        /// </summary>
        private List<BeamItem> beams = new List<BeamItem>(15);

        ParticleMesh needleParticles;
        private int needleCount = 0;

        ParticleMesh smashParticles;
        private int smashCount = 0;

        ParticleMesh ballisticParticles;
        private int ballisticCount = 0;

        ParticleMesh cannonParticles;
        private int cannonCount = 0;

        ParticleMesh beamShootParticles;
        private int beamShootCount = 0;

        // Audios
        Audio vulcanAudio;
        Audio laserAudio;
        Audio needleAudio;
        Audio smashAudio;
        Audio rocketAudio;
        Audio ballisticAudio;
        Audio cannonAudio;

        /// <summary>
        /// Loaded from the "TurretShot" particle definition and burst at each spawning attack's
        /// position.
        /// </summary>
        ParticleSystem turretShots;

        public EnemyAttacksItem(Stage stage)
        {
            this.stage = stage;

            shotParticles = new ParticleMesh(TextureManager.Textures["Bullets/EnemyShot"], SHOT_LIMIT);
            shotParticles.Shader = ShaderManager.Shaders["BossBullet"];
            shotParticles.FirstMaterial.SetForcedAlpha(true);

            laserParticles = new ParticleMesh(TextureManager.Textures["Bullets/BeamShoot"], LASER_LIMIT);
            laserParticles.Shader = ShaderManager.Shaders["BossBullet"];
            laserParticles.FirstMaterial.SetForcedAlpha(true);

            needleParticles = new ParticleMesh(TextureManager.Textures["Bullets/Needle"], NEEDLE_LIMIT);
            needleParticles.Shader = ShaderManager.Shaders["BossBullet"];
            needleParticles.FirstMaterial.SetForcedAlpha(true);

            smashParticles = new ParticleMesh(TextureManager.Textures["Bullets/Smash"], SMASH_LIMIT);
            smashParticles.Shader = ShaderManager.Shaders["BossBullet"];
            smashParticles.FirstMaterial.SetForcedAlpha(true);

            ballisticParticles = new ParticleMesh(TextureManager.Textures["Bullets/Ballistic"], BALLISTIC_LIMIT);
            ballisticParticles.Shader = ShaderManager.Shaders["BossBullet"];
            ballisticParticles.FirstMaterial.SetForcedAlpha(true);

            cannonParticles = new ParticleMesh(TextureManager.Textures["Bullets/Cannon"], CANNON_LIMIT);
            cannonParticles.Shader = ShaderManager.Shaders["BossBullet"];
            cannonParticles.FirstMaterial.SetForcedAlpha(true);

            // Uses the same texture as the laser mesh but has its own small capacity for muzzle
            // flashes of boss beam weapons.
            beamShootParticles = new ParticleMesh(TextureManager.Textures["Bullets/BeamShoot"], BEAMSHOOT_LIMIT);
            beamShootParticles.Shader = ShaderManager.Shaders["BossBullet"];
            beamShootParticles.FirstMaterial.SetForcedAlpha(true);

            addMesh(shotParticles);
            addMesh(laserParticles);
            addMesh(needleParticles);
            addMesh(smashParticles);
            addMesh(ballisticParticles);
            addMesh(cannonParticles);
            addMesh(beamShootParticles);
            turretShots = ParticleSystem.Load("TurretShot");
            addChild(turretShots);

            // Pool capacity 15 matches the initial capacity of the beams list.
            Quasar.GameUtils.Logic.Pool<BeamItem>.SetCapacity(15);

            vulcanAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Vulcan"]);
            laserAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Laser"]);
            // Only the laser sound loops; DoUpdate starts or stops it every frame instead of
            // playing it per spawn.
            laserAudio.Loop = true;
            needleAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Needle"]);
            smashAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Smash"]);
            rocketAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Rocket"]);
            // Ballistic attacks reuse the Vulcan sound effect under a separate audio instance.
            ballisticAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Vulcan"]);
            cannonAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Cannon"]);

            // These handlers only add spawn effects; drawing the projectiles happens in DoUpdate
            // by polling stage.EnemyAttacks.
            stage.OnEnemyAttackSpawn += stage_OnEnemyAttackSpawn;
            stage.OnMissileSpawn += stage_OnMissileSpawn;
        }

        void stage_OnMissileSpawn(Stage s, Missile m)
        {
            rocketAudio.Start();
        }

        /// <summary>
        /// Beam attacks, and any type not listed, get no burst or sound here; beam sound comes from
        /// the looping laser audio in DoUpdate.
        /// </summary>
        void stage_OnEnemyAttackSpawn(Stage s, EnemyAttack attack)
        {
            switch (attack.Type)
            {
                case EnemyAttack.AttackType.Needle:
                    turretShots.Burst(attack.WorldPosition);
                    needleAudio.Start();
                    break;
                case EnemyAttack.AttackType.Smash:
                    turretShots.Burst(attack.WorldPosition);
                    smashAudio.Start();
                    break;
                case EnemyAttack.AttackType.Vulcan:
                    turretShots.Burst(attack.WorldPosition);
                    vulcanAudio.Start();
                    break;
                case EnemyAttack.AttackType.Ballistic:
                    turretShots.Burst(attack.WorldPosition);
                    ballisticAudio.Start();
                    break;
                case EnemyAttack.AttackType.Cannon:
                    turretShots.Burst(attack.WorldPosition);
                    cannonAudio.Start();
                    break;
            }
        }

        /// <summary>
        /// Depth-first walk from a piece through its attachment points. Each living weapon that is
        /// a beam and currently shooting gets a pooled BeamItem, added as a child and placed by
        /// UpdateBeam, plus one muzzle particle. Attached pieces are searched recursively, so
        /// starting at the boss core covers the whole tree.
        /// </summary>
        void CheckBeams(Piece piece)
        {
            foreach (AttachmentPoint p in piece.Attachments)
            {
                if (p.AttachedItem is Weapon)
                {
                    var w = p.AttachedItem as Weapon;
                    if (!w.IsAlive)
                        continue;
                    if (w.IsBeam && w.IsShooting)
                    {
                        var beam = Quasar.GameUtils.Logic.Pool<BeamItem>.Fetch();
                        beams.Add(beam);
                        addChild(beam);
                        beam.UpdateBeam(w);

                        // The flash sits 30 units above the weapon, is 128 units in size and is
                        // rotated to the weapon's world right vector.
                        if (beamShootCount < BEAMSHOOT_LIMIT)
                            beamShootParticles.ParticleData[beamShootCount++] = new ParticleMesh.Particle(w.WorldPosition + new Vector3(0, 30, 0), Vector4.One, 128.0f, GameMath.VectorAngle(w.Transform.WorldMatrix.Right));
                    }

                }
                if (p.AttachedItem is Piece)
                    CheckBeams(p.AttachedItem as Piece);
            }
        }

        protected override void DoUpdate()
        {
            // Counters restart at zero so every mesh is overwritten from slot 0; ParticleNumber,
            // set after the loop, records how many slots were written this frame.
            shotCount = 0;
            laserCount = 0;
            laserReadyCount = 0;
            needleCount = 0;
            smashCount = 0;
            ballisticCount = 0;
            cannonCount = 0;
            beamShootCount = 0;

            // Releasing last frame's beams before CheckBeams lets it fetch the same instances
            // again from the pool.
            foreach (var beam in beams)
            {
                Quasar.GameUtils.Logic.Pool<BeamItem>.Insert(beam);
                removeChild(beam);
            }
            beams.Clear();

            CheckBeams(stage.Boss.Core);

            // Sizes differ by type: smash 32, needle and cannon 64, beam 80, ballistic and default
            // shots 48; each particle is rotated to the attack's direction.
            foreach (var attack in stage.EnemyAttacks)
                switch (attack.Type)
                {
                    case EnemyAttack.AttackType.Smash:
                        if(smashCount < SMASH_LIMIT)
                            smashParticles.ParticleData[smashCount++] = new ParticleMesh.Particle(attack.WorldPosition, Vector4.One,
                                32.0f, GameMath.VectorAngle(attack.Direction));
                        break;
                    case EnemyAttack.AttackType.Needle:
                        if(needleCount < NEEDLE_LIMIT)
                            needleParticles.ParticleData[needleCount++] = new ParticleMesh.Particle(attack.WorldPosition, Vector4.One,
                                64.0f, GameMath.VectorAngle(attack.Direction));
                        break;
                    case EnemyAttack.AttackType.Cannon:
                        if (cannonCount < CANNON_LIMIT)
                            cannonParticles.ParticleData[cannonCount++] = new ParticleMesh.Particle(attack.WorldPosition, Vector4.One,
                                64.0f, GameMath.VectorAngle(attack.Direction));
                        break;
                    // A beam that is not yet active is drawn at alpha 0.325 as a warning and at
                    // full opacity once it fires.
                    case EnemyAttack.AttackType.Beam:
                        if (laserCount < LASER_LIMIT)
                            laserParticles.ParticleData[laserCount++] = new ParticleMesh.Particle(attack.WorldPosition, 
                                new Vector4(Vector3.One, attack.IsBeamActive ? 1.0f : 0.325f),
                                80.0f, GameMath.VectorAngle(attack.Direction));
                        // Counts charging beams whether or not they fit under LASER_LIMIT.
                        if (!attack.IsBeamActive)
                            laserReadyCount++;
                        break;
                    case EnemyAttack.AttackType.Ballistic:
                        if (ballisticCount < BALLISTIC_LIMIT)
                            ballisticParticles.ParticleData[ballisticCount++] = new ParticleMesh.Particle(attack.WorldPosition, Vector4.One,
                                48.0f, GameMath.VectorAngle(attack.Direction));
                        break;
                    // Vulcan and any type without its own case share the plain shot mesh, the
                    // largest at 2048 slots.
                    default:
                        if (shotCount < SHOT_LIMIT)
                            shotParticles.ParticleData[shotCount++] = new ParticleMesh.Particle(attack.WorldPosition, Vector4.One,
                                48.0f, GameMath.VectorAngle(attack.Direction));
                        break;
                }

            // Publishing the counts at the end keeps each mesh's number in step with the data
            // written during this update.
            beamShootParticles.ParticleNumber = beamShootCount;
            cannonParticles.ParticleNumber = cannonCount;
            ballisticParticles.ParticleNumber = ballisticCount;
            shotParticles.ParticleNumber = shotCount;
            laserParticles.ParticleNumber = laserCount;
            needleParticles.ParticleNumber = needleCount;
            smashParticles.ParticleNumber = smashCount;

            // Driven by the BeamItems from boss weapons, not by Beam-type attacks; pausing the
            // stage silences the loop even while beams exist.
            if (beams.Count > 0 && !stage.IsPaused)
                laserAudio.Start();
            else
                laserAudio.Stop();
            // Calling the base last lets children, including the beam items added this frame,
            // update after they were rebuilt.
            base.DoUpdate();
        }

        public override void Dispose()
        {
            // Stopping the looping laser sound here keeps it from playing on after the item is
            // disposed; the field is nulled so the check skips it on a second call.
            if (laserAudio != null)
            {
                laserAudio.Stop();
                laserAudio = null;
            }
            base.Dispose();
        }
    }
}
