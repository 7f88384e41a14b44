using System.Windows.Forms;

namespace GameConfig
{
    public partial class thuks_config : Form
    {
        /// <summary>
        /// コンテナ
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Button close_button;
        private Button save_close_button;
        private Button save_button;
        private Button save_startbutton;
        private PictureBox title_logo;
        private CheckBox start_check;
        private Label window_label;
        private ComboBox pad_list;
        private Panel panel2;
        private Label label2;
        private Label label1;
        private Label label4;
        private Label label3;
        /// <summary>
        /// The ten key buttons all sit in panel2 and form one radio group. Checking one unchecks
        /// the previous one, whose CheckedChanged then fires with Checked false.
        /// </summary>
        private RadioButton radio_down;
        private RadioButton radio_left;
        private RadioButton radio_right;
        private RadioButton radio_up;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label8;
        /// <summary>
        /// Each key button's Text is its stored code. Movement buttons default to 100–103 and
        /// action buttons to 0–5. saveKeyConfig parses these texts with int.Parse, so they must
        /// stay numeric.
        /// </summary>
        private RadioButton radio_shot;
        private RadioButton radio_bomb;
        private RadioButton radio_slow;
        private RadioButton radio_pause;
        private RadioButton radio_skip;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label13;
        /// <summary>
        /// The track bar and pad_play both range from 0 to 1000 and start at 600, the same 600
        /// written as the default play value in the key config files.
        /// </summary>
        private TrackBar pad_play_track;
        private Label label16;
        private Label label15;
        private Label label14;
        private NumericUpDown pad_play;
        /// <summary>
        /// The window radios share window_panel as their group, and the designer checks
        /// window_radio3. So exactly one is checked when saveConfigFile picks the size index.
        /// </summary>
        private RadioButton window_radio1;
        private RadioButton window_radio3;
        private RadioButton window_radio2;
        private CheckBox window_check;
        private Panel window_panel;
        private Panel panel1;
        private Label label17;
        private Label label18;
        private RadioButton shader_radio2;
        private RadioButton shader_radio1;
        private RadioButton radio_water;
        private Label label19;
        private CheckBox geometory;
        private ToolTip toolTip1;
        private Panel panel3;
        private Label label22;
        private Label label20;

