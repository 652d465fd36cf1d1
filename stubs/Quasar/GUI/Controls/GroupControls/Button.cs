// Stand-in for the GUI button: a group control that raises OnInteraction when accept is pressed on it.
using Microsoft.Xna.Framework;

namespace Quasar.GUI.Controls.GroupControls
{
    /// <summary>
    /// Handler for a button pressed by a player.
    /// </summary>
    public delegate void ButtonHandler(Button buttonPressed, PlayerIndex whoPressed);

    /// <summary>
    /// Control that raises OnInteraction when accept is pressed while it has the focus.
    /// </summary>
    public class Button : GroupControl
    {
        #region Properties
        /// <summary>
        /// Raised when accept is pressed on the button, with the player who pressed.
        /// </summary>
        public event ButtonHandler OnInteraction;

        /// <summary>
        /// Type name of the control.
        /// </summary>
        public override string ControlType
        {
            get { return "Button"; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a button for a layout.
        /// </summary>
        public Button(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Raises OnInteraction for the player who pressed accept.
        /// </summary>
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
