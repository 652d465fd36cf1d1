// Stand-in for the framework's jukebox: the game's music player; it plays nothing but keeps its state.
namespace Quasar.GameUtils.Audio
{
    /// <summary>
    /// Plays the game's music. No music is played; the volume is kept.
    /// </summary>
    public class Jukebox
    {
        #region Fields

        private static Jukebox instance;

        private float volume = 1f;

        #endregion

        #region Properties

        /// <summary>
        /// The single jukebox.
        /// </summary>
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

        /// <summary>
        /// Volume of the music, from 0 to 1, on top of the music volume setting.
        /// </summary>
        public float Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts playing.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Stops playing.
        /// </summary>
        public void Stop()
        {
        }

        #endregion
    }
}
