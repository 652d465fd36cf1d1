/*
 * Runs the Extras menu section. The constructor adds the shared background section and wires each
 * MainMenuGroup button path to a handler, and Dispose removes that background again. Settings,
 * other games and credits are reached by section id, while the awards and stats sections are built
 * on the spot for the controller that pressed the button. Cancelling on the group or on the whole
 * layout returns to the main menu. Each main loop pass marks every signed-in gamer as browsing the
 * main menu.
 */
using Quasar.GUI;
using Microsoft.Xna.Framework;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Global;
using Quasar.GUI.Controls;
using Button = Quasar.GUI.Controls.GroupControls.Button;
using Quasar.GameUtils;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Game;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Drawing.PostProcessingTypes;
using Microsoft.Xna.Framework.Graphics;

namespace InfinityDanger.Sections
{
    class ExtrasSection : GUISection
    {
        #region Fields

        /// <summary>
        /// Each path names a button inside MainMenuGroup; RegisterButtonEvent binds it to its click
        /// handler below.
        /// </summary>
        public const string AwardsButton = "MainMenuGroup/Awards";
        public const string StatsButton = "MainMenuGroup/Stats";
        public const string CreditsButton = "MainMenuGroup/Credits";
        public const string OtherGamesButton = "MainMenuGroup/OtherGames";
        const string SettingsButton = "MainMenuGroup/Settings";

        #endregion Fields

        #region Constructors

        public ExtrasSection()
            : base(ExtendedGameState.Extras, "Extras")
        {
            // Paired with RemoveExtraSection in Dispose, so the background section is attached
            // only while this section exists.
            Engine.Game.AddExtraSection(BGSection.Instance);

            RegisterButtonEvent(SettingsButton, new ButtonHandler(SettingsButtonClick));
            RegisterButtonEvent(AwardsButton, new ButtonHandler(AwardsButtonClick));
            RegisterButtonEvent(StatsButton, new ButtonHandler(StatsButtonClick));
            RegisterButtonEvent(CreditsButton, new ButtonHandler(CreditsButtonClick));
            RegisterButtonEvent(OtherGamesButton, new ButtonHandler(OtherGamesButtonClick));

            // Both cancel routes end in Back, so the main menu is reached the same way from the
            // group or the layout.
            RegisterGroupCancelEvent("MainMenuGroup", GroupCancel);

            Layout.OnCancel += LayoutCancel;
        }

        #endregion Constructors

        #region Methods

        public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            return true;
        }

        public bool GroupCancel(Group group, PlayerIndex whoPressed)
        {
            Back();
            return true;
        }

        public void BackButtonClick(Button button, PlayerIndex whoPressed)
        {
            Back();
        }

        private void Back()
        {
            Engine.Game.GoToMainMenu();
        }

        private void SettingsButtonClick(Button button, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = ExtendedGameState.Settings;
        }

        public void AwardsButtonClick(Button button, PlayerIndex whoPressed)
        {
            // Unlike the id-based handlers, these build the section directly and pass whoPressed,
            // tying it to the controller that pressed the button.
            Engine.Game.NextGameSection = new AwardsSection(whoPressed);
        }

        public void StatsButtonClick(Button button, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSection = new StatsSection(whoPressed);
        }

        public void OtherGamesButtonClick(Button button, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = ExtendedGameState.OtherGames;
        }

        public void CreditsButtonClick(Button button, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = ExtendedGameState.Credits;
        }

        public override void MainLoop()
        {
            // Runs on every pass, so the presence stays set for each gamer signed in at that
            // moment, including anyone who signs in while the menu is open.
            foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers)
            {
                signedInGamer.Presence.PresenceMode = GamerPresenceMode.BrowsingMainMenu;
            }
            base.MainLoop();
        }

        public override void Dispose()
        {
            Engine.Game.RemoveExtraSection(BGSection.Instance);
            base.Dispose();
        }

        #endregion Methods
    }
}
