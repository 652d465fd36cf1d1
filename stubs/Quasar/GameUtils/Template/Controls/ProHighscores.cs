// Stand-in for the framework's pro high scores control: a selector of high score lists backed by a score manager.
using Quasar.GameUtils.Scores;
using Quasar.GUI;
using Quasar.GUI.Controls.GroupControls;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>Nothing is drawn.</summary>
    public class ProHighscores<T> : Selector where T : Highscore, new()
    {
        #region Fields
        private ScoreManager<T> scoreManager;
        #endregion

        #region Properties
        public ScoreManager<T> ScoreManager
        {
            get { return scoreManager; }
        }

        public override string ControlType
        {
            get { return "ProHighscores"; }
        }
        #endregion

        #region Constructors
        public ProHighscores(Layout layout, ScoreManager<T> scoreManager)
            : base(layout)
        {
            this.scoreManager = scoreManager;
        }
        #endregion
    }
}
