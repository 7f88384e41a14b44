using System.Windows.Forms;

namespace GameConfig.Forms
{
    /// <summary>
    /// The main window the settings pages report to: a page sets GameSettingChanged when the user
    /// changes one of its values.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The main window last made; the settings pages reach it here.
        /// </summary>
        public static MainForm Instance { get; private set; }

        /// <summary>
        /// True once a settings page has seen a change.
        /// </summary>
        public bool GameSettingChanged { get; set; }

        public MainForm()
        {
            Instance = this;
        }
    }
}
