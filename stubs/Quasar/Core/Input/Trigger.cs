// Stand-in for the engine's trigger id: names a pad's left or right analogue trigger.
namespace Quasar.Input
{
    public enum Trigger
    {
        /// <summary>Keyboard: Q.</summary>
        Left,

        /// <summary>Keyboard: E.</summary>
        Right
    }
}
