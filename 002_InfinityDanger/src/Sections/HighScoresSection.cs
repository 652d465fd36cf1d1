/*
 * Shows the high score table with a page selector kept in step with the HighScores control. The
 * constructor adds the shared background section and routes cancel from both the layout and the
 * main group back to a new main menu. It then builds the page options. FillPages rebuilds the
 * selector whenever the scores control reports a change, and choosing a page sets the control's
 * CurrentPage. MainLoop shows a one-time warning and sets gamer presence. It maps the X button to
 * jumping to the first result and the Y button to notifying scores. Dispose removes the background
 * section again.
 */
using Quasar.GameUtils.Sections;
using InfinityDanger.Config;
using Quasar.GUI.Controls.GroupControls;
using InfinityDanger.Template.Controls;
using Quasar.GUI.Controls;
using Quasar.GUI;
using Quasar.GameUtils.Game;
using Quasar.Global;
using Quasar.Language;
using Quasar.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace InfinityDanger.Sections
{
    class HighScoresSection : GUISection
    {
        #region Instantiation

        const string MainGroup = "MainGroup";
        const string HighScores = "MainGroup/HighScores";
        const string PageSelector = "MainGroup/Page";

        public HighScoresSection() : base(ExtendedGameState.HighScores, "HighScores")
        {
            Engine.Game.AddExtraSection(BGSection.Instance);
            Layout.OnCancel += OnCancel;
            RegisterGroupCancelEvent(MainGroup, OnCancel);
            // Passing true subscribes the change handlers once; later rebuilds from OnScoresChange
            // pass false, so the handlers are not subscribed twice.
            FillPages(true);
        }

        private void ShowWarning()
        {
            Layout.ShowMessage(LanguageExtender.Translate("HIGH_SCORES"), string.Format(LanguageExtender.Translate("HIGH_SCORES_WARNING_{0}"), LanguageExtender.Translate("GAME_TITLE_LOWCASE")));
            // Marking the warning as shown stops MainLoop from opening it again on later frames.
            GameConfig.HighScoresWarningIsShown();
        }

        private void FillPages(bool firstTime)
        { 
            Selector pageSelector = Layout.GetControl(PageSelector) as Selector;
            // If either control is missing from the layout, the selector is left untouched.
            if (pageSelector == null) return;
            HighScores highScores = Layout.GetControl(HighScores) as HighScores;
            if (highScores == null) return;
            if (firstTime)
            {
                pageSelector.OnChange += OnPageChange;
                highScores.OnChange += OnScoresChange;
            }
            pageSelector.Options.Clear();
            // Option labels are one-based while option values are zero-based. With PageCount 3,
            // values 0 to 2 read "1 / 3", "2 / 3" and "3 / 3". Option 0 is added before the loop,
            // so the selector always has at least one entry.
            pageSelector.addOption(0, string.Format("1 / {0}", GameMath.IntToString(highScores.PageCount)));
            for (int i = 1; i < highScores.PageCount; i++)
            {
                pageSelector.addOption(i, string.Format("{0} / {1}", GameMath.IntToString(i + 1), GameMath.IntToString(highScores.PageCount)));
            }
            // Selecting the control's current page keeps the selector matching the page shown
            // after a rebuild.
            pageSelector.CurrentOption = highScores.CurrentPage;
        }

        private void OnScoresChange(Selector selectorChanged, int selection, string value)
        {
            FillPages(false);
        }

        private void OnPageChange(Selector selectorChanged, int selection, string value)
        {
            HighScores highScores = Layout.GetControl(HighScores) as HighScores;
            if (highScores == null) return;
            highScores.CurrentPage = selection;
        }

        #endregion

        #region Event handlers

        private bool OnCancel(Group g, Microsoft.Xna.Framework.PlayerIndex whoPressed)
        {
            GoBack();
            // Returning true reports the cancel as handled.
            return true;
        }

        private bool OnCancel(Quasar.GUI.Layout layout, Microsoft.Xna.Framework.PlayerIndex whoPressed)
        {
            GoBack();
            return true;
        }

        private void GoBack()
        {
            Engine.Game.NextGameSection = new MainMenuSection();
        }

        #endregion

        #region Update

        public override void MainLoop()
        {
            if (!GameConfig.HighScoresWarningShown) ShowWarning();
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = (GamerPresenceMode)46;
            }
            Microsoft.Xna.Framework.PlayerIndex player = Microsoft.Xna.Framework.PlayerIndex.One;
            // The index is passed by reference, and its value after the call is what
            // goToFirstResult receives.
            if (Controls.ButtonX(ref player))
            {
                HighScores highScores = Layout.GetControl(HighScores) as HighScores;
                if (highScores != null) highScores.goToFirstResult(player);
            }
            if (Controls.ButtonY(ref player))
            {
                HighScores highScores = Layout.GetControl(HighScores) as HighScores;
                if (highScores != null)
                {
                    highScores.NotifyScores(player);
                }
            }
            base.MainLoop();
        }
        #endregion

        #region Disposable
        public override void Dispose()
        {
            // This removes the background section that the constructor added.
            Engine.Game.RemoveExtraSection(BGSection.Instance);
            base.Dispose();
        }
        #endregion
    }
}
