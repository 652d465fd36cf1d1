// Stand-in for the GUI group control element: the scene element a template makes for one group control.
using Quasar.Global;

namespace Quasar.GUI.Elements
{
    /// <summary>
    /// Scene element a template makes for a group control.
    /// </summary>
    public interface GroupControlElement
    {
        /// <summary>
        /// The element itself.
        /// </summary>
        Element Element { get; }

        /// <summary>
        /// Height the control takes in its group.
        /// </summary>
        float Height { get; }
    }
}
