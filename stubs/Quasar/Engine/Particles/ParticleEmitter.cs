// Stand-in for the engine's particle emitter: a placed, switchable source of particles.
using Quasar.Global;

namespace Quasar.Particles
{
    /// <summary>Keeps its placement and whether it is enabled; no particles are made.</summary>
    public class ParticleEmitter
    {
        #region Fields
        public Transform transform = new Transform();
        private bool enabled = true;
        #endregion

        #region Properties
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        #endregion

        #region Methods
        /// <summary>The copy has its own copy of the placement.</summary>
        public ParticleEmitter Clone()
        {
            ParticleEmitter copy = new ParticleEmitter();
            copy.enabled = enabled;
            copy.transform.Translation = transform.Translation;
            copy.transform.Rotation = transform.Rotation;
            copy.transform.Scale = transform.Scale;
            copy.transform.IgnoreParent = transform.IgnoreParent;
            return copy;
        }
        #endregion
    }
}
