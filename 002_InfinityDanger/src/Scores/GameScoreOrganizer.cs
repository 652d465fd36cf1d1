/*
 * Score organizer that sends the localized SCORE_NOTIFY text to the given player's friends through
 * the platform interface; NotifyMessage always returns an empty string.
 */
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Scores;
using Quasar.Language;
using Microsoft.Xna.Framework;

namespace InfinityDanger.Scores
{
	internal class GameScoreOrganizer : SimpleScoreOrganizer<GameHighscore>
	{
		public string NotifyMessage(GameHighscore highScore, uint worldPosition, bool isLocal)
		{
			return string.Empty;
		}

		public override void NotifyScores(PlayerIndex who)
		{
			PlatformInterface.Instance.SendToFriends(who, LanguageManager.Texts["SCORE_NOTIFY"]);
		}
	}
}
