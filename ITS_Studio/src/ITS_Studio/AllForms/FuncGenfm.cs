
/*
 * Drives a function generator from a form in three modes: a fixed output, a timed frequency sweep
 * run on a BackgroundWorker, and a panel-test mode that outputs one frequency and moves on only
 * when SetNextFrequency is called. On load, settings are read from an XML file into the _Param
 * struct and copied into the controls. When the form closes they are copied back from the controls
 * and saved. The sweep worker and the optional random-amplitude worker share the m_Pause event.
 * The sweep resets it after each frequency, and the LED stopwatch tick sets it once the dwell time
 * has passed, so the stopwatch paces the sweep. Connect must succeed before the start buttons are
 * enabled. Stop, or the end of a sweep, turns the output off and enables them again.
 */
using CommonExt;
using Sunny.UI;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;


namespace ITS_Studio.AllForms
{
    public partial class FuncGenfm : Form
    {
        /// <summary>
        /// 參照Form半選中的設備
        /// </summary>
        private int m_iSelectedDev;
        /// <summary>
        /// Index into UI_GBV.mDev that picks which device's message channel receives the frequency
        /// notifications sent during sweep and panel-test runs.
        /// </summary>
        public int SelectedDev
        {
            get { return m_iSelectedDev; }
            set { m_iSelectedDev = value; }
        }
        /// <summary>
        /// 控制任務暫停/開始
        /// </summary>
        private ManualResetEvent m_Pause = new ManualResetEvent(true);
        public delegate void SetTimerValue(string value);
        /// <summary>
        /// 掃頻頻率列表
        /// </summary>
        private List<double> AllTestFreqList = new List<double>();
        /// <summary>
        /// Function Generator ConList
        /// </summary>
        public FuncMethodCmd.TEK_AFG3XXX _FuncGen;
        /// <summary>
        /// Seeded from a fresh Guid hash rather than the clock. Only the random-amplitude worker
        /// draws from it.
        /// </summary>
        private Random rnd = new Random(Guid.NewGuid().GetHashCode());
        /// <summary>
        /// Supplies the debug log used when frequencies are shuffled and the millisecond delay
        /// between random-amplitude updates.
        /// </summary>
        private ThirdPartyTools.DynamicTool myTool = new ThirdPartyTools.DynamicTool();
        /// <summary>
        /// Set only by a successful Connect and cleared by Disconnect. While it is false, the
        /// live-update handlers for frequency, amplitude and impedance send nothing to the
        /// generator.
        /// </summary>
        private bool isConnect;
        /// <summary>
        /// One dwell time in milliseconds. It is added to fDwellTime each time the stopwatch passes
        /// the current threshold.
        /// </summary>
        private float fRecordTime;
        /// <summary>
        /// Stopwatch reading, in milliseconds, at which the sweep is released to its next
        /// frequency. It starts at one dwell and grows by fRecordTime after each release: with a 3
        /// s dwell, the releases come at 3000, 6000, 9000 ms and so on.
        /// </summary>
        private float fDwellTime;
        /// <summary>
        /// Settings mirrored to and from the XML file. The constructor zeroes it, so any section
        /// missing from the file leaves zeros and false values that UpdateUIFromData then writes
        /// into the controls.
        /// </summary>
        private FuncGenfm._Param _Class;
        /// <summary>
        /// Index of the next AllTestFreqList entry that SetNextFrequency will output. Panel-test
        /// start resets it to 1 because that start outputs entry 0 itself.
        /// </summary>
        private int iPanelTestTestCounter = 1;
        #region UI Setting 啟用方式 Model
        /// <summary>
        /// Set by the start buttons and read by Stop to choose which teardown to run. It holds Stop
        /// while idle.
        /// </summary>
        private RunningMode NowRunningMode;
        /// <summary>
        /// Mirrors the step-type combo index. Every frequency-list builder reads it to decide
        /// whether the step box holds a percentage or a kHz increment.
        /// </summary>
        private StepType NowStepType;
        /// <summary>
        /// Mirrors the function combo index. Its member name, not its Description, is what
        /// SetFunction receives.
        /// </summary>
        private FuncWave NowFunction;
        /// <summary>
        /// 波形
        /// </summary>
        public enum FuncWave
        {
            /// <summary>
            /// The combo shows the Description text, but the member names (SIN, SQU, RAMP, PULS)
            /// are passed to the generator. The combo index is cast straight back to this enum, so
            /// the member order must match the order in which items are added.
            /// </summary>
            [Description("Sine")]
            SIN = 0,
            [Description("Square")]
            SQU = 1,
            [Description("Ramp")]
            RAMP = 2,
            [Description("Pulse")]
            PULS = 3,
        }

        /// <summary>
        /// 運行模式
        /// </summary>
        public enum RunningMode
        {
            /// <summary>
            /// The last three values change how Stop tears down. Stop also marks the idle state.
            /// </summary>
            Fixed = 0,
            Sweep = 1,
            PanelTestControl =2,
            Stop = 3
        }
        /// <summary>
        /// 步進模式 %及kHz
        /// </summary>
        public enum StepType
        {
            /// <summary>
            /// With Percentage, each frequency is multiplied by 1 + step/100. With kHz, step × 1000
            /// Hz is added each time.
            /// </summary>
            Percentage = 0,
            kHz = 1,
        }

        #endregion
        #region 脈波
        /// <summary>
        /// Pulse edge units. The combo lists the descriptions in this order, and the member name is
        /// sent alongside the leading and trailing edge values.
        /// </summary>
        public enum Units
        {
            [Description("ns")]
            ns = 0,
            [Description("μs")]
            μs = 1,
            [Description("ms")]
            ms = 2,
            [Description("s")]
            s = 3,
        }
        #endregion
        /// <summary>
        /// 是否啟用AM調變
        /// </summary>
        private bool isModulationAM;
        /// <summary>
        /// 當前單位
        /// </summary>
        private Units SelectedUnit;

        /// <summary>
        /// A new worker is built on each sweep start. Stop asks it to cancel.
        /// </summary>
        private BackgroundWorker _SweepTest;
        /// <summary>
        /// A new worker is built each time random amplitude is enabled. Any earlier one still
        /// running is asked to cancel first.
        /// </summary>
        private BackgroundWorker _RandomAmp;
        public FuncGenfm()
        {
            InitializeComponent();
            // Creates the generator wrapper without opening a connection. ConnectDevice is called
            // only from the Connect button.
            _FuncGen = new FuncMethodCmd.TEK_AFG3XXX();
            _Class = default;
        }

        private void FuncGenfm_Load(object sender, EventArgs e)
        {
            // Stop is the idle state, so pressing Stop before any run only resets the buttons and
            // label.
            NowRunningMode = RunningMode.Stop;

            //初始化StepType
            foreach (StepType item in Enum.GetValues(typeof(StepType)))
            {
                // Items are added in enum order, so SelectedIndex can be cast directly to
                // StepType.
                uiCb_StepType.Items.Add(item.ToString());
            }

            // Selecting index 0 fires the step-type handler, which sets NowStepType and the step
            // label before any settings are loaded.
            uiCb_StepType.SelectedIndex = 0;
            //初始化FunctionType
            foreach (FuncWave item in Enum.GetValues(typeof(FuncWave)))
            {
                // The Description (for example "Sine") is shown in the combo, while the enum
                // member name is what later reaches the generator.
                uiCb_Function.Items.Add(ThirdPartyTools.EnumTool.GetEnumDescription(item));
            }
            uiCb_Function.SelectedIndex = 0;
            //初始化Units
            foreach (Units item in Enum.GetValues(typeof(Units)))
            {
                uiCb_Units.Items.Add(ThirdPartyTools.EnumTool.GetEnumDescription(item));
            }
            uiCb_Function.SelectedIndex = 0;
            // Both combos need items before UpdateUIFromData sets their SelectedIndex from the
            // loaded values.
            uiCb_Units.SelectedIndex = 0;
            //讀取類別文檔參數
            LoadXML_Params(ITS_Directory.FuncGenSetting);
            //UI.Setting
            UpdateUIFromData();

            // The key filters are attached only after UpdateUIFromData has filled the boxes from
            // the file, so they affect user typing only.
            uiTxt_AM_Depth.KeyPress += txt_OnlyNumberJudge;
            uiTxt_AM_Freq.KeyPress += txt_OnlyNumberJudge;
            uiTxt_Phase.KeyPress += txt_OnlyNumberJudge;
            uiTxt_Sweep_Amp_High.KeyPress += txt_OnlyNumberJudge;
            uiTxt_Sweep_Amp_Low.KeyPress += txt_OnlyNumberJudge;
            uiTxt_Sweep_End_Freq.KeyPress += txt_OnlyNumberJudge;
            uiTxt_Sweep_Start_Freq.KeyPress += txt_OnlyNumberJudge;
            uiTxt_Sweep_Step.KeyPress += txt_OnlyNumberJudge;


            // Attached after loading so that filling the amplitude boxes from the file does not
            // call AmpValueChanged.
            uiDouble_Amp_Low.ValueChanged += AmpValueChanged;
            uiDouble_Amp_High.ValueChanged += AmpValueChanged;

            // Attached after loading, so writing the sweep boxes from the file does not run the
            // estimate. The step-type handler, wired in the designer, still computes it once
            // during loading.
            uiTxt_Sweep_Start_Freq.TextChanged += txt_CalculateEstimatedTime;
            uiTxt_Sweep_End_Freq.TextChanged += txt_CalculateEstimatedTime;
            uiTxt_Sweep_Step.TextChanged += txt_CalculateEstimatedTime;
            // Syncs the impedance box with the loaded High Z state here as well as in the checkbox
            // handler.
            uiDouble_IMP.Enabled = !uiChk_HighZ.Checked;

            uiLedStopwatch1.ResetText();

        }
        #region UI Event
        #region 產生信號

