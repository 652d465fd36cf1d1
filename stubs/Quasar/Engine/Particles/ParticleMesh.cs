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
        private readonly Texture2D texture;
        private readonly Particle[] particleData;
        private int particleNumber;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the mesh with its texture (null for a missing one) and particle capacity.
        /// </summary>
        public ParticleMesh(Texture2D texture, int capacity)
        {
            this.texture = texture;
            particleData = new Particle[capacity];
        }
        #endregion

        #region Properties
        /// <summary>
        /// Particle slots, as many as the capacity.
        /// </summary>
        public Particle[] ParticleData
        {
            get { return particleData; }
        }

        /// <summary>
        /// Number of leading slots in use.
        /// </summary>
        public int ParticleNumber
        {
            get { return particleNumber; }
            set { particleNumber = value; }
        }
        #endregion

        /// <summary>
        /// One billboard: position, colour with alpha, size and rotation.
        /// </summary>
        public struct Particle
        {
            #region Fields
            /// <summary>World position.</summary>
            public Vector3 Position;
            /// <summary>Colour and alpha.</summary>
            public Vector4 Color;
            /// <summary>Size in world units.</summary>
            public float Size;
            /// <summary>Rotation in radians.</summary>
            public float Rotation;
            #endregion

            #region Constructors
            /// <summary>
            /// Creates a particle.
            /// </summary>
            public Particle(Vector3 position, Vector4 color, float size, float rotation)
            {
                Position = position;
                Color = color;
                Size = size;
                Rotation = rotation;
            }
            #endregion
        }
    }
}
