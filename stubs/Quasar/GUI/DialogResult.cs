// Stand-in for the GUI dialog result: the answer given to a dialog.
using Microsoft.Xna.Framework;

namespace Quasar.GUI
{
    /// <summary>
    /// Handler called once a dialog is answered.
    /// </summary>
    public delegate void DialogHandler(DialogResult result, PlayerIndex whoPressed);

    /// <summary>
    /// Answer given to a dialog.
    /// </summary>
    public enum DialogResult
    {
        /// <summary>Acknowledged an OK dialog or message.</summary>
        OK,
        /// <summary>Accepted a yes/no dialog.</summary>
        Yes,
        /// <summary>Refused a yes/no dialog.</summary>
        No
    }
}
