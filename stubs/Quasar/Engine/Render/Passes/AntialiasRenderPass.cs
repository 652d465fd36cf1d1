// Stand-in for the engine's multisampled render pass.
using Microsoft.Xna.Framework;

namespace Quasar.Render.Passes
{
    /// <summary>Draws into its own multisampled target; nothing is drawn.</summary>
    public class AntialiasRenderPass : RenderPass2D
    {
        #region Fields
        private readonly Point size;
        private readonly int samples;
        #endregion

        #region Constructors
        public AntialiasRenderPass(Point size, int samples)
            : base(true)
        {
            this.size = size;
            this.samples = samples;
        }
        #endregion
    }
}
