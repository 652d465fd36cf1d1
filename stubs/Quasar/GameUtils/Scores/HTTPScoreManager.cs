// Stand-in for the framework's online leaderboard table: a high score table for a leaderboard id.
using System.Globalization;

namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// There is no network: it holds the scores made on this machine, saved as highscores_&lt;id&gt;.txt when
    /// storing is on.
    /// </summary>
    public class HTTPScoreManager<T> : ScoreManager<T> where T : Highscore, new()
    {
        #region Fields

        #endregion

        #region Properties

        #endregion

        #region Constructors

        protected HTTPScoreManager(int leaderboardId, ScoreOrganizer<T> scoreOrganizer)
            : base(scoreOrganizer)
        {
            fileName = "highscores_" + leaderboardId.ToString(CultureInfo.InvariantCulture) + ".txt";
        }

        #endregion
    }
}
