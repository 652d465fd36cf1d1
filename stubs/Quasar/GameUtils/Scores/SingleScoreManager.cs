// Stand-in for the framework's single score manager: the running score of one round.
namespace Quasar.GameUtils.Scores
{
    public class SingleScoreManager
    {
        #region Fields

        private long score;

        #endregion

        #region Properties

        public long Score
        {
            get { return score; }
        }

        #endregion

        #region Methods

        public void AddScore(long points)
        {
            score += points;
        }

        #endregion
    }
}
