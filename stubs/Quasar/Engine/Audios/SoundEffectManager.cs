// Stand-in for the engine's sound effect manager: sound effects by asset name.
using System;
using Microsoft.Xna.Framework.Audio;
using Quasar.Render;

namespace Quasar.Audios
{
    /// <summary>
    /// Sound effects by asset name. No sound files ship, so a missing sound is a short silent
    /// placeholder, or null where no audio device can be opened.
    /// </summary>
    public static class SoundEffectManager
    {
        #region Fields
        private static readonly NamedCollection<SoundEffect> soundEffects = new NamedCollection<SoundEffect>(CreateSilence);
        #endregion

        #region Properties
        /// <summary>
        /// Sound effects by asset name.
        /// </summary>
        public static NamedCollection<SoundEffect> SoundEffects
        {
            get { return soundEffects; }
        }
        #endregion

        #region Methods
        private static SoundEffect CreateSilence(string name)
        {
            try
            {
                return new SoundEffect(new byte[2205 * 2], 22050, AudioChannels.Mono);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
