using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

using Quasar;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.Global;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Language;

using Quasar.GameUtils.Template.Controls;
using InfinityDanger.Template;
using Quasar.Textures;


namespace InfinityDanger.Sections
{
	/// <summary>
	/// User interface section for the other games menu
	/// </summary>
	class OtherGamesSection : GUISection
	{
		// Other games
		OtherGames og;

		// Instructions
		ButtonInstructions instructions;

		/// <summary>
		/// Constructor
		/// </summary>
		public OtherGamesSection()
			: base(ExtendedGameState.OtherGames, new Layout(LanguageManager.Texts["OTHER_GAMES_TITLE"], ExtendedGameTemplate.Template))
		{
			// Add the background
			Engine.Game.AddExtraSection(BGSection.Instance);
			
			// Cancelling either the layout or the games control leads to the same Back().
			Layout.OnCancel += LayoutCancel;

			// Add the other games control
			og = new OtherGames(Layout);
			// Cancelling this control also calls Back(), the same as cancelling the layout.
			og.OnCancel += OtherGamesCancel;

			// Register for the OnChange event
			og.OnChange += OnChange;

			// Add the items
			og.AddItem("Zombie Football Carnage", LanguageExtender.Translate("ZOMBIEFOOTBALL_DESCRIPTION"), TextureManager.Textures["OtherGames/ZFCBoxArt"], TextureManager.Textures["OtherGames/ZFCScreenshot"]);
			// The order of AddItem calls is the browsing order. OnChange treats the last one added
			// as the end.
			og.AddItem("Avatar Bump!", LanguageExtender.Translate("AVATARBUMP_DESCRIPTION"), TextureManager.Textures["OtherGames/ABBoxArt"], TextureManager.Textures["OtherGames/ABScreenshot"]);
			og.AddItem("Avatar Ninja!", LanguageExtender.Translate("AVATARNINJA_DESCRIPTION"), TextureManager.Textures["OtherGames/ANBoxArt"], TextureManager.Textures["OtherGames/ANScreenshot"]);

			og.AddItem("Little Racers", LanguageExtender.Translate("LITTLE_RACERS_DESCRIPTION"), TextureManager.Textures["OtherGames/LRBoxArt"], TextureManager.Textures["OtherGames/LRScreenshot"]);

			og.AddItem("MotorHEAT", LanguageExtender.Translate("MOTORHEAT_DESCRIPTION"), TextureManager.Textures["OtherGames/MHBoxArt"], TextureManager.Textures["OtherGames/MHScreenshot"]);
			og.AddItem("Wool", LanguageExtender.Translate("WOOL_DESCRIPTION"), TextureManager.Textures["OtherGames/WoolBoxArt"], TextureManager.Textures["OtherGames/WoolScreenshot"]);
			
			
			
			Layout.AddControl(og);

			// Instructions control
			instructions = new ButtonInstructions(Layout);
			// Runs once by hand so the first item already shows its instructions. It needs
			// instructions to be constructed first, because OnChange uses it.
			OnChange();

			Layout.AddControl(instructions);
		}

		/// <summary>
		/// Update the instructions depending on the current game
		/// </summary>
		private void OnChange()
		{
			instructions.ClearInstructions();
			instructions.AddInstructions(ButtonInstructions.InstructionsButtons.B, LanguageExtender.Translate("BACK"));

			// "Next game" is offered on every item except the last. With a single item only Back
			// is shown.
			if (og.CurrentItemIndex < og.NumItems - 1)
				instructions.AddInstructions(ButtonInstructions.InstructionsButtons.A, LanguageExtender.Translate("NEXT_GAME"));
		}
		
		/// <summary>
		/// Event handler for the OtherGames control being cancelled
		/// </summary>
		/// <returns>Indicate if the event was handled properly</returns>
		private bool OtherGamesCancel()
		{
			Back();
			return true;
		}

		#region Events

		public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
		{
			Back();
			return true;
		}

		#endregion

		/// <summary>
		/// Jump to the back section
		/// </summary>
		private void Back()
		{
			Engine.Game.NextGameSectionId = ExtendedGameState.Extras;
		}

		/// <summary>
		/// Main loop
		/// </summary>
		public override void MainLoop()
		{
			// Presence is reset every frame for every signed-in gamer.
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
			}

			base.MainLoop();
		}


		/// <summary>
		/// Disposing
		/// </summary>
		public override void Dispose()
		{
			// Remove the background
			Engine.Game.RemoveExtraSection(BGSection.Instance);

			// The shared background is removed before the base dispose.
			base.Dispose();
		}
	}
}
