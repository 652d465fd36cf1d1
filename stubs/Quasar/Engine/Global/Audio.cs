// Stand-in for the engine's sound base: volume settings and a playable sound that plays nothing.
using System;

namespace Quasar.Global
{
    /// <summary>
    /// A sound the game starts and stops, with the global sound and music volumes. It keeps the
    /// values set on it; nothing is played.
    /// </summary>
    public class Audio : IDisposable
    {
        #region Fields
        private static float soundVolume = 1f;
        private static float musicVolume = 1f;
        private bool loop;
        private float volume = 1f;
        private float speed = 1f;
        #endregion

        #region Properties
        /// <summary>
        /// Global volume of sound effects, 0 to 1.
        /// </summary>
        public static float SoundVolume
        {
            get { return soundVolume; }
            set { soundVolume = value; }
        }

        /// <summary>
        /// Global volume of music, 0 to 1.
        /// </summary>
        public static float MusicVolume
        {
            get { return musicVolume; }
            set { musicVolume = value; }
        }

        /// <summary>
        /// Whether the sound repeats until stopped.
        /// </summary>
        public bool Loop
        {
            get { return loop; }
            set { loop = value; }
        }

        /// <summary>
        /// Volume of this sound, 0 to 1.
        /// </summary>
        public float Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        /// <summary>
        /// Playback speed; 1 is normal.
        /// </summary>
        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts the sound; plays nothing.
        /// </summary>
        public virtual void Start()
        {
        }

        /// <summary>
        /// Stops the sound; nothing is playing.
        /// </summary>
        public virtual void Stop()
        {
        }

        /// <summary>
        /// Releases the sound; nothing is held.
        /// </summary>
        public virtual void Dispose()
        {
        }
        #endregion
    }
}
