// Stand-in for the engine's sound base: volume settings and a playable sound that plays nothing.
using System;

namespace Quasar.Global
{
    /// <summary>Keeps the values set on it; nothing is played.</summary>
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
        /// <summary>Global volume of sound effects, 0 to 1.</summary>
        public static float SoundVolume
        {
            get { return soundVolume; }
            set { soundVolume = value; }
        }

        /// <summary>Global volume of music, 0 to 1.</summary>
        public static float MusicVolume
        {
            get { return musicVolume; }
            set { musicVolume = value; }
        }

        public bool Loop
        {
            get { return loop; }
            set { loop = value; }
        }

        /// <summary>0 to 1.</summary>
        public float Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        /// <summary>1 is normal speed.</summary>
        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        #endregion

        #region Methods
        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void Dispose()
        {
        }
        #endregion
    }
}
