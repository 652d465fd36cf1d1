// Stand-in for the engine's render pass: scenes drawn in order into a target or the screen.
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Render
{
    /// <summary>
    /// Scenes drawn in order, with clear and depth settings, into a render target or the back
    /// buffer. No graphics device is made, so targets are null and nothing is drawn.
    /// </summary>
    public class RenderPass2D
    {
        #region Fields
        private readonly List<Scene> sources = new List<Scene>();
        private readonly bool hasRenderTarget;
        private RenderTarget2D renderTarget;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a pass that draws into its own render target or into the back buffer.
        /// </summary>
        public RenderPass2D(bool hasRenderTarget)
        {
            this.hasRenderTarget = hasRenderTarget;
            if (hasRenderTarget)
                renderTarget = CreateRenderTarget();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Whether the colour is cleared before drawing.
        /// </summary>
        public bool MustClearColor { get; set; }

        /// <summary>
        /// Whether the depth is cleared before drawing.
        /// </summary>
        public bool MustClearDepth { get; set; }

        /// <summary>
        /// Whether depth testing is on.
        /// </summary>
        public bool ZCull { get; set; }

        /// <summary>
        /// Target the pass draws into; null without a graphics device.
        /// </summary>
        public RenderTarget2D RenderTarget
        {
            get { return renderTarget; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a render target of the back buffer's size; null without a graphics device.
        /// </summary>
        public static RenderTarget2D CreateRenderTarget()
        {
            return null;
        }

        /// <summary>
        /// Adds a scene drawn after the ones already added.
        /// </summary>
        public void addSource(Scene scene)
        {
            sources.Add(scene);
        }

        /// <summary>
        /// Removes every scene from the pass.
        /// </summary>
        public void Clear()
        {
            sources.Clear();
        }
        #endregion
    }
}
