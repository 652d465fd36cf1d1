// Stand-in for the framework's pro high scores control: a selector of high score lists backed by a score manager.
using Quasar.GameUtils.Scores;
using Quasar.GUI;
using Quasar.GUI.Controls.GroupControls;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// Selector of the high score lists of a score manager. Nothing is drawn.
    /// </summary>
    public class ProHighscores<T> : Selector where T : Highscore, new()
    {
        #region Fields
        private ScoreManager<T> scoreManager;
        #endregion

        #region Properties
        /// <summary>
        /// Score manager holding the lists.
        /// </summary>
        public ScoreManager<T> ScoreManager
        {
            get { return scoreManager; }
        }

        /// <summary>
        /// Type name of the control.
        /// </summary>
        public override string ControlType
        {
            get { return "ProHighscores"; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the selector for a score manager's lists.
        /// </summary>
        public ProHighscores(Layout layout, ScoreManager<T> scoreManager)
            : base(layout)
        {
            this.scoreManager = scoreManager;
        }
        #endregion
    }
}
