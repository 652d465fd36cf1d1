// Stand-in for the GUI button instructions control: the button prompts shown on a screen (nothing drawn).
using System.Collections.Generic;

namespace Quasar.GUI.Controls
{
    /// <summary>Keeps the prompts ("[B] Back"); nothing is drawn.</summary>
    public class ButtonInstructions : Control
    {
        #region Fields
        /// <summary>
        /// Prompts are stored as button and text pairs; ButtonToCharacter gives "[B]" for B, Back
        /// and Cancel, "[Y]" for Options, and "[A]" for A, Accept and any other value.
        /// </summary>
        private List<KeyValuePair<InstructionsButtons, string>> instructions = new List<KeyValuePair<InstructionsButtons, string>>();
        #endregion

        #region Properties
        public enum InstructionsButtons
        {
            A,
            B,
            Accept,
            Back,
            Cancel,
            Options
        }

        /// <summary>In display order.</summary>
        public List<KeyValuePair<InstructionsButtons, string>> Instructions
        {
            get { return instructions; }
        }

        public override string ControlType
        {
            get { return "ButtonInstructions"; }
        }
        #endregion

        #region Constructors
        public ButtonInstructions(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        /// <summary>Prompt text, such as "[A]".</summary>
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

        public void ClearInstructions()
        {
            instructions.Clear();
        }

        public void AddInstructions(InstructionsButtons button, string text)
        {
            instructions.Add(new KeyValuePair<InstructionsButtons, string>(button, text));
        }
        #endregion
    }
}
