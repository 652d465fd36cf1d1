// Stand-in for the framework's simple high score interface: a record with one numeric score.
namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// A high score with a single number; higher is better.
    /// </summary>
    public interface ISimpleHighscore
    {
        /// <summary>
        /// The score.
        /// </summary>
        long Score { get; }
    }
}
