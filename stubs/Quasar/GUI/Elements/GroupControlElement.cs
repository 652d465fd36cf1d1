// Stand-in for the GUI group control element: the scene element a template makes for one group control.
using Quasar.Global;

namespace Quasar.GUI.Elements
{
    public interface GroupControlElement
    {
        Element Element { get; }

        float Height { get; }
    }
}
