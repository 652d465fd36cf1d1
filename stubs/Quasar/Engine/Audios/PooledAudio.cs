// Stand-in for the engine's multi-voice sound: a sound effect with a pool of voices, plays nothing.
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    /// <summary>
    /// A sound that can overlap itself up to a number of voices. Nothing is played.
    /// </summary>
    public class PooledAudio : Quasar.Global.Audio
    {
        #region Fields
        private readonly SoundEffect soundEffect;
        private readonly int voices;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the sound from a sound effect (null for a missing one) and its voice count.
        /// </summary>
        public PooledAudio(SoundEffect soundEffect, int voices)
        {
            this.soundEffect = soundEffect;
            this.voices = voices;
        }
        #endregion
    }
}
