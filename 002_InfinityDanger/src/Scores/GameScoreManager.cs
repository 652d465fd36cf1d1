/*
 * Provides one lazily created score manager bound to leaderboard 4 and a GameScoreOrganizer, and
 * submits scores tagged with the player's name and the current time.
 */
using Quasar.GameUtils.Scores;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Player;
using System;

namespace InfinityDanger.Scores
{
	internal class GameScoreManager : HTTPScoreManager<GameHighscore>
	{
		public const int HIGHSCORE_ID = 4;

		static GameScoreManager instance = null;

		public static GameScoreManager Instance
		{
			get
			{
				// The instance is created on first access, not at type load.
				if (instance == null)
					instance = new GameScoreManager(HIGHSCORE_ID);
				return instance;
			}
		}

		public new GameScoreOrganizer ScoreOrganizer
		{
			// The as-cast returns the organizer passed in the constructor; it gives null if the
			// base holds any other type.
			get { return base.ScoreOrganizer as GameScoreOrganizer; }
		}

		public void SetNewScore(PlayerIndex player, int level, long score)
		{
			// The score goes to the base manager with the player's name and the local time.
			base.SetNewScore(new GameHighscore(Player.GetPlayerName(player), score, DateTime.Now, 0, true));
		}

		protected GameScoreManager(int leaderboardId)
			: base(leaderboardId, new GameScoreOrganizer())
		{
			storeGlobalData = false;
			storeLocalData = false;
		}
	}
}
