// Stand-in for the engine's multisampled render pass.
using Microsoft.Xna.Framework;

namespace Quasar.Render.Passes
{
    /// <summary>Draws into its own multisampled target; nothing is drawn.</summary>
    public class AntialiasRenderPass : RenderPass2D
    {
        #region Constructors
        public AntialiasRenderPass(Point size, int samples)
            : base(true)
        {
        }
        #endregion
    }
}
