// Stand-in for the GUI layout element: the scene element a template fills for a layout (nothing drawn).
using Quasar.Global;

namespace Quasar.GUI.Elements
{
    /// <summary>Templates add their parts to it; nothing is drawn.</summary>
    public class LayoutElement : Element
    {
    }
}
