// Stand-in for the GUI button: a group control that raises OnInteraction when accept is pressed on it.
using Microsoft.Xna.Framework;

namespace Quasar.GUI.Controls.GroupControls
{
    public delegate void ButtonHandler(Button buttonPressed, PlayerIndex whoPressed);

    public class Button : GroupControl
    {
        #region Properties
        /// <summary>Raised when accept is pressed while the button has the focus.</summary>
        public event ButtonHandler OnInteraction;

        public override string ControlType
        {
            get { return "Button"; }
        }
        #endregion

        #region Constructors
        public Button(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        internal void Interact(PlayerIndex whoPressed)
        {
            if (OnInteraction != null)
            {
                OnInteraction(this, whoPressed);
            }
        }
        #endregion
    }
}
