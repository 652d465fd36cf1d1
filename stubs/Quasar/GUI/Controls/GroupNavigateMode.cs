// Stand-in for the GUI group navigation mode: which direction moves the focus inside a group.
namespace Quasar.GUI.Controls
{
    public enum GroupNavigateMode
    {
        /// <summary>Up and down move the focus, left and right change selectors.</summary>
        Vertical,
        /// <summary>Left and right move the focus, up and down change selectors.</summary>
        Horizontal
    }
}
