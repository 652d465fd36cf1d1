// Stand-in for the engine's render process: a step of the frame's drawing, such as one pass.
namespace Quasar.Render
{
    /// <summary>Nothing is drawn.</summary>
    public class RenderProcess
    {
        #region Constructors
        public RenderProcess(RenderPass2D pass)
        {
        }

        /// <summary>For subclasses that draw by themselves.</summary>
        protected RenderProcess()
        {
        }
        #endregion
    }
}
