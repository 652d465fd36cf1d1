/*
 * Ties the score manager base to score types built on NeutralHighscore, adding no behavior of its
 * own.
 */
using System;
using Quasar.GameUtils.Scores;

namespace Quasar.GameUtils.Neutral.Scores
{
    public abstract class NeutralScoreManager<T> : ScoreManager<T> where T : NeutralHighscore, IEquatable<T>, IComparable<T>,new()
    {
        protected NeutralScoreManager(ScoreOrganizer<T> scoreOrganizer )
            : base(scoreOrganizer)
        {
        }
    }
}