        private void uiBtn_FixedStart_Click(object sender, EventArgs e)
        {
            // Every setter is combined with &=, which does not short-circuit. Each command is
            // still sent after an earlier one fails, and the mode and buttons change only if all
            // of them returned true.
            bool isActive = true;
            // Read at the click. SetRandomAmpEn is called with it whether or not the generator
            // commands succeeded.
            bool isRandomAmpOn = uiChk_RandomAmp.Checked;
            // Depth is a percentage, so anything above 100 is rejected before any command is sent.
            if (Convert.ToDouble(uiTxt_AM_Depth.Text) > 100)
            {
                MessageBox.Show("百分比數值不可以大於100!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The box is in kHz and the generator takes Hz: 1500 becomes 1,500,000.
            isActive &= _FuncGen.SetFrequence(uiDouble_FixFreq.Value * 1000);
            isActive &= _FuncGen.SetVolt((float)uiDouble_Amp_High.Value, (float)uiDouble_Amp_Low.Value);
            isActive &= _FuncGen.SetPhase(Convert.ToDouble(uiTxt_Phase.Text));
            isActive &= _FuncGen.SetAMStatus(isModulationAM);
            isActive &= _FuncGen.SetAMFreq(Convert.ToDouble(uiTxt_AM_Freq.Text));
            isActive &= _FuncGen.SetAMDept(Convert.ToDouble(uiTxt_AM_Depth.Text));
            isActive &= _FuncGen.SetFunction(NowFunction.ToString());
            // Pulse settings are sent only for the Pulse waveform. Values go out with three
            // decimals (5 becomes "5.000"), and the edges carry the unit member name, such as
            // "ns".
            if (NowFunction == FuncWave.PULS)
            {
                isActive &= _FuncGen.SetPulseDutyCycle(uiDouble_PulseDutyCycle.Value.ToString("#0.000"));
                isActive &= _FuncGen.SetPulseLeading(uiDouble_Leading.Value.ToString("#0.000"), SelectedUnit.ToString());
                isActive &= _FuncGen.SetPulseTrailing(uiDouble_Trailing.Value.ToString("#0.000"), SelectedUnit.ToString());
            }
            // Output is switched on last, after frequency, level, phase, modulation and waveform
            // are set.
            isActive &= _FuncGen.SetOutput(true);
            if (isActive)
            {
                NowRunningMode = RunningMode.Fixed;
                uiLb_Status.Text = " Status : " + NowRunningMode.ToString();
                uiBtn_FixedStart.Enabled = false;
                uiBtn_SweepStart.Enabled = false;
                uiBtn_PanelTestControl.Enabled = false;
                uiBtn_StopTest.Enabled = true;
            }
            SetRandomAmpEn(isRandomAmpOn);

        }

        private void uiBtn_SweepStart_Click(object sender, EventArgs e)
        {
            if (Convert.ToDouble(uiTxt_AM_Depth.Text) > 100)
            {
                MessageBox.Show("百分比數值不可以大於100!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The list is cleared before validation, so a rejected start leaves it empty.
            AllTestFreqList.Clear();
            if (uiTxt_Sweep_Start_Freq.Text == "" || uiTxt_Sweep_End_Freq.Text == "" || uiTxt_Sweep_Step.Text == "")
            {
                MessageBox.Show("設定值不得為空", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The frequency boxes are converted from kHz to Hz. The step stays as typed, because
            // its meaning depends on the step type.
            double startFreq = Convert.ToDouble(uiTxt_Sweep_Start_Freq.Text)*1000,
                   endFreq = Convert.ToDouble(uiTxt_Sweep_End_Freq.Text) * 1000,
                   step = Convert.ToDouble(uiTxt_Sweep_Step.Text);

            // Random amplitude for the sweep follows the same checkbox as fixed mode. The worker
            // is started only after the sweep worker has been launched.
            bool isSweepStart = uiChk_RandomAmp.Checked;
            bool isRandomFreq = uiChk_RandomFreq.Checked;
            if (startFreq > endFreq)
            {
                MessageBox.Show("Start Frequence不可以大於End Frequence", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A zero or negative step would stop either loop below from ever reaching the end
            // frequency.
            if (step <= 0)
            {
                MessageBox.Show("Step必須大於0", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The empty checks repeat the earlier ones. The new condition here is that the dwell
            // time must be positive, because it paces every step.
            if (uiTxt_Sweep_Start_Freq.Text == "" || uiTxt_Sweep_End_Freq.Text == "" || uiTxt_Sweep_Step.Text == "" || uiDouble_DwellTime.Value <= 0)
            {
                MessageBox.Show("設定值不得為空", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!isRandomFreq)
            {
                if (NowStepType == StepType.Percentage)
                {
                    if (step > 100)
                    {
                        MessageBox.Show("Step是Percentage時數值不可以大於100!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // In percentage mode, a zero start would stay zero when multiplied and the
                    // loop would never end.
                    if (startFreq <= 0)
                    {
                        MessageBox.Show("Step是Percentage時Start Frequence必須大於0", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // The end is excluded. For example, 1500 to 1800 kHz at 10% gives 1,500,000
                    // and 1,650,000 Hz; 1,815,000 stops the loop.
                    while (startFreq < endFreq)
                    {
                        AllTestFreqList.Add(startFreq);
                        startFreq *= 1 + (step / 100);
                    }
                }
                else
                {
                    // The end is included. For example, 1500 to 1520 kHz with a 10 kHz step gives
                    // 1,500,000, 1,510,000 and 1,520,000 Hz.
                    while (startFreq <= endFreq)
                    {
                        AllTestFreqList.Add(startFreq);
                        startFreq += step * 1000;
                    }
                }
            }
            else
            {
                // Random mode ignores the step and visits every whole kHz between start and end
                // once, in shuffled order.
                Random rand = new Random(Guid.NewGuid().GetHashCode());
                // The bounds are truncated to whole kHz. Start 1500.7 and end 1503 give
                // Range(1500, 4): 1500, 1501, 1502 and 1503 kHz.
                List<int> Temp_Sweep_List = new List<int>(Enumerable.Range((int)(startFreq / 1000), (int)(endFreq / 1000) - (int)(startFreq / 1000) + 1));
                // Ordering by a fresh random key for each element shuffles the list. Each
                // frequency is logged and stored back in Hz.
                Temp_Sweep_List = Temp_Sweep_List.OrderBy(num => rand.Next()).ToList();
                foreach (var item in Temp_Sweep_List)
                {
                    myTool.Save_DBG_Log("Freq : " + item.ToString() + "\n");
                    AllTestFreqList.Add(item * 1000);
                }
            }


            // Dwell seconds become milliseconds: 3 s gives 3000. This is both the first release
            // threshold and the increment for later ones.
            fDwellTime = (float)uiDouble_DwellTime.Value;
            fDwellTime *= 1000;
            fRecordTime = fDwellTime;

            uiBtn_FixedStart.Enabled = false;
            uiBtn_SweepStart.Enabled = false;
            uiBtn_PanelTestControl.Enabled = false;
            uiBtn_Pause.Enabled = true;
            uiBtn_StopTest.Enabled = true;
            NowRunningMode = RunningMode.Sweep;
            uiLb_Status.Text = " Status : " + NowRunningMode.ToString();


            // The worker reports progress, so SweepTest_ProgressChanged can update the bar and
            // status label on the UI thread while the loop runs.
            _SweepTest = new BackgroundWorker();
            _SweepTest.DoWork += SweepTest_DoWork;
            _SweepTest.RunWorkerCompleted += SweepTest_RunWorkerCompleted;
            _SweepTest.ProgressChanged += SweepTest_ProgressChanged;

            _SweepTest.WorkerSupportsCancellation = true;
            _SweepTest.WorkerReportsProgress = true;
            _SweepTest.RunWorkerAsync();
            // Started after the sweep worker. It shares m_Pause with the sweep, so its amplitude
            // changes stall while the sweep is waiting.
            SetRandomAmpEn(isSweepStart);
        }

        /// <summary>
        /// Starts or stops the background loop that keeps re-sending random high and low levels.
        /// Cancelling is only a request: a running loop ends when it next checks
        /// CancellationPending.
        /// </summary>
        private void SetRandomAmpEn(bool isEnable)
        {
            if (isEnable)
            {
                if (_RandomAmp != null && _RandomAmp.IsBusy)
                {
                    // The old worker is asked to stop before a new one is built, so normally only
                    // one loop keeps sending levels.
                    _RandomAmp.CancelAsync();
                }
                _RandomAmp = new BackgroundWorker();
                _RandomAmp.DoWork += RandomAmp_DoWork;
                _RandomAmp.RunWorkerCompleted += RandomAmp_RunWorkerCompleted;
                _RandomAmp.WorkerSupportsCancellation = true;
                _RandomAmp.WorkerReportsProgress = true;
                _RandomAmp.RunWorkerAsync();

            }
            else
            {
                if (_RandomAmp != null)
                {
                    if (_RandomAmp.IsBusy)
                    {
                        _RandomAmp.CancelAsync();
                    }
                }
            }
        }

        private void uiBtn_StopTest_Click(object sender, EventArgs e)
        {
            bool isActive = true;
            // Shows the mode that is being stopped. The label is overwritten with Stop below if
            // teardown succeeds.
            uiLb_Status.Text = " Status : " + NowRunningMode.ToString();
            uiProcessBar1.Value = 0;
            uiProcessBar1.Refresh();
            // Only fixed mode feeds isActive. Sweep and panel-test teardown always continue to the
            // UI reset below.
            if (NowRunningMode == RunningMode.Fixed)
            {
                isActive &= _FuncGen.SetOutput(false);

            }
            else if (NowRunningMode == RunningMode.Sweep)
            {
                // A new empty list is assigned, so a later SetNextFrequency call finds no entries
                // and falls through to Stop.
                AllTestFreqList = new List<double>();
                _FuncGen.SetOutput(false);
                uiLedStopwatch1.Stop();
                uiLedStopwatch1.ResetText();
                // The sweep worker is normally blocked in m_Pause.WaitOne. Setting the event first
                // lets it wake up and see the cancel request at the top of its next pass.
                // SweepTest_RunWorkerCompleted then runs its own cleanup.
                m_Pause.Set();
                _SweepTest.CancelAsync();
            }
            else if (NowRunningMode == RunningMode.PanelTestControl)
            {
                AllTestFreqList = new List<double>();
                _FuncGen.SetOutput(false);
            }
            // Random amplitude is stopped in every mode, including when nothing was running.
            SetRandomAmpEn(false);
            if (isActive)
            {
                NowRunningMode = RunningMode.Stop;
                uiLb_Status.Text = " Status : " + NowRunningMode.ToString();
                uiBtn_FixedStart.Enabled = true;
                uiBtn_SweepStart.Enabled = true;
                uiBtn_PanelTestControl.Enabled = true;
                uiBtn_StopTest.Enabled = false;
                uiBtn_Pause.Enabled = false;
                uiBtn_Pause.Text = "Pause";
            }

        }
        #endregion

        #region 連線
        /// <summary>
        /// The button's own text records the connection state, so the same handler both connects
        /// and disconnects.
        /// </summary>
        private void uiBtn_Connect_Click(object sender, EventArgs e)
        {
            UIButton btn = sender as UIButton;
            if (btn.Text == "Connect")
            {
                try
                {
                    // This local shadows the field. The field is set only on success, two lines
                    // below.
                    bool isConnect = _FuncGen.ConnectDevice();
                    if (isConnect)
                    {
                        this.isConnect = true;
                        string devName = _FuncGen.GetDeviceInfo();
                        uiLb_DevicePath.Text = "Device : " + devName;
                        uiBtn_FixedStart.Enabled = true;
                        uiBtn_SweepStart.Enabled = true;
                        uiBtn_PanelTestControl.Enabled = true;
                        btn.Text = "Disconnect";
                        // Sends the impedance setting right after connecting, so the generator
                        // matches the impedance box and High Z checkbox.
                        _FuncGen.SetIMPedance(uiDouble_IMP.Value, uiChk_HighZ.Checked);
                    }
                    else
                    {
                        MessageBox.Show(_FuncGen.ErrorMsg);
                    }
                }
                catch (Exception)
                {

                    // Any exception during connect, including one raised by the wrapper itself,
                    // ends here with the same message.
                    MessageBox.Show("缺少Visa32.dll檔案");
                }
                
            }
            else
            {
                // Clearing the flag first stops the live-update handlers from sending commands to
                // the device while it disconnects.
                isConnect = false;
                _FuncGen.DisConnectDevice();
                uiBtn_FixedStart.Enabled = false;
                uiBtn_SweepStart.Enabled = false;
                uiBtn_PanelTestControl.Enabled = false;
                btn.Text = "Connect";
            }
        }
        #endregion

        #region 公用Envent
        /// <summary>
        /// Filters single keystrokes only. Text that arrives by other means, or a second '.' or
        /// '-', is not checked here and reaches the later Convert calls as typed.
        /// </summary>
        private void txt_OnlyNumberJudge(object sender, KeyPressEventArgs e)
        {
            try
            {
                int ascii = e.KeyChar;
                // Allows the digits 0 to 9 (48 to 57), backspace (8), '-' (45) and '.' (46). Any
                // other key is swallowed by setting Handled.
                if ((ascii >= 48 && ascii <= 57) || ascii == 8 || ascii == 45 || ascii == 46)//判断输入的是否是数字
                {
                }
                else
                {
                    e.Handled = true;
                }

            }
            catch (Exception)
            {

            }
        }

        private void FuncGenfm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detaches the handlers that FuncGenfm_Load added at runtime. Designer-wired handlers
            // are left alone.
            this.uiTxt_AM_Depth.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.txt_OnlyNumberJudge);
            this.uiTxt_AM_Freq.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.txt_OnlyNumberJudge);
            this.uiTxt_Phase.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.txt_OnlyNumberJudge);
            this.uiTxt_Sweep_Amp_High.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.txt_OnlyNumberJudge);
            this.uiTxt_Sweep_Amp_Low.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.txt_OnlyNumberJudge);
            this.uiTxt_Sweep_End_Freq.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.txt_OnlyNumberJudge);
            this.uiTxt_Sweep_Start_Freq.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.txt_OnlyNumberJudge);
            this.uiTxt_Sweep_Step.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.txt_OnlyNumberJudge);

            uiDouble_Amp_Low.ValueChanged -= AmpValueChanged;
            uiDouble_Amp_High.ValueChanged -= AmpValueChanged;
            // If a text box cannot be parsed, the fields assigned before the failing line are
            // already updated, the rest keep their loaded values, and the file is still saved.
            try
            {
                UpdateDataFromUI();
            }
            catch (FormatException)
            {
            }
            SaveXML_Params(ITS_Directory.FuncGenSetting);
        }
        #endregion
        #region 掃頻

        /// <summary>
        /// Runs on a worker thread. Control access is marshalled through Invoke for the amplitude
        /// and modulation setup and for starting the stopwatch.
        /// </summary>
        private void SweepTest_DoWork(object sender, DoWorkEventArgs e)
        {

            BackgroundWorker worker = sender as BackgroundWorker;
            bool isActice = true;
            // Invoke blocks until the UI thread has run this block, so the clamped levels and
            // modulation settings are sent before the waveform and frequency below.
            this.Invoke(new Action(() =>
            {
                // The high level is clamped to at least 0 and the low level to at most 0 in the
                // text boxes themselves, so the clamped values stay visible and are saved on
                // close.
                if (float.Parse(uiTxt_Sweep_Amp_High.Text) < 0)
                {
                    uiTxt_Sweep_Amp_High.Text = "0";
                }
                if (float.Parse(uiTxt_Sweep_Amp_Low.Text) > 0)
                {
                    uiTxt_Sweep_Amp_Low.Text = "0";
                }
                isActice &= _FuncGen.SetVolt(float.Parse(uiTxt_Sweep_Amp_High.Text), float.Parse(uiTxt_Sweep_Amp_Low.Text));
                isActice &= _FuncGen.SetAMStatus(isModulationAM);
                isActice &= _FuncGen.SetAMFreq(Convert.ToDouble(uiTxt_AM_Freq.Text));
                isActice &= _FuncGen.SetAMDept(Convert.ToDouble(uiTxt_AM_Depth.Text));
            }));
            // Entry 0 is sent before output is enabled, so the output starts at the first
            // frequency. The loop then sends it again at index 0.
            isActice &= _FuncGen.SetFunction(NowFunction.ToString());
            isActice &= _FuncGen.SetFrequence(AllTestFreqList[0]);
            if (NowFunction == FuncWave.PULS)
            {
                isActice &= _FuncGen.SetPulseDutyCycle(uiDouble_PulseDutyCycle.Value.ToString("#0.000"));
                isActice &= _FuncGen.SetPulseLeading(uiDouble_Leading.Value.ToString("#0.000"), SelectedUnit.ToString());
                isActice &= _FuncGen.SetPulseTrailing(uiDouble_Trailing.Value.ToString("#0.000"), SelectedUnit.ToString());
            }
            isActice &= _FuncGen.SetOutput(true);

            // The stopwatch tick drives the dwell timing, so it starts only after output is on.
            this.Invoke(new Action(() =>
            {
                uiLedStopwatch1.Start();
            }));
            for (int iNow = 0; iNow < AllTestFreqList.Count; iNow++)
            {
                // Cancellation is checked once per frequency, before anything is sent. A cancel
                // that arrives during a dwell takes effect only after m_Pause is set.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                isActice &= _FuncGen.SetFrequence(AllTestFreqList[iNow]);
                // Formats Hz as kHz with three decimals: 1,500,000 becomes "1500.000kHz".
                object SendFreqMsg = (AllTestFreqList[iNow] / 1000).ToString("#0.000") +
                                                   "kHz";

                // Tells the main form which frequency and list index are now active, using the
                // device chosen by SelectedDev.
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_NOTIFY_FUNCTION_SESSION,
                                                               SendFreqMsg.ToString(), iNow.ToString());

                // Percent complete counts from the first to the last entry. With 4 entries, index
                // 1 gives 1/3 × 100 = 33, and the last index gives 100.
                int iCent = (int)((float)iNow / ((float)(AllTestFreqList.Count - 1)) * 100);
                worker.ReportProgress(iCent, SendFreqMsg);
                // Reset, then wait: the worker blocks here until the stopwatch tick sets the event
                // at the next dwell threshold, or Stop sets it.
                m_Pause.Reset();
                m_Pause.WaitOne();
            }

        }

        /// <summary>
        /// Advances panel-test mode by one frequency each call and runs on the caller's thread.
        /// Once the list is used up or has been cleared, it runs the Stop handler instead.
        /// </summary>
        public void SetNextFrequency()
        {
            bool isActice = true;
            // With 3 entries, calls with the counter at 1 and 2 output entries 1 and 2; the next
            // call, at 3, stops. An empty list also stops.
            if (iPanelTestTestCounter > AllTestFreqList.Count - 1 || AllTestFreqList.Count == 0)
            {
                uiBtn_StopTest_Click(this, null);
                return;
            }
            // The result is not checked. The counter advances even if the generator rejects the
            // frequency.
            isActice &= _FuncGen.SetFrequence(AllTestFreqList[iPanelTestTestCounter]);
            object SendFreqMsg = (AllTestFreqList[iPanelTestTestCounter] / 1000).ToString("#0.000") +
                                                   "kHz";

            // Unlike the sweep, an empty string is sent as the index argument.
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_NOTIFY_FUNCTION_SESSION,
                                                           SendFreqMsg.ToString(), "");
            // Same percent formula as the sweep: with 3 entries, counter 1 gives 50 and counter 2
            // gives 100.
            int iCent = (int)((float)iPanelTestTestCounter / ((float)(AllTestFreqList.Count - 1)) * 100);
            uiProcessBar1.Value = iCent;
            uiLb_Status.Text = "Status : " + NowRunningMode.ToString() + "_" + SendFreqMsg.ToString();
            // Processes pending messages so the bar and label repaint before the caller continues.
            Application.DoEvents();
            iPanelTestTestCounter++;
        }
        /// <summary>
        /// Runs on the UI thread after the sweep worker returns, whether it finished the list or
        /// was cancelled. Output is turned off and the start buttons are enabled again.
        /// </summary>
        private void SweepTest_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AllTestFreqList = new List<double>();
            _FuncGen.SetOutput(false);
            NowRunningMode = RunningMode.Stop;
            uiLedStopwatch1.Stop();
            uiLedStopwatch1.ResetText();
            uiBtn_Pause.Enabled = false;
            uiBtn_StopTest.Enabled = false;
            uiBtn_SweepStart.Enabled = true;
            uiBtn_FixedStart.Enabled = true;
            uiBtn_PanelTestControl.Enabled = true;
        }
        #endregion
        #region Random Amp
        /// <summary>
        /// Loops until cancelled, sending a new random high and low level pair each interval.
        /// </summary>
        private void RandomAmp_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // The four limits are parsed once when the loop starts, so later edits apply only
            // after random amplitude is started again. The interval box is read on every pass.
            double High_Max = Convert.ToDouble(uiTxt_Random_Amp_High_Max.Text), High_Min = Convert.ToDouble(uiTxt_Random_Amp_High_Min.Text),
                   Low_Max = Convert.ToDouble(uiTxt_Random_Amp_Low_Max.Text), Low_Min = Convert.ToDouble(uiTxt_Random_Amp_Low_Min.Text);
            while (!worker.CancellationPending)
            {
                bool isActive = true;

                //  正規化隨機數值
                Double Normailze_X = rnd.NextDouble();
                //  生成上下限波形 
                Double High_Amp = (Normailze_X * (High_Max - High_Min)) + High_Min;
                // The same random fraction scales both ranges, so the two levels move together.
                // With the designer defaults (high -10 to 0, low 0 to 10), X = 0.25 gives high
                // -7.5 and low 2.5.
                Double Low_Amp = (Normailze_X * (Low_Max - Low_Min)) + Low_Min;
                isActive &= _FuncGen.SetVolt((float)High_Amp, (float)Low_Amp);
                // The interval is in seconds and is read from its box, like the limits above.
                myTool.Delay_ms((long)(uiDouble_RandomIntervalTime.Value * 1000));
                // Shares m_Pause with the sweep, so this loop stalls whenever the sweep is waiting
                // out a dwell or is paused.
                m_Pause.WaitOne();
            }

        }

        private void RandomAmp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Raised on the UI thread by ReportProgress. UserState carries the frequency text built in
        /// the sweep loop.
        /// </summary>
        private void SweepTest_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            uiProcessBar1.Value = e.ProgressPercentage;
            uiLb_Status.Text = "Status : " + NowRunningMode.ToString() + "_" + e.UserState;
            Application.DoEvents();
        }
        #region Pause
        /// <summary>
        /// The button text is the state. Pause stops the stopwatch so no tick can release the
        /// sweep; Continue starts it again.
        /// </summary>
        private void uiBtn_Pause_Click(object sender, EventArgs e)
        {
            UIButton btn = sender as UIButton;
            if (btn.Text == "Pause")
            {
                uiLedStopwatch1.Stop();
                // Pausing rebuilds the thresholds from the dwell box, so a dwell edited during a
                // run applies from here on.
                fDwellTime = (float)uiDouble_DwellTime.Value;
                fDwellTime *= 1000;
                fRecordTime = fDwellTime;
                // Resetting the event keeps the sweep worker blocked at its next wait, and the
                // random-amplitude loop after its current delay.
                m_Pause.Reset();
                btn.Text = "Continue";
            }
            else
            {
                // Restarting the stopwatch lets ticks reach the thresholds again, and the tick
                // handler then sets m_Pause.
                uiLedStopwatch1.Start();
                btn.Text = "Pause";
            }


        }
        #endregion
        private void uiChk_Mudulation_En_CheckedChanged(object sender, EventArgs e)
        {
            UICheckBox chk = sender as UICheckBox;
            // Only stored here. It is sent to the generator the next time a fixed, sweep or
            // panel-test run starts.
            isModulationAM = chk.Checked;
        }


        /// <summary>
        /// Switches the step between percent and kHz, relabels the step box, and recomputes the
        /// estimated time with the same rules as txt_CalculateEstimatedTime.
        /// </summary>
        private void uiCb_StepType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UIComboBox cb = sender as UIComboBox;
            // Valid because items were added in StepType order in FuncGenfm_Load.
            NowStepType = (StepType)cb.SelectedIndex;
            if (NowStepType == StepType.Percentage)
            {
                uiLb_Step.Text = "Step(%)";
            }
            else
            {
                uiLb_Step.Text = "Step(kHz)";
            }
            List<double> Temp_Sweep_List = new List<double>();
            // The estimate is skipped, and the label left unchanged, while any box is empty, the
            // dwell is 0, or the step text is exactly "0".
            if (uiTxt_Sweep_Start_Freq.Text != string.Empty && uiTxt_Sweep_End_Freq.Text != string.Empty &&
                uiDouble_DwellTime.Value != 0 && uiTxt_Sweep_Step.Text != string.Empty && uiTxt_Sweep_Step.Text !="0")
            {
                double startFreq = Convert.ToDouble(uiTxt_Sweep_Start_Freq.Text) * 1000,
                       endFreq = Convert.ToDouble(uiTxt_Sweep_End_Freq.Text) * 1000,
                       step = Convert.ToDouble(uiTxt_Sweep_Step.Text);
                if (NowStepType == StepType.Percentage)
                {

                    // The extra start > 0 test makes a zero start give a count of 0 instead of
                    // looping forever.
                    while (startFreq > 0 && startFreq < endFreq)
                    {
                        Temp_Sweep_List.Add(startFreq);
                        startFreq *= 1 + (step / 100);
                    }
                }
                else
                {

                    while (startFreq <= endFreq)
                    {
                        Temp_Sweep_List.Add(startFreq);
                        startFreq += step * 1000;
                    }
                }
                // Estimated seconds are the number of sweep points times the dwell. For example,
                // 1500 to 1520 kHz with a 10 kHz step and a 3 s dwell gives 3 × 3 = "9.00".
                string temp = (Temp_Sweep_List.Count * uiDouble_DwellTime.Value).ToString("0.00");
                uiLb_EstimatedTime.Text = "預估時間 :" + temp + "秒";
            }
        }

