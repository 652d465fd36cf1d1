// Stand-in for the framework's peer-to-peer score table: a simple high score table with sharing.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// A high score table of simple scores, highest first. Scores would be swapped with other
    /// machines in network sessions; there are none, so it holds the scores made on this machine.
    /// </summary>
    public abstract class SimpleP2PScoreManager : ScoreManager<SimpleHighscore>
    {
        #region Constructors

        /// <summary>
        /// Creates the table for sessions with the given properties (none for any).
        /// </summary>
        protected SimpleP2PScoreManager(NetworkSessionProperties identifier)
            : base(new SimpleScoreOrganizer<SimpleHighscore>())
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The position (0 first) a score would take in the world list.
        /// </summary>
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

        /// <summary>
        /// The message telling friends about a score at a world position (0 first).
        /// </summary>
        public abstract string NotifyMessage(SimpleHighscore highScore, uint worldPosition);

        /// <summary>
        /// Sends the player's friends a message about the player's best score, if there is one.
        /// </summary>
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
