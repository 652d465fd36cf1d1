// Stand-in for the GUI dialog node: the scene element of a shown dialog (nothing drawn).
using Quasar.Global;

namespace Quasar.GUI.Elements
{
    /// <summary>
    /// Scene element of a dialog. Nothing is drawn.
    /// </summary>
    public class DialogNode : Element
    {
        #region Fields
        private Dialog dialog;
        #endregion

        #region Properties
        /// <summary>
        /// Dialog the node stands for.
        /// </summary>
        public Dialog Dialog
        {
            get { return dialog; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the node of a dialog.
        /// </summary>
        public DialogNode(Dialog dialog)
        {
            this.dialog = dialog;
        }
        #endregion
    }
}
