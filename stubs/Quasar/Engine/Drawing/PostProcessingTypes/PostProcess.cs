// Stand-in for the engine's full-screen post-process quad: a source texture through a shader.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Meshes;
using Quasar.Shaders;

namespace Quasar.Drawing.PostProcessingTypes
{
    /// <summary>
    /// Full-screen quad that draws a texture through a shader. It keeps its source, shader,
    /// material and tint; nothing is drawn.
    /// </summary>
    public class PostProcess : Mesh
    {
        #region Fields
        private readonly Texture2D source;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the quad for a source texture and a shader (either may be a null placeholder).
        /// </summary>
        public PostProcess(Texture2D source, Effect shader)
        {
            this.source = source;
            this.shader = shader;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Material of the quad, whose parameters go to the shader in order.
        /// </summary>
        public Material Material
        {
            get { return FirstMaterial; }
        }
        #endregion
    }
}
