/*
 * Runs one game session: it owns a zero-gravity Farseer world, the player, the boss, a wave
 * manager and pooled lists of player bullets, enemy attacks and missiles, and advances them all on
 * each Update call. A state field drives the wave cycle: StartGame enters WaveStarting, a 5000 ms
 * countdown leads to Playing, the wave manager's end callback moves to WaveEnded, and a 7000 ms
 * countdown starts the next wave's countdown. FinishStage jumps to Finished from any state, while
 * Pause and Resume only switch between Playing and Paused. Entities are fetched from pools and
 * wired to hit handlers that re-raise them as stage events. Removals go into pending queues that
 * are flushed at the start of the next Update, so removal calls made inside the update loops never
 * change a list while it is being enumerated.
 */
namespace InfinityDanger.Logic
{
    using System;
    using System.Collections.Generic;
    using FarseerPhysics.Collision.Shapes;
    using FarseerPhysics.Dynamics;
    using FarseerPhysics.Dynamics.Contacts;
    using InfinityDanger.Logic;
    using InfinityDanger.Logic.Boss;
    using Microsoft.Xna.Framework;
    using Quasar.GameUtils.Logic;
    using Quasar.GameUtils.Logic.Mode;
    using Quasar.Global;
    using PlayerIndex = Microsoft.Xna.Framework.PlayerIndex;
    
    /// <summary>
    /// Implements ICreator for each pooled entity type so the stage itself can be handed to its
    /// pools as the factory; the explicit Create methods at the end build fresh entities bound to
    /// this stage.
    /// </summary>
    internal class Stage : IStage, IDisposable, ICreator<PlayerBullet>, ICreator<EnemyAttack>, ICreator<Missile>
    {
        /// <summary>
        /// Delay in milliseconds between entering WaveStarting and the wave actually starting; used
        /// by WaveStartTimeLeft.
        /// </summary>
        private const long WAVE_START_COUNTDOWN = 5000L;
        /// <summary>
        /// Delay in milliseconds between a wave ending and the next wave's countdown beginning;
        /// used by WaveEndTimeLeft.
        /// </summary>
        public const long WAVE_END_COUNTDOWN = 7000L;

        #region Delegates

        /// <summary>
        /// Every stage event passes the raising Stage first, so one handler can serve several
        /// stages.
        /// </summary>
        public delegate void EnemyAttackHandler(Stage s, EnemyAttack attack);

        public delegate void MissileHandler(Stage s, Missile m);

        public delegate void PlayerBulletHandler(Stage s, PlayerBullet bullet);

        public delegate void PlayerBulletHitHandler(Stage s, PlayerBullet bullet, Attachable attachable);

        public delegate void PlayerBulletHitMissileHandler(Stage s, PlayerBullet bullet, Missile missile);

        public delegate void PlayerHandler(Stage s, Player player);

        public delegate void StageHandler(Stage s);

        public delegate void WaveHandler(Stage s, int wave);

        #endregion

        #region Fields

        /// <summary>
        /// Current phase of the wave cycle; Update switches on it, and StartWave, EndWave and
        /// OnWaveEnded each act only when it holds the phase they expect.
        /// </summary>
        private StageState state;
        /// <summary>
        /// Game clock in milliseconds; its TotalTime is the reference for every countdown and for
        /// respawn timing.
        /// </summary>
        private Timer stageTimer = new Timer();
        private World world;
        #endregion

        #region Events

        /// <summary>
        /// Spawn events are raised after the entity is initialised and added to its list; removed
        /// events are raised after it leaves the list but before it is released and returned to its
        /// pool.
        /// </summary>
        public event PlayerBulletHandler OnPlayerBulletSpawn;

        public event PlayerBulletHandler OnPlayerBulletRemoved;

        public event PlayerBulletHitHandler OnPlayerBulletHit;
        public event PlayerBulletHitMissileHandler OnPlayerBulletHitMissile;

        public event EnemyAttackHandler OnEnemyAttackRemoved;

        public event EnemyAttackHandler OnEnemyAttackSpawn;

        public event MissileHandler OnMissileRemoved;

        public event MissileHandler OnMissileSpawn;

        public event WaveHandler OnWaveEnd;

