// Stand-in for the XNA Guide: no system overlay and an unpaid game that stays in trial.
namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// System guide with no overlay and no marketplace: the game is never bought.
    /// </summary>
    public static class Guide
    {
        #region Fields

        private static bool isTrialMode = true;

        #endregion

        #region Properties

        /// <summary>
        /// True while the game is unpaid, which it always is here. Only a test's own call sets it.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }

        /// <summary>
        /// The guide overlay is never open.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens no store: the purchase never happens and the game stays in trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        #endregion
    }
}
