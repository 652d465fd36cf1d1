// Stand-in for the engine's multi-voice sound: a sound effect with a pool of voices, plays nothing.
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    /// <summary>Overlaps itself up to <c>voices</c> times; nothing is played.</summary>
    public class PooledAudio : Quasar.Global.Audio
    {
        #region Constructors
        /// <summary><paramref name="soundEffect"/> is null for a missing sound.</summary>
        public PooledAudio(SoundEffect soundEffect, int voices)
        {
        }
        #endregion
    }
}
