/*
 * Runs the game's settings window. When the window is shown, it checks for a newer version, then
 * loads a small binary settings file into the controls and sets up the gamepad. Its buttons write
 * the controls back to that file, then either stay open, exit, or launch the game. The settings
 * record has five fields in a fixed order, so the save and load routines must always change
 * together. The analog pad play number box and its slider copy values to each other through their
 * change events.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using SharpDX.DirectInput;
using SharpDX.XInput;

namespace GameConfig
{
    /// <summary>
    /// メインクラス
    /// </summary>
    public partial class thuks_config : Form
    {
        #region <<定義>>
        /// <summary>
        /// Contorllerフラグ
        /// </summary>
        private bool directInputFlag;

        /// <summary>
        /// スレッド制御
        /// </summary>
        private static int threadRunID = -1;

        #region キーボードコンフィグ用
        /// <summary>
        /// キーコンフィグ内容
        /// </summary>
        private List<RadioButton> keyConfigs;

        /// <summary>
        /// 押下時間
        /// </summary>
        private int[] pushCounts;

        /// <summary>
        /// 移動オブジェット押下時間
        /// </summary>
        private int pushMoveCounts;

        /// <summary>
        /// キーコンフィグファイル名
        /// </summary>
        private string keyConfigFileName;

        #region DirectInput用
        /// <summary>
        /// DirectInputインスタンス
        /// </summary>
        private DirectInput directInput;

        /// <summary>
        /// DirectInputコントローラーインスタンス
        /// </summary>
        private Joystick joystick;
        #endregion

        #region XInput用
        /// <summary>
        /// XInputコントローラーインスタンス
        /// </summary>
        private Controller controller;
        #endregion
        #endregion
        #endregion

        #region <<初期化>>
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public thuks_config()
        {
            // Builds the controls with their designer defaults: 1280×960, shader model 4.x, start
            // check on, pad play 600. The file is read later in load_Shown, so these defaults stay
            // in place for any value the file cannot supply.
            InitializeComponent();
        }
        #endregion

        #region <<メソッド, ファンクション>>
        /// <summary>
        /// クローズボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void close_button_Click(object sender, EventArgs e)
        {
            // Closes the app without writing anything, so edits made in the window are discarded.
            Application.Exit();
        }

        /// <summary>
        /// 保存ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void save_button_Click(object sender, EventArgs e)
        {
            saveConfigFile();
        }

        /// <summary>
        /// 保存して終了ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void save_close_button_Click(object sender, EventArgs e)
        {
            //保存して終了
            saveConfigFile();
            Application.Exit();
        }

        /// <summary>
        /// 保存してゲーム起動イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void save_startbutton_Click(object sender, EventArgs e)
        {
            //保存してゲームを起動
            saveConfigFile();
            // Starts the game with the NO_START_CONFIG argument before this window exits. The path
            // is relative, so it resolves against the current working directory.
            System.Diagnostics.Process.Start(@"./th_PMM.exe", "NO_START_CONFIG");
            Application.Exit();
        }

        /// <summary>
        /// ゲームコンフィグ画面オープンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void load_Shown(object sender, EventArgs e)
        {
            // バージョンチェック
            UpdateChecker updateChecker = new UpdateChecker();
            // When checkVersion returns true, the download page opens and the app is asked to
            // close, without loading the config or opening a pad.
            if (updateChecker.checkVersion())
            {
                // 新バージョン有
                System.Diagnostics.Process.Start("http://game.example/th_PMM/download/index.html");
                Application.Exit();
                // Application.Exit only queues the shutdown and returns, so this return is what
                // stops the settings load and controller setup from running.
                return;
            }

            loadConfigFile();
            initController();
        }

        /// <summary>
        /// ゲーム設定情報保存処理
        /// </summary>
        private void saveConfigFile()
        {
            // BinaryWriter lays the record out as: start flag (1 byte), fullscreen flag (1 byte),
            // window-size index as a 4-byte little-endian Int32, shader-model-5 flag (1 byte),
            // geometry-shader flag (1 byte). That is 8 bytes in all, read back in the same order
            // by loadConfigFile.
            using (Stream st = File.OpenWrite(@"cfgdata/config.cfg"))
            using (BinaryWriter bw = new BinaryWriter(st))
            {
                bw.Write(this.start_check.Checked);
                bw.Write(this.window_check.Checked);

                // Indexes 0, 1 and 2 stand for 640×480, 960×720 and 1280×960; the load switch maps
                // the same numbers back to the same radio buttons.
                if (this.window_radio1.Checked)
                {
                    bw.Write(0);
                }
                else if (this.window_radio2.Checked)
                {
                    bw.Write(1);
                }
                else if (this.window_radio3.Checked)
                {
                    bw.Write(2);
                }

                // Only a flag is stored: true means shader model 5.x, false means 4.x.
                if (this.shader_radio2.Checked)
                {
                    bw.Write(true);
                }
                else
                {
                    bw.Write(false);
                }
                bw.Write(this.geometory.Checked);
            }
            // ゲームパッドが未接続の場合キーボードコンフィグセーブしようとするとファイルが壊れる
            if (this.pad_list.Enabled)
            {
                saveKeyConfig();
            }
        }

        /// <summary>
        /// ゲーム設定情報ロード処理
        /// </summary>
        private void loadConfigFile()
        {
            // A missing file is created holding the same defaults the designer sets, so the read
            // below finds a full record. The cfgdata folder must already exist, because this step
            // sits outside the try.
            if (!File.Exists(@"cfgdata/config.cfg"))
            {
                // Close releases the handle that File.Create returns, so OpenWrite can open the
                // same file right after.
                File.Create(@"cfgdata/config.cfg").Close();

                using (Stream st = File.OpenWrite(@"cfgdata/config.cfg"))
                using (BinaryWriter bw = new BinaryWriter(st))
                {
                    bw.Write(true);
                    bw.Write(false);
                    bw.Write(2);
                    bw.Write(false);
                    bw.Write(false);
                }
            }

            // Any read error is swallowed. Fields read before the failure keep their new values
            // and the rest keep the designer defaults. For example, a 6-byte file sets start,
            // fullscreen and size, then the shader read hits end of stream.
            try
            {
                using (Stream st = File.OpenRead(@"cfgdata/config.cfg"))
                using (BinaryReader br = new BinaryReader(st))
                {
                    this.start_check.Checked = br.ReadBoolean();
                    this.window_check.Checked = br.ReadBoolean();
                    int wNum = br.ReadInt32();
                    // An index outside 0–2 matches no case, which leaves 1280×960, the designer
                    // default, selected.
                    switch (wNum)
                    {
                        case 0:
                            this.window_radio1.Checked = true;
                            break;

                        case 1:
                            this.window_radio2.Checked = true;
                            break;

                        case 2:
                            this.window_radio3.Checked = true;
                            break;
                    }
                    // A false flag changes nothing, so shader model 4.x stays selected from the
                    // designer default.
                    if (br.ReadBoolean())
                    {
                        this.shader_radio2.Checked = true;
                    }
                    this.geometory.Checked = br.ReadBoolean();
                }
            }
            catch
            {
                // なにもしない
            }
        }

        /// <summary>
        /// 押下時間ガイドバースクロールイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pad_play_track_Scroll(object sender, EventArgs e)
        {
            // Both controls span 0–1000, so a slider position is always a value the number box
            // accepts.
            this.pad_play.Text = this.pad_play_track.Value.ToString();
        }

        /// <summary>
        /// 押下時間ガイドバーバリューチェンジドイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pad_play_ValueChanged(object sender, EventArgs e)
        {
            // The number box shares the slider's 0–1000 range, so the cast value, such as the
            // default 600, stays inside the range TrackBar.Value allows.
            this.pad_play_track.Value = (int)this.pad_play.Value;
        }

        /// <summary>
        /// タイトルロゴクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void title_logo_Click(object sender, EventArgs e)
        {
            // Opens the game's web page through the shell, which normally means the default
            // browser.
            System.Diagnostics.Process.Start("http://game.example/th_PMM/index.html");
        }
        #endregion
    }
}
