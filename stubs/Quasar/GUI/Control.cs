// Stand-in for the GUI control base: an identified part of a layout that can be found, focused and removed.
using System.Xml.Linq;

namespace Quasar.GUI
{
    public delegate void ControlHandler(Control control);

    public class Control
    {
        #region Fields
        private Layout layout;
        private string id = string.Empty;
        private Control parent;
        #endregion

        #region Properties
        public event ControlHandler OnRemoved;

        public Layout Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        /// <summary>Used in control paths ("Group/Control").</summary>
        public string Id
        {
            get { return id; }
            set { id = value ?? string.Empty; }
        }

        /// <summary>The holding group, or null for a control placed directly in the layout.</summary>
        public Control Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>Templates choose how the control looks by this name.</summary>
        public virtual string ControlType
        {
            get { return "Control"; }
        }

        public virtual bool Focused
        {
            get { return layout != null && layout.FocusedControl == this; }
        }
        #endregion

        #region Constructors
        public Control(Layout layout)
        {
            this.layout = layout;
        }
        #endregion

        #region Methods
        public virtual void parseXml(XElement xe)
        {
            XAttribute attribute = xe.Attribute("Id");
            if (attribute != null)
            {
                Id = attribute.Value;
            }
        }

        /// <summary>Called once per layout update while no dialog is shown.</summary>
        public virtual void Update()
        {
        }

        internal void RaiseRemoved()
        {
            if (OnRemoved != null)
            {
                OnRemoved(this);
            }
        }

        public virtual void Dispose()
        {
        }
        #endregion
    }
}
