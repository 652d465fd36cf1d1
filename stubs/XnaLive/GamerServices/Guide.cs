// Stand-in for the XNA Guide: no system overlay and an unpaid game that stays in trial.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        #region Fields

        private static bool isTrialMode = true;

        #endregion

        #region Properties

        /// <summary>Always true here; only a test's own call sets it.</summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        #endregion
    }
}
