// Stand-in for the GUI button instructions control: the button prompts shown on a screen (nothing drawn).
using System.Collections.Generic;

namespace Quasar.GUI.Controls
{
    /// <summary>
    /// Control listing button prompts ("[B] Back"). It keeps the list; nothing is drawn.
    /// </summary>
    public class ButtonInstructions : Control
    {
        #region Fields
        private List<KeyValuePair<InstructionsButtons, string>> instructions = new List<KeyValuePair<InstructionsButtons, string>>();
        #endregion

        #region Properties
        /// <summary>
        /// Buttons a prompt can name.
        /// </summary>
        public enum InstructionsButtons
        {
            /// <summary>The A button.</summary>
            A,
            /// <summary>The B button.</summary>
            B,
            /// <summary>Accept (A).</summary>
            Accept,
            /// <summary>Back (B).</summary>
            Back,
            /// <summary>Cancel (B).</summary>
            Cancel,
            /// <summary>The first action button (A).</summary>
            One,
            /// <summary>Options (Y).</summary>
            Options
        }

        /// <summary>
        /// Prompts in display order: button and text.
        /// </summary>
        public List<KeyValuePair<InstructionsButtons, string>> Instructions
        {
            get { return instructions; }
        }

        /// <summary>
        /// Type name of the control.
        /// </summary>
        public override string ControlType
        {
            get { return "ButtonInstructions"; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an empty prompt list for a layout.
        /// </summary>
        public ButtonInstructions(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Text standing for a button in prompts, such as "[A]".
        /// </summary>
        public static string ButtonToCharacter(InstructionsButtons button)
        {
            switch (button)
            {
                case InstructionsButtons.B:
                case InstructionsButtons.Back:
                case InstructionsButtons.Cancel:
                    return "[B]";
                case InstructionsButtons.Options:
                    return "[Y]";
                default:
                    return "[A]";
            }
        }

        /// <summary>
        /// Removes every prompt.
        /// </summary>
        public void ClearInstructions()
        {
            instructions.Clear();
        }

        /// <summary>
        /// Appends a prompt.
        /// </summary>
        public void AddInstructions(InstructionsButtons button, string text)
        {
            instructions.Add(new KeyValuePair<InstructionsButtons, string>(button, text));
        }
        #endregion
    }
}
