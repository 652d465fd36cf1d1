// Stand-in for the GUI selector: a button with numbered options changed by left and right.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Quasar.GUI.Controls.GroupControls
{
    public delegate void SelectorHandler(Selector selectorChanged, int selection, string value);

    /// <summary>
    /// Options are id and text, ordered by id; the current one changes with the navigation keys
    /// across the group's direction and raises OnChange.
    /// </summary>
    public class Selector : Button
    {
        #region Fields
        protected SortedList<int, string> options = new SortedList<int, string>();

        protected int currentOption;

        private bool loop;
        #endregion

        #region Properties
        public event SelectorHandler OnChange;

        public SortedList<int, string> Options
        {
            get { return options; }
        }

        /// <summary>Setting a different id raises OnChange.</summary>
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

        /// <summary>Empty when the current id has no option.</summary>
        public string CurrentOptionValue
        {
            get
            {
                string value;
                return options.TryGetValue(currentOption, out value) ? value : string.Empty;
            }
        }

        /// <summary>True when moving past the last option wraps to the first, and back.</summary>
        public bool Loop
        {
            get { return loop; }
            set { loop = value; }
        }

        public bool CanSelectPrevious
        {
            get { return loop ? options.Count > 1 : options.IndexOfKey(currentOption) > 0; }
        }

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

        public override string ControlType
        {
            get { return "Selector"; }
        }
        #endregion

        #region Constructors
        public Selector(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        /// <summary>Replaces any option with the same id.</summary>
        public void addOption(int id, string value)
        {
            options[id] = value;
        }

        /// <summary>Wraps when Loop and raises OnChange; false when it cannot move.</summary>
        internal bool SelectNext()
        {
            return Step(1);
        }

        /// <summary>Wraps when Loop and raises OnChange; false when it cannot move.</summary>
        internal bool SelectPrevious()
        {
            return Step(-1);
        }

        /// <summary>Also reads the Loop attribute.</summary>
        public override void parseXml(XElement xe)
        {
            base.parseXml(xe);
            XAttribute attribute = xe.Attribute("Loop");
            if (attribute != null)
            {
                loop = (bool)attribute;
            }
        }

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
