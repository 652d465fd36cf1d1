// Stand-in for the engine's bloom step: glows a source texture into a render target.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Render
{
    /// <summary>Keeps its target; nothing is drawn.</summary>
    public class BloomRenderProcess : RenderProcess
    {
        #region Fields
        private RenderTarget2D renderTarget;
        #endregion

        #region Constructors
        /// <summary><paramref name="source"/> is null without a graphics device.</summary>
        public BloomRenderProcess(Texture2D source)
        {
        }
        #endregion

        #region Properties
        /// <summary>Null until <see cref="SetRenderTarget"/>.</summary>
        public RenderTarget2D RenderTarget
        {
            get { return renderTarget; }
        }
        #endregion

        #region Methods
        public void SetRenderTarget(RenderTarget2D target, bool owns)
        {
            renderTarget = target;
        }
        #endregion
    }
}