        /// <summary>
        /// コンポーネントを破棄
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // toolTip1 was created with this.components, so disposing the container disposes it
            // too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コンポーネントを初期化
        /// </summary>
        private void InitializeComponent()
        {
            // コンテナで初期化
            components = new System.ComponentModel.Container();
            // リソース管理も宣言
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(thuks_config));
            this.close_button = new System.Windows.Forms.Button();
            this.save_close_button = new System.Windows.Forms.Button();
            this.save_button = new System.Windows.Forms.Button();
            this.save_startbutton = new System.Windows.Forms.Button();
            this.title_logo = new System.Windows.Forms.PictureBox();
            this.start_check = new System.Windows.Forms.CheckBox();
            this.window_label = new System.Windows.Forms.Label();
            this.pad_list = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radio_water = new System.Windows.Forms.RadioButton();
            this.label19 = new System.Windows.Forms.Label();
            this.pad_play = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.pad_play_track = new System.Windows.Forms.TrackBar();
            this.label13 = new System.Windows.Forms.Label();
            this.radio_shot = new System.Windows.Forms.RadioButton();
            this.radio_bomb = new System.Windows.Forms.RadioButton();
            this.radio_slow = new System.Windows.Forms.RadioButton();
            this.radio_pause = new System.Windows.Forms.RadioButton();
            this.radio_skip = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.radio_down = new System.Windows.Forms.RadioButton();
            this.radio_left = new System.Windows.Forms.RadioButton();
            this.radio_right = new System.Windows.Forms.RadioButton();
            this.radio_up = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.window_radio1 = new System.Windows.Forms.RadioButton();
            this.window_radio3 = new System.Windows.Forms.RadioButton();
            this.window_radio2 = new System.Windows.Forms.RadioButton();
            this.window_check = new System.Windows.Forms.CheckBox();
            this.window_panel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.shader_radio2 = new System.Windows.Forms.RadioButton();
            this.shader_radio1 = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.geometory = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.title_logo)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pad_play)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pad_play_track)).BeginInit();
            this.window_panel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // close_button
            // 
            this.close_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.close_button.Location = new System.Drawing.Point(5, 400);
            this.close_button.Name = "close_button";
            this.close_button.Size = new System.Drawing.Size(143, 30);
            this.close_button.TabIndex = 0;
            this.close_button.Text = "保存せずに終了";
            this.close_button.UseVisualStyleBackColor = true;
            this.close_button.Click += new System.EventHandler(this.close_button_Click);
            // 
            // save_close_button
            // 
            this.save_close_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.save_close_button.Location = new System.Drawing.Point(318, 400);
            this.save_close_button.Name = "save_close_button";
            this.save_close_button.Size = new System.Drawing.Size(143, 30);
            this.save_close_button.TabIndex = 1;
            this.save_close_button.Text = "保存して終了";
            this.save_close_button.UseVisualStyleBackColor = true;
            this.save_close_button.Click += new System.EventHandler(this.save_close_button_Click);
            // 
            // save_button
            // 
            this.save_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.save_button.Location = new System.Drawing.Point(162, 400);
            this.save_button.Name = "save_button";
            this.save_button.Size = new System.Drawing.Size(143, 30);
            this.save_button.TabIndex = 3;
            this.save_button.Text = "保存";
            this.save_button.UseVisualStyleBackColor = true;
            this.save_button.Click += new System.EventHandler(this.save_button_Click);
            // 
            // save_startbutton
            // 
            this.save_startbutton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.save_startbutton.Location = new System.Drawing.Point(475, 400);
            this.save_startbutton.Name = "save_startbutton";
            this.save_startbutton.Size = new System.Drawing.Size(143, 30);
            this.save_startbutton.TabIndex = 4;
            this.save_startbutton.Text = "保存してゲームを起動";
            this.save_startbutton.UseVisualStyleBackColor = true;
            this.save_startbutton.Click += new System.EventHandler(this.save_startbutton_Click);
            // 
            // title_logo
            // 
            this.title_logo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.title_logo.Image = ((System.Drawing.Image)(resources.GetObject("title_logo.Image")));
            this.title_logo.ImageLocation = "";
            this.title_logo.Location = new System.Drawing.Point(29, 344);
            this.title_logo.Name = "title_logo";
            this.title_logo.Size = new System.Drawing.Size(154, 50);
            this.title_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.title_logo.TabIndex = 5;
            this.title_logo.TabStop = false;
            this.title_logo.WaitOnLoad = true;
            this.title_logo.Click += new System.EventHandler(this.title_logo_Click);
            // 
            // start_check
            // 
            this.start_check.AutoSize = true;
            this.start_check.Checked = true;
            this.start_check.CheckState = System.Windows.Forms.CheckState.Checked;
            this.start_check.Cursor = System.Windows.Forms.Cursors.Hand;
            this.start_check.Location = new System.Drawing.Point(327, 372);
            this.start_check.Name = "start_check";
            this.start_check.Size = new System.Drawing.Size(291, 22);
            this.start_check.TabIndex = 6;
            this.start_check.Text = "ゲーム起動時に毎回コンフィグアプリを起動する";
            this.start_check.UseVisualStyleBackColor = true;
            // 
            // window_label
            // 
            this.window_label.AutoSize = true;
            this.window_label.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.window_label.Location = new System.Drawing.Point(26, 9);
            this.window_label.Name = "window_label";
            this.window_label.Size = new System.Drawing.Size(104, 18);
            this.window_label.TabIndex = 9;
            this.window_label.Text = "ウィンドウモード";
            // 
            // pad_list
            // 
            this.pad_list.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pad_list.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pad_list.FormattingEnabled = true;
            this.pad_list.Location = new System.Drawing.Point(18, 26);
            this.pad_list.Name = "pad_list";
            this.pad_list.Size = new System.Drawing.Size(345, 26);
            this.pad_list.TabIndex = 10;
            this.pad_list.SelectedIndexChanged += new System.EventHandler(this.pad_list_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.radio_water);
            this.panel2.Controls.Add(this.label19);
            this.panel2.Controls.Add(this.pad_play);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.pad_play_track);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.radio_shot);
            this.panel2.Controls.Add(this.radio_bomb);
            this.panel2.Controls.Add(this.radio_slow);
            this.panel2.Controls.Add(this.radio_pause);
            this.panel2.Controls.Add(this.radio_skip);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.radio_down);
            this.panel2.Controls.Add(this.radio_left);
            this.panel2.Controls.Add(this.radio_right);
            this.panel2.Controls.Add(this.radio_up);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.pad_list);
            this.panel2.Location = new System.Drawing.Point(230, 18);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(382, 348);
            this.panel2.TabIndex = 11;
            // 
            // radio_water
            // 
            this.radio_water.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_water.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_water.Location = new System.Drawing.Point(275, 136);
            this.radio_water.Name = "radio_water";
            this.radio_water.Size = new System.Drawing.Size(88, 26);
            this.radio_water.TabIndex = 106;
            this.radio_water.TabStop = true;
            this.radio_water.Text = "2";
            this.radio_water.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_water.UseVisualStyleBackColor = true;
            this.radio_water.CheckedChanged += new System.EventHandler(this.radio_water_CheckedChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label19.Location = new System.Drawing.Point(169, 140);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(104, 18);
            this.label19.TabIndex = 105;
            this.label19.Text = "満水御礼状態移行";
            // 
            // pad_play
            // 
            this.pad_play.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pad_play.Location = new System.Drawing.Point(18, 298);
            this.pad_play.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.pad_play.Name = "pad_play";
            this.pad_play.Size = new System.Drawing.Size(120, 25);
            this.pad_play.TabIndex = 13;
            this.pad_play.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.pad_play.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.pad_play.ValueChanged += new System.EventHandler(this.pad_play_ValueChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label16.Location = new System.Drawing.Point(242, 328);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 18);
            this.label16.TabIndex = 104;
            this.label16.Text = "500";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label15.Location = new System.Drawing.Point(341, 328);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(36, 18);
            this.label15.TabIndex = 103;
            this.label15.Text = "1000";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label14.Location = new System.Drawing.Point(156, 328);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(15, 18);
            this.label14.TabIndex = 102;
            this.label14.Text = "0";
            // 
            // pad_play_track
            // 
            this.pad_play_track.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pad_play_track.Location = new System.Drawing.Point(149, 298);
            this.pad_play_track.Maximum = 1000;
            this.pad_play_track.Name = "pad_play_track";
            this.pad_play_track.Size = new System.Drawing.Size(214, 45);
            this.pad_play_track.TabIndex = 100;
            this.pad_play_track.TickFrequency = 100;
            this.pad_play_track.Value = 600;
            this.pad_play_track.Scroll += new System.EventHandler(this.pad_play_track_Scroll);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label13.Location = new System.Drawing.Point(15, 272);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(128, 18);
            this.label13.TabIndex = 34;
            this.label13.Text = "アナログパッドの遊び";
            // 
            // radio_shot
            // 
            this.radio_shot.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_shot.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_shot.Location = new System.Drawing.Point(275, 76);
            this.radio_shot.Name = "radio_shot";
            this.radio_shot.Size = new System.Drawing.Size(88, 26);
            this.radio_shot.TabIndex = 33;
            this.radio_shot.TabStop = true;
            this.radio_shot.Text = "0";
            this.radio_shot.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_shot.UseVisualStyleBackColor = true;
            this.radio_shot.CheckedChanged += new System.EventHandler(this.radio_shot_CheckedChanged);
            // 
            // radio_bomb
            // 
            this.radio_bomb.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_bomb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_bomb.Location = new System.Drawing.Point(275, 106);
            this.radio_bomb.Name = "radio_bomb";
            this.radio_bomb.Size = new System.Drawing.Size(88, 26);
            this.radio_bomb.TabIndex = 32;
            this.radio_bomb.TabStop = true;
            this.radio_bomb.Text = "1";
            this.radio_bomb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_bomb.UseVisualStyleBackColor = true;
            this.radio_bomb.CheckedChanged += new System.EventHandler(this.radio_bomb_CheckedChanged);
            // 
            // radio_slow
            // 
            this.radio_slow.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_slow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_slow.Location = new System.Drawing.Point(275, 166);
            this.radio_slow.Name = "radio_slow";
            this.radio_slow.Size = new System.Drawing.Size(88, 26);
            this.radio_slow.TabIndex = 31;
            this.radio_slow.TabStop = true;
            this.radio_slow.Text = "3";
            this.radio_slow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_slow.UseVisualStyleBackColor = true;
            this.radio_slow.CheckedChanged += new System.EventHandler(this.radio_slow_CheckedChanged);
            // 
            // radio_pause
            // 
            this.radio_pause.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_pause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_pause.Location = new System.Drawing.Point(275, 196);
            this.radio_pause.Name = "radio_pause";
            this.radio_pause.Size = new System.Drawing.Size(88, 26);
            this.radio_pause.TabIndex = 30;
            this.radio_pause.TabStop = true;
            this.radio_pause.Text = "4";
            this.radio_pause.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_pause.UseVisualStyleBackColor = true;
            this.radio_pause.CheckedChanged += new System.EventHandler(this.radio_pause_CheckedChanged);
            // 
            // radio_skip
            // 
            this.radio_skip.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_skip.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_skip.Location = new System.Drawing.Point(275, 226);
            this.radio_skip.Name = "radio_skip";
            this.radio_skip.Size = new System.Drawing.Size(88, 26);
            this.radio_skip.TabIndex = 29;
            this.radio_skip.TabStop = true;
            this.radio_skip.Text = "5";
            this.radio_skip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_skip.UseVisualStyleBackColor = true;
            this.radio_skip.CheckedChanged += new System.EventHandler(this.radio_skip_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label12.Location = new System.Drawing.Point(169, 200);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(44, 18);
            this.label12.TabIndex = 28;
            this.label12.Text = "ポーズ";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label11.Location = new System.Drawing.Point(169, 170);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 18);
            this.label11.TabIndex = 27;
            this.label11.Text = "低速移動";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label10.Location = new System.Drawing.Point(169, 110);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(102, 18);
            this.label10.TabIndex = 26;
            this.label10.Text = "ボム(キャンセル)";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label9.Location = new System.Drawing.Point(169, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 18);
            this.label9.TabIndex = 25;
            this.label9.Text = "ショット(決定)";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label8.Location = new System.Drawing.Point(169, 230);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 18);
            this.label8.TabIndex = 24;
            this.label8.Text = "会話スキップ";
            // 
            // radio_down
            // 
            this.radio_down.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_down.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_down.Location = new System.Drawing.Point(68, 106);
            this.radio_down.Name = "radio_down";
            this.radio_down.Size = new System.Drawing.Size(88, 26);
            this.radio_down.TabIndex = 23;
            this.radio_down.TabStop = true;
            this.radio_down.Text = "101";
            this.radio_down.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_down.UseVisualStyleBackColor = true;
            this.radio_down.CheckedChanged += new System.EventHandler(this.radio_down_CheckedChanged);
            // 
            // radio_left
            // 
            this.radio_left.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_left.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_left.Location = new System.Drawing.Point(68, 136);
            this.radio_left.Name = "radio_left";
            this.radio_left.Size = new System.Drawing.Size(88, 26);
            this.radio_left.TabIndex = 22;
            this.radio_left.TabStop = true;
            this.radio_left.Text = "102";
            this.radio_left.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_left.UseVisualStyleBackColor = true;
            this.radio_left.CheckedChanged += new System.EventHandler(this.radio_left_CheckedChanged);
            // 
            // radio_right
            // 
            this.radio_right.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_right.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_right.Location = new System.Drawing.Point(68, 166);
            this.radio_right.Name = "radio_right";
            this.radio_right.Size = new System.Drawing.Size(88, 26);
            this.radio_right.TabIndex = 21;
            this.radio_right.TabStop = true;
            this.radio_right.Text = "103";
            this.radio_right.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_right.UseVisualStyleBackColor = true;
            this.radio_right.CheckedChanged += new System.EventHandler(this.radio_right_CheckedChanged);
            // 
            // radio_up
            // 
            this.radio_up.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_up.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radio_up.Location = new System.Drawing.Point(68, 76);
            this.radio_up.Name = "radio_up";
            this.radio_up.Size = new System.Drawing.Size(88, 26);
            this.radio_up.TabIndex = 20;
            this.radio_up.TabStop = true;
            this.radio_up.Text = "100";
            this.radio_up.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radio_up.UseVisualStyleBackColor = true;
            this.radio_up.CheckedChanged += new System.EventHandler(this.radio_up_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label7.Location = new System.Drawing.Point(18, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 18);
            this.label7.TabIndex = 19;
            this.label7.Text = "左移動";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label6.Location = new System.Drawing.Point(18, 110);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 18);
            this.label6.TabIndex = 18;
            this.label6.Text = "下移動";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label5.Location = new System.Drawing.Point(18, 170);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 18);
            this.label5.TabIndex = 17;
            this.label5.Text = "右移動";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label4.Location = new System.Drawing.Point(18, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 18);
            this.label4.TabIndex = 16;
            this.label4.Text = "上移動";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label3.Location = new System.Drawing.Point(17, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(346, 18);
            this.label3.TabIndex = 15;
            this.label3.Text = "キーコンフィグ (ボックス内クリック後パッド入力で設定可能)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label2.Location = new System.Drawing.Point(15, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 18);
            this.label2.TabIndex = 13;
            this.label2.Text = "使用するゲームパッド";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(490, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 18);
            this.label1.TabIndex = 12;
            this.label1.Text = "ゲームパッド設定";
            // 
            // window_radio1
            // 
            this.window_radio1.AutoSize = true;
            this.window_radio1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.window_radio1.Location = new System.Drawing.Point(16, 11);
            this.window_radio1.Name = "window_radio1";
            this.window_radio1.Size = new System.Drawing.Size(78, 22);
            this.window_radio1.TabIndex = 0;
            this.window_radio1.Text = "640×480";
            this.window_radio1.UseVisualStyleBackColor = true;
            // 
            // window_radio3
            // 
            this.window_radio3.AutoSize = true;
            this.window_radio3.Checked = true;
            this.window_radio3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.window_radio3.Location = new System.Drawing.Point(16, 67);
            this.window_radio3.Name = "window_radio3";
            this.window_radio3.Size = new System.Drawing.Size(85, 22);
            this.window_radio3.TabIndex = 1;
            this.window_radio3.TabStop = true;
            this.window_radio3.Text = "1280×960";
            this.window_radio3.UseVisualStyleBackColor = true;
            // 
            // window_radio2
            // 
            this.window_radio2.AutoSize = true;
            this.window_radio2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.window_radio2.Location = new System.Drawing.Point(16, 39);
            this.window_radio2.Name = "window_radio2";
            this.window_radio2.Size = new System.Drawing.Size(78, 22);
            this.window_radio2.TabIndex = 2;
            this.window_radio2.Text = "960×720";
            this.window_radio2.UseVisualStyleBackColor = true;
            // 
            // window_check
            // 
            this.window_check.AutoSize = true;
            this.window_check.Location = new System.Drawing.Point(16, 96);
            this.window_check.Name = "window_check";
            this.window_check.Size = new System.Drawing.Size(171, 22);
            this.window_check.TabIndex = 3;
            this.window_check.Text = "フルスクリーンで起動する";
            this.window_check.UseVisualStyleBackColor = true;
            // 
            // window_panel
            // 
            this.window_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.window_panel.Controls.Add(this.window_check);
            this.window_panel.Controls.Add(this.window_radio2);
            this.window_panel.Controls.Add(this.window_radio3);
            this.window_panel.Controls.Add(this.window_radio1);
            this.window_panel.Location = new System.Drawing.Point(12, 18);
            this.window_panel.Name = "window_panel";
            this.window_panel.Size = new System.Drawing.Size(196, 131);
            this.window_panel.TabIndex = 8;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.shader_radio2);
            this.panel1.Controls.Add(this.shader_radio1);
            this.panel1.Location = new System.Drawing.Point(12, 162);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(196, 74);
            this.panel1.TabIndex = 13;
            // 
            // shader_radio2
            // 
            this.shader_radio2.AutoSize = true;
            this.shader_radio2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.shader_radio2.Location = new System.Drawing.Point(16, 38);
            this.shader_radio2.Name = "shader_radio2";
            this.shader_radio2.Size = new System.Drawing.Size(132, 22);
            this.shader_radio2.TabIndex = 1;
            this.shader_radio2.Text = "シェーダモデル 5.x";
            this.toolTip1.SetToolTip(this.shader_radio2, "シェーダモデル5.0以上のビデオカードをお持ちの場合は、\r\nこちらを選択すると" +
        "ゲームの性能が向上する場合があります。");
            this.shader_radio2.UseVisualStyleBackColor = true;
            // 
            // shader_radio1
            // 
            this.shader_radio1.AutoSize = true;
            this.shader_radio1.Checked = true;
            this.shader_radio1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.shader_radio1.Location = new System.Drawing.Point(16, 10);
            this.shader_radio1.Name = "shader_radio1";
            this.shader_radio1.Size = new System.Drawing.Size(132, 22);
            this.shader_radio1.TabIndex = 0;
            this.shader_radio1.TabStop = true;
            this.shader_radio1.Text = "シェーダモデル 4.x";
            this.toolTip1.SetToolTip(this.shader_radio1, "シェーダモデル5.0以上のビデオカードをお持ちでない場合は、\r\n必ずこちらを選択してくだ" +
        "さい。");
            this.shader_radio1.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label17.Location = new System.Drawing.Point(26, 152);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(116, 18);
            this.label17.TabIndex = 15;
            this.label17.Text = "シェーダモデル選択";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label18.Location = new System.Drawing.Point(26, 239);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(0, 18);
            this.label18.TabIndex = 16;
            // 
            // geometory
            // 
            this.geometory.AutoSize = true;
            this.geometory.Location = new System.Drawing.Point(16, 10);
            this.geometory.Name = "geometory";
            this.geometory.Size = new System.Drawing.Size(171, 22);
            this.geometory.TabIndex = 17;
            this.geometory.Text = "ジオメトリシェーダを利用";
            this.toolTip1.SetToolTip(this.geometory, "ONにするとゲームの性能が向上する可能性があります。\r\n環境によっては正常に描画がされな" +
        "くなることがありますのでご注意ください。");
            this.geometory.UseVisualStyleBackColor = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 12000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label22);
            this.panel3.Controls.Add(this.geometory);
            this.panel3.Location = new System.Drawing.Point(12, 249);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(196, 89);
            this.panel3.TabIndex = 14;
            this.toolTip1.SetToolTip(this.panel3, "シェーダモデル5.0以上のビデオカードをお持ちの場合は、シェーダモデル5.xを選択するとゲー" +
        "ムの性能が向上する可能性があります。");
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(31, 50);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(128, 18);
            this.label22.TabIndex = 19;
            this.label22.Text = "製品版で項目追加予定";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label20.Location = new System.Drawing.Point(26, 239);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(56, 18);
            this.label20.TabIndex = 17;
            this.label20.Text = "描画設定";
            // 
            // thuks_config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(624, 441);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.window_label);
            this.Controls.Add(this.window_panel);
            this.Controls.Add(this.start_check);
            this.Controls.Add(this.title_logo);
            this.Controls.Add(this.save_startbutton);
            this.Controls.Add(this.save_button);
            this.Controls.Add(this.save_close_button);
            this.Controls.Add(this.close_button);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "thuks_config";
            this.Text = "東方雨仰石_Config";
            this.Shown += new System.EventHandler(this.load_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.title_logo)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pad_play)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pad_play_track)).EndInit();
            this.window_panel.ResumeLayout(false);
            this.window_panel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
