/*
 * Builds a graphics options screen from four selectors (resolution, fullscreen, vsync, antialias),
 * each preset from GameConfig.Graphics. Every exit path (layout cancel, group cancel, any selector
 * interaction) runs through GoBack, which calls Apply. Apply compares each selector with the
 * stored setting, writes back any difference, saves the config and reports whether anything
 * changed. If something changed, a restart warning dialog is shown before moving to section 12;
 * otherwise the screen moves there at once.
 */
using Quasar.GameUtils.Game;
using Quasar.GUI;
using Quasar.GUI.Controls.GroupControls;
using Microsoft.Xna.Framework;
using Quasar.Language;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Meshes;
using Quasar.Elements.Cameras;
using Quasar.GameUtils.Sections;
using Quasar.Input;
using InfinityDanger.Config;
using InfinityDanger.Items.Game.HUD;

namespace InfinityDanger.Sections
{
	internal class GraphicsSettingsSection : GUISection
	{
		const string MainGroup = "MainMenuGroup";
		const string ResolutionSelector = "MainMenuGroup/ScreenSize";
		const string VSyncSelector = "MainMenuGroup/VSync";
		const string AntialiasSelector = "MainMenuGroup/Antialias";
		const string FullscreenSelector = "MainMenuGroup/Fullscreen";

		public GraphicsSettingsSection() : base(15, "Graphics")
		{
			FillResolutions();
			FillFullscreen();
			FillVSync();
			FillAntialias();

			// Layout-level and group-level cancels both end in GoBack, so settings are applied
			// however the player backs out.
			Layout.OnCancel += OnCancel;

			RegisterGroupCancelEvent(MainGroup, OnCancel);
		}

		/// <summary>
		/// Fills vsynch selector
		/// </summary>
		private void FillVSync()
		{
			Selector selector = Layout.GetControl(VSyncSelector) as Selector;
			// Any interaction on this selector also calls GoBack, which applies the settings and
			// leaves the screen.
			selector.OnInteraction += OnCancel;
			selector.addOption(0, LanguageManager.Texts["OFF"]);
			selector.addOption(1, LanguageManager.Texts["ON"]);
			// Option 1 means on and option 0 means off; Apply reads the selector back using the
			// same mapping.
			selector.CurrentOption = GameConfig.Graphics.VSync ? 1 : 0;
		}

		/// <summary>
		/// Fills antialias selector
		/// </summary>
		private void FillAntialias()
		{
			Selector selector = Layout.GetControl(AntialiasSelector) as Selector;
			selector.OnInteraction += OnCancel;
			selector.addOption(0, LanguageManager.Texts["OFF"]);
			selector.addOption(1, LanguageManager.Texts["ON"]);
			selector.CurrentOption = GameConfig.Graphics.Antialiasing ? 1 : 0;
		}

		/// <summary>
		/// Fills fullscreen selector
		/// </summary>
		private void FillFullscreen()
		{
			Selector selector = Layout.GetControl(FullscreenSelector) as Selector;
			selector.OnInteraction += OnCancel;
			selector.addOption(0, LanguageManager.Texts["OFF"]);
			selector.addOption(1, LanguageManager.Texts["ON"]);
			selector.CurrentOption = GameConfig.Graphics.Fullscreen ? 1 : 0;
		}

		/// <summary>
		/// Fills resolutions with supported resolutions
		/// </summary>
		private void FillResolutions()
		{
			Selector selector = Layout.GetControl(ResolutionSelector) as Selector;
			selector.OnInteraction += OnCancel;
			// Option ids are given in the order the adapter lists its modes, so an id is a
			// position in that list.
			int count = 0;


			int confWidth = GameConfig.Graphics.ScreenWidth;
			int confHeight = GameConfig.Graphics.ScreenHeight;
			// Only modes for SurfaceFormat.Color are listed; Apply walks the same list to turn the
			// chosen id back into a width and height.
			foreach (Microsoft.Xna.Framework.Graphics.DisplayMode mode in Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.SupportedDisplayModes[Microsoft.Xna.Framework.Graphics.SurfaceFormat.Color])
			{
				selector.addOption(count++, string.Format("{0}x{1}", mode.Width, mode.Height));
				if (mode.Width == confWidth && mode.Height == confHeight)
				{
					// count was already incremented when the option was added, so the matching
					// mode sits at count - 1. For example, the third mode is added as option 2,
					// count becomes 3, and 3 - 1 = 2. If no mode matches the stored size,
					// CurrentOption keeps the selector's default.
					selector.CurrentOption = count - 1;
				}
			}
		}

