// Stand-in for the GUI layout element: the scene element a template fills for a layout (nothing drawn).
using Quasar.Global;

namespace Quasar.GUI.Elements
{
    /// <summary>
    /// Scene element of a layout that templates add their parts to. Nothing is drawn.
    /// </summary>
    public class LayoutElement : Element
    {
        #region Fields
        private Layout layout;
        #endregion

        #region Properties
        /// <summary>
        /// Layout the element stands for.
        /// </summary>
        public Layout Layout
        {
            get { return layout; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the element of a layout.
        /// </summary>
        public LayoutElement(Layout layout)
        {
            this.layout = layout;
        }
        #endregion
    }
}
