// Stand-in for the GUI dialog result: the answer given to a dialog.
using Microsoft.Xna.Framework;

namespace Quasar.GUI
{
    public delegate void DialogHandler(DialogResult result, PlayerIndex whoPressed);

    public enum DialogResult
    {
        OK,
        Yes,
        No
    }
}
