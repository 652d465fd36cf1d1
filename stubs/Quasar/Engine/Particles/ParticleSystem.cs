// Stand-in for the engine's particle system: named emitters loaded by effect name, no particles.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Render;

namespace Quasar.Particles
{
    /// <summary>
    /// No effect files ship, so a loaded system is blank and a missing emitter name gets a blank
    /// emitter. No particles are made.
    /// </summary>
    public class ParticleSystem : RenderItem
    {
        #region Fields
        private readonly NamedCollection<ParticleEmitter> emitters = new NamedCollection<ParticleEmitter>(name => new ParticleEmitter());
        private readonly List<ParticleEmitter> addedEmitters = new List<ParticleEmitter>();
        private bool enableEmitters = true;
        #endregion

        #region Properties
        public NamedCollection<ParticleEmitter> Emitters
        {
            get { return emitters; }
        }

        public bool EnableEmitters
        {
            get { return enableEmitters; }
            set { enableEmitters = value; }
        }
        #endregion

        #region Methods
        public static ParticleSystem Load(string name)
        {
            return new ParticleSystem();
        }

        /// <summary>Kept apart from the named <see cref="Emitters"/>.</summary>
        public void AddParticleEmitter(ParticleEmitter emitter)
        {
            addedEmitters.Add(emitter);
        }

        /// <summary><paramref name="position"/> is in world space; no particles are made.</summary>
        public void Burst(Vector3 position)
        {
        }
        #endregion
    }
}
