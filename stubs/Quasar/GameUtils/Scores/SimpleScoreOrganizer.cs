// Stand-in for the framework's simple score organizer: ranks entries by their score, highest first.
namespace Quasar.GameUtils.Scores
{
    public class SimpleScoreOrganizer<T> : ScoreOrganizer<T> where T : Highscore, ISimpleHighscore
    {
        #region Methods

        /// <summary>Negative when a ranks above b: higher score first, then earlier.</summary>
        public override int Compare(T a, T b)
        {
            int result = b.Score.CompareTo(a.Score);
            return result != 0 ? result : a.CompareTo(b);
        }

        #endregion
    }
}
