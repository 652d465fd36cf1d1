// Stand-in for the framework's paged page control: accept turns the page, back cancels (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.GUI;
using MenuInput = Quasar.Input.Controls;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>Returns true when it handled the cancel.</summary>
    public delegate bool ControlCancelHandler();

    public delegate void ControlChangeHandler();

    /// <summary>
    /// Shows one page at a time. Each update, accept shows the next page (from the last one it
    /// wraps to the first when it wraps, otherwise it stays) and raises OnChange; back raises
    /// OnCancel. Nothing is drawn.
    /// </summary>
    public abstract class PagedControl : Control
    {
        #region Fields
        private int currentPage;
        private bool wraps;
        #endregion

        #region Properties
        public event ControlCancelHandler OnCancel;

        public event ControlChangeHandler OnChange;

        public int CurrentPage
        {
            get { return currentPage; }
        }

        /// <summary>At least 1.</summary>
        public abstract int NumPages { get; }
        #endregion

        #region Constructors
        protected PagedControl(Layout layout, bool wraps)
            : base(layout)
        {
            this.wraps = wraps;
        }
        #endregion

        #region Methods
        public override void Update()
        {
            PlayerIndex who = PlayerIndex.One;
            if (MenuInput.ButtonA(ref who))
            {
                NextPage();
            }
            else if (MenuInput.ButtonB(ref who))
            {
                if (OnCancel != null)
                {
                    OnCancel();
                }
            }
        }

        /// <summary>Shows the next page, if there is one (or the first when wrapping), and raises OnChange.</summary>
        public void NextPage()
        {
            int next = currentPage + 1;
            if (next >= NumPages)
            {
                if (!wraps)
                {
                    return;
                }
                next = 0;
            }
            if (next == currentPage)
            {
                return;
            }
            currentPage = next;
            if (OnChange != null)
            {
                OnChange();
            }
        }
        #endregion
    }
}
