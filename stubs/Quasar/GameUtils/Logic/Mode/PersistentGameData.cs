// Stand-in for the framework's persistent game data: what a game keeps across its rounds.
namespace Quasar.GameUtils.Logic.Mode
{
    public abstract class PersistentGameData
    {
        #region Constructors

        protected PersistentGameData(GameConfig gameConfig)
        {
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
