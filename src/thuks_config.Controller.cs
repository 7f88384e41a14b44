/*
 * Runs the gamepad key configuration for the form: it sets up ten binding radio buttons, creates a
 * binary config file for each input backend, detects pads through DirectInput first and XInput
 * only when DirectInput finds none, and loads the saved bindings for the detected backend.
 * Checking a binding radio button starts a polling loop on a background delegate thread, which
 * waits for a pad button or stick direction. When it sees one, it swaps the code with whichever
 * other binding already held it, writes the result back through UI-thread setters, and checks the
 * next radio button, which starts the next capture. The loops share threadRunID, so a newer
 * capture stops older ones. They also share pushCounts and pushMoveCounts, which let a held input
 * register only once. saveKeyConfig writes the same layout that loadkeyConfig reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.Remoting.Messaging;
using SharpDX.DirectInput;
using SharpDX.XInput;

namespace GameConfig
{
    public partial class thuks_config : Form
    {
        #region Controller用
        /// <summary>
        /// Controller初期化
        /// </summary>
        private void initController()
        {
            // The order of this list is the binding order everywhere: it is the order of the ints
            // in the config file, the order nextButton steps through, and the set changeKey
            // searches. Indexes 0 to 3 are the directions and 4 to 9 are the buttons.
            this.keyConfigs = new List<RadioButton>();
            this.keyConfigs.Add(this.radio_up);
            this.keyConfigs.Add(this.radio_down);
            this.keyConfigs.Add(this.radio_left);
            this.keyConfigs.Add(this.radio_right);
            this.keyConfigs.Add(this.radio_shot);
            this.keyConfigs.Add(this.radio_bomb);
            this.keyConfigs.Add(this.radio_water);
            this.keyConfigs.Add(this.radio_slow);
            this.keyConfigs.Add(this.radio_pause);
            this.keyConfigs.Add(this.radio_skip);
            // Creates a file only when it is missing. The layout is ten ints taken from the
            // current radio texts, then 600, then an int name length, then the length-prefixed
            // name string. The cfgdata folder must already exist, and every radio text must parse
            // as an int.
            if (!File.Exists(@"cfgdata/keyconfig_DI.cfg"))
            {
                // File.Create returns an open stream, and closing it at once releases the file so
                // OpenWrite below can open it.
                File.Create(@"cfgdata/keyconfig_DI.cfg").Close();

                using (Stream st = File.OpenWrite(@"cfgdata/keyconfig_DI.cfg"))
                using (BinaryWriter bw = new BinaryWriter(st))
                {
                    for (int i = 0; i < this.keyConfigs.Count; i++)
                    {
                        bw.Write(int.Parse(this.keyConfigs[i].Text));
                    }
                    // 600 fills the eleventh int slot, which loadkeyConfig later copies into
                    // pad_play.
                    bw.Write(600);
                    string padName = "";
                    // This explicit length is the twelfth int, and loadkeyConfig skips it.
                    // BinaryWriter.Write(string) adds its own length prefix, so the empty name
                    // becomes a single zero byte and reads back as "". That sends the loader into
                    // its default-writing branch.
                    bw.Write(padName.Length);
                    bw.Write(padName);
                }
            }

            // The XInput file has the same layout as the DirectInput file, so each backend keeps
            // its own bindings.
            if (!File.Exists(@"cfgdata/keyconfig_XI.cfg"))
            {
                File.Create(@"cfgdata/keyconfig_XI.cfg").Close();
                using (Stream st = File.OpenWrite(@"cfgdata/keyconfig_XI.cfg"))
                using (BinaryWriter bw = new BinaryWriter(st))
                {
                    for (int i = 0; i < this.keyConfigs.Count; i++)
                    {
                        bw.Write(int.Parse(this.keyConfigs[i].Text));
                    }
                    bw.Write(600);
                    string padName = "";
                    bw.Write(padName.Length);
                    bw.Write(padName);
                }
            }

            // Both searches add entries to pad_list and return the list's total count. XInput is
            // queried only when DirectInput lists nothing, so the list never mixes the two kinds
            // of entry.
            if (searchControllerByDirectInput() == 0)
            {
                // DirectInputコントローラー無
                if (searchControllerByXInput() == 0)
                {
                    // コントローラー無
                    this.pad_list.Enabled = false;
                    // Returning here skips loadkeyConfig and device setup, so this code assigns
                    // neither joystick nor controller, and every binding control stays disabled.
                    this.radio_up.Enabled = false;
                    this.radio_down.Enabled = false;
                    this.radio_left.Enabled = false;
                    this.radio_right.Enabled = false;
                    this.radio_shot.Enabled = false;
                    this.radio_bomb.Enabled = false;
                    this.radio_water.Enabled = false;
                    this.radio_slow.Enabled = false;
                    this.radio_pause.Enabled = false;
                    this.radio_skip.Enabled = false;
                    this.pad_play.Enabled = false;
                    this.pad_play_track.Enabled = false;
                    return;
                }
            }
            else
            {
                // DirectInput
                this.directInputFlag = true;
            }

            // directInputFlag is true only when DirectInput found a device, so every later load,
            // save and capture uses this backend's file.
            if (this.directInputFlag)
            {
                // DirectInput
                this.keyConfigFileName = @"cfgdata/keyconfig_DI.cfg";
            }
            else
            {
                // XInput
                this.keyConfigFileName = @"cfgdata/keyconfig_XI.cfg";
            }

            // キーコンフィグロード
            loadkeyConfig();

            // The device is opened after loading because loadkeyConfig needs only the names in
            // pad_list. Opening it afterwards also sizes pushCounts before any capture can start.
            if (this.directInputFlag)
            {
                // DirectInput
                getJoyStickByDirectInput();
            }
            else
            {
                // XInput
                getControllerByXInput();
            }

            // パッド1を選択
            this.pad_list.SelectedIndex = 0;
        }

        /// <summary>
        /// コントローラー切替クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pad_list_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every handler below branches on directInputFlag in the same way, so the backend
            // fixed in initController decides all capture paths.
            if (this.directInputFlag)
            {
                // DirectInput
                pad_list_SelectedIndexChangedByDirectInput();
            }
            else
            {
                // XInput
                pad_list_SelectedIndexChangedByXInput();
            }
        }

        /// <summary>
        /// 上キーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_up_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires when a radio button is unchecked, so only the checked
            // state starts a capture. The id passed matches the button's index in keyConfigs, and
            // ids 0 to 3 use the stick-direction loop.
            if (this.radio_up.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeForMoveByDirectInput(0, this.radio_up);
                }
                else
                {
                    // XInput
                    keyConfigInvokeForMoveByXInput(0, this.radio_up);
                }
            }
        }

        /// <summary>
        /// 下キーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_down_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radio_down.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeForMoveByDirectInput(1, this.radio_down);
                }
                else
                {
                    // XInput
                    keyConfigInvokeForMoveByXInput(1, this.radio_down);
                }
            }
        }

        /// <summary>
        /// 左キーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_left_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radio_left.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeForMoveByDirectInput(2, this.radio_left);
                }
                else
                {
                    // XInput
                    keyConfigInvokeForMoveByXInput(2, this.radio_left);
                }
            }
        }

        /// <summary>
        /// 右キーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_right_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radio_right.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeForMoveByDirectInput(3, this.radio_right);
                }
                else
                {
                    // XInput
                    keyConfigInvokeForMoveByXInput(3, this.radio_right);
                }
            }
        }

        /// <summary>
        /// ショットキーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_shot_CheckedChanged(object sender, EventArgs e)
        {
            // Ids 4 to 9 use the button loop, which stores the pressed button's index as the code.
            if (this.radio_shot.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeByDirectInput(4, this.radio_shot);
                }
                else
                {
                    // XInput
                    keyConfigInvokeByXInput(4, this.radio_shot);
                }
            }
        }

        /// <summary>
        /// ボムキーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_bomb_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radio_bomb.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeByDirectInput(5, this.radio_bomb);
                }
                else
                {
                    // XInput
                    keyConfigInvokeByXInput(5, this.radio_bomb);
                }
            }
        }

        /// <summary>
        /// 満水御礼キーキーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_water_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radio_water.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeByDirectInput(6, this.radio_water);
                }
                else
                {
                    // XInput
                    keyConfigInvokeByXInput(6, this.radio_water);
                }
            }
        }

        /// <summary>
        /// 低速移動キーキーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_slow_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radio_slow.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeByDirectInput(7, this.radio_slow);
                }
                else
                {
                    // XInput
                    keyConfigInvokeByXInput(7, this.radio_slow);
                }
            }
        }

        /// <summary>
        /// ポーズキーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_pause_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radio_pause.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeByDirectInput(8, this.radio_pause);
                }
                else
                {
                    // XInput
                    keyConfigInvokeByXInput(8, this.radio_pause);
                }
            }
        }

        /// <summary>
        /// 会話スキップキーコンフィグ設定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radio_skip_CheckedChanged(object sender, EventArgs e)
        {
            // Skip is last in keyConfigs, so after its capture nextButton unchecks it and the
            // chain of captures ends.
            if (this.radio_skip.Checked)
            {
                if (this.directInputFlag)
                {
                    // DirectInput
                    keyConfigInvokeByDirectInput(9, this.radio_skip);
                }
                else
                {
                    // XInput
                    keyConfigInvokeByXInput(9, this.radio_skip);
                }
            }
        }

        /// <summary>
        /// チェック設定デリゲート
        /// </summary>
        private delegate void SetCheckedCallback(RadioButton target, bool flag);

        /// <summary>
        /// 非同期スレッド→メインスレッド呼出しキーコンフィグ
        /// </summary>
        /// <param name="target"></param>
        /// <param name="text"></param>
        private static void setText(RadioButton target, string text)
        {
            // Capture loops call this from a worker thread. Invoke blocks that thread until the UI
            // thread runs the recursive call, where InvokeRequired is false and the else branch
            // sets the text.
            if (target.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(setText);
                target.Invoke(d, new object[] { target, text });
            }
            else
            {
                target.Text = text;
            }
        }

        /// <summary>
        /// 非同期スレッド→メインスレッド呼出しチェック
        /// </summary>
        /// <param name="target"></param>
        /// <param name="flag"></param>
        private static void setChecked(RadioButton target, bool flag)
        {
            // Setting Checked to true on the UI thread raises that button's CheckedChanged, and
            // that handler starts the next capture.
            if (target.InvokeRequired)
            {
                SetCheckedCallback d = new SetCheckedCallback(setChecked);
                target.Invoke(d, new object[] { target, flag });
            }
            else
            {
                target.Checked = flag;
            }
        }

        /// <summary>
        /// テキスト設定デリゲート
        /// </summary>
        private delegate void SetTextCallback(RadioButton target, string text);

        /// <summary>
        /// キーコンフィグ入替
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string changeKey(RadioButton target, int id)
        {
            // 一致するコンフィグから呼出し
            for (int i = 0; i < this.keyConfigs.Count; i++)
            {
                // This looks for another binding already showing the new code and gives it the
                // target's old code, which keeps the codes unique. For example, up shows "100" and
                // down shows "101". Capturing up with code 101 sets down to "100", and the caller
                // then sets up to "101".
                if ((this.keyConfigs[i] != target)
                    && (this.keyConfigs[i].Text == id.ToString()))
                {
                    string backupText = this.keyConfigs[i].Text;
                    setText(this.keyConfigs[i], target.Text);
                    return backupText;
                }
            }
            // Both paths return id as text, because a match's text already equals id.ToString().
            return id.ToString();
        }

        /// <summary>
        /// 次ボタン選択
        /// </summary>
        /// <param name="target"></param>
        private void nextButton(RadioButton target)
        {
            // This runs on the worker thread after an assignment and moves the checked state along
            // keyConfigs order.
            for (int i = 0; i < this.keyConfigs.Count; i++)
            {
                if (this.keyConfigs[i] == target)
                {
                    // Index 9 (skip) has no successor, so unchecking it stops further captures.
                    if (i == this.keyConfigs.Count - 1)
                    {
                        // 全部入替終わったら消灯
                        setChecked(this.keyConfigs[i], false);
                    }
                    else
                    {
                        // 次の入替スイッチON
                        setChecked(this.keyConfigs[i + 1], true);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// キーコンフィグロード
        /// </summary>
        private void loadkeyConfig()
        {
            // padName stays "" if the file cannot be read, which leads to the default-writing
            // branch below.
            string padName = "";
            try
            {
                using (Stream st = File.OpenRead(this.keyConfigFileName))
                using (BinaryReader br = new BinaryReader(st, Encoding.GetEncoding("Shift_JIS")))
                {
                    // Twelve ints are skipped: ten bindings, the pad_play value and the explicit
                    // name length. That leaves the stream at the length-prefixed name.
                    for (int i = 0; i < 12; i++)
                    {
                        br.ReadInt32();
                    }
                    padName = br.ReadString();
                }
            }
            catch
            {
                // Failures are ignored here, so a missing or short file is treated like one with
                // no saved pad name.
                ;
            }

            // A saved name is applied only when one of the detected pads shows the same text.
            if (padName != "")
            {
                for (int i = 0; i < this.pad_list.Items.Count; i++)
                {
                    string name = (string)this.pad_list.Items[i];
                    if (name == padName)
                    {
                        this.pad_list.SelectedIndex = i;
                        // The file is reopened to read the ints from the start after the pad has
                        // been selected.
                        using (Stream st = File.OpenRead(this.keyConfigFileName))
                        using (BinaryReader br = new BinaryReader(st, Encoding.GetEncoding("Shift_JIS")))
                        {
                            this.radio_up.Text = br.ReadInt32().ToString();
                            this.radio_down.Text = br.ReadInt32().ToString();
                            this.radio_left.Text = br.ReadInt32().ToString();
                            this.radio_right.Text = br.ReadInt32().ToString();
                            this.radio_shot.Text = br.ReadInt32().ToString();
                            this.radio_bomb.Text = br.ReadInt32().ToString();
                            this.radio_water.Text = br.ReadInt32().ToString();
                            this.radio_slow.Text = br.ReadInt32().ToString();
                            this.radio_pause.Text = br.ReadInt32().ToString();
                            this.radio_skip.Text = br.ReadInt32().ToString();
                            // The eleventh int goes to pad_play. The twelfth, the name length, is
                            // not read here.
                            this.pad_play.Text = br.ReadInt32().ToString();
                        }
                        // Only the first matching entry is used. If nothing matches, the radio
                        // texts keep their current values and the file is left as it is.
                        break;
                    }
                }
            }
            else
            {
                // pad_list has at least one item here, because initController returns early when
                // no pad is found. Only the file is written, and the radio texts keep their
                // current values.
                this.pad_list.SelectedIndex = 0;
                string name = (string)this.pad_list.Items[0];
                using (FileStream st = File.OpenWrite(this.keyConfigFileName))
                using (BinaryWriter bw = new BinaryWriter(st, Encoding.GetEncoding("Shift_JIS")))
                {
                    // Codes 100 to 103 are the up, down, left and right stick codes that the move
                    // capture loops produce.
                    bw.Write(100);
                    bw.Write(101);
                    bw.Write(102);
                    bw.Write(103);
                    // Codes 0 to 5 are button indexes for shot, bomb, water, slow, pause and skip,
                    // in keyConfigs order.
                    bw.Write(0);
                    bw.Write(1);
                    bw.Write(2);
                    bw.Write(3);
                    bw.Write(4);
                    bw.Write(5);
                    bw.Write(600);
                    // The same name-length int and length-prefixed name trailer as the seeded
                    // files, so loadkeyConfig finds this name on its next run.
                    bw.Write(name.Length);
                    bw.Write(name);
                }
            }
        }

        /// <summary>
        /// キーコンフィグセーブ
        /// </summary>
        private void saveKeyConfig()
        {
            // Writes the layout loadkeyConfig expects: ten bindings in keyConfigs order, pad_play,
            // the name length, then the name. Every text must parse as an int.
            using (FileStream st = File.OpenWrite(this.keyConfigFileName))
            using (BinaryWriter bw = new BinaryWriter(st, Encoding.GetEncoding("Shift_JIS")))
            {
                for (int i = 0; i < this.keyConfigs.Count; i++)
                {
                    bw.Write(int.Parse(this.keyConfigs[i].Text));
                }
                bw.Write(int.Parse(this.pad_play.Text));
                // A pad must be selected, because an index of -1 would throw.
                string name = (string)this.pad_list.Items[this.pad_list.SelectedIndex];
                bw.Write(name.Length);
                bw.Write(name);
            }
        }

        #region DirectInput用
        /// <summary>
        /// DirectInput検索
        /// </summary>
        private int searchControllerByDirectInput()
        {
            // DirectInput生成
            this.directInput = new DirectInput();

            // DirectInput列挙
            foreach (var device in this.directInput.GetDevices(DeviceType.Joystick, DeviceEnumerationFlags.AttachedOnly))
            {
                // The product name is both what the user sees and the key that later lookups
                // match, so identical pads give identical entries.
                this.pad_list.Items.Add(device.ProductName);
            }
            // The count includes any items pad_list already held.
            return this.pad_list.Items.Count;
        }

        /// <summary>
        /// 使用するゲームパッド選択
        /// </summary>
        private void getJoyStickByDirectInput()
        {
            int index = 0;
            // DirectInput列挙
            foreach (var device in this.directInput.GetDevices(DeviceType.Joystick, DeviceEnumerationFlags.AttachedOnly))
            {
                // This pairs the enumeration order with the list order, and the first device whose
                // name matches its slot is opened.
                string name = (string)this.pad_list.Items[index];
                if (device.ProductName == name)
                {
                    // DirectInputコントローラー生成
                    this.joystick = new Joystick(this.directInput, device.InstanceGuid);

                    // 操作開始
                    this.joystick.Acquire();

                    // 使用デバイスから入力状況を更新
                    this.joystick.Poll();

                    // パッドの状態を取得する
                    JoystickState state = this.joystick.GetCurrentState();

                    // ボタン検知用バッファー確保
                    this.pushCounts = new int[state.Buttons.Length];
                    // pushCounts has one slot per reported button, so WaitPushKeyByDirectInput can
                    // index it by button number.
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// 使用するゲームパッド選択
        /// </summary>
        private void pad_list_SelectedIndexChangedByDirectInput()
        {
            // The loop does not break, so with duplicate names the last matching device wins. The
            // new joystick is not acquired here, because the capture loops call Acquire on every
            // pass.
            string name = (string)this.pad_list.Items[this.pad_list.SelectedIndex];
            // DirectInput列挙
            foreach (var device in this.directInput.GetDevices(DeviceType.Joystick, DeviceEnumerationFlags.AttachedOnly))
            {
                if (device.ProductName == name)
                {
                    // DirectInputコントローラー生成
                    this.joystick = new Joystick(this.directInput, device.InstanceGuid);
                }
            }
        }

        /// <summary>
        /// 非同期スレッド呼出し移動キー
        /// </summary>
        private delegate void ThreadMethodDelegateByDirectInput(Joystick joystick, RadioButton target, int id);

        /// <summary>
        /// 登録スレッド呼出し移動キー
        /// </summary>
        private void keyConfigInvokeForMoveByDirectInput(int thread_run_id, RadioButton target_button)
        {
            // threadRunID is set before the loop starts so that the new loop's id matches it. Any
            // older loop sees a different id at its next check and exits.
            ThreadMethodDelegateByDirectInput sampleDelegate = new ThreadMethodDelegateByDirectInput(WaitPushKeyForMoveByDirectInput);
            threadRunID = thread_run_id;
            // The delegate runs on a thread-pool thread, and callbackByDirectInput runs when that
            // loop returns.
            sampleDelegate.BeginInvoke(this.joystick, target_button, threadRunID, new AsyncCallback(callbackByDirectInput), null);
        }

        /// <summary>
        /// 登録スレッド呼出し汎用キー
        /// </summary>
        private void keyConfigInvokeByDirectInput(int thread_run_id, RadioButton target_button)
        {
            ThreadMethodDelegateByDirectInput sampleDelegate = new ThreadMethodDelegateByDirectInput(WaitPushKeyByDirectInput);
            threadRunID = thread_run_id;
            sampleDelegate.BeginInvoke(this.joystick, target_button, threadRunID, new AsyncCallback(callbackByDirectInput), null);
        }

        /// <summary>
        /// 非同期スレッド完了コールバック
        /// </summary>
        /// <param name="ar"></param>
        private void callbackByDirectInput(IAsyncResult ar)
        {
            // EndInvoke runs on the UI thread through Invoke, so an exception thrown by the loop
            // is rethrown there.
            AsyncResult result = ar as AsyncResult;
            ThreadMethodDelegateByDirectInput sampleDelegate = result.AsyncDelegate as ThreadMethodDelegateByDirectInput;
            this.Invoke(new MethodInvoker(delegate() { sampleDelegate.EndInvoke(ar); }));
        }

        /// <summary>
        /// 非同期スレッドパッドボタン設定監視
        /// </summary>
        private void WaitPushKeyByDirectInput(Joystick joystick, RadioButton target, int id)
        {
            // Acquire runs on every pass, so a joystick newly created by a pad switch works
            // without a separate acquire step.
            do
            {
                // 操作開始
                joystick.Acquire();

                // 使用デバイスから入力状況を更新
                joystick.Poll();
                // パッドの状態を取得する
                JoystickState state = joystick.GetCurrentState();
                // The stored code is the button index itself, so pressing button 3 binds code 3.
                for (int i = 0; i < state.Buttons.Length; i++)
                {
                    if (state.Buttons[i])
                    {
                        // A button is accepted only after it has been seen released. If button 3
                        // assigned shot, pushCounts[3] stays 1, so the bomb capture ignores it
                        // until it is let go. A button already held when a capture starts counts
                        // if its slot is still 0.
                        if (pushCounts[i] == 0)
                        {
                            string backupText = changeKey(target, i);

                            // The returned code is already the target's new text, so this also
                            // completes the swap started in changeKey.
                            setText(target, backupText);
                            this.pushCounts[i]++;
                            // 次のチェック
                            nextButton(target);
                            // Each button capture ends after one assignment, and nextButton has
                            // already started the next one.
                            return;
                        }
                    }
                    else
                    {
                        // Releasing a button re-arms it for the next capture.
                        this.pushCounts[i] = 0;
                    }
                }
                // A newer capture has replaced threadRunID, so this loop stops without assigning
                // anything.
                if (threadRunID != id)
                {
                    return;
                }
                // Sleeping 1 ms between polls keeps the loop from spinning at full speed.
                Thread.Sleep(1);
            } while (threadRunID == id);
        }

        /// <summary>
        /// 非同期スレッドパッドボタン設定監視（移動専用）
        /// </summary>
        private void WaitPushKeyForMoveByDirectInput(Joystick joystick, RadioButton target, int id)
        {
            do
            {
                // 操作開始
                joystick.Acquire();

                // 使用デバイスから入力状況を更新
                joystick.Poll();

                // パッドの状態を取得する
                JoystickState state = joystick.GetCurrentState();
                // Only an exact centre reading on both axes counts as neutral and re-arms
                // direction capture.
                if ((state.X == 32767) && (state.Y == 32767))
                {
                    // ニュートラル
                    this.pushMoveCounts = 0;
                }

                // pushMoveCounts is shared by all direction loops. After one direction is
                // assigned, the next direction capture waits until the stick returns to neutral.
                if (this.pushMoveCounts == 0)
                {
                    // The thresholds are 20000 from centre. Y below 12767 gives code 100 and Y
                    // above 52767 gives 101. X below 12767 gives 102 and X above 52767 gives 103,
                    // when Y gives neither, so a diagonal push assigns one code.
                    if ((state.Y < (32767 - 20000)))
                    {
                        // For example, a stick held at Y = 5000 is below 12767, so code 100 is
                        // assigned and the previous owner of 100, if any, takes the target's old
                        // code.
                        string backupText = changeKey(target, 100);
                        setText(target, backupText);
                        this.pushMoveCounts++;
                        nextButton(target);
                    }
                    else if ((state.Y > (32767 + 20000)))
                    {
                        string backupText = changeKey(target, 101);
                        setText(target, backupText);
                        this.pushMoveCounts++;
                        nextButton(target);
                    }
                    else if ((state.X < (32767 - 20000)))
                    {
                        string backupText = changeKey(target, 102);
                        setText(target, backupText);
                        this.pushMoveCounts++;
                        nextButton(target);
                    }
                    else if ((state.X > (32767 + 20000)))
                    {
                        string backupText = changeKey(target, 103);
                        setText(target, backupText);
                        this.pushMoveCounts++;
                        nextButton(target);
                    }
                }
                // Unlike the button loop, this loop does not return after assigning. It keeps
                // polling until nextButton's check starts the next capture and changes
                // threadRunID. Meanwhile pushMoveCounts blocks any second assignment.
                if (threadRunID != id)
                {
                    return;
                }
                Thread.Sleep(1);
            } while (threadRunID == id);
        }
        #endregion

        #region XInput用
        /// <summary>
        /// XInput検索
        /// </summary>
        private int searchControllerByXInput()
        {
            // XInputコントローラー生成
            Controller[] controller = new Controller[4] {
                new Controller(UserIndex.One),
                new Controller(UserIndex.Two),
                new Controller(UserIndex.Three),
                new Controller(UserIndex.Four)};
            // デバイス列挙
            foreach (var pad in controller)
            {
                // Only the four XInput user slots are checked, so pad_list gets at most four
                // entries here.
                if (pad.IsConnected)
                {
                    // The ToString text is also the key that the later lookups compare against.
                    this.pad_list.Items.Add(pad.ToString());
                }
            }
            return this.pad_list.Items.Count;
        }

        /// <summary>
        /// 使用するゲームパッド選択
        /// </summary>
        private void getControllerByXInput()
        {
            // XInputコントローラー生成
            Controller[] controller = new Controller[4] {
                new Controller(UserIndex.One),
                new Controller(UserIndex.Two),
                new Controller(UserIndex.Three),
                new Controller(UserIndex.Four)};

            // デバイス列挙
            int index = 0;
            // The loop walks all four slots, connected or not, and pairs each slot with the list
            // entry at the same index.
            foreach (var pad in controller)
            {
                string name = (string)this.pad_list.Items[index];
                if (name == pad.ToString())
                {
                    this.controller = pad;
                    // pushCounts gets twelve slots, and the XInput button loop uses the first
                    // eight.
                    this.pushCounts = new int[12];
                    return;
                }

                index++;
            }
        }

        /// <summary>
        /// 使用するゲームパッド選択
        /// </summary>
        private void pad_list_SelectedIndexChangedByXInput()
        {
            // XInputコントローラー生成
            Controller[] controller = new Controller[4] {
                new Controller(UserIndex.One),
                new Controller(UserIndex.Two),
                new Controller(UserIndex.Three),
                new Controller(UserIndex.Four)};

            // デバイス列挙
            string name = (string)this.pad_list.Items[this.pad_list.SelectedIndex];
            // The loop does not break, so when several slots give the same text the last one wins.
            foreach (var pad in controller)
            {
                if (name == pad.ToString())
                {
                    this.controller = pad;
                }
            }
        }

        /// <summary>
        /// 非同期スレッド呼出し移動キー
        /// </summary>
        private delegate void ThreadMethodDelegateByXInput(Controller controller, RadioButton target, int id);

        /// <summary>
        /// 登録スレッド呼出し移動キー
        /// </summary>
        private void keyConfigInvokeForMoveByXInput(int thread_run_id, RadioButton target_button)
        {
            // Setting threadRunID here retires any older capture loop, as in the DirectInput
            // version.
            ThreadMethodDelegateByXInput sampleDelegate = new ThreadMethodDelegateByXInput(WaitPushKeyForMoveByXInput);
            threadRunID = thread_run_id;
            sampleDelegate.BeginInvoke(this.controller, target_button, threadRunID, new AsyncCallback(callbackByXInput), null);
        }

        /// <summary>
        /// 登録スレッド呼出し汎用キー
        /// </summary>
        private void keyConfigInvokeByXInput(int thread_run_id, RadioButton target_button)
        {
            ThreadMethodDelegateByXInput sampleDelegate = new ThreadMethodDelegateByXInput(WaitPushKeyByXInput);
            threadRunID = thread_run_id;
            // The loop runs on a thread-pool thread, and callbackByXInput completes it on the UI
            // thread.
            sampleDelegate.BeginInvoke(this.controller, target_button, threadRunID, new AsyncCallback(callbackByXInput), null);
        }

        /// <summary>
        /// 非同期スレッド完了コールバック
        /// </summary>
        /// <param name="ar"></param>
        private void callbackByXInput(IAsyncResult ar)
        {
            AsyncResult result = ar as AsyncResult;
            ThreadMethodDelegateByXInput sampleDelegate = result.AsyncDelegate as ThreadMethodDelegateByXInput;
            // The loop's exceptions surface here on the UI thread through EndInvoke.
            this.Invoke(new MethodInvoker(delegate() { sampleDelegate.EndInvoke(ar); }));
        }

        /// <summary>
        /// 非同期スレッドパッドボタン設定監視
        /// </summary>
        private void WaitPushKeyByXInput(Controller controller, RadioButton target, int id)
        {
            // The stored code is the position in this array. A gives 0, B gives 1, X gives 2, Y
            // gives 3, the left shoulder 4, the right shoulder 5, Start 6 and Back 7, so pressing
            // Start while capturing shot stores "6".
            GamepadButtonFlags[] flag = new GamepadButtonFlags[8]
            {
                GamepadButtonFlags.A,
                GamepadButtonFlags.B,
                GamepadButtonFlags.X,
                GamepadButtonFlags.Y,
                GamepadButtonFlags.LeftShoulder,
                GamepadButtonFlags.RightShoulder,
                GamepadButtonFlags.Start,
                GamepadButtonFlags.Back
            };

            do
            {
                // State is read fresh on every pass, and no acquire step is needed for XInput.
                State state = controller.GetState();
                for (int i = 0; i < flag.Length; i++)
                {
                    if (state.Gamepad.Buttons.HasFlag(flag[i]))
                    {
                        // As in the DirectInput loop, a button still held from the previous
                        // capture is ignored until it has been seen released.
                        if (pushCounts[i] == 0)
                        {
                            string backupText = changeKey(target, i);

                            setText(target, backupText);
                            this.pushCounts[i]++;
                            // 次のチェック
                            nextButton(target);
                            // The capture ends after one assignment, and the chain continues
                            // through nextButton.
                            return;
                        }
                    }
                    else
                    {
                        // Releasing a button re-arms it for the next capture.
                        this.pushCounts[i] = 0;
                    }
                }
                // The loop stops once another capture has changed threadRunID.
                if (threadRunID != id)
                {
                    return;
                }
                Thread.Sleep(1);
            } while (threadRunID == id);
        }

        /// <summary>
        /// 非同期スレッドパッドボタン設定監視（移動専用）
        /// </summary>
        private void WaitPushKeyForMoveByXInput(Controller controller, RadioButton target, int id)
        {
            do
            {
                State state = controller.GetState();

                // Only an exact 0,0 on the left stick re-arms direction capture. The right stick
                // can assign directions but is not checked for neutral.
                if ((state.Gamepad.LeftThumbX == 0)
                    && (state.Gamepad.LeftThumbY == 0))
                {
                    // ニュートラル
                    this.pushMoveCounts = 0;
                }

                // For example, a right stick at Y = 25000 passes the up-axis test above 20000 and
                // assigns code 101 even while the left stick is centred.
                if (this.pushMoveCounts == 0)
                {
                    // Either stick counts, on its −32768 to 32767 range. Y below −20000 gives 100
                    // and Y above 20000 gives 101. X below −20000 gives 102 and X above 20000
                    // gives 103, when Y gives neither, so a diagonal push assigns one code.
                    if ((state.Gamepad.LeftThumbY < -20000)
                        || (state.Gamepad.RightThumbY < -20000))
                    {
                        string backupText = changeKey(target, 100);
                        setText(target, backupText);
                        this.pushMoveCounts++;
                        nextButton(target);
                    }
                    else if ((state.Gamepad.LeftThumbY > 20000)
                        || (state.Gamepad.RightThumbY > 20000))
                    {
                        string backupText = changeKey(target, 101);
                        setText(target, backupText);
                        this.pushMoveCounts++;
                        nextButton(target);
                    }
                    else if ((state.Gamepad.LeftThumbX < -20000)
                        || (state.Gamepad.RightThumbX < -20000))
                    {
                        string backupText = changeKey(target, 102);
                        setText(target, backupText);
                        this.pushMoveCounts++;
                        nextButton(target);
                    }
                    else if ((state.Gamepad.LeftThumbX > 20000)
                        || (state.Gamepad.RightThumbX > 20000))
                    {
                        string backupText = changeKey(target, 103);
                        setText(target, backupText);
                        this.pushMoveCounts++;
                        nextButton(target);
                    }
                }
                // The loop keeps running after an assignment until the next capture changes
                // threadRunID, and pushMoveCounts blocks repeat assignments in the meantime.
                if (threadRunID != id)
                {
                    return;
                }
                // The 1 ms sleep limits how often the controller state is polled.
                Thread.Sleep(1);
            } while (threadRunID == id);
        }
        #endregion
        #endregion
    }
}
