/*
 * Builds the rendered world for one Stage and turns its events into visuals, sound and gamepad
 * rumble. The constructor assembles the camera, a scrolling background, the force-field arena,
 * particle systems, player, bullets, enemy attacks, a missile container and the boss, then
 * subscribes handlers to stage, player and boss events. Missiles are mirrored by pooled
 * MissileItem nodes held in a dictionary keyed by missile id: spawn fetches and registers one,
 * removal unregisters it and returns it to the pool. Update feeds shader parameters, fires the
 * delayed boss-death rumble and cuts the looping hit sound.
 */
using System;
using System.Collections.Generic;
using Quasar;
using Quasar.Textures;
using Quasar.Shaders;
using Quasar.Elements;
using Quasar.Elements.Cameras;
using Quasar.Meshes;
using Microsoft.Xna.Framework;
using Quasar.Global;
using static Quasar.Global.Timer;
using InfinityDanger.Items.Game;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using Quasar.Input;
using Quasar.Audios;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.Logic;
using Quasar.Particles;
namespace InfinityDanger.Scenes
{
    class StageScene : Scene, ICreator<MissileItem>
    {
        private Stage stage;
        private Camera gameCamera;
        private PlayerBulletsItem bullets;
        private EnemyAttacksItem enemyAttacks;
        private Element missiles;
        private BossItem bossItem;
        private  Sized2DRectangleMesh backgroundMesh;
        private  RenderItem arenaMesh;
        private Audio explodeAudio,midExplodeAudio,bigExplodeAudio,hitAudio,bossAproachesAudio,dangerAudio;
        private ParticleSystem explodeParticles, smallExplodeParticles, bossExplodeParticles,cloudParticles;
        private ParticleSystem missileParticles;
        private ParticleEmitter missileParticleEmitter;
        private ParticleSystem hitParticles;
        private Dictionary<int, MissileItem> missileNodes = new Dictionary<int, MissileItem>(40);
        /// <summary>
        /// Shared by all scenes and seeded from a random float truncated to an int, so the first
        /// scene's background is picked at random.
        /// </summary>
        private static int bgIndex = (int)GameMath.Random.NextFloat(1, 5);
        private CustomPool<MissileItem> missilePool;
        private Vector3 playerPosDamp;
        /// <summary>
        /// Returns the current index and then advances it, wrapping from 4 back to 1; starting at
        /// 3, successive reads give 3, 4, 1, 2, so each new scene loads the next background.
        /// </summary>
        private static int BgIndex { get { int val = StageScene.bgIndex; ++StageScene.bgIndex; if (StageScene.bgIndex > 4) StageScene.bgIndex = 1; return val; } }
        public StageScene(Stage stage)
            : base()
        {
            this.stage = stage;
            gameCamera = new GameCamera(stage);
            Add(gameCamera);
            Camera = gameCamera;

            stage.OnMissileSpawn += OnMissileSpawn;
            stage.OnMissileRemoved += OnMissileRemoved;

            // BACKGROUND
            float backSize = Camera2D.PseudoBackBufferHeight;
            if( Camera2D.PseudoBackBufferWidth > backSize ) backSize = Camera2D.PseudoBackBufferWidth;
            // The square background spans 7.2 times the larger pseudo back-buffer side.
            backSize *= 7.2f;
            backgroundMesh = new Sized2DRectangleMesh(new Vector2(backSize, backSize), TextureManager.Textures["Backgrounds/bg" + BgIndex]);
            backgroundMesh.Shader = ShaderManager.Shaders["OffsetUV"];
            backgroundMesh.FirstMaterial.FloatParameters.Add(0f);
            backgroundMesh.FirstMaterial.FloatParameters.Add(-0.0625f);
            RenderItem background = new RenderItem(backgroundMesh);
            // Rotating -90 degrees about X lays the rectangle's XY plane flat in XZ, and the
            // translation sinks it 1200 units below the arena.
            background.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitX, -(float)Math.PI * 0.5f);
            background.Transform.Translation = new Vector3(0f,-1200f,0f);
            Add(background);


