// Stand-in for the GUI group control creator: builds a custom group control from layout XML.
using System.Xml.Linq;

namespace Quasar.GUI.Controls
{
    /// <summary>
    /// Builds the group control for one custom control type found in a layout file.
    /// </summary>
    public interface IGroupControlCreator
    {
        /// <summary>
        /// Creates the control described by the XML element for the layout.
        /// </summary>
        GroupControl ParseXml(XElement xe, Layout layout);
    }
}
