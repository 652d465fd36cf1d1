// Stand-in for the engine's particle sprite mesh: an array of billboards the game fills per frame.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Meshes;

namespace Quasar.Particles
{
    /// <summary>
    /// Textured billboards written by the game into <see cref="ParticleData"/>; the first
    /// <see cref="ParticleNumber"/> entries are the live ones. Nothing is drawn.
    /// </summary>
    public class ParticleMesh : Mesh
    {
        #region Fields
        private readonly Particle[] particleData;
        private int particleNumber;
        #endregion

        #region Constructors
        /// <summary><paramref name="texture"/> is null for a missing texture.</summary>
        public ParticleMesh(Texture2D texture, int capacity)
        {
            particleData = new Particle[capacity];
        }
        #endregion

        #region Properties
        /// <summary>As many slots as the capacity.</summary>
        public Particle[] ParticleData
        {
            get { return particleData; }
        }

        /// <summary>Number of leading slots in use.</summary>
        public int ParticleNumber
        {
            get { return particleNumber; }
            set { particleNumber = value; }
        }
        #endregion

        public struct Particle
        {
            #region Constructors
            public Particle(Vector3 position, Vector4 color, float size, float rotation)
            {
            }
            #endregion
        }
    }
}
