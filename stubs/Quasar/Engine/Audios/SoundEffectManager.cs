// Stand-in for the engine's sound effect manager: sound effects by asset name.
using System;
using Microsoft.Xna.Framework.Audio;
using Quasar.Render;

namespace Quasar.Audios
{
    /// <summary>
    /// No sound files ship, so a missing name gets a 0.1 s silent placeholder, or null where no audio
    /// device can be opened.
    /// </summary>
    public static class SoundEffectManager
    {
        #region Fields
        private static readonly NamedCollection<SoundEffect> soundEffects = new NamedCollection<SoundEffect>(CreateSilence);
        #endregion

        #region Properties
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
