// Stand-in for the framework's game manager: the config and round of the game being played.
namespace Quasar.GameUtils.Logic.Mode
{
    /// <summary>
    /// The game being played: its config, the data kept across rounds and the current round.
    /// </summary>
    public static class GameManager
    {
        #region Fields

        private static GameConfig currentConfig;
        private static PersistentGameData persistentData;
        private static GameData currentGame;

        #endregion

        #region Properties

        /// <summary>
        /// The config of the game, or null.
        /// </summary>
        public static GameConfig CurrentConfig
        {
            get { return currentConfig; }
        }

        /// <summary>
        /// The data kept across the game's rounds, or null before <see cref="StartGame"/>.
        /// </summary>
        public static PersistentGameData PersistentData
        {
            get { return persistentData; }
        }

        /// <summary>
        /// The current round's data, or null before <see cref="StartGame"/>.
        /// </summary>
        public static GameData CurrentGame
        {
            get { return currentGame; }
        }

        /// <summary>
        /// The mode number of the config (0 when there is none).
        /// </summary>
        public static int GameMode
        {
            get { return currentConfig != null ? currentConfig.GameMode : 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the config of the next game, disposing an earlier one.
        /// </summary>
        public static void SetConfig(GameConfig config)
        {
            if (currentConfig != null && currentConfig != config)
            {
                Clear();
            }
            currentConfig = config;
        }

        /// <summary>
        /// Starts a game with the config: sets up its persistent data and its first round.
        /// </summary>
        public static void StartGame()
        {
            persistentData = currentConfig.SetupPersistentData();
            currentGame = persistentData.PrepareNextRound();
        }

        /// <summary>
        /// Starts a new round of the game.
        /// </summary>
        public static void NextRound()
        {
            if (currentGame != null)
            {
                currentGame.DisposeStage();
            }
            currentGame = persistentData.PrepareNextRound();
        }

        /// <summary>
        /// Loads the stage to play: a new round when the current one has finished, then the round's
        /// <see cref="GameData.PrepareNextStage"/> and <see cref="GameData.LoadStage"/>.
        /// </summary>
        public static IStage LoadStage()
        {
            if (currentGame == null)
            {
                StartGame();
            }
            else if (currentGame.IsFinished)
            {
                NextRound();
            }
            currentGame.PrepareNextStage();
            return currentGame.LoadStage();
        }

        /// <summary>
        /// Ends the game: disposes its stage and config and forgets them.
        /// </summary>
        public static void Clear()
        {
            if (currentGame != null)
            {
                currentGame.DisposeStage();
            }
            if (currentConfig != null)
            {
                currentConfig.Dispose();
            }
            currentGame = null;
            persistentData = null;
            currentConfig = null;
        }

        #endregion
    }
}
