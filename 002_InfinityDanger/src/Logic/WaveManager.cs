/*
 * Keeps the wave counter and a countdown time budget for a stage. Destroying boss pieces adds
 * time, player deaths remove it, and each new wave adds a bonus. Update spends the budget by the
 * stage timer's last interval, and reaching zero kills the player and raises OnTimeOut. The
 * constructor hooks the boss's death and the core's child-death events, while Start must be called
 * to hook the player's death and set the starting budget. Killing the boss credits its remaining
 * pieces and then raises OnWaveEnd.
 */
using InfinityDanger.Logic.Boss;
using Quasar;

namespace InfinityDanger.Logic
{
    class WaveManager
    {
        #region Fields

        private int currentWave, remainingTime;
        private Stage stage;

        public delegate void WaveHandler(int wave);
        WaveHandler OnWaveEndEvent;
        public event WaveHandler OnWaveEnd
        {
            add { OnWaveEndEvent += value; }
            remove { OnWaveEndEvent -= value; }
        }
        WaveHandler OnTimeOutEvent;
        public event WaveHandler OnTimeOut
        {
            add { OnTimeOutEvent += value; }
            remove { OnTimeOutEvent -= value; }
        }

        #endregion Fields

        #region Constructors

        public WaveManager(Stage stage)
        {
            this.stage = stage;
            stage.Boss.OnDie += new Boss.Boss.BossHandler(boss_OnDie);
            stage.Boss.Core.OnChildDeath += new Core.AttachableDeathHandler(Core_OnChildDeath);
        }
        #endregion Constructors

        #region Properties

        public int CurrentWave
        {
            get { return currentWave; }
        }

        public int RemainingTime
        {
            get { return remainingTime; }
        }

        #endregion Properties

        #region Event handlers

        /// <summary>
        /// Credits PieceDestroyTime for a destroyed piece and then, recursively, for each
        /// still-alive item attached to it, so losing a piece that carries two live pieces adds
        /// three credits. Sibling deaths and non-Piece attachables earn nothing.
        /// </summary>
        private void Core_OnChildDeath(Attachable piece, bool isSibling)
        {
            if (!isSibling && piece is Piece)
            {
                remainingTime += GameGlobals.PieceDestroyTime;
                foreach (AttachmentPoint ap in ((Piece)piece).Attachments)
                {
                    if (ap.AttachedItem != null && ap.AttachedItem.IsAlive)
                    {
                        Core_OnChildDeath(ap.AttachedItem, false);
                    }
                }
            }
        }

        /// <summary>
        /// A death costs PlayerDeathTimeLoss. When no more than that remains, the budget drops to 0
        /// and OnTimeOut fires; with the budget already at 0, nothing happens.
        /// </summary>
        private void Player_OnDeath(Player player, Player.DeathReason reason)
        {
            if (remainingTime > GameGlobals.PlayerDeathTimeLoss)
            {
                remainingTime -= GameGlobals.PlayerDeathTimeLoss;
            }
            else if (remainingTime > 0)
            {
                remainingTime = 0;
                if (OnTimeOutEvent != null)
                {
                    OnTimeOutEvent(currentWave);
                }
            }
        }

        #endregion Event handlers

        #region Methods

        public void Start()
        {
            stage.Player.OnDeath += new Player.PlayerDeathHandler(Player_OnDeath);
            remainingTime = GameGlobals.BaseRemainingTime;
        }

        /// <summary>
        /// Advances the counter, grants ExtraWaveTime and evolves the boss; StartWave separately
        /// resets the boss for play.
        /// </summary>
        public void NextWave()
        {
            ++currentWave;
            remainingTime += GameGlobals.ExtraWaveTime;
            stage.Boss.Evolve();
        }

        public void StartWave()
        {
            stage.Boss.Reset();
        }

        public void Update()
        {
            if (remainingTime > 0)
            {
                remainingTime -= stage.Timer.LastInterval;
                // Clamping to 0 before calling Die means that, if Die raises OnDeath,
                // Player_OnDeath finds no time left and does not fire OnTimeOut a second time.
                if (remainingTime <= 0)
                {
                    remainingTime = 0;
                    stage.Player.Die(true, Player.DeathReason.TimeOut);
                    if (OnTimeOutEvent != null)
                    {
                        OnTimeOutEvent(currentWave);
                    }
                }
            }
        }

        #endregion Methods

        #region Boss handlers

        /// <summary>
        /// Credits every piece still alive on the core, as if each had just been destroyed, before
        /// announcing the end of the current wave.
        /// </summary>
        void boss_OnDie(Boss.Boss boss)
        {
            foreach (AttachmentPoint ap in boss.Core.Attachments)
            {
                if (ap.AttachedItem != null && ap.AttachedItem.IsAlive)
                {
                    Core_OnChildDeath(ap.AttachedItem, false);
                }
            }

            if (OnWaveEndEvent != null)
            {
                OnWaveEndEvent(currentWave);
            }
        }
        #endregion
    }
}
