// Stand-in for the GUI group control creator: builds a custom group control from layout XML.
using System.Xml.Linq;

namespace Quasar.GUI.Controls
{
    public interface IGroupControlCreator
    {
        GroupControl ParseXml(XElement xe, Layout layout);
    }
}
