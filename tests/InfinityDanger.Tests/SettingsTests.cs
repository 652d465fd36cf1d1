/*
 * Changes the sound, music and vibration selectors and checks the values applied to the Audio and
 * Gamepad statics, the values written to config.xml and the values read back after a restart. Each
 * volume selector runs from option 0 to 10 in tenths, so option 3 is 0.3. Volumes apply as soon as
 * the selector moves, but vibration changes only when the screen is left with Back or with Enter
 * on a selector.
 */
using System.IO;
using System.Xml.Linq;
using InfinityDanger.Sections;
using Microsoft.Xna.Framework.Input;
using Quasar.Global;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Input;
using Xunit;

namespace InfinityDanger.Tests
{
    /// <summary>
    /// The settings screen: sound, music and vibration selectors, saved to config.xml on leaving and
    /// read back at the next start.
    /// </summary>
    public class SettingsTests
    {
        readonly GameDriver driver = GameDriver.Instance;

        Selector Selector(string id)
        {
            // Selectors sit under MainMenuGroup; the sound selector's id is "Audio", although the
            // focus name used for music is "Music".
            return (Selector)driver.Layout.GetControl("MainMenuGroup/" + id);
        }

        void PressTimes(Keys key, int times)
        {
            for (int i = 0; i < times; i++)
            {
                driver.Press(key);
            }
        }

        [Fact]
        public void SettingsAreSavedOnBackAndReadBackAtTheNextStart()
        {
            MenuTests.OpenFromExtras(driver, "Settings");
            // Ten Left presses reach option 0 from any start, and three Right presses then give
            // 0.3.
            PressTimes(Keys.Left, 10);
            PressTimes(Keys.Right, 3);
            Assert.Equal(0.3f, Audio.SoundVolume, 3);
            driver.FocusOn("Music");
            PressTimes(Keys.Right, 10);
            // Ten Right presses reach 1.0, and one Left press brings it to 0.9.
            PressTimes(Keys.Left, 1);
            Assert.Equal(0.9f, Audio.MusicVolume, 3);
            driver.FocusOn("Vibration");
            driver.Press(Keys.Left);
            Assert.Equal(0, Selector("Vibration").CurrentOption);

            driver.Press(Keys.Escape);
            driver.StepUntil(() => driver.Section is ExtrasSection, 10);
            Assert.False(Gamepad.VibrationEnabled);
            // The saved values are under the root's General element.
            XElement general = XDocument.Load(Path.Combine(driver.SaveFolder, "config.xml")).Root.Element("General");
            Assert.Equal(0.3f, (float)general.Element("Sound"), 3);
            Assert.Equal(0.9f, (float)general.Element("Music"), 3);
            Assert.False((bool)general.Element("Vibration"));

            // The statics are set back to defaults before Restart, so the asserts that follow can
            // only pass if the values are read back from config.xml.
            Audio.SoundVolume = 1f;
            Audio.MusicVolume = 1f;
            Gamepad.VibrationEnabled = true;
            driver.Restart();
            Assert.Equal(0.3f, Audio.SoundVolume, 3);
            Assert.Equal(0.9f, Audio.MusicVolume, 3);
            Assert.False(Gamepad.VibrationEnabled);

            MenuTests.OpenFromExtras(driver, "Settings");
            Assert.Equal(3, Selector("Audio").CurrentOption);
            Assert.Equal(9, Selector("Music").CurrentOption);
            Assert.Equal(0, Selector("Vibration").CurrentOption);
        }

        [Fact]
        public void VolumeSelectorsStopAtSilentAndFull()
        {
            MenuTests.OpenFromExtras(driver, "Settings");
            // Twelve presses are more than the range, so the selector stops at option 0 and, after
            // twelve more, at option 10.
            PressTimes(Keys.Left, 12);
            Assert.Equal(0, Selector("Audio").CurrentOption);
            Assert.Equal(0f, Audio.SoundVolume);
            PressTimes(Keys.Right, 12);
            Assert.Equal(10, Selector("Audio").CurrentOption);
            Assert.Equal(1f, Audio.SoundVolume, 3);
        }

        [Fact]
        public void VibrationAppliesOnlyOnLeavingAndAcceptOnASelectorLeavesLikeBack()
        {
            MenuTests.OpenFromExtras(driver, "Settings");
            driver.FocusOn("Vibration");
            driver.Press(Keys.Left);
            // Enter on the vibration selector leaves the screen as Escape would and applies the
            // change.
            driver.Press(Keys.Enter);
            driver.StepUntil(() => driver.Section is ExtrasSection, 10);
            Assert.False(Gamepad.VibrationEnabled);

            driver.FocusOn("Settings");
            driver.Press(Keys.Enter);
            driver.StepUntil(() => driver.Section is SettingsSection, 10);
            driver.FocusOn("Vibration");
            driver.Press(Keys.Right);
            Assert.Equal(1, Selector("Vibration").CurrentOption);
            // Option 1 is selected but vibration stays off until Escape leaves the screen.
            Assert.False(Gamepad.VibrationEnabled);
            driver.Press(Keys.Escape);
            driver.StepUntil(() => driver.Section is ExtrasSection, 10);
            Assert.True(Gamepad.VibrationEnabled);
        }
    }
}
