/*
 * Shows noise-scan results from every valid log as bar charts: for the chosen scan mode and data
 * type, each x key is plotted at its peak value over all logs. In Short_Dump mode the top chart
 * draws Short_Dump1 and the lower chart, otherwise collapsed, draws Short_Dump2. Clicking a bar
 * stores the selection in the m_now_* fields and fills the matching list box with each file's
 * value at that key. ShowBarData then repaints that bar red. Double-clicking a file line loads
 * that log into the parent form's text box. Changing the mode, data type or unit resets or
 * converts those fields and redraws both the charts and the lists.
 */
using LogAnalysisTool_Lib.Func;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LogAnalysis_Tool.Forms
{
    public partial class NoiseFreqFm : Form
    {
        #region :Property

        /// <summary>
        /// Supplies m_AllLogs, the per-file parsed results that every chart and list is built from,
        /// and ReadAllLines for loading a log's text.
        /// </summary>
        private StatisticsFunc m_st = null;
        /// <summary>
        /// Parent form; a double-click switches its action_tab to tab_ShowLog and writes the log
        /// into its textBox_Content.
        /// </summary>
        private StatisticsFm m_Form = null;
        /// <summary>
        /// Its m_FreqRet[mode].data[dataType] maps a PostIdle key to a frequency; it is used in
        /// both directions to move a selection between the two unit types.
        /// </summary>
        public FrequencyConvertFunc m_freqCvt = null;
        /// <summary>
        /// Set only by cb_type_SelectedIndexChanged; until the user picks an entry it holds the
        /// enum's default value.
        /// </summary>
        private Enum_NoiseScanMode m_scanmode;
        /// <summary>
        /// Data type (_Max_, _Avg_ or _FCnt_) used as the second index into every NoiseFreq and
        /// m_FreqRet lookup.
        /// </summary>
        private Enum_NoiseData m_RadioIdx;
        /// <summary>
        /// Settings dialog built around m_freqCvt and opened by btn_set_Click.
        /// </summary>
        public FrequencyConvertFm m_fm_Thr_Setting = null;

        /// <summary>
        /// x軸 選擇 Frequency
        /// </summary>
        private int m_now_xaxis = -1;
        /// <summary>
        /// Same as m_now_xaxis but for the lower chart (Short_Dump2); -1 means nothing is selected.
        /// </summary>
        private int m_now_xaxis_Dump2 = -1;       

        /// <summary>
        /// x軸 選擇 PostIdle
        /// </summary>
        private int m_now_postidle = -1;
        /// <summary>
        /// Same as m_now_postidle but for the lower chart (Short_Dump2); -1 means nothing is
        /// selected.
        /// </summary>
        private int m_now_postidle_Dump2 = -1;       

        #endregion //Property

        /// <summary>
        /// m_st is assigned before the radio buttons are set because setting Checked raises their
        /// handlers, and these can reach ShowBarData and ListFiletoBox, which read m_st.
        /// </summary>
        public NoiseFreqFm(StatisticsFm UpForm, StatisticsFunc st)
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            m_st = st;
            m_Form = UpForm;        
            // Checking rb_Max unchecks the designer-checked rb_FCnt; rb_Max_CheckedChanged then
            // sets m_RadioIdx to _Max_ and redraws.
            this.rb_Max.Checked = true;
            radio_Frquency.Visible = true;
            radio_Postidle.Visible = false;
            radio_Frquency.Checked = true;
            radio_Postidle.Checked = false;
            // m_freqCvt is still null while the Checked assignments above run, so
            // x_axistype_CheckedChanged returns at its null check instead of converting.
            m_freqCvt = new FrequencyConvertFunc(m_st);
            m_fm_Thr_Setting = new FrequencyConvertFm(m_freqCvt);
           
            string stemp = "";
            foreach (Enum_NoiseScanMode i in EnumTool_LAT.EnumToList<Enum_NoiseScanMode>())
            {
                // Short_Dump1 and Short_Dump2 are left out because both are shown together under
                // Short_Dump; Pen is also left out of the list.
                if (i == Enum_NoiseScanMode.Short_Dump1 || i == Enum_NoiseScanMode.Short_Dump2 || i == Enum_NoiseScanMode.Pen)
                {
                    continue;
                }
                stemp = i.ToString();

                if (cb_type.Items.Contains(stemp) == false)
                {
                    cb_type.Items.Add(stemp);
                }
            }

            // Setting stays disabled until a mode other than Sine or Pen is chosen.
            this.btn_set.Enabled = false;
        }

        /// <summary>
        /// Embeds the form as a child control filling Panel; TopLevel must be false first, because
        /// WinForms refuses to add a top-level form to another control's Controls.
        /// </summary>
        public void MountToForm(Panel Panel)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopLevel = false;
            this.Dock = (DockStyle.Fill);
            Panel.Controls.Add(this);
            this.Show();
        }

        /// <summary>
        /// 更改 Radio類型 的統計圖
        /// </summary>
        /// 
        public void ShowBarData()
        {
            // With no logs loaded, the charts keep whatever points they already hold.
            if (m_st.m_AllLogs.Count() == 0)
            {
                return;
            }

            //清除資料
            //Dump1--------------------------------------------
            SeriesBar.Clear();
            // Only the bar series are filled below; the volume series are cleared here and never
            // refilled.
            volShort.Clear();
            //Dump2--------------------------------------------
            bar_Dump2.Clear();
            volume_Dump2.Clear();
            {
                // The first valid log that has data for the mode and data type supplies the
                // Start/Step/End text; later logs are not compared.
                Enum_NoiseScanMode tempMode;
                foreach (var item in m_st.m_AllLogs)
                {
                    if (item.Value.isValidFile)
                    {                       
                        tempMode = this.m_scanmode;
                        // Short_Dump has no entry of its own in NoiseFreq, so its range is read
                        // from Short_Dump1.
                        if (tempMode == Enum_NoiseScanMode.Short_Dump)
                        {
                            tempMode = Enum_NoiseScanMode.Short_Dump1;
                        }
                        if (item.Value.NoiseFreq.Count == 0 || item.Value.NoiseFreq[tempMode].data.ContainsKey(m_RadioIdx) == false || item.Value.NoiseFreq[tempMode].data.Count == 0)
                        {
                            continue;
                        }
                        lb_interval.Text = string.Format("Start: {0} Step: {1} End: {2}",
                              item.Value.NoiseFreq[tempMode].iStart, item.Value.NoiseFreq[tempMode].iStep, item.Value.NoiseFreq[tempMode].iEnd);
                        break;
                    }
                }
            }
            {
                 // Per mode, the largest value seen for each x key across all valid logs. Example:
                 // log A {10:3, 20:7} and log B {10:5} give {10:5, 20:7}.
                 Dictionary<Enum_NoiseScanMode, Dictionary<int, int>> dataList = new Dictionary<Enum_NoiseScanMode, Dictionary<int, int>>();

                // maxVal covers every mode here, Short_Dump2 included, and sets the top chart's
                // axis; maxVal_Dump2 covers Short_Dump2 alone.
                int maxVal = 0; //Dump1
                int maxVal_Dump2 = 0;    //Dump2            
                Enum_NoiseScanMode[] tempMode = { m_scanmode };
                {
                    maxVal = 0;
                    maxVal_Dump2 = 0;
                    foreach (var item in m_st.m_AllLogs)
                    {
                        if (item.Value.isValidFile == false)
                        {
                            continue;
                        }
                        // Short_Dump widens the loop to both dumps, so a single dataList holds the
                        // data for both charts.
                        if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
                        {
                            //Dump1和dump2同一個dictionary裡
                            tempMode = new Enum_NoiseScanMode[] { Enum_NoiseScanMode.Short_Dump1, Enum_NoiseScanMode.Short_Dump2 };
                        }

                        foreach (var tempMode_index in tempMode)
                        {
                            // Logs lacking this mode or data type add nothing, so the chart can
                            // show keys that only some logs report.
                            if (item.Value.NoiseFreq.ContainsKey(tempMode_index) == false || item.Value.NoiseFreq[tempMode_index].data.ContainsKey(m_RadioIdx) == false)
                            {
                                continue;
                            }
                           
                            if (dataList.ContainsKey(tempMode_index) == false)
                            {
                                dataList.Add(tempMode_index, new  Dictionary<int, int>());
                            }
                    
                            foreach (var itemData in item.Value.NoiseFreq[tempMode_index].data[m_RadioIdx])
                            {
                                // Keeps the larger of the stored and the new value, which makes
                                // each bar the peak over all logs rather than a sum.
                                if (dataList[tempMode_index].ContainsKey(itemData.Key))
                                {
                                    if (dataList[tempMode_index][itemData.Key] < (int)itemData.Value)
                                    {
                                        dataList[tempMode_index][itemData.Key] = itemData.Value;
                                    }
                                }
                                else
                                {
                                    dataList[tempMode_index].Add(itemData.Key, itemData.Value);
                                }

                                //統計最大值 只記上限
                                if (maxVal < dataList[tempMode_index][itemData.Key])
                                {
                                    // In the example above maxVal ends at 7, and the left axis
                                    // below becomes 0 to 12.
                                    maxVal = (int)dataList[tempMode_index][itemData.Key];
                                }

                                //統計最大值 只記上限 Dump2
                                if (tempMode_index == Enum_NoiseScanMode.Short_Dump2)
                                {
                                    if (maxVal_Dump2 < dataList[tempMode_index][itemData.Key])
                                    {
                                        maxVal_Dump2 = (int)dataList[tempMode_index][itemData.Key];
                                    }
                                }
                            }
                        }
                    }



                    if (dataList.Count != 0)
                    {                      
                        //顯示統計圖
                        foreach (var tempMode_Index in tempMode)
                        {
                            if (dataList.ContainsKey(tempMode_Index) == false)
                            {
                                continue;
                            }

                            foreach (var item in dataList[tempMode_Index])
                            {
                                // Sine and Pen keys are frequencies already, so they are plotted
                                // unchanged and compared with m_now_xaxis.
                                if (tempMode_Index == Enum_NoiseScanMode.Sine || tempMode_Index == Enum_NoiseScanMode.Pen)
                                {
                                    if (m_now_xaxis != -1 && m_now_xaxis == item.Key)
                                    {
                                        SeriesBar.Add(item.Key, item.Value, Color.Red);
                                    }
                                    else
                                    {
                                        SeriesBar.Add(item.Key, item.Value, Color.Olive);
                                    }
                                }
                                else
                                {
                                    // In PostIdle units the key is plotted as is and the selected
                                    // bar is the one equal to the stored PostIdle.
                                    if (radio_Postidle.Checked)
                                    {
                                        if (tempMode_Index == Enum_NoiseScanMode.Short_Dump2)
                                        {
                                            if (m_now_postidle_Dump2 != -1 && m_now_postidle_Dump2 == item.Key)
                                            {
                                                bar_Dump2.Add(item.Key, item.Value, Color.Red);
                                            }
                                            else
                                            {
                                                bar_Dump2.Add(item.Key, item.Value, Color.Olive);
                                            }
                                        }
                                        else
                                        {
                                            if (m_now_postidle != -1 && m_now_postidle == item.Key)
                                            {
                                                SeriesBar.Add(item.Key, item.Value, Color.Red);
                                            }
                                            else
                                            {
                                                SeriesBar.Add(item.Key, item.Value, Color.Olive);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (tempMode_Index == Enum_NoiseScanMode.Short_Dump2)
                                        {
                                            //判斷顏色是否要與所選頻率相同， 藉由頻率換算Postidle
                                            int now_postidle = m_freqCvt.m_FreqRet[tempMode_Index].data[m_RadioIdx].Where(x => x.Key == m_now_postidle_Dump2).FirstOrDefault().Value;


                                            // In Frequency units each key is a PostIdle converted
                                            // through m_FreqRet. now_postidle actually holds the
                                            // frequency of the selected PostIdle, or 0 when that
                                            // PostIdle is not in the table. Any bar with the same
                                            // frequency is painted red.
                                            if (m_now_postidle_Dump2 != -1 && m_now_xaxis_Dump2 != -1 && now_postidle == m_freqCvt.m_FreqRet[tempMode_Index].data[m_RadioIdx][item.Key])
                                            {
                                                bar_Dump2.Add(m_freqCvt.m_FreqRet[tempMode_Index].data[m_RadioIdx][item.Key], item.Value, Color.Red);
                                            }
                                            else
                                            {
                                                bar_Dump2.Add(m_freqCvt.m_FreqRet[tempMode_Index].data[m_RadioIdx][item.Key], item.Value, Color.Olive);
                                            }
                                        }
                                        else
                                        {
                                            //判斷顏色是否要與所選頻率相同， 藉由頻率換算Postidle
                                            int now_postidle = m_freqCvt.m_FreqRet[tempMode_Index].data[m_RadioIdx].Where(x => x.Key == m_now_postidle).FirstOrDefault().Value;


                                            // Same conversion for the top chart. Example: with
                                            // table {5:120000, 6:100000} and m_now_postidle 6, the
                                            // bar at 100000 is red.
                                            if (m_now_postidle != -1 && m_now_xaxis != -1 && now_postidle == m_freqCvt.m_FreqRet[tempMode_Index].data[m_RadioIdx][item.Key])
                                            {
                                                SeriesBar.Add(m_freqCvt.m_FreqRet[tempMode_Index].data[m_RadioIdx][item.Key], item.Value, Color.Red);
                                            }
                                            else
                                            {
                                                SeriesBar.Add(m_freqCvt.m_FreqRet[tempMode_Index].data[m_RadioIdx][item.Key], item.Value, Color.Olive);
                                            }
                                        }                                      
                                    }
                                }
                            }
                        }
                    }

                    //顯示/隱藏 最大值
                    tChart_NoiseFre_Main.Series[0].Marks.Visible = chkBox_ShowMaxVal.Checked;
                    //左邊
                    tChart_NoiseFre_Main.Axes.Left.SetMinMax(0, maxVal + 5);
                    //Dump2
                    if(m_scanmode == Enum_NoiseScanMode.Short_Dump)
                    {
                        // The lower chart's marks and axis are touched only in Short_Dump mode,
                        // the only mode in which its panel is shown.
                        tChart_Dump2.Series[0].Marks.Visible = chkBox_ShowMaxVal.Checked;
                        tChart_Dump2.Axes.Left.SetMinMax(0, maxVal_Dump2 + 5);
                    }
                   

                    //x軸換成postidle
                    if (m_scanmode == Enum_NoiseScanMode.Sine || m_scanmode == Enum_NoiseScanMode.Pen)
                    {
                        // Sine and Pen always label the axis as frequency, because the PostIdle
                        // radio is hidden for them.
                        tChart_NoiseFre_Main.Axes.Bottom.Title.Text = "Frequency(Hz)";
                    }
                    else
                    {
                        if (radio_Postidle.Checked)
                        {
                            if(m_scanmode == Enum_NoiseScanMode.Short_Dump)
                            {
                                tChart_NoiseFre_Main.Axes.Bottom.Title.Text = "Dump1 PostIdle";
                                tChart_Dump2.Axes.Bottom.Title.Text = "Dump2 PostIdle";
                            }
                            else
                            {
                                tChart_NoiseFre_Main.Axes.Bottom.Title.Text = "PostIdle";
                            }                            
                        }
                        else
                        {
                            if(m_scanmode == Enum_NoiseScanMode.Short_Dump)
                            {
                                tChart_NoiseFre_Main.Axes.Bottom.Title.Text = "Dump1 Frequency(Hz)";
                                tChart_Dump2.Axes.Bottom.Title.Text = "Dump2 Frequency(Hz)";
                            }
                            else
                            {
                                tChart_NoiseFre_Main.Axes.Bottom.Title.Text = "Frequency(Hz)";
                            }                           
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 下拉式選單 更改掃描模式
        /// </summary>
        /// 
        private void cb_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items are the enum names added in the constructor, so they parse back after the
            // space-to-underscore replacement.
            string chooseMode = (string)cb_type.SelectedItem;

            // Any earlier selection belongs to another mode's keys, so all four selection fields
            // are reset first.
            m_now_postidle = -1;
            m_now_postidle_Dump2 = -1;
            m_now_xaxis = -1;
            m_now_xaxis_Dump2 = -1;

            m_scanmode = EnumTool_LAT.ParseEnum<Enum_NoiseScanMode>(chooseMode.Replace(" ", "_"));

            //顯示Mipi Dump2-----------------------------------------------------------------------------
            if(m_scanmode == Enum_NoiseScanMode.Short_Dump)
            {
                // Only Short_Dump has a second dump, so the lower chart panel is shown only for
                // it.
                this.splitContainer_ChartMap.Panel2Collapsed = false;
            }
            else
            {
                this.splitContainer_ChartMap.Panel2Collapsed = true;
            }

            //選擇unit type 選項
            if (chooseMode == "Sine" || chooseMode == "Pen")
            {
                radio_Frquency.Visible = true;
                radio_Postidle.Visible = false;
                if (!radio_Frquency.Checked)
                {
                    radio_Frquency.Checked = true;
                }

                // Setting is disabled for Sine and Pen, which have no PostIdle units for it to
                // work with.
                this.btn_set.Enabled = false;
            }
            else
            {
                radio_Frquency.Visible = true;
                radio_Postidle.Visible = true;
                // Checking PostIdle raises x_axistype_CheckedChanged. With the selection just
                // reset, that copies -1 into the x fields and relists before the redraw below.
                radio_Postidle.Checked = true;
                this.btn_set.Enabled = true;
            }

            ShowBarData();
            // The lists are cleared after ShowBarData, so header lines written by the radio
            // handlers do not stay on screen for the new mode.
            nb_list.Items.Clear();

            if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
            {
                nb_list1.Items.Clear();
            }
        }
        /// <summary>
        /// 滑鼠點長條圖 以List方式顯示
        /// </summary>
        /// 
        private void m_tChart_NoiseFre_ClickSeries(object sender, Steema.TeeChart.Styles.Series s, int valueIndex, MouseEventArgs e)
        {
            // Shared by both charts. The clicked point's x is in the units currently shown, either
            // frequency or PostIdle.
            int msgInt = (int)s.XValues.Value[valueIndex];
            // Series are told apart by Title, so SeriesBar and bar_Dump2 need distinct titles.
            if (s.Title == SeriesBar.Title)
            {
                m_now_xaxis = msgInt;
            }
            else if (s.Title == bar_Dump2.Title)
            {
                m_now_xaxis_Dump2 = msgInt;
            }

            if (radio_Frquency.Checked)
            {
                if (s.Title == SeriesBar.Title)
                {
                    if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
                    {
                        // Reverse lookup from the clicked frequency to its PostIdle key. In the
                        // example table, clicking 100000 stores 6; a frequency not in the table
                        // yields key 0.
                        m_now_postidle = m_freqCvt.m_FreqRet[Enum_NoiseScanMode.Short_Dump1].data[m_RadioIdx].Where(x => x.Value == m_now_xaxis).FirstOrDefault().Key;
                    }
                    else if (m_scanmode == Enum_NoiseScanMode.Self_SW_Cap || m_scanmode == Enum_NoiseScanMode.Mutual_SW_Cap)
                    {
                        m_now_postidle = m_freqCvt.m_FreqRet[m_scanmode].data[m_RadioIdx].Where(x => x.Value == m_now_xaxis).FirstOrDefault().Key;
                    }
                }

                else if (s.Title == bar_Dump2.Title)
                {
                    // Same reverse lookup against the Short_Dump2 table for the lower chart.
                    m_now_postidle_Dump2 = m_freqCvt.m_FreqRet[Enum_NoiseScanMode.Short_Dump2].data[m_RadioIdx].Where(x => x.Value == m_now_xaxis_Dump2).FirstOrDefault().Key;
                }
            }
            else
            {
                // In PostIdle units the clicked x is the PostIdle itself.
                if (s.Title == SeriesBar.Title)
                {
                    m_now_postidle = m_now_xaxis;
                }
                else
                {
                    m_now_postidle_Dump2 = m_now_xaxis_Dump2;
                }
            }

            // The list that is filled belongs to the clicked chart; the redraw afterwards paints
            // the new selection red.
            if (s.Title == SeriesBar.Title)
            {
                ListFiletoBox(nb_list);
            }
            else if (s.Title == bar_Dump2.Title)
            {
                ListFiletoBox(nb_list1);
            }
            ShowBarData();
        }

        /// <summary>
        /// listBox 顯示Log List
        /// </summary>
        /// 
        private void ListFiletoBox(ListBox obj)
        {
            // The first item is always a header describing the selection; ListBox_MouseDoubleClick
            // and nb_list_DrawItem both treat index 0 as that header.
            obj.Items.Clear();
            Enum_NoiseScanMode temp_mode = this.m_scanmode;
            switch (temp_mode)
            {              
                case Enum_NoiseScanMode.Sine:
                    obj.Items.Add(string.Format("Frequency: {0}Hz", m_now_xaxis));
                    break;
                case Enum_NoiseScanMode.Self_SW_Cap:
                case Enum_NoiseScanMode.Mutual_SW_Cap:
                    if (radio_Postidle.Checked)
                    {
                        obj.Items.Add(string.Format("PostIdle: {0}T", m_now_postidle));
                    }
                    else
                    {
                        // Frequency is shown in kHz with two decimals, e.g. 125000 becomes
                        // "125.00kHz".
                        obj.Items.Add(string.Format("Frequency: {0:0.00}kHz  PostIdle:{1}T", m_now_xaxis / 1000.0, m_now_postidle));
                    }
                    break;
                default:

                    // The lower list reports the Short_Dump2 selection; any other mode falls
                    // through to the top chart's fields.
                    if (obj.Name == nb_list1.Name)
                    {
                        if (radio_Postidle.Checked)
                        {
                            obj.Items.Add(string.Format("PostIdle: {0}T", m_now_postidle_Dump2));
                        }
                        else
                        {
                            obj.Items.Add(string.Format("Frequency: {0:0.00}kHz  PostIdle:{1}T", m_now_xaxis_Dump2 / 1000.0, m_now_postidle_Dump2));
                        }
                    }
                    else
                    {
                        if (radio_Postidle.Checked)
                        {
                            obj.Items.Add(string.Format("PostIdle: {0}T", m_now_postidle));
                        }
                        else
                        {
                            obj.Items.Add(string.Format("Frequency: {0:0.00}kHz  PostIdle:{1}T", m_now_xaxis / 1000.0, m_now_postidle));
                        }
                    }
                    break;
            }

            // Keyed by file name, so fn values must differ across the listed logs, or
            // Dictionary.Add throws ArgumentException.
            Dictionary<string, int> list = new Dictionary<string, int>();

            // For Short_Dump the data comes from the dump that matches the list; otherwise it
            // comes from m_scanmode itself.
            foreach (var item in m_st.m_AllLogs)
            {
                //選取Dump2的資料(listBox)
                if (obj.Name == nb_list1.Name)
                {
                    temp_mode = Enum_NoiseScanMode.Short_Dump2;
                }
                else if(obj.Name == nb_list.Name && m_scanmode == Enum_NoiseScanMode.Short_Dump)
                {
                    temp_mode = Enum_NoiseScanMode.Short_Dump1;
                }
                if (item.Value.NoiseFreq.ContainsKey(temp_mode) && item.Value.isValidFile && item.Value.NoiseFreq[temp_mode].data.Count() != 0 && item.Value.NoiseFreq[temp_mode].data.ContainsKey(m_RadioIdx))
                {

                    //List 是選Postidle還是Frequency
                    if (radio_Frquency.Checked && temp_mode != Enum_NoiseScanMode.Sine)
                    {
                        // Frequency units on a non-Sine mode: the log data is keyed by PostIdle,
                        // so the lookup uses the stored PostIdle and not the frequency on the
                        // chart.
                        if(obj.Name == nb_list1.Name)
                        {
                            if (m_now_postidle_Dump2 != -1)
                            {
                                if (item.Value.NoiseFreq[temp_mode].data[m_RadioIdx].ContainsKey(m_now_postidle_Dump2))
                                {
                                    list.Add(item.Value.fn, item.Value.NoiseFreq[temp_mode].data[m_RadioIdx][m_now_postidle_Dump2]);
                                }
                            }
                        }
                        else
                        {
                            if (m_now_postidle != -1)
                            {
                                if (item.Value.NoiseFreq[temp_mode].data[m_RadioIdx].ContainsKey(m_now_postidle))
                                {
                                    list.Add(item.Value.fn, item.Value.NoiseFreq[temp_mode].data[m_RadioIdx][m_now_postidle]);
                                }
                            }
                        }                       
                    }
                    else
                    {
                        if (obj.Name == nb_list1.Name)
                        {
                            // Here the chart key is the lookup key, so the PostIdle field is
                            // synced to it for later conversions.
                            m_now_postidle_Dump2 = m_now_xaxis_Dump2;
                            if (item.Value.NoiseFreq[temp_mode].data[m_RadioIdx].ContainsKey(m_now_xaxis_Dump2))
                            {
                                list.Add(item.Value.fn, item.Value.NoiseFreq[temp_mode].data[m_RadioIdx][m_now_xaxis_Dump2]);
                            }
                        }
                        else
                        {
                            m_now_postidle = m_now_xaxis;
                            if (item.Value.NoiseFreq[temp_mode].data[m_RadioIdx].ContainsKey(m_now_xaxis))
                            {
                                list.Add(item.Value.fn, item.Value.NoiseFreq[temp_mode].data[m_RadioIdx][m_now_xaxis]);
                            }
                        }
                    }
                }
            }
            // Files are listed from highest value to lowest.
            list = list.OrderByDescending(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
            string msg;


            foreach (var item in list)
            {
                // The value comes first and the file name follows the comma.
                // ListBox_MouseDoubleClick takes all that follows the first ',' as the name, so
                // the two must stay in step.
                msg = string.Format("{0},    {1}", item.Value.ToString(), item.Key);
                obj.Items.Add(msg);
            }           
                

            // Switching to owner draw makes nb_list_DrawItem paint every item.
            obj.DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// listBox 指定顏色顯示
        /// </summary>
        /// 
        private void nb_list_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Shared by both lists; the sender decides which Items are drawn.
            ListBox lb = sender as ListBox;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)  // control the color of the selected item.
            {
                // The Selected flag is known to be set, so XOR clears it. The item is then drawn
                // on yellow instead of the system highlight.
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
                e.DrawBackground();
                e.Graphics.DrawString(lb.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
            else
            {
                // An empty list raises a draw with index -1, which has no item to paint.
                if (e.Index == -1)
                {
                    return;
                }

                e.DrawBackground();
                {
                    Brush myBrush = Brushes.Black;
                    Graphics g = e.Graphics;
                    Rectangle r = e.Bounds;

                    // Index 0 is the header line, drawn black; file lines are drawn dark green.
                    if (e.Index < 1)
                    {

                        myBrush = Brushes.Black;
                    }
                    else
                    {
                        myBrush = Brushes.DarkGreen;
                    }

                    // The silver fill paints over the default background drawn just above.
                    g.FillRectangle(new SolidBrush(Color.Silver), e.Bounds);
                    e.Graphics.DrawString(lb.Items[e.Index].ToString(), e.Font, myBrush, r, StringFormat.GenericDefault);
                    e.DrawFocusRectangle();
                }
            }
        }

        /// <summary>
        /// 顯示/隱藏 最大值
        /// </summary>
        /// 
        private void chkBox_ShowMaxVal_CheckedChanged(object sender, EventArgs e)
        {
            // Lists are rebuilt too, so their contents stay in line with the redrawn chart.
            ShowBarData();

            ListFiletoBox(nb_list);
            if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
            {
                ListFiletoBox(nb_list1);
            }
        }
        /// <summary>
        /// 雙擊listBox. 跳至分析Log那頁
        /// </summary>   
        /// 
        private void ListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Shared by both lists. Only lines after the header name a file.
            ListBox lb = sender as ListBox;

            if (lb.SelectedItem == null)
            {
                return;
            }

            //未選擇Title(i+title)
            int count = 1;

            // The tab switches before the lookup, so it changes even when no log matches.
            if (lb.SelectedIndex >= count)
            {
                //跳轉tabpage至[Analysis Log]頁面                   
                m_Form.action_tab.SelectTab(m_Form.tab_ShowLog);

                // The name is all that follows the value's comma, commas and inner spaces of the
                // file name kept; like fn, it is only trimmed at its ends.
                string[] voltage = lb.SelectedItem.ToString().Split(new char[] { ',' }, 2);
                voltage[1] = voltage[1].TrimStart();

                // Both names are trimmed at their ends before comparing. With no match, Key is the
                // default null and nothing is loaded.
                string key = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == voltage[1].TrimStart().TrimEnd()).Key;

                if (key == null)
                {
                    return;
                }

                //清除檢視Log的richTextBox
                m_Form.textBox_Content.Clear();
                //讀取Log內容
                List<string> listText = new List<string>();
                // The log text comes from m_st and is joined with the platform newline.
                m_st.ReadAllLines(key, out listText);
                string line_split = string.Join(Environment.NewLine, listText);               
                
                //顯示Log內容
                m_Form.textBox_Content.SelectedText = line_split;
                // After inserting the text, the caret moves to position 1 and the box scrolls
                // there, so the view opens at the top of the log.
                m_Form.textBox_Content.SelectionStart = 1;

                m_Form.textBox_Content.ScrollToCaret();
            }
        }

        /// <summary>
        /// 更改顯示的 data type
        /// </summary>
        /// 
        private void rb_Max_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by the three data-type radios. Each switch raises it for the button being
            // unchecked and for the one being checked.
            RadioButton obj = sender as RadioButton;

            // Only the newly checked button acts, so the redraw runs once per switch.
            if (obj.Checked)
            {

                if (obj == rb_Max)
                {
                    m_RadioIdx = Enum_NoiseData._Max_;
                }
                else if (obj == rb_Avg)
                {
                    m_RadioIdx = Enum_NoiseData._Avg_;
                }
                else
                {
                    // Anything other than rb_Max or rb_Avg is rb_FCnt.
                    m_RadioIdx = Enum_NoiseData._FCnt_;
                }

                ShowBarData();
                ListFiletoBox(nb_list);
                if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
                {
                    ListFiletoBox(nb_list1);
                }
            }
        }

        /// <summary>
        /// 開啟Threshold Setting
        /// </summary>
        /// 
        private void btn_set_Click(object sender, EventArgs e)
        {

            // The dialog is given the current mode and refreshed before it is shown modally.
            m_fm_Thr_Setting.StartPosition = FormStartPosition.CenterScreen;
            m_fm_Thr_Setting.Get_ScanMode(m_scanmode);
            m_fm_Thr_Setting.Update_DataSource();
            m_fm_Thr_Setting.ShowDialog(this);
            // After the dialog closes, lists and charts are rebuilt, since both read m_freqCvt,
            // the object the dialog was built with.
            ListFiletoBox(nb_list);
            // The lower panel is expanded only in Short_Dump mode, so this matches the mode checks
            // used elsewhere.
            if (this.splitContainer_ChartMap.Panel2Collapsed == false)
            {
                ListFiletoBox(nb_list1);
            }

            ShowBarData();
        }


        /// <summary>
        /// [Frequency] and [Postidle] changed
        /// </summary>
        /// 
        private void x_axistype_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by Frequency and PostIdle; the event raised for the button being unchecked is
            // ignored.
            RadioButton rb = sender as RadioButton;
            if (rb.Checked == false)
            { return; }

            // Bars in PostIdle units are keyed by PostIdle, so the selected x becomes the stored
            // PostIdle.
            if (radio_Postidle.Checked)
            {
                m_now_xaxis = m_now_postidle;
                m_now_xaxis_Dump2 = m_now_postidle_Dump2;
            }
            else
            {             
                // Null only while the constructor runs, before m_freqCvt is created.
                if (m_freqCvt == null) 
                {
                    return;
                }

                 // Sine and Pen keys are already frequencies, so there is nothing to convert.
                 if (this.m_scanmode == Enum_NoiseScanMode.Sine || m_scanmode == Enum_NoiseScanMode.Pen)
                {
                    return;
                }

                //目前HailStone_Dump1 使用的掃頻方式是一樣的
                //HailStone_Dump1 會把兩個dump(Hailstone dump1/dump2)放在一起算
                Enum_NoiseScanMode[] tempMode_index = new Enum_NoiseScanMode[] { this.m_scanmode };
                // Short_Dump converts the selection of each dump through its own table.
                if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
                {
                    tempMode_index = new Enum_NoiseScanMode[] { Enum_NoiseScanMode.Short_Dump1, Enum_NoiseScanMode.Short_Dump2};
                }

                foreach (var index in tempMode_index)
                {
                    // An empty table leaves the x field as it was.
                    if (m_freqCvt.m_FreqRet[index].data[m_RadioIdx].Count != 0)
                    {
                        if (index == Enum_NoiseScanMode.Short_Dump2)
                        {
                            // Forward lookup from the PostIdle key to its frequency. With no
                            // match, the default value 0 is stored.
                            m_now_xaxis_Dump2 = m_freqCvt.m_FreqRet[index].data[m_RadioIdx].Where(x => x.Key == m_now_postidle_Dump2).FirstOrDefault().Value;
                        }
                        else
                        {
                            m_now_xaxis = m_freqCvt.m_FreqRet[index].data[m_RadioIdx].Where(x => x.Key == m_now_postidle).FirstOrDefault().Value;
                        }
                    }
                }


            }
          
            // Lists are rebuilt before the charts so ShowBarData sees any PostIdle field that
            // ListFiletoBox synced.
            ListFiletoBox(nb_list);
            if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
            {
                ListFiletoBox(nb_list1);
            }
            ShowBarData();            
        }

        /// <summary>
        /// 切換顯示Form後 更改圖表寬高
        /// </summary>
        /// 
        private void NoiseFreqFm_VisibleChanged(object sender, EventArgs e)
        {
            // Fires on both show and hide; only a show needs action.
            Form tool = sender as Form;
            if (tool.Visible)
            {
                // Reapplies the lower panel's collapse state for the current mode whenever the
                // form is shown again.
                if(m_scanmode == Enum_NoiseScanMode.Short_Dump)
                {
                    this.splitContainer_ChartMap.Panel2Collapsed = false;                    
                }
                else
                {
                    this.splitContainer_ChartMap.Panel2Collapsed = true;
                }
            }
        }

    }
}
