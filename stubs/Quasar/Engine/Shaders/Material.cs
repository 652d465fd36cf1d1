// Stand-in for the engine's material: shader parameters and tint of a mesh.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Shaders
{
    /// <summary>
    /// Values a mesh hands to its shader: tint, float and vector parameters (in shader order),
    /// textures and the forced-alpha flag. They are kept; nothing is drawn.
    /// </summary>
    public class Material
    {
        #region Fields
        private readonly List<float> floatParameters = new List<float>();
        private readonly List<Vector4> vector4Parameters = new List<Vector4>();
        private readonly List<Texture2D> textures = new List<Texture2D>();
        private Vector3 diffuse = Vector3.One;
        private bool forcedAlpha;
        #endregion

        #region Properties
        /// <summary>
        /// Colour tint.
        /// </summary>
        public Vector3 Diffuse
        {
            get { return diffuse; }
            set { diffuse = value; }
        }

        /// <summary>
        /// Float shader parameters, in the shader's order.
        /// </summary>
        public List<float> FloatParameters
        {
            get { return floatParameters; }
        }

        /// <summary>
        /// Vector shader parameters, in the shader's order.
        /// </summary>
        public List<Vector4> Vector4Parameters
        {
            get { return vector4Parameters; }
        }

        /// <summary>
        /// Textures handed to the shader.
        /// </summary>
        public List<Texture2D> Textures
        {
            get { return textures; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets whether the material is drawn as transparent whatever its textures say.
        /// </summary>
        public void SetForcedAlpha(bool forced)
        {
            forcedAlpha = forced;
        }
        #endregion
    }
}
