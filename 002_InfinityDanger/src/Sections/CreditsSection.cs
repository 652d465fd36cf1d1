/*
 * Credits screen section. It adds the shared background section when constructed and removes it in
 * Dispose. It builds a Credits control with its entries and a ButtonInstructions strip. The strip
 * is rebuilt whenever the credits page changes, so a next-page prompt shows only before the last
 * page. Cancel from either the layout or the credits control goes to the extras section. Every
 * MainLoop sets each signed-in gamer's presence to watching credits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Quasar;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Meshes;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Global;
using Quasar.Input;
using Quasar.Language;
using Quasar.Meshes.Text;
using Quasar.Textures;
using GameManager = Quasar.GameUtils.Logic.Mode.GameManager;

namespace InfinityDanger.Sections
{
  internal class CreditsSection : GUISection
  {
    private const string MainGroup = "MainGroup";

    public CreditsSection () : base(ExtendedGameState.Credits, new Layout(LanguageManager.Texts["CREDITS_TITLE"], InfinityDanger.Template.ExtendedGameTemplate.Template))
    {
      // This background section is removed again in Dispose, so the two calls must stay paired.
      Engine.Game.AddExtraSection(BGSection.Instance);
      Layout.OnCancel += LayoutCancel;

      credits = new Credits(3, Layout);

      credits.OnCancel += CreditsCancel;
      credits.OnChange += OnChange;

      credits.AddItem("Lorrevia Studios", TextureManager.Textures["Credits/lorrevia"], "Web: http://www.lorreviastudios.example \nTwitter: @lorrevia");
      credits.AddItem("Pat Doe", "PatDev", TextureManager.Textures["Credits/patdev"],
        (CreditsFunctions)39);
      credits.AddItem("Sam Roe", "SamDev", TextureManager.Textures["Credits/samdev"],
        (CreditsFunctions)95);

      Layout.AddControl(credits);

      // The instructions object is created before OnChange is called, because OnChange writes into
      // it. OnChange runs before AddControl so the first page already shows its prompts.
      instructions = new ButtonInstructions(Layout);
      OnChange();
      Layout.AddControl(instructions);
    }

    private void OnChange ()
    {
      instructions.ClearInstructions();

      instructions.AddInstructions(ButtonInstructions.InstructionsButtons.Cancel, "BACK".Translate());

      // With NumPages 2, page 0 adds the next-page prompt and page 1, the last, shows only the
      // back prompt.
      if (credits.CurrentPage < credits.NumPages - 1)
        instructions.AddInstructions(ButtonInstructions.InstructionsButtons.Accept, "NEXT_PAGE".Translate());
    }

    private bool CreditsCancel ()
    {
      Back();

      return true;
    }

    /// <summary>
    /// Leaving always goes to the extras section, whether back comes from the layout or the credits control.
    /// </summary>
    private void Back ()
    {
      Engine.Game.NextGameSectionId = ExtendedGameState.Extras;
    }

    public override void MainLoop ()
    {
      // Presence is set again on every loop, so gamers who sign in while the credits are showing
      // get it too.
      foreach (var p in SignedInGamer.SignedInGamers)
        p.Presence.PresenceMode = GamerPresenceMode.WatchingCredits;

      base.MainLoop();
    }

    public override void Dispose ()
    {
      Engine.Game.RemoveExtraSection(BGSection.Instance);

      base.Dispose();
    }

    public bool LayoutCancel (Layout layout, PlayerIndex whoPressed)
    {
      Back();

      return true;
    }

    private ButtonInstructions instructions;
    private Credits credits;
  }
}
