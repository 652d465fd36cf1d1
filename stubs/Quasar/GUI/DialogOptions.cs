// Stand-in for the GUI dialog options: which answers a dialog offers.
namespace Quasar.GUI
{
    public enum DialogOptions
    {
        OK,
        YesNo
    }
}