            // FORCE FIELD
            arenaMesh = new RenderItem(MeshManager.Meshes["ArenaLimits/ArenaMesh"]);
            arenaMesh.Mesh.Shader = ShaderManager.Shaders["ForceField"];
            // These entries fill slot 0 of each parameter list; Update overwrites
            // FloatParameters[0] with the elapsed time and Vector4Parameters[0] with the damped
            // player position every frame.
            arenaMesh.Mesh.FirstMaterial.FloatParameters.Add(0f);
            arenaMesh.Mesh.FirstMaterial.FloatParameters.Add(300f);
            arenaMesh.Mesh.FirstMaterial.FloatParameters.Add(200f);
            arenaMesh.Mesh.FirstMaterial.Vector4Parameters.Add(new Vector4());
            arenaMesh.Mesh.FirstMaterial.Textures.Add(TextureManager.Textures["gridTexture"]);
            arenaMesh.Mesh.FirstMaterial.SetForcedAlpha(true);
            // The arena's X and Z extents get a 25-unit margin, and its height is fixed at 600.
            arenaMesh.Transform.Scale = new Vector3(GameGlobals.ArenaSize.X + 25f,600.0f ,GameGlobals.ArenaSize.Y + 25f);
            Add(arenaMesh);



            // PARTICLES
            cloudParticles = ParticleSystem.Load("sky");
            Add(cloudParticles);



            // PLAYER
            PlayerItem playerItem = new PlayerItem(stage);
            Add(playerItem);
            // PLAYER BULLETS
            bullets = new PlayerBulletsItem(stage);
            Add(bullets);
            // ENEMY ATTACKS
            enemyAttacks = new EnemyAttacksItem(stage);
            Add(enemyAttacks);
            // MISSILES
            missileParticles = ParticleSystem.Load("Missile");
            missileParticleEmitter = missileParticles.Emitters["Smoke"];
            // The smoke emitter serves only as a template: Create clones it for each new
            // MissileItem and adds the clone to this system.
            missileParticleEmitter.Enabled = false;
            Add(missileParticles);
            // The pool calls back into this scene's ICreator.Create whenever it needs a new item.
            missilePool = new CustomPool<MissileItem>( this, 10 );
            missiles = new Element();
            Add(missiles);
            // BOSS
            bossItem = new BossItem(stage);
            Add(bossItem);

            Light light = new Quasar.Elements.Light();
            light.Ambient = Vector3.One;
            light.Transform.Translation = new Vector3(0, 1000, 0);
            addLight(light);

            explodeParticles = ParticleSystem.Load("ShipExplode");
            Add(explodeParticles);

            smallExplodeParticles = ParticleSystem.Load("BossExplodeSmall");
            Add(smallExplodeParticles);

            bossExplodeParticles = ParticleSystem.Load("BigExplosion");
            Add(bossExplodeParticles);


            explodeAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Explosion"]);
            midExplodeAudio = new PooledAudio(SoundEffectManager.SoundEffects["ExplosionMid"],3);
            bigExplodeAudio = new SimpleAudio(SoundEffectManager.SoundEffects["ExplosionBig"]);
            stage.Player.OnDeath += Player_OnDeath;
            stage.Boss.OnDie += Boss_OnDie;
            stage.Boss.Core.OnChildDeath += new Core.AttachableDeathHandler(Core_OnChildDeath);
            stage.OnPlayerBulletHit += new Stage.PlayerBulletHitHandler(stage_OnPlayerBulletHit);
            hitParticles = ParticleSystem.Load("BossHit");
            Add(hitParticles);

            hitAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Bullets/Hit"]);
            // Looped and started on every bullet hit; Update stops it once 0.1 seconds pass
            // without a hit, so steady fire keeps one continuous sound.
            hitAudio.Loop = true;
            hitAudio.Volume = 0.5f;

            stage.OnWaveStarted += new Stage.WaveHandler(stage_OnWaveStarted);
            stage.OnGameFinished += new Stage.StageHandler(stage_OnGameFinished);
            stage.OnWaveStart += new Stage.WaveHandler(stage_OnWaveStart);
            bossAproachesAudio = new SimpleAudio(SoundEffectManager.SoundEffects["BossAproaches"]);
            dangerAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Danger"]);
            dangerAudio.Volume = 0.8f;
        }

        void stage_OnWaveStart(Stage s, int wave)
        {
            Jukebox.Instance.Stop();
            dangerAudio.Start();
        }

        void stage_OnGameFinished(Stage s)
        {
            hitAudio.Stop();
        }

        void stage_OnWaveStarted(Stage s, int wave)
        {
            bossAproachesAudio.Start();
            Jukebox.Instance.Start();
        }

        void stage_OnPlayerBulletHit(Stage s, PlayerBullet bullet, Attachable attachable)
        {
            hitParticles.Burst(bullet.WorldPosition);
            // Taken from DefaultTimer, the same clock Update compares against when cutting the hit
            // sound.
            bossHitTime = DefaultTimer.CurrentTotalTimeSeconds;
            hitAudio.Start();
        }

