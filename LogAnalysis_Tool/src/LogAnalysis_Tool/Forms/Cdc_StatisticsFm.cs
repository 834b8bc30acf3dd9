/*
 * Hosts a CDC log browser. The user picks a folder, and Import reads every .cdc or .csv file in it
 * on a background worker: one file at a time for .cdc, in batches of parallel tasks for .csv. Each
 * file's parsed data goes into one CdcFunc that the distribution and grid child forms share.
 * Worker threads reach the form only by SendMessage to a window handle stored in GBV, and WndProc
 * turns those messages into list entries, wait-panel changes and rebuilt radio-button panels.
 * After reading, Data_Refresh classifies the logs, fills the IC type and channel boxes and runs
 * the analysis. On completion the style radio buttons are laid out for both child views.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using ThirdPartyTools;
using System.Windows.Forms.DataVisualization.Charting;

using LogAnalysisTool_Lib.Func;
using LogAnalysisTool_Lib.Forms;
using CSharp_PlayBar;

namespace LogAnalysis_Tool.Forms
{
    public partial class Cdc_StatisticsFm : Form
    {
        /// <summary>
        /// Factor each mouse-wheel step zooms the X axis by, in ZoomAction.
        /// </summary>
        private const float m_CZoomScale = 2.0f;
        public MainForm m_main = null;
        /// <summary>
        /// Replaced by a new instance each time OnShow_PleaseWait handles a Display message.
        /// </summary>
        private fmPleaseWait m_PleaseWait = new fmPleaseWait();
        private Cdc_DistributionFm m_CdcDistributionFm;
        private Cdc_2DimFm m_Cdc2DimFm;
        
        /// <summary>
        /// One instance, shared by reference with both child forms, so the logs read here are the
        /// ones they chart.
        /// </summary>
        private Func.CdcFunc m_CdcFunc;

        /// <summary>
        /// Mirrors chk_recursive and is read when a worker starts enumerating files.
        /// </summary>
        private bool m_bRecuChk = false;
        /// <summary>
        /// Mirrors check_cdc: true reads and parses *.cdc files one by one, false reads *.csv files
        /// in parallel batches.
        /// </summary>
        private bool m_cdc_type = true;
        /// <summary>
        /// Serializes access to m_CdcFunc from the file-reading tasks.
        /// </summary>
        private readonly object mLock = new object();

        /// <summary>
        /// Largest number of read tasks started before the worker waits for them all.
        /// </summary>
        int m_parallel_max_cnt = 10;

        /// <summary>
        /// Number of wheel-in steps currently applied; zoom-out steps are ignored once it is back
        /// to 0.
        /// </summary>
        private int m_FZoomLevel = 0;

        public Cdc_StatisticsFm(MainForm main, bool enable)
        {
            this.InitializeComponent();
            // Gives the top area three seventeenths of the form height, e.g. 609 px gives
            // (609/17)*3 = 35*3 = 105 px.
            splitContainer1.SplitterDistance = (splitContainer1.Height /17)*3;
            splitContainer2.SplitterDistance = this.toolStrip1.Height;
            splitContainer2.Panel1Collapsed = true;
            // The wait panel stays hidden until a WM_PLEASE_WAIT Display message opens it.
            splitContainer4.Panel2Collapsed = true;

            enable = false;
            m_bRecuChk = chk_recursive.Checked;
            m_CdcFunc = new Func.CdcFunc();

            // Both child forms are built before radio_byfile is checked below, because that check
            // runs radio_Comparison_CheckedChanged, which uses their gb_byfile_setting groups.
            m_CdcDistributionFm = new Cdc_DistributionFm(this, m_CdcFunc);
            m_CdcDistributionFm.MountToForm(tab_DataAnalysis);

            m_Cdc2DimFm = new Cdc_2DimFm(this, m_CdcFunc);
            m_Cdc2DimFm.MountToForm(tab_2Dim);

            // Stored so that worker threads and tasks can SendMessage to this form and its wait
            // panel without touching the controls.
            GBV.CDCFormHandle = this.Handle;
            GBV.CDC_Wait_Handle = this.panel_Wait.Handle;
            m_main = main;
            radio_byfile.Checked = true;
        }

        public void MountMyForm(Panel inPanel, string logPath)
        {
            this.FormBorderStyle = FormBorderStyle.None; // 標題不顯示
            // A form must stop being top-level before it can be added to another control's
            // Controls collection.
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;
            inPanel.Controls.Add(this);
            text_DataPath.Text = logPath;
            this.Show();
        }

        private void OnShow_PleaseWait(ref Message msg)
        {
            // WParam selects Hide or Display; for Display a non-zero LParam is handed to the
            // fmPleaseWait constructor and a zero LParam uses the parameterless one.
            WM_WPARAM w_fm = (WM_WPARAM)(int)msg.WParam;
            if (w_fm == WM_WPARAM.Hide)
            {
                // Collapsing the panel's split half hides the wait area again in the file list
                // column.
                splitContainer4.Panel2Collapsed = true;
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate() { m_PleaseWait.Close(); }));
                }
                else
                    m_PleaseWait.Close();
            }
            else if (w_fm == WM_WPARAM.Display)
            {
                splitContainer4.Panel2Collapsed = false;
                if (this.InvokeRequired)
                {
                    if (msg.LParam == IntPtr.Zero)
                        this.Invoke(new MethodInvoker(delegate() {
                            m_PleaseWait = new fmPleaseWait();
                            m_PleaseWait.Show();
                        }));
                    else
                    {
                        m_PleaseWait = new fmPleaseWait(msg.LParam);
                        m_PleaseWait.Show();
                    }
                }
                else
                {
                    m_PleaseWait = (msg.LParam == IntPtr.Zero) ? new fmPleaseWait() : new fmPleaseWait(msg.LParam);
                    m_PleaseWait.Show();
                }
            }
        }
        
        /// <summary>
        /// Maps a pixel position to axis values in four steps: percent of the chart, percent of the
        /// chart area, fraction of the inner plot, then axis range. With a 500 px wide chart, x =
        /// 250 gives 50%. A point outside the chart area or the inner plot gives (NaN, NaN).
        /// </summary>
        private PointD LocationInChart (Chart chart_NodePoint, double xMouse, double yMouse)
        {
            // Converts X and Y coordinates into chart areas. Sourse code:http://msdn.microsoft.com/en-us/library/dd456701.aspx#chartareas

            ChartArea CArea = chart_NodePoint.ChartAreas[0];

            PointD pointF = new PointD(xMouse / chart_NodePoint.Width * 100,yMouse / chart_NodePoint.Height * 100);
            if (pointF.X < CArea.Position.X || pointF.X > CArea.Position.Right || pointF.Y < CArea.Position.Y || pointF.Y > CArea.Position.Bottom)
                return new PointD(double.NaN, double.NaN);

            PointD pos = new PointD((pointF.X - CArea.Position.X) / CArea.Position.Width * 100,(pointF.Y - CArea.Position.Y) / CArea.Position.Height * 100);
            if (pos.X < CArea.InnerPlotPosition.X || pos.X > CArea.InnerPlotPosition.Right || pos.Y < CArea.InnerPlotPosition.Y || pos.Y > CArea.InnerPlotPosition.Bottom )
                return new PointD(double.NaN, double.NaN);

            PointD result = new PointD((pos.X - CArea.InnerPlotPosition.X) / CArea.InnerPlotPosition.Width,(pos.Y - CArea.InnerPlotPosition.Y) / CArea.InnerPlotPosition.Height);
            double cx = result.X * (CArea.AxisX.Maximum - CArea.AxisX.Minimum) + CArea.AxisX.Minimum;
            // Pixel Y grows downward while axis values grow upward, so the fraction is flipped
            // with 1 - Y.
            double cy = (1 - result.Y) * (CArea.AxisY.Maximum - CArea.AxisY.Minimum) + CArea.AxisY.Minimum;
            return new PointD(cx, cy);
        }

        /// <summary>
        /// Mouse-wheel handler for charts that zooms only the X axis around the pointer. Any
        /// exception, such as a sender that is not a Chart, is swallowed.
        /// </summary>
        public void ZoomAction(object sender, MouseEventArgs e)
        {
            Chart chart = sender as Chart;
            try
            {
                Axis AxisX = chart.ChartAreas[0].AxisX;                
                    double min = AxisX.ScaleView.ViewMinimum;
                    double max = AxisX.ScaleView.ViewMaximum;
                    double pos = AxisX.PixelPositionToValue(e.Location.X);

                Axis AxisY = chart.ChartAreas[0].AxisY;
                    double minY = AxisY.ScaleView.ViewMinimum;
                    double maxY = AxisY.ScaleView.ViewMaximum;
                
                    double posY = AxisY.PixelPositionToValue(e.Location.Y);
                
                PointD P = LocationInChart(chart, e.Location.X, e.Location.Y);
                
                // A zoom-out step counts the level down, and at 0 the zoom is reset to the full
                // range.
                if (e.Delta < 0 && m_FZoomLevel > 0)
                {
                    m_FZoomLevel--;
                    if (m_FZoomLevel <= 0)
                    {
                        m_FZoomLevel = 0;
                        AxisX.ScaleView.ZoomReset();
                    }
                    else 
                    {
                        // Widens the view around pos by m_CZoomScale, clamped to 0 and
                        // AxisX.Maximum. A 20..70 view with pos 40 becomes 0..100 (start
                        // max(40-20*2, 0) = 0, width 50*2).
                        double NZQZ = Math.Max(pos - (pos - min) * m_CZoomScale, 0);
                        double NBJS = Math.Min(NZQZ + ((max - min) * m_CZoomScale),AxisX.Maximum);

                        AxisX.ScaleView.Zoom(NZQZ, NBJS);
                    }
                }
                else if (e.Delta > 0)
                {
                    // Narrows the view around pos. A 0..100 view with pos 40 becomes 20..70: start
                    // max(40-40/2, 0) = 20, width (100-0)/2 = 50.
                    double value = Math.Max(pos - (pos - min) / m_CZoomScale, 0);
                    double value1 = Math.Min(value + (max - min) / 2, AxisX.Maximum);
                    AxisX.ScaleView.Zoom(value, value1);
                    m_FZoomLevel++;
                }
            }
            catch { }
        }

        /// <summary>
        /// With reset true, empties the log text, the file list and m_loginfo_db, and sets m_db_id
        /// back to 0 before a new import.
        /// </summary>
        public void Init(bool reset)
        {
            if (reset)
            {
                textBox_Content.Clear();
                listBox_Files.Items.Clear();
                m_CdcFunc.m_loginfo_db.Clear();
                m_CdcFunc.m_db_id = 0;
            }
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {
            // Leaving top level gave the form and its panels new window handles; they are taken
            // here, once the page is shown (Mono makes a window made on a hidden page a top-level
            // one).
            GBV.CDCFormHandle = this.Handle;
            GBV.CDC_Wait_Handle = this.panel_Wait.Handle;
            //---------------------reset node view
            tabControl1.SelectTab(this.tabShowLog);
            // Clearing m_loginfo_db first means the layout message sent on an empty path rebuilds
            // both radio panels with no buttons.
            Init(true);
            if (text_DataPath.Text == "")
            {
                MessageBoxEx.Show("Please input the folder path first\n", "Load Logs", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                Win32API.SendMessage(GBV.CDCFormHandle, WM_MSG.WM_LAYOUT_RADIOBUTTON, (IntPtr)0, (IntPtr)0);
            }
            else
            {
                // DoWork runs on a thread-pool thread. RunWorkerCompleted is raised back on this
                // UI thread, since the worker is started from a UI event.
                System.ComponentModel.BackgroundWorker backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
                backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWorkReadAllFiles);
                backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_WorkerCompleted_ReadAllFiles);
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Loads the whole file into log.content. On an I/O or access error it prints the message,
        /// sets content to null and returns false. Other exceptions are not caught here.
        /// </summary>
        private bool ThreadReadAllFiles(string fileName, CdcLogContent log)
        {
            try
            {
                string[] lines = File.ReadAllLines(fileName);
                log.content = new List<string>();
                log.content = lines.ToList();
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Console.WriteLine(e.Message);
                log.content = null;
                return false;
            }
        }

        private bool ReadFile_and_ParseData(string filename)
        {
            // Tasks call this concurrently, so the insert and Buffer_Init run one at a time under
            // mLock, and so do the parse's look-ups of m_AllLogs, which another task's insert may
            // be growing.
            CdcLogContent log = new CdcLogContent();
            lock(mLock)
            {
                // The slot is registered under the lock before the read, so the entry and its
                // buffer index exist even if the read then fails.
                m_CdcFunc.m_AllLogs.Add(filename, log);
                m_CdcFunc.m_AllLogs[filename].m_idx = m_CdcFunc.Buffer_Init();
                // The slot names its file before the read, so a file that cannot be read is
                // still found (invalid) by the look-ups that go through its slot.
                m_CdcFunc.LocalVariable._PlayBar_VAR[log.m_idx].full_fn = filename;
            }
            
            // A file that is missing or cannot be read (locked, access denied) returns here, before
            // its name is posted. Every listed name therefore has content that was read.
            if (ThreadReadAllFiles(filename, log) == false) return false;
            lock(mLock)
            {
                // Parsing also runs under mLock, so only the file reads themselves overlap between
                // tasks.
                if (m_cdc_type) m_CdcFunc.Load_RecordFile_CDC(filename);
                else m_CdcFunc.Load_RecordFile_CSV(filename);
            }

            // The name is put into a My_lParam so SendMessage can carry it. SendMessage waits
            // until WndProc has added it to listBox_Files.
            Win32API.My_lParam my_lparam = new Win32API.My_lParam();
            my_lparam.s = Win32API.Str_To_Unicode(filename);

            if (GBV.m_run_ui)
            {
                Win32API.SendMessage(GBV.CDCFormHandle, WM_MSG.WM_SHOW_FILE_NAME, (IntPtr)0, ref my_lparam);
            }
            return true;
        }

        private void bw_DoWorkReadAllFiles(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();

            // Opens the wait panel. The panel's handle goes as LParam to OnShow_PleaseWait.
            if (GBV.m_run_ui)
            {
                Win32API.SendMessage(GBV.CDCFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)(int)WM_WPARAM.Display, GBV.CDC_Wait_Handle);
            }

            DirectoryInfo dir = new DirectoryInfo(this.text_DataPath.Text);
            SearchOption opt = SearchOption.TopDirectoryOnly;
            if (m_bRecuChk) opt = SearchOption.AllDirectories;

            // The shared collections are emptied before any file task starts, so only files from
            // this import are present.
            m_CdcFunc.m_AllLogs.Clear();
            m_CdcFunc.LocalVariable._PlayBar_VAR.Clear();
            m_CdcFunc.LocalVariable.VarCDCTool_Multi.Clear();
            m_CdcFunc.LocalVariable.Var_Multi.Clear();
            
            // The extension follows check_cdc: *.cdc when m_cdc_type is true, else *.csv.
            String ext = "*.csv";
            if (m_cdc_type) ext = "*.cdc";
            var e_All = dir.EnumerateFiles(ext, opt).Select(file => file);
            // The directory is enumerated once here just to count files, and again below to read
            // them.
            int total_cnt = e_All.Count();
            //-------single_threading reading log files---------------
            if (m_cdc_type)
            {
                // .cdc files are read one after another on this worker thread.
                foreach (FileInfo file in dir.EnumerateFiles(ext, opt))
                {
                    ReadFile_and_ParseData(file.FullName);
                }
            }
            else
            {
                //-------Parallel reading log files---------------
                Task<bool>[] readlog = null;
                int k = 0;
                int i = 0;
                int wait_cnt = 0;
                // Splits the files into batches of m_parallel_max_cnt. For 23 files: 23/10 = 2
                // groups, mode = 3, so group_cnt becomes 3 and the batches are 10, 10 and 3. For
                // 20 files: group_cnt = 2 and mode = 0, so two batches of 10. For 7 files:
                // group_cnt goes from 0 to 1, and the single batch is all 7.
                int group_cnt = total_cnt / m_parallel_max_cnt;
                int mode = total_cnt % m_parallel_max_cnt;
                // Since mode is already below m_parallel_max_cnt, this is nonzero exactly when
                // mode is, which adds a group for the leftover files.
                if (mode % m_parallel_max_cnt != 0) group_cnt++;
                foreach (FileInfo fi in dir.EnumerateFiles(ext, opt))
                {
                    if (k == 0)
                    {
                        if (group_cnt > 1)
                        {
                            // Only the last group, index group_cnt-1, is sized to the leftover
                            // count.
                            if (((group_cnt - 1) == i) && mode != 0)
                            {
                                wait_cnt = mode;
                            }
                            else
                            {
                                wait_cnt = m_parallel_max_cnt;
                            }
                        }
                        else
                        {
                            wait_cnt = total_cnt;
                        }
                        Console.WriteLine("wait_cnt={0}", wait_cnt);
                        readlog = new Task<bool>[wait_cnt];
                    }
                    // The foreach variable is a new variable for each iteration, so each task
                    // reads its own file.
                    readlog[k++] = Task<bool>.Factory.StartNew(() => { return ReadFile_and_ParseData(fi.FullName); });

                    // When a batch is full, the worker blocks until every task in it has finished,
                    // then disposes them and starts the next batch at k = 0.
                    if (k == wait_cnt)
                    {
                        Console.WriteLine("idx={0}", k);
                        k = 0;
                        i++;
                        Task.WaitAll(readlog);
                        foreach (Task<bool> rl in readlog) rl.Dispose();
                        Console.WriteLine("done");
                    }
                }
            }
            // Runs on the worker thread. ShowDetail marshals its control updates with Invoke.
            Data_Refresh();
            sw.Stop();
        }

        /// <summary>
        /// Runs on the UI thread. It closes the wait panel and, when at least one log was
        /// classified, sends the message that rebuilds the style radio buttons in both child views.
        /// </summary>
        private void bw_WorkerCompleted_ReadAllFiles(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Win32API.SendMessage(GBV.CDCFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)(int)WM_WPARAM.Hide, GBV.CDC_Wait_Handle);
            if (m_CdcFunc.m_loginfo_db.Count != 0)
                Win32API.SendMessage(GBV.CDCFormHandle, WM_MSG.WM_LAYOUT_RADIOBUTTON, (IntPtr)0, (IntPtr)0);
        }

        /// <summary>
        /// Classfiy_Log fills m_loginfo_db. Only when it holds entries are the header boxes filled
        /// and Do_DataAnalysis run.
        /// </summary>
        public void Data_Refresh()
        {
            m_CdcFunc.Classfiy_Log();
            if (m_CdcFunc.m_loginfo_db.Count != 0)
            {
                ShowDetail();
                m_CdcFunc.Do_DataAnalysis();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Messages registered in Utility.mMessageReceiver are dispatched there first, then the
            // handlers below, and base.WndProc always runs last.
            WM_MSG wm_m = (WM_MSG)m.Msg;
            if (Utility.mMessageReceiver.Keys.Contains(wm_m))
            {
                Utility.mMessageReceiver[wm_m](ref m);
            }

            if (m.Msg == (int)(WM_MSG.WM_SHOW_FILE_NAME))
            {
                string ss = m.WParam.ToString();
                Win32API.My_lParam lParam = new Win32API.My_lParam();
                Type MM_type = lParam.GetType();
                // Copies the structure at LParam back into a My_lParam and turns it back into the
                // file name sent by ReadFile_and_ParseData.
                lParam = (Win32API.My_lParam)m.GetLParam(MM_type);
                string filename = Win32API.Unicode_To_Str(lParam.s);
                ListViewItem listViewItem = new ListViewItem();
                listViewItem.Text = filename;
                listViewItem.BackColor = Color.Red;
                listBox_Files.Items.Add(filename);
                // Grows HorizontalExtent to the widest name measured so far plus 10 px, so the
                // horizontal scrollbar reaches the end of long paths. The extent never shrinks.
                listBox_Files.HorizontalExtent = Math.Max(listBox_Files.HorizontalExtent, (int)listBox_Files.CreateGraphics().MeasureString(filename.Replace('\n', '\r'), listBox_Files.Font).Width + 10);
                // Owner drawing makes listBox_Files_DrawItem color each entry.
                listBox_Files.DrawMode = DrawMode.OwnerDrawVariable;
            }
            else if (m.Msg == (int)WM_MSG.WM_PLEASE_WAIT)
                OnShow_PleaseWait(ref m);
            else if (m.Msg == (int)WM_MSG.WM_LAYOUT_RADIOBUTTON)
            {
                // Rebuilds the radio buttons in both child forms' panels from the current log's
                // style flags.
                Layout_RadioButton(m_CdcDistributionFm.FLP_Node);
                Layout_RadioButton(m_Cdc2DimFm.FLP_ShowData);
            }

            if (m.Msg == (int)WM_MSG.INITPLAYBAR)
            {
                // Hides the wait panel, shows it, then hides it again, so it ends hidden.
                Win32API.SendMessage(GBV.CDCFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)(int)WM_WPARAM.Hide, GBV.panel_Wait_Handle);
                Win32API.SendMessage(GBV.CDCFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)(int)WM_WPARAM.Display, GBV.panel_Wait_Handle);
                Win32API.SendMessage(GBV.CDCFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)(int)WM_WPARAM.Hide, GBV.panel_Wait_Handle);
            }
            base.WndProc(ref m);
        }

        private void listBox_Files_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when the list has nothing to draw.
            if (e.Index < 0)
                return;
            Color color = e.ForeColor;
            // Each listed name is a key of m_AllLogs, because names are posted only after their
            // slot was added. Valid files draw blue, and files marked invalid (e.g. by
            // DeleteBoxItem) draw red.
            if (m_CdcFunc.m_AllLogs[((ListBox)sender).Items[e.Index].ToString()].isValidFile)
                color = Color.Blue;
            else
                color = Color.Red;
            e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(), e.Font, new SolidBrush(color), e.Bounds);
            e.DrawFocusRectangle();
        }

        private void listBox_Files_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listBox_Files.SelectedItem != null)
            {
                CdcLogContent log = m_CdcFunc.m_AllLogs[listBox_Files.SelectedItem.ToString()];
                textBox_Content.Clear();
                // Listed names always have content that was read, so the join does not meet a null
                // list.
                string strLog = string.Join(Environment.NewLine, log.content);
                textBox_Content.SelectedText = strLog;
                // Moves the caret near the start and scrolls there, so the log is shown from its
                // top.
                textBox_Content.SelectionStart = 1;
                textBox_Content.ScrollToCaret();
            }
        }

        private void btn_AddPath_Click(object sender, EventArgs e)
        {
            // Used as a folder picker. CheckFileExists and ValidateNames are off, so the
            // placeholder name can be confirmed, and only its directory is kept.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            string folderPath;
            openFileDialog.FileName = "Filename will be ignored";
            openFileDialog.CheckPathExists = true;
            openFileDialog.ShowReadOnly = false;
            openFileDialog.ReadOnlyChecked = true;
            openFileDialog.CheckFileExists = false;
            openFileDialog.InitialDirectory = text_DataPath.Text;
            openFileDialog.ValidateNames = false;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                folderPath = Path.GetDirectoryName(openFileDialog.FileName);
            }
            else
                return;
            text_DataPath.Text = folderPath;

            // The chosen folder is saved under Tool_Setting/CDC_Log_Path. When FilePath is empty,
            // an error box is shown and IniWriteValue is still called.
            INI_Tool_LAT ini = new INI_Tool_LAT(GBV.m_upper_path + "config\\AnalyzerSetting.ini");
            if (ini.FilePath == "")
                GBV.MyMessageBox(GBV.m_upper_path + "config\\AnalyzerSetting.ini was not found", "Tool_setting", MessageBoxIcon.Error);
            ini.IniWriteValue("Tool_Setting", "CDC_Log_Path", text_DataPath.Text);
        }

        private void chk_recursive_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            m_bRecuChk = checkBox.Checked;
        }


        /// <summary>
        /// Replaces the radio buttons in flp with one per style present in the current log. Mutual,
        /// Self_X and Self_Y give one button each, Key gives Key_Mutual, Key_X and Key_Y, and Pen
        /// gives Pen_X and Pen_Y. Buttons in a panel named FLP_Node go to the distribution form's
        /// handler, and all others go to the grid form's.
        /// </summary>
        private void Layout_RadioButton(FlowLayoutPanel flp)
        {
            // Existing buttons are removed and disposed one by one, and any still present are
            // cleared below.
            foreach (Control conn in flp.Controls)
            {
                flp.Controls.Remove(conn);
                conn.Dispose();
            }
            flp.Dock = System.Windows.Forms.DockStyle.Fill;
            flp.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
            flp.AutoScroll = true;
            if(flp.Controls.Count != 0)
                flp.Controls.Clear();
            bool v_init = false;
            foreach (CommonExt.enCDCSMStyle cdc_emum in Enum.GetValues(typeof(CommonExt.enCDCSMStyle)))
            {
                RadioButton radio_node = new RadioButton();
                // Skips None and keeps each flag set in the current log's CDC_Data_Style. This
                // reads m_loginfo_db[m_db_id]; with no log classified no button is laid out.
                if ( cdc_emum.ToString() != CommonExt.enCDCSMStyle.None.ToString() && m_CdcFunc.m_loginfo_db.Count != 0 && (m_CdcFunc.m_loginfo_db[m_CdcFunc.m_db_id].CDC_Data_Style & cdc_emum) == cdc_emum)
                {
                    // Each of these three flags gets a single button named after the flag itself.
                    if (cdc_emum == CommonExt.enCDCSMStyle.Mutual || cdc_emum == CommonExt.enCDCSMStyle.Self_X || cdc_emum == CommonExt.enCDCSMStyle.Self_Y)
                    {
                        radio_node.Name = string.Format("{0}", cdc_emum.ToString());
                        radio_node.Text = radio_node.Name;
                        radio_node.Visible = true;
                        if (flp.Name == "FLP_Node")
                            radio_node.CheckedChanged += m_CdcDistributionFm.Radio_CheckedChanged;
                        else
                            radio_node.CheckedChanged += m_Cdc2DimFm.Radio_CheckedChanged;
                        flp.Controls.Add(radio_node);
                    }
                    else if (cdc_emum == CommonExt.enCDCSMStyle.Key)
                    {
                        RadioButton radio_Key = new RadioButton();
                        radio_Key.Name = Enum_CdcName.Key_Mutual.ToString();
                        radio_Key.Text = radio_Key.Name;
                        radio_Key.Visible = true;
                        if (flp.Name == "FLP_Node")
                            radio_Key.CheckedChanged += m_CdcDistributionFm.Radio_CheckedChanged;
                        else
                            radio_Key.CheckedChanged += m_Cdc2DimFm.Radio_CheckedChanged;
                        flp.Controls.Add(radio_Key);

                        RadioButton radio_Far_act = new RadioButton();
                        radio_Far_act.Name = Enum_CdcName.Key_X.ToString();
                        radio_Far_act.Text = radio_Far_act.Name;
                        radio_Far_act.Visible = true;
                        if (flp.Name == "FLP_Node")
                            radio_Far_act.CheckedChanged += m_CdcDistributionFm.Radio_CheckedChanged;
                        else
                            radio_Far_act.CheckedChanged += m_Cdc2DimFm.Radio_CheckedChanged;
                        flp.Controls.Add(radio_Far_act);

                        RadioButton radio_Far_ref = new RadioButton();
                        radio_Far_ref.Name = Enum_CdcName.Key_Y.ToString();
                        radio_Far_ref.Text = radio_Far_ref.Name;
                        radio_Far_ref.Visible = true;
                        if (flp.Name == "FLP_Node")
                            radio_Far_ref.CheckedChanged += m_CdcDistributionFm.Radio_CheckedChanged;
                        else
                            radio_Far_ref.CheckedChanged += m_Cdc2DimFm.Radio_CheckedChanged;
                        flp.Controls.Add(radio_Far_ref);
                    }
                    else if (cdc_emum == CommonExt.enCDCSMStyle.Pen)
                    {
                        RadioButton radio_PEN = new RadioButton();
                        radio_PEN.Name = Enum_CdcName.Pen_X.ToString();
                        radio_PEN.Text = radio_PEN.Name;
                        radio_PEN.Visible = true;

                        if (flp.Name == "FLP_Node")
                            radio_PEN.CheckedChanged += m_CdcDistributionFm.Radio_CheckedChanged;
                        else
                            radio_PEN.CheckedChanged +=m_Cdc2DimFm.Radio_CheckedChanged;

                        flp.Controls.Add(radio_PEN);

                        RadioButton radio_PEN_F30 = new RadioButton();
                        radio_PEN_F30.Name = Enum_CdcName.Pen_Y.ToString();
                        radio_PEN_F30.Text = radio_PEN_F30.Name;
                        radio_PEN_F30.Visible = true;
                        if (flp.Name == "FLP_Node")
                            radio_PEN_F30.CheckedChanged += m_CdcDistributionFm.Radio_CheckedChanged;
                        else
                            radio_PEN_F30.CheckedChanged += m_Cdc2DimFm.Radio_CheckedChanged;

                        flp.Controls.Add(radio_PEN_F30);
                    }

                    // Only the first button added is checked. That raises its CheckedChanged, so
                    // the owning view starts on that style.
                    if (flp.Controls.Count != 0 && !v_init)
                    {
                        (flp.Controls[0] as RadioButton).Checked = true;
                        v_init = true;
                    }
                }
            }
        }

        /// <summary>
        /// Delete-key handler for list boxes whose entries are three comma-separated fields. For
        /// each selected entry it marks the m_AllLogs entry whose key contains the third field as
        /// invalid. It then removes that entry and every entry containing the first field (ByFile)
        /// or the text before its last '[' (ByFrame).
        /// </summary>
        public void DeleteBoxItem(object sender, KeyEventArgs e)
        {
            ListBox LB = (ListBox)sender;
            if (e.KeyCode == Keys.Delete && LB.SelectedItem != null)
            {
                int selected_cnt = LB.SelectedItems.Count;

                List<string> del_list = new List<string>();

                for (int i = 0; i < selected_cnt; i++)
                {
                    int index = LB.SelectedIndices[i];
                    string item_slect = LB.Items[index].ToString();
                    string[] split = item_slect.Split(',');

                    if (split.Length == 3)
                    {
                        // TrimStart and TrimEnd with an empty char array trim white space.
                        split[2] = split[2].TrimStart(new char[0]).TrimEnd(new char[0]);
                        string item_del_key = m_CdcFunc.m_AllLogs.FirstOrDefault(x => x.Key.TrimStart(new char[0]).TrimEnd(new char[0]).Contains(split[2])).Key;
                        m_CdcFunc.m_AllLogs[item_del_key].isValidFile = false;
                        del_list.Add(item_slect);
                        string val = "";
                        if (radio_byfile.Checked)
                            val = split[0];
                        else
                            val = Regex.Match(split[0], @"(.*)(?=\[)").Groups[0].ToString();
                        string TP = Regex.Match(split[0], @"(?<=TP\[)(.*)(?=\]\[)").Groups[0].ToString();
                        foreach (object item in LB.Items)
                        {
                            if (item.ToString().Contains(val))
                            {
                                del_list.Add(item.ToString());
                            }
                        }
                    }
                }

                // Removal happens after the scan, because Items cannot be changed while the
                // foreach above enumerates it.
                for (int i = 0; i < del_list.Count; i++)
                {
                    LB.Items.Remove(del_list[i]);
                }
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called from the worker thread, so the text boxes are set through Invoke on the UI
        /// thread. The values come from the log at m_db_id.
        /// </summary>
        public void ShowDetail()
        {
            this.Invoke(new MethodInvoker(delegate() {
                tb_ictype.Text = m_CdcFunc.m_loginfo_db[m_CdcFunc.m_db_id].sMCU.ToString();
                tb_chx.Text = m_CdcFunc.m_loginfo_db[m_CdcFunc.m_db_id].iChannelX.ToString();
                tb_chy.Text = m_CdcFunc.m_loginfo_db[m_CdcFunc.m_db_id].iChannelY.ToString();
            }));
        }

        private void chk_descenting_CheckedChanged(object sender, EventArgs e)
        {
            // Tab 1 is the distribution view and tab 2 the grid view. On the log tab nothing is
            // re-listed.
            if (tabControl1.SelectedIndex == 1)
            {//distribution
                m_CdcDistributionFm.ListFiletoBox();
                
            }
            else if (tabControl1.SelectedIndex == 2)
            {
                m_Cdc2DimFm.ListFiletoBox(m_Cdc2DimFm.m_now_x, m_Cdc2DimFm.m_now_y);
            }
        }

        private void radio_Comparison_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton compar_radio_btn = sender as RadioButton;
            // CheckedChanged fires for the button being unchecked too, so only the newly checked
            // one is handled.
            if (compar_radio_btn != null && compar_radio_btn.Checked)
            {
                // ByFrame disables the by-file settings group on both child forms, and ByFile
                // enables it.
                if (compar_radio_btn.Name == "radio_byframe")
                {
                    m_Cdc2DimFm.gb_byfile_setting.Enabled = false;
                    m_CdcDistributionFm.gb_byfile_setting.Enabled = false;
                }
                else
                {
                    m_Cdc2DimFm.gb_byfile_setting.Enabled = true;
                    m_CdcDistributionFm.gb_byfile_setting.Enabled = true;
                }
                // The current tab's chart and file list are rebuilt only when node results exist.
                if ((m_CdcFunc.m_NodeRet.Count()) != 0)
                {

                    if (tabControl1.SelectedIndex == 1)
                    {
                        m_CdcDistributionFm.UpdataNodeChart();
                        m_CdcDistributionFm.ListFiletoBox();
                    }
                    else if (tabControl1.SelectedIndex == 2)
                    {
                        m_Cdc2DimFm.ShowChartAct();
                        m_Cdc2DimFm.ListFiletoBox(m_Cdc2DimFm.m_now_x, m_Cdc2DimFm.m_now_y);
                    }
                }
            }
        }

        private void check_cdc_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // Takes effect at the next Import, which picks the file extension and the reading mode
            // from this flag.
            m_cdc_type = checkBox.Checked;
        }

    }
}
