// Stand-in for FarseerPhysics.Settings: global physics switches, kept as set.
namespace FarseerPhysics
{
    /// <summary>
    /// The stand-in only keeps the values: its step has no sleeping, solver iterations, continuous
    /// collision or broad-phase margins for them to change.
    /// </summary>
    public static class Settings
    {
        #region Properties

        public static bool AllowSleep { get; set; }

        public static int PositionIterations { get; set; }

        public static int VelocityIterations { get; set; }

        public static bool ContinuousPhysics { get; set; }

        public static float AABBExtension { get; set; }

        #endregion
    }
}
