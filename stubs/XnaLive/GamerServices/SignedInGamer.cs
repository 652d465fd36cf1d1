// Stand-in for the XNA SignedInGamer: a platform profile holding its rich presence values.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamer : Gamer
    {
        #region Fields

        private readonly GamerPresence presence = new GamerPresence();

        #endregion

        #region Properties

        public GamerPresence Presence
        {
            get { return presence; }
        }

        #endregion
    }
}
