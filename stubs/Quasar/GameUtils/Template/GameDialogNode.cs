// Stand-in for the framework's game dialog node: the scene element of a dialog in the game's look (nothing drawn).
using Quasar.GUI;
using Quasar.GUI.Elements;

namespace Quasar.GameUtils.Template
{
    public class GameDialogNode : DialogNode
    {
        #region Properties
        /// <summary>Empty when there is no dialog.</summary>
        public string Title
        {
            get { return Dialog != null ? Dialog.Title : string.Empty; }
        }

        /// <summary>Empty when there is no dialog.</summary>
        public string Text
        {
            get { return Dialog != null ? Dialog.Text : string.Empty; }
        }
        #endregion

        #region Constructors
        public GameDialogNode(Dialog dialog)
            : base(dialog)
        {
        }
        #endregion
    }
}
