// Stand-in for the framework's peer-to-peer score table: a simple high score table with sharing.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// Highest first. Scores would be swapped with other machines in network sessions; there are none, so it
    /// holds the scores made on this machine.
    /// </summary>
    public abstract class SimpleP2PScoreManager : ScoreManager<SimpleHighscore>
    {
        #region Constructors

        /// <summary>The session properties are ignored.</summary>
        protected SimpleP2PScoreManager(NetworkSessionProperties identifier)
            : base(new SimpleScoreOrganizer<SimpleHighscore>())
        {
        }

        #endregion

        #region Methods

        /// <summary>0 first: the number of world-list entries with a higher score.</summary>
        public int PositionForScore(long score)
        {
            int position = 0;
            foreach (SimpleHighscore entry in AggregateHighscores)
            {
                if (entry.Score > score)
                {
                    position++;
                }
            }
            return position;
        }

        /// <summary>World position 0 is first.</summary>
        public abstract string NotifyMessage(SimpleHighscore highScore, uint worldPosition);

        /// <summary>About the player's best score, if there is one; an empty message is not sent.</summary>
        public override void NotifyScores(PlayerIndex who)
        {
            uint position = 0;
            SimpleHighscore best = BestEntry(who, ref position);
            if (best == null || PlatformInterface.Instance == null)
            {
                return;
            }
            string message = NotifyMessage(best, position);
            if (!string.IsNullOrEmpty(message))
            {
                PlatformInterface.Instance.SendToFriends(who, message);
            }
        }

        #endregion
    }
}