        /// <summary>
        /// Shared by the function and units combos, which are told apart by control Name. The index
        /// is cast to the enum, which relies on items being added in enum order.
        /// </summary>
        private void uiCb_Function_SelectedIndexChanged(object sender, EventArgs e)
        {
            UIComboBox cb = sender as UIComboBox;
            if (cb.Name == "uiCb_Function")
            {
                NowFunction = (FuncWave)cb.SelectedIndex;
            }
            else if (cb.Name == "uiCb_Units")
            {
                SelectedUnit = (Units)cb.SelectedIndex;
            }
        }

        /// <summary>
        /// Live update: when connected, each change is sent at once in Hz, even outside fixed mode.
        /// </summary>
        private void uiDouble_FixFreq_ValueChanged(object sender, double value)
        {
            if (isConnect)
            {
                _FuncGen.SetFrequence(uiDouble_FixFreq.Value * 1000);
            }
        }

        /// <summary>
        /// Sends both levels together, whichever box changed, and only while connected.
        /// </summary>
        private void AmpValueChanged(object sender, double value)
        {
            if (isConnect)
            {
                _FuncGen.SetVolt((float)uiDouble_Amp_High.Value, (float)uiDouble_Amp_Low.Value);
            }
        }

        /// <summary>
        /// Releases the next sweep step once elapsed time reaches the threshold, then moves the
        /// threshold one dwell later: a 3 s dwell releases at 3000 ms, then 6000 ms, and so on.
        /// </summary>
        private void uiLedStopwatch1_TimerTick(object sender, EventArgs e)
        {
            if (uiLedStopwatch1.TimeSpan.TotalMilliseconds >= fDwellTime)
            {
                m_Pause.Set();
                fDwellTime += fRecordTime;
            }
        }

