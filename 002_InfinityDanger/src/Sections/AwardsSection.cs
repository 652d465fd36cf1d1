/*
 * Awards screen: the constructor builds a layout with an Awards list and Back and next-page button
 * hints, and adds the shared background section, which Dispose removes again. Cancelling from
 * either the layout or the list sends the game to the main menu. MainLoop marks every signed-in
 * gamer as at the menu on each pass before the base loop runs.
 */
using System.Collections.Generic;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using Quasar.Global;
using Quasar.GUI;
using Microsoft.Xna.Framework;
using Quasar.GUI.Controls;
using Quasar.Language;
using Quasar.Render;
using Quasar.Scenes;
using Microsoft.Xna.Framework.Graphics;
using InfinityDanger.Logic.Mode.Arcade;
using Microsoft.Xna.Framework.GamerServices;
using InfinityDanger.Template;

namespace InfinityDanger.Sections
{
    class AwardsSection : GUISection
    {
        private const string MainGroup = "MainGroup";

        public AwardsSection(PlayerIndex playerIndex)
            : base(ExtendedGameState.HighScores, new Layout(LanguageManager.Texts["AWARDS_TITLE"], ExtendedGameTemplate.Template))
        {
            // Removed again in Dispose, so the background is present only while this section
            // lives.
            Engine.Game.AddExtraSection(BGSection.Instance);

            // GUI
            // Eventos por defecto de cancelar

            Layout.OnCancel += LayoutCancel;

            // Logros
            Awards awards = new Awards(3, Layout, playerIndex);
            awards.OnCancel += AwardsCancel;
            Layout.AddControl(awards);

            // Botonera
            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.Instructions.Add(new KeyValuePair<ButtonInstructions.InstructionsButtons, string>(ButtonInstructions.InstructionsButtons.Back, LanguageExtender.Translate("BACK")));
            instructions.Instructions.Add(new KeyValuePair<ButtonInstructions.InstructionsButtons, string>(ButtonInstructions.InstructionsButtons.Accept, LanguageExtender.Translate("NEXT_PAGE")));
            Layout.AddControl(instructions);
        }

        /// <summary>
        /// Returns true after requesting the main menu, as LayoutCancel does.
        /// </summary>
        private bool AwardsCancel()
        {
            Back();
            return true;
        }

        public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            return true;
        }

        private void Back()
        {
            // Only sets the next section id; the section change itself is not performed in this
            // method.
            Engine.Game.NextGameSectionId = BaseGame.MAIN_MENU;
        }

        public override void MainLoop()
        {
            // Set on every pass, not just once, for all gamers currently signed in.
            foreach (SignedInGamer signedIn in SignedInGamer.SignedInGamers)
                signedIn.Presence.PresenceMode = GamerPresenceMode.AtMenu;

            base.MainLoop();
        }

        public override void Dispose()
        {
            Engine.Game.RemoveExtraSection(BGSection.Instance);
            base.Dispose();
        }
    }
}