        public event WaveHandler OnWaveStart;
        public event WaveHandler OnWaveStarted;

        public event StageHandler OnGameFinished;

        #endregion

        #region Properties

        public StageState StageState
        {
            get
            {
                return state;
            }
        }

        /// <summary>
        /// True only in Playing, not in WaveStarting, WaveEnded, Paused or Finished.
        /// </summary>
        public bool IsInPlayableState
        {
            get
            {
                return this.state == StageState.Playing;
            }
        }

        public Timer Timer
        {
            get
            {
                return this.stageTimer;
            }
        }

        public World World
        {
            get
            {
                return world;
            }
        }

        #endregion

        #region Constructors
       
        /// <summary>
        /// The Farseer Settings values are static, so these solver choices (one position and one
        /// velocity iteration, no continuous collision, AABB extension of 50) apply to every World
        /// in the process, not just this one.
        /// </summary>
        public Stage()
        {
            world = new World(new Vector2(0, 0));
            FarseerPhysics.Settings.PositionIterations=1;
            FarseerPhysics.Settings.VelocityIterations=1;
            FarseerPhysics.Settings.ContinuousPhysics=false;
            FarseerPhysics.Settings.AABBExtension = 50f;
		   
            // Each pool receives this stage as its ICreator, so new entities come from the Create
            // methods below.
            playerBulletsPool = new CustomPool<PlayerBullet>(this, 10);
            enemyAttacksPool = new CustomPool<EnemyAttack>(this, 10);
            missilesPool = new CustomPool<Missile>(this, 8);
            boss = new InfinityDanger.Logic.Boss.Boss(this);
            waveManager = new WaveManager(this);
            // The wave manager reports the end of a wave through this callback; it is the only
            // route into the WaveEnded state.
            waveManager.OnWaveEnd += new WaveManager.WaveHandler(OnWaveEnded);
            weaponHash = new WeaponHash(this);
            // The two bullet hit delegates are built once here and the same instances are attached
            // to every bullet fetched in PerformShoot.
            onHitMissileHandler=new PlayerBullet.BulletHitMissileHandler(PlayerBullet_OnHitMissile);
            onHitHandler=new PlayerBullet.BulletHitHandler(PlayerBullet_OnHit);
        }
        #endregion

        #region Indexer

        public Player Player
        {
            get
            {
                return this.player;
            }
        }

        public WeaponHash WeaponHash
        {
            get
            {
                return this.weaponHash;
            }
        }

        public List<PlayerBullet> PlayerBullets
        {
            get
            {
                return this.playerBullets;
            }
        }

        public List<EnemyAttack> EnemyAttacks
        {
            get
            {
                return this.enemyAttacks;
            }
        }

        public List<Missile> Missiles
        {
            get
            {
                return this.missiles;
            }
        }

        public InfinityDanger.Logic.Boss.Boss Boss
        {
            get
            {
                return this.boss;
            }
        }

        public WaveManager WaveManager
        {
            get
            {
                return this.waveManager;
            }
        }

        /// <summary>
        /// Gets the time, in milliseconds, at which the wave countdown started.
        /// Note that the countdown ends afterwards, see <see cref="WAVE_START_COUNTDOWN"/>.
        /// </summary>
        public long WaveStartTime
        {
            get
            {
                return this.waveStartTime;
            }
        }

        /// <summary>
        /// Gets the time, in milliseconds, left to the wave to start.
        /// </summary>
        public long WaveStartTimeLeft
        {
            get
            {
                // For example, with waveStartTime 12000 and TotalTime 15000 this gives 12000 +
                // 5000 - 15000 = 2000 ms left; it goes negative once the countdown has passed.
                return (this.waveStartTime + WAVE_START_COUNTDOWN) - this.Timer.TotalTime;
            }
        }
        /// <summary>
        /// Gets the time, in milliseconds, at which the wave end countdown started.
        /// Note that the countdown ends afterwards, see <see cref="WAVE_END_COUNTDOWN"/>.
        /// </summary>
        public long WaveEndTime
        {
            get
            {
                return this.waveEndTime;
            }
        }

