// Stand-in for the framework's game dialog node: the scene element of a dialog in the game's look (nothing drawn).
using Quasar.GUI;
using Quasar.GUI.Elements;

namespace Quasar.GameUtils.Template
{
    public class GameDialogNode : DialogNode
    {
        #region Constructors
        public GameDialogNode(Dialog dialog)
            : base(dialog)
        {
        }
        #endregion
    }
}
