// Stand-in for the GUI group node: the scene element of a group, keeping its layout settings (nothing drawn).
using Quasar.Global;
using Quasar.GUI.Controls;

namespace Quasar.GUI.Elements
{
    /// <summary>
    /// Scene element of a group; it keeps how its controls are placed. Nothing is drawn.
    /// </summary>
    public class GroupNode : Element
    {
        #region Fields
        private Group group;
        private VerticalLayout verticalMode = VerticalLayout.Top;
        #endregion

        #region Properties
        /// <summary>
        /// Vertical placement of a group's controls.
        /// </summary>
        public enum VerticalLayout
        {
            /// <summary>From the top down.</summary>
            Top,
            /// <summary>Centred on the node.</summary>
            Center,
            /// <summary>From the bottom up.</summary>
            Bottom
        }

        /// <summary>
        /// Group the node stands for.
        /// </summary>
        public Group Group
        {
            get { return group; }
        }

        /// <summary>
        /// Vertical placement of the controls.
        /// </summary>
        public VerticalLayout VerticalMode
        {
            get { return verticalMode; }
            set { verticalMode = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the node of a group.
        /// </summary>
        public GroupNode(Group group)
        {
            this.group = group;
        }
        #endregion
    }
}
