// Stand-in for the engine's full-screen post-process quad: a source texture through a shader.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Meshes;
using Quasar.Shaders;

namespace Quasar.Drawing.PostProcessingTypes
{
    /// <summary>Keeps its source, shader, material and tint; nothing is drawn.</summary>
    public class PostProcess : Mesh
    {
        #region Constructors
        /// <summary>Either argument may be a null placeholder.</summary>
        public PostProcess(Texture2D source, Effect shader)
        {
            this.shader = shader;
        }
        #endregion

        #region Properties
        /// <summary>Its parameters go to the shader in order.</summary>
        public Material Material
        {
            get { return FirstMaterial; }
        }
        #endregion
    }
}
