// Stand-in for the engine's trigger id: names a pad's left or right analogue trigger.
namespace Quasar.Input
{
    /// <summary>
    /// One of a pad's two analogue triggers.
    /// </summary>
    public enum Trigger
    {
        /// <summary>
        /// Left trigger (keyboard: Q).
        /// </summary>
        Left,

        /// <summary>
        /// Right trigger (keyboard: E).
        /// </summary>
        Right
    }
}
