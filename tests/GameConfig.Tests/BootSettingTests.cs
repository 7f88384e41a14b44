/*
 * Checks that the boot settings page shows what loadIni reads from the INI file and that saveIni
 * writes its controls back. xUnit makes a new instance of the class for each test and calls
 * Dispose after it, so each test starts with its own WorkDir and MainForm. A test first writes the
 * file, then builds a page through LoadedPage and reads or sets its private controls by field name
 * through Reflect. Save tests check the result by loading a second page on the same form from the
 * written file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GameConfig.Controls;
using GameConfig.Forms;
using Xunit;

namespace GameConfig.Tests
{
    /// <summary>
    /// The boot settings page on a main window, against BootSetting.ini in a temporary working
    /// directory.
    /// </summary>
    public class BootSettingTests : IDisposable
    {
        /// <summary>
        /// A relative path, so every File call here resolves it against the process's current
        /// working directory.
        /// </summary>
        private const string IniFile = "BootSetting.ini";

        private readonly WorkDir dir = new WorkDir();

        // The page's handlers raise the change flag of MainForm.Instance.
        private readonly MainForm form = new MainForm();

        /// <summary>
        /// The form is disposed before the directory, and disposing a form also disposes the pages
        /// added to its Controls.
        /// </summary>
        public void Dispose()
        {
            form.Dispose();
            dir.Dispose();
        }

        /// <summary>A new page on the main window, after its loadIni.</summary>
        private BootSetting LoadedPage()
        {
            // Each call adds another page to the same form, so a test can save through one page
            // and read the file back through a second.
            var page = new BootSetting();
            form.Controls.Add(page);
            page.loadIni();
            return page;
        }

        /// <summary>
        /// The name must be the exact private field name of the control on BootSetting, and T the
        /// control type that field holds.
        /// </summary>
        private static T Control<T>(BootSetting page, string name)
        {
            return Reflect.Get<T>(page, name);
        }

        [Fact]
        public void LoadIni_ShowsTheFileValues()
        {
            File.WriteAllLines(IniFile, new[]
            {
                "[BootSetting]", "Fullscreen=True", "WindowSize=2", "ScreenSaverCancel=True", "HighFont=True",
                "EnableReplay=True", "FrameSkip=2", "MasterVolumeBGM=30", "MasterVolumeSE=30", "PlayerName=Reimu",
            });
            // WindowSize=2 selects combo index 2, FrameSkip=2 checks the 15 FPS button, and volume
            // 30 moves both slider and label. MasterVolumeBGM and MasterVolumeSE are both 30 here,
            // so this test cannot tell which key the slider reads.
            BootSetting page = LoadedPage();

            Assert.False(Control<RadioButton>(page, "radioButtonWindowMode").Checked);
            Assert.True(Control<RadioButton>(page, "radioButtonFullscreen").Checked);
            Assert.Equal(2, Control<ComboBox>(page, "comboBoxWindowSize").SelectedIndex);
            Assert.True(Control<CheckBox>(page, "checkBoxScreenSaverCancel").Checked);
            Assert.True(Control<CheckBox>(page, "checkBoxHighFont").Checked);
            Assert.True(Control<CheckBox>(page, "checkBoxEnableReplay").Checked);
            Assert.True(Control<RadioButton>(page, "radioButtonFPS15").Checked);
            Assert.Equal(30, Control<TrackBar>(page, "trackBarMasterVolume").Value);
            Assert.Equal("30", Control<Label>(page, "labelMasterVolume").Text);
            Assert.Equal("Reimu", Control<TextBox>(page, "textBoxPlayerName").Text);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LoadIni_EmptyOrMissingFile_ShowsTheDefaults(bool fileExists)
        {
            // An empty file and no file at all must give the same defaults: window mode, size
            // index 0, 60 FPS, volume 50 and the built-in player name.
            if (fileExists)
            {
                File.WriteAllText(IniFile, "");
            }
            BootSetting page = LoadedPage();

            Assert.True(Control<RadioButton>(page, "radioButtonWindowMode").Checked);
            Assert.False(Control<RadioButton>(page, "radioButtonFullscreen").Checked);
            Assert.Equal(0, Control<ComboBox>(page, "comboBoxWindowSize").SelectedIndex);
            Assert.False(Control<CheckBox>(page, "checkBoxScreenSaverCancel").Checked);
            Assert.False(Control<CheckBox>(page, "checkBoxHighFont").Checked);
            Assert.False(Control<CheckBox>(page, "checkBoxEnableReplay").Checked);
            Assert.True(Control<RadioButton>(page, "radioButtonFPS60").Checked);
            Assert.Equal(50, Control<TrackBar>(page, "trackBarMasterVolume").Value);
            Assert.Equal("50", Control<Label>(page, "labelMasterVolume").Text);
            Assert.Equal("もっと！？無名の幻想郷の住人", Control<TextBox>(page, "textBoxPlayerName").Text);
        }

        [Fact]
        public void SaveIni_WritesTheValuesBack_AndKeepsTheOtherLines()
        {
            // The comment, the other section and the blank line come before [BootSetting]. The
            // last assertion checks that they stay as the first four lines, while PlayerName=Old
            // is replaced.
            File.WriteAllLines(IniFile, new[] { "; kept", "[Other]", "Keep=1", "", "[BootSetting]", "PlayerName=Old" });
            BootSetting page = LoadedPage();
            Control<RadioButton>(page, "radioButtonFullscreen").Checked = true;
            Control<ComboBox>(page, "comboBoxWindowSize").SelectedIndex = 3;
            Control<CheckBox>(page, "checkBoxScreenSaverCancel").Checked = true;
            Control<CheckBox>(page, "checkBoxHighFont").Checked = true;
            Control<CheckBox>(page, "checkBoxEnableReplay").Checked = true;
            Control<RadioButton>(page, "radioButtonFPS30").Checked = true;
            Control<TrackBar>(page, "trackBarMasterVolume").Value = 80;
            Control<TextBox>(page, "textBoxPlayerName").Text = "Marisa";

            // saveIni reports success with true. The values are then checked through a freshly
            // loaded page rather than by reading keys from the file.
            Assert.True(page.saveIni());
            BootSetting again = LoadedPage();

            Assert.False(Control<RadioButton>(again, "radioButtonWindowMode").Checked);
            Assert.True(Control<RadioButton>(again, "radioButtonFullscreen").Checked);
            Assert.Equal(3, Control<ComboBox>(again, "comboBoxWindowSize").SelectedIndex);
            Assert.True(Control<CheckBox>(again, "checkBoxScreenSaverCancel").Checked);
            Assert.True(Control<CheckBox>(again, "checkBoxHighFont").Checked);
            Assert.True(Control<CheckBox>(again, "checkBoxEnableReplay").Checked);
            Assert.True(Control<RadioButton>(again, "radioButtonFPS30").Checked);
            Assert.Equal(80, Control<TrackBar>(again, "trackBarMasterVolume").Value);
            Assert.Equal("Marisa", Control<TextBox>(again, "textBoxPlayerName").Text);
            Assert.Equal(new[] { "; kept", "[Other]", "Keep=1", "" }, File.ReadAllLines(IniFile).Take(4));
        }

        [Fact]
        public void EditingPlayerNameOrReplay_RaisesGameSettingChanged()
        {
            File.WriteAllText(IniFile, "");
            BootSetting page = LoadedPage();

            // The flag is cleared before each edit, so each assertion shows that that one edit set
            // it.
            form.GameSettingChanged = false;
            Control<TextBox>(page, "textBoxPlayerName").Text = "Marisa";
            Assert.True(form.GameSettingChanged);

            form.GameSettingChanged = false;
            Control<CheckBox>(page, "checkBoxEnableReplay").Checked = true;
            Assert.True(form.GameSettingChanged);
        }

        [Theory]
        [InlineData("True", true)]
        [InlineData("true", false)]
        public void Bool_ReadsTrueOnlyForTheExactText_True(string text, bool expected)
        {
            // Only the text True, with that exact case, checks the box; true in lower case reads
            // as false.
            File.WriteAllLines(IniFile, new[] { "[BootSetting]", "HighFont=" + text });
            BootSetting page = LoadedPage();

            Assert.Equal(expected, Control<CheckBox>(page, "checkBoxHighFont").Checked);
        }

        [Theory]
        [InlineData(0, "radioButtonFPS60")]
        [InlineData(1, "radioButtonFPS30")]
        [InlineData(2, "radioButtonFPS15")]
        [InlineData(3, "radioButtonFPS60")]
        public void FrameSkip_MapsTo60_30_15_AndAnyOtherNumberTo60(int frameSkip, string shown)
        {
            File.WriteAllLines(IniFile, new[] { "[BootSetting]", "FrameSkip=" + frameSkip });
            BootSetting page = LoadedPage();

            // Exactly one of the three buttons must be checked, and FrameSkip=3 falls back to 60
            // FPS like 0 does.
            foreach (string button in new[] { "radioButtonFPS60", "radioButtonFPS30", "radioButtonFPS15" })
            {
                Assert.Equal(button == shown, Control<RadioButton>(page, button).Checked);
            }
        }

        [Fact]
        public void SaveIni_GivesBothVolumeKeysTheSliderValue()
        {
            // No file yet: saveIni makes it.
            BootSetting page = LoadedPage();
            // The one slider value 80 must be written to both MasterVolumeBGM and MasterVolumeSE,
            // in that order, in a section that opens the new file.
            Control<TrackBar>(page, "trackBarMasterVolume").Value = 80;

            Assert.True(page.saveIni());

            string[] lines = File.ReadAllLines(IniFile);
            Assert.Equal("[BootSetting]", lines[0]);
            Assert.Equal(new[] { "MasterVolumeBGM=80", "MasterVolumeSE=80" }, lines.Where(line => line.StartsWith("MasterVolume")));
        }
    }
}
