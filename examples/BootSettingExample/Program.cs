using System;
using System.Windows.Forms;
using GameConfig.Controls;
using GameConfig.Forms;

namespace BootSettingExample
{
    static class Program
    {
        /// <summary>
        /// Shows the boot settings page of BootSetting.ini in the working directory and saves it on
        /// closing when something was changed.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var form = new MainForm { Text = "BootSetting" };
            var page = new BootSetting();
            form.ClientSize = page.Size;
            form.Controls.Add(page);

            page.loadIni();
            // Loading sets the controls, which raises the change flag; only the user's changes count.
            form.GameSettingChanged = false;
            form.FormClosing += (sender, e) =>
            {
                if (form.GameSettingChanged)
                {
                    page.saveIni();
                }
            };
            Application.Run(form);
        }
    }
}
