// Stand-in for the GUI selector: a button with numbered options changed by left and right.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Quasar.GUI.Controls.GroupControls
{
    /// <summary>
    /// Handler for a selector whose option changed.
    /// </summary>
    public delegate void SelectorHandler(Selector selectorChanged, int selection, string value);

    /// <summary>
    /// Button holding options (id and text, ordered by id); the current one changes with the
    /// navigation keys across the group's direction and raises OnChange.
    /// </summary>
    public class Selector : Button
    {
        #region Fields
        /// <summary>
        /// Options by id, in id order.
        /// </summary>
        protected SortedList<int, string> options = new SortedList<int, string>();

        /// <summary>
        /// Id of the current option.
        /// </summary>
        protected int currentOption;

        private bool loop;
        #endregion

        #region Properties
        /// <summary>
        /// Raised when the current option changes.
        /// </summary>
        public event SelectorHandler OnChange;

        /// <summary>
        /// Options by id, in id order.
        /// </summary>
        public SortedList<int, string> Options
        {
            get { return options; }
        }

        /// <summary>
        /// Id of the current option; setting a different one raises OnChange.
        /// </summary>
        public int CurrentOption
        {
            get { return currentOption; }
            set
            {
                if (currentOption != value)
                {
                    currentOption = value;
                    SendEvent();
                }
            }
        }

        /// <summary>
        /// Text of the current option, or empty.
        /// </summary>
        public string CurrentOptionValue
        {
            get
            {
                string value;
                return options.TryGetValue(currentOption, out value) ? value : string.Empty;
            }
        }

        /// <summary>
        /// True when moving past the last option wraps to the first, and back.
        /// </summary>
        public bool Loop
        {
            get { return loop; }
            set { loop = value; }
        }

        /// <summary>
        /// True when a previous option can be selected.
        /// </summary>
        public bool CanSelectPrevious
        {
            get { return loop ? options.Count > 1 : options.IndexOfKey(currentOption) > 0; }
        }

        /// <summary>
        /// True when a next option can be selected.
        /// </summary>
        public bool CanSelectNext
        {
            get
            {
                if (loop)
                {
                    return options.Count > 1;
                }
                int index = options.IndexOfKey(currentOption);
                return index >= 0 && index < options.Count - 1;
            }
        }

        /// <summary>
        /// Type name of the control.
        /// </summary>
        public override string ControlType
        {
            get { return "Selector"; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an empty selector for a layout.
        /// </summary>
        public Selector(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds (or replaces) an option.
        /// </summary>
        public void addOption(int id, string value)
        {
            options[id] = value;
        }

        /// <summary>
        /// Moves to the next option (wrapping when Loop) and raises OnChange; false when it cannot.
        /// </summary>
        internal bool SelectNext()
        {
            return Step(1);
        }

        /// <summary>
        /// Moves to the previous option (wrapping when Loop) and raises OnChange; false when it cannot.
        /// </summary>
        internal bool SelectPrevious()
        {
            return Step(-1);
        }

        /// <summary>
        /// Reads Id, Text and Loop from the layout XML element.
        /// </summary>
        public override void parseXml(XElement xe)
        {
            base.parseXml(xe);
            XAttribute attribute = xe.Attribute("Loop");
            if (attribute != null)
            {
                loop = (bool)attribute;
            }
        }

        /// <summary>
        /// Raises OnChange with the current option.
        /// </summary>
        protected virtual void SendEvent()
        {
            if (OnChange != null)
            {
                OnChange(this, currentOption, CurrentOptionValue);
            }
        }

        private bool Step(int step)
        {
            int count = options.Count;
            if (count == 0)
            {
                return false;
            }
            int index = options.IndexOfKey(currentOption);
            int next = index < 0 ? 0 : index + step;
            if (next < 0 || next >= count)
            {
                if (!loop || count < 2)
                {
                    return false;
                }
                next = (next + count) % count;
            }
            if (next == index)
            {
                return false;
            }
            currentOption = options.Keys[next];
            SendEvent();
            return true;
        }
        #endregion
    }
}
