// Stand-in for the framework's game data: one round of a game and its loaded stage.
namespace Quasar.GameUtils.Logic.Mode
{
    public delegate void StageFinishedHandler(GameData data);

    public abstract class GameData
    {
        #region Fields

        protected string modeDescription = "";

        protected string modeShortDescription = "";

        protected string modeTitle = "";

        private IStage stage;
        private bool finished;

        #endregion

        #region Properties

        /// <summary>Raised by <see cref="FinishStage"/>.</summary>
        public event StageFinishedHandler OnStageFinished;

        /// <summary>Null when none is loaded.</summary>
        public IStage Stage
        {
            get { return stage; }
        }

        public bool IsFinished
        {
            get { return finished; }
        }

        #endregion

        #region Constructors

        protected GameData(PersistentGameData persistentData)
        {
        }

        #endregion

        #region Methods

        /// <summary>Called before <see cref="LoadStage"/>.</summary>
        public virtual void PrepareNextStage()
        {
        }

        /// <summary>Disposes a stage loaded before; keeps the new one as <see cref="Stage"/>.</summary>
        public IStage LoadStage()
        {
            DisposeStage();
            finished = false;
            stage = DoLoadStage();
            return stage;
        }

        protected abstract IStage DoLoadStage();

        /// <summary>Steps the stage by one frame.</summary>
        public virtual void Update()
        {
            if (stage != null)
            {
                stage.Update();
            }
        }

        /// <summary>Marks the round finished and raises <see cref="OnStageFinished"/> with this data.</summary>
        public virtual void FinishStage()
        {
            finished = true;
            if (OnStageFinished != null)
            {
                OnStageFinished(this);
            }
        }

        /// <summary>Does nothing when no stage is loaded.</summary>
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