        /// <summary>
        /// Recomputes the estimated time when the dwell changes. The list-building rules match
        /// txt_CalculateEstimatedTime.
        /// </summary>
        private void uiDouble_DwellTime_ValueChanged(object sender, double value)
        {
            List<double> Temp_Sweep_List = new List<double>();
            if (uiTxt_Sweep_Start_Freq.Text != string.Empty && uiTxt_Sweep_End_Freq.Text != string.Empty &&
                uiDouble_DwellTime.Value != 0 && uiTxt_Sweep_Step.Text != string.Empty && uiTxt_Sweep_Step.Text != "0")
            {
                double startFreq = Convert.ToDouble(uiTxt_Sweep_Start_Freq.Text) * 1000,
                       endFreq = Convert.ToDouble(uiTxt_Sweep_End_Freq.Text) * 1000,
                       step = Convert.ToDouble(uiTxt_Sweep_Step.Text);
                if (NowStepType == StepType.Percentage)
                {

                    while (startFreq > 0 && startFreq < endFreq)
                    {
                        Temp_Sweep_List.Add(startFreq);
                        startFreq *= 1 + (step / 100);
                    }
                }
                else
                {

                    while (startFreq <= endFreq)
                    {
                        Temp_Sweep_List.Add(startFreq);
                        startFreq += step * 1000;
                    }
                }
                string temp = (Temp_Sweep_List.Count * uiDouble_DwellTime.Value).ToString("0.00");
                uiLb_EstimatedTime.Text = "預估時間 :" + temp + "秒";
            }
        }
        /// <summary>
        /// Runs on edits to start, end or step. The list is built only to count points, and nothing
        /// is sent to the generator.
        /// </summary>
        private void txt_CalculateEstimatedTime(object sender, EventArgs e)
        {
            List<double> Temp_Sweep_List = new List<double>();
            if (uiTxt_Sweep_Start_Freq.Text != string.Empty && uiTxt_Sweep_End_Freq.Text != string.Empty &&
                uiDouble_DwellTime.Value != 0 && uiTxt_Sweep_Step.Text != string.Empty && uiTxt_Sweep_Step.Text != "0")
            {
                double startFreq = Convert.ToDouble(uiTxt_Sweep_Start_Freq.Text) * 1000,
                       endFreq = Convert.ToDouble(uiTxt_Sweep_End_Freq.Text) * 1000,
                       step = Convert.ToDouble(uiTxt_Sweep_Step.Text);
                if (NowStepType == StepType.Percentage)
                {

                    while (startFreq > 0 && startFreq < endFreq)
                    {
                        Temp_Sweep_List.Add(startFreq);
                        startFreq *= 1 + (step / 100);
                    }
                }
                else
                {

                    while (startFreq <= endFreq)
                    {
                        Temp_Sweep_List.Add(startFreq);
                        startFreq += step * 1000;
                    }
                }
                string temp = (Temp_Sweep_List.Count * uiDouble_DwellTime.Value).ToString("0.00");
                uiLb_EstimatedTime.Text = "預估時間 :" + temp + "秒";
            }
        }
        #region XML Setting
        /// <summary>
        /// Reads each section named by enFuncGenDataType under the FuncGen root into _Class. A
        /// section the tool returns as null leaves its fields untouched.
        /// </summary>
        private void LoadXML_Params(string XML_Path)
        {
            // The file path comes from ITS_Directory.FuncGenSetting. The XML_Tool wrapper does the
            // reading.
            ThirdPartyTools.XML_Tool XMLtool = new ThirdPartyTools.XML_Tool(XML_Path);
            foreach (enFuncGenDataType item in ThirdPartyTools.EnumTool.EnumToList<enFuncGenDataType>())
            {
                string Node = $"FuncGen/{item}";
                // Each child of the section becomes a name and text pair. The keys below must
                // match the element names written by SaveXML_Params.
                List<KeyValuePair<string, string>> value = XMLtool.GetAllValue(Node);
                if (value != null)
                {
                    switch (item)
                    {
                        case enFuncGenDataType._COMMON_:
                            int iFunctionType = -1;

                            // A missing key makes Find return a default pair with a null Value.
                            // TryParse then fails and writes 0, so the -1 starting values never
                            // survive: a missing or bad number becomes 0.
                            KeyValuePair<string, string> pred = value.Find(x => x.Key == "FunctionType");
                            int.TryParse(pred.Value, out iFunctionType);
                            _Class.FunctionType = iFunctionType;

                            bool isHighZ_Enable = false;
                            KeyValuePair<string, string> presHighZ_Enable = value.Find(x => x.Key == "HighZ");
                            // Only the exact text "True", as written by bool.ToString in
                            // SaveXML_Params, counts as enabled. Anything else, including a
                            // missing key, gives false.
                            isHighZ_Enable = presHighZ_Enable.Value == "True" ? true : false;
                            _Class.HighZ_Enable = isHighZ_Enable;

                            double IMP = -1;
                            KeyValuePair<string, string> presIMP = value.Find(x => x.Key == "IMP");
                            double.TryParse(presIMP.Value, out IMP);
                            _Class.Impedance = IMP;

                            bool RandomAmp_En = false;
                            KeyValuePair<string, string> preRandomAmp_En = value.Find(x => x.Key == "Random_Amp_En");
                            RandomAmp_En = preRandomAmp_En.Value == "True" ? true : false;
                            _Class.RandomAmp_En = RandomAmp_En;

                            double High_Max = -1;
                            KeyValuePair<string, string> preHigh_Max = value.Find(x => x.Key == "Random_Amp_High_Max");
                            double.TryParse(preHigh_Max.Value, out High_Max);
                            _Class.RandomAmp_High_Max = High_Max;

                            double High_Min = -1;
                            KeyValuePair<string, string> preHigh_Min = value.Find(x => x.Key == "Random_Amp_High_Min");
                            double.TryParse(preHigh_Min.Value, out High_Min);
                            _Class.RandomAmp_High_Min = High_Min;

                            double Low_Max = -1;
                            KeyValuePair<string, string> preLow_Max = value.Find(x => x.Key == "Random_Amp_Low_Max");
                            double.TryParse(preLow_Max.Value, out Low_Max);
                            _Class.RandomAmp_Low_Max = Low_Max;

                            double Low_Min = -1;
                            KeyValuePair<string, string> preLow_Min = value.Find(x => x.Key == "Random_Amp_Low_Min");
                            double.TryParse(preLow_Min.Value, out Low_Min);
                            _Class.RandomAmp_Low_Min = Low_Min;

                            double RandomIntervalTime = -1;
                            KeyValuePair<string, string> preRandomIntervalTime = value.Find(x => x.Key == "Random_Amp_Interval_Time");
                            double.TryParse(preRandomIntervalTime.Value, out RandomIntervalTime);
                            _Class.RandomAmp_IntervalTime = RandomIntervalTime;
                            break;
                        // Fixed frequency is stored in kHz, as shown in its box. The Hz conversion
                        // happens only when sending.
                        case enFuncGenDataType._FIXED_:
                            double freq = -1;
                            KeyValuePair<string, string> FixFreq = value.Find(x => x.Key == "Frequence_Value");
                            double.TryParse(FixFreq.Value, out freq);
                            _Class.Fixed_Frequence_Value = freq;

                            double Low_Amplitude = -1;
                            KeyValuePair<string, string> FixLow_Amplitude = value.Find(x => x.Key == "Low_Amplitude_Value");
                            double.TryParse(FixLow_Amplitude.Value, out Low_Amplitude);
                            _Class.Fixed_Low_Amplitude_Value = Low_Amplitude;

                            double High_Amplitude = -1;
                            KeyValuePair<string, string> FixHigh_Amplitude = value.Find(x => x.Key == "High_Amplitude_Value");
                            double.TryParse(FixHigh_Amplitude.Value, out High_Amplitude);
                            _Class.Fixed_High_Amplitude_Value = High_Amplitude;


                            // Phase is stored as a whole number of degrees. A value like "12.5"
                            // fails int.TryParse and loads as 0.
                            int Phase = -1;
                            KeyValuePair<string, string> FixPhase = value.Find(x => x.Key == "Phase");
                            int.TryParse(FixPhase.Value, out Phase);
                            _Class.Fixed_Phase = Phase;
                            break;
                        // Sweep start and end are kept in kHz. Step_Type is the StepType index.
                        case enFuncGenDataType._SWEEP_:
                            double Sweep_freq = -1;
                            KeyValuePair<string, string> Sweep_Start_FreqValue = value.Find(x => x.Key == "Start_Frequence_Value");
                            double.TryParse(Sweep_Start_FreqValue.Value, out Sweep_freq);
                            _Class.Sweep_Start_Frequence_Value = Sweep_freq;

                            double Sweep_End_FreqValue = -1;
                            KeyValuePair<string, string> Sweep_EndFreqValue = value.Find(x => x.Key == "End_Frequence_Value");
                            double.TryParse(Sweep_EndFreqValue.Value, out Sweep_End_FreqValue);
                            _Class.Sweep_End_Frequence_Value = Sweep_End_FreqValue;

                            double Sweep_Low_Amplitude = -1;
                            KeyValuePair<string, string> Sweep_Low_AmplitudeValue = value.Find(x => x.Key == "Low_Amplitude_Value");
                            double.TryParse(Sweep_Low_AmplitudeValue.Value, out Sweep_Low_Amplitude);
                            _Class.Sweep_Low_Amplitude_Value = Sweep_Low_Amplitude;

                            double Sweep_High_Amplitude = -1;
                            KeyValuePair<string, string> Sweep_High_AmplitudeValue = value.Find(x => x.Key == "High_Amplitude_Value");
                            double.TryParse(Sweep_High_AmplitudeValue.Value, out Sweep_High_Amplitude);
                            _Class.Sweep_High_Amplitude_Value = Sweep_High_Amplitude;

                            int Sweep_StepType = -1;
                            KeyValuePair<string, string> Sweep_StepTypeValue = value.Find(x => x.Key == "Step_Type");
                            int.TryParse(Sweep_StepTypeValue.Value, out Sweep_StepType);
                            _Class.Sweep_StepType = Sweep_StepType;

                            double Sweep_Step = -1;
                            KeyValuePair<string, string> Sweep_StepValue = value.Find(x => x.Key == "Step");
                            double.TryParse(Sweep_StepValue.Value, out Sweep_Step);
                            _Class.Sweep_Step = Sweep_Step;

                            double Sweep_DwellTime = -1;
                            KeyValuePair<string, string> Sweep_DwellTimeValue = value.Find(x => x.Key == "Dwell_Time");
                            double.TryParse(Sweep_DwellTimeValue.Value, out Sweep_DwellTime);
                            _Class.Sweep_DwellTime = Sweep_DwellTime;
                            break;
                        case enFuncGenDataType._MODULATION_:
                            bool Modulation_Enable = false;
                            KeyValuePair<string, string> Modulation_EnablePred = value.Find(x => x.Key == "Enable");
                            Modulation_Enable = Modulation_EnablePred.Value == "True" ? true : false;
                            _Class.Modulation_Enable = Modulation_Enable;

                            double Modulation_AM_Freq = -1;
                            KeyValuePair<string, string> Modulation_AM_FreqPred = value.Find(x => x.Key == "AM_Frequence");
                            double.TryParse(Modulation_AM_FreqPred.Value, out Modulation_AM_Freq);
                            _Class.Modulation_AM_Frequence_Value = Modulation_AM_Freq;

                            // Depth is parsed as an integer here, so a saved fractional depth such
                            // as "80.5" loads as 0.
                            int Modulation_AM_Depth = -1;
                            KeyValuePair<string, string> Modulation_AM_DepthPred = value.Find(x => x.Key == "AM_Depth");
                            int.TryParse(Modulation_AM_DepthPred.Value, out Modulation_AM_Depth);
                            _Class.Modulation_AM_Depth_Value = Modulation_AM_Depth;
                            break;
                        case enFuncGenDataType._PULSE_:
                            double DutyCycles = -1;
                            KeyValuePair<string, string> DutyCyclesPred = value.Find(x => x.Key == "DutyCycles");
                            double.TryParse(DutyCyclesPred.Value, out DutyCycles);
                            _Class.Pulse_DutyCycles = DutyCycles;

                            double Leading = -1;
                            KeyValuePair<string, string> LeadingPred = value.Find(x => x.Key == "Leading");
                            double.TryParse(LeadingPred.Value, out Leading);
                            _Class.Pulse_Leading = Leading;

                            double Trailing = -1;
                            KeyValuePair<string, string> TrailingPred = value.Find(x => x.Key == "Trailing");
                            double.TryParse(TrailingPred.Value, out Trailing);
                            _Class.Pulse_Trailing = Trailing;

                            // Stores the Units combo index, which UpdateUIFromData assigns
                            // straight back to that combo.
                            int Units = -1;
                            KeyValuePair<string, string> UnitsPred = value.Find(x => x.Key == "Units");
                            int.TryParse(UnitsPred.Value, out Units);
                            _Class.Pulse_Units = Units;

                            break;
                        default:
                            break;
                    }
                }


            }
        }
        /// <summary>
        /// Builds a new document with one element per enFuncGenDataType section under the FuncGen
        /// root and overwrites the file at XML_Path. The element names are the keys LoadXML_Params
        /// looks up.
        /// </summary>
        private void SaveXML_Params(string XML_Path)
        {
            // Starts empty each time, so elements not written here are not kept from the previous
            // file.
            XmlDocument XML_doc = new XmlDocument();

            //加入一個XMLdocument,版本為1.0,編碼UTF-8,需要獨立(Yes,No)
            XmlDeclaration xmldecl = XML_doc.CreateXmlDeclaration("1.0", "UTF-8", "");

            //XML_doc加入一個節點
            XML_doc.AppendChild(xmldecl);

            //XML_doc內的根
            XmlElement XML_Node = XML_doc.CreateElement("FuncGen");

            //將根加入此document
            XML_doc.AppendChild(XML_Node);

            // The sections are written in enum order. The default case writes nothing for any
            // other member.
            foreach (enFuncGenDataType item in ThirdPartyTools.EnumTool.EnumToList<enFuncGenDataType>())
            {
                
                switch (item)
				{
					case enFuncGenDataType._COMMON_:
                        // 一級節點名子
                        XmlElement Normal = XML_doc.CreateElement(item.ToString());

                        // 一級節點
                        XML_doc.DocumentElement.AppendChild(Normal);

                        // 多級節點							    								 
                        XmlElement FunctionType = XML_doc.CreateElement(nameof(this._Class.FunctionType));
                        // nameof gives "FunctionType", the same key the loader searches for.
                        FunctionType.InnerText = this._Class.FunctionType.ToString();

                        // 多級節點 (一級節點過來的)
                        Normal.AppendChild(FunctionType);

                        // bool.ToString writes "True" or "False", which matches the loader's exact
                        // "True" comparison.
                        XmlElement HighZ = XML_doc.CreateElement("HighZ");
                        HighZ.InnerText = this._Class.HighZ_Enable.ToString();
                        Normal.AppendChild(HighZ);

                        XmlElement IMP = XML_doc.CreateElement("IMP");
                        IMP.InnerText = this._Class.Impedance.ToString();
                        Normal.AppendChild(IMP);

                        XmlElement Random_Amp_En = XML_doc.CreateElement("Random_Amp_En");
                        Random_Amp_En.InnerText = this._Class.RandomAmp_En.ToString();
                        Normal.AppendChild(Random_Amp_En);


                        XmlElement Random_Amp_High_Max = XML_doc.CreateElement("Random_Amp_High_Max");
                        Random_Amp_High_Max.InnerText = this._Class.RandomAmp_High_Max.ToString();
                        Normal.AppendChild(Random_Amp_High_Max);


                        XmlElement Random_Amp_High_Min = XML_doc.CreateElement("Random_Amp_High_Min");
                        Random_Amp_High_Min.InnerText = this._Class.RandomAmp_High_Min.ToString();
                        Normal.AppendChild(Random_Amp_High_Min);


                        XmlElement Random_Amp_Low_Max = XML_doc.CreateElement("Random_Amp_Low_Max");
                        Random_Amp_Low_Max.InnerText = this._Class.RandomAmp_Low_Max.ToString();
                        Normal.AppendChild(Random_Amp_Low_Max);


                        XmlElement Random_Amp_Low_Min = XML_doc.CreateElement("Random_Amp_Low_Min");
                        Random_Amp_Low_Min.InnerText = this._Class.RandomAmp_Low_Min.ToString();
                        Normal.AppendChild(Random_Amp_Low_Min);

                        XmlElement Random_Amp_IntervalTime = XML_doc.CreateElement("Random_Amp_Interval_Time");
                        Random_Amp_IntervalTime.InnerText = this._Class.RandomAmp_IntervalTime.ToString();
                        Normal.AppendChild(Random_Amp_IntervalTime);

                        break;
					case enFuncGenDataType._FIXED_:
						XmlElement Fixed = XML_doc.CreateElement(item.ToString());

						// 一級節點
						XML_doc.DocumentElement.AppendChild(Fixed);

						// 多級節點							    								 
						XmlElement Fixed_Frequence_Value = XML_doc.CreateElement("Frequence_Value");
						Fixed_Frequence_Value.InnerText = this._Class.Fixed_Frequence_Value.ToString();

						// 多級節點 (一級節點過來的)
						Fixed.AppendChild(Fixed_Frequence_Value);

						// 多級節點
						XmlElement Low_Amplitude_Value = XML_doc.CreateElement("Low_Amplitude_Value");
						Low_Amplitude_Value.InnerText = this._Class.Fixed_Low_Amplitude_Value.ToString();

						// 多級節點 (一級節點過來的)
						Fixed.AppendChild(Low_Amplitude_Value);

						// 多級節點
						XmlElement High_Amplitude_Value = XML_doc.CreateElement("High_Amplitude_Value");
						High_Amplitude_Value.InnerText = this._Class.Fixed_High_Amplitude_Value.ToString();

						// 多級節點 (一級節點過來的)
						Fixed.AppendChild(High_Amplitude_Value);

						// 多級節點
						XmlElement Phase_Value = XML_doc.CreateElement("Phase");
						Phase_Value.InnerText = this._Class.Fixed_Phase.ToString();

						// 多級節點 (一級節點過來的)
						Fixed.AppendChild(Phase_Value);
						break;
					case enFuncGenDataType._SWEEP_:
                        XmlElement Sweep = XML_doc.CreateElement(item.ToString());

						// 一級節點
						XML_doc.DocumentElement.AppendChild(Sweep);

						// 多級節點							    								 
						XmlElement Sweep_Start_Frequence_Value = XML_doc.CreateElement("Start_Frequence_Value");
						Sweep_Start_Frequence_Value.InnerText = this._Class.Sweep_Start_Frequence_Value.ToString();

						// 多級節點 (一級節點過來的)
						Sweep.AppendChild(Sweep_Start_Frequence_Value);

						// 多級節點
						XmlElement Sweep_End_Frequence_Value = XML_doc.CreateElement("End_Frequence_Value");
						Sweep_End_Frequence_Value.InnerText = this._Class.Sweep_End_Frequence_Value.ToString();

						// 多級節點 (一級節點過來的)
						Sweep.AppendChild(Sweep_End_Frequence_Value);

						// 多級節點
						XmlElement Sweep_Low_Amplitude_Value = XML_doc.CreateElement("Low_Amplitude_Value");
						Sweep_Low_Amplitude_Value.InnerText = this._Class.Sweep_Low_Amplitude_Value.ToString();

						// 多級節點 (一級節點過來的)
						Sweep.AppendChild(Sweep_Low_Amplitude_Value);

						// 多級節點
						XmlElement Sweep_High_Amplitude_Value = XML_doc.CreateElement("High_Amplitude_Value");
						Sweep_High_Amplitude_Value.InnerText = this._Class.Sweep_High_Amplitude_Value.ToString();

						// 多級節點 (一級節點過來的)
						Sweep.AppendChild(Sweep_High_Amplitude_Value);


						// 多級節點
						XmlElement Sweep_StepType = XML_doc.CreateElement("Step_Type");
						Sweep_StepType.InnerText = this._Class.Sweep_StepType.ToString();

						// 多級節點 (一級節點過來的)
						Sweep.AppendChild(Sweep_StepType);

						// 多級節點
						XmlElement Sweep_Step = XML_doc.CreateElement("Step");
						Sweep_Step.InnerText = this._Class.Sweep_Step.ToString();

						// 多級節點 (一級節點過來的)
						Sweep.AppendChild(Sweep_Step);


						// 多級節點
						XmlElement Sweep_DwellTime = XML_doc.CreateElement("Dwell_Time");
						Sweep_DwellTime.InnerText = this._Class.Sweep_DwellTime.ToString();

						// 多級節點 (一級節點過來的)
						Sweep.AppendChild(Sweep_DwellTime);

						break;
					case enFuncGenDataType._MODULATION_:
						XmlElement Modulation = XML_doc.CreateElement(item.ToString());

						// 一級節點
						XML_doc.DocumentElement.AppendChild(Modulation);

						// 多級節點							    								 
						XmlElement Modulation_Enable = XML_doc.CreateElement("Enable");
						Modulation_Enable.InnerText = this._Class.Modulation_Enable.ToString();

						// 多級節點 (一級節點過來的)
						Modulation.AppendChild(Modulation_Enable);

						// 多級節點
						XmlElement Modulation_AM_Frequence = XML_doc.CreateElement("AM_Frequence");
						Modulation_AM_Frequence.InnerText = this._Class.Modulation_AM_Frequence_Value.ToString();

						// 多級節點 (一級節點過來的)
						Modulation.AppendChild(Modulation_AM_Frequence);

						// 多級節點
						XmlElement Modulation_AM_Depth = XML_doc.CreateElement("AM_Depth");
						Modulation_AM_Depth.InnerText = this._Class.Modulation_AM_Depth_Value.ToString();

						// 多級節點 (一級節點過來的)
						Modulation.AppendChild(Modulation_AM_Depth);		    						
						break;
					case enFuncGenDataType._PULSE_:
						XmlElement Pulse = XML_doc.CreateElement(item.ToString());

						// 一級節點
						XML_doc.DocumentElement.AppendChild(Pulse);

						// 多級節點							    								 
						XmlElement Pulse_DutyCycles = XML_doc.CreateElement("DutyCycles");
						Pulse_DutyCycles.InnerText = this._Class.Pulse_DutyCycles.ToString();

						// 多級節點 (一級節點過來的)
						Pulse.AppendChild(Pulse_DutyCycles);

						// 多級節點
						XmlElement Pulse_Leading = XML_doc.CreateElement("Leading");
						Pulse_Leading.InnerText = this._Class.Pulse_Leading.ToString();

						// 多級節點 (一級節點過來的)
						Pulse.AppendChild(Pulse_Leading);

						// 多級節點
						XmlElement Pulse_Trailing = XML_doc.CreateElement("Trailing");
						Pulse_Trailing.InnerText = this._Class.Pulse_Trailing.ToString();

						// 多級節點 (一級節點過來的)
						Pulse.AppendChild(Pulse_Trailing);

						// 多級節點
						XmlElement Pulse_Units = XML_doc.CreateElement("Units");
						Pulse_Units.InnerText = this._Class.Pulse_Units.ToString();

						// 多級節點 (一級節點過來的)
						Pulse.AppendChild(Pulse_Units);										
						break;
					default:
						break;
				}
            }

            // XmlDocument.Save replaces any existing file at this path.
            XML_doc.Save(XML_Path);
        }
        /// <summary>
        /// Copies _Class into the controls. Setting combo indices and values here fires the
        /// designer-wired handlers, such as the ones that set NowFunction and NowStepType.
        /// </summary>
        private void UpdateUIFromData()
        {
            // Assigning the index fires the function combo handler, which sets NowFunction from
            // the loaded value.
            uiCb_Function.SelectedIndex = _Class.FunctionType;
            uiChk_HighZ.Checked = _Class.HighZ_Enable;
            uiDouble_IMP.Value = _Class.Impedance;

            uiDouble_FixFreq.Value = _Class.Fixed_Frequence_Value;
            uiDouble_Amp_Low.Value = _Class.Fixed_Low_Amplitude_Value;
            uiDouble_Amp_High.Value = _Class.Fixed_High_Amplitude_Value;
            uiTxt_Phase.Text = _Class.Fixed_Phase.ToString();

            uiTxt_Sweep_Start_Freq.Text = _Class.Sweep_Start_Frequence_Value.ToString();
            uiTxt_Sweep_End_Freq.Text = _Class.Sweep_End_Frequence_Value.ToString();
            uiTxt_Sweep_Amp_Low.Text = _Class.Sweep_Low_Amplitude_Value.ToString();
            uiTxt_Sweep_Amp_High.Text = _Class.Sweep_High_Amplitude_Value.ToString();
            // Fires the step-type handler, which relabels the step box and computes an estimate
            // from the boxes filled so far.
            uiCb_StepType.SelectedIndex = _Class.Sweep_StepType;
            uiTxt_Sweep_Step.Text = _Class.Sweep_Step.ToString();
            uiDouble_DwellTime.Value = _Class.Sweep_DwellTime;

            uiChk_Mudulation_En.Checked = _Class.Modulation_Enable;
            uiTxt_AM_Freq.Text = this._Class.Modulation_AM_Frequence_Value.ToString();
            uiTxt_AM_Depth.Text = this._Class.Modulation_AM_Depth_Value.ToString();

            uiChk_RandomAmp.Checked = _Class.RandomAmp_En;
            uiTxt_Random_Amp_High_Max.Text = _Class.RandomAmp_High_Max.ToString();
            uiTxt_Random_Amp_High_Min.Text = _Class.RandomAmp_High_Min.ToString();
            uiTxt_Random_Amp_Low_Max.Text = _Class.RandomAmp_Low_Max.ToString();
            uiTxt_Random_Amp_Low_Min.Text = _Class.RandomAmp_Low_Min.ToString();
            uiDouble_RandomIntervalTime.Value = _Class.RandomAmp_IntervalTime;

            // Setting the units index fires the shared combo handler, which updates SelectedUnit.
            uiCb_Units.SelectedIndex = _Class.Pulse_Units;
            uiDouble_PulseDutyCycle.Value = _Class.Pulse_DutyCycles;
            uiDouble_Leading.Value = _Class.Pulse_Leading;
            uiDouble_Trailing.Value = _Class.Pulse_Trailing;
        }

