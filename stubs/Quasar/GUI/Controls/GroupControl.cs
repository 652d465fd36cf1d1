// Stand-in for the GUI group control: a control that lives in a group and can take the focus.
using System.Xml.Linq;

namespace Quasar.GUI.Controls
{
    /// <summary>
    /// Control placed inside a group, reached by "Group/Id" and focused by navigation.
    /// </summary>
    public class GroupControl : Control
    {
        #region Fields
        private string text = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// Text shown for the control.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; }
        }

        /// <summary>
        /// Group holding the control.
        /// </summary>
        public Group Group
        {
            get { return Parent as Group; }
        }

        /// <summary>
        /// Type name of the control.
        /// </summary>
        public override string ControlType
        {
            get { return "GroupControl"; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a group control for a layout.
        /// </summary>
        public GroupControl(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads Id and Text from the layout XML element.
        /// </summary>
        public override void parseXml(XElement xe)
        {
            base.parseXml(xe);
            XAttribute attribute = xe.Attribute("Text");
            if (attribute != null)
            {
                Text = attribute.Value;
            }
        }
        #endregion
    }
}
