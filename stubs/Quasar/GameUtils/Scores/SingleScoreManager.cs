// Stand-in for the framework's single score manager: the running score of one round.
namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// The score of one round, added up as points are made.
    /// </summary>
    public class SingleScoreManager
    {
        #region Fields

        private long score;

        #endregion

        #region Properties

        /// <summary>
        /// The points made so far.
        /// </summary>
        public long Score
        {
            get { return score; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds points to the score.
        /// </summary>
        public void AddScore(long points)
        {
            score += points;
        }

        #endregion
    }
}
