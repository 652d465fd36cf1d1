// Stand-in for the framework's game dialog node: the scene element of a dialog in the game's look (nothing drawn).
using Quasar.GUI;
using Quasar.GUI.Elements;

namespace Quasar.GameUtils.Template
{
    /// <summary>
    /// Dialog element with the game's title colour and text. It keeps them; nothing is drawn.
    /// </summary>
    public class GameDialogNode : DialogNode
    {
        #region Properties
        /// <summary>
        /// Title shown by the dialog.
        /// </summary>
        public string Title
        {
            get { return Dialog != null ? Dialog.Title : string.Empty; }
        }

        /// <summary>
        /// Text shown by the dialog.
        /// </summary>
        public string Text
        {
            get { return Dialog != null ? Dialog.Text : string.Empty; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the node of a dialog.
        /// </summary>
        public GameDialogNode(Dialog dialog)
            : base(dialog)
        {
        }
        #endregion
    }
}
