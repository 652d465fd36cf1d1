/*
 * Stats screen built like the awards screen: a layout holds a Stats list and Back and next-page
 * hints, and the shared background section is added in the constructor and removed in Dispose.
 * Both cancel paths lead to the main menu. MainLoop keeps every signed-in gamer's presence at the
 * menu on each pass.
 */
using System.Collections.Generic;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using InfinityDanger.Template;
using Quasar.Global;
using Quasar.GUI;
using Microsoft.Xna.Framework;
using Quasar.GUI.Controls;
using Quasar.Language;
using Quasar.Render;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace InfinityDanger.Sections
{
    class StatsSection : GUISection
    {
        private const string MainGroup = "MainGroup";

        public StatsSection(PlayerIndex playerIndex)
            : base(ExtendedGameState.Stats, new Layout(LanguageManager.Texts["STATS_TITLE"], ExtendedGameTemplate.Template))
        {
            // Removed again in Dispose, so the background lives only as long as this screen.
            Engine.Game.AddExtraSection(BGSection.Instance);

            Layout.OnCancel += LayoutCancel;

            Stats stats = new Stats(10, Layout, playerIndex);
            stats.OnCancel += StatsCancel;
            Layout.AddControl(stats);

            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.Instructions.Add(new KeyValuePair<ButtonInstructions.InstructionsButtons, string>(ButtonInstructions.InstructionsButtons.Back, LanguageExtender.Translate("BACK")));
            instructions.Instructions.Add(new KeyValuePair<ButtonInstructions.InstructionsButtons, string>(ButtonInstructions.InstructionsButtons.Accept, LanguageExtender.Translate("NEXT_PAGE")));
            Layout.AddControl(instructions);
        }

        /// <summary>
        /// Returns true after requesting the main menu, as LayoutCancel does.
        /// </summary>
        private bool StatsCancel()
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
            // Only records the next section id; the change to the main menu is not done here.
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
