/*
 * Builds a user-requested test profile INI from a caller-supplied list of lines, then overwrites
 * its thresholds with statistics from the loaded logs. It also fills the per-profile and per-node
 * result tables that these writers read. ModifyProfile writes the raw lines to disk and reads the
 * profile's own ProfileVersion back. It passes that version to Write_TestItemSpec_toProfile and
 * Write_Setting_toProfile, so each key is written only where that profile version has it. Which
 * result table supplies a threshold (m_Res_byNode, m_Res_byBlock or m_Res_byProfile) is picked
 * from GBV.m_avgtype, with GBV.m_avgtype_second used for ByLog and, in several places, ByBlock.
 * LoadAllFiles reads logs either on a BackgroundWorker or inline, GetProfileResult fills
 * m_Res_byProfile from GBV.m_PF_Thr, and Set_Ret_NodeInfo adds one log slot per block per result
 * item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Linq;
using System;
using System.Text.RegularExpressions;
using LogAnalysisTool_Lib;


namespace LogAnalysisTool_Lib.Func
{
    public partial class StatisticsFunc
    {
        #region PublicFunction
        /**************************************************
        ModifyProfile - 用戶自訂生成Profile
        [I] filename - 生成檔名
        [I] ProfileBuf - 完整的Profile列表
        [I] is_hidden - 把檔案是否隱藏起來
        [O] bool - true=成功 / false=失敗
        **************************************************/
        public unsafe bool ModifyProfile(string filename, List<string> ProfileBuf, bool is_hidden)
        {
            // Filled through ref by AnyValidFile_Exist and shown beneath the error description
            // when that check fails.
            string BaseProfile_File = "";

            if (AnyValidFile_Exist(ref BaseProfile_File) == false)
            {
                // On failure the statistics form is told to disable its page before the error box
                // appears, and no profile file is written.
                Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_DISABLE_PAGE, (IntPtr)0, (IntPtr)0);
                GBV.MyMessageBox(string.Format("{0}\r\n{1}", EnumTool_LAT.GetEnumDescription(m_error_condition), BaseProfile_File), Application.ProductName, MessageBoxIcon.Error);
                return false;
            }

            // A bare name such as A.ini becomes CurrentDirectory\A.ini. A name that contains a
            // backslash or is already rooted is used as given.
            if (!filename.Contains(@"\") && !Path.IsPathRooted(filename))
                filename = System.Environment.CurrentDirectory + @"\" + filename;

            // The file is deleted and fully rewritten from ProfileBuf, so every key starts from
            // the caller's lines before the writes below adjust them.
            if (File.Exists(filename) == true)
                File.Delete(filename);

            using (StreamWriter sw = new StreamWriter(filename, false))
            {
                // Each buffer entry becomes one line. An empty ProfileBuf leaves an empty file, so
                // every read below returns its default and every key is created fresh.
                foreach (var strText in ProfileBuf)
                    sw.WriteLine(strText);

                sw.Close();
            }

            // All later reads and writes go through this INI helper on the file just written, so
            // ProfileVersion and the other existing keys come from ProfileBuf.
            INI_Tool_LAT Modify_Profile = new INI_Tool_LAT(filename);

            #region Refresh_ModifyProfile
            // 設定 Date fo Save
            string currKey = "";
            // Stops at the first log whose isValidFile is set. That log's IC type, interface and
            // channel counts are written into the profile, and any later valid logs are ignored.
            for (int i = 0; i < m_AllLogs.Count; i++)
            {
                currKey = m_AllLogs.Keys.ElementAt(i);
                if (m_AllLogs[currKey].isValidFile == true)
                    break;
            }

            // The save date uses a fixed month/day/year pattern with two-digit month and day,
            // independent of the current culture's date order.
            Modify_Profile.IniWriteValue("System", "Save_Date", DateTime.Now.ToString("MM/dd/yyyy"));
            Modify_Profile.IniWriteValue("IC_Verify", "IC_Type", m_AllLogs[currKey].ICType);
            Modify_Profile.IniWriteValue("System", "Interface", m_AllLogs[currKey].Interface);
            // IC_Verify has already received the IC type as logged. This rename changes the shared
            // m_AllLogs entry afterwards, so only the System IC_Type key written for older
            // profiles gets ILI2133.
            if (m_AllLogs[currKey].ICType == "ILI2132S")
                m_AllLogs[currKey].ICType = "ILI2133";

            #region VersionControl

            string ProfileVer = Modify_Profile.IniReadValue("System", "ProfileVersion", "0.0.0.0");
            Version strINIProfile = new Version(ProfileVer);
            if (strINIProfile < new Version(1, 0, 3, 7))
            {
                Modify_Profile.IniWriteValue("System", "IC_Type", m_AllLogs[currKey].ICType);
            }
            Modify_Profile.IniWriteValue("Panel_Info", "XChannel", m_AllLogs[currKey].iChannelX.ToString());
            Modify_Profile.IniWriteValue("Panel_Info", "YChannel", m_AllLogs[currKey].iChannelY.ToString());
            if (strINIProfile >= new Version(1, 0, 3, 4))
            {
                if (Modify_Profile.IniReadValue("Auto_Gen.", "Enable", "") != "")
                {
                    Modify_Profile.IniWriteValue("Auto_Gen.", "Enable", "False");
                }
                if (Modify_Profile.IniReadValue("OP_Mode", "SensorTestStation", "") == "AutoGen_Mode")
                {
                    Modify_Profile.IniWriteValue("OP_Mode", "SensorTestStation", "Module_Mode");
                }
            }
            #endregion
            // When GBV.m_AssignProfile is set, the register values already in the profile are kept
            // as they are.
            if (GBV.m_AssignProfile == false)
            {
                //把該記錄的analysis_spec的設定register值 Get過來中
                Get_Log_Params(Modify_Profile);
            }

            // Short Spec
            if (m_Res_byNode[Enum_KeyName.Short_XSLK].Count != 0)
            {
                // Only the first entry's dmax is used. ByBlock and ByLog defer to
                // m_avgtype_second, where anything other than ByNode reads the profile table. In
                // the other modes only ByNode and ByProfile write, and any other value leaves
                // Max_Threshold as supplied. Convert.ToInt32 rounds a fractional dmax to the
                // nearest integer with halves going to even, so 12.5 is written as 12 and 13.5 as
                // 14.
                if (GBV.m_avgtype == AvgType.ByBlock || GBV.m_avgtype == AvgType.ByLog)
                {
                    switch (GBV.m_avgtype_second)
                    {
                        case AvgType.ByNode:
                            Modify_Profile.IniWriteValue(Enum_Section.Short_Test.ToString(), "Max_Threshold", Convert.ToInt32(m_Res_byNode[Enum_KeyName.Short_XSLK][0].dmax).ToString());
                            break;
                        default:
                            Modify_Profile.IniWriteValue(Enum_Section.Short_Test.ToString(), "Max_Threshold", Convert.ToInt32(m_Res_byProfile[Enum_KeyName.Short_XSLK][0].dmax).ToString());
                            break;
                    }
                }
                else
                {
                    switch (GBV.m_avgtype)
                    {
                        case AvgType.ByNode:
                            Modify_Profile.IniWriteValue(Enum_Section.Short_Test.ToString(), "Max_Threshold", Convert.ToInt32(m_Res_byNode[Enum_KeyName.Short_XSLK][0].dmax).ToString());
                            break;
                        case AvgType.ByProfile:
                            Modify_Profile.IniWriteValue(Enum_Section.Short_Test.ToString(), "Max_Threshold", Convert.ToInt32(m_Res_byProfile[Enum_KeyName.Short_XSLK][0].dmax).ToString());
                            break;
                    }
                }
            }

            //Open test
            if (m_Res_byNode[Enum_KeyName.Open_Normal].Count != 0)
            {
                if (GBV.m_avgtype == AvgType.ByBlock || GBV.m_avgtype == AvgType.ByLog)
                {
                    switch (GBV.m_avgtype_second)
                    {
                        case AvgType.ByNode:
                            Modify_Profile.IniWriteValue(Enum_Section.Open_Test.ToString(), "Min_Threshold", Convert.ToInt32(m_Res_byNode[Enum_KeyName.Open_Normal][0].dmax).ToString());
                            if (strINIProfile >= new Version(1, 0, 3, 4))
                            {
                                Modify_Profile.IniWriteValue(Enum_Section.Open_Test.ToString(), "Average", Convert.ToInt32(m_Res_byNode[Enum_KeyName.Open_Normal][0].davg).ToString());
                            }
                            break;
                        default:
                            Modify_Profile.IniWriteValue(Enum_Section.Open_Test.ToString(), "Min_Threshold", Convert.ToInt32(m_Res_byProfile[Enum_KeyName.Open_Normal][0].dmax).ToString());
                            if (strINIProfile >= new Version(1, 0, 3, 4))
                            {
                                Modify_Profile.IniWriteValue(Enum_Section.Open_Test.ToString(), "Average", Convert.ToInt32(m_Res_byProfile[Enum_KeyName.Open_Normal][0].davg).ToString());
                            }
                            break;
                    }
                }
                else
                {
                    switch (GBV.m_avgtype)
                    {
                        case AvgType.ByNode:
                            Modify_Profile.IniWriteValue(Enum_Section.Open_Test.ToString(), "Min_Threshold", Convert.ToInt32(m_Res_byNode[Enum_KeyName.Open_Normal][0].dmax).ToString());
                            if (strINIProfile >= new Version(1, 0, 3, 4))
                            {
                                Modify_Profile.IniWriteValue(Enum_Section.Open_Test.ToString(), "Average", Convert.ToInt32(m_Res_byNode[Enum_KeyName.Open_Normal][0].davg).ToString());
                            }
                            break;
                        case AvgType.ByProfile:
                            Modify_Profile.IniWriteValue(Enum_Section.Open_Test.ToString(), "Min_Threshold", Convert.ToInt32(m_Res_byProfile[Enum_KeyName.Open_Normal][0].dmax).ToString());
                            if (strINIProfile >= new Version(1, 0, 3, 4))
                            {
                                Modify_Profile.IniWriteValue(Enum_Section.Open_Test.ToString(), "Average", Convert.ToInt32(m_Res_byProfile[Enum_KeyName.Open_Normal][0].davg).ToString());
                            }
                            break;
                    }
                }
            }

            // V3 Reference /Tolerance
            
            if (GBV.m_is_v3 == true && GBV.m_have_bk == true)
            {
                // Both V3 uniformity values are written only when m_is_v3 and m_have_bk are both
                // set; otherwise the keys from ProfileBuf stay unchanged.
                Modify_Profile.IniWriteValue(Enum_Section.Uniformity_Test.ToString(), "V3_Uniformity_Vref", GBV.m_V3_Uniform_Thr.Vref.ToString());
                Modify_Profile.IniWriteValue(Enum_Section.Uniformity_Test.ToString(), "V3_Uniformity_Tolerance", GBV.m_V3_Uniform_Thr.Tolerance.ToString());
            }

            #region UI Spec Write
            string errmeg = "";
            // Failures in the spec writes are reported only through errmeg, and ModifyProfile
            // still returns true.
            Write_TestItemSpec_toProfile(Modify_Profile, strINIProfile, ref errmeg);
            #endregion

            if (is_hidden == true)
            {
                // 如果要生產Profile，將profile設定成hidden就好
                FileInfo fi = new FileInfo(filename);
                // Assigning Attributes replaces the whole attribute set with Hidden alone, which
                // clears flags such as ReadOnly or Archive. The INI writes that follow still
                // target the same path.
                fi.Attributes = FileAttributes.Hidden;
            }
            if (strINIProfile >= new Version(1, 0, 3, 7))
            {
                Write_Setting_toProfile(Modify_Profile, m_AllLogs[currKey].iChannelX, m_AllLogs[currKey].iChannelY);
            }
            if (is_hidden == false)
            {
                string strConvert = File.ReadAllText(filename);
                // Collapses each run of two or more blank lines (spaces only, each ending in CRLF)
                // into one CRLF. For a\r\n\r\n\r\nb, the two empty lines after a match, leaving
                // a\r\n\r\nb with one blank line. A single blank line is kept, and a line holding
                // a tab is not blank here because \p{Zs} excludes tabs. Hidden profiles skip this
                // pass.
                string strWrite = Regex.Replace(strConvert, @"(^\p{Zs}*\r\n){2,}", "\r\n", RegexOptions.Multiline);
                File.WriteAllText(filename, strWrite);
            }

            #endregion
            return true;
        }
        /// <summary>
        /// Writes the block dimensions, the partition rectangles of six block-based items and their
        /// per-block thresholds into the profile. m_Bkfunc.m_BlockInfo must hold a built partition
        /// list for every item key read here.
        /// </summary>
        public void Write_Setting_toProfile(INI_Tool_LAT PROFILE_INI, int x, int y)
        {
            // Width and Height receive the x and y arguments, which ModifyProfile fills with the
            // log's channel counts.
            PROFILE_INI.IniWriteValue("Block_Setting", "Width", x.ToString());
            PROFILE_INI.IniWriteValue("Block_Setting", "Height", y.ToString());

            PROFILE_INI.IniWriteValue("Uniformity_RawData_BlockLayout", "", "");
            // Each layout section is emptied before its Area keys are written. Without that, a
            // profile holding more partitions than the current layout would keep stale AreaN keys.
            PROFILE_INI.ClearSector("Uniformity_RawData_BlockLayout");
            string strTemp = "";
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition)
            {
                // Coordinates are zero-padded to at least two digits: sx=3, sy=0, ex=12, ey=7
                // gives 03,00,12,07, and values of 100 or more print in full. The key is Area
                // followed by the partition's _idx, so two partitions with the same _idx leave
                // only the later one.
                strTemp = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", param.sx, param.sy, param.ex, param.ey);
                PROFILE_INI.IniWriteValue("Uniformity_RawData_BlockLayout", string.Format("Area{0}", param._idx), strTemp);
            }

            PROFILE_INI.ClearSector("Uniformity_Win1_BlockLayout");
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_Win1].Partition)
            {
                strTemp = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", param.sx, param.sy, param.ex, param.ey);
                PROFILE_INI.IniWriteValue("Uniformity_Win1_BlockLayout", string.Format("Area{0}", param._idx), strTemp);
            }

            PROFILE_INI.ClearSector("Uniformity_Win2_BlockLayout");
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_Win2].Partition)
            {
                strTemp = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", param.sx, param.sy, param.ex, param.ey);
                PROFILE_INI.IniWriteValue("Uniformity_Win2_BlockLayout", string.Format("Area{0}", param._idx), strTemp);
            }

            PROFILE_INI.ClearSector("RX_Delta_BlockLayout");
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.MicroOpen_RXDelta].Partition)
            {
                strTemp = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", param.sx, param.sy, param.ex, param.ey);
                PROFILE_INI.IniWriteValue("RX_Delta_BlockLayout", string.Format("Area{0}", param._idx), strTemp);
            }

            PROFILE_INI.ClearSector("Uniformity_TxDiff_BlockLayout");
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_TxDiff].Partition)
            {
                strTemp = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", param.sx, param.sy, param.ex, param.ey);
                PROFILE_INI.IniWriteValue("Uniformity_TxDiff_BlockLayout", string.Format("Area{0}", param._idx), strTemp);
            }

            PROFILE_INI.ClearSector("Uniformity_RxDiff_BlockLayout");
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RxDiff].Partition)
            {
                strTemp = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", param.sx, param.sy, param.ex, param.ey);
                PROFILE_INI.IniWriteValue("Uniformity_RxDiff_BlockLayout", string.Format("Area{0}", param._idx), strTemp);
            }

            strTemp = "";
            // Raw data thresholds pair max and min per partition as (max,min);, so two partitions
            // give (4500,500);(4400,480);. The other items store only max_th as max;. Entries
            // follow Partition order and keep a trailing semicolon, which the readers below strip
            // with TrimEnd before splitting.
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition)
            {
                strTemp += string.Format("({0},{1});", param.thr.max_th, param.thr.min_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "Uni_RawData", strTemp);

            strTemp = "";
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_Win1].Partition)
            {
                strTemp += string.Format("{0};", param.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "Uni_Win1", strTemp);

            strTemp = "";
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_Win2].Partition)
            {
                strTemp += string.Format("{0};", param.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "Uni_Win2", strTemp);

            strTemp = "";
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.MicroOpen_RXDelta].Partition)
            {
                strTemp += string.Format("{0};", param.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "MicroRx", strTemp);

            strTemp = "";
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_TxDiff].Partition)
            {
                strTemp += string.Format("{0};", param.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "TxDiff", strTemp);

            strTemp = "";
            foreach (Block_Detail param in m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RxDiff].Partition)
            {
                strTemp += string.Format("{0};", param.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "RxDiff", strTemp);
        }
        /// <summary>
        /// For each uniformity and micro-open item, the tolerance from GBV.m_TestItemInfo is
        /// written first. If the chosen result table has entries for the item, SaveSectionContent
        /// writes them. Otherwise the current thresholds are read back from the profile, using keys
        /// and defaults that depend on the profile version, and passed to CheckSectionContent.
        /// errmeg is reset on entry and collects one line per failed save.
        /// </summary>
        public void Write_TestItemSpec_toProfile(INI_Tool_LAT PROFILE_INI, Version strINIProfile, ref string errmeg)
        {
            Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Spec_Var = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            AvgType avgtype = new AvgType();
            errmeg = "";
            // ByNode, ByBlock and ByProfile map to their own tables. Any other mode, such as
            // ByLog, uses m_avgtype_second: ByNode maps to the node table and everything else to
            // the profile table. Only the item counts are read from Spec_Var; SaveSectionContent
            // writes the entries.
            if (GBV.m_avgtype == AvgType.ByNode)
                Spec_Var = m_Res_byNode;
            else if (GBV.m_avgtype == AvgType.ByBlock)
                Spec_Var = m_Res_byBlock;
            else if (GBV.m_avgtype == AvgType.ByProfile)
                Spec_Var = m_Res_byProfile;
            else if (GBV.m_avgtype_second == AvgType.ByNode)
                Spec_Var = m_Res_byNode;
            else
                Spec_Var = m_Res_byProfile;

            // Resolves ByLog to the secondary mode and passes other modes through: ByLog with
            // second ByNode gives ByNode, while ByBlock stays ByBlock. TxDiff and RxDiff below
            // pass GBV.m_avgtype unresolved instead.
            avgtype = (GBV.m_avgtype == AvgType.ByLog) ? GBV.m_avgtype_second : GBV.m_avgtype;

            #region Uniformity Spec
            if (Spec_Var[Enum_KeyName.Uniformity_RawDataMax].Count != 0)
            {
                if (SaveSectionContent(PROFILE_INI, Enum_KeyName.Uniformity_RawDataMax, avgtype) == false)
                {
                    // This first message assigns rather than appends; every later failure appends
                    // its own CRLF-terminated line.
                    errmeg = "Failed to write uniformity spec to profile\r\n";
                }
                if (strINIProfile >= new Version(1, 0, 3, 4) && Spec_Var[Enum_KeyName.Uniformity_RawDataMax].Count != 0)
                {
                    if (SaveSectionContent(PROFILE_INI, Enum_KeyName.Uniformity_Golden, avgtype) == false)
                    {
                        errmeg += "Failed to write golden spec to profile\r\n";
                    }
                }
            }
            else
            {
                //Key 0 的時候都是input 值
                int curRawData_MaxTH = PROFILE_INI.IniReadInt(Enum_Section.Uniformity_Test.ToString(), "Uniformity_RawData_Max_Threshold", 4500);
                int curRawData_MinTH = PROFILE_INI.IniReadInt(Enum_Section.Uniformity_Test.ToString(), "Uniformity_RawData_Min_Threshold", 500);
                // With no raw data results, the profile's own limits are checked instead,
                // defaulting to 4500 and 500 when the keys are missing. The golden section is
                // checked, with -1 for both values, only when golden results exist and the version
                // allows it.
                CheckSectionContent(Profile_SpecName.Uniformity_RawData, PROFILE_INI, curRawData_MaxTH, curRawData_MinTH);
                if (strINIProfile >= new Version(1, 0, 3, 4) && Spec_Var[Enum_KeyName.Uniformity_Golden].Count != 0)
                {
                    CheckSectionContent(Profile_SpecName.Uniformity_Golden, PROFILE_INI, -1, -1);
                }
            }

            // The tolerance is written whether or not Win1 results exist.
            PROFILE_INI.IniWriteValue(Enum_Section.Uniformity_Test.ToString(), "Uniformity_Win1_Max_Threshold_Tolerance", GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Tol.ToString());
            if (Spec_Var[Enum_KeyName.Uniformity_Win1].Count != 0)
            {
                if (SaveSectionContent(PROFILE_INI, Enum_KeyName.Uniformity_Win1, avgtype) == false)
                    errmeg += "Failed to write golden spec to profile\r\n";
            }
            else
            {
                int curUniformity_Win1 = 0;
                if (strINIProfile < new Version(1, 0, 3, 12))
                {
                    curUniformity_Win1 = PROFILE_INI.IniReadInt(Enum_Section.Uniformity_Test.ToString(), "Uniformity_Win1_Max_Threshold", 200);
                }
                else
                {
                    //Key 0 的時候都是input 值
                    string DefaultTH = "";
                    // The default list is nine entries of 200 with a trailing semicolon. After
                    // TrimEnd and Split it yields nine strings, and the first gives 200.
                    for (int i = 0; i < 9; i++)
                        DefaultTH += string.Format("{0};", 200);

                    string TH = PROFILE_INI.IniReadValue("Block_TH", "Uni_Win1", DefaultTH);
                    string[] sArray = TH.TrimEnd(';').Split(';');
                    // Int16.Parse limits the value to -32768..32767 and throws on an empty or
                    // non-numeric first entry. A stored empty string, for example, splits into one
                    // empty element.
                    curUniformity_Win1 = Int16.Parse(sArray[0]); //key 0 for default threshold
                }

                CheckSectionContent(Profile_SpecName.Uniformity_Win1, PROFILE_INI, curUniformity_Win1, -1);
            }

            PROFILE_INI.IniWriteValue(Enum_Section.Uniformity_Test.ToString(), "Uniformity_Win2_Max_Threshold_Tolerance", GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win2].Tol.ToString());
            if (Spec_Var[Enum_KeyName.Uniformity_Win2].Count != 0)
            {
                if (SaveSectionContent(PROFILE_INI, Enum_KeyName.Uniformity_Win2, avgtype) == false)
                    errmeg += "Failed to write Uniformity_Win2 spec to profile\r\n";
            }
            else
            {
                int curUniformity_Win2 = 0;

                // Same scheme as Win1, with 30 as the default for both the single key and each
                // entry of the Block_TH list.
                if (strINIProfile < new Version(1, 0, 3, 12))
                {
                    curUniformity_Win2 = PROFILE_INI.IniReadInt(Enum_Section.Uniformity_Test.ToString(), "Uniformity_Win2_Max_Threshold", 30);
                }
                else
                {
                    string DefaultTH = "";
                    for (int i = 0; i < 9; i++)
                        DefaultTH += string.Format("{0};", 30);

                    string TH = PROFILE_INI.IniReadValue("Block_TH", "Uni_Win2", DefaultTH);
                    string[] sArray = TH.TrimEnd(';').Split(';');
                    curUniformity_Win2 = Int16.Parse(sArray[0]);
                }

                CheckSectionContent(Profile_SpecName.Uniformity_Win2, PROFILE_INI, curUniformity_Win2, -1);
            }

            if (strINIProfile >= new Version(1, 0, 3, 4))
            {
                //UniformityTxDiff
                PROFILE_INI.IniWriteValue(Enum_Section.Uniformity_Test.ToString(), "Uniformity_TxDiff_Node_Tolerance", GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Tol.ToString());
                if (Spec_Var[Enum_KeyName.Uniformity_TxDiff].Count != 0)
                {
                    if (SaveSectionContent(PROFILE_INI, Enum_KeyName.Uniformity_TxDiff, GBV.m_avgtype) == false)
                        errmeg += "Failed to write Uniformity_TxDiff spec to profile\r\n";
                }
                else
                {
                    int SpecName_TxDiffMaxTH_Ctr = 0;
                    int SpecName_TxDiffMaxTH_Edg = 0;

                    if (strINIProfile < new Version(1, 0, 3, 12))
                    {
                        // Older profiles store center and edge limits as separate percentage
                        // strings, and the % sign is stripped before Convert.ToInt32, so 10%
                        // becomes 10. These reads name the section through GetEnumDescription
                        // while the writes use ToString, so both address the same section only if
                        // the description equals the enum name.
                        SpecName_TxDiffMaxTH_Ctr = Convert.ToInt32(PROFILE_INI.IniReadValue(EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_TxDiff_Max_Threshold", "10%").Replace("%", ""));
                        SpecName_TxDiffMaxTH_Edg = Convert.ToInt32(PROFILE_INI.IniReadValue(EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_TxDiffEdge_Max_Threshold", "15%").Replace("%", ""));
                    }
                    else
                    {
                        string DefaultTH = "";
                        for (int i = 0; i < 9; i++)
                        {
                            // The default list has nine entries with index 4 set to 10% and the
                            // rest to 15%: 15%;15%;15%;15%;10%;15%;15%;15%;15%;. Index 4 supplies
                            // the center value and index 0 the edge value. A stored list with
                            // fewer than five entries makes sArray[4] throw
                            // IndexOutOfRangeException.
                            if (i == 4)
                                DefaultTH += string.Format("{0};", "10%");
                            else
                                DefaultTH += string.Format("{0};", "15%");
                        }

                        string TH = PROFILE_INI.IniReadValue("Block_TH", "TxDiff", DefaultTH);
                        string[] sArray = TH.TrimEnd(';').Split(';');
                        // Trim removes surrounding spaces before the % is stripped, so an entry of
                        // " 12% " reads as 12.
                        SpecName_TxDiffMaxTH_Ctr = Convert.ToInt32(sArray[4].Trim().Replace("%", ""));
                        SpecName_TxDiffMaxTH_Edg = Convert.ToInt32(sArray[0].Trim().Replace("%", ""));
                    }

                    //Key 0 的時候都是input 值
                    CheckSectionContent(Profile_SpecName.Uniformity_TxDiff, PROFILE_INI, SpecName_TxDiffMaxTH_Ctr, SpecName_TxDiffMaxTH_Edg);
                }

                //UniformityRxDiff
                PROFILE_INI.IniWriteValue(Enum_Section.Uniformity_Test.ToString(), "Uniformity_RxDiff_Node_Tolerance", GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Tol.ToString());
                // Mirrors TxDiff using the RxDiff keys and the same 10% center and 15% edge
                // defaults.
                if (Spec_Var[Enum_KeyName.Uniformity_RxDiff].Count != 0)
                {
                    if (SaveSectionContent(PROFILE_INI, Enum_KeyName.Uniformity_RxDiff, GBV.m_avgtype) == false)
                        errmeg += "Failed to write Uniformity_RxDiff spec to profile\r\n";
                }
                else
                {
                    int SpecName_RxDiffMaxTH_Ctr = 0;
                    int SpecName_RxDiffMaxTH_Edg = 0;

                    if (strINIProfile < new Version(1, 0, 3, 12))
                    {
                        SpecName_RxDiffMaxTH_Ctr = Convert.ToInt32(PROFILE_INI.IniReadValue(EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RxDiff_Max_Threshold", "10%").Replace("%", ""));
                        SpecName_RxDiffMaxTH_Edg = Convert.ToInt32(PROFILE_INI.IniReadValue(EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RxDiffEdge_Max_Threshold", "15%").Replace("%", ""));
                    }
                    else
                    {
                        string DefaultTH = "";
                        for (int i = 0; i < 9; i++)
                        {
                            if (i == 4)
                                DefaultTH += string.Format("{0};", "10%");
                            else
                                DefaultTH += string.Format("{0};", "15%");
                        }

                        string TH = PROFILE_INI.IniReadValue("Block_TH", "RxDiff", DefaultTH);
                        string[] sArray = TH.TrimEnd(';').Split(';');
                        SpecName_RxDiffMaxTH_Ctr = Convert.ToInt32(sArray[4].Trim().Replace("%", ""));
                        SpecName_RxDiffMaxTH_Edg = Convert.ToInt32(sArray[0].Trim().Replace("%", ""));
                    }

                    //Key 0 的時候都是input 值
                    CheckSectionContent(Profile_SpecName.Uniformity_RxDiff, PROFILE_INI, SpecName_RxDiffMaxTH_Ctr, SpecName_RxDiffMaxTH_Edg);
                }
            }
            #endregion

            #region MicroOpen_RXDelta
            // The micro-open RX delta tolerance is written whether or not results exist.
            PROFILE_INI.IniWriteValue(Enum_Section.MicroOpen_Test.ToString(), "RX_Delta_Threshold_Tolerance", GBV.m_TestItemInfo[Enum_KeyName.MicroOpen_RXDelta].Tol.ToString());
            if (Spec_Var[Enum_KeyName.MicroOpen_RXDelta].Count != 0)
            {
                //save col to profile (1.0.3.3 not support)
                if (strINIProfile < new Version(1, 0, 3, 12))
                {
                    if (GBV.m_avgtype == AvgType.ByNode)
                    {
                        PROFILE_INI.IniWriteValue(Enum_Section.MicroOpen_Test.ToString(), "RX_Delta_Threshold", m_Res_byNode[Enum_KeyName.MicroOpen_RXDelta][0].dmax.ToString());
                    }
                    else if (GBV.m_avgtype == AvgType.ByBlock)
                    {
                        PROFILE_INI.IniWriteValue(Enum_Section.MicroOpen_Test.ToString(), "RX_Delta_Threshold", m_Res_byBlock[Enum_KeyName.MicroOpen_RXDelta][0].dmax.ToString());
                    }
                    else
                    {
                        PROFILE_INI.IniWriteValue(Enum_Section.MicroOpen_Test.ToString(), "RX_Delta_Threshold", m_Res_byProfile[Enum_KeyName.MicroOpen_RXDelta][0].dmax.ToString());
                    }
                }

                if (SaveSectionContent(PROFILE_INI, Enum_KeyName.MicroOpen_RXDelta, avgtype) == false)
                {
                    errmeg += "Failed to write MicroOpen_RXDelta spec to profile\r\n";
                }
            }
            else
            {
                // Falls back to 200 when RX_Delta_Threshold is missing from the profile.
                int curMicroOpenRXDelta_SPEC = PROFILE_INI.IniReadInt(EnumTool_LAT.GetEnumDescription(Enum_Section.MicroOpen_Test), "RX_Delta_Threshold", 200);
                CheckSectionContent(Profile_SpecName.RX_Delta, PROFILE_INI, curMicroOpenRXDelta_SPEC, -1);
            }
            #endregion

            // 2017/8/10 'up' and 'TX_Avg_Delta_Threshold' is useless stuff following 2017/7/20 mail
            // ITS will not use it anymore
            if (!GBV.m_fromITS)
            {
                #region MicroOpen_TXAvgDelta
                // This single value is gated on the node table's count, not on Spec_Var. ByNode
                // and ByBlock both write the node table's first dmax, ByProfile writes the profile
                // table's, and ByLog writes nothing here.
                if (m_Res_byNode[Enum_KeyName.MicroOpen_TXAvgDelta].Count != 0)
                {
                    if (GBV.m_avgtype == AvgType.ByNode || GBV.m_avgtype == AvgType.ByBlock)
                    {
                        PROFILE_INI.IniWriteValue(EnumTool_LAT.GetEnumDescription(Enum_Section.MicroOpen_Test), "TX_Avg_Delta_Threshold", m_Res_byNode[Enum_KeyName.MicroOpen_TXAvgDelta][0].dmax.ToString());
                    }

                    else if (GBV.m_avgtype == AvgType.ByProfile)
                    {
                        PROFILE_INI.IniWriteValue(EnumTool_LAT.GetEnumDescription(Enum_Section.MicroOpen_Test), "TX_Avg_Delta_Threshold", m_Res_byProfile[Enum_KeyName.MicroOpen_TXAvgDelta][0].dmax.ToString());
                    }
                }

                if (Spec_Var[Enum_KeyName.MicroOpen_TXAvgDelta].Count != 0)
                {
                    if (GBV.m_avgtype == AvgType.ByNode || GBV.m_avgtype == AvgType.ByBlock)
                    {
                        // ByBlock saves with ByNode here as well. ByLog reaches neither branch, so
                        // no section is saved for this item in that mode. A failure returns at
                        // once; nothing follows in the method, so no later step is skipped.
                        if (SaveSectionContent(PROFILE_INI, Enum_KeyName.MicroOpen_TXAvgDelta, AvgType.ByNode) == false)
                        {
                            errmeg += "Failed to write MicroOpen_TXAvgDelta spec to profile\r\n";
                            return;
                        }
                    }
                    else if (GBV.m_avgtype == AvgType.ByProfile)
                    {
                        if (SaveSectionContent(PROFILE_INI, Enum_KeyName.MicroOpen_TXAvgDelta, AvgType.ByProfile) == false)
                        {
                            errmeg += "Failed to write MicroOpen_TXAvgDelta spec to profile\r\n";
                            return;
                        }
                    }
                }
                else
                {
                    //case : profile is 1.0.3.3, but GBV.m_PF_Fmt is <= 2.1
                    int curMicroOpenTXAvgDelta_SPEC = PROFILE_INI.IniReadInt(EnumTool_LAT.GetEnumDescription(Enum_Section.MicroOpen_Test), "TX_Avg_Delta_Threshold", 200);
                    // Falls back to 200 when TX_Avg_Delta_Threshold is missing from the profile.
                    CheckSectionContent(Profile_SpecName.TX_Avg_Delta, PROFILE_INI, curMicroOpenTXAvgDelta_SPEC, -1);
                }
                #endregion
            }
        }

        /*******************************************************************************
        LoadAllFiles
        [I] rec_chk - true=確認是否要讀子目錄 / false=不讀子目錄
        [F]
            1. 如要作當前目錄的所有子目錄讀檔的話，帶入子目錄路徑作為基準
        *******************************************************************************/
        public void LoadAllFiles(string path, bool rec_chk)
        {
            // Stored in fields before the work starts, since neither RunWorkerAsync nor the direct
            // handler calls pass the path or flag as arguments.
            m_LogPath = path;
            m_bRecuChk = rec_chk;
            if (GBV.m_run_ui)
            {
                // A new BackgroundWorker is created per call with the read as DoWork and
                // bw_WorkerCompleted_ReadAllFiles as completion. RunWorkerAsync returns at once,
                // so the logs are not yet loaded when LoadAllFiles returns. When started from the
                // UI thread, WinForms raises RunWorkerCompleted back on that thread.
                m_bwReadAllFiles = new BackgroundWorker();
                m_bwReadAllFiles.WorkerSupportsCancellation = true;
                m_bwReadAllFiles.DoWork += new DoWorkEventHandler(bw_DoWorkReadAllFiles);
                m_bwReadAllFiles.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_WorkerCompleted_ReadAllFiles);
                m_bwReadAllFiles.RunWorkerAsync();
            }
            else //run cmd
            {
                // Without UI, the same two handlers run in order on the calling thread with null
                // sender and event args, so both must accept nulls; loading is complete on return.
                bw_DoWorkReadAllFiles(null, null);
                bw_WorkerCompleted_ReadAllFiles(null, null);
            }
        }

        /// <summary>
        /// Rebuilds m_Res_byProfile from the thresholds in GBV.m_PF_Thr, then calls
        /// set_byProfile_value. Clearing first lets the Add calls below run without duplicate-key
        /// errors.
        /// </summary>
        public void GetProfileResult()
        {
            if (m_Res_byProfile != null)
                m_Res_byProfile.Clear();
            foreach (Enum_KeyName item in Enum.GetValues(typeof(Enum_KeyName)))
            {
                // Keys ordered before Uniformity_RawDataMax in Enum_KeyName get an empty table.
                // Uniformity_RawDataMin gets no entry at all, so indexing m_Res_byProfile with it
                // throws KeyNotFoundException.
                if (item < Enum_KeyName.Uniformity_RawDataMax)
                {
                    m_Res_byProfile.Add(item, new Dictionary<int, NodeDesc>());
                    continue;
                }

                if (item == Enum_KeyName.Uniformity_RawDataMin)
                    continue;

                if (GBV.m_PF_Thr.frame_spec.ContainsKey(item))
                {
                    m_Res_byProfile[item] = new Dictionary<int, NodeDesc>();
                    // Entries are copied field by field into new NodeDesc objects keyed by
                    // position 0..n-1, so this table's objects are separate from GBV.m_PF_Thr's.
                    // Fields not listed here keep their defaults.
                    for (int i = 0; i < GBV.m_PF_Thr.frame_spec[item].Count(); i++)
                    {
                        NodeDesc tmp = new NodeDesc();
                        tmp.dmax = GBV.m_PF_Thr.frame_spec[item][i].dmax;
                        tmp.dmin = GBV.m_PF_Thr.frame_spec[item][i].dmin;
                        tmp.davg = GBV.m_PF_Thr.frame_spec[item][i].davg;
                        tmp.itype = GBV.m_PF_Thr.frame_spec[item][i].itype;
                        tmp._checked = GBV.m_PF_Thr.frame_spec[item][i]._checked;
                        tmp.dmax_limit = GBV.m_PF_Thr.frame_spec[item][i].dmax_limit;
                        tmp.dmin_limit = GBV.m_PF_Thr.frame_spec[item][i].dmin_limit;

                        m_Res_byProfile[item].Add(i, tmp);
                    }
                }
                else
                {
                    m_Res_byProfile[item] = new Dictionary<int, NodeDesc>();
                }

            }

            set_byProfile_value();
        }
        /// <summary>
        /// Appends one empty LogList to every block of every Enum_KeyName, over a grid of
        /// block_ch_x by block_ch_y blocks from GBV.m_PF_Thr. Calling it n times leaves n list
        /// entries per block, and a zero or negative grid size adds nothing. m_Res_NodeInfo must
        /// already hold a dictionary for every enum value.
        /// </summary>
        public void Set_Ret_NodeInfo()
        {
            int divYY = GBV.m_PF_Thr.block_ch_y;
            int divXX = GBV.m_PF_Thr.block_ch_x;
            for (int yy = 0; yy < divYY; yy++)
            {
                int yy_base = yy * divXX;

                for (int xx = 0; xx < divXX; xx++)
                {
                    // Blocks are numbered row by row: with block_ch_x = 3, the block at xx=2, yy=1
                    // is 2 + 1*3 = 5.
                    int block_idx = xx + yy_base;
                    foreach (Enum_KeyName item in Enum.GetValues(typeof(Enum_KeyName)))
                    {
                        OneNodeInfo m = new OneNodeInfo();
                        OneNodeInfo dummy_tmp = new OneNodeInfo();
                        LogList dd = new LogList();

                        m.block_idx = block_idx;
                        m._list = new List<LogList>();
                        // An existing entry's list is reused and extended. The entry is then
                        // removed and re-added as a new OneNodeInfo sharing that list, because Add
                        // throws on a key that is already present.
                        if (m_Res_NodeInfo[item].TryGetValue(block_idx, out dummy_tmp))
                        {
                            m._list = m_Res_NodeInfo[item][block_idx]._list;
                            m._list.Add(dd);
                            m_Res_NodeInfo[item].Remove(block_idx);
                        }
                        else
                        {
                            m._list.Add(dd);
                        }
                        m_Res_NodeInfo[item].Add(block_idx, m);

                    }
                }
            }
        }
        #endregion
    }
}
