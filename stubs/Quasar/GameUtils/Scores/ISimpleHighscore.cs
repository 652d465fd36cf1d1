// Stand-in for the framework's simple high score interface: a record with one numeric score.
namespace Quasar.GameUtils.Scores
{
    /// <summary>Higher is better.</summary>
    public interface ISimpleHighscore
    {
        long Score { get; }
    }
}
