// Stand-in for the engine's render process: a step of the frame's drawing, such as one pass.
namespace Quasar.Render
{
    /// <summary>
    /// One step of drawing a frame; the plain one runs a render pass. Nothing is drawn.
    /// </summary>
    public class RenderProcess
    {
        #region Fields
        private readonly RenderPass2D pass;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a process that runs a render pass.
        /// </summary>
        public RenderProcess(RenderPass2D pass)
        {
            this.pass = pass;
        }

        /// <summary>
        /// Creates a process with no pass, for subclasses that draw by themselves.
        /// </summary>
        protected RenderProcess()
        {
        }
        #endregion
    }
}
