// Stand-in for the framework's platform layer: signed-in gamers, trial, purchase and messaging.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI;

namespace Quasar.GameUtils.Game
{
    /// <summary>
    /// Called when a gamer signs in or out of a controller slot.
    /// </summary>
    public delegate void GamerSignHandler(PlayerIndex who, ISignedInGamer gamer);

    /// <summary>
    /// The platform services the game uses. A platform layer sets <see cref="instance"/> once.
    /// </summary>
    public abstract class PlatformInterface
    {
        #region Fields

        /// <summary>
        /// The platform in use.
        /// </summary>
        protected static PlatformInterface instance;

        /// <summary>
        /// The gamer signed in on each controller slot, or null.
        /// </summary>
        protected ISignedInGamer[] gamers = new ISignedInGamer[4];

        /// <summary>
        /// Every signed-in gamer, in sign-in order.
        /// </summary>
        protected List<ISignedInGamer> signedGamers = new List<ISignedInGamer>();

        /// <summary>
        /// Raised by the platform after a gamer signs in.
        /// </summary>
        public GamerSignHandler SignedIn;

        /// <summary>
        /// Raised by the platform after a gamer signs out.
        /// </summary>
        public GamerSignHandler SignedOut;

        #endregion

        #region Properties

        /// <summary>
        /// The platform in use, or null before one is set up.
        /// </summary>
        public static PlatformInterface Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Every signed-in gamer.
        /// </summary>
        public IList<ISignedInGamer> SignedInGamers
        {
            get { return signedGamers; }
        }

        /// <summary>
        /// Whether a platform overlay is open.
        /// </summary>
        public abstract bool IsGuideVisible { get; }

        /// <summary>
        /// Whether messages can be sent to other gamers.
        /// </summary>
        public abstract bool HasMessaging { get; }

        /// <summary>
        /// Whether the game can be bought without leaving it.
        /// </summary>
        public abstract bool SupportsInGameUnlock { get; }

        /// <summary>
        /// Whether the game can be bought at all.
        /// </summary>
        public abstract bool SupportsUnlock { get; }

        /// <summary>
        /// Whether gamers have friends lists.
        /// </summary>
        public abstract bool SupportsFriends { get; }

        /// <summary>
        /// Whether the game runs as a trial.
        /// </summary>
        public abstract bool IsTrial { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The gamer signed in on the slot, or null.
        /// </summary>
        public ISignedInGamer GetGamer(PlayerIndex who)
        {
            return gamers[(int)who];
        }

        /// <summary>
        /// Opens the platform's sign-in screen.
        /// </summary>
        public abstract void ShowSignIn(int PaneCount, bool onlineOnly);

        /// <summary>
        /// Called once per frame.
        /// </summary>
        public abstract void Update();

        /// <summary>
        /// Whether the gamer on the slot may send messages.
        /// </summary>
        public abstract bool CanSendMessages(PlayerIndex who);

        /// <summary>
        /// Sends a message to the friends of the gamer on the slot.
        /// </summary>
        public abstract bool SendToFriends(PlayerIndex who, string message);

        /// <summary>
        /// Starts buying the game, reporting through the layout.
        /// </summary>
        public abstract void TryBuy(PlayerIndex who, Layout layout);

        /// <summary>
        /// Starts buying the game; true when the purchase could be started.
        /// </summary>
        public abstract bool TryBuy(PlayerIndex who);

        #endregion
    }
}
