/*
 * Builds a panel of game boot options and moves them to and from one INI section through IniIO.
 * The owner calls loadIni to fill the controls from the file and saveIni to write their state
 * back; nothing in this class calls either. Each user-facing control has a change handler that
 * sets the shared MainForm.Instance.GameSettingChanged flag. The volume slider also keeps its
 * number label in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GameConfig.Forms;

namespace GameConfig.Controls
{
    /// <summary>
    /// Holds no copy of the settings: the controls themselves carry the values, written by loadIni
    /// and read by saveIni.
    /// </summary>
    public class BootSetting : UserControl
    {
        /// <summary>
        /// Every read and write below uses this section name, so changing it means values stored
        /// under the old name are no longer found.
        /// </summary>
        private static string INI_SECTION_NAME = "BootSetting";

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonFullscreen;
        private System.Windows.Forms.RadioButton radioButtonWindowMode;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxHighFont;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonFPS60;
        private System.Windows.Forms.RadioButton radioButtonFPS30;
        private System.Windows.Forms.RadioButton radioButtonFPS15;
        private System.Windows.Forms.ComboBox comboBoxWindowSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar trackBarMasterVolume;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label labelMasterVolume;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox textBoxPlayerName;
        private System.Windows.Forms.GroupBox groupScreenSaverCancel;
        private System.Windows.Forms.CheckBox checkBoxScreenSaverCancel;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox checkBoxEnableReplay;
        private System.ComponentModel.Container components = null;

        //コンストラクタ
        public BootSetting()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
                // If building the controls throws, the half-built control is disposed before the
                // exception is rethrown, so the caller never gets an instance.
                this.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The values set here are what shows before loadIni runs: window mode, 60 FPS,
        /// high-resolution font and replay checked, volume 50 on a 0 to 100 slider, and no window
        /// size selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxWindowSize = new System.Windows.Forms.ComboBox();
            this.radioButtonFullscreen = new System.Windows.Forms.RadioButton();
            this.radioButtonWindowMode = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxHighFont = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonFPS60 = new System.Windows.Forms.RadioButton();
            this.radioButtonFPS30 = new System.Windows.Forms.RadioButton();
            this.radioButtonFPS15 = new System.Windows.Forms.RadioButton();
            this.trackBarMasterVolume = new System.Windows.Forms.TrackBar();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labelMasterVolume = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.textBoxPlayerName = new System.Windows.Forms.TextBox();
            this.groupScreenSaverCancel = new System.Windows.Forms.GroupBox();
            this.checkBoxScreenSaverCancel = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.checkBoxEnableReplay = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMasterVolume)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupScreenSaverCancel.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxWindowSize);
            this.groupBox1.Controls.Add(this.radioButtonFullscreen);
            this.groupBox1.Controls.Add(this.radioButtonWindowMode);
            this.groupBox1.Location = new System.Drawing.Point(8, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(214, 104);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ウィンドウモード";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "ウィンドウサイズ";
            // 
            // comboBoxWindowSize
            // 
            this.comboBoxWindowSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWindowSize.FormattingEnabled = true;
            this.comboBoxWindowSize.Items.AddRange(new object[] {
                "800x600",
                "640x480",
                "480x360",
                "320x240"});
            this.comboBoxWindowSize.Location = new System.Drawing.Point(100, 72);
            this.comboBoxWindowSize.MaxDropDownItems = 4;
            this.comboBoxWindowSize.Name = "comboBoxWindowSize";
            this.comboBoxWindowSize.Size = new System.Drawing.Size(85, 20);
            this.comboBoxWindowSize.TabIndex = 2;
            this.comboBoxWindowSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxWindowSize_SelectedIndexChanged);
            // 
            // radioButtonFullscreen
            // 
            this.radioButtonFullscreen.AutoSize = true;
            this.radioButtonFullscreen.Location = new System.Drawing.Point(12, 48);
            this.radioButtonFullscreen.Name = "radioButtonFullscreen";
            this.radioButtonFullscreen.Size = new System.Drawing.Size(84, 16);
            this.radioButtonFullscreen.TabIndex = 1;
            this.radioButtonFullscreen.TabStop = true;
            this.radioButtonFullscreen.Text = "フルスクリーン";
            this.radioButtonFullscreen.UseVisualStyleBackColor = true;
            this.radioButtonFullscreen.CheckedChanged += new System.EventHandler(this.radioButtonFullscreen_CheckedChanged);
            // 
            // radioButtonWindowMode
            // 
            this.radioButtonWindowMode.AutoSize = true;
            this.radioButtonWindowMode.Checked = true;
            this.radioButtonWindowMode.Location = new System.Drawing.Point(12, 24);
            this.radioButtonWindowMode.Name = "radioButtonWindowMode";
            this.radioButtonWindowMode.Size = new System.Drawing.Size(94, 16);
            this.radioButtonWindowMode.TabIndex = 0;
            this.radioButtonWindowMode.TabStop = true;
            this.radioButtonWindowMode.Text = "ウィンドウモード";
            this.radioButtonWindowMode.UseVisualStyleBackColor = true;
            this.radioButtonWindowMode.CheckedChanged += new System.EventHandler(this.radioButtonWindowMode_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxHighFont);
            this.groupBox2.Location = new System.Drawing.Point(240, 66);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(182, 50);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "グラフィック";
            // 
            // checkBoxHighFont
            // 
            this.checkBoxHighFont.AutoSize = true;
            this.checkBoxHighFont.Checked = true;
            this.checkBoxHighFont.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxHighFont.Location = new System.Drawing.Point(12, 24);
            this.checkBoxHighFont.Name = "checkBoxHighFont";
            this.checkBoxHighFont.Size = new System.Drawing.Size(105, 16);
            this.checkBoxHighFont.TabIndex = 0;
            this.checkBoxHighFont.Text = "高解像度フォント";
            this.checkBoxHighFont.UseVisualStyleBackColor = true;
            this.checkBoxHighFont.CheckedChanged += new System.EventHandler(this.checkBoxHighFont_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonFPS60);
            this.groupBox3.Controls.Add(this.radioButtonFPS30);
            this.groupBox3.Controls.Add(this.radioButtonFPS15);
            this.groupBox3.Location = new System.Drawing.Point(238, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(186, 48);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "FPS";
            // 
            // radioButtonFPS60
            // 
            this.radioButtonFPS60.AutoSize = true;
            this.radioButtonFPS60.Checked = true;
            this.radioButtonFPS60.Location = new System.Drawing.Point(108, 24);
            this.radioButtonFPS60.Name = "radioButtonFPS60";
            this.radioButtonFPS60.Size = new System.Drawing.Size(35, 16);
            this.radioButtonFPS60.TabIndex = 2;
            this.radioButtonFPS60.TabStop = true;
            this.radioButtonFPS60.Text = "60";
            this.radioButtonFPS60.UseVisualStyleBackColor = true;
            this.radioButtonFPS60.CheckedChanged += new System.EventHandler(this.radioButtonFPS60_CheckedChanged);
            // 
            // radioButtonFPS30
            // 
            this.radioButtonFPS30.AutoSize = true;
            this.radioButtonFPS30.Location = new System.Drawing.Point(60, 24);
            this.radioButtonFPS30.Name = "radioButtonFPS30";
            this.radioButtonFPS30.Size = new System.Drawing.Size(35, 16);
            this.radioButtonFPS30.TabIndex = 1;
            this.radioButtonFPS30.Text = "30";
            this.radioButtonFPS30.UseVisualStyleBackColor = true;
            this.radioButtonFPS30.CheckedChanged += new System.EventHandler(this.radioButtonFPS30_CheckedChanged);
            // 
            // radioButtonFPS15
            // 
            this.radioButtonFPS15.AutoSize = true;
            this.radioButtonFPS15.Location = new System.Drawing.Point(12, 24);
            this.radioButtonFPS15.Name = "radioButtonFPS15";
            this.radioButtonFPS15.Size = new System.Drawing.Size(35, 16);
            this.radioButtonFPS15.TabIndex = 0;
            this.radioButtonFPS15.Text = "15";
            this.radioButtonFPS15.UseVisualStyleBackColor = true;
            this.radioButtonFPS15.CheckedChanged += new System.EventHandler(this.radioButtonFPS15_CheckedChanged);
            // 
            // trackBarMasterVolume
            // 
            this.trackBarMasterVolume.BackColor = System.Drawing.SystemColors.Control;
            this.trackBarMasterVolume.Location = new System.Drawing.Point(9, 18);
            this.trackBarMasterVolume.Maximum = 100;
            this.trackBarMasterVolume.Name = "trackBarMasterVolume";
            this.trackBarMasterVolume.Size = new System.Drawing.Size(373, 45);
            this.trackBarMasterVolume.TabIndex = 4;
            this.trackBarMasterVolume.Value = 50;
            this.trackBarMasterVolume.Scroll += new System.EventHandler(this.trackBarMasterVolume_Scroll);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.labelMasterVolume);
            this.groupBox4.Controls.Add(this.trackBarMasterVolume);
            this.groupBox4.Location = new System.Drawing.Point(8, 206);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(416, 74);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "音量";
            // 
            // labelMasterVolume
            // 
            this.labelMasterVolume.AutoSize = true;
            this.labelMasterVolume.Location = new System.Drawing.Point(388, 33);
            this.labelMasterVolume.Name = "labelMasterVolume";
            this.labelMasterVolume.Size = new System.Drawing.Size(102, 12);
            this.labelMasterVolume.TabIndex = 5;
            this.labelMasterVolume.Text = "labelMasterVolume";
            this.labelMasterVolume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.textBoxPlayerName);
            this.groupBox5.Location = new System.Drawing.Point(8, 295);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(416, 61);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "プレイヤー名";
            // 
            // textBoxPlayerName
            // 
            this.textBoxPlayerName.Location = new System.Drawing.Point(16, 24);
            this.textBoxPlayerName.Name = "textBoxPlayerName";
            this.textBoxPlayerName.Size = new System.Drawing.Size(374, 19);
            this.textBoxPlayerName.TabIndex = 0;
            this.textBoxPlayerName.TextChanged += new System.EventHandler(this.textBoxPlayerName_TextChanged);
            // 
            // groupScreenSaverCancel
            // 
            this.groupScreenSaverCancel.Controls.Add(this.checkBoxScreenSaverCancel);
            this.groupScreenSaverCancel.Location = new System.Drawing.Point(8, 132);
            this.groupScreenSaverCancel.Name = "groupScreenSaverCancel";
            this.groupScreenSaverCancel.Size = new System.Drawing.Size(214, 56);
            this.groupScreenSaverCancel.TabIndex = 2;
            this.groupScreenSaverCancel.TabStop = false;
            this.groupScreenSaverCancel.Text = "スクリーンセーバーとディスプレイ電源OFF";
            // 
            // checkBoxScreenSaverCancel
            // 
            this.checkBoxScreenSaverCancel.AutoSize = true;
            this.checkBoxScreenSaverCancel.Location = new System.Drawing.Point(12, 24);
            this.checkBoxScreenSaverCancel.Name = "checkBoxScreenSaverCancel";
            this.checkBoxScreenSaverCancel.Size = new System.Drawing.Size(131, 16);
            this.checkBoxScreenSaverCancel.TabIndex = 0;
            this.checkBoxScreenSaverCancel.Text = "ゲーム中は無効化する";
            this.checkBoxScreenSaverCancel.UseVisualStyleBackColor = true;
            this.checkBoxScreenSaverCancel.CheckedChanged += new System.EventHandler(this.checkBoxScreenSaverCancel_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.checkBoxEnableReplay);
            this.groupBox6.Location = new System.Drawing.Point(242, 132);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(182, 56);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "リプレイ";
            // 
            // checkBoxEnableReplay
            // 
            this.checkBoxEnableReplay.AutoSize = true;
            this.checkBoxEnableReplay.Checked = true;
            this.checkBoxEnableReplay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnableReplay.Location = new System.Drawing.Point(12, 24);
            this.checkBoxEnableReplay.Name = "checkBoxEnableReplay";
            this.checkBoxEnableReplay.Size = new System.Drawing.Size(110, 16);
            this.checkBoxEnableReplay.TabIndex = 0;
            this.checkBoxEnableReplay.Text = "リプレイを記録する";
            this.checkBoxEnableReplay.UseVisualStyleBackColor = true;
            this.checkBoxEnableReplay.CheckedChanged += new System.EventHandler(this.checkBoxEnableReplay_CheckedChanged);
            // 
            // BootSetting
            // 
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupScreenSaverCancel);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Name = "BootSetting";
            this.Size = new System.Drawing.Size(427, 373);
            this.Load += new System.EventHandler(this.BootSetting_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMasterVolume)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupScreenSaverCancel.ResumeLayout(false);
            this.groupScreenSaverCancel.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
        }

        //============================================
        //  設定ファイルアクセス
        //============================================
        //--------------------------------------------
        //	設定ファイルから設定データ読み込み
        //--------------------------------------------
        public void loadIni()
        {
            //INIアクセスメソッドで設定ファイルから値読み込み
            byte Fullscreen;	//デフォルトで false 
            // The byte is 1 for fullscreen and 0 otherwise, and window mode is checked for 0. The
            // key is read again for the fullscreen button, so the two end up opposite. Setting
            // Checked in code raises CheckedChanged when the value changes, so loading can itself
            // set GameSettingChanged.
            Fullscreen = (byte)(IniIO.read(BootSetting.INI_SECTION_NAME, "Fullscreen", false) ? 1 : 0);
            //UI更新
            this.radioButtonWindowMode.Checked = (Fullscreen == 0);
            this.radioButtonFullscreen.Checked = IniIO.read(BootSetting.INI_SECTION_NAME, "Fullscreen", false);

            //設定データ
            const String WindowSize = "WindowSize";	//デフォルトで 0
            // The index follows the item list order, so 0 selects 800x600 and 3 selects 320x240.
            // -1 clears the selection, and any other value outside 0..3 makes the ComboBox throw
            // ArgumentOutOfRangeException.
            int selWindowSize = IniIO.read(BootSetting.INI_SECTION_NAME, WindowSize, 0);
            //UI更新
            this.comboBoxWindowSize.SelectedIndex = selWindowSize;

            //UI更新
            this.checkBoxScreenSaverCancel.Checked = IniIO.read(BootSetting.INI_SECTION_NAME, "ScreenSaverCancel", false);

            //UI更新
            this.checkBoxHighFont.Checked = IniIO.read(BootSetting.INI_SECTION_NAME, "HighFont", false);

            //UI更新
            this.checkBoxEnableReplay.Checked = IniIO.read(BootSetting.INI_SECTION_NAME, "EnableReplay", false);

            //グラフィック設定
            this.radioButtonFPS15.Checked = false;
            // All three are cleared first, so exactly one is checked after the switch, whatever
            // was checked before.
            this.radioButtonFPS30.Checked = false;
            this.radioButtonFPS60.Checked = false;

            const String FrameSkip = "FrameSkip";	//デフォルトで 0
            int selFrameSkip = IniIO.read(BootSetting.INI_SECTION_NAME, FrameSkip, 0);

            // FrameSkip values 0, 1 and 2 select 60, 30 and 15. Any other stored value, such as 5
            // or -1, falls back to 60.
            switch (selFrameSkip)
            {
                case 0:
                    this.radioButtonFPS60.Checked = true;
                    break;
                case 1:
                    this.radioButtonFPS30.Checked = true;
                    break;
                case 2:
                    this.radioButtonFPS15.Checked = true;
                    break;
                default:
                    this.radioButtonFPS60.Checked = true;
                    break;
            }
            //--------------------------------------------
            //	音量
            //--------------------------------------------
            {
                // The BGM value is assigned and then replaced by the SE value, so the slider ends
                // up showing the SE setting. A stored value outside 0 to 100 makes the TrackBar
                // throw ArgumentOutOfRangeException.
                const string MasterVolumeBGM = "MasterVolumeBGM";	//デフォルトで 50
                int selMasterVolumeBgm = IniIO.read(BootSetting.INI_SECTION_NAME, MasterVolumeBGM, 50);
                this.trackBarMasterVolume.Value = selMasterVolumeBgm;

                const string MasterVolumeSE = "MasterVolumeSE";
                int selMasterVolumeSe = IniIO.read(BootSetting.INI_SECTION_NAME, MasterVolumeSE, 50);
                this.trackBarMasterVolume.Value = selMasterVolumeSe;

                // Setting Value in code does not raise Scroll, so the label is updated here by
                // hand.
                this.labelMasterVolume.Text = this.trackBarMasterVolume.Value.ToString();
            }
            //--------------------------------------------
            //	プレイヤー名
            //--------------------------------------------
            {
                // Used as the player name when the key is absent from the file.
                const string Value = "もっと！？無名の幻想郷の住人";
                const string Key = "PlayerName";
                var selPlayerName = IniIO.read(BootSetting.INI_SECTION_NAME, Key, Value);
                this.textBoxPlayerName.Text = selPlayerName;

            }
        }

        //==============================================
        //  設定ファイルアクセス
        //==============================================
        //--------------------------------------------
        //  設定ファイルへ設定データ書き込み
        //--------------------------------------------
        public bool saveIni()
        {
            //グラフィック(窓)
            if (!IniIO.write(BootSetting.INI_SECTION_NAME, "Fullscreen", this.radioButtonFullscreen.Checked))
            {
                // Saving stops at the first failed write and returns false; keys written before it
                // are not rolled back.
                return false;
            }

            //グラフィック(ウィンドウサイズ)
            if (!IniIO.write(BootSetting.INI_SECTION_NAME, "WindowSize", this.comboBoxWindowSize.SelectedIndex))
            {
                return false;
            }

            //ゲーム中は無効化する
            if (!IniIO.write(BootSetting.INI_SECTION_NAME, "ScreenSaverCancel", this.checkBoxScreenSaverCancel.Checked))
            {
                return false;
            }

            //グラフィック(高解像度フォント)
            if (!IniIO.write(BootSetting.INI_SECTION_NAME, "HighFont", this.checkBoxHighFont.Checked))
            {
                return false;
            }
            //リプレイ
            if (!IniIO.write(BootSetting.INI_SECTION_NAME, "EnableReplay", this.checkBoxEnableReplay.Checked)) {
                return false;
            }
            //グラフィック設定
            if (this.radioButtonFPS60.Checked)
            {
                // This is the inverse of the loadIni mapping: 60 writes 0, 30 writes 1 and 15
                // writes 2. If no button is checked, FrameSkip is not written and saving goes on.
                if (!IniIO.write(BootSetting.INI_SECTION_NAME, "FrameSkip", 0)) {
                    return false;
                }
            }
            else if (this.radioButtonFPS30.Checked)
            {
                if (!IniIO.write(BootSetting.INI_SECTION_NAME, "FrameSkip", 1)) {
                    return false;
                }
            }
            else if (this.radioButtonFPS15.Checked) {
                if (!IniIO.write(BootSetting.INI_SECTION_NAME, "FrameSkip", 2)) {
                    return false;
                }
            }
            //--------------------------------------------
            //	音量
            //--------------------------------------------
            if (!IniIO.write(BootSetting.INI_SECTION_NAME, "MasterVolumeBGM", this.trackBarMasterVolume.Value))
            {
                return false;
            }
            if (!IniIO.write(BootSetting.INI_SECTION_NAME, "MasterVolumeSE", this.trackBarMasterVolume.Value))
            {
                return false;
            }
            //--------------------------------------------
            //	プレイヤー名
            //--------------------------------------------
            {
                const string Key = "PlayerName";
                var Value = this.textBoxPlayerName.Text;
                if (!IniIO.write(BootSetting.INI_SECTION_NAME, Key, Value))
                {
                    return false;
                }
            }
            // True only when every write above reported success.
            return true;
        }

        //==============================================
        //  C# エディタ設定メソッド群!
        //==============================================
        //--------------------------------------------
        //  ロード
        //--------------------------------------------
        private void BootSetting_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the user switches modes, both buttons of the pair raise CheckedChanged, one
        /// unchecking and one checking, so this handler and the fullscreen one both run.
        /// </summary>
        private void radioButtonWindowMode_CheckedChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        private void radioButtonFullscreen_CheckedChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        private void comboBoxWindowSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        private void checkBoxScreenSaverCancel_CheckedChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;			

        }

        private void checkBoxHighFont_CheckedChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        private void checkBoxEnableReplay_CheckedChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        /// <summary>
        /// As with the window pair, choosing another FPS raises this event on both the old and the
        /// new button.
        /// </summary>
        private void radioButtonFPS15_CheckedChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        private void radioButtonFPS30_CheckedChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        private void radioButtonFPS60_CheckedChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        /// <summary>
        /// Scroll fires only for user moves, so the label is refreshed here; for example, dragging
        /// to 70 shows 70.
        /// </summary>
        private void trackBarMasterVolume_Scroll(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
            this.labelMasterVolume.Text = this.trackBarMasterVolume.Value.ToString();

        }

        /// <summary>
        /// Fires on every keystroke, and also when loadIni assigns a stored name that differs from
        /// the current text.
        /// </summary>
        private void textBoxPlayerName_TextChanged(object sender, EventArgs e)
        {
            GameConfig.Forms.MainForm.Instance.GameSettingChanged = true;
        }

        /// <summary>
        /// components is never assigned in this class, so only base.Dispose does work here,
        /// releasing the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