        /// <summary>
        /// Copies the controls into _Class before saving. The first text box that cannot be parsed
        /// throws FormatException, and FuncGenfm_FormClosing catches it.
        /// </summary>
        private void UpdateDataFromUI()
        {
            this._Class.FunctionType = uiCb_Function.SelectedIndex;
            this._Class.HighZ_Enable = uiChk_HighZ.Checked;
            this._Class.Impedance = uiDouble_IMP.Value;

            this._Class.Fixed_Frequence_Value = uiDouble_FixFreq.Value;
            this._Class.Fixed_Low_Amplitude_Value = uiDouble_Amp_Low.Value;
            this._Class.Fixed_High_Amplitude_Value = uiDouble_Amp_High.Value;
            // Phase is parsed as a double and rounded to int: "12.6" is saved as 13.
            this._Class.Fixed_Phase = Convert.ToInt32(Convert.ToDouble(uiTxt_Phase.Text));

            // Sweep frequencies are saved in kHz, as typed, without the Hz conversion used when
            // sending.
            this._Class.Sweep_Start_Frequence_Value = Convert.ToDouble(uiTxt_Sweep_Start_Freq.Text);
            this._Class.Sweep_End_Frequence_Value = Convert.ToDouble(uiTxt_Sweep_End_Freq.Text);
            this._Class.Sweep_Low_Amplitude_Value = Convert.ToDouble(uiTxt_Sweep_Amp_Low.Text);
            this._Class.Sweep_High_Amplitude_Value = Convert.ToDouble(uiTxt_Sweep_Amp_High.Text);
            this._Class.Sweep_StepType = uiCb_StepType.SelectedIndex;
            this._Class.Sweep_Step = Convert.ToDouble(uiTxt_Sweep_Step.Text);
            this._Class.Sweep_DwellTime = uiDouble_DwellTime.Value;

            this._Class.Modulation_Enable = uiChk_Mudulation_En.Checked;
            this._Class.Modulation_AM_Frequence_Value = Convert.ToDouble(uiTxt_AM_Freq.Text);
            this._Class.Modulation_AM_Depth_Value = Convert.ToDouble(uiTxt_AM_Depth.Text);

            this._Class.RandomAmp_En = uiChk_RandomAmp.Checked;
            this._Class.RandomAmp_High_Max = Convert.ToDouble(uiTxt_Random_Amp_High_Max.Text);
            this._Class.RandomAmp_High_Min = Convert.ToDouble(uiTxt_Random_Amp_High_Min.Text);
            this._Class.RandomAmp_Low_Max = Convert.ToDouble(uiTxt_Random_Amp_Low_Max.Text);
            this._Class.RandomAmp_Low_Min = Convert.ToDouble(uiTxt_Random_Amp_Low_Min.Text);
            this._Class.RandomAmp_IntervalTime = uiDouble_RandomIntervalTime.Value;

            this._Class.Pulse_Units = uiCb_Units.SelectedIndex;
            this._Class.Pulse_DutyCycles = uiDouble_PulseDutyCycle.Value;
            this._Class.Pulse_Leading = uiDouble_Leading.Value;
            this._Class.Pulse_Trailing = uiDouble_Trailing.Value;

        }
        #endregion
        /// <summary>
        /// Flat record of every persisted setting. Frequencies are in kHz, and FunctionType,
        /// Sweep_StepType and Pulse_Units are combo indices for FuncWave, StepType and Units.
        /// </summary>
        public struct _Param
        {
            public int FunctionType;
            public bool HighZ_Enable;
            public double Impedance;
            public double Fixed_Frequence_Value;
            public double Fixed_Low_Amplitude_Value;
            public double Fixed_High_Amplitude_Value;
            public int Fixed_Phase;
            public double Sweep_Start_Frequence_Value;
            public double Sweep_End_Frequence_Value;
            public double Sweep_Low_Amplitude_Value;
            public double Sweep_High_Amplitude_Value;
            public int Sweep_StepType;
            public double Sweep_Step;
            public double Sweep_DwellTime;
            public bool Modulation_Enable;
            public double Modulation_AM_Frequence_Value;
            public double Modulation_AM_Depth_Value;
            public bool RandomAmp_En;
            public double RandomAmp_High_Min;
            public double RandomAmp_High_Max;
            public double RandomAmp_Low_Min;
            public double RandomAmp_Low_Max;
            public double RandomAmp_IntervalTime;
            public double Pulse_DutyCycles;
            public double Pulse_Leading;
            public double Pulse_Trailing;
            public int Pulse_Units;
        }

