// Stand-in for the framework's how-to-play screen: pages of hints, back returns to the caller.
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI;
using Quasar.Language;

namespace Quasar.GameUtils.Sections
{
    /// <summary>
    /// A screen of hint pages in a layout made in code. Accept turns the page; back (on the
    /// control or the layout) switches to the section it was opened from.
    /// </summary>
    public class HowToPlaySection : GUISection
    {
        #region Fields

        /// <summary>Subclasses add the hints.</summary>
        protected HowToPlay howToPlay;

        private const int HowToPlayId = 14;

        private readonly int previousSectionId;

        #endregion

        #region Constructors

        /// <summary>
        /// <paramref name="template"/> names the GUI template; back leads to
        /// <paramref name="previousSectionId"/>.
        /// </summary>
        public HowToPlaySection(int previousSectionId, string template)
            : base(HowToPlayId, new Layout(LanguageExtender.Translate("HOW_TO_PLAY"), template))
        {
            this.previousSectionId = previousSectionId;
            howToPlay = new HowToPlay(Layout);
            howToPlay.OnCancel += OnControlCancel;
            howToPlay.OnChange += OnChange;
            Layout.OnCancel += OnLayoutCancel;
            Layout.AddControl(howToPlay);
        }

        #endregion

        #region Methods

        /// <summary>Called when the page changes; nothing in the base.</summary>
        protected virtual void OnChange()
        {
        }

        private bool OnControlCancel()
        {
            Back();
            return true;
        }

        private bool OnLayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            return true;
        }

        private void Back()
        {
            BaseGame.Instance.NextGameSectionId = previousSectionId;
        }

        #endregion
    }
}
