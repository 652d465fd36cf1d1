// Stand-in for the GUI dialog: a message or question shown over a layout until it is answered.
using Microsoft.Xna.Framework;

namespace Quasar.GUI
{
    /// <summary>Accept answers Yes (or OK), back answers No (or OK).</summary>
    public class Dialog
    {
        #region Fields
        private string title;
        private DialogOptions options;
        private DialogHandler handler;
        private long inputDelay;
        private long shownTime;
        #endregion

        #region Properties
        public string Title
        {
            get { return title; }
        }

        public DialogOptions Options
        {
            get { return options; }
        }

        /// <summary>Milliseconds after showing during which answers are ignored.</summary>
        public long InputDelay
        {
            get { return inputDelay; }
        }

        /// <summary>Game time in ms.</summary>
        public long ShownTime
        {
            get { return shownTime; }
            set { shownTime = value; }
        }
        #endregion

        #region Constructors
        /// <summary>The handler may be null.</summary>
        public Dialog(string title, DialogOptions options, long inputDelay, DialogHandler handler)
        {
            this.title = title;
            this.options = options;
            this.inputDelay = inputDelay;
            this.handler = handler;
        }
        #endregion

        #region Methods
        internal void Answer(DialogResult result, PlayerIndex whoPressed)
        {
            if (handler != null)
            {
                handler(result, whoPressed);
            }
        }
        #endregion
    }
}
