// Stand-in for the engine's render pass: scenes drawn in order into a target or the screen.
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Render
{
    /// <summary>
    /// Draws its scenes in the order added, into its render target or the back buffer. No graphics
    /// device is made, so targets are null and nothing is drawn.
    /// </summary>
    public class RenderPass2D
    {
        #region Fields
        private readonly List<Scene> sources = new List<Scene>();
        private RenderTarget2D renderTarget;
        #endregion

        #region Constructors
        /// <summary>Without a render target the pass draws into the back buffer.</summary>
        public RenderPass2D(bool hasRenderTarget)
        {
            if (hasRenderTarget)
                renderTarget = CreateRenderTarget();
        }
        #endregion

        #region Properties
        public bool MustClearColor { get; set; }

        public bool MustClearDepth { get; set; }

        /// <summary>Whether depth testing is on.</summary>
        public bool ZCull { get; set; }

        /// <summary>Null without a graphics device.</summary>
        public RenderTarget2D RenderTarget
        {
            get { return renderTarget; }
        }
        #endregion

        #region Methods
        /// <summary>Sized like the back buffer; null without a graphics device.</summary>
        public static RenderTarget2D CreateRenderTarget()
        {
            return null;
        }

        public void addSource(Scene scene)
        {
            sources.Add(scene);
        }

        /// <summary>Removes every scene from the pass.</summary>
        public void Clear()
        {
            sources.Clear();
        }
        #endregion
    }
}
