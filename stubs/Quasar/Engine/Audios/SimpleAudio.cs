// Stand-in for the engine's single-voice sound: wraps one sound effect, plays nothing.
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    /// <summary>One voice; nothing is played.</summary>
    public class SimpleAudio : Quasar.Global.Audio
    {
        #region Constructors
        /// <summary><paramref name="soundEffect"/> is null for a missing sound.</summary>
        public SimpleAudio(SoundEffect soundEffect)
        {
        }
        #endregion
    }
}
