// Stand-in for the engine's particle system: named emitters loaded by effect name, no particles.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.Render;

namespace Quasar.Particles
{
    /// <summary>
    /// A particle effect placed in a scene, made of emitters. No effect files ship, so a loaded
    /// system is blank and a missing emitter name gets a blank emitter. No particles are made.
    /// </summary>
    public class ParticleSystem : RenderItem
    {
        #region Fields
        private readonly NamedCollection<ParticleEmitter> emitters = new NamedCollection<ParticleEmitter>(name => new ParticleEmitter());
        private readonly List<ParticleEmitter> addedEmitters = new List<ParticleEmitter>();
        private bool enableEmitters = true;
        #endregion

        #region Properties
        /// <summary>
        /// Emitters by name.
        /// </summary>
        public NamedCollection<ParticleEmitter> Emitters
        {
            get { return emitters; }
        }

        /// <summary>
        /// Whether the system's emitters emit.
        /// </summary>
        public bool EnableEmitters
        {
            get { return enableEmitters; }
            set { enableEmitters = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads a particle effect by name; with no effect files it is a blank system.
        /// </summary>
        public static ParticleSystem Load(string name)
        {
            return new ParticleSystem();
        }

        /// <summary>
        /// Adds an extra emitter to the system.
        /// </summary>
        public void AddParticleEmitter(ParticleEmitter emitter)
        {
            addedEmitters.Add(emitter);
        }

        /// <summary>
        /// Emits a burst at a world position; no particles are made.
        /// </summary>
        public void Burst(Vector3 position)
        {
        }
        #endregion
    }
}
