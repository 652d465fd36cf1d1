// Stand-in for the GUI group: an ordered set of controls with one focused, moved by navigation.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GUI.Controls
{
    /// <summary>Returns true when it handled the cancel.</summary>
    public delegate bool GroupCancelHandler(Group group, PlayerIndex whoPressed);

    public class Group : Control
    {
        #region Fields
        private List<GroupControl> children = new List<GroupControl>();
        private int focusIndex;
        private bool loop;
        private GroupNavigateMode navigateMode = GroupNavigateMode.Vertical;
        #endregion

        #region Properties
        /// <summary>Raised when back is pressed while the group has the focus.</summary>
        public event GroupCancelHandler OnCancel;

        /// <summary>Null when the group is empty.</summary>
        public GroupControl FocusedControl
        {
            get { return children.Count == 0 ? null : children[focusIndex]; }
        }

        /// <summary>In navigation order.</summary>
        public IReadOnlyList<GroupControl> Controls
        {
            get { return children; }
        }

        public GroupNavigateMode NavigateMode
        {
            get { return navigateMode; }
            set { navigateMode = value; }
        }

        public override string ControlType
        {
            get { return "Group"; }
        }
        #endregion

        #region Constructors
        /// <summary>Settings registered in GroupConfigurationManager for the id apply.</summary>
        public Group(Layout layout, string id)
            : base(layout)
        {
            Id = id;
            GroupConfiguration configuration = GroupConfigurationManager.Config.GetConfig(Id);
            if (configuration != null)
            {
                loop = configuration.Loop;
                navigateMode = configuration.NavigateMode;
            }
        }
        #endregion

        #region Methods
        public void Add(GroupControl control)
        {
            control.Parent = this;
            control.Layout = Layout;
            children.Add(control);
        }

        /// <summary>Null when none has the id.</summary>
        public GroupControl GetControl(string id)
        {
            return children.Find(c => c.Id == id);
        }

        /// <summary>The focus stays on the same position.</summary>
        internal bool Remove(GroupControl control)
        {
            int index = children.IndexOf(control);
            if (index < 0)
            {
                return false;
            }
            children.RemoveAt(index);
            if (index < focusIndex || focusIndex >= children.Count)
            {
                focusIndex = Math.Max(0, focusIndex - 1);
            }
            control.RaiseRemoved();
            control.Parent = null;
            return true;
        }

        /// <summary>Wraps when Loop, otherwise stops at the ends (and returns false).</summary>
        internal bool MoveFocus(int step)
        {
            int count = children.Count;
            int next = focusIndex + step;
            if (next < 0 || next >= count)
            {
                if (!loop || count < 2)
                {
                    return false;
                }
                next = (next + count) % count;
            }
            focusIndex = next;
            return true;
        }

        /// <summary>Calls every handler; true when any returned true.</summary>
        internal bool Cancel(PlayerIndex whoPressed)
        {
            bool handled = false;
            if (OnCancel != null)
            {
                foreach (GroupCancelHandler handler in OnCancel.GetInvocationList())
                {
                    handled |= handler(this, whoPressed);
                }
            }
            return handled;
        }

        /// <summary>Disposes the group's controls too.</summary>
        public override void Dispose()
        {
            foreach (GroupControl control in children)
            {
                control.Dispose();
            }
            base.Dispose();
        }
        #endregion
    }
}
