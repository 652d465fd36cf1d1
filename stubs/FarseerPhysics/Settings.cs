// Stand-in for FarseerPhysics.Settings: global physics switches, kept as set.
namespace FarseerPhysics
{
    /// <summary>
    /// Process-wide physics settings. The stand-in keeps the values; its step has no sleeping,
    /// solver iterations, continuous collision or broad-phase margins for them to change.
    /// </summary>
    public static class Settings
    {
        #region Properties

        /// <summary>Whether resting bodies may sleep.</summary>
        public static bool AllowSleep { get; set; }

        /// <summary>Position solver iterations per step.</summary>
        public static int PositionIterations { get; set; }

        /// <summary>Velocity solver iterations per step.</summary>
        public static int VelocityIterations { get; set; }

        /// <summary>Whether fast bodies are swept between steps.</summary>
        public static bool ContinuousPhysics { get; set; }

        /// <summary>Margin added around fixture bounds in the broad phase.</summary>
        public static float AABBExtension { get; set; }

        #endregion
    }
}
