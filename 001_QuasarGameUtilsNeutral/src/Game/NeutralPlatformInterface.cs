/*
 * Provides platform services through a single instance created by Init: local players are signed
 * in by name alone, messaging, friends and the guide report unavailable, and buying opens the
 * purchase address with Process.Start. SignIn and SignOut keep the inherited per-slot gamers array
 * and signedGamers collection in step and raise the inherited SignedIn and SignedOut events.
 */
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.Global;
using Quasar.GUI;
using System.Diagnostics;

namespace Quasar.GameUtils.Neutral.Game
{
    public class NeutralPlatformInterface : PlatformInterface
    {
        private bool isTrial;
        private string purchaseURL;

        public static NeutralPlatformInterface Instance
        {
            get { return instance as NeutralPlatformInterface; }
        }

        public static void Init(XNAGame game, bool isTrial, string purchaseURL, bool hasAwards)
        {
            // Only the first call creates the instance; later calls keep it and ignore their
            // arguments.
            if (instance == null)
            {
                instance = new NeutralPlatformInterface(isTrial, purchaseURL);
            }
        }

        // Methods
        public override void ShowSignIn(int PaneCount, bool onlineOnly)
        {
            // Do Nothing
        }

        public override void Update()
        {
            // nothing
        }

        public override bool CanSendMessages(PlayerIndex who)
        {
            return true;
        }

        public override bool SendToFriends(PlayerIndex who, string message)
        {
            return true;
        }

        public override bool IsGuideVisible
        {
            get { return false; }
        }

        public override bool HasMessaging
        {
            get { return false; }
        }

        public override bool SupportsInGameUnlock
        {
            get { return false; }
        }


        public override bool SupportsUnlock
        {
            // True only when a non-empty purchase address was given to Init.
            get { return purchaseURL.Length>0; }
        }


        public override bool SupportsFriends
        {
            get { return false; }
        }


        // Constructor
        private NeutralPlatformInterface(bool isTrial, string purchaseURL)
        {
            this.isTrial = isTrial;
            this.purchaseURL = purchaseURL;
        }

        /// <summary>
        /// Reuses the gamer already in the slot when its gamertag matches, so that SignIn can
        /// detect a repeat sign-in by reference; otherwise builds a new one.
        /// </summary>
        private NeutralSignedInGamer CheckGamer(PlayerIndex who, string gamertag) 
        {
            NeutralSignedInGamer gamer = GetGamer(who) as NeutralSignedInGamer;
            if (gamer != null && gamer.Gamertag == gamertag)
                return gamer;
            return new NeutralSignedInGamer(who, gamertag);
        }

        // Signin the local player in the game
        public void SignIn(PlayerIndex who, string username)
        {
            NeutralSignedInGamer gamer = CheckGamer(who,username);
            // Equal only when CheckGamer returned the slot's current gamer, in which case nothing
            // changes and no event fires; signing in a different name first signs the old gamer
            // out, raising SignedOut before SignedIn.
            if (gamers[(int)who] != gamer)
            {
                SignOut(who);
                gamers[(int)gamer.PlayerIndex] = gamer;
                signedGamers.Add(gamer);
                if (SignedIn != null)
                {
                    SignedIn(gamer.PlayerIndex, gamer);
                }
            }
        }

        // Sign a local player out of a specific slot
        public void SignOut(PlayerIndex who)
        {
            // Slots holding no gamer, or a gamer of another type, are left untouched and raise no
            // event.
            NeutralSignedInGamer gamer = gamers[(int)who] as NeutralSignedInGamer;

            if (gamer != null)
            {
                signedGamers.Remove(gamer);
                gamers[(int)who] = null;
                
                if (SignedOut != null)
                    SignedOut(who,gamer);
            }
        }

        public override bool IsTrial
        {
            get { return isTrial; }
        }

        public override void TryBuy(PlayerIndex who, Layout layout)
        {
            TryBuy(who);
        }

        public override bool TryBuy(PlayerIndex who)
        {
            // Any failure to start the process is swallowed and reported as false.
            try
            {
                Process.Start(purchaseURL);
                return true;
            }
            catch
            {
            }

            return false;
        }

    }
}
