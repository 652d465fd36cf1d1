// Stand-in for the framework's how-to-play control: pages of hints (nothing drawn).
using System.Collections.Generic;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>One hint per page; accept turns to the next page up to the last, back cancels.</summary>
    public class HowToPlay : PagedControl
    {
        #region Fields
        private List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
        #endregion

        #region Properties
        /// <summary>One page per hint (at least one).</summary>
        public override int NumPages
        {
            get { return items.Count < 1 ? 1 : items.Count; }
        }

        public override string ControlType
        {
            get { return "HowToPlay"; }
        }
        #endregion

        #region Constructors
        public HowToPlay(Layout layout)
            : base(layout, false)
        {
        }
        #endregion

        #region Methods
        /// <summary>The image name may be empty.</summary>
        public void AddItem(string text, string image)
        {
            items.Add(new KeyValuePair<string, string>(text, image));
        }
        #endregion
    }
}
