/*
 * Starts the configuration window on an STA thread and allows only one running copy. A named mutex
 * keyed on the product name guards this, and a second launch shows an error dialog instead.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace GameConfig
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The mutex starts unowned, and WaitOne(0) tests it without waiting. The using block
            // keeps it alive until Application.Run returns.
            using (var mutex = new Mutex(false, Application.ProductName))
            {
                //コンフィグの多重起動を禁止
                if (mutex.WaitOne(0, false))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    Application.Run(new thuks_config());
                }
                else
                {
                    // 2重起動ダイアログ表示
                    MessageBox.Show("コンフィグの多重起動はできません",
                                                "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
    }
}
