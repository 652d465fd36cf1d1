// Stand-in for the framework's persistent game data: what a game keeps across its rounds.
namespace Quasar.GameUtils.Logic.Mode
{
    public abstract class PersistentGameData
    {
        #region Fields

        private GameConfig gameConfig;

        #endregion

        #region Properties

        public GameConfig GameConfig
        {
            get { return gameConfig; }
        }

        #endregion

        #region Constructors

        protected PersistentGameData(GameConfig gameConfig)
        {
            this.gameConfig = gameConfig;
        }

        #endregion

        #region Methods

        public GameData PrepareNextRound()
        {
            return DoPrepareNextRound();
        }

        protected abstract GameData DoPrepareNextRound();

        #endregion
    }
}
