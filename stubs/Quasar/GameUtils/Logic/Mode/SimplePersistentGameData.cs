// Stand-in for the framework's simple persistent game data: persistent data with a typed config.
namespace Quasar.GameUtils.Logic.Mode
{
    /// <summary>
    /// Persistent game data whose config is of type T.
    /// </summary>
    public abstract class SimplePersistentGameData<T> : PersistentGameData where T : GameConfig
    {
        #region Fields

        private T config;

        #endregion

        #region Properties

        /// <summary>
        /// The config the game was started with.
        /// </summary>
        public T Config
        {
            get { return config; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the data for a game started with the config.
        /// </summary>
        protected SimplePersistentGameData(T config)
            : base(config)
        {
            this.config = config;
        }

        #endregion
    }
}
