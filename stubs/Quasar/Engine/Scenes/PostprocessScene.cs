// Stand-in for the engine's post-process scene: shows a render target through a shader.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Drawing.PostProcessingTypes;
using Quasar.Global;

namespace Quasar.Scenes
{
    /// <summary>
    /// Scene made of one full-screen post-process of a texture. Nothing is drawn.
    /// </summary>
    public class PostprocessScene : Scene
    {
        #region Fields
        private readonly PostProcess postProcess;
        #endregion

        #region Constructors
        /// <summary>
        /// Shows a texture as it is.
        /// </summary>
        public PostprocessScene(Texture2D texture)
            : this(texture, null)
        {
        }

        /// <summary>
        /// Shows a texture through a shader.
        /// </summary>
        public PostprocessScene(Texture2D texture, Effect shader)
        {
            postProcess = new PostProcess(texture, shader);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The full-screen post-process.
        /// </summary>
        public PostProcess PostProcess
        {
            get { return postProcess; }
        }
        #endregion
    }
}
