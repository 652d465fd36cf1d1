// Stand-in for the framework's simple persistent game data: persistent data with a typed config.
namespace Quasar.GameUtils.Logic.Mode
{
    public abstract class SimplePersistentGameData<T> : PersistentGameData where T : GameConfig
    {
        #region Fields

        private T config;

        #endregion

        #region Properties

        public T Config
        {
            get { return config; }
        }

        #endregion

        #region Constructors

        protected SimplePersistentGameData(T config)
            : base(config)
        {
            this.config = config;
        }

        #endregion
    }
}
