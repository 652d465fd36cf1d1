// Stand-in for the GUI group node: the scene element of a group, keeping its layout settings (nothing drawn).
using Quasar.Global;

namespace Quasar.GUI.Elements
{
    /// <summary>Keeps how the group's controls are placed; nothing is drawn.</summary>
    public class GroupNode : Element
    {
        #region Fields
        private VerticalLayout verticalMode = VerticalLayout.Top;
        #endregion

        #region Properties
        public enum VerticalLayout
        {
            Top,
            Center
        }

        public VerticalLayout VerticalMode
        {
            get { return verticalMode; }
            set { verticalMode = value; }
        }
        #endregion
    }
}
