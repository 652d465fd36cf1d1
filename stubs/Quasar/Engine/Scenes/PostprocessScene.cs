// Stand-in for the engine's post-process scene: shows a render target through a shader.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Drawing.PostProcessingTypes;
using Quasar.Global;

namespace Quasar.Scenes
{
    public class PostprocessScene : Scene
    {
        #region Fields
        private readonly PostProcess postProcess;
        #endregion

        #region Constructors
        /// <summary>Shows the texture as it is, with no shader.</summary>
        public PostprocessScene(Texture2D texture)
            : this(texture, null)
        {
        }

        public PostprocessScene(Texture2D texture, Effect shader)
        {
            postProcess = new PostProcess(texture, shader);
        }
        #endregion

        #region Properties
        public PostProcess PostProcess
        {
            get { return postProcess; }
        }
        #endregion
    }
}
