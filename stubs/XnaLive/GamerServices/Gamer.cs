// Stand-in for the XNA Gamer: the list of profiles signed in to the platform service, always empty.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        #region Fields

        private static readonly ReadOnlyCollection<SignedInGamer> signedInGamers =
            new ReadOnlyCollection<SignedInGamer>(new List<SignedInGamer>());

        #endregion

        #region Properties

        /// <summary>Always empty: no platform service exists.</summary>
        public static ReadOnlyCollection<SignedInGamer> SignedInGamers
        {
            get { return signedInGamers; }
        }

        #endregion
    }
}
