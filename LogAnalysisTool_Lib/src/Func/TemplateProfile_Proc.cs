/*
 * Builds a two-level template table, section name to item name to text, by reflecting over enum
 * types named after each _enumSection member when the object is constructed. That table seeds
 * test-item specs and block layouts: Judgy_Channel_Size turns a section into a key kind and a
 * reduced grid size, and the Gen and Update methods repeat per-node templates over that grid.
 * Save_Profile and Save_Profile_OldMethod truncate a file, write each section through
 * INI_Tool_LAT, then collapse runs of blank lines. The table is exposed by reference through
 * m_TemplateData, and GoldenStruct_Convert2OldStruct copies it into a List<ThrSetting> form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace LogAnalysisTool_Lib.Func
{
    public class TemplateProfile_Proc
    {
        // << ***START*** DataByEnumformat UI Setting ***START*** >>
        public Dictionary<string, Dictionary<string, string>> m_TemplateData
        {
            get
            {
                return this._m_TemplateData;
            }
        }
        /// <summary>
        /// Outer key is the section name (Auto_Gen is stored as "Auto_Gen."), inner key the
        /// possibly decorated item name, value the text of the member's first attribute argument.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _m_TemplateData = new Dictionary<string, Dictionary<string, string>>();
        // << ***END*** DataByEnumformat UI Setting ***END*** >>

        public TemplateProfile_Proc()
        {
            // The table is filled before any other method can run; if any _enumSection member has
            // no matching enum type, GetEnumType returns null and this constructor throws.
            GetProfileData();
        }

        /// <summary>
        /// Checks each loaded assembly for a type with this full name and returns the first that is
        /// an enum, or null when none is.
        /// </summary>
        private Type GetEnumType(string enumName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(enumName);

                if ((type == null) || (!type.IsEnum))
                    continue;

                return type;
            }
            return null;
        }

        private void GetProfileData()
        {
            foreach (_enumSection name1 in Enum.GetValues(typeof(_enumSection)))
            {
                // Auto_Gen gets a trailing dot in its key while every other section uses its plain
                // name; the Add below must use the same key.
                if (name1 == _enumSection.Auto_Gen)
                    _m_TemplateData.Add("Auto_Gen.", new Dictionary<string, string>());
                else
                    _m_TemplateData.Add(name1.ToString(), new Dictionary<string, string>());

                // Each section's items come from an enum named with an underscore before the
                // section name in this namespace, e.g. section Panel_Info reads
                // LogAnalysisTool_Lib.Func._Panel_Info.
                var ProfileName = "LogAnalysisTool_Lib.Func._" + name1.ToString();
                var GetType = GetEnumType(ProfileName);
                foreach (string memberName in GetType.GetEnumNames())
                {
                    // Reads the first constructor argument of the first attribute on the member,
                    // whatever its type; an unattributed member throws on [0]. The typed
                    // argument's ToString wraps a string in double quotes, which the next two
                    // lines strip.
                    string description = GetType.GetField(memberName).GetCustomAttributesData()[0].ConstructorArguments[0].ToString();
                    // TrimStart and TrimEnd remove every leading and trailing quote, so a value
                    // that itself begins or ends with a quote loses it too.
                    string DelQuoteSign = description.TrimStart('"');
                    description = DelQuoteSign.TrimEnd('"');

                    string customItemName = memberName.ToString();
                    // Names containing TimeOut or CountDown get "(s)" appended and Color_ names
                    // have every underscore turned into a hyphen, e.g. Color_Bg_1 becomes
                    // Color-Bg-1; the (s) rule takes precedence, and the table keys are the
                    // decorated forms.
                    if (customItemName.Contains("TimeOut") || customItemName.Contains("CountDown"))
                    {
                        customItemName += "(s)";
                    }
                    else if (customItemName.Contains("Color_"))
                    {
                        customItemName = customItemName.Replace('_', '-');
                    }

                    if (name1 == _enumSection.Auto_Gen)
                        this._m_TemplateData["Auto_Gen."].Add(customItemName, description);
                    else
                        this._m_TemplateData[name1.ToString()].Add(customItemName, description);
                }
            }
        }

        /// <summary>
        /// Clears the caller's dictionary and adds one ThrSetting list per section, each item
        /// passed as the second and fourth constructor arguments with the other two empty; it
        /// returns true in every case.
        /// </summary>
        public bool GoldenStruct_Convert2OldStruct(ref Dictionary<string, List<ThrSetting>> setting)
        {
            // Parameters Setting  Convert to Old Struct
            setting.Clear();
            foreach (var item in this._m_TemplateData)
            {
                setting.Add(item.Key, new List<ThrSetting>());
                foreach (var item2 in item.Value)
                {
                    setting[item.Key].Add(new ThrSetting("", item2.Key, "", item2.Value));
                }
            }

            return true;
        }

        public void Save_Profile(string filename, Dictionary<string, Dictionary<string, string>> data)
        {
            // The file is created empty or truncated first so the INI writer starts from nothing;
            // the using closes the handle that File.Create opens before INI_Tool_LAT uses the
            // file.
            if (!File.Exists(filename))
            {
                using (File.Create(filename))
                {
                }
            }
            else // if file Is already exists , its contents Is cleared by writing an empty String to it . 
            //清空檔案內容 (Method A 清空原檔案內容)
            {
                File.WriteAllText(filename, String.Empty);
            }

            //PF覆蓋加入
            INI_Tool_LAT INI_Editor = new INI_Tool_LAT(filename);
            foreach (var content in data)
            {
                var sb = new StringBuilder();

                foreach (var item in content.Value)
                {
                    // Enum.IsDefined with a string checks member names case-sensitively; sections
                    // named after a Profile_SpecName member are written as bare values, one per
                    // line, and all others as key=value lines.
                    if (Enum.IsDefined(typeof(Profile_SpecName), content.Key))
                        sb.AppendLine(string.Format("{0}", item.Value));
                    else
                        sb.AppendLine(string.Format("{0}={1}", item.Key, item.Value));
                }

                //Save - 寫入
                INI_Editor.IniWriteAllSector(content.Key, sb);
            }
            {
                // Del Double Return Symbol
                var content = File.ReadAllText(filename);
                // Collapses two or more consecutive CRLF lines that are empty or hold only space
                // separators into one CRLF, e.g. "a\r\n\r\n\r\nb" becomes "a\r\n\r\nb", leaving
                // one blank line; LF-only endings are not matched.
                content = Regex.Replace(content, @"(^\p{Zs}*\r\n){2,}", "\r\n", RegexOptions.Multiline);
                File.WriteAllText(filename, content);
            }
        }

        /// <summary>
        /// Same write sequence as Save_Profile but from ThrSetting lists; Profile_SpecName sections
        /// are written from strKey alone, others as strKey=strValue.
        /// </summary>
        public void Save_Profile_OldMethod(string filename, Dictionary<string, List<ThrSetting>> PF)
        {
            if (!File.Exists(filename))
            {
                using (File.Create(filename))
                {
                }
            }
            else // if file Is already exists , its contents Is cleared by writing an empty String to it . 
                 //清空檔案內容 (Method A 清空原檔案內容)
            {
                File.WriteAllText(filename, String.Empty);
            }

            //PF覆蓋加入
            INI_Tool_LAT INI_Editor = new INI_Tool_LAT(filename);
            foreach (var data in PF)
            {
                // Each section is cleared through INI_Tool_LAT before its lines are written.
                INI_Editor.ClearSector(data.Key);
                var sb = new StringBuilder();

                foreach (var item in data.Value)
                {
                    if (Enum.IsDefined(typeof(Profile_SpecName), data.Key))
                        sb.AppendLine(string.Format("{0}", item.strKey));
                    else
                        sb.AppendLine(string.Format("{0}={1}", item.strKey, item.strValue));
                }

                //Save - 寫入
                INI_Editor.IniWriteAllSector(data.Key, sb);

            }


            {
                // Del Double Return Symbol
                var content = File.ReadAllText(filename);
                content = Regex.Replace(content, @"(^\p{Zs}*\r\n){2,}", "\r\n", RegexOptions.Multiline);
                File.WriteAllText(filename, content);
            }
        }

        // *ObsoleteMethod - Generate Test Items Spec
        public bool Gen_TestItem_Spec_OldMethod(_enumSection section, ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> spec)
        {
            // Generate Channel Size
            int channel_x = short.Parse(this._m_TemplateData[_enumSection.Panel_Info.ToString()][_Panel_Info.XChannel.ToString()]);
            // Channel counts are parsed from Panel_Info's XChannel and YChannel text as short, so
            // non-numeric text or values outside -32768..32767 throw.
            int channel_y = short.Parse(this._m_TemplateData[_enumSection.Panel_Info.ToString()][_Panel_Info.YChannel.ToString()]);

            Enum_KeyName judgy_section = Enum_KeyName.Uniformity_Golden;
            // Applies the same mapping as Judgy_Channel_Size, e.g. a 20x30 panel with
            // Uniformity_RxDiff gives 19x30 nodes and TX_Avg_Delta gives 1x29; unlisted sections
            // keep Uniformity_Golden and the full grid.
            switch (section)
            {
                // << ***START*** Uniformity ***START*** >>
                case _enumSection.Uniformity_Golden:
                    judgy_section = Enum_KeyName.Uniformity_Golden;
                    break;
                case _enumSection.Uniformity_RawData:
                    judgy_section = Enum_KeyName.Uniformity_RawDataMax;
                    break;
                case _enumSection.Uniformity_RxDiff:
                    judgy_section = Enum_KeyName.Uniformity_RxDiff;
                    channel_x = channel_x - 1;
                    break;
                case _enumSection.Uniformity_TxDiff:
                    judgy_section = Enum_KeyName.Uniformity_TxDiff;
                    channel_y = channel_y - 1;
                    break;
                case _enumSection.Uniformity_Win1:
                    judgy_section = Enum_KeyName.Uniformity_Win1;
                    channel_y = channel_y - 1;
                    break;
                case _enumSection.Uniformity_Win2:
                    judgy_section = Enum_KeyName.Uniformity_Win2;
                    channel_x = channel_x - 1;
                    channel_y = channel_y - 1;
                    break;
                // << ***END*** Uniformity ***END*** >>

                // << ***START*** Micro Open/Short ***START*** >>
                case _enumSection.RX_Delta:
                    judgy_section = Enum_KeyName.MicroOpen_RXDelta;
                    channel_x = channel_x - 1;
                    break;
                case _enumSection.TX_Avg_Delta:
                    judgy_section = Enum_KeyName.MicroOpen_TXAvgDelta;
                    channel_x = 1;
                    channel_y = channel_y - 1;
                    break;
                    // << ***END*** Micro Open/Short ***END*** >>
            }

            // At First Clear Old Data, create New One
            int node_cnt = channel_x * channel_y;

            // Ensures an entry exists for the key and empties it, so repeated calls replace nodes
            // rather than hit duplicate-key errors in the Add calls below.
            if (!spec.ContainsKey(judgy_section))
            {
                Dictionary<int, NodeDesc> temp_node = new Dictionary<int, NodeDesc>();
                spec.Add(judgy_section, temp_node);
            }
            if (spec[judgy_section].Count != 0) spec[judgy_section].Clear();
            

            // Generate Data
            if (judgy_section == Enum_KeyName.Uniformity_TxDiff || judgy_section == Enum_KeyName.Uniformity_RxDiff)
            {
                string key_name = "Edge";
                for (int y = 0; y < channel_y; y++)
                {
                    for (int x = 0; x < channel_x; x++)
                    {
                        // A node is AA when it lies within icor_sz rows or columns of any border,
                        // else Edge; e.g. with icor_sz 1 on a 19x30 grid, rows 0 and 29 and
                        // columns 0 and 18 are AA.
                        if (y < GBV.m_blk_thr_def.icor_sz || channel_y - y <= GBV.m_blk_thr_def.icor_sz || x < GBV.m_blk_thr_def.icor_sz || channel_x - x <= GBV.m_blk_thr_def.icor_sz)
                        {
                            key_name = "AA";
                        }
                        else
                        {
                            key_name = "Edge";
                        }

                        // The template is comma-separated with an optional trailing semicolon; its
                        // first four fields become type, max, min and checked, so fewer than four
                        // fields throws, and the doubles are parsed with the current culture.
                        string strTPl = this._m_TemplateData[section.ToString()][key_name].TrimEnd(';');
                        List<string> tmpl_list = strTPl.Split(',').ToList();

                        NodeDesc node_set = new NodeDesc();

                        node_set.itype = Convert.ToInt32(tmpl_list[0]);     // Indentifer : 1 ---> Only Max spec  ; 2 ---> Show Max & Min spec
                        node_set.dmax = Convert.ToDouble(tmpl_list[1]);
                        node_set.dmin = Convert.ToDouble(tmpl_list[2]);
                        node_set._checked = Convert.ToInt32(tmpl_list[3]);
                        node_set.davg = -1;
                        // Node keys are row-major, y * channel_x + x, e.g. x=3, y=2 on a 19-wide
                        // grid is key 41.
                        spec[judgy_section].Add(y * channel_x + x, node_set);
                    }
                }
            }
            else
            {
                // Tokenize 
                string strTPl = this._m_TemplateData[section.ToString()]["Node"].TrimEnd(';');
                List<string> tmpl_list = strTPl.Split(',').ToList();

                // Non-diff sections give every node the same Node template, keyed 0 to node_cnt -
                // 1.
                for (int i = 0; i < node_cnt; i++)
                {
                    NodeDesc node_set = new NodeDesc();

                    node_set.itype = Convert.ToInt32(tmpl_list[0]);     // Indentifer : 1 ---> Only Max spec  ; 2 ---> Show Max & Min spec
                    node_set.dmax = Convert.ToDouble(tmpl_list[1]);
                    node_set.dmin = Convert.ToDouble(tmpl_list[2]);
                    node_set._checked = Convert.ToInt32(tmpl_list[3]);
                    node_set.davg = -1;
                    spec[judgy_section].Add(i, node_set);
                }
            }

            return true;
        }

        public void Update_BlockLayout(ref Dictionary<string, Dictionary<string, string>> _data)
        {
            // Any failure, such as a missing section or non-numeric channel text, is caught and
            // only its stack trace printed, so _data can be left partly updated.
            try
            {
                int channel_x = short.Parse(_data[_enumSection.Panel_Info.ToString()][_Panel_Info.XChannel.ToString()]);
                int channel_y = short.Parse(_data[_enumSection.Panel_Info.ToString()][_Panel_Info.YChannel.ToString()]);

                // Block_Setting's Width and Height are overwritten with the full panel size before
                // any per-section reduction.
                _data[_enumSection.Block_Setting.ToString()][_Block_Setting.Width.ToString()] = channel_x.ToString();
                _data[_enumSection.Block_Setting.ToString()][_Block_Setting.Height.ToString()] = channel_y.ToString();

                Enum_KeyName judgy_section = Enum_KeyName.Uniformity_Golden;
                // Only RawData, RxDiff, TxDiff, Win1, Win2 and RX_Delta reach the layout code;
                // Uniformity_Golden and every other section continue to the next one.
                foreach (_enumSection _logic in Enum.GetValues(typeof(_enumSection)))
                {
                    switch (_logic)
                    {
                        // << ***START*** Uniformity ***START*** >>
                        case _enumSection.Uniformity_Golden:            continue;
                        case _enumSection.Uniformity_RawData:           break;
                        case _enumSection.Uniformity_RxDiff:            break;
                        case _enumSection.Uniformity_TxDiff:            break;
                        case _enumSection.Uniformity_Win1:              break;
                        case _enumSection.Uniformity_Win2:              break;

                        // << ***START*** Micro Open/Short ***START*** >>
                        case _enumSection.RX_Delta:                     break;

                        default:                                        continue;
                    }

                    BlockInfo BlkInfo = new BlockInfo();
                    BlkInfo.b_support = true;

                    // Fresh copies each pass are needed because Judgy_Channel_Size shrinks its ref
                    // arguments; reusing channel_x would subtract again for every later section.
                    int channel_x_tmp = channel_x;
                    int channel_y_tmp = channel_y;
                    this.Judgy_Channel_Size(_logic, ref judgy_section, ref channel_x_tmp, ref channel_y_tmp);

                    BlkInfo.Xch = channel_x_tmp;
                    // The reduced grid goes into BlkInfo, which set_blk_partition receives by ref
                    // with four text arguments chosen by key below; the areas are then read back
                    // from BlkInfo.Partition.
                    BlkInfo.Ych = channel_y_tmp;


                    // 呼叫此方法取得Block Layout
                    switch (judgy_section)
                    {
                        // << ***START*** Uniformity ***START*** >>
                        case Enum_KeyName.Uniformity_RawDataMax:                    GBV.set_blk_partition(ref BlkInfo, "10%", "10%", "10%", "10%"); break;

                        // Fixed Block Layout 
                        case Enum_KeyName.Uniformity_RxDiff:                        GBV.set_blk_partition(ref BlkInfo, "10%", "N/A", "10%", "N/A"); break;
                        case Enum_KeyName.Uniformity_TxDiff:                        GBV.set_blk_partition(ref BlkInfo, "10%", "N/A", "10%", "N/A"); break;
                        case Enum_KeyName.Uniformity_Win1:                          GBV.set_blk_partition(ref BlkInfo, "1", "N/A", "1", "N/A"); break;
                        case Enum_KeyName.Uniformity_Win2:                          GBV.set_blk_partition(ref BlkInfo, "1", "N/A", "1", "N/A"); break;

                        // << ***START*** Micro Open/Short ***START*** >>
                        case Enum_KeyName.MicroOpen_RXDelta:                        GBV.set_blk_partition(ref BlkInfo, "1", "N/A", "1", "N/A"); break;

                        default:
                            // Keys not listed mark the block as unsupported, but the nine areas
                            // are still written below.
                            BlkInfo.b_support = false;
                            break;
                    }

                    // The "<section>_BlockLayout" entry must already exist in _data; it is
                    // refilled with Area0..Area8, each "sx,sy,ex,ey" padded to two digits, e.g.
                    // 3,0,17,4 becomes "03,00,17,04", so Partition must hold at least nine items.
                    _data[_logic.ToString() + "_BlockLayout"].Clear();
                    for (int x = 0; x < 9; x++)
                    {
                        string KeyName = String.Format("Area{0}", x);
                        string ValueStr = string.Format("{0:00},{1:00},{2:00},{3:00}", BlkInfo.Partition[x].sx, BlkInfo.Partition[x].sy, BlkInfo.Partition[x].ex, BlkInfo.Partition[x].ey);
                        _data[_logic.ToString() + "_BlockLayout"].Add(KeyName, ValueStr);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Regenerates the row templates of eight sections in place from the panel size; each must
        /// already exist in _data, and unlike Update_BlockLayout exceptions reach the caller.
        /// </summary>
        public void Update_TestItem_Spec(ref Dictionary<string, Dictionary<string, string>> _data)
        {
            // Update Channel Size first
            int channel_x = short.Parse(_data[_enumSection.Panel_Info.ToString()][_Panel_Info.XChannel.ToString()]);
            int channel_y = short.Parse(_data[_enumSection.Panel_Info.ToString()][_Panel_Info.YChannel.ToString()]);

            // << ***START*** Uniformity ***START*** >>
            Gen_TestItem_Spec(channel_x, channel_y, _enumSection.Uniformity_Golden, _data[_enumSection.Uniformity_Golden.ToString()]);
            Gen_TestItem_Spec(channel_x, channel_y, _enumSection.Uniformity_RawData, _data[_enumSection.Uniformity_RawData.ToString()]);
            Gen_TestItem_Spec(channel_x, channel_y, _enumSection.Uniformity_RxDiff, _data[_enumSection.Uniformity_RxDiff.ToString()]);
            Gen_TestItem_Spec(channel_x, channel_y, _enumSection.Uniformity_TxDiff, _data[_enumSection.Uniformity_TxDiff.ToString()]);
            Gen_TestItem_Spec(channel_x, channel_y, _enumSection.Uniformity_Win1, _data[_enumSection.Uniformity_Win1.ToString()]);
            Gen_TestItem_Spec(channel_x, channel_y, _enumSection.Uniformity_Win2, _data[_enumSection.Uniformity_Win2.ToString()]);

            // << ***START*** Micro Open/Short ***START*** >>
            Gen_TestItem_Spec(channel_x, channel_y, _enumSection.RX_Delta, _data[_enumSection.RX_Delta.ToString()]);
            Gen_TestItem_Spec(channel_x, channel_y, _enumSection.TX_Avg_Delta, _data[_enumSection.TX_Avg_Delta.ToString()]);
        }

        /// <summary>
        /// Fills spec with one entry per grid row, keyed "0", "1" and so on, each holding that
        /// row's per-node template texts joined with nothing between them; the caller's dictionary
        /// is cleared and refilled in place.
        /// </summary>
        private bool Gen_TestItem_Spec(int channel_x, int channel_y, _enumSection section, Dictionary<string, string> spec)
        {
            int channel_x_tmp = channel_x;
            int channel_y_tmp = channel_y;

            Enum_KeyName judgy_section = Enum_KeyName.Uniformity_Golden;
            this.Judgy_Channel_Size(section, ref judgy_section, ref channel_x_tmp, ref channel_y_tmp);

            // Generate Data
            if (spec == null) spec = new Dictionary<string, string>();
            else spec.Clear();

            int key = 0;
            if (judgy_section == Enum_KeyName.Uniformity_TxDiff || judgy_section == Enum_KeyName.Uniformity_RxDiff)
            {
                // Template text is appended as stored with no separator added, e.g. "1,50,0,1;" on
                // a 3-wide row gives "1,50,0,1;1,50,0,1;1,50,0,1;".
                string aa_str = this._m_TemplateData[section.ToString()]["AA"];
                string edge_str = this._m_TemplateData[section.ToString()]["Edge"];
                for (int y = 0; y < channel_y_tmp; y++)
                {
                    string temp_str = "";
                    for (int x = 0; x < channel_x_tmp; x++)
                    {
                        // Same AA/Edge border rule as the old method, applied to the grid reduced
                        // by Judgy_Channel_Size.
                        if (y < GBV.m_blk_thr_def.icor_sz || channel_y_tmp - y <= GBV.m_blk_thr_def.icor_sz
                            || x < GBV.m_blk_thr_def.icor_sz || channel_x_tmp - x <= GBV.m_blk_thr_def.icor_sz)
                        {
                            temp_str += aa_str;
                        }
                        else
                        {
                            temp_str += edge_str;
                        }
                    }
                    spec.Add((key++).ToString(), temp_str);
                }
            }
            else
            {
                // Tokenize 
                string node_str = this._m_TemplateData[section.ToString()]["Node"];
                // Non-diff sections repeat the Node template across each row; the row count is the
                // reduced height, e.g. 29 rows for a 30-row panel in TX_Avg_Delta.
                for (int y = 0; y < channel_y_tmp; y++)
                {
                    string temp_str = "";
                    for (int x = 0; x < channel_x_tmp; x++)
                    {
                        temp_str += node_str;
                    }
                    spec.Add((key++).ToString(), temp_str);
                }
            }
            return true;

        }

        // *ObsoleteMethod
        public bool Gen_TestItem_Spec_oldMethod(int channel_x, int channel_y, _enumSection section, List<ThrSetting> spec)
        {
            // Same row generation as Gen_TestItem_Spec, but each row becomes a ThrSetting carrying
            // the row text as its second constructor argument, appended in row order instead of
            // keyed.
            int channel_x_tmp = channel_x;
            int channel_y_tmp = channel_y;

            Enum_KeyName judgy_section = Enum_KeyName.Uniformity_Golden;
            this.Judgy_Channel_Size(section, ref judgy_section, ref channel_x_tmp, ref channel_y_tmp);

            // Generate Data
            if (spec == null) spec = new List<ThrSetting>();
            else spec.Clear();

            // At First Clear Old Data, create New One
            if (judgy_section == Enum_KeyName.Uniformity_TxDiff || judgy_section == Enum_KeyName.Uniformity_RxDiff)
            {
                string aa_str = this._m_TemplateData[section.ToString()]["AA"];
                string edge_str = this._m_TemplateData[section.ToString()]["Edge"];
                for (int y = 0; y < channel_y_tmp; y++)
                {
                    string temp_str = "";
                    for (int x = 0; x < channel_x_tmp; x++)
                    {
                        if (y < GBV.m_blk_thr_def.icor_sz || channel_y_tmp - y <= GBV.m_blk_thr_def.icor_sz
                            || x < GBV.m_blk_thr_def.icor_sz || channel_x_tmp - x <= GBV.m_blk_thr_def.icor_sz)
                        {
                            temp_str += aa_str;
                        }
                        else
                        {
                            temp_str += edge_str;
                        }
                    }

                    var p = new ThrSetting("", temp_str, "", "");
                    spec.Add(p);
                }
            }
            else
            {
                // Tokenize 
                string node_str = this._m_TemplateData[section.ToString()]["Node"];
                for (int y = 0; y < channel_y_tmp; y++)
                {
                    string temp_str = "";
                    for (int x = 0; x < channel_x_tmp; x++)
                    {
                        temp_str += node_str;
                    }

                    var p = new ThrSetting("", temp_str, "", "");
                    spec.Add(p);
                }
            }

            return true;
        }



        /// <summary>
        /// 判斷界面上輸入方式所對應的Function項目
        /// </summary>
        /// <param name="section"></param>
        /// <param name="type"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        private void Judgy_Channel_Size(_enumSection section, ref Enum_KeyName type, ref int w, ref int h)
        {
            // Maps a section to its key and shrinks the grid: RxDiff and RX_Delta lose a column,
            // TxDiff and Win1 a row, Win2 both, and TX_Avg_Delta becomes one column of h - 1 rows;
            // Golden and RawData keep the size, and any other section leaves type, w and h
            // unchanged.
            switch (section)
            {
                // << ***START*** Uniformity ***START*** >>
                case _enumSection.Uniformity_Golden:
                    type = Enum_KeyName.Uniformity_Golden;
                    break;
                case _enumSection.Uniformity_RawData:
                    type = Enum_KeyName.Uniformity_RawDataMax;
                    break;
                case _enumSection.Uniformity_RxDiff:
                    type = Enum_KeyName.Uniformity_RxDiff;
                    w = w - 1;
                    break;
                case _enumSection.Uniformity_TxDiff:
                    type = Enum_KeyName.Uniformity_TxDiff;
                    h = h - 1;
                    break;
                case _enumSection.Uniformity_Win1:
                    type = Enum_KeyName.Uniformity_Win1;
                    h = h - 1;
                    break;
                case _enumSection.Uniformity_Win2:
                    type = Enum_KeyName.Uniformity_Win2;
                    w = w - 1;
                    h = h - 1;
                    break;

                // << ***START*** Micro Open/Short ***START*** >>
                case _enumSection.RX_Delta:
                    type = Enum_KeyName.MicroOpen_RXDelta;
                    w = w - 1;
                    break;
                case _enumSection.TX_Avg_Delta:
                    type = Enum_KeyName.MicroOpen_TXAvgDelta;
                    w = 1;
                    h = h - 1;
                    break;
            }
        }

    }
}
