// Stand-in for the GUI dialog node: the scene element of a shown dialog (nothing drawn).
using Quasar.Global;

namespace Quasar.GUI.Elements
{
    /// <summary>Nothing is drawn.</summary>
    public class DialogNode : Element
    {
        #region Constructors
        public DialogNode(Dialog dialog)
        {
        }
        #endregion
    }
}
