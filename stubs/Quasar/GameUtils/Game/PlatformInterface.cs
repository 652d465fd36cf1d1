// Stand-in for the framework's platform layer: signed-in gamers, trial, purchase and messaging.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI;

namespace Quasar.GameUtils.Game
{
    public delegate void GamerSignHandler(PlayerIndex who, ISignedInGamer gamer);

    /// <summary>A platform layer sets <see cref="instance"/> once.</summary>
    public abstract class PlatformInterface
    {
        #region Fields

        protected static PlatformInterface instance;

        /// <summary>Indexed by controller slot; null where no one is signed in.</summary>
        protected ISignedInGamer[] gamers = new ISignedInGamer[4];

        /// <summary>In sign-in order.</summary>
        protected List<ISignedInGamer> signedGamers = new List<ISignedInGamer>();

        public GamerSignHandler SignedIn;

        public GamerSignHandler SignedOut;

        #endregion

        #region Properties

        /// <summary>Null before a platform is set up.</summary>
        public static PlatformInterface Instance
        {
            get { return instance; }
        }

        public IList<ISignedInGamer> SignedInGamers
        {
            get { return signedGamers; }
        }

        /// <summary>Whether a platform overlay is open.</summary>
        public abstract bool IsGuideVisible { get; }

        public abstract bool HasMessaging { get; }

        /// <summary>Whether the game can be bought without leaving it.</summary>
        public abstract bool SupportsInGameUnlock { get; }

        /// <summary>Whether the game can be bought at all.</summary>
        public abstract bool SupportsUnlock { get; }

        public abstract bool SupportsFriends { get; }

        public abstract bool IsTrial { get; }

        #endregion

        #region Methods

        /// <summary>Null when no one is signed in on the slot.</summary>
        public ISignedInGamer GetGamer(PlayerIndex who)
        {
            return gamers[(int)who];
        }

        public abstract void ShowSignIn(int PaneCount, bool onlineOnly);

        /// <summary>Called once per frame.</summary>
        public abstract void Update();

        public abstract bool CanSendMessages(PlayerIndex who);

        public abstract bool SendToFriends(PlayerIndex who, string message);

        /// <summary>Reports through the layout.</summary>
        public abstract void TryBuy(PlayerIndex who, Layout layout);

        /// <summary>True when the purchase could be started.</summary>
        public abstract bool TryBuy(PlayerIndex who);

        #endregion
    }
}
