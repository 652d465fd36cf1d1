// Stand-in for the framework's game manager: the config and round of the game being played.
namespace Quasar.GameUtils.Logic.Mode
{
    public static class GameManager
    {
        #region Fields

        private static GameConfig currentConfig;
        private static PersistentGameData persistentData;
        private static GameData currentGame;

        #endregion

        #region Properties

        /// <summary>Null when none is set.</summary>
        public static GameConfig CurrentConfig
        {
            get { return currentConfig; }
        }

        /// <summary>Null before <see cref="StartGame"/>.</summary>
        public static GameData CurrentGame
        {
            get { return currentGame; }
        }

        /// <summary>0 when there is no config.</summary>
        public static int GameMode
        {
            get { return currentConfig != null ? currentConfig.GameMode : 0; }
        }

        #endregion

        #region Methods

        /// <summary>A different config clears the earlier game first.</summary>
        public static void SetConfig(GameConfig config)
        {
            if (currentConfig != null && currentConfig != config)
            {
                Clear();
            }
            currentConfig = config;
        }

        /// <summary>Sets up the config's persistent data and its first round.</summary>
        public static void StartGame()
        {
            persistentData = currentConfig.SetupPersistentData();
            currentGame = persistentData.PrepareNextRound();
        }

        /// <summary>Disposes the current round's stage first.</summary>
        public static void NextRound()
        {
            if (currentGame != null)
            {
                currentGame.DisposeStage();
            }
            currentGame = persistentData.PrepareNextRound();
        }

        /// <summary>
        /// Starts the game when none is running, or a new round when the current one has finished; then the round's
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

        /// <summary>Disposes the stage and config and forgets them.</summary>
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
