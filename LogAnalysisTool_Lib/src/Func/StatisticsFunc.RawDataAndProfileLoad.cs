/*
 * Parses one test log's text lines into per-item grids of numbers, and loads a threshold profile
 * to set up the block layout and write threshold sections to INI files. GetRawData walks the
 * sections listed in GBV.m_TestItemName and, for each expected item, runs a small Enum_ParseStatus
 * state machine over the log lines starting at now_idx. ToGetSeciton, ToSpecIdx and ToGet_SpecEnd
 * advance that state and move now_idx, and the data readers fill a raw_data buffer that is copied
 * into m_AllLogs[fullName].RawData_Set. The profile methods read GBV.m_PF_Thr through
 * GBV.GetProfileDetail, then build the block layout either from the profile or from the channel
 * counts, and set GBV.m_bModify_BlockLayout_En. SaveSectionContent and CheckSectionContent write
 * one text line per Y row, with four comma-separated fields per cell ending in ';'. Shared state
 * lives in GBV statics and in fields such as m_AllLogs, the m_Res_* result maps and the
 * spec-already-read flags.
 */
namespace LogAnalysisTool_Lib.Func
{
    using LogAnalysisTool_Lib;
    using LogAnalysisTool_Lib.Func;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class StatisticsFunc
    {
        /// <summary>
        /// Fills m_AllLogs[fullName].RawData_Set for each item it finds and returns true if any
        /// item or short data was captured; it returns false on a Data_Error step or on any
        /// exception. now_idx is the first line of data to look at, and it moves forward as headers
        /// and blocks are consumed so each later scan starts further on. x_cnt and y_cnt are the
        /// panel channel counts that are passed on to the helpers.
        /// </summary>
        private bool GetRawData(string fullName, Version logver, int x_cnt, int y_cnt, List<string> data, int now_idx)
        {
            bool bGetData = false;
            // The state restarts at header search for every section of the outer loop.
            Enum_ParseStatus step = Enum_ParseStatus.ToGetSeciton;
            // Row counter that the data readers advance by ref while filling raw_data.
            int chY = 0;
            // real_x and iNum are set per item by GBV.judgy_testItem_size; real_x can also be
            // adjusted by Judgy_Index_Action. iNum is the row count a complete grid must reach.
            int real_x = 0;
            int iNum = 0;
            List<List<double>> raw_data = new List<List<double>>();
            List<List<double>> avg_data = new List<List<double>>();
            int iCh_x = x_cnt;
            int iCh_y = y_cnt;
            // bFrameCount marks a spec header given as a Frame_Count line. b_getopen records that
            // an Open_Test header was seen, which ToGetSeciton checks at later
            // Uniformity/MicroOpen headers. bDataValid can be cleared by GetCommonData to reject
            // an item.
            bool bFrameCount = false;
            bool b_getopen = false;
            bool bDataValid = true;
            // Both statuses start as OK, and only ToGetSeciton lowers them to NG.
            this.m_AllLogs[fullName].open_status = TestStatus.OK;
            this.m_AllLogs[fullName].short_status = TestStatus.OK;
            // Any exception, including one from GetRange when now_idx lies outside data, ends
            // parsing and makes the method return false.
            try
            {
                // Sections are visited in the enumeration order of GBV.m_TestItemName; each value
                // lists the items expected inside that section.
                foreach (KeyValuePair<Enum_Section, List<key_info>> pair in GBV.m_TestItemName)
                {
                    step = Enum_ParseStatus.ToGetSeciton;
                    foreach (key_info info in pair.Value)
                    {
                        // Open_Avg is never scanned on its own, because GetData_withAvg fills it
                        // together with Open_Normal. Reaching it ends this section's item list.
                        if (info.key_idx == Enum_KeyName.Open_Avg)
                        {
                            break;
                        }
                        // The buffers are reused for every item. Clearing them here keeps rows
                        // left by an item that never reached RawDataEnd from mixing into this one.
                        if (raw_data.Count != 0)
                        {
                            raw_data.Clear();
                        }
                        if (avg_data.Count != 0)
                        {
                            avg_data.Clear();
                        }
                        GBV.judgy_testItem_size(info.key_idx, iCh_x, iCh_y, ref real_x, ref iNum);
                        // GetRange copies the tail of data, so changing now_idx inside this loop
                        // does not move the current enumeration. It only affects helpers that take
                        // now_idx by ref and the next item's scan.
                        foreach (string str in data.GetRange(now_idx, data.Count - now_idx))
                        {
                            if (step == Enum_ParseStatus.ToGetSeciton)
                            {
                                bool bGoToEnd_Parse;
                                // ToGetSeciton returns false when the section header says NA or
                                // the next section's header appears; either case abandons this
                                // scan.
                                if (!this.ToGetSeciton(fullName, ref step, str, pair.Key, chY, ref b_getopen, data, ref now_idx, out bGoToEnd_Parse))
                                {
                                    break;
                                }
                                // The MicroOpen section reached End_Testing_Time, so the whole log
                                // is done and whatever was collected is returned.
                                if (bGoToEnd_Parse)
                                {
                                    return bGetData;
                                }
                            }
                            else if (step == Enum_ParseStatus.ToFindSpec)
                            {
                                bFrameCount = false;
                                // A "Spec." or "Frame_Count" line opens the spec block. For
                                // Uniformity and MicroOpen, the spec table is parsed only while
                                // the matching m_bAlreadyGetSpecData_* flag is false; after that,
                                // the code only looks for the block's end. For other sections the
                                // step is left unchanged.
                                if (str.Contains("Spec.") || str.Contains("Frame_Count"))
                                {
                                    if (pair.Key == Enum_Section.Uniformity_Test)
                                    {
                                        if (this.m_bAlreadyGetSpecData_uni)
                                        {
                                            step = Enum_ParseStatus.ToGet_SpecEnd;
                                        }
                                        else
                                        {
                                            step = Enum_ParseStatus.ToSpecIdx;
                                        }
                                    }
                                    else if (pair.Key == Enum_Section.MicroOpen_Test)
                                    {
                                        if (this.m_bAlreadyGetSpecData_micro)
                                        {
                                            step = Enum_ParseStatus.ToGet_SpecEnd;
                                        }
                                        else
                                        {
                                            step = Enum_ParseStatus.ToSpecIdx;
                                        }
                                    }
                                    if (str.Contains("Frame_Count"))
                                    {
                                        bFrameCount = true;
                                    }
                                }
                                else if (str.Contains(info.log_key_name))
                                {
                                    step = Enum_ParseStatus.ToDataIdx;
                                    now_idx = data.IndexOf(str);
                                }
                            }
                            else if (step == Enum_ParseStatus.ToSpecIdx)
                            {
                                // now_idx is set to the current line at or after its old value.
                                // With a Frame_Count header it steps back one line, so GetLogSpec
                                // starts on the header itself.
                                now_idx = data.IndexOf(str, now_idx);
                                if (bFrameCount)
                                {
                                    now_idx--;
                                }
                                if ((logver >= new Version(0, 0, 1, 3)) && (pair.Key == Enum_Section.Uniformity_Test) && !str.Trim().Replace(" ", "").Contains("RawData_Max,(X"))
                                {
                                    if (str.Replace(" ", "").Contains("V3_BK_Enable"))
                                    {
                                        GBV.m_have_bk = str.Contains("True");
                                        continue;
                                    }
                                    GBV.m_have_bk = true;
                                    continue;
                                }
                                if (!(((logver >= new Version(0, 0, 1, 3)) && (pair.Key == Enum_Section.MicroOpen_Test) && !str.Trim().Replace(" ", "").Contains("RX_Delta,(D"))
                                      || this.ToSpecIdx(ref step, x_cnt, y_cnt, pair.Key, data, ref now_idx)))
                                {
                                    break;
                                }
                            }
                            else if (step == Enum_ParseStatus.ToGet_SpecEnd)
                            {
                                // ToGet_SpecEnd returns false to stop this scan. That happens
                                // either when the item's index line was found inside the spec
                                // block (now_idx already moved) or when the section ended with
                                // RawDataEnd.
                                if (!this.ToGet_SpecEnd(info, str, ref step, x_cnt, ref real_x, pair.Key, data, ref now_idx))
                                {
                                    break;
                                }
                            }
                            else if (step == Enum_ParseStatus.ToDataIdx)
                            {
                                // Once Judgy_Index_Action recognises the index line, now_idx jumps
                                // to that line's last occurrence and the scan stops. The step the
                                // helper set carries over to the next entry of the item loop,
                                // whose scan restarts from now_idx.
                                if (this.Judgy_Index_Action(info, str, ref step, x_cnt, ref real_x))
                                {
                                    now_idx = data.LastIndexOf(str);
                                    break;
                                }
                            }
                            else if (step == Enum_ParseStatus.Goto_ShortRawData)
                            {
                                // GetShortData reads from now_idx and reports through bShortExist
                                // whether short data is present. That counts as data found even
                                // though nothing passes through raw_data here. One call always
                                // ends the scan: an error leads to Data_Error with ShortDataErr,
                                // otherwise the step goes back to header search, which ends this
                                // section's item list below.
                                bool bShortExist = true;
                                Enum_Parse_Short_Ret ret = this.GetShortData(fullName, str, x_cnt, y_cnt, ref now_idx, data, ref bShortExist);
                                info.data_exist |= bShortExist;
                                bGetData |= bShortExist;
                                if (ret == Enum_Parse_Short_Ret.getdata_error)
                                {
                                    step = Enum_ParseStatus.Data_Error;
                                    this.m_error_condition = Error_Define.ShortDataErr;
                                }
                                else
                                {
                                    step = Enum_ParseStatus.ToGetSeciton;
                                }
                                break;
                            }
                            else if ((step == Enum_ParseStatus.Goto_RawData) || (step == Enum_ParseStatus.RawData))
                            {
                                // Each raw-data reader returns true once the item's block is
                                // complete. Until then the step stays RawData and the next line is
                                // fed in.
                                if (info.key_idx == Enum_KeyName.MicroOpen_TXAvgDelta)
                                {
                                    if (this.GetMicroTXAvgDelta(str, ref chY, iNum, ref now_idx, data, ref raw_data))
                                    {
                                        step = Enum_ParseStatus.RawDataEnd;
                                        break;
                                    }
                                    step = Enum_ParseStatus.RawData;
                                }
                                else if (info.key_idx == Enum_KeyName.Open_Normal)
                                {
                                    if (this.GetData_withAvg(str, real_x, x_cnt, iNum, ref now_idx, ref chY, data, ref raw_data, ref avg_data))
                                    {
                                        step = Enum_ParseStatus.RawDataEnd;
                                        break;
                                    }
                                    step = Enum_ParseStatus.RawData;
                                }
                                else if ((info.key_idx == Enum_KeyName.Uniformity_RawDataMax) || (info.key_idx == Enum_KeyName.Uniformity_RawDataMin)
                                      || (info.key_idx == Enum_KeyName.Uniformity_Win1) || (info.key_idx == Enum_KeyName.Uniformity_Win2)
                                      || (info.key_idx == Enum_KeyName.Uniformity_TxDiff) || (info.key_idx == Enum_KeyName.Uniformity_RxDiff)
                                      || (info.key_idx == Enum_KeyName.MicroOpen_RXDelta) || (info.key_idx == Enum_KeyName.P2P))
                                {
                                    if (this.GetCommonData(str, real_x, iNum, ref chY, ref now_idx, data, ref raw_data, ref bDataValid))
                                    {
                                        step = Enum_ParseStatus.RawDataEnd;
                                        break;
                                    }
                                    step = Enum_ParseStatus.RawData;
                                }
                            }
                        }

                        // A grid is stored only when it is complete: the row count must equal
                        // iNum. For example, with iNum 17 and only 16 rows read, nothing is stored
                        // and data_exist is left as it was. The step then returns to ToDataIdx so
                        // the next item searches for its own index line.
                        if (step == Enum_ParseStatus.RawDataEnd)
                        {
                            if ((raw_data.Count != 0) && (raw_data.Count == iNum) && bDataValid)
                            {
                                // Each row is copied because raw_data is cleared and reused for
                                // the next item.
                                this.m_AllLogs[fullName].RawData_Set[info.key_idx] = raw_data.Select(x => x.ToList<double>()).ToList<List<double>>();
                                info.data_exist = true;
                                bGetData = true;
                                raw_data.Clear();
                            }
                            // Average rows are stored under Open_Avg whenever any were read, even
                            // if the Open_Normal grid itself was rejected above.
                            if ((info.key_idx == Enum_KeyName.Open_Normal) && (avg_data.Count != 0))
                            {
                                this.m_AllLogs[fullName].RawData_Set[Enum_KeyName.Open_Avg] = avg_data.Select(x => x.ToList<double>()).ToList<List<double>>();
                                info.data_exist = true;
                                bGetData = true;
                            }
                            step = Enum_ParseStatus.ToDataIdx;
                        }
                        else if (step == Enum_ParseStatus.Data_Error)
                        {
                            this.m_ErrMessage = EnumTool_LAT.GetEnumDescription(this.m_error_condition);
                            bGetData = false;
                            return bGetData;
                        }
                        else if (step == Enum_ParseStatus.ToGetSeciton)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                bGetData = false;
            }
            return bGetData;
        }

        /// <summary>
        /// Returns false to stop the caller's scan and true to keep feeding lines. A header matches
        /// when the line holds the section's enum name or one of the two literal titles and has no
        /// "{". bGoToEnd_Parse asks the caller to end the whole parse.
        /// </summary>
        private bool ToGetSeciton(string fullName, ref Enum_ParseStatus step,
                                    string line, Enum_Section sec, int i_Ych, ref bool b_getopen,
                                    List<string> data, ref int now_idx, out bool bGoToEnd_Parse)
        {
            bGoToEnd_Parse = false;
            if ((line.Contains(sec.ToString()) ||
                line.Contains("Uniformity Test") ||
                line.Contains("Open Test")) &&
                !line.Contains("{"))
            {
                // For a header marked NA, now_idx moves to that line and the scan stops, so the
                // section yields no data.
                if (line.Trim().Replace(" ", "").Contains("NA"))
                {
                    now_idx = data.IndexOf(line);
                    return false;
                }

                switch (sec)
                {
                    case Enum_Section.Uniformity_Test:
                    case Enum_Section.MicroOpen_Test:
                        {
                            // A Uniformity or MicroOpen header reached before any Open_Test header
                            // in this log marks both open and short status NG. After that, the
                            // spec block is searched for.
                            if (!b_getopen)
                            {
                                this.m_AllLogs[fullName].open_status = TestStatus.NG;
                                this.m_AllLogs[fullName].short_status = TestStatus.NG;
                            }
                            step = Enum_ParseStatus.ToFindSpec;
                        }
                        return true;

                    case Enum_Section.Short_Test:
                        {
                            // For Short and Open sections, a header line containing NG lowers that
                            // test's status, and parsing goes straight to looking for item index
                            // lines.
                            step = Enum_ParseStatus.ToDataIdx;
                            if (line.Trim().Replace(" ", "").Contains("NG"))
                            {
                                this.m_AllLogs[fullName].short_status = TestStatus.NG;
                            }
                        }
                        return true;

                    case Enum_Section.Open_Test:
                        {
                            b_getopen = true;
                            step = Enum_ParseStatus.ToDataIdx;
                            if (line.Trim().Replace(" ", "").Contains("NG"))
                            {
                                this.m_AllLogs[fullName].open_status = TestStatus.NG;
                            }
                        }
                        return true;

                    case Enum_Section.P2P_Test:
                        step = Enum_ParseStatus.ToDataIdx;
                        return true;

                    default:
                        step = Enum_ParseStatus.ToDataIdx;
                        return true;
                }
            }
            // End_Testing_Time inside MicroOpen marks the end of the log's test data.
            if (sec == Enum_Section.MicroOpen_Test && line.Contains("End_Testing_Time"))
            {
                bGoToEnd_Parse = true;
                return true;
            }
            // The header of the next section is found by taking the enum value one above sec and
            // using its name. now_idx is set one line before that header so the next scan, which
            // starts at now_idx, still sees it; for example, a header at index 120 gives now_idx
            // 119.
            if (line.Contains(Enum.ToObject(typeof(Enum_Section), (int)sec + 1).ToString())
                    && (!line.Contains("{") && !line.Contains("Result_Summary")))
            {
                now_idx = data.IndexOf(line) - 1;
                return false;
            }
            return true;
        }

        /// <summary>
        /// GetLogSpec reads the spec table from now_idx. On success, the per-section flag is set so
        /// later logs skip spec parsing, and the state moves on to finding the spec block's end.
        /// Any section other than Uniformity sets the micro flag. On failure, the state becomes
        /// Data_Error with SpecFormatErr and false is returned.
        /// </summary>
        private bool ToSpecIdx(ref Enum_ParseStatus step, int spec_x, int spec_y, Enum_Section sec, List<string> data, ref int now_idx)
        {
            if (this.GetLogSpec(data, spec_x, spec_y, ref now_idx))
            {
                if (sec == Enum_Section.Uniformity_Test)
                {
                    this.m_bAlreadyGetSpecData_uni = true;
                }
                else
                {
                    this.m_bAlreadyGetSpecData_micro = true;
                }
                step = Enum_ParseStatus.ToGet_SpecEnd;
                return true;
            }
            step = Enum_ParseStatus.Data_Error;
            this.m_error_condition = Error_Define.SpecFormatErr;
            return false;
        }

        private bool ToGet_SpecEnd(key_info subitem, string line, ref Enum_ParseStatus step, int x_cnt, ref int real_x, Enum_Section sec, List<string> data, ref int now_idx)
        {
            // Known spec trailer lines switch to ToDataIdx, so following lines are tested as item
            // index lines.
            if (((line.Contains("FailPoints:") || line.Contains("Not Test,")) || (line.Contains("FailCounts:") || line.Contains("FailChannels:"))) || (line.Contains("_Threshold_Tolerance,") || line.Contains("_Threshold_Tolerance,")))
            {
                step = Enum_ParseStatus.ToDataIdx;
            }
            else if (line.Trim().Replace(" ", "").Contains("RX_Delta,(D_1)"))
            {
                step = Enum_ParseStatus.ToDataIdx;
                if (this.Judgy_Index_Action(subitem, line, ref step, x_cnt, ref real_x))
                {
                    now_idx = data.LastIndexOf(line);
                    return false;
                }
            }
            else if (sec == Enum_Section.Uniformity_Test)
            {
                // In Uniformity, reaching the MicroOpen title or "[Drawing_Test]" ends the section
                // with RawDataEnd. With raw_data empty, the caller stores nothing and moves on.
                if (line.Contains(EnumTool_LAT.GetEnumDescription(Enum_Section.MicroOpen_Test)) || line.Contains("[Drawing_Test]"))
                {
                    step = Enum_ParseStatus.RawDataEnd;
                    return false;
                }
            }
            else if (sec == Enum_Section.MicroOpen_Test && line.Contains("End_Testing_Time"))
            {
                step = Enum_ParseStatus.RawDataEnd;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the smallest value across all rows in minVal; chX and chY are not read. The
        /// start value 0x000F4240 (1,000,000) is what comes back for empty input or when every
        /// value is at least that large. The method returns true in every case.
        /// </summary>
        private bool Get_MinimumData(List<List<int>> all_data, int chX, int chY, out int minVal)
        {
            minVal = 0x000F4240;
            foreach (List<int> list in all_data)
            {
                foreach (int num in list)
                {
                    if (minVal > num)
                    {
                        minVal = num;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the profile named by GBV.m_PF_Thr.file into GBV.m_PF_Thr and returns false with
        /// errmeg set when the profile details cannot be read. The version text is parsed with
        /// System.Version, which throws on a malformed string; nothing here catches that, so it
        /// reaches the caller.
        /// </summary>
        public bool Referto_profile_action_ITS_using(ref string errmeg)
        {
            if (!GBV.GetProfileDetail(GBV.m_PF_Thr.file, ref GBV.m_PF_Thr))
            {
                errmeg = "There is no [Uniformity_RawData] in the profile\n";
                return false;
            }
            if (GBV.m_PF_Thr.file == "")
            {
                GBV.MyMessageBox("Error: The specified file path is empty\n", "Loading logs", MessageBoxIcon.Hand);
                return false;
            }
            Version pF_Thr_Profile_ver = new Version(GBV.m_PF_Thr.ProfileVer.Trim());
            Convert.ToInt32(GBV.m_PF_Thr.ProfileVer.Trim().Replace(".", ""));
            if (pF_Thr_Profile_ver >= new Version(1, 0, 3, 7))
            {
                // When the block size equals the panel channel counts, the layout comes from the
                // profile. A layout error is only reported through errmeg: the method still
                // returns true, with block editing disabled.
                if ((GBV.m_PF_Thr.block_ch_x == GBV.m_PF_Thr.iChannelX) && (GBV.m_PF_Thr.block_ch_y == GBV.m_PF_Thr.iChannelY))
                {
                    if (this.m_Bkfunc.GenBlockLayout_byProfile(GBV.m_PF_Thr.file, true) != ErrCode._OK)
                    {
                        errmeg = "There is something wrong in block layout of this profile\n";
                        GBV.m_bModify_BlockLayout_En = false;
                        return true;
                    }
                    GBV.m_bModify_BlockLayout_En = true;
                    return true;
                }
                // On a size mismatch, the block size is forced to the channel counts and the
                // layout is built from the profile, or from the channel counts if that fails. The
                // user is then asked: Yes keeps this default and returns true, No returns false
                // with a message.
                GBV.m_PF_Thr.block_ch_x = GBV.m_PF_Thr.iChannelX;
                GBV.m_PF_Thr.block_ch_y = GBV.m_PF_Thr.iChannelY;
                if (this.m_Bkfunc.GenBlockLayout_byProfile(GBV.m_PF_Thr.file, true) != ErrCode._OK)
                {
                    GBV.m_bModify_BlockLayout_En = false;
                    this.m_Bkfunc.GenBlockLayout_byParams(GBV.m_PF_Thr.iChannelX, GBV.m_PF_Thr.iChannelY);
                }
                DialogResult result = MessageBoxEx.Show("[Block_Setting] didn't match with [Panel_Info], Do you want to set default setting?", "Profile", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    return true;
                }
                errmeg = "[Block_Setting] didn't match with [Panel_Info], please modify the parameters of the profile to the correct ones. ";
                return false;
            }
            errmeg = "Exception occurs.\n";
            return true;
        }

        /// <summary>
        /// Same profile-driven block layout setup, run only when GBV.m_AssignProfile is set;
        /// checkbox_action only decides whether message boxes are shown. Without an assigned
        /// profile, the layout is generated from the channel counts and editing is enabled. Returns
        /// false only when the profile cannot be read or its path is empty.
        /// </summary>
        public bool Referto_profile_action(bool checkbox_action)
        {
            if (GBV.m_AssignProfile)
            {
                if (!GBV.GetProfileDetail(GBV.m_PF_Thr.file, ref GBV.m_PF_Thr))
                {
                    return false;
                }
                if (GBV.m_PF_Thr.file == "")
                {
                    GBV.MyMessageBox("Error: The specified file path is empty\n", "Loading logs", MessageBoxIcon.Hand);
                    return false;
                }
                Version pF_Thr_Profile_ver = new Version(GBV.m_PF_Thr.ProfileVer.Trim());
                Convert.ToInt32(GBV.m_PF_Thr.ProfileVer.Trim().Replace(".", ""));
                if ((pF_Thr_Profile_ver >= new Version(1, 0, 3, 7)) && ((GBV.m_PF_Thr.block_ch_x == GBV.m_PF_Thr.iChannelX) && (GBV.m_PF_Thr.block_ch_y == GBV.m_PF_Thr.iChannelY)))
                {
                    if (this.m_Bkfunc.GenBlockLayout_byProfile(GBV.m_PF_Thr.file, true) != ErrCode._OK)
                    {
                        if (checkbox_action)
                        {
                            GBV.MyMessageBox("Error: There is something wrong in block layout of this profile\n", "Byprofile is not enabled", MessageBoxIcon.Hand);
                        }
                        GBV.m_bModify_BlockLayout_En = false;
                    }
                    else
                    {
                        GBV.m_bModify_BlockLayout_En = true;
                    }
                }
                else if (pF_Thr_Profile_ver >= new Version(1, 0, 3, 7))
                {
                    if ((GBV.m_PF_Thr.block_ch_x != GBV.m_PF_Thr.iChannelX) || (GBV.m_PF_Thr.block_ch_y != GBV.m_PF_Thr.iChannelY))
                    {
                        if (checkbox_action)
                        {
                            GBV.MyMessageBox("Error: [Block_Setting] is wrong\n", "Refer to a profile", MessageBoxIcon.Hand);
                        }
                    }
                    GBV.m_PF_Thr.block_ch_x = GBV.m_PF_Thr.iChannelX;
                    GBV.m_PF_Thr.block_ch_y = GBV.m_PF_Thr.iChannelY;
                    // With no blocks built yet, the layout comes from the channel counts instead
                    // of the profile. Otherwise the profile's layout is tried without its second
                    // flag set, with the channel-count layout as the fallback.
                    if (this.m_Bkfunc.m_BlockInfo.Count == 0)
                    {
                        this.m_Bkfunc.GenBlockLayout_byParams(GBV.m_PF_Thr.iChannelX, GBV.m_PF_Thr.iChannelY);
                        GBV.m_bModify_BlockLayout_En = true;
                    }
                    else if (this.m_Bkfunc.GenBlockLayout_byProfile(GBV.m_PF_Thr.file, false) != ErrCode._OK)
                    {
                        GBV.m_bModify_BlockLayout_En = false;
                        if (checkbox_action)
                        {
                            GBV.MyMessageBox("Error: There is something wrong in block layout of this profile\n", "Refer to a profile", MessageBoxIcon.Hand);
                            GBV.MyMessageBox("Waring: [Block_Setting] and [Block_Layout] will use default setting\n", "Refer to a profile", MessageBoxIcon.Exclamation);
                        }
                        this.m_Bkfunc.GenBlockLayout_byParams(GBV.m_PF_Thr.iChannelX, GBV.m_PF_Thr.iChannelY);
                    }
                    else
                    {
                        GBV.m_bModify_BlockLayout_En = true;
                    }
                }
                else
                {
                    // For older profiles, a zero block dimension means the block settings are
                    // absent; this disables editing and warns. A layout is still attempted from
                    // the profile, with the channel-count layout as the fallback.
                    if ((GBV.m_PF_Thr.block_ch_x == 0) || (GBV.m_PF_Thr.block_ch_y == 0))
                    {
                        GBV.m_bModify_BlockLayout_En = false;
                        if (checkbox_action)
                        {
                            GBV.MyMessageBox("Waring: \r\n[Block_Setting] and [Block_Layout] and [Block_TH] are not found\n", "Refer to a profile", MessageBoxIcon.Exclamation);
                            GBV.MyMessageBox("Waring: \r\n[Block_Setting] and [Block_Layout] and [Block_TH] will use default setting\n", "Refer to a profile", MessageBoxIcon.Exclamation);
                        }
                    }
                    GBV.m_PF_Thr.block_ch_x = GBV.m_PF_Thr.iChannelX;
                    GBV.m_PF_Thr.block_ch_y = GBV.m_PF_Thr.iChannelY;
                    if (this.m_Bkfunc.GenBlockLayout_byProfile(GBV.m_PF_Thr.file, true) != ErrCode._OK)
                    {
                        GBV.m_bModify_BlockLayout_En = false;
                        this.m_Bkfunc.GenBlockLayout_byParams(GBV.m_PF_Thr.iChannelX, GBV.m_PF_Thr.iChannelY);
                    }
                }
                // Block thresholds are refreshed after the layout is set, on every path that had
                // an assigned profile.
                this.update_blk_thr_def(GBV.m_PF_Thr);
                return true;
            }
            GBV.m_bModify_BlockLayout_En = true;
            this.m_Bkfunc.GenBlockLayout_byParams(GBV.m_PF_Thr.iChannelX, GBV.m_PF_Thr.iChannelY);
            return true;
        }

        /// <summary>
        /// Clears the INI section for idx and writes Ych text lines of Xch cells taken from one of
        /// the m_Res_* maps, chosen by _avgtype. Cells are read row-major at index k + j*Xch; for
        /// example, with Xch 28, the cell at k=3, j=2 is index 59. Returns false when a list in the
        /// first item group is shorter than the grid, and by then the section has already been
        /// cleared.
        /// </summary>
        public bool SaveSectionContent(INI_Tool_LAT ini, Enum_KeyName idx, AvgType _avgtype)
        {
            Console.WriteLine($"SaveSectionContent: {_avgtype}");
            string str = "";
            // The section name is "Uniformity_RawData" for RawDataMax, the enum description for
            // the two MicroOpen items, and the enum name for everything else.
            if (idx == Enum_KeyName.Uniformity_RawDataMax)
            {
                str = "Uniformity_RawData";
            }
            else if ((idx == Enum_KeyName.MicroOpen_RXDelta) || (idx == Enum_KeyName.MicroOpen_TXAvgDelta))
            {
                str = EnumTool_LAT.GetEnumDescription(idx);
            }
            else
            {
                str = idx.ToString();
            }
            ini.ClearSector(str);
            StringBuilder content = new StringBuilder();
            int xch = GBV.m_TestItemInfo[idx].Xch;
            int ych = GBV.m_TestItemInfo[idx].Ych;
            for (int j = 0; j < ych; j++)
            {
                for (int k = 0; k < xch; k++)
                {
                    int index = k + (j * xch);
                    // These items write "type,max,min,checked" with both bounds rounded. ByLog
                    // reads the by-node results in this group.
                    if ((idx == Enum_KeyName.Uniformity_RawDataMax) || (idx == Enum_KeyName.Uniformity_Win1) || ((idx == Enum_KeyName.Uniformity_Win2) || (idx == Enum_KeyName.MicroOpen_RXDelta)) || (idx == Enum_KeyName.MicroOpen_TXAvgDelta))
                    {
                        if (_avgtype == AvgType.ByNode || _avgtype == AvgType.ByLog)
                        {
                            if (index >= this.m_Res_byNode[idx].Count)
                            {
                                return false;
                            }
                            content.AppendFormat("{0},{1},{2},{3};", new object[] { this.m_Res_byNode[idx][index].itype, GBV.MathRound0(this.m_Res_byNode[idx][index].dmax), GBV.MathRound0(this.m_Res_byNode[idx][index].dmin), this.m_Res_byNode[idx][index]._checked });
                            continue;
                        }
                        if (_avgtype == AvgType.ByBlock)
                        {
                            if (index >= this.m_Res_byBlock[idx].Count)
                            {
                                return false;
                            }
                            content.AppendFormat("{0},{1},{2},{3};", new object[] { this.m_Res_byBlock[idx][index].itype, GBV.MathRound0(this.m_Res_byBlock[idx][index].dmax), GBV.MathRound0(this.m_Res_byBlock[idx][index].dmin), this.m_Res_byBlock[idx][index]._checked });
                            continue;
                        }
                        if (index >= this.m_Res_byProfile[idx].Count)
                        {
                            return false;
                        }
                        content.AppendFormat("{0},{1},{2},{3};", new object[] {  this.m_Res_byProfile[idx][index].itype,
                                                                                GBV.MathRound0(this.m_Res_byProfile[idx][index].dmax),
                                                                                GBV.MathRound0(this.m_Res_byProfile[idx][index].dmin),
                                                                                this.m_Res_byProfile[idx][index]._checked });
                    }
                    else
                    {
                            // The golden section has no result list of its own: it writes type 0,
                            // the rounded RawDataMax average, -1 and the checked flag.
                            if (idx == Enum_KeyName.Uniformity_Golden)
                            {
                                if (_avgtype == AvgType.ByNode || _avgtype == AvgType.ByLog)
                                {
                                    content.AppendFormat("0,{0},-1,{1};", GBV.MathRound0(this.m_Res_byNode[Enum_KeyName.Uniformity_RawDataMax][index].davg), this.m_Res_byNode[Enum_KeyName.Uniformity_RawDataMax][index]._checked);
                                }
                                else if (_avgtype == AvgType.ByBlock)
                                {
                                    content.AppendFormat("0,{0},-1,{1};", GBV.MathRound0(this.m_Res_byBlock[Enum_KeyName.Uniformity_RawDataMax][index].davg), this.m_Res_byBlock[Enum_KeyName.Uniformity_RawDataMax][index]._checked);
                                }
                                else
                                {
                                    content.AppendFormat("0,{0},-1,{1};", GBV.MathRound0(this.m_Res_byProfile[Enum_KeyName.Uniformity_RawDataMax][index].davg), this.m_Res_byProfile[Enum_KeyName.Uniformity_RawDataMax][index]._checked);
                                }
                            }
                            else
                            {
                                // Other items write only the rounded max, with -1 in the min
                                // field. Here ByLog has its own m_Res_byLog map.
                                if (_avgtype == AvgType.ByNode)
                                {
                                    content.AppendFormat("{0},{1},-1,{2};", this.m_Res_byNode[idx][index].itype, GBV.MathRound0(this.m_Res_byNode[idx][index].dmax), this.m_Res_byNode[idx][index]._checked);
                                }
                                else if (_avgtype == AvgType.ByBlock)
                                {
                                    content.AppendFormat("{0},{1},-1,{2};", this.m_Res_byBlock[idx][index].itype, GBV.MathRound0(this.m_Res_byBlock[idx][index].dmax), this.m_Res_byBlock[idx][index]._checked);
                                }
                                else if (_avgtype == AvgType.ByProfile)
                                {
                                    content.AppendFormat("{0},{1},-1,{2};", this.m_Res_byProfile[idx][index].itype, GBV.MathRound0(this.m_Res_byProfile[idx][index].dmax), this.m_Res_byProfile[idx][index]._checked);
                                }
                                else
                                {
                                    content.AppendFormat("{0},{1},-1,{2};", this.m_Res_byLog[idx][index].itype, GBV.MathRound0(this.m_Res_byLog[idx][index].dmax), this.m_Res_byLog[idx][index]._checked);
                                }
                            }
                        
                    }
                }
                // Each Y row ends its own text line.
                content.AppendLine("");
            }
            ini.IniWriteAllSector(str, content);
            return true;
        }

        /// <summary>
        /// Makes sure a profile section's grid size fits the panel, rewriting it with default cells
        /// when it does not. The panel size is read from Panel_Info, with 0x1c and 0x11 used when
        /// the keys are absent, and then shrunk per spec as in the switch. A section that does not
        /// exist (null list) is left alone.
        /// </summary>
        public void CheckSectionContent(Profile_SpecName spec_name, INI_Tool_LAT LogSetting, int max, int min)
        {
            Console.WriteLine($"CheckSectionContent: {spec_name}");
            List<string> list = LogSetting.IniReadAllContains(spec_name.ToString());
            if (list != null)
            {
                // Columns are counted from the first line as ';' pieces minus one, because each
                // cell ends with ';'; for example, "a;b;c;" splits into 4 pieces, giving 3
                // columns. Rows are the number of lines returned.
                int iFileX = list[0].Split(new char[] { ';' }).Count<string>() - 1;
                int iFileY = list.Count<string>();
                int iChX = LogSetting.IniReadInt("Panel_Info", "XChannel", 0x1c);
                int iChY = LogSetting.IniReadInt("Panel_Info", "YChannel", 0x11);
                // Some specs have one fewer row or column than the panel. For example, Win2 on a
                // 28x17 panel expects 27x16, and TX_Avg_Delta always expects one column.
                switch (spec_name)
                {
                    case Profile_SpecName.Uniformity_Win1:
                        iChY--;
                        break;

                    case Profile_SpecName.Uniformity_Win2:
                        iChX--;
                        iChY--;
                        break;

                    case Profile_SpecName.Uniformity_TxDiff:
                        iChY--;
                        break;

                    case Profile_SpecName.Uniformity_RxDiff:
                        iChX--;
                        break;

                    case Profile_SpecName.RX_Delta:
                        iChX--;
                        break;

                    case Profile_SpecName.TX_Avg_Delta:
                        iChX = 1;
                        iChY--;
                        break;
                }

                StringBuilder builder = new StringBuilder();
                // A section whose size already matches the panel is kept as it is.
                if ((iChX != iFileX) || (iChY != iFileY))
                {
                    LogSetting.ClearSector(spec_name.ToString());
                    if (spec_name == Profile_SpecName.Uniformity_TxDiff || spec_name == Profile_SpecName.Uniformity_RxDiff)
                    {
                        for (int j = 0; j < iChY; j++)
                        {
                            for (int k = 0; k < iChX; k++)
                            {
                                // For TxDiff and RxDiff, a cell within icor_sz of any edge gets
                                // min and the others get max. For example, with icor_sz 1 and iChX
                                // 27, only columns 0 and 26 plus the first and last rows take min.
                                if (((j < GBV.m_blk_thr_def.icor_sz) || ((iChY - j) <= GBV.m_blk_thr_def.icor_sz)) || ((k < GBV.m_blk_thr_def.icor_sz) || ((iChX - k) <= GBV.m_blk_thr_def.icor_sz)))
                                {
                                    builder.AppendFormat("0,{0},-1,1;", min);
                                }
                                else
                                {
                                    builder.AppendFormat("0,{0},-1,1;", max);
                                }
                            }
                            builder.AppendLine("");
                        }
                    }
                    else
                    {

                        for (int m = 0; m < iChY; m++)
                        {
                            for (int n = 0; n < iChX; n++)
                            {
                                // Every other spec writes the same "0,max,min,1;" cell across the
                                // whole grid.
                                builder.AppendFormat("0,{0},{1},1;", max, min);
                            }
                            builder.AppendLine("");
                        }
                    }
                    LogSetting.IniWriteAllSector(spec_name.ToString(), builder);
                }
            }
        }

        //update block TH define via profile
        public bool update_blk_thr_def(Threshold pf_th)
        {
            // The values come from GBV.m_UsedThr.file, and pf_th is not read. Each default is
            // passed as text. short.Parse throws if a stored value is not a whole number within
            // short range, and then none of the later fields are updated.
            GBV.m_blk_thr_def.win1_max      = short.Parse(GBV.Get_Block_TH_Val(GBV.m_UsedThr.file, "Uni_Win1", 0, 200.ToString()));
            GBV.m_blk_thr_def.win2_max      = short.Parse(GBV.Get_Block_TH_Val(GBV.m_UsedThr.file, "Uni_Win2", 0, 30.ToString()));
            GBV.m_blk_thr_def.microrx_max   = short.Parse(GBV.Get_Block_TH_Val(GBV.m_UsedThr.file, "MicroRx", 0, 200.ToString()));
            // The TxDiff and RxDiff entries stay strings and are read at two positions, 4 and 0,
            // with percentage defaults.
            GBV.m_blk_thr_def.txdiff        = GBV.Get_Block_TH_Val(GBV.m_UsedThr.file, "TxDiff", 4, "10%");
            GBV.m_blk_thr_def.txdiff_e      = GBV.Get_Block_TH_Val(GBV.m_UsedThr.file, "TxDiff", 0, "15%");
            GBV.m_blk_thr_def.rxdiff        = GBV.Get_Block_TH_Val(GBV.m_UsedThr.file, "RxDiff", 4, "10%");
            GBV.m_blk_thr_def.rxdiff_e      = GBV.Get_Block_TH_Val(GBV.m_UsedThr.file, "RxDiff", 0, "15%");
            return true;
        }
    }
}
