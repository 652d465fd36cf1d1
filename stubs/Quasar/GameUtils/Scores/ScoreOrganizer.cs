// Stand-in for the framework's score organizer: how a high score table orders and shares its entries.
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Scores
{
    public class ScoreOrganizer<T> where T : Highscore
    {
        #region Methods

        /// <summary>Negative when a ranks above b. By default earlier entries rank first.</summary>
        public virtual int Compare(T a, T b)
        {
            return a.CompareTo(b);
        }

        /// <summary>By default there is nothing to send.</summary>
        public virtual void NotifyScores(PlayerIndex who)
        {
        }

        #endregion
    }
}
