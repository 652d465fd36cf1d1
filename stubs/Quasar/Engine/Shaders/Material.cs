// Stand-in for the engine's material: shader parameters and tint of a mesh.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Shaders
{
    /// <summary>Values a mesh hands to its shader; they are kept, nothing is drawn.</summary>
    public class Material
    {
        #region Fields
        private Vector3 diffuse = Vector3.One;
        private readonly List<float> floatParameters = new List<float>();
        private readonly List<Vector4> vector4Parameters = new List<Vector4>();
        private readonly List<Texture2D> textures = new List<Texture2D>();
        #endregion

        #region Properties
        public Vector3 Diffuse
        {
            get { return diffuse; }
            set { diffuse = value; }
        }

        /// <summary>In the shader's order.</summary>
        public List<float> FloatParameters
        {
            get { return floatParameters; }
        }

        /// <summary>In the shader's order.</summary>
        public List<Vector4> Vector4Parameters
        {
            get { return vector4Parameters; }
        }

        public List<Texture2D> Textures
        {
            get { return textures; }
        }
        #endregion

        #region Methods
        /// <summary>Whether the material is drawn as transparent whatever its textures say.</summary>
        public void SetForcedAlpha(bool forced)
        {
        }
        #endregion
    }
}
