// Stand-in for the engine's bloom step: glows a source texture into a render target.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Render
{
    /// <summary>
    /// Adds bloom to a source texture, drawing into a render target. It keeps its source and
    /// target; nothing is drawn.
    /// </summary>
    public class BloomRenderProcess : RenderProcess
    {
        #region Fields
        private readonly Texture2D source;
        private RenderTarget2D renderTarget;
        private bool ownsRenderTarget;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the step for a source texture (null without a graphics device).
        /// </summary>
        public BloomRenderProcess(Texture2D source)
        {
            this.source = source;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Target the bloomed image is drawn into.
        /// </summary>
        public RenderTarget2D RenderTarget
        {
            get { return renderTarget; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the target, and whether this step owns (and disposes) it.
        /// </summary>
        public void SetRenderTarget(RenderTarget2D target, bool owns)
        {
            renderTarget = target;
            ownsRenderTarget = owns;
        }
        #endregion
    }
}
