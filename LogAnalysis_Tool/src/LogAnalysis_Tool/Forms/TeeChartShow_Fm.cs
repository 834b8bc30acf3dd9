/*
 * Shows one two-dimensional table of log values as a colour-graded ColorGrid. The data is either
 * the raw table of one test item from a LogContent file, or one chosen statistic per cell from a
 * NodeDesc result dictionary. The constructor fixes the mode (CDC or test item, mounted or
 * standalone) and builds the Type submenu. SetCurFile, SetCurData and SetDataFmt store the inputs
 * that ShowChart reads. ShowChart sets the axis ranges, finds the min and max, sizes the palette
 * from them and only then adds the points through TChartAdd. A right-click opens the context menu
 * and arms a one-shot series click that reports the clicked cell to the owner through
 * mDelegate_ShowBoxObj.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LogAnalysisTool_Lib.Func;

using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

using System.Linq;


namespace LogAnalysis_Tool.Forms
{
    public partial class TeeChartShow_Fm : Form
    {
        /// <summary>
        /// Callback that receives the 1-based column and row of a right-clicked grid cell.
        /// </summary>
        public delegate void del_ListFiletoBox(int x, int y);
        private LogContent m_CurFile;
        /// <summary>
        /// Result cells keyed by a 0-based cell index; TChartAdd and GetMaxMin_fromResult read keys
        /// 0 to Count-1 and place index Idx in row-major order.
        /// </summary>
        private Dictionary<int, NodeDesc> mCurRes_Data;
        /// <summary>
        /// Chooses between drawing the raw table (_RawD) and drawing one NodeDesc field per cell.
        /// </summary>
        private enDF m_CurDataFmt;
        /// <summary>
        /// Only meaningful when m_bCdcData is false; m_RadioName plays the same role when it is
        /// true.
        /// </summary>
        private Enum_KeyName m_RadioIdx;
        private Enum_CdcName m_RadioName;
        private bool m_bCdcData;

        public del_ListFiletoBox mDelegate_ShowBoxObj;


        /// <summary>
        /// RadioIdx must box an Enum_CdcName when cdc_data is true and an Enum_KeyName otherwise,
        /// because it is cast directly below.
        /// </summary>
        public TeeChartShow_Fm(object RadioIdx, LogContent file, bool mount, bool cdc_data)
        {

            InitializeComponent();

            // A mounted form is embedded without a border and has no Type submenu.
            if (mount == true)
            {
                this.FormBorderStyle = FormBorderStyle.None;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
            }
            if (mount == true)
            {
                typeToolStripMenuItem.Visible = false;
            }
            else
            {
                typeToolStripMenuItem.Visible = true;
            }


            // Raw data is the default; a different format takes effect only if SetDataFmt is
            // called before ShowChart.
            SetDataFmt(enDF._RawD);


            SetCurFile(file); //Read file

            //cdc
            m_bCdcData = cdc_data;
            if (m_bCdcData == true)
            {
                m_RadioName = (Enum_CdcName)RadioIdx;
            }
            else
            {
                m_RadioIdx = (Enum_KeyName)RadioIdx;

            }

            // Starts with the series click disarmed; only a non-left mouse press arms it.
            tChart2D.ClickSeries -= tChart2D_ClickSeries;
            this.ShowNumber(true);

            // The Type submenu is filled only for a standalone test-item view that has a file.
            if ((m_bCdcData == false) && file != null && mount == false)
            {
                foreach (Enum_KeyName i in Enum.GetValues(typeof(Enum_KeyName)))
                {
                    ToolStripMenuItem menu = new ToolStripMenuItem("Menu" + i.ToString());
                    // Items with an empty raw table get no menu entry, so the user cannot select
                    // an empty chart.
                    if (file.RawData_Set[i].Count() != 0)
                    {
                        menu.Text = i.ToString();
                        menu.Name = i.ToString();
                        typeToolStripMenuItem.DropDownItems.Add(menu);
                        menu.CheckOnClick = true;

                        menu.Click += this.DataType_Click;

                        if (m_RadioIdx == i)
                        {
                            menu.Checked = true;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Makes the Type entries behave like radio buttons: every sibling is unchecked, the
        /// clicked entry is checked, and the matching test item is redrawn as unmounted raw data.
        /// </summary>
        private void DataType_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu != null)
            {
                ((ToolStripMenuItem)menu.OwnerItem).DropDownItems.OfType<ToolStripMenuItem>().ToList().ForEach(item => item.Checked = false);
                menu.Checked = true;
            }
            if (menu.Checked)
            {
                foreach (Enum_KeyName i in Enum.GetValues(typeof(Enum_KeyName)))
                {
                    // The enum value is recovered by matching its name against the menu text,
                    // which the constructor set from i.ToString().
                    if (i.ToString() == menu.Text)
                    {
                        this.ShowChart(i, false);
                    }
                }
            }
        }
        public void DataType_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem data = sender as ToolStripMenuItem;

            if (data.Checked)
            {
                if (data.Text == Enum_KeyName.Uniformity_TxDiff.ToString())
                {
                }
            }

        }
        public void SetCurFile(LogContent file)
        {
            m_CurFile = file;
        }
        /// <summary>
        /// Stores the result dictionary that the result formats and the CDC path take their values
        /// from.
        /// </summary>
        public void SetCurData(
                                bool cdc,
                                Dictionary<int, NodeDesc> Res_Data)
        {
            mCurRes_Data = Res_Data;
        }
        public void SetDataFmt(
                                enDF DataFmt)
        {
            m_CurDataFmt = DataFmt;
        }
        /// <summary>
        /// Redraws the grid for the given item; RadioIdx must box the enum type matching the CDC
        /// mode, and it also updates the stored index or name.
        /// </summary>
        public void ShowChart(object RadioIdx, bool mount)
        {
            colorGrid_2D.Clear();

            colorGrid_2D.PaletteStyle = PaletteStyles.Pale;
            colorGrid_2D.UsePaletteMin = true;

            colorGrid_2D.ValueFormat = "0";

            //1. Determine X, Y size
            if (m_bCdcData == true)
            {
                m_RadioName = (Enum_CdcName)RadioIdx;
                // Cells are placed at 1..size, so the range 0..size+1 leaves half a cell of space
                // on each side.
                tChart2D.Axes.Bottom.SetMinMax(0, GBV.m_cdc_x + 1);
                tChart2D.Axes.Left.SetMinMax(0, GBV.m_cdc_y + 1);

                if (m_RadioName == Enum_CdcName.Pen_X)
                {
                    tChart2D.Axes.Left.Title.Caption = "Term";
                    tChart2D.Axes.Bottom.Title.Caption = "Channel";
                }
                else if (m_RadioName == Enum_CdcName.Pen_Y)
                {
                    tChart2D.Axes.Left.Title.Caption = "Channel";
                    tChart2D.Axes.Bottom.Title.Caption = "Term";
                }
                else
                {
                    tChart2D.Axes.Left.Title.Caption = "";
                    tChart2D.Axes.Bottom.Title.Caption = "";
                }

            }
            else
            {
                m_RadioIdx = (Enum_KeyName)RadioIdx;
                if ((m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                   || (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff))
                {
                    // Uniformity diff values are fractional and are labelled with two decimals;
                    // every other item is labelled as an integer.
                    colorGrid_2D.ValueFormat = "0.00";
                }
                else
                {
                    colorGrid_2D.ValueFormat = "0";
                }

                tChart2D.Axes.Bottom.SetMinMax(0, GBV.m_TestItemInfo[(Enum_KeyName)RadioIdx].Xch + 1);
                tChart2D.Axes.Left.SetMinMax(0, GBV.m_TestItemInfo[(Enum_KeyName)RadioIdx].Ych + 1);
            }

            //2. Find MAX & Min
            double max = 0;
            double min = 0;

            // Only a mounted view with a non-raw format takes its range from the result
            // dictionary; unmounted views always use GetMaxMin, which itself switches to the
            // results for CDC data.
            if (mount == true)
            {
                if (m_CurDataFmt == enDF._RawD)
                {
                    GetMaxMin(ref max, ref min);
                }
                else
                {
                    GetMaxMin_fromResult(ref max, ref min);
                }
            }
            else
            {
                GetMaxMin(ref max, ref min);
            }

            // The palette must be sized before the points are added, so every value already has a
            // colour when it is drawn.
            TChart_ColorPaletteReset_Mutual(
                        min,
                        max);

            TChartAdd();


        }

        /// <summary>
        /// Adds one point per cell, with X as the column, Y as the value and Z as the row, all
        /// positions 1-based.
        /// </summary>
        private void TChartAdd()
        {
            double data = 0;

            int x = 0;
            int y = 0;

            if (m_bCdcData == true)
            {
                x = GBV.m_cdc_x;
                y = GBV.m_cdc_y;
            }
            else
            {
                x = GBV.m_TestItemInfo[m_RadioIdx].Xch;
                y = GBV.m_TestItemInfo[m_RadioIdx].Ych;
            }

            if (m_CurDataFmt == enDF._RawD)
            {
                // Raw tables are indexed [row][column]; the outer loop walks columns and the inner
                // loop walks rows.
                for (int i = 0; i < x; i++)
                {
                    for (int k = 0; k < y; k++)
                    {
                        if (m_bCdcData == false)
                        {
                            if ((m_RadioIdx == Enum_KeyName.Uniformity_TxDiff) ||
                                (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff))
                            {
                                // With an average type other than ByLog, uniformity diffs are read
                                // from the matching Diff_RawData_Set entry; this is the same
                                // choice GetMaxMin makes.
                                if (GBV.m_avgtype != AvgType.ByLog)
                                {
                                    data = m_CurFile.Diff_RawData_Set[(int)GBV.m_avgtype] [m_RadioIdx] [k] [i];
                                }
                                else
                                {
                                    data = m_CurFile.RawData_Set[m_RadioIdx] [k] [i];
                                }
                            }
                            else
                            {
                                data = m_CurFile.RawData_Set[m_RadioIdx] [k] [i];
                            }
                        }
                        colorGrid_2D.Add(i + 1 , data, k + 1);
                    }
                }
            }
            else
            {
                int TotalNum = mCurRes_Data.Count();

                int x_idx = 0;
                int y_idx = 0;
                for (int Idx = 0; Idx < TotalNum; Idx++)
                {
                    // Row-major placement. Example: with x = 4, Idx = 6 gives column 6 % 4 + 1 = 3
                    // and row 6 / 4 + 1 = 2.
                    x_idx = ((Idx % x) + 1);
                    y_idx = ((Idx / x) + 1);

                    if (m_CurDataFmt == enDF._Avg) { data = mCurRes_Data[Idx].davg; }
                    else if (m_CurDataFmt == enDF._Max) { data = mCurRes_Data[Idx].dmax; }
                    else if (m_CurDataFmt == enDF._Min) { data = mCurRes_Data[Idx].dmin; }
                    else if (m_CurDataFmt == enDF._P2P) { data = mCurRes_Data[Idx]._checked; }
                    else if (m_CurDataFmt == enDF._LimitMax) { data = (double)mCurRes_Data[Idx].dmax_limit; }
                    else if (m_CurDataFmt == enDF._LimitMin) { data = (double)mCurRes_Data[Idx].dmin_limit; }

                    colorGrid_2D.Add(x_idx, data, y_idx);
                }
            }
        }

        /// <summary>
        /// Starts the palette at iMin and picks the step width and step count from the span iMax -
        /// iMin.
        /// </summary>
        private void TChart_ColorPaletteReset_Mutual(
                        double iMin,
                        double iMax)
        {

            int DataRnageOne = 0;

            colorGrid_2D.PaletteMin = iMin;
            //1. If data num ..?
            if ((iMax - iMin) < 3)
            {
                colorGrid_2D.PaletteStep = 0.01;
                colorGrid_2D.PaletteSteps = 256;
            }
            else if ((iMax - iMin) > 256)
            {
                // Example: min 0 and max 1024 give a step of 4 across 256 colours.
                colorGrid_2D.PaletteStep = (iMax - iMin) / 256;
                colorGrid_2D.PaletteSteps = 256;

                DataRnageOne = 1;

            }
            else
            {

                // Spans from 3 to 256 give one colour per unit. The divisor is at least 3 here, so
                // the division yields 1; for example, a span of 100 gives a step of 1 and 100
                // steps.
                colorGrid_2D.PaletteStep = (double)((int)(iMax - iMin) / (int)(iMax - iMin));
                colorGrid_2D.PaletteSteps = (int)(iMax - iMin);
                DataRnageOne = 1;
            }

        }
        /// <summary>
        /// Finds the range of the table that TChartAdd will draw. Max starts at 0, so a table of
        /// only negative values reports max 0; min starts at 9999999 as a sentinel.
        /// </summary>
        private void GetMaxMin(ref double ret_max, ref double ret_min)
        {
            double max = 0;
            double min = 9999999;

            double[][] fw_ver_1;

            int x = 0;

            if (m_bCdcData == true)
            {

                Dictionary<int, NodeDesc> temp = mCurRes_Data;
                GetMaxMin_fromResult(ref max, ref min);
            }
            else
            {

                //Get Table info


                x = GBV.m_TestItemInfo[m_RadioIdx].Ych;



                // With no raw rows, the method returns early and leaves the caller's ref values as
                // they were passed in.
                if (m_CurFile.RawData_Set[m_RadioIdx].Count == 0) { return; }


                if (((m_RadioIdx == Enum_KeyName.Uniformity_TxDiff) || (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff))
                    && (GBV.m_avgtype != AvgType.ByLog))
                {
                    fw_ver_1 = m_CurFile.Diff_RawData_Set[(int)GBV.m_avgtype][m_RadioIdx].Select(a => a.ToArray()).ToArray();
                }
                else
                {
                    fw_ver_1 = m_CurFile.RawData_Set[m_RadioIdx].Select(a => a.ToArray()).ToArray();
                }
                for (int i = 0; i < x; i++)
                {
                    if (max < fw_ver_1[i].Cast<double>().Max())
                    {
                        max = fw_ver_1[i].Cast<double>().Max();
                    }
                    if (min > fw_ver_1[i].Cast<double>().Min())
                    {
                        min = fw_ver_1[i].Cast<double>().Min();
                    }
                }
            }
            ret_max = max;
            ret_min = min;
        }
        /// <summary>
        /// Uses the same per-format field choice as TChartAdd, so the palette range matches the
        /// values that are drawn.
        /// </summary>
        private void GetMaxMin_fromResult(ref double ret_max, ref double ret_min)
        {
            double max = 0;
            double min = 9999999;

            int TotalNum = mCurRes_Data.Count();
            double data = 0;

            for (int Idx = 0; Idx < TotalNum; Idx++)
            {
                if (m_CurDataFmt == enDF._Avg) { data = mCurRes_Data[Idx].davg; }
                else if (m_CurDataFmt == enDF._Max) { data = mCurRes_Data[Idx].dmax; }
                else if (m_CurDataFmt == enDF._Min) { data = mCurRes_Data[Idx].dmin; }
                else if (m_CurDataFmt == enDF._P2P) { data = mCurRes_Data[Idx]._checked; }
                else if (m_CurDataFmt == enDF._LimitMax) { data = (double)mCurRes_Data[Idx].dmax_limit; }
                else if (m_CurDataFmt == enDF._LimitMin) { data = (double)mCurRes_Data[Idx].dmin_limit; }

                if (max < data)
                {
                    max = data;
                }
                if (min > data)
                {
                    min = data;
                }
            }
            ret_max = max;
            ret_min = min;
        }

        /// <summary>
        /// A left press disarms the series click. Any other button shows the context menu
        /// (test-item data only) and arms tChart2D_ClickSeries for the click that follows.
        /// </summary>
        private void tChart2D_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    tChart2D.ClickSeries -= tChart2D_ClickSeries;
                    break;
                default:
                    if (m_bCdcData == false)
                    {
                        this.MenuStrip_Block.Show(Control.MousePosition.X, Control.MousePosition.Y);
                    }
                    tChart2D.ClickSeries += tChart2D_ClickSeries;
                    break;
            }
        }





        /// <summary>
        /// Series[0] is colorGrid_2D, the only series the chart holds; this keeps the Display
        /// Number check mark in step with the visibility of the cell marks.
        /// </summary>
        public void ShowNumber(bool Checked)
        {

            if (Checked == true)
            {
                this.displayNumberToolStripMenuItem.Checked = true;
                this.tChart2D.Series[0].Marks.Transparent = true;
                this.tChart2D.Series[0].Marks.Visible = true;

            }
            else
            {
                this.displayNumberToolStripMenuItem.Checked = false;
                this.tChart2D.Series[0].Marks.Transparent = false;
                this.tChart2D.Series[0].Marks.Visible = false;
            }
        }
        private void displayNumberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowNumber(!this.displayNumberToolStripMenuItem.Checked);

        }

        /// <summary>
        /// Handles one series click and then unsubscribes itself, so each arming in
        /// tChart2D_MouseDown serves a single click.
        /// </summary>
        private void tChart2D_ClickSeries(object sender, Steema.TeeChart.Styles.Series _series, int valueIndex, MouseEventArgs e)
        {

            int x = 0, y = 0;



            switch (e.Button)
            {
                case MouseButtons.Left:
                    //onclick be called first before this event

                    break;
                case MouseButtons.Right:
                    // X values run from 1 to the column count, so their maximum gives the row
                    // width. Example: width 4 and valueIndex 9 give column 2 and row 3.
                    int x_size = (int)_series.ValuesLists[0].Maximum; //Get x size
                    x = ((valueIndex % x_size) + 1);
                    y = ((valueIndex / x_size) + 1);
                    if (m_bCdcData == true)
                    {
                        // For CDC data the owner must have assigned mDelegate_ShowBoxObj before
                        // any right-click reaches here.
                        mDelegate_ShowBoxObj(x, y);
                    }
                    break;
            }

            tChart2D.ClickSeries -= tChart2D_ClickSeries;

        }

        private void tChart2D_MouseLeave(object sender, EventArgs e)
        {
        }

        private void tChart2D_MouseEnter(object sender, EventArgs e)
        {
        }
    }
}
