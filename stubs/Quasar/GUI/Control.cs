// Stand-in for the GUI control base: an identified part of a layout that can be found, focused and removed.
using System.Xml.Linq;

namespace Quasar.GUI
{
    /// <summary>
    /// Handler for events about one control, such as its removal from the layout.
    /// </summary>
    public delegate void ControlHandler(Control control);

    /// <summary>
    /// Base of everything a layout holds: groups, group controls and controls added in code.
    /// </summary>
    public class Control
    {
        #region Fields
        private Layout layout;
        private string id = string.Empty;
        private Control parent;
        #endregion

        #region Properties
        /// <summary>
        /// Raised when the control is removed from its layout.
        /// </summary>
        public event ControlHandler OnRemoved;

        /// <summary>
        /// Layout that owns the control.
        /// </summary>
        public Layout Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        /// <summary>
        /// Id used in control paths ("Group/Control").
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value ?? string.Empty; }
        }

        /// <summary>
        /// Group holding the control, or null for a control placed directly in the layout.
        /// </summary>
        public Control Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Type name the templates use to choose how the control looks.
        /// </summary>
        public virtual string ControlType
        {
            get { return "Control"; }
        }

        /// <summary>
        /// True while the control holds the layout's focus.
        /// </summary>
        public virtual bool Focused
        {
            get { return layout != null && layout.FocusedControl == this; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a control belonging to a layout.
        /// </summary>
        public Control(Layout layout)
        {
            this.layout = layout;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the control's attributes from its layout XML element.
        /// </summary>
        public virtual void parseXml(XElement xe)
        {
            XAttribute attribute = xe.Attribute("Id");
            if (attribute != null)
            {
                Id = attribute.Value;
            }
        }

        /// <summary>
        /// Called once per layout update while no dialog is shown.
        /// </summary>
        public virtual void Update()
        {
        }

        /// <summary>
        /// Raises OnRemoved; called by the layout when the control is taken out.
        /// </summary>
        internal void RaiseRemoved()
        {
            if (OnRemoved != null)
            {
                OnRemoved(this);
            }
        }

        /// <summary>
        /// Releases the control.
        /// </summary>
        public virtual void Dispose()
        {
        }
        #endregion
    }
}