        /// <summary>
        /// Bursts a small explosion at this piece and, for a Piece, recursively at every live
        /// attached child, so the whole live branch below it explodes.
        /// </summary>
        void ExplodePiece( Attachable piece )
        {
            smallExplodeParticles.Burst(piece.CenterWorldPoint);
            Piece p = piece as Piece;
            if (p != null)
            {
                foreach( AttachmentPoint child in p.Attachments )
                {
                    if (child.AttachedItem != null && child.AttachedItem.IsAlive)
                        ExplodePiece(child.AttachedItem);
                }
            }
        }

        void Core_OnChildDeath(Attachable piece, bool isSibling)
        {
            // Only non-sibling deaths get rumble, sound and explosions.
            if (!isSibling)
            {
                Gamepad.Instance(stage.Player.Owner).vibrateFor(0.3f, 0f, 400);
                // Pitch varies between 0.8 and 1.1 so repeated explosions do not sound identical.
                midExplodeAudio.Speed = 1 + GameMath.Random.NextFloat(-0.2f, .1f);
                midExplodeAudio.Start();
                ExplodePiece(piece);
            }
        }
        /// <summary>
        /// Nonzero while the second, full-strength rumble after the boss's death is pending; Update
        /// clears it once that rumble fires.
        /// </summary>
        long bossDeathTime = 0;
        void Boss_OnDie(Logic.Boss.Boss boss)
        {
            Jukebox.Instance.Stop();
            ExplodePiece(boss.Core);
            bossExplodeParticles.Burst(boss.Core.CenterWorldPoint);
            bigExplodeAudio.Start();
            bossDeathTime = stage.Timer.TotalTime;
            Gamepad.Instance(stage.Player.Owner).vibrateFor(0.3f, 0f, 1250);
        }

        void Player_OnDeath(Player player, Player.DeathReason reason)
        {
            explodeParticles.Burst(player.WorldPosition);
            explodeAudio.Start();
        }

        public override void Update()
        {
            // Moves the damped position a fraction of the way each frame; at 1/60 s the factor is
            // about 0.17, so the force field trails the player smoothly.
            playerPosDamp = Vector3.Lerp(playerPosDamp, stage.Player.WorldPosition, DefaultTimer.LastIntervalSeconds * 10);
            arenaMesh.Mesh.FirstMaterial.Vector4Parameters[0] = new Vector4(playerPosDamp, 0);
            arenaMesh.Mesh.FirstMaterial.FloatParameters[0] = DefaultTimer.CurrentTotalTimeSeconds;
            if (bossDeathTime != 0)
            {
                // Waits the same 1250 that the first rumble was given before starting the
                // full-strength one.
                if (stage.Timer.TimeSince(bossDeathTime) > 1250)
                {
                    Gamepad.Instance(stage.Player.Owner).vibrateFor(1f, 1f, 1000);
                    bossDeathTime = 0;
                }
            }

            base.Update();

            if (DefaultTimer.CurrentTotalTimeSeconds - bossHitTime >= 0.1f)
                hitAudio.Stop();
        }
        float bossHitTime = 0;
        
        void OnMissileRemoved(Stage s, Missile missile)
        {
            MissileItem missileItem;
            // Missiles with no registered node are ignored; otherwise the explosion plays, then
            // the node is cleared, unregistered, detached and pooled.
            if (missileNodes.TryGetValue(missile.Id, out missileItem))
            {
                midExplodeAudio.Start();
                smallExplodeParticles.Burst(missile.WorldPosition);
                missileItem.Clear();
                missileNodes.Remove(missile.Id);
                missiles.removeChild(missileItem);
                missilePool.Insert(missileItem);
            }
        }

        void OnMissileSpawn(Stage s, Missile missile)
        {
            MissileItem missileItem = missilePool.Fetch();
            missileItem.SetMissile(missile);
            missiles.addChild(missileItem);
            // Dictionary.Add throws if the id is already registered, so ids must be unique among
            // live missiles.
            missileNodes.Add(missile.Id, missileItem);
        }

        public override void Render()
        {
            base.Render();
        }

        public override void Dispose()
        {
            stage = null;
            if( enemyAttacks != null ) enemyAttacks.Dispose();
            enemyAttacks = null;
            base.Dispose();
        }

        MissileItem ICreator<MissileItem>.Create()
        {
            // Each item gets its own clone of the smoke emitter, registered with the shared
            // missile particle system, so every missile trails its own smoke.
            ParticleEmitter emitter = missileParticleEmitter.Clone();
            missileParticles.AddParticleEmitter(emitter);
            return new MissileItem(stage, emitter);
        }
    }
}
