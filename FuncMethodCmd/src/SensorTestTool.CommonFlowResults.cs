/*
 * Turns the native sensor-test result structures into report pages and on-screen results for the
 * IC verify, short, open, micro open and uniformity items. Each handler takes its item's
 * TestStatus from ArrTestResult and gives it DataTable pages with row header names. It fills the
 * cells from the result's arrays, copying pointer-backed buffers into managed arrays first, and
 * marks failed values with a leading "*". All handlers end in the same order: set the fail count
 * to 0 or 1 from is_pass, update the test item grid, store the status back in ArrTestResult, call
 * Check_Fixture_Each_Test, and log PASS or NG.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CommonExt;
using ThirdPartyTools;
using static FuncMethodCmd.CommonFlow;

namespace FuncMethodCmd
{
	public partial class SensorTestTool
	{
        /// <summary>
        /// Builds a single-column report with one row per Testitem_IC_Verify value, in enum order,
        /// showing the detected value for each check. Unlike the other handlers it does not
        /// allocate DT_ReportArr, RowHeaderName or IsReportNull, so those arrays must already exist
        /// with at least one slot.
        /// </summary>
        private void show_ic_verify_result(ref SensorTest.ic_verify_result result, IntPtr data)
        {
            MultiSenTest_VAR.TestStatus ic_verify = ArrTestResult[TestItemNameDefine.IC];
            IEnumerable<Testitem_IC_Verify> items = EnumTool.EnumToList<Testitem_IC_Verify>();
            // Page 0 is replaced by a fresh table, so calling this again does not stack rows from
            // an earlier run.
            ic_verify.DT_ReportArr[0] = new DataTable();
            string ColName = "Test Result";
            ic_verify.DT_ReportArr[0].Columns.Add(ColName, typeof(string));
            ic_verify.RowHeaderName[0] = new string[items.Count()];
            // items.Count() and items.ToArray() are evaluated on each pass; row idx always pairs
            // with the enum value at position idx, which also becomes its row header.
            for (int idx = 0; idx < items.Count(); ++idx)
            {
                DataRow tempdr = ic_verify.DT_ReportArr[0].NewRow();
                // The "0" is only a placeholder; the cell is overwritten below once the check's
                // outcome is known.
                tempdr[ColName] = "0";
                ic_verify.DT_ReportArr[0].Rows.Add(tempdr);
                ic_verify.RowHeaderName[0][idx] = items.ToArray()[idx].ToString();
                bool is_pass = false;
                string info = null;
                // An enum value with no case here keeps is_pass false and info null, so its row
                // shows just "*" and counts as a failure.
                switch (items.ToArray()[idx])
                {
                    case Testitem_IC_Verify.IC_Type:
                        is_pass = result.ic_type_matched;
                        // new string(char[]) takes every char of the array, so any trailing '\0'
                        // characters in the native buffer stay in the displayed text.
                        info = new string(result.ic_name);
                        break;
                    case Testitem_IC_Verify.Interface:
                        is_pass = result.interface_matched;
                        info = new string(result.ic_interface);
                        break;
                    case Testitem_IC_Verify.PID:
                        is_pass = result.pid_matched;
                        info = new string(result.ic_pid);
                        break;
                    case Testitem_IC_Verify.Channel:
                        is_pass = result.channel_matched;
                        info = string.Format("X: {0}, Y: {1}", result.ic_x_ch, result.ic_y_ch);
                        break;
                }
                // A leading "*" is the failure marker used by every report page in this class.
                if (!is_pass)
                {
                    ic_verify.iFailCnts += 1;
                    ic_verify.DT_ReportArr[0].Rows[idx][0] = "*" + info;
                }
                else
                    ic_verify.DT_ReportArr[0].Rows[idx][0] = info;
                ic_verify.IsReportNull[0] = false;
            }

            // The stored fail count becomes 0 when the whole test passed and 1 otherwise, whatever
            // the per-row tally above reached; the grid shows this value.
            ic_verify.iFailCnts = (result.is_pass) ? 0 : 1;
            this.vfTestDataGridShowResult(FunType.TestItemDataGridView, TestItemNameDefine.IC, new object[] { ic_verify.iFailCnts, true, "" });
            // Writing the entry back is what keeps the edits; if TestStatus is a value type, the
            // local copy's changes would otherwise be lost.
            ArrTestResult[TestItemNameDefine.IC] = ic_verify;
            Check_Fixture_Each_Test();
            StaticVar.LogWriteLine(ConsoleLogType.General, "************Sensor Test - IC Verify************");
            if (result.is_pass)
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: PASS");
            else
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: NG");

        }//end sensor - ic_verify
        /// <summary>
        /// Lays the short-test data out as one page whose rows alternate between label rows and
        /// value rows, X channels first, then Y channels. is_v3 picks between two row layouts.
        /// </summary>
        private void show_short_test_result(ref SensorTest.short_test_result result, IntPtr data)
        {
            MultiSenTest_VAR.TestStatus short_test_v3 = ArrTestResult[TestItemNameDefine.Short];

            // The node arrays are copied into LocalVariable.VarSenTest_Multi.Short, and the table
            // cells below are read from there rather than from result.
            LocalVariable.VarSenTest_Multi.Short.x_raw_slk = result.x_slk.ToArray<int>();
            LocalVariable.VarSenTest_Multi.Short.y_raw_slk = result.y_slk.ToArray<int>();
            LocalVariable.VarSenTest_Multi.Short.x_node_failed = result.x_node_failed.ToArray<bool>();
            LocalVariable.VarSenTest_Multi.Short.y_node_failed = result.y_node_failed.ToArray<bool>();
            // V3 results also carry lk and diff arrays; in the other layout those four arrays are
            // neither copied nor shown.
            bool isShort_V3 = result.is_v3;
            if (isShort_V3)
            {
                LocalVariable.VarSenTest_Multi.Short.x_raw_lk = result.x_lk.ToArray<int>();
                LocalVariable.VarSenTest_Multi.Short.y_raw_lk = result.y_lk.ToArray<int>();
                LocalVariable.VarSenTest_Multi.Short.x_diff = result.x_diff.ToArray<int>();
                LocalVariable.VarSenTest_Multi.Short.y_diff = result.y_diff.ToArray<int>();
            }
            // The INI profile is only read by ConvertRes when resistance display is on.
            INI_Tool ini = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

            // The header enum fixes the number of rows. Enum names containing "NULL" turn into
            // blank headers, which leave spacer rows in the non-V3 layout.
            short_test_v3.RowHeaderName = new string[1][];
            if (isShort_V3)
                short_test_v3.RowHeaderName[0] = EnumTool.EnumToList<V3_ShortTestRowHeader>().Select(x => x.ToString()).ToArray<string>();
            else {
                if (StaticVar.bReportShowResistance)
                    short_test_v3.RowHeaderName[0] = EnumTool.EnumToList<V6_ShortTestRowHeader_Res>().Select(x => x.ToString().Contains("NULL") ? "" : x.ToString()).ToArray<string>();
                else
                    short_test_v3.RowHeaderName[0] = EnumTool.EnumToList<V6_ShortTestRowHeader>().Select(x => x.ToString().Contains("NULL") ? "" : x.ToString()).ToArray<string>();
            }

            short_test_v3.DT_ReportArr = new DataTable[1];
            short_test_v3.DT_ReportArr[0] = new DataTable();
            // X and Y share the columns, so the width is the larger side plus the key count; with
            // X=10, Y=20 and key=2 that gives 22 columns named "1" to "22".
            for (int i = 0; i < (Math.Max(result.X, result.Y) + result.key); i++)
            {
                short_test_v3.DT_ReportArr[0].Columns.Add(string.Format("{0}", i + 1), typeof(string));
            }
            // The header enum must be long enough to reach the highest row written below: row 7 in
            // the V3 layout and row 5 in the other one.
            for (int i = 0; i < short_test_v3.RowHeaderName[0].Length; i++)
            {
                DataRow tempdr = short_test_v3.DT_ReportArr[0].NewRow();
                short_test_v3.DT_ReportArr[0].Rows.Add(tempdr);
            }
            // The X part spans X columns plus one column per key. With X=10 and key=2 the labels
            // are X_1 to X_10, then KeyX_1 and KeyX_2, and x_node_failed and x_raw_slk must hold
            // that many entries.
            for (int i = 0; i < (result.X + (result.key > 0 ? result.key : 0)); ++i)
            {
                // Both layouts put the X channel labels in row 0.
                int j = isShort_V3 ? 0 : 0;
                short_test_v3.DT_ReportArr[0].Rows[j][i] = string.Format((i < result.X) ? "X_{0:d}" : "KeyX_{0:d}", (i < result.X) ? i + 1 : i + 1 - result.X);
                bool f = LocalVariable.VarSenTest_Multi.Short.x_node_failed[i];
                if (isShort_V3)
                {
                    // V3 rows for X: 1 is slk, 2 is lk, 3 is diff. The "*" marks the slk and lk
                    // values of a failed node, but never its diff value.
                    short_test_v3.DT_ReportArr[0].Rows[1][i] = string.Format(f ? "*{0}" : "{0}", LocalVariable.VarSenTest_Multi.Short.x_raw_slk[i]);
                    short_test_v3.DT_ReportArr[0].Rows[2][i] = string.Format(f ? "*{0}" : "{0}", LocalVariable.VarSenTest_Multi.Short.x_raw_lk[i]);
                    short_test_v3.DT_ReportArr[0].Rows[3][i] = string.Format("{0}", LocalVariable.VarSenTest_Multi.Short.x_diff[i]);
                }
                else {
                    // Non-V3 rows for X: 1 is slk, and 2 holds the converted resistance only when
                    // bReportShowResistance is set; otherwise row 2 stays empty.
                    short_test_v3.DT_ReportArr[0].Rows[1][i] = string.Format(f ? "*{0}" : "{0}", LocalVariable.VarSenTest_Multi.Short.x_raw_slk[i]);
                    if (StaticVar.bReportShowResistance)
                        short_test_v3.DT_ReportArr[0].Rows[2][i] = string.Format(f ? "*{0}" : "{0}", m_GBV_globe._CDCTool_.ConvertRes(ini, "Short_Test", LocalVariable.VarSenTest_Multi.Short.x_raw_slk[i]));

                }
            }//end for j
            // The Y part adds at most one key column, however large key is. With Y=20 and key=2
            // the labels run Y_1 to Y_20 and then KeyY_1.
            for (int i = 0; i < (result.Y + (result.key > 0 ? 1 : 0)); ++i)
            {
                // Y labels go in row 4 for V3 (values in 5 to 7) and in row 3 otherwise (slk in 4,
                // optional resistance in 5).
                int j = isShort_V3 ? 4 : 3;
                short_test_v3.DT_ReportArr[0].Rows[j][i] = string.Format((i < result.Y) ? "Y_{0:d}" : "KeyY_{0:d}", (i < result.Y) ? i + 1 : 1);
                bool f = LocalVariable.VarSenTest_Multi.Short.y_node_failed[i];
                if (isShort_V3)
                {
                    short_test_v3.DT_ReportArr[0].Rows[5][i] = string.Format(f ? "*{0}" : "{0}", LocalVariable.VarSenTest_Multi.Short.y_raw_slk[i]);
                    short_test_v3.DT_ReportArr[0].Rows[6][i] = string.Format(f ? "*{0}" : "{0}", LocalVariable.VarSenTest_Multi.Short.y_raw_lk[i]);
                    short_test_v3.DT_ReportArr[0].Rows[7][i] = string.Format("{0}", LocalVariable.VarSenTest_Multi.Short.y_diff[i]);
                }
                else {
                    short_test_v3.DT_ReportArr[0].Rows[4][i] = string.Format(f ? "*{0}" : "{0}", LocalVariable.VarSenTest_Multi.Short.y_raw_slk[i]);
                    if (StaticVar.bReportShowResistance)
                        short_test_v3.DT_ReportArr[0].Rows[5][i] = string.Format(f ? "*{0}" : "{0}", m_GBV_globe._CDCTool_.ConvertRes(ini, "Short_Test", LocalVariable.VarSenTest_Multi.Short.y_raw_slk[i]));

                }

            }//end for j
            // Only one page exists, and it is always marked as having content.
            short_test_v3.IsReportNull[0] = false;

            short_test_v3.iFailCnts = (result.is_pass) ? 0 : 1;
            this.vfTestDataGridShowResult(FunType.TestItemDataGridView, TestItemNameDefine.Short, new object[] { short_test_v3.iFailCnts, true, "" });
            ArrTestResult[TestItemNameDefine.Short] = short_test_v3;
            Check_Fixture_Each_Test();
            StaticVar.LogWriteLine(ConsoleLogType.General, "************Sensor Test - Short************");
            if (result.is_pass)
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: PASS");
            else
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: NG");

        }//end show_short_test_result
        /// <summary>
        /// Shows the open test as a Y-by-X grid of raw values, plus one extra row for the key
        /// values when key is greater than zero. The page and header arrays are rebuilt here, so
        /// earlier page settings are replaced.
        /// </summary>
        private void show_open_test_result(ref SensorTest.open_test_result result, IntPtr data)
        {

            int X = result.X, Y = result.Y, key = result.key;
            MultiSenTest_VAR.TestStatus mutual_open_test = ArrTestResult[TestItemNameDefine.Open];

            // The list starts as one true entry and is flipped at once, so the single "Normal"
            // page always counts as filled.
            mutual_open_test.IsReportNull = Enumerable.Repeat(true, 1).ToList();
            mutual_open_test.ReportPageName = new List<string>() { "Normal" }.ToArray();
            mutual_open_test.IsReportNull[0] = false;

            mutual_open_test.RowHeaderName = new string[1][];
            mutual_open_test.RowHeaderName[0] = new string[key > 0 ? Y + 1 : Y];

            mutual_open_test.DT_ReportArr = new DataTable[1];
            mutual_open_test.DT_ReportArr[0] = new DataTable();
            // Only X columns exist, and the key row writes into the first key of them, so key must
            // not exceed X.
            for (int j = 0; j < X; j++)
            {
                mutual_open_test.DT_ReportArr[0].Columns.Add(string.Format("X_{0}", j + 1), typeof(string));
            }
            for (int j = 0; j < (key > 0 ? Y + 1 : Y); j++)
            {
                DataRow tempdr = mutual_open_test.DT_ReportArr[0].NewRow();
                // Starting every cell as "" keeps unfilled cells blank rather than null.
                for (int k = 0; k < tempdr.ItemArray.Length; ++k)
                { tempdr[k] = ""; }
                mutual_open_test.DT_ReportArr[0].Rows.Add(tempdr);
                if (j < Y)
                    mutual_open_test.RowHeaderName[0][j] = string.Format("Y_{0}", j + 1);
                else
                    mutual_open_test.RowHeaderName[0][j] = string.Format("Key_1");

            }

            // Each buffer is copied at its full fixed length from the native pointer, so the
            // native side must expose at least that many elements behind frame_raw and
            // node_failed.
            int[] data_raw = new int[90000];
            byte[] data_node_failed = new byte[90000];
            Marshal.Copy(result.frame_raw, data_raw, 0, data_raw.Length);
            Marshal.Copy(result.node_failed, data_node_failed, 0, data_node_failed.Length);

            for (int j = 0; j < Y; j++)
            {
                for (int k = 0; k < X; k++)
                {
                    // The data is row-major with width X; with X=8, the cell at row j=2 and column
                    // k=3 reads index 3+2*8=19.
                    int idx = k + j * X;
                    bool f = (data_node_failed[idx] == 0) ? false : true;
                    int d = data_raw[idx];
                    if (f)
                    {
                        mutual_open_test.DT_ReportArr[0].Rows[j][k] = string.Format("*{0}", d);
                        // The per-cell tally is replaced by the 0 or 1 pass result further down.
                        mutual_open_test.iFailCnts += 1;
                    }
                    else
                    {
                        mutual_open_test.DT_ReportArr[0].Rows[j][k] = string.Format("{0}", d);
                    }
                }
            }

            for (int j = 0; j < key; j++)
            {
                // Key values follow the X*Y matrix in the same buffers; with X=8, Y=4 and key=2
                // they sit at indices 32 and 33.
                int idx = j + X * Y;
                bool f = (data_node_failed[idx] == 0) ? false : true;
                int d = data_raw[idx];
                if (f)
                {
                    mutual_open_test.DT_ReportArr[0].Rows[Y][j] = string.Format("*{0}", d);
                    mutual_open_test.iFailCnts += 1;
                }
                else
                {
                    mutual_open_test.DT_ReportArr[0].Rows[Y][j] = string.Format("{0}", d);
                }
            }

            mutual_open_test.iFailCnts = (result.is_pass) ? 0 : 1;
            this.vfTestDataGridShowResult(FunType.TestItemDataGridView, TestItemNameDefine.Open, new object[] { mutual_open_test.iFailCnts, true, "" });
            ArrTestResult[TestItemNameDefine.Open] = mutual_open_test;
            Check_Fixture_Each_Test();
            StaticVar.LogWriteLine(ConsoleLogType.General, "************Sensor Test - Open************");
            if (result.is_pass)
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: PASS");
            else
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: NG");
        }//end show_open_test_result
        /// <summary>
        /// Builds one page per MicroOpen_TestItems value. Page 0 holds the RX delta grid of Y rows
        /// by X-1 columns, and page 1 holds one TX average delta per adjacent row pair. Both are
        /// always filled; a missing spec key only sets that item's empty flag.
        /// </summary>
        private void show_mopen_test_result(ref SensorTest.mopen_test_result result, IntPtr data)
        {
            int X = result.X, Y = result.Y;
            MultiSenTest_VAR.TestStatus mopen = ArrTestResult[TestItemNameDefine.Micro_Open];
            IEnumerable<MicroOpen_TestItems> items = EnumTool.EnumToList<MicroOpen_TestItems>();
            // The page count comes from the enum, but only pages 0 and 1 are shaped and filled
            // below, so the enum must have at least two values.
            mopen.ReportPageName = items.Select(x => x.ToString()).ToArray();
            mopen.iResultCnts = mopen.ReportPageName.Length;

            mopen.RowHeaderName = new string[mopen.iResultCnts][];
            mopen.DT_ReportArr = new DataTable[mopen.iResultCnts];
            for (int j = 0; j < mopen.iResultCnts; j++)
            {
                mopen.DT_ReportArr[j] = new DataTable();
            }
            mopen.IsReportNull = Enumerable.Repeat(false, mopen.iResultCnts).ToList();

            bool is_found;
            // The enum name gives the spec key, for example "RX_Delta_En"; if GetSpecData reports
            // the key as not found, that item's page is flagged as empty.
            string SpecKey = string.Format("{0}_En", MicroOpen_TestItems.RX_Delta);
            GetSpecData(mopen.SPEC, SpecKey, out is_found);
            mopen.IsReportNull[(int)MicroOpen_TestItems.RX_Delta] = (is_found) ? false : true;
            // Deltas lie between neighbouring X channels, so X channels give X-1 columns, D_1 to
            // D_X-1.
            for (int i = 0; i < X - 1; i++)
            {
                mopen.DT_ReportArr[0].Columns.Add(string.Format("D_{0}", i + 1), typeof(string));
            }
            mopen.RowHeaderName[0] = new string[Y];
            for (int i = 0; i < Y; ++i)
            {
                DataRow tempdr = mopen.DT_ReportArr[0].NewRow();
                for (int j = 0; j < tempdr.ItemArray.Length; ++j)
                { tempdr[j] = ""; }
                mopen.DT_ReportArr[0].Rows.Add(tempdr);
                mopen.RowHeaderName[0][i] = string.Format("Y_{0}", i + 1);
            }
            SpecKey = string.Format("{0}_En", MicroOpen_TestItems.TX_Avg_Delta);
            GetSpecData(mopen.SPEC, SpecKey, out is_found);
            mopen.IsReportNull[(int)MicroOpen_TestItems.TX_Avg_Delta] = (is_found) ? false : true;
            mopen.DT_ReportArr[1].Columns.Add("Avg_D", typeof(string));
            // Averages lie between neighbouring Y rows, so Y rows give Y-1 rows labelled D_1
            // onward.
            mopen.RowHeaderName[1] = new string[Y - 1];
            for (int i = 0; i < Y - 1; ++i)
            {
                DataRow tempdr = mopen.DT_ReportArr[1].NewRow();
                for (int j = 0; j < tempdr.ItemArray.Length; ++j)
                { tempdr[j] = ""; }
                mopen.DT_ReportArr[1].Rows.Add(tempdr);
                mopen.RowHeaderName[1][i] = string.Format("D_{0}", i + 1);
            }
            // Full fixed-length copies, as in the open test; the native buffers must be at least
            // these sizes.
            int[] data_rx_delta = new int[90000];
            byte[] data_rx_delta_node_failed = new byte[90000];
            int[] data_tx_avg_delta = new int[300];
            byte[] data_tx_avg_delta_node_failed = new byte[300];
            Marshal.Copy(result.rx_delta, data_rx_delta, 0, data_rx_delta.Length);
            Marshal.Copy(result.rx_delta_node_failed, data_rx_delta_node_failed, 0, data_rx_delta_node_failed.Length);
            Marshal.Copy(result.tx_avg_delta, data_tx_avg_delta, 0, data_tx_avg_delta.Length);
            Marshal.Copy(result.tx_avg_delta_node_failed, data_tx_avg_delta_node_failed, 0, data_tx_avg_delta_node_failed.Length);

            for (int j = 0; j < Y; ++j)
            {
                for (int i = 0; i < X - 1; ++i)
                {
                    // Row-major with width X-1; with X=5, row j=1 and column i=2 read index
                    // 2+1*4=6.
                    int index = i + j * (X - 1);
                    bool f = (data_rx_delta_node_failed[index] == 0) ? false : true;
                    int d = data_rx_delta[index];
                    if (f)
                        mopen.DT_ReportArr[0].Rows[j][i] = string.Format("*{0}", d);
                    else
                        mopen.DT_ReportArr[0].Rows[j][i] = string.Format("{0}", d);
                }
            }//end for
            // The TX average delta is a flat list with one value and one failure byte per row,
            // written to the only column of page 1.
            for (int j = 0; j < Y - 1; ++j)
            {
                bool f = (data_tx_avg_delta_node_failed[j] == 0) ? false : true;
                int d = data_tx_avg_delta[j];
                if (f)
                    mopen.DT_ReportArr[1].Rows[j][0] = string.Format("*{0}", d);
                else
                    mopen.DT_ReportArr[1].Rows[j][0] = string.Format("{0}", d);
            }

            mopen.iFailCnts = (result.is_pass) ? 0 : 1;
            this.vfTestDataGridShowResult(FunType.TestItemDataGridView, TestItemNameDefine.Micro_Open, new object[] { mopen.iFailCnts, true, "" });
            ArrTestResult[TestItemNameDefine.Micro_Open] = mopen;
            Check_Fixture_Each_Test();
            StaticVar.LogWriteLine(ConsoleLogType.General, "************Sensor Test - Micro Open************");
            if (result.is_pass)
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: PASS");
            else
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: NG");

        }//end show_mopen_test_result
        /// <summary>
        /// Builds one page per Uniformity_TestItems value in two passes. The first pass shapes
        /// every page's columns and row headers from X, Y and key. The second pass looks up each
        /// item's spec key, flags pages without one as empty, and fills the flagged-in pages from
        /// the copied native buffers.
        /// </summary>
        private void show_uniformity_test_result(ref SensorTest.uniformity_test_result result, IntPtr data)
        {
            int X = result.X, Y = result.Y, key = result.key;
            int iNodeCnts = 0, iRowCnts = 0;
            MultiSenTest_VAR.TestStatus uniformity_test = ArrTestResult[TestItemNameDefine.Uniformity];
            List<Uniformity_TestItems> items = EnumTool.EnumToList<Uniformity_TestItems>().ToList();
            // Page names are the enum names with the "Uniformity_" prefix removed. Page p is
            // items[p], so each page maps to its item.
            uniformity_test.ReportPageName = (items.Select(x => x.ToString().Replace("Uniformity_", ""))).ToArray<string>();
            uniformity_test.iResultCnts = uniformity_test.ReportPageName.Length;
            
            uniformity_test.RowHeaderName = new string[uniformity_test.iResultCnts][];
            uniformity_test.DT_ReportArr = new DataTable[uniformity_test.iResultCnts];
            // The tables made here are replaced again at the start of the shaping loop below.
            for (int p = 0; p < uniformity_test.iResultCnts; p++)
            {
                uniformity_test.DT_ReportArr[p] = new DataTable();
            }
            uniformity_test.IsReportNull = Enumerable.Repeat(false, uniformity_test.iResultCnts).ToList();

            #region Fill Table Col. and Row Header Name
            for (int p = 0; p < uniformity_test.iResultCnts; ++p)
            {
                uniformity_test.DT_ReportArr[p] = new DataTable();
                Uniformity_TestItems item = items[p];
                // Each item picks its grid size: Normal pages are X by Y, key pages are key by 1,
                // Rx_Diff is X-1 by Y, Win1 and Tx diffs are X by Y-1, and Win2 is X-1 by Y-1. Any
                // other item, Diff_Max_Min included, falls to default and gets X by Y.
                switch (item)
                {
                    case Uniformity_TestItems.Normal_Raw:
                    case Uniformity_TestItems.Normal_Delta:
                    default:
                        iNodeCnts = X;
                        iRowCnts = Y;
                        break;
                    case Uniformity_TestItems.Key_Raw:
                    case Uniformity_TestItems.Key_Delta:
                        iNodeCnts = key;
                        iRowCnts = 1;
                        break;
                    case Uniformity_TestItems.Rx_Diff:
                        iNodeCnts = X - 1;
                        iRowCnts = Y;
                        break;
                    case Uniformity_TestItems.Win1_Diff:
                    case Uniformity_TestItems.Tx_Diff:
                        iNodeCnts = X;
                        iRowCnts = Y - 1;
                        break;
                    case Uniformity_TestItems.Win2_Diff:
                        iNodeCnts = X - 1;
                        iRowCnts = Y - 1;
                        break;
                }//end switch
                // Every page uses X_n column names and Y_n row headers, key and diff pages
                // included.
                for (int i = 0; i < iNodeCnts; ++i)
                {
                    uniformity_test.DT_ReportArr[p].Columns.Add(string.Format("X_{0:0}", i + 1), typeof(string));
                }
                uniformity_test.RowHeaderName[p] = new string[iRowCnts];
                for (int i = 0; i < iRowCnts; ++i)
                {
                    DataRow tempdr = uniformity_test.DT_ReportArr[p].NewRow();
                    for (int j = 0; j < tempdr.ItemArray.Length; ++j)
                    { tempdr[j] = ""; }
                    uniformity_test.DT_ReportArr[p].Rows.Add(tempdr);
                    uniformity_test.RowHeaderName[p][i] = string.Format("Y_{0:0}", i + 1);
                }
            }//end for
            #endregion

            #region Declaration && Marshal
            // The Tx and Rx diffs are copied as doubles and every other value as int; the failure
            // flags are bytes, and a cell is marked only when its byte equals 1.
            int[] data_rawdata = new int[90000];
            int[] data_win1 = new int[90000];
            int[] data_win2 = new int[90000];
            double[] data_txdiff = new double[90000];
            double[] data_rxdiff = new double[90000];
            byte[] data_max_node_failed = new byte[90000];
            byte[] data_min_node_failed = new byte[90000];
            byte[] data_key_max_failed = new byte[300];
            byte[] data_key_min_failed = new byte[300];
            byte[] data_win1_failed = new byte[90000];
            byte[] data_win2_failed = new byte[90000];
            byte[] data_txdiff_failed = new byte[90000];
            byte[] data_rxdiff_failed = new byte[90000];
            Marshal.Copy(result.frame_raw, data_rawdata, 0, data_rawdata.Length);
            Marshal.Copy(result.win1, data_win1, 0, data_win1.Length);
            Marshal.Copy(result.win2, data_win2, 0, data_win2.Length);
            Marshal.Copy(result.tx_diff, data_txdiff, 0, data_txdiff.Length);
            Marshal.Copy(result.rx_diff, data_rxdiff, 0, data_rxdiff.Length);
            Marshal.Copy(result.max_node_failed, data_max_node_failed, 0, data_max_node_failed.Length);
            Marshal.Copy(result.min_node_failed, data_min_node_failed, 0, data_min_node_failed.Length);
            Marshal.Copy(result.key_max_node_failed, data_key_max_failed, 0, data_key_max_failed.Length);
            Marshal.Copy(result.key_min_node_failed, data_key_min_failed, 0, data_key_min_failed.Length);
            Marshal.Copy(result.win1_node_failed, data_win1_failed, 0, data_win1_failed.Length);
            Marshal.Copy(result.win2_node_failed, data_win2_failed, 0, data_win2_failed.Length);
            Marshal.Copy(result.tx_diff_node_failed, data_txdiff_failed, 0, data_txdiff_failed.Length);
            Marshal.Copy(result.rx_diff_node_failed, data_rxdiff_failed, 0, data_rxdiff_failed.Length);
            #endregion

            for (int p = 0; p < uniformity_test.iResultCnts; p++)
            {
                bool is_found;
                Uniformity_TestItems item = items[p];
                // The last four characters of the enum name are dropped before "_En" is added; for
                // example, Normal_Raw gives "Normal_En" and Diff_Max_Min gives "Diff_Max_En".
                string SpecKey = string.Format("{0}_En", item.ToString().Remove(item.ToString().Length - 4));
                GetSpecData(uniformity_test.SPEC, SpecKey, out is_found);
                uniformity_test.IsReportNull[(int)item] = (is_found) ? false : true;
                // A page whose spec key is missing keeps its shaped grid but no values.
                if (is_found)
                {

                    switch (item)
                    {
                        // Diff_Max_Min is rebuilt as a one-cell table holding max_over_min, with
                        // "*" in front when max_over_min_pass is false.
                        case Uniformity_TestItems.Diff_Max_Min:
                            {
                                uniformity_test.DT_ReportArr[p].Clear();
                                uniformity_test.DT_ReportArr[p].Columns.Clear();
                                uniformity_test.DT_ReportArr[p].Columns.Add("Test Result", System.Type.GetType("System.String"));
                                string pass_info = string.Format((result.max_over_min_pass) ? "{0}" : "*{0}", result.max_over_min);
                                uniformity_test.DT_ReportArr[p].Rows.Add(new object[] { pass_info });
                                // continue skips the grid fill, which would otherwise write into
                                // the removed columns.
                                continue;
                            }
                        // These sizes repeat the shaping pass, so the fill writes exactly the rows
                        // and columns created there.
                        case Uniformity_TestItems.Normal_Raw:
                        case Uniformity_TestItems.Normal_Delta:
                            {
                                iNodeCnts = X;
                                iRowCnts = Y;
                                break;
                            }
                        case Uniformity_TestItems.Key_Raw:
                        case Uniformity_TestItems.Key_Delta:
                            {
                                iNodeCnts = key;
                                iRowCnts = 1;
                                break;
                            }
                        case Uniformity_TestItems.Rx_Diff:
                            {
                                iNodeCnts = X - 1;
                                iRowCnts = Y;
                                break;
                            }
                        case Uniformity_TestItems.Win1_Diff:
                        case Uniformity_TestItems.Tx_Diff:
                            {
                                iNodeCnts = X;
                                iRowCnts = Y - 1;
                                break;
                            }
                        case Uniformity_TestItems.Win2_Diff:
                            {
                                iNodeCnts = X - 1;
                                iRowCnts = Y - 1;
                                break;
                            }
                    }//end switch

                    for (int j = 0; j < iRowCnts; j++)
                    {
                        for (int i = 0; i < iNodeCnts; i++)
                        {
                            // Each buffer is read row-major with the page's own width; for Rx_Diff
                            // with X=4 the width is 3, so row j=2 and column i=1 read index
                            // 1+2*3=7.
                            int idx = i + j * iNodeCnts;
                            string info = null;
                            switch (item)
                            {
                                case Uniformity_TestItems.Normal_Raw:
                                    // Both Normal pages show the same frame_raw values; Normal_Raw
                                    // marks them from the max-failure bytes and Normal_Delta from
                                    // the min-failure bytes.
                                    info = string.Format((data_max_node_failed[idx] == 1) ? "*{0}" : "{0}", data_rawdata[idx]);
                                    break;
                                case Uniformity_TestItems.Normal_Delta:
                                    info = string.Format((data_min_node_failed[idx] == 1) ? "*{0}" : "{0}", data_rawdata[idx]);
                                    break;
                                case Uniformity_TestItems.Key_Raw:
                                    // Key values come after the X*Y matrix in frame_raw, while the
                                    // key failure bytes start at index 0 in their own buffers.
                                    info = string.Format((data_key_max_failed[idx] == 1) ? "*{0}" : "{0}", data_rawdata[idx + X * Y]);
                                    break;
                                case Uniformity_TestItems.Key_Delta:
                                    info = string.Format((data_key_min_failed[idx] == 1) ? "*{0}" : "{0}", data_rawdata[idx + X * Y]);
                                    break;
                                case Uniformity_TestItems.Win1_Diff:
                                    info = string.Format((data_win1_failed[idx] == 1) ? "*{0}" : "{0}", data_win1[idx]);
                                    break;
                                case Uniformity_TestItems.Win2_Diff:
                                    info = string.Format((data_win2_failed[idx] == 1) ? "*{0}" : "{0}", data_win2[idx]);
                                    break;
                                case Uniformity_TestItems.Tx_Diff:
                                    // The double diffs are formatted with the default format, so
                                    // whole values print without decimals.
                                    info = string.Format((data_txdiff_failed[idx] == 1) ? "*{0}" : "{0}", data_txdiff[idx]);
                                    break;
                                case Uniformity_TestItems.Rx_Diff:
                                    info = string.Format((data_rxdiff_failed[idx] == 1) ? "*{0}" : "{0}", data_rxdiff[idx]);
                                    break;
                            }//end switch
                            uniformity_test.DT_ReportArr[p].Rows[j][i] = info;
                        }//end for i
                    }//end for j
                }//end if
            }//end for

            // As in the other handlers, the page contents carry the per-cell detail, and the fail
            // count given to the grid only records whether the whole test passed.
            uniformity_test.iFailCnts = (result.is_pass) ? 0 : 1;
            this.vfTestDataGridShowResult(FunType.TestItemDataGridView, TestItemNameDefine.Uniformity, new object[] { uniformity_test.iFailCnts, true, "" });
            ArrTestResult[TestItemNameDefine.Uniformity] = uniformity_test;
            Check_Fixture_Each_Test();
            StaticVar.LogWriteLine(ConsoleLogType.General, "************Sensor Test - Uniformity************");
            if (result.is_pass)
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: PASS");
            else
                StaticVar.LogWriteLine(ConsoleLogType.General, "Result: NG");

        }//end show_uniformity_test_result
	}
}
