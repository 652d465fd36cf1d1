// Stand-in for the GUI group control: a control that lives in a group and can take the focus.
using System.Xml.Linq;

namespace Quasar.GUI.Controls
{
    /// <summary>Reached by the path "Group/Id".</summary>
    public class GroupControl : Control
    {
        #region Fields
        private string text = string.Empty;
        #endregion

        #region Properties
        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; }
        }

        public override string ControlType
        {
            get { return "GroupControl"; }
        }
        #endregion

        #region Constructors
        public GroupControl(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        /// <summary>Reads the Id and Text attributes.</summary>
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
