// Stand-in for the engine's single-voice sound: wraps one sound effect, plays nothing.
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    /// <summary>
    /// A sound with one voice made from a sound effect. Nothing is played.
    /// </summary>
    public class SimpleAudio : Quasar.Global.Audio
    {
        #region Fields
        private readonly SoundEffect soundEffect;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the sound from a sound effect (null for a missing one).
        /// </summary>
        public SimpleAudio(SoundEffect soundEffect)
        {
            this.soundEffect = soundEffect;
        }
        #endregion
    }
}