        /// <summary>
        /// High Z disables the impedance box, since the value is unused in that state, and sends
        /// the new setting at once when connected.
        /// </summary>
        private void uiChk_HighZ_CheckedChanged(object sender, EventArgs e)
        {
            UICheckBox chk = sender as UICheckBox;
            uiDouble_IMP.Enabled = !chk.Checked;
            if (isConnect)
            {
               _FuncGen.SetIMPedance(uiDouble_IMP.Value, chk.Checked);
            }
        }

        /// <summary>
        /// Sends a new impedance only when connected and not in High Z; otherwise the change waits
        /// until Connect or the checkbox sends it.
        /// </summary>
        private void uiDouble_IMP_ValueChanged(object sender, double value)
        {
            UIDoubleUpDown udDown = sender as UIDoubleUpDown;
            if (isConnect && !uiChk_HighZ.Checked)
            {
                _FuncGen.SetIMPedance(udDown.Value, false);
            }
        }

        /// <summary>
        /// Uses the sweep boxes and the same list rules as the sweep, but outputs only the first
        /// frequency. Each later entry waits for a call to SetNextFrequency, and no worker or
        /// stopwatch is started.
        /// </summary>
        private void uiBtn_PanelTestControl_Click(object sender, EventArgs e)
        {
            if (Convert.ToDouble(uiTxt_AM_Depth.Text) > 100)
            {
                MessageBox.Show("百分比數值不可以大於100!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            AllTestFreqList.Clear();
            if (uiTxt_Sweep_Start_Freq.Text == "" || uiTxt_Sweep_End_Freq.Text == "" || uiTxt_Sweep_Step.Text == "")
            {
                MessageBox.Show("設定值不得為空", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            double startFreq = Convert.ToDouble(uiTxt_Sweep_Start_Freq.Text) * 1000,
                   endFreq = Convert.ToDouble(uiTxt_Sweep_End_Freq.Text) * 1000,
                   step = Convert.ToDouble(uiTxt_Sweep_Step.Text);

            bool isSweepStart = uiChk_RandomAmp.Checked;
            bool isRandomFreq = uiChk_RandomFreq.Checked;
            if (startFreq > endFreq)
            {
                MessageBox.Show("Start Frequence不可以大於End Frequence", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (step <= 0)
            {
                MessageBox.Show("Step必須大於0", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (uiTxt_Sweep_Start_Freq.Text == "" || uiTxt_Sweep_End_Freq.Text == "" || uiTxt_Sweep_Step.Text == "" || uiDouble_DwellTime.Value <= 0)
            {
                MessageBox.Show("設定值不得為空", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!isRandomFreq)
            {
                if (NowStepType == StepType.Percentage)
                {
                    if (step > 100)
                    {
                        MessageBox.Show("Step是Percentage時數值不可以大於100!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (startFreq <= 0)
                    {
                        MessageBox.Show("Step是Percentage時Start Frequence必須大於0", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    while (startFreq < endFreq)
                    {
                        AllTestFreqList.Add(startFreq);
                        startFreq *= 1 + (step / 100);
                    }
                }
                else
                {
                    while (startFreq <= endFreq)
                    {
                        AllTestFreqList.Add(startFreq);
                        startFreq += step * 1000;
                    }
                }
            }
            else
            {
                Random rand = new Random(Guid.NewGuid().GetHashCode());
                List<int> Temp_Sweep_List = new List<int>(Enumerable.Range((int)(startFreq / 1000), (int)(endFreq / 1000) - (int)(startFreq / 1000) + 1));
                Temp_Sweep_List = Temp_Sweep_List.OrderBy(num => rand.Next()).ToList();
                foreach (var item in Temp_Sweep_List)
                {
                    myTool.Save_DBG_Log("Freq : " + item.ToString() + "\n");
                    AllTestFreqList.Add(item * 1000);
                }
            }
            // Rejects a list with no entries. This also covers a percentage sweep whose start
            // already equals the end.
            if (AllTestFreqList.Count == 0)
            {
                MessageBox.Show("沒有可測試的頻率", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            fDwellTime = (float)uiDouble_DwellTime.Value;
            fDwellTime *= 1000;
            fRecordTime = fDwellTime;

            uiBtn_FixedStart.Enabled = false;
            uiBtn_SweepStart.Enabled = false;
            uiBtn_PanelTestControl.Enabled = false;
            uiBtn_Pause.Enabled = true;
            uiBtn_StopTest.Enabled = true;
            NowRunningMode = RunningMode.PanelTestControl;
            uiLb_Status.Text = " Status : " + NowRunningMode.ToString();

            // Same clamping and setup order as the sweep worker, but run directly on the UI
            // thread.
            bool isActice = true;
            if (float.Parse(uiTxt_Sweep_Amp_High.Text) < 0)
            {
                uiTxt_Sweep_Amp_High.Text = "0";
            }
            if (float.Parse(uiTxt_Sweep_Amp_Low.Text) > 0)
            {
                uiTxt_Sweep_Amp_Low.Text = "0";
            }
            isActice &= _FuncGen.SetVolt(float.Parse(uiTxt_Sweep_Amp_High.Text), float.Parse(uiTxt_Sweep_Amp_Low.Text));
            isActice &= _FuncGen.SetAMStatus(isModulationAM);
            isActice &= _FuncGen.SetAMFreq(Convert.ToDouble(uiTxt_AM_Freq.Text));
            isActice &= _FuncGen.SetAMDept(Convert.ToDouble(uiTxt_AM_Depth.Text));
            isActice &= _FuncGen.SetFunction(NowFunction.ToString());
            // Outputs entry 0 now. SetNextFrequency continues from entry 1.
            isActice &= _FuncGen.SetFrequence(AllTestFreqList[0]);
            if (NowFunction == FuncWave.PULS)
            {
                isActice &= _FuncGen.SetPulseDutyCycle(uiDouble_PulseDutyCycle.Value.ToString("#0.000"));
                isActice &= _FuncGen.SetPulseLeading(uiDouble_Leading.Value.ToString("#0.000"), SelectedUnit.ToString());
                isActice &= _FuncGen.SetPulseTrailing(uiDouble_Trailing.Value.ToString("#0.000"), SelectedUnit.ToString());
            }
            isActice &= _FuncGen.SetOutput(true);
            object SendFreqMsg = (AllTestFreqList[0] / 1000).ToString("#0.000") +
                                                       "kHz";

            UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_NOTIFY_FUNCTION_SESSION,
                                                           SendFreqMsg.ToString(), "");
            // The first point always shows 0 percent.
            int iCent = (int)((float)0 / ((float)(AllTestFreqList.Count - 1)) * 100);
            uiProcessBar1.Value = iCent;
            uiLb_Status.Text = "Status : " + NowRunningMode.ToString() + "_" + SendFreqMsg.ToString();
            Application.DoEvents();
            // Counter 1 points SetNextFrequency at the second frequency, since entry 0 was just
            // sent.
            iPanelTestTestCounter = 1;
        }
    }
    #endregion
}