		private void OnCancel(Quasar.GUI.Controls.GroupControls.Button buttonPressed, PlayerIndex whoPressed)
		{
			GoBack();
		}

		private bool OnCancel(Quasar.GUI.Controls.Group g, PlayerIndex whoPressed)
		{
			GoBack();
			return true;
		}

		private bool OnCancel(Quasar.GUI.Layout layout, PlayerIndex whoPressed)
		{
			GoBack();
			return true;
		}

		/// <summary>
		/// Applies graphics to the engine
		/// </summary>
		private bool Apply()
		{
			// Set when any setting differs from the stored value; it controls whether the restart
			// warning is shown.
			bool messageNecessary = false;
			//Resolutions
			Selector selector = Layout.GetControl(ResolutionSelector) as Selector;
			int option = selector.CurrentOption;

			int count = 0;
			// Walks the mode list in the same order as FillResolutions until the position equals
			// the selected option id. If the option is past the end of the list, the resolution is
			// left unchanged.
			foreach (Microsoft.Xna.Framework.Graphics.DisplayMode mode in Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.SupportedDisplayModes[Microsoft.Xna.Framework.Graphics.SurfaceFormat.Color])
			{
				if (count == option)
				{
					if (GameConfig.Graphics.ScreenWidth != mode.Width ||
						GameConfig.Graphics.ScreenHeight != mode.Height)
					{
						messageNecessary = true;
						GameConfig.Graphics.ScreenWidth = mode.Width;
						GameConfig.Graphics.ScreenHeight = mode.Height;
					}
					break;
				}
				count++;
			}

			selector = Layout.GetControl(FullscreenSelector) as Selector;
			bool fullscreen = selector.CurrentOption == 1;
			if (GameConfig.Graphics.Fullscreen != fullscreen)
			{
				messageNecessary = true;
				GameConfig.Graphics.Fullscreen = fullscreen;
			}
			selector = Layout.GetControl(VSyncSelector) as Selector;
			bool vsync = selector.CurrentOption == 1;
			if (GameConfig.Graphics.VSync != vsync)
			{
				messageNecessary = true;
				GameConfig.Graphics.VSync = vsync;
			}
			selector = Layout.GetControl(AntialiasSelector) as Selector;
			bool aa = selector.CurrentOption == 1;
			if (GameConfig.Graphics.Antialiasing != aa)
			{
				messageNecessary = true;
				GameConfig.Graphics.Antialiasing = aa;
			}
			// The config is saved even when nothing changed.
			GameConfig.SaveConfig();
			return messageNecessary;
		}

		private void GoBack()
		{
			// Apply runs first, so the config is already saved before the dialog or the section
			// change.
			if (Apply())
			{
				Layout.ShowDialog(LanguageExtender.Translate("WARNING"),
				LanguageExtender.Translate("GRAPHICS_RESTART_MESSAGE"), DialogOptions.OK, OnGraphicsMessage);
			}
			else
			{
				BaseGame.Instance.NextGameSectionId = 12;
			}
		}

		private void OnGraphicsMessage(DialogResult result, PlayerIndex whoPressed)
		{
			// The section change waits until the dialog is dismissed.
			BaseGame.Instance.NextGameSectionId = 12;
		}

		public override void MainLoop()
		{
			// Presence is set on every loop, before the base loop runs.
			Player.SetPresence(GamerPresenceMode.Sumarizing);
			base.MainLoop();
		}
	}
}
