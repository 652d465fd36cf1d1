// Stand-in for the XNA SignedInGamer: a platform profile holding its rich presence values.
namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A gamer signed in to the platform service, with the presence shown to friends.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        #region Fields

        private readonly GamerPresence presence = new GamerPresence();

        #endregion

        #region Properties

        /// <summary>
        /// The presence this gamer shows to friends.
        /// </summary>
        public GamerPresence Presence
        {
            get { return presence; }
        }

        #endregion
    }
}
