// Stand-in for the framework's game data: one round of a game and its loaded stage.
namespace Quasar.GameUtils.Logic.Mode
{
    /// <summary>
    /// Called when a round's stage finishes, with the round's data.
    /// </summary>
    public delegate void StageFinishedHandler(GameData data);

    /// <summary>
    /// The data of one round: it loads the stage, steps it, and reports when it finishes.
    /// </summary>
    public abstract class GameData
    {
        #region Fields

        /// <summary>
        /// Long description of the mode.
        /// </summary>
        protected string modeDescription = "";

        /// <summary>
        /// Short description of the mode.
        /// </summary>
        protected string modeShortDescription = "";

        /// <summary>
        /// Title of the mode.
        /// </summary>
        protected string modeTitle = "";

        private PersistentGameData persistentData;
        private IStage stage;
        private bool finished;

        #endregion

        #region Properties

        /// <summary>
        /// Raised by <see cref="FinishStage"/>.
        /// </summary>
        public event StageFinishedHandler OnStageFinished;

        /// <summary>
        /// The data kept across rounds.
        /// </summary>
        public PersistentGameData PersistentData
        {
            get { return persistentData; }
        }

        /// <summary>
        /// The loaded stage, or null.
        /// </summary>
        public IStage Stage
        {
            get { return stage; }
        }

        /// <summary>
        /// Whether the stage of this round has finished.
        /// </summary>
        public bool IsFinished
        {
            get { return finished; }
        }

        /// <summary>
        /// Title of the mode.
        /// </summary>
        public string ModeTitle
        {
            get { return modeTitle; }
        }

        /// <summary>
        /// Short description of the mode.
        /// </summary>
        public string ModeShortDescription
        {
            get { return modeShortDescription; }
        }

        /// <summary>
        /// Long description of the mode.
        /// </summary>
        public string ModeDescription
        {
            get { return modeDescription; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a round of the game holding the persistent data.
        /// </summary>
        protected GameData(PersistentGameData persistentData)
        {
            this.persistentData = persistentData;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets ready to load the next stage; called before <see cref="LoadStage"/>.
        /// </summary>
        public virtual void PrepareNextStage()
        {
        }

        /// <summary>
        /// Loads the round's stage (disposing one loaded before) and keeps it as <see cref="Stage"/>.
        /// </summary>
        public IStage LoadStage()
        {
            DisposeStage();
            finished = false;
            stage = DoLoadStage();
            return stage;
        }

        /// <summary>
        /// Creates the stage.
        /// </summary>
        protected abstract IStage DoLoadStage();

        /// <summary>
        /// Steps the stage by one frame.
        /// </summary>
        public virtual void Update()
        {
            if (stage != null)
            {
                stage.Update();
            }
        }

        /// <summary>
        /// Ends the stage and raises <see cref="OnStageFinished"/> with this data.
        /// </summary>
        public virtual void FinishStage()
        {
            finished = true;
            if (OnStageFinished != null)
            {
                OnStageFinished(this);
            }
        }

        /// <summary>
        /// Disposes the loaded stage, if any.
        /// </summary>
        public void DisposeStage()
        {
            if (stage != null)
            {
                IStage old = stage;
                stage = null;
                old.Dispose();
            }
        }

        #endregion
    }
}
