using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

using Quasar;
using Quasar.GameUtils.Sections;
using Quasar.Global;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Input;
using Quasar.Language;
using Quasar.GameUtils.Game;

using InfinityDanger.Config;


namespace InfinityDanger.Sections
{
	/// <summary>
	/// Class for the settings menu section
	/// </summary>
	class SettingsSection : GUISection
	{
		#region Settings layout controls constants

		/// <summary>
		/// Identifiers of the settings layout controls
		/// </summary>
		private const string MainGroup = "MainMenuGroup";
		/// <summary>
		/// Control paths inside the main group of the layout.
		/// </summary>
		private const string AudioVolumeSelector = MainGroup + "/Audio";
		private const string MusicVolumeSelector = MainGroup + "/Music";
		private const string VibrationSelector = MainGroup + "/Vibration";	

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public SettingsSection()
			: base(ExtendedGameState.Settings, "Settings")
		{
			// Add the background
			Engine.Game.AddExtraSection(BGSection.Instance);

			// Fill the volumes selectors
			FillVolumes();

			// Fill the vibration selector
			FillVibration();

			// Register for the OnCancel event
			Layout.OnCancel += OnCancel;

			// Register the OnCancel event from the Group
			RegisterGroupCancelEvent(MainGroup, OnCancel);
		}

		private void FillVibration()
		{
			var selector = Layout.GetControl(VibrationSelector) as Selector;
			// Pressing A on a selector leaves the menu, the same as cancelling.
			selector.OnInteraction += OnCancel;

			selector.OnChange += OnVibrationChange;

			selector.addOption(0, LanguageManager.Texts["OFF"]);
			selector.addOption(1, LanguageManager.Texts["ON"]);

			// Option 1 means vibration on. The value is applied to the gamepad only in GoBack.
			selector.CurrentOption = (GameConfig.VibrationEnabled) ? 1 : 0;
		}

		private void OnVibrationChange(Selector selectorChanged, int selection, string value)
		{
			// A test pulse on switching to ON, only when exactly one player index is registered.
			if(selection == 1 && Quasar.Input.Controls.PlayerIndices.Count == 1)
				Gamepad.Instance(Quasar.Input.Controls.PlayerIndices[0]).vibrateFor(0.4f, 0.4f, 333);
		}

		/// <summary>
		/// Fill the volumne selectors
		/// </summary>
		private void FillVolumes()
		{
			var volumeAudio = Layout.GetControl(AudioVolumeSelector) as Selector;
			volumeAudio.OnInteraction += OnCancel;

			if(volumeAudio == null)
				return;

			var volumeMusic = Layout.GetControl(MusicVolumeSelector) as Selector;
			volumeMusic.OnInteraction += OnCancel;

			if(volumeMusic == null)
				return;

			// Add eleven options (0 to 10) for each
			for (int i = 0; i <= 10; i++)
			{
				// Eleven options from 0 to 10, shown as 0% to 100%.
				volumeAudio.addOption(i, (i * 10).ToString() + "%");
				volumeMusic.addOption(i, (i * 10).ToString() + "%");
			}

			// Set the current one
			volumeAudio.CurrentOption = (int)(Audio.SoundVolume * 10);
			// Both volumes truncate to a tenth: a volume of 0.75 selects option 7 (70%).
			volumeMusic.CurrentOption = (int)(Audio.MusicVolume * 10);

			// Register for the OnChang eevent
			volumeAudio.OnChange += SetAudioVolume;
			// Registered after the initial options are set, so setting them does not call the
			// volume setters through these handlers.
			volumeMusic.OnChange += SetMusicVolume;
		}

		private void OnCancel(Button buttonPressed, PlayerIndex whoPressed)
		{
			GoBack();
		}

		/// <summary>
		/// Set the audio volume
		/// </summary>
		/// <param name="selectorChanged">Selector</param>
		/// <param name="selection">Selected option</param>
		/// <param name="value">Value of the option</param>
		private void SetAudioVolume(Selector selectorChanged, int selection, string value)
		{
			// Option i maps to volume i × 0.1, e.g. option 7 gives 0.7.
			Audio.SoundVolume = selection * 0.1f;
		}

		/// <summary>
		/// Set the music volume
		/// </summary>
		/// <param name="selectorChanged">Selector</param>
		/// <param name="selection">Selected option</param>
		/// <param name="value">Value of the option</param>
		private void SetMusicVolume(Selector selectorChanged, int selection, string value)
		{
			Audio.MusicVolume = selection * 0.1f;

			// Set the media player's volume, if we have control
			if(MediaPlayer.GameHasControl)
				MediaPlayer.Volume = Audio.MusicVolume;
		}

		#region Events from the controls

		/// <summary>
		/// Called when the group is cancelled
		/// </summary>
		private bool OnCancel(Quasar.GUI.Controls.Group g, PlayerIndex whoPressed)
		{
			GoBack();

			return true;
		}

		/// <summary>
		/// Called when the layout is pressed at the B button
		/// </summary>
		private bool OnCancel(Layout layout, PlayerIndex whoPressed)
		{
			GoBack();

			return true;
		}
		#endregion

		/// <summary>
		/// Go back to the extras menu
		/// </summary>
		private void GoBack()
		{
			var selector = Layout.GetControl(VibrationSelector) as Selector;
			// The vibration setting takes effect only when leaving, and is then saved together
			// with the volumes.
			Gamepad.VibrationEnabled = (selector.CurrentOption == 1);
			GameConfig.SaveConfig();

			Engine.Game.NextGameSectionId = ExtendedGameState.Extras;
		}

		/// <summary>
		/// Main loop
		/// </summary>
		public override void MainLoop()
		{
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				// Presence is reset every frame for every signed-in gamer.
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

			base.Dispose();
		}
	}
}
