// Stand-in for the engine's multisampled render pass.
using Microsoft.Xna.Framework;

namespace Quasar.Render.Passes
{
    /// <summary>
    /// A render pass drawing into its own multisampled target of a given size. Nothing is drawn.
    /// </summary>
    public class AntialiasRenderPass : RenderPass2D
    {
        #region Fields
        private readonly Point size;
        private readonly int samples;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the pass for a target size and a multisample count.
        /// </summary>
        public AntialiasRenderPass(Point size, int samples)
            : base(true)
        {
            this.size = size;
            this.samples = samples;
        }
        #endregion
    }
}
