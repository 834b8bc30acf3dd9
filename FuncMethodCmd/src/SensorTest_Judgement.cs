/*
 * Fills the per-test report tables for panel sensor tests from result arrays held in the shared
 * NotStaticVar. A cell whose node failed gets its value prefixed with an asterisk, and the item's
 * iFailCnts goes up. Grid arrays are flat and row-major, with index = x + y * width. Key nodes,
 * when present, are stored after the grid cells and written to the table row just below the grid.
 * Each method writes into NowTestitem.DT_ReportArr at a given report index, and the tables must
 * already have enough rows and columns because cells are set by index. The Tx/Rx delta methods
 * take their arrays as parameters and also append text summaries to strErrCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ThirdPartyTools;
using CyveNex;
using CommonExt;
using System.Globalization;

namespace FuncMethodCmd
{
    public class SensorTest_Judgement
    {
        NotStaticVar LocalVariable = null;
        /// <summary>
        /// Keeps the holder that every judge method reads panel size, key info and test results
        /// from.
        /// </summary>
        public SensorTest_Judgement(int inIndex, ref NotStaticVar _LocalVariable)
        {
            LocalVariable = _LocalVariable;
        }

        /// <summary>
        /// Writes the Open result for every grid node, then for every key node, adding one fail per
        /// failed node.
        /// </summary>
        public void Judge_Open_LowLimit_Test(int iReportIndex, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            var iDevice_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            var iDevice_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            var iDevice_Key = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
            // Marks the report as filled before any cell is written.
            NowTestitem.IsReportNull[iReportIndex] = false;

            for (int _y = 0; _y < iDevice_Y; _y++)
            {
                for (int _x = 0; _x < iDevice_X; _x++)
                {
                    // Row-major index: with iAA_X = 10, cell (3, 2) reads element 23.
                    var _index = _x + (_y * iDevice_X);
                    var failed = LocalVariable.VarSenTest_Multi.Open.node_failed[_index];
                    var _value = LocalVariable.VarSenTest_Multi.Open.frame_raw[_index];

                    if (failed)
                    {
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][_x] = string.Format("*{0}", _value);
                        NowTestitem.iFailCnts += 1;
                    }
                    else
                    {
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][_x] = string.Format("{0}", _value);
                    }
                }
            }

            // Key nodes are judged only when IsHW_Key accepts the panel's key mode; otherwise only
            // the grid is reported.
            if (!LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode)) return;
            for (int _k = 0; _k < iDevice_Key; _k++)
            {
                // Keys follow the grid in the same arrays: on a 10 x 20 grid, key 0 is element
                // 200.
                var _index = _k + (iDevice_X * iDevice_Y);
                var failed = LocalVariable.VarSenTest_Multi.Open.node_failed[_index];
                var _value = LocalVariable.VarSenTest_Multi.Open.frame_raw[_index];
                if (failed)
                {
                    // Keys go in row iAA_Y, the first row after the grid rows.
                    NowTestitem.DT_ReportArr[iReportIndex].Rows[LocalVariable.Var_Multi.DevPanelInfo.iAA_Y][_k] = string.Format("*{0}", _value);
                    NowTestitem.iFailCnts += 1;
                }
                else
                {
                    NowTestitem.DT_ReportArr[iReportIndex].Rows[LocalVariable.Var_Multi.DevPanelInfo.iAA_Y][_k] = string.Format("{0}", _value);
                }
            }
        }

        /// <summary>
        /// Checks that a profile has iDevice_Y rows and that its first row has iDevice_X values;
        /// the lengths of later rows are not checked. A null list and an empty list both give
        /// "Profile Empty". For example, 16 values by 30 rows against a 16 x 32 device gives
        /// "Profile not match, Profile:(16,30),Device:(16,32)".
        /// </summary>
        bool JudgeChannelIsMatch(List<MultiSenTest_VAR._RawGolden_> AllNodeJudge, int iDevice_X, int iDevice_Y, ref string strMessage)
        {
            if (AllNodeJudge == null)
            {
                strMessage = "Profile Empty";
                return false;
            }
            else if (AllNodeJudge.Count == 0)
            {
                strMessage = "Profile Empty";
                return false;
            }

            var ArrValue_Count = AllNodeJudge[0].Value.Count();
            var ArrRow_Count = AllNodeJudge.Count();
            if ((ArrValue_Count != iDevice_X) || (ArrRow_Count != iDevice_Y))
            {
                strMessage = string.Format("Profile not match, Profile:({0},{1}),Device:({2},{3})", ArrValue_Count, ArrRow_Count, iDevice_X, iDevice_Y);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns element 1 of what DescArr yields for ':', so the description needs at least two
        /// parts.
        /// </summary>
        public string ReturnTestName(TestItemNameDefine TestItem)
        {
            return TestItem.DescArr(':')[1];
        }

        /// <summary>
        /// Reports the TX or RX neighbour-difference grid and adds at most one fail for the whole
        /// item, taken from its overall pass flag.
        /// </summary>
        public void JudgeUniformityTXRX_Diff(object _AllNodeJudge, Uniformity_TestItems ReportIdx, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            var X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            var Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            if (ReportIdx == Uniformity_TestItems.TX_Diff)
            {
                // The TX_Diff grid is one row shorter and the RX_Diff grid one column shorter than
                // the panel.
                Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y - 1;
            }
            else if (ReportIdx == Uniformity_TestItems.RX_Diff)
            {
                X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1;
            }

            double _value = 0;
            bool _failed = true;

            for (int _y = 0; _y < Y; _y++)
            {
                for (int _x = 0; _x < X; _x++)
                {
                    // Uses the reduced width: for RX_Diff with iAA_X = 10 the width is 9, so cell
                    // (2, 1) reads element 11.
                    int _index =
                        (_x) +
                        (_y * X);

                    if (ReportIdx == Uniformity_TestItems.TX_Diff)
                    {
                        _value = LocalVariable.VarSenTest_Multi.Uniformity.txdiff[_index];
                        // The flag is inverted here and the branches below are swapped, so a cell
                        // still gets the asterisk exactly when its node_failed entry is true.
                        _failed = !LocalVariable.VarSenTest_Multi.Uniformity.txdiff_node_failed[_index];
                    }
                    else
                    {
                        _value = LocalVariable.VarSenTest_Multi.Uniformity.rxdiff[_index];
                        _failed = !LocalVariable.VarSenTest_Multi.Uniformity.rxdiff_node_failed[_index];
                    }

                    if (_failed)
                    {
                        NowTestitem.DT_ReportArr[(int)ReportIdx].Rows[_y][_x] = string.Format("{0}", _value);
                    }
                    else
                    {
                        NowTestitem.DT_ReportArr[(int)ReportIdx].Rows[_y][_x] = string.Format("*{0}", _value);
                    }
                }
            }

            // Only one fail is added per item, however many nodes failed.
            if (((ReportIdx == Uniformity_TestItems.TX_Diff) && (!LocalVariable.VarSenTest_Multi.Uniformity.txdiff_pass))||
                ((ReportIdx == Uniformity_TestItems.RX_Diff) && (!LocalVariable.VarSenTest_Multi.Uniformity.rxdiff_pass)))
            {
                NowTestitem.iFailCnts += 1;
            }

            NowTestitem.IsReportNull[(int)ReportIdx] = false;
        }

        /// <summary>
        /// Handles three shapes of report. KeyMax and KeyMin fill one row of key values.
        /// MaxMinusMin turns the table into a single-cell result. Every other item fills a grid
        /// whose size depends on the item.
        /// </summary>
        public void JudgeUniformity_Test(object _AllNodeJudge, Uniformity_TestItems ReportIdx, ref MultiSenTest_VAR.TestStatus NowTestitem, bool bShowDetail, ref object strError, bool isAutoGen = false)
        {
            int X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            if ((ReportIdx == Uniformity_TestItems.KeyMax)||(ReportIdx == Uniformity_TestItems.KeyMin))
            {
                for (int _k = 0; _k < LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts; _k++)
                {
                    // Key k's raw value sits after the grid, at element X * Y + k.
                    var _value = LocalVariable.VarSenTest_Multi.Uniformity.frame_raw[_k + (X * Y)];
                    // The same inversion as in the diff method: the asterisk goes on keys whose
                    // max or min node_failed entry is true.
                    bool _failed =
                        (((ReportIdx == Uniformity_TestItems.KeyMax) && (!LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_max_node_failed[_k])) ||
                         ((ReportIdx == Uniformity_TestItems.KeyMin) && (!LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_min_node_failed[_k])));
                    if (_failed)
                    {
                        NowTestitem.DT_ReportArr[(int)ReportIdx].Rows[0][_k] = string.Format("{0}", _value);
                    }
                    else
                    {
                        NowTestitem.DT_ReportArr[(int)ReportIdx].Rows[0][_k] = string.Format("*{0}", _value);
                    }
                }

                if (((ReportIdx == Uniformity_TestItems.KeyMax) && (!LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_max_pass))||
                    ((ReportIdx == Uniformity_TestItems.KeyMin) && (!LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_min_pass)))
                {
                    NowTestitem.iFailCnts += 1;
                }

                NowTestitem.IsReportNull[(int)ReportIdx] = false;
            }
            else if (ReportIdx == Uniformity_TestItems.MaxMinusMin)
            {
                // Rebuilds the table as one "Test Result" column with a single row, whatever
                // layout it had before.
                NowTestitem.DT_ReportArr[(int)ReportIdx].Clear();
                NowTestitem.DT_ReportArr[(int)ReportIdx].Columns.Clear();
                NowTestitem.DT_ReportArr[(int)ReportIdx].Columns.Add("Test Result", System.Type.GetType("System.String"));
                var IsPass = LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_max_pass;
                if (IsPass)
                {
                    NowTestitem.DT_ReportArr[(int)ReportIdx].Rows.Add
                        (string.Format("{0}", (int)LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_max_data));
                }
                else
                {
                    NowTestitem.DT_ReportArr[(int)ReportIdx].Rows.Add
                        (string.Format("*{0}", (int)LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_max_data));
                }

                // When isAutoGen is true, a failed max-minus-min still gets its asterisk but adds
                // no fail.
                if (!IsPass && !isAutoGen)
                {
                    NowTestitem.iFailCnts += 1;
                }

                NowTestitem.IsReportNull[(int)ReportIdx] = false;
            }
            else
            {
                switch (ReportIdx)
                {
                    // Win1 is one row shorter than the panel, and Win2 is one row and one column
                    // shorter.
                    case Uniformity_TestItems.Win1:
                        Y = Y - 1;
                        break;
                    case Uniformity_TestItems.Win2:
                        Y = Y - 1;
                        X = X - 1;
                        break;
                    default:
                        break;
                }

                int _value = -1;
                bool _failed = true;

                for (int _y = 0; _y < Y; _y++)
                {
                    for (int _x = 0; _x < X; _x++)
                    {
                        int _index =
                            (_x) +
                            (_y * X);

                        switch (ReportIdx)
                        {
                            case Uniformity_TestItems.RawdataMax:
                                _failed = LocalVariable.VarSenTest_Multi.Uniformity.rawdata_max_node_failed[_index];
                                if(LocalVariable.VarSenTest_Multi.Uniformity.frame_raw != null)
                                _value = LocalVariable.VarSenTest_Multi.Uniformity.frame_raw[_index];
                                break;
                            case Uniformity_TestItems.RawdataMin:
                                _failed = LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_node_failed[_index];
                                if(LocalVariable.VarSenTest_Multi.Uniformity.frame_raw != null)
                                _value = LocalVariable.VarSenTest_Multi.Uniformity.frame_raw[_index];
                                break;
                            case Uniformity_TestItems.Win1:
                                _failed = LocalVariable.VarSenTest_Multi.Uniformity.win1_node_failed[_index];
                                if(LocalVariable.VarSenTest_Multi.Uniformity.win1 != null)
                                _value = LocalVariable.VarSenTest_Multi.Uniformity.win1[_index];
                                break;
                            case Uniformity_TestItems.Win2:
                                _failed = LocalVariable.VarSenTest_Multi.Uniformity.win2_node_failed[_index];
                                if(LocalVariable.VarSenTest_Multi.Uniformity.win2 != null)
                                _value = LocalVariable.VarSenTest_Multi.Uniformity.win2[_index];
                                break;
                            // Items not listed here show -1 with an asterisk in every cell.
                            default:
                                _failed = true;
                                _value = -1;
                                break;
                        }

                        // Unlike the key and diff branches, the node_failed flag is used directly
                        // here, so true means the asterisk.
                        if (!_failed)
                        {
                            NowTestitem.DT_ReportArr[(int)ReportIdx].Rows[_y][_x] = string.Format("{0}", _value);
                        }
                        else
                        {
                            NowTestitem.DT_ReportArr[(int)ReportIdx].Rows[_y][_x] = string.Format("*{0}", _value);
                        }
                    }
                }

                // Starts as passing, so items with no pass flag below add no fail.
                var _pass = true;
                switch (ReportIdx)
                {
                    case Uniformity_TestItems.RawdataMax:
                        _pass = LocalVariable.VarSenTest_Multi.Uniformity.rawdata_max_pass;
                        break;
                    case Uniformity_TestItems.RawdataMin:
                        _pass = LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_pass;
                        break;
                    case Uniformity_TestItems.Win1:
                        _pass = LocalVariable.VarSenTest_Multi.Uniformity.win1_pass;
                        break;
                    case Uniformity_TestItems.Win2:
                        _pass = LocalVariable.VarSenTest_Multi.Uniformity.win2_pass;
                        break;
                    default:
                        break;
                }

                if (!_pass)
                {
                    NowTestitem.iFailCnts += 1;
                }

                NowTestitem.IsReportNull[(int)ReportIdx] = false;
            }
        }

        /// <summary>
        /// Appends one entry to strError, which must hold a List&lt;KeyValuePair&lt;string,
        /// string&gt;&gt;. The key right-aligns args[0] in 25 characters and args[1] in 10. With
        /// three args the third becomes the value; with four the third is appended to the key and
        /// the fourth becomes the value. Any other count adds nothing.
        /// </summary>
        public void SetErrorMessage(ref object strError, params object[] args)
        {
            List<KeyValuePair<string, string>> list_kvp = strError as List<KeyValuePair<string, string>>;
            if (args.Length == 2)
            {
                list_kvp.Add(new KeyValuePair<string, string>(string.Format("{0,25},{1,10},", args[0].ToString(), args[1].ToString()), ""));
            }
            else if (args.Length == 3)
            {
                list_kvp.Add(new KeyValuePair<string, string>(string.Format("{0,25},{1,10},", args[0].ToString(), args[1].ToString()), args[2].ToString()));
            }
            else if (args.Length == 4)
            {
                list_kvp.Add(new KeyValuePair<string, string>(string.Format("{0,25},{1,10},{2}", args[0].ToString(), args[1].ToString(), args[2].ToString()), args[3].ToString()));
            }
        }

        /// <summary>
        /// Reports one average delta per row; a true result means the row failed. Each failed row
        /// adds one fail and one entry to the detail text.
        /// </summary>
        public void Judge_Tx_Delta(bool bTestEn, int Y, int[] Tx_Avg_Delta, bool[] Tx_Avg_Delta_Result, int iReportIndex, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            string StringOfTest = ThirdPartyTools.StringTool.AppendRight(string.Format("      ({0:S})", MicroOpen_TestItems.Tx_delta.ToString()), 33, ' ');
            
            // When the test is disabled, only a "Not Test" line is recorded and the table is left
            // untouched.
            if (!bTestEn)
            {
                NowTestitem.strErrCode += string.Format("{0},{1,10},\r\n", StringOfTest, "Not Test");
                return;
            }

            StringBuilder _sb = new StringBuilder();
            int _failedContuine = 0;
            for (int _y = 0; _y < Y; _y++)
            {
                if (Tx_Avg_Delta_Result[_y])
                {
                    NowTestitem.iFailCnts += 1;
                    // Starts a new indented line before the 1st, 6th, 11th and later failures, so
                    // each line lists at most five.
                    if ((_failedContuine) % 5 == 0)
                    {
                        // string.Format uses only its first argument here, so the culture is
                        // ignored and just the newline and indent are appended.
                        _sb.Append(string.Format("{0}", "\r\n      ", CultureInfo.CurrentCulture));
                    }
                    // Rows are shown 1-based as a neighbouring pair, so _y = 4 with delta 7 gives
                    // "(Y_005 Y_006) Diff:007, ".
                    _sb.AppendFormat("(Y_{0:D03} Y_{1:D03}) Diff:{2:D03}, ", _y + 1, _y + 2, Tx_Avg_Delta[_y]);
                    NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][0] = string.Format("*{0}", Tx_Avg_Delta[_y]);
                    _failedContuine++;
                }
                else
                {
                    // A passing row is written only if its cell is still empty, so earlier content
                    // is kept.
                    if (string.IsNullOrEmpty(NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][0].ToString()))
                    {
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][0] = string.Format("{0}", Tx_Avg_Delta[_y]);
                    }
                }
            }

            // The summary is always appended, giving "FailChannels:0" and empty detail text when
            // nothing failed.
            KeyValuePair<string, string> kvp = new KeyValuePair<string, string>();
            kvp = new KeyValuePair<string, string>(string.Format("{0},FailChannels:{1},", StringOfTest, _failedContuine), _sb.ToString());
            NowTestitem.strErrCode += string.Format("\r\n{0}", kvp.Key);
            NowTestitem.strErrCode += string.Format("{0}\r\n", kvp.Value);
        }

        /// <summary>
        /// Reports a row-major X by Y delta grid and records failures only when their number
        /// exceeds the tolerance.
        /// </summary>
        public void Judge_Rx_Delta(bool TestEn, int X, int Y, int[] Rx_Delta, bool[] Rx_Delta_Result, int iReportIndex, int iRX_Diff_Tolerance, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            string StringOfTest = ThirdPartyTools.StringTool.AppendRight(string.Format("      ({0})", MicroOpen_TestItems.RX_Delta.ToString()), 33, ' ');

            if (!TestEn)
            {
                NowTestitem.strErrCode += string.Format("{0},{1,10},\r\n", StringOfTest, "Not Test");
                return;
            }

            int _failedCotinue = 0;
            StringBuilder _sb = new StringBuilder();
            for (int _y = 0; _y < Y; _y++)
            {
                for (int _x = 0; _x < X; _x++)
                {
                    int _index = _y * X + _x;
                    if (Rx_Delta_Result[_index])
                    {
                        if ((_failedCotinue) % 5 == 0)
                        {
                            _sb.Append(string.Format("{0}", "\r\n      ", CultureInfo.CurrentCulture));
                        }
                        // Coordinates are 1-based (x, y), so index 0 is shown as (001,001).
                        _sb.AppendFormat("({0:D03},{1:D03}) Diff:{2:D03}, ", _x + 1, _y + 1, Rx_Delta[_index]);
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][_x] = string.Format("*{0}", Rx_Delta[_index]);
                        _failedCotinue++;
                    }
                    else
                    {
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][_x] = string.Format("{0}", Rx_Delta[_index]);
                    }
                }
            }

            // With tolerance 2, three failures set iFailCnts to 3 and write the error text. Two
            // failures record nothing, although the cells still carry asterisks. The count is
            // assigned, not added.
            if (_failedCotinue > iRX_Diff_Tolerance)
            {
                NowTestitem.iFailCnts = _failedCotinue;
                KeyValuePair<string, string> kvp = new KeyValuePair<string, string>(string.Format("{0},FailCounts:{1},", StringOfTest, _failedCotinue), _sb.ToString());
                NowTestitem.strErrCode += string.Format("\r\n{0}", kvp.Key);
                NowTestitem.strErrCode += string.Format("{0}\r\n", kvp.Value);
            }
        }

        /// <summary>
        /// Reports the P2P grid the same way as the Open grid, but without key nodes and without
        /// touching IsReportNull.
        /// </summary>
        public void Judge_P2P(int iReportIndex, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            var iDevice_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            var iDevice_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            var iDevice_Key = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;

            for (int _y = 0; _y < iDevice_Y; _y++)
            {
                for (int _x = 0; _x < iDevice_X; _x++)
                {
                    var _index = _x + (_y * iDevice_X);
                    var failed = LocalVariable.VarSenTest_Multi.P2P.node_failed[_index];
                    var _value = LocalVariable.VarSenTest_Multi.P2P.frame_raw[_index];
                    if (failed)
                    {
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][_x] = string.Format("*{0}", _value);
                        NowTestitem.iFailCnts += 1;
                    }
                    else
                    {
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[_y][_x] = string.Format("{0}", _value);
                    }
                }
            }
        }
    }
}
