/*
 * Drives the thuks_config window through reflection. Each test builds a working directory and can
 * write a pad description file whose path goes in GAMEPAD_STUB_FILE. It then creates the window,
 * runs initController, and reads or sets private controls and calls private methods. Pad input is
 * simulated by rewriting that file while the window's wait loop runs, and results are awaited by
 * pumping window messages. The config tests compare cfgdata/config.cfg byte for byte with what the
 * controls show.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GameConfig.Tests
{
    public class ThuksConfigTests
    {
        /// <summary>Makes a window with the stand-in pad of the given file text attached (null: none).</summary>
        private static void WithWindow(WorkDir dir, string pad, Action<thuks_config> action)
        {
            // With null no variable is set, so initController finds no pad; the disabled-controls
            // test relies on this.
            if (pad != null)
            {
                File.WriteAllText(dir.File("pad.txt"), pad);
                // The variable holds the file's full path, so later rewrites of pad.txt in the
                // same directory reach the window without setting the variable again.
                Environment.SetEnvironmentVariable("GAMEPAD_STUB_FILE", dir.File("pad.txt"));
            }
            try
            {
                using (var form = new thuks_config())
                {
                    // The wait loops hand their results to the window's thread through its handle.
                    IntPtr handle = form.Handle;
                    try
                    {
                        // initController runs before the action, so the pad state and any wait
                        // loop already exist when the test body starts arming slots or rewriting
                        // the pad file.
                        Reflect.Call(form, "initController");
                        action(form);
                    }
                    finally
                    {
                        // End any wait loop and let its callback reach the window before it goes.
                        Reflect.SetStatic(typeof(thuks_config), "threadRunID", -1);
                        // The condition never holds, so this always pumps for the full 0.2 seconds
                        // and the false result is ignored.
                        Reflect.PumpUntil(() => false, 0.2);
                    }
                }
            }
            finally
            {
                // Cleared even when the window or the action throws, so a later test with a null
                // pad does not inherit this file.
                Environment.SetEnvironmentVariable("GAMEPAD_STUB_FILE", null);
            }
        }

        /// <summary>
        /// A wrong field name makes GetField return null inside Reflect.Get, so the test fails with
        /// a NullReferenceException rather than an assertion message.
        /// </summary>
        private static T Control<T>(thuks_config form, string name)
        {
            return Reflect.Get<T>(form, name);
        }

        [Fact]
        public void LoadsConfigIntoControlsAndSavesThemBack()
        {
            using (var dir = new WorkDir())
            {
                // start off, windowed, 960x720, shader model 5.x, geometry shader on
                File.WriteAllBytes(dir.File("cfgdata/config.cfg"), new byte[] { 0, 1, 1, 0, 0, 0, 1, 1 });
                WithWindow(dir, null, form =>
                {
                    Reflect.Call(form, "loadConfigFile");
                    Assert.False(Control<CheckBox>(form, "start_check").Checked);
                    Assert.True(Control<CheckBox>(form, "window_check").Checked);
                    Assert.True(Control<RadioButton>(form, "window_radio2").Checked);
                    Assert.True(Control<RadioButton>(form, "shader_radio2").Checked);
                    Assert.True(Control<CheckBox>(form, "geometory").Checked);

                    // Switching these two radios and saving changes only bytes 2 and 6, each from
                    // 1 to 0: window_radio1 writes 0 where window_radio2 wrote 1, and
                    // shader_radio1 writes 0 where shader_radio2 wrote 1.
                    Control<RadioButton>(form, "window_radio1").Checked = true;
                    Control<RadioButton>(form, "shader_radio1").Checked = true;
                    Reflect.Call(form, "saveConfigFile");
                    Assert.Equal(new byte[] { 0, 1, 0, 0, 0, 0, 0, 1 }, File.ReadAllBytes(dir.File("cfgdata/config.cfg")));
                });
            }
        }

        [Fact]
        public void MissingConfigIsCreatedWithTheDesignerDefaults()
        {
            using (var dir = new WorkDir())
            {
                WithWindow(dir, null, form =>
                {
                    Reflect.Call(form, "loadConfigFile");
                    // With no file present, loading writes one from the controls as designed, and
                    // byte 2 is 2, matching window_radio3 being checked.
                    Assert.Equal(new byte[] { 1, 0, 2, 0, 0, 0, 0, 0 }, File.ReadAllBytes(dir.File("cfgdata/config.cfg")));
                    Assert.True(Control<RadioButton>(form, "window_radio3").Checked);
                });
            }
        }

        [Fact]
        public void WithoutPadTheKeyControlsAreDisabled()
        {
            using (var dir = new WorkDir())
            {
                WithWindow(dir, null, form =>
                {
                    Assert.False(Control<ComboBox>(form, "pad_list").Enabled);
                    Assert.False(Control<RadioButton>(form, "radio_shot").Enabled);
                    Assert.False(Control<NumericUpDown>(form, "pad_play").Enabled);
                });
            }
        }

        [Fact]
        public void PadButtonAssignsTheArmedSlotSwapsAndArmsTheNext()
        {
            using (var dir = new WorkDir())
            {
                WithWindow(dir, "api=DirectInput\nname=Test Pad\n", form =>
                {
                    var shot = Control<RadioButton>(form, "radio_shot");
                    var bomb = Control<RadioButton>(form, "radio_bomb");
                    // Checking shot arms it; the file is rewritten only afterwards so that the
                    // button press lands on the armed slot.
                    shot.Checked = true;
                    File.WriteAllText(dir.File("pad.txt"), "api=DirectInput\nname=Test Pad\nbuttons=1\n");

                    // Polls until the wait loop has delivered the press. Shot takes code 1, and
                    // bomb, which is armed next, ends with 0, the code shot held before, so the
                    // two slots exchange codes.
                    Assert.True(Reflect.PumpUntil(() => shot.Text == "1" && bomb.Checked));
                    Assert.Equal("0", bomb.Text);
                });
            }
        }

        [Fact]
        public void XInputStickAssignsAMoveSlot()
        {
            using (var dir = new WorkDir())
            {
                WithWindow(dir, "api=XInput\n", form =>
                {
                    var up = Control<RadioButton>(form, "radio_up");
                    var down = Control<RadioButton>(form, "radio_down");
                    // Up is armed before the stick movement is written, as with the button test.
                    up.Checked = true;
                    // Stick pushed right: code 103, which the right slot held until now.
                    File.WriteAllText(dir.File("pad.txt"), "api=XInput\nlx=30000\n");

                    Assert.True(Reflect.PumpUntil(() => up.Text == "103" && down.Checked));
                    // Right held 103 before and now holds 100, the code up had, which is the same
                    // exchange the button test shows.
                    Assert.Equal("100", Control<RadioButton>(form, "radio_right").Text);
                });
            }
        }

        [Fact]
        public void KeyConfigSavedForAPadIsReadBackOnlyForThatPad()
        {
            using (var dir = new WorkDir())
            {
                const string pad = "api=DirectInput\nname=Test Pad\n";
                WithWindow(dir, pad, form =>
                {
                    Control<RadioButton>(form, "radio_shot").Text = "9";
                    Control<NumericUpDown>(form, "pad_play").Value = 250;
                    // Saved key config is tied to the pad name in the file. A new window with the
                    // same name reads 9 and 250 back, while one for Other Pad gets the default 0.
                    Reflect.Call(form, "saveKeyConfig");
                });
                WithWindow(dir, pad, form =>
                {
                    Assert.Equal("9", Control<RadioButton>(form, "radio_shot").Text);
                    Assert.Equal("250", Control<NumericUpDown>(form, "pad_play").Text);
                });
                WithWindow(dir, "api=DirectInput\nname=Other Pad\n", form =>
                {
                    Assert.Equal("0", Control<RadioButton>(form, "radio_shot").Text);
                });
            }
        }

        [Fact]
        public void SaveAndStartWritesTheConfigThenStartsTheGame()
        {
            using (var dir = new WorkDir())
            {
                // The program is copied from the test output directory into the working directory,
                // where the window starts it. Per the assertions below, it writes th_PMM.log with
                // its arguments and the config bytes it sees.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "th_PMM.exe"), dir.File("th_PMM.exe"));
                WithWindow(dir, null, form =>
                {
                    Control<CheckBox>(form, "start_check").Checked = false;
                    Reflect.Call(form, "save_startbutton_Click", null, EventArgs.Empty);
                });

                // The game runs in its own process, so the log is awaited after the window is
                // gone, until the file exists and is not empty.
                Assert.True(Reflect.PumpUntil(() => File.Exists(dir.File("th_PMM.log")) && new FileInfo(dir.File("th_PMM.log")).Length > 0));
                // Unchecking start_check gives both the NO_START_CONFIG argument and a first byte
                // of 0, against the designer default of 1 seen in the missing-config test.
                Assert.Equal("args: NO_START_CONFIG\nconfig.cfg: 00 00 02 00 00 00 00 00\n", File.ReadAllText(dir.File("th_PMM.log")));
            }
        }

        [Fact]
        public void CloseWithoutSavingLeavesTheConfigAsItWas()
        {
            using (var dir = new WorkDir())
            {
                byte[] saved = { 1, 0, 2, 0, 0, 0, 0, 0 };
                File.WriteAllBytes(dir.File("cfgdata/config.cfg"), saved);
                WithWindow(dir, null, form =>
                {
                    Reflect.Call(form, "loadConfigFile");
                    Control<CheckBox>(form, "geometory").Checked = true;
                    // Closing after changing geometory must not write, so the file still holds the
                    // bytes written before the window opened.
                    Reflect.Call(form, "close_button_Click", null, EventArgs.Empty);
                });
                Assert.Equal(saved, File.ReadAllBytes(dir.File("cfgdata/config.cfg")));
            }
        }
    }
}