        /// <summary>
        /// Gets the time, in milliseconds, left for the wave to end.
        /// </summary>
        public long WaveEndTimeLeft
        {
            get
            {
                return (this.waveEndTime + WAVE_END_COUNTDOWN) - this.Timer.TotalTime;
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Must run before StartGame and Update, both of which dereference player; calling it again
        /// creates a new Player and subscribes its death event.
        /// </summary>
        public void SetPlayer(PlayerIndex playerIndex)
        {
            player = new Player(this, playerIndex);
            player.OnDeath += new Player.PlayerDeathHandler(Player_OnPlayerDeath);
        }

        /// <summary>
        /// Resets and resumes the clock, so all countdowns restart from zero; the wave countdown
        /// starts at once and OnWaveStart fires for the wave manager's current wave.
        /// </summary>
        public void StartGame()
        {
            this.stageTimer.Reset();
            this.stageTimer.Resume();
            this.state = StageState.WaveStarting;
            player.Enabled = true;
            this.waveStartTime = this.stageTimer.CurrentTotalTime;
            this.waveManager.Start();
            if (OnWaveStart != null)
            {
                OnWaveStart(this, this.waveManager.CurrentWave);
            }
        }

        /// <summary>
        /// Only Playing can be paused; a pause during a wave countdown or after a wave has ended is
        /// ignored.
        /// </summary>
        public void Pause()
        {
            if (state != StageState.Playing) return;
            stageTimer.Pause();
            state = StageState.Paused;
        }

        public void Resume()
        {
            if (state != StageState.Paused) return;
            stageTimer.Resume();
            state = StageState.Playing;
        }
        
        /// <summary>
        /// Ignored unless in Playing, so a duplicate end report, or one arriving while paused or
        /// finished, neither restarts the end countdown nor raises OnWaveEnd twice.
        /// </summary>
        private void OnWaveEnded(int wave)
        {
            if (this.state == StageState.Playing)
            {
                this.state = StageState.WaveEnded;
                this.waveEndTime = this.stageTimer.TotalTime;
                if (OnWaveEnd != null)
                {
                    OnWaveEnd(this, wave);
                }
            }
        }
        public bool IsPaused
        {
            get
            {
                return this.state == StageState.Paused;
            }
        }
        public bool IsFinished
        {
            get
            {
                return state == StageState.Finished;
            }
        }
        /// <summary>
        /// The clock is advanced by a fixed 35 ms per call whenever the stage is not paused.
        /// Pending removals are flushed before anything else so that entities queued last frame are
        /// gone before elements update. Paused has no case in the switch, so while paused nothing
        /// updates and the world does not step, though pending removals are still flushed.
        /// </summary>
        public void Update()
        {
            if (this.state != StageState.Paused)
            {
                this.stageTimer.Clock(35);
            }
            RemovePendingEntities();
            switch (this.StageState)
            {
                case StageState.WaveStarting:
                    // The countdown is checked before elements update, so the frame that reaches
                    // zero already runs in Playing and the wave manager updates in that same
                    // frame.
                    if (this.WaveStartTimeLeft <= 0L)
                    {
                        this.StartWave();
                    }
                    this.UpdateElements();
                    // The physics step always follows UpdateElements and uses the clock's last
                    // interval, so changes made to bodies this frame are integrated in the same
                    // frame; ClearForces then drops the forces applied for this step.
                    this.world.Step(this.Timer.LastIntervalSeconds);
                    this.world.ClearForces();
                    break;

                case StageState.Playing:
                    this.UpdateElements();
                    this.world.Step(this.Timer.LastIntervalSeconds);
                    this.world.ClearForces();
                    break;

                case StageState.WaveEnded:
                    // When the 7000 ms end countdown runs out, EndWave moves to the next wave and
                    // begins its 5000 ms start countdown.
                    if (this.WaveEndTimeLeft <= 0L)
                    {
                        this.EndWave();
                    }
                    this.UpdateElements();
                    this.world.Step(this.Timer.LastIntervalSeconds);
                    this.world.ClearForces();
                    break;

                case StageState.Finished:
                    this.UpdateElements();
                    this.world.Step(this.Timer.LastIntervalSeconds);
                    this.world.ClearForces();
                    break;
            }
        }

        /// <summary>
        /// Advances the wave manager to its next wave and restarts the start countdown; it does
        /// nothing unless the stage is in WaveEnded.
        /// </summary>
        private void EndWave()
        {
            if (this.state == StageState.WaveEnded)
            {
                this.waveManager.NextWave();
                this.waveStartTime = this.stageTimer.CurrentTotalTime;
                this.state = StageState.WaveStarting;
                if (OnWaveStart != null)
                {
                    OnWaveStart(this, this.waveManager.CurrentWave);
                }
            }
        }

        
        /// <summary>
        /// Tells the wave manager to start the current wave and enters Playing; it does nothing
        /// unless the stage is in WaveStarting.
        /// </summary>
        private void StartWave()
        {
            if (this.state == StageState.WaveStarting)
            {
                this.waveManager.StartWave();
                this.state = StageState.Playing;
                if (OnWaveStarted != null)
                {
                    OnWaveStarted(this, this.waveManager.CurrentWave);
                }
            }
        }

        /// <summary>
        /// Updates every entity in a fixed order: weapons, player, bullets, boss, enemy attacks,
        /// missiles, then the wave manager only while Playing. Attacks and missiles whose Update
        /// returns true are queued for removal rather than removed, because removing from a List
        /// during its foreach would throw.
        /// </summary>
        private void UpdateElements()
        {
            if (IsFinished==false)
            {
                // Respawns the dead player once GameGlobals.PlayerRespawnTime has passed since the
                // recorded death time; respawn is skipped after the stage has finished.
                if (player.IsAlive == false
                    && stageTimer.TimeSince(playerDeathTime) >= GameGlobals.PlayerRespawnTime)
                {
                    player.Respawn();
                }
            }
            weaponHash.Update();
            player.Update();
            foreach (PlayerBullet pb in playerBullets)
            {
                pb.Update();
            }

            boss.Update();
            foreach (EnemyAttack ea in enemyAttacks)
            {
                if (ea.Update()) RemoveEnemyAttack(ea);
            }
            foreach (Missile m in missiles)
            {
                if (m.Update()) RemoveMissile(m);
            }

            if (this.state == StageState.Playing)
            {
                waveManager.Update();
            }
        }

        /// <summary>
        /// Clock time of the player's most recent death, set by the death handler and read by the
        /// respawn check.
        /// </summary>
        private long playerDeathTime;
        void Player_OnPlayerDeath(Player player, Player.DeathReason reason)
        {
            this.playerDeathTime = this.stageTimer.TotalTime;
        }
        #endregion

        #region Utils
        public Vector2 GetRandomPosition()
        {
            // Subtracting 0.5 from each component before scaling centres the range on the origin:
            // for example a component of 0.75 with ArenaSize 100 gives (0.75 - 0.5) * 100 = 25.
            return (GameMath.RandomVector2() - new Vector2(0.5f)) * GameGlobals.ArenaSize;
        }

        /// <summary>
        /// Removal queues: the Remove methods only add to these lists, and RemovePendingEntities
        /// applies the removals at the start of the next Update.
        /// </summary>
        private List<PlayerBullet> removePendingPlayerBullets= new List<PlayerBullet>(4);
        private List<EnemyAttack> removePendingEnemyAttacks = new List<EnemyAttack>(4);
        private List<Missile> removePendingMissiles = new List<Missile>(4);
        /// <summary>
        /// For each queued entity that is not already released, it removes the entity from its live
        /// list, raises the removed event, releases it and returns it to its pool. An entity whose
        /// Released flag is set is skipped, with no event and no second pool insert. Each queue is
        /// cleared after it is processed.
        /// </summary>
        private void RemovePendingEntities()
        {
            foreach (PlayerBullet pb in removePendingPlayerBullets)
            {
                if ((!pb.Released))
                {
                    playerBullets.Remove(pb);
                
                    if (OnPlayerBulletRemoved != null)
                    {
                        OnPlayerBulletRemoved(this, pb);
                    }
                    pb.Release();
                    playerBulletsPool.Insert(pb);
                }
            }
            removePendingPlayerBullets.Clear();

            foreach (EnemyAttack ea in removePendingEnemyAttacks)
            {
                if ((!ea.Released))
                {
                    enemyAttacks.Remove(ea);

                    if (OnEnemyAttackRemoved != null)
                    {
                        OnEnemyAttackRemoved(this, ea);
                    }
                    ea.Release();
                    enemyAttacksPool.Insert(ea);
                }
            }
            removePendingEnemyAttacks.Clear();

            foreach (Missile m in removePendingMissiles)
            {
                if ((!m.Released))
                {
                    missiles.Remove(m);

                    if (OnMissileRemoved != null)
                    {
                        OnMissileRemoved(this, m);
                    }
                    m.Release();
                    missilesPool.Insert(m);
                }
            }
            removePendingMissiles.Clear();
        }

        /// <summary>
        /// Deferred: the missile stays in the missiles list and keeps updating until the next
        /// RemovePendingEntities.
        /// </summary>
        public void RemoveMissile(Missile missile)
        {
            removePendingMissiles.Add(missile);
        }

        public void RemovePlayerBullet(PlayerBullet bullet)
        {
            removePendingPlayerBullets.Add(bullet);
        }

        public void RemoveEnemyAttack(EnemyAttack attack)
        {
            removePendingEnemyAttacks.Add(attack);
        }

        /// <summary>
        /// Maps stage coordinates onto the 3D ground plane, with stage Y becoming negative Z; for
        /// example (3, 4) becomes (3, 0, -4).
        /// </summary>
        public Vector3 WorldPosition(Vector2 stagePosition)
        {
            return new Vector3(stagePosition.X, 0, -stagePosition.Y);
        }

        /// <summary>
        /// Sets Finished whatever the current state was. Elements and physics keep updating in
        /// Finished, but respawns stop and the wave manager is no longer updated.
        /// </summary>
        public void FinishStage()
        {
            this.state = StageState.Finished;
            if (OnGameFinished!=null)
            {
                OnGameFinished(this);
            }
        }
        #endregion

        #region Player bullets
        /// <summary>
        /// The bullet spawns ahead of the player, offset by direction times half the player radius;
        /// with a unit direction (1, 0) and PlayerRadius 2 it starts 1 unit to the right. Bullet
        /// ids start at 0 and increase by one per shot.
        /// </summary>
        public void PerformShoot(Vector2 direction)
        {
            PlayerBullet pb = playerBulletsPool.Fetch(); 
            pb.Init(player.Position + (direction * GameGlobals.PlayerRadius * 0.5f), direction, this.nextBulletId++);
            pb.OnHit += onHitHandler;
            pb.OnHitMissile += onHitMissileHandler;
            playerBullets.Add(pb);
            if (OnPlayerBulletSpawn != null)
            {
                OnPlayerBulletSpawn(this, pb);
            }
        }

        /// <summary>
        /// The stage event fires before the bullet is queued for removal, so handlers still see the
        /// bullet in PlayerBullets.
        /// </summary>
        private void PlayerBullet_OnHitMissile(PlayerBullet bullet, Missile missile)
        {
            if (OnPlayerBulletHitMissile != null)
            {
                OnPlayerBulletHitMissile(this, bullet, missile);
            }
            this.RemovePlayerBullet(bullet);
        }
        #endregion

        #region Enemy attacks
        /// <summary>
        /// Missiles and enemy attacks share nextEnemyAttackId, so their ids never collide with each
        /// other.
        /// </summary>
        public void PerformShootMissile(Weapon weapon)
        {
            Missile missile = missilesPool.Fetch();
            missile.Init(nextEnemyAttackId++, weapon);
            missile.OnHit += Missile_OnHit;
            missiles.Add(missile);
            if (OnMissileSpawn != null)
            {
                OnMissileSpawn(this, missile);
            }
        }
        /// <summary>
        /// A missile that hits the player is only queued for removal here.
        /// </summary>
        void Missile_OnHit(Missile missile, Player player)
        {
            this.RemoveMissile(missile);
        }
        /// <summary>
        /// Vulcan, Beam, Smash, Ballistic and Cannon each spawn one attack with default init data.
        /// Needle spawns GameGlobals.NeedleAttackCount attacks, and any other type spawns nothing.
        /// </summary>
        public void PerformWeaponAttack(Weapon weapon, EnemyAttack.AttackType type)
        {
            switch (type)
            {
                case EnemyAttack.AttackType.Vulcan:
                case EnemyAttack.AttackType.Beam:
                case EnemyAttack.AttackType.Smash:
                case EnemyAttack.AttackType.Ballistic:
                case EnemyAttack.AttackType.Cannon:
                    EnemyAttack ea = this.enemyAttacksPool.Fetch();
                    ea.Init(this.nextEnemyAttackId++, weapon, type, default(EnemyAttack.AttackInitData));
                    ea.OnHit += EnemyAttack_OnHit;
                    this.enemyAttacks.Add(ea);
                    if (this.OnEnemyAttackSpawn != null)
                    {
                        this.OnEnemyAttackSpawn(this, ea);
                    }
                    break;

                case EnemyAttack.AttackType.Needle:
                    // One init value is reused across the loop, with needleId set to 0, 1, 2 and
                    // so on before each Init, so every needle attack receives its own index.
                    EnemyAttack.AttackInitData init = new EnemyAttack.AttackInitData();
                    for (int i = 0; i < GameGlobals.NeedleAttackCount; i++)
                    {
                        EnemyAttack attack = enemyAttacksPool.Fetch();
                        init.needleId = i;
                        attack.Init(this.nextEnemyAttackId++, weapon, type, init);
                        attack.OnHit += EnemyAttack_OnHit;
                        this.enemyAttacks.Add(attack);
                        if (this.OnEnemyAttackSpawn != null)
                        {
                            this.OnEnemyAttackSpawn(this, attack);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// An enemy attack that hits the player is only queued for removal here.
        /// </summary>
        private void EnemyAttack_OnHit(EnemyAttack attack, Player player)
        {
            this.RemoveEnemyAttack(attack);
        }
        #endregion

        /// <summary>
        /// Raises OnPlayerBulletHit before queueing the bullet's removal, so handlers still see the
        /// bullet in PlayerBullets.
        /// </summary>
        private void PlayerBullet_OnHit(PlayerBullet pb,Attachable attachable)
        {
            if (OnPlayerBulletHit != null)
            {
                OnPlayerBulletHit(this, pb, attachable);
            }
            RemovePlayerBullet(pb);
        }
        
        #region Disposal
        /// <summary>
        /// The finalizer runs the same teardown as Dispose.
        /// </summary>
        ~Stage()
        {
            this.Dispose();
        }

        /// <summary>
        /// Flushes the pending removals so queued entities are returned to their pools, then clears
        /// the timer reference and marks the stage Finished.
        /// </summary>
        public void Dispose()
        {
            this.RemovePendingEntities();
            this.stageTimer = null;
            this.state = StageState.Finished;
        }

        PlayerBullet ICreator<PlayerBullet>.Create()
        {
            return new PlayerBullet(this);
        }

        EnemyAttack ICreator<EnemyAttack>.Create()
        {
            return new EnemyAttack(this);
        }

        Missile ICreator<Missile>.Create()
        {
            return new Missile(this);
        }
        #endregion
        /// <summary>
        /// Next id handed to a player bullet; incremented once per shot.
        /// </summary>
        private int nextBulletId;
        private int nextEnemyAttackId;
        private long waveStartTime;
        private long waveEndTime;
        private Player player;
        private WeaponHash weaponHash;
        /// <summary>
        /// Live entity lists: the update loops enumerate these, so any removal must go through the
        /// pending queues.
        /// </summary>
        private List<PlayerBullet> playerBullets = new List<PlayerBullet>(40);
        private List<EnemyAttack> enemyAttacks = new List<EnemyAttack>(40);
        private List<Missile> missiles = new List<Missile>(8);
        private InfinityDanger.Logic.Boss.Boss boss;
        private CustomPool<PlayerBullet> playerBulletsPool;
        private CustomPool<EnemyAttack> enemyAttacksPool;
        private CustomPool<Missile> missilesPool;
        private WaveManager waveManager;
        private PlayerBullet.BulletHitMissileHandler onHitMissileHandler;
        private PlayerBullet.BulletHitHandler onHitHandler;
    }
}
