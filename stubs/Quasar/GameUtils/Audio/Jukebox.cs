// Stand-in for the framework's jukebox: the game's music player; it plays nothing but keeps its state.
namespace Quasar.GameUtils.Audio
{
    /// <summary>No music is played; the volume is kept.</summary>
    public class Jukebox
    {
        #region Fields

        private static Jukebox instance;

        private float volume = 1f;

        #endregion

        #region Properties

        public static Jukebox Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Jukebox();
                }
                return instance;
            }
        }

        /// <summary>From 0 to 1, on top of the music volume setting.</summary>
        public float Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        #endregion

        #region Methods

        public void Start()
        {
        }

        public void Stop()
        {
        }

        #endregion
    }
}
