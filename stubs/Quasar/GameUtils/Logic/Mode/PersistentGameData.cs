// Stand-in for the framework's persistent game data: what a game keeps across its rounds.
namespace Quasar.GameUtils.Logic.Mode
{
    /// <summary>
    /// Data kept across the rounds of one game; it makes the data of each new round.
    /// </summary>
    public abstract class PersistentGameData
    {
        #region Fields

        private GameConfig gameConfig;

        #endregion

        #region Properties

        /// <summary>
        /// The config the game was started with.
        /// </summary>
        public GameConfig GameConfig
        {
            get { return gameConfig; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the data for a game started with the config.
        /// </summary>
        protected PersistentGameData(GameConfig gameConfig)
        {
            this.gameConfig = gameConfig;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes the data of a new round.
        /// </summary>
        public GameData PrepareNextRound()
        {
            return DoPrepareNextRound();
        }

        /// <summary>
        /// Creates the data of a new round.
        /// </summary>
        protected abstract GameData DoPrepareNextRound();

        #endregion
    }
}
