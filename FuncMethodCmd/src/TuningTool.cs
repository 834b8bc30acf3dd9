/*
 * Loads the tuning-parameter template (TPL) that matches the device's MCU and tuning version,
 * decodes it to a temporary XML file and parses that into shared tuning state on
 * LocalVariable.TuningVar. bfLoadTPL checks the folder, picks the file with getTPL_Path and hands
 * off to vbDecodePTL, which runs DecodeTPL_tuning, LoadXml and Fill_SubNode and then regroups the
 * parameters with page2group. Pages are stored in lsXML at index page*inFWSupportModes+mode, and
 * groups are stored in lsGroup at group*inFWSupportModes+mode. Update_lsTuningVar and Updata_group
 * copy current values between the two lists by walking them in the same order page2group used,
 * while tracking items that need re-enumeration. ReadParams and WriteParams dispatch to the tool
 * instance stored in the shared globals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using CommonExt;
using FuncMethodCmd;
using ThirdPartyTools;
using XML_DATA = CommonExt.TuningVariable.XML_DATA;
using TuningParameter = CommonExt.TuningVariable.TuningParameter;



namespace FuncMethodCmd
{
    public class TuningTool
    {

        /// <summary>
        /// Tag names for page-level fields, matched by Enum.TryParse against XML node names, so
        /// each member must be spelled exactly like its tag. LoadXml reads Gen, Addr, Length and
        /// Data only from the first root child, and Pagename, PageID, ModeID and Start_Address only
        /// from the later page nodes.
        /// </summary>
        public enum enPageData
        {
            Pagename,
            PageID,
            ModeID,
            Start_Address,
            Gen,
            Addr,
            Length,
            Data

        }

        /// <summary>
        /// Tag names allowed inside a parameter node. Fill_SubNode shows a message box for any
        /// other tag and skips it. Members with no case in its switch, such as Classify, FontColor
        /// and the Chinese hints, are accepted but not stored.
        /// </summary>
        public enum enXML_Basic
        {
            Name,
            AddrOffset,
            BytLen,
            Value,
            Min,
            Max,
            Classify,
            ValueFormat,
            ShowType,
            BoxValue,
            FontColor,
            Share,
            Visible,
            Hint_Eng,
            Hint_Cht,
            Hint_Chs,
            GroupCharacter,
            
            

        }

        /// <summary>
        /// judge_tuningItem_for_ReEnum finds each Description text as a substring of parameter
        /// names. It walks these members by casting 0..Count-1 to the enum, so they must keep their
        /// default consecutive values. A change to USB_VID also sets m_bneedtoModifyINI.
        /// </summary>
        public enum en_ReEnumItem
        {
            [System.ComponentModel.Description("USB_VID")]
            USB_VID,
            [System.ComponentModel.Description("USB_PID")]
            USB_PID,
            [System.ComponentModel.Description("USB_REV")]
            USB_REV,
            [System.ComponentModel.Description("USB_VENDOR_STRING")]
            USB_VENDOR_STRING,
            [System.ComponentModel.Description("USB_PRODUCT_STRING")]
            USB_PRODUCT_STRING,
            [System.ComponentModel.Description("INTERFACE_MODE")]
            INTERFACE_MODE,
            [System.ComponentModel.Description("LCD_RESOLUTION_X")]
            LCD_RESOLUTION_X,
            [System.ComponentModel.Description("LCD_RESOLUTION_Y")]
            LCD_RESOLUTION_Y
        }

        public enum en_V6_Para_CRC_Ret
        {
            OK,
            Modify_ByFw,
            Transfer_Err,
        };

        /// <summary>
        /// Direction for Update_lsTuningVar: lsGroup copies page values into the group lists and
        /// refreshes the re-enumeration record; lsXML copies group values back into the pages and
        /// compares them with that record.
        /// </summary>
        protected enum BufferType { lsGroup, lsXML };

        /// <summary>
        /// Maps a parameter name to its decimal value text as last read. Update_lsTuningVar fills
        /// it on a read and checks it on a write, so a write needs a prior read.
        /// </summary>
        public Dictionary<string, string> m_ReEnum_Item_Dic_Record = new Dictionary<string, string>();
        public int m_iDev;

        public CommonExt.DelFunc_UpdateRichTextBox eventFunc_UpdateRichTextBox;

        #region field of tuning data
        protected ThirdPartyTools.DynamicTool MyTool = new ThirdPartyTools.DynamicTool();
        public List<XML_DATA> m_XMLContent = new List<XML_DATA>();
        public en_V6_Para_CRC_Ret m_write_param_CRC_ret;
        /// <summary>
        /// Only OR-ed in Update_lsTuningVar, so once set it stays set until other code clears it.
        /// </summary>
        public bool m_bneedtoReEnum;
        /// <summary>
        /// Reset at the start of each Update_lsTuningVar, and set when a USB_VID item's value has
        /// changed since the last read.
        /// </summary>
        public bool m_bneedtoModifyINI;
        #endregion

        /// <summary>
        /// m_FlowClass and LocalVariable are both taken from the same flow object, so writes
        /// through m_FlowClass.LocalVariable and through LocalVariable reach the same state.
        /// </summary>
        protected FuncMethodCmd.CommandFlow.FlowClass m_FlowClass;
        protected GBV m_GBV;

        /// <summary>
        /// 來源是 CommonExt.NotStaticVar.TuningVariable
        /// </summary>
        protected NotStaticVar LocalVariable;
        /// <summary>
        /// NEW：創建處理 command 的物件，將 仿照 DemoTool_ToolTuning.cs 的寫法
        /// </summary>
        public TuningTool(int inIndex, ref GBV _GBV)
        {
            m_iDev = inIndex;
            

            // Both references are cached here, so if _GBV.Globe_Multi.m_Flow is later replaced,
            // this instance keeps using the old flow object.
            m_GBV = _GBV;
            m_FlowClass = _GBV.Globe_Multi.m_Flow;
            LocalVariable = _GBV.Globe_Multi.m_Flow.LocalVariable;



        }

        /// <summary>
        /// Sets strTPLPath to ParaData\&lt;MCU&gt;\v&lt;version&gt; under the tool directory,
        /// falling back to ParaData\&lt;MCU&gt;\old\v&lt;version&gt;. It returns true only when the
        /// chosen folder exists and holds at least one file ending in "tpl". For example, with MCU
        /// text M and version 3 it tries ...\ParaData\M\v3 and then ...\ParaData\M\old\v3.
        /// Tool_CurrentDirectory must end in a backslash, because the format adds none.
        /// </summary>
        public bool check_tpl_string()
        {
            //tuning version will append into path
            string strTune_MCU = m_FlowClass.ILIxxxx_To_ILIxxxxS(LocalVariable.Var_Multi.DevPanelInfo.MCU);
            m_FlowClass.LocalVariable.TuningVar.strTPLPath = String.Format("{0}ParaData\\{1}\\v{2}",
                                                       ITS_Directory.Tool_CurrentDirectory,
                                                       strTune_MCU,
                                                       LocalVariable.TuningVar.strTuningVersionTPL);
            if (!System.IO.Directory.Exists(LocalVariable.TuningVar.strTPLPath))
            {
                LocalVariable.TuningVar.strTPLPath = String.Format("{0}ParaData\\{1}\\old\\v{2}",
                                                     ITS_Directory.Tool_CurrentDirectory,
                                                     strTune_MCU,
                                                     LocalVariable.TuningVar.strTuningVersionTPL);
                if (!System.IO.Directory.Exists(LocalVariable.TuningVar.strTPLPath))
                {
                    return false;
                }
            }
            // EndsWith is tested on the lower-cased name with no dot, so "A.TPL" matches and so
            // would any name that merely ends in those three letters.
            List<string> sTmp = System.IO.Directory.GetFiles(LocalVariable.TuningVar.strTPLPath, "*.*")
                                                   .Where(file => file.ToLower().EndsWith("tpl")).ToList();
            return ((sTmp.Count() != 0));
        }

        /// <summary>
        /// Clears the target list before decoding, so the list holds only this file's pages
        /// afterwards. The decoder returns the decoded text lines in XML_Buff for the caller and
        /// writes an XML file at XMLPath, which is deleted once LoadXml has read it.
        /// </summary>
        public bool DecodeTPL_tuning(string FilePath,
                                      out List<string> XML_Buff,
                                      ref List<XML_DATA> _XMLContent,
                                      bool page2GroupEn)//read XML to gridTable
        {
            //read xml form tpl
            _XMLContent.Clear();
            FuncMethodCmd.Tools.ProcessorTools.TPL_Processor mTPLTools = new Tools.ProcessorTools.TPL_Processor();
            string XMLPath = "";
            mTPLTools.DecodeTPL(FilePath, out XMLPath, out XML_Buff);
            //read XML form XMLPath
            bool ToReturn = LoadXml(XMLPath, ref _XMLContent, page2GroupEn);
            File.Delete(XMLPath);

            return ToReturn;
        }

        /// <summary>
        /// Fills both strTPLPathandFileName and strTPLPath for either the old or the current folder
        /// layout and reports whether the file exists. The file name repeats MCU and version, for
        /// example MCU M and version 3 with old=true gives ...\ParaData\M\old\v3\M_3_v1.tpl.
        /// </summary>
        public bool getTPL_Path(bool old)
        {
            string strTune_MCU = m_FlowClass.ILIxxxx_To_ILIxxxxS(LocalVariable.Var_Multi.DevPanelInfo.MCU);
            
            if (old)
            {
                LocalVariable.TuningVar.strTPLPathandFileName = String.Format("{0}ParaData\\{1}\\old\\v{2}\\{1}_{2}_v1.tpl",
                                                    ITS_Directory.Tool_CurrentDirectory,
                                                    strTune_MCU,
                                                    LocalVariable.TuningVar.strTuningVersionTPL);
                LocalVariable.TuningVar.strTPLPath = String.Format("{0}ParaData\\{1}\\old\\v{2}",
                                                       ITS_Directory.Tool_CurrentDirectory,
                                                       strTune_MCU,
                                                       LocalVariable.TuningVar.strTuningVersionTPL);
            }
            else
            {
                LocalVariable.TuningVar.strTPLPathandFileName = String.Format("{0}ParaData\\{1}\\v{2}\\{1}_{2}_v1.tpl",
                                        ITS_Directory.Tool_CurrentDirectory,
                                        strTune_MCU,
                                        LocalVariable.TuningVar.strTuningVersionTPL);
                LocalVariable.TuningVar.strTPLPath = String.Format("{0}ParaData\\{1}\\v{2}",
                                                       ITS_Directory.Tool_CurrentDirectory,
                                                       strTune_MCU,
                                                       LocalVariable.TuningVar.strTuningVersionTPL);
            }
            return File.Exists(LocalVariable.TuningVar.strTPLPathandFileName);
        }
        #region TPL
        /// <summary>
        /// Runs in order: folder check, then path selection, then decoding. Each failure shows a
        /// message box in the current language and returns false before the next step.
        /// </summary>
        public virtual bool bfLoadTPL()
        {
            if (!this.check_tpl_string())
            {
                string strErrorMSG = "";
                if (StaticVar.g_Lang == enLangTable.En)
                {
                    strErrorMSG = "No TPL files were found!\n";
                }
                else
                {
                    strErrorMSG = "TPL 檔案找不到!\n";
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USER_DISPLAY_MSGBOX, strErrorMSG + LocalVariable.TuningVar.strTPLPathandFileName, "");
                return false;
            }
            // The old layout is tried first, so when both layouts have the file the old one is
            // used. If it is missing, the second call overwrites both paths with the current
            // layout.
            if (!getTPL_Path(true))
            {
                if (!getTPL_Path(false))
                {
                    string strErrorMSG_version = "";
                    if (StaticVar.g_Lang == enLangTable.En)
                    {
                        strErrorMSG_version = "The TPL file version was not correct!\n";
                    }
                    else
                    {
                        strErrorMSG_version = "TPL檔案版本不正確!\n";
                    }

                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USER_DISPLAY_MSGBOX, strErrorMSG_version + LocalVariable.TuningVar.strTPLPathandFileName, "");
                    return false;
                }
            }
            return vbDecodePTL();

        }
        /// <summary>
        /// Decodes the same file twice. The first pass finds IC_Name and picks the compare tool,
        /// and the second rebuilds lsXML and lsGroup. The second pass is needed because LoadXml
        /// stores the dummy-data flag on whatever CompareTool exists at that moment, and the first
        /// pass ran on the previous tool. A CompareTool must already exist before the first pass,
        /// since LoadXml writes to it at once.
        /// </summary>
        public bool vbDecodePTL()
        {
            List<string> XML_Buff;

            if (!DecodeTPL_tuning(LocalVariable.TuningVar.strTPLPathandFileName, out XML_Buff, ref LocalVariable.TuningVar.lsXML, true))
            {
                string strErrorMSG_loadXML = "";
                if (StaticVar.g_Lang == enLangTable.En)
                {
                    strErrorMSG_loadXML = "Loading XML failed!\n";
                }
                else
                {
                    strErrorMSG_loadXML = "讀取XML檔案失敗!\n";
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USER_DISPLAY_MSGBOX, strErrorMSG_loadXML, "");
                return false;
            }

            // Precondition: some decoded line must contain "IC_Name". Otherwise FindIndex gives -1
            // and the indexer below throws.
            int IC_Name_Index = XML_Buff.FindIndex(x => x.Contains("IC_Name"));
            // Lookbehind and lookahead keep the tags out of the match, so Groups[0] is only the
            // inner text. For example, "<IC_Name>M</IC_Name>" yields "M".
            string _Pattern = "(?<=<IC_Name>)(.*)(?=<\\/IC_Name>)";
            Match _match = Regex.Match(XML_Buff[IC_Name_Index], _Pattern);
            if (_match.Success)
            {
                Group _Mcu_Group = _match.Groups[0];
                // Enum.IsDefined with a string compares member names case-sensitively. Any name
                // that is not a V3_MCU member, including an empty one, selects the V6 compare
                // tool.
                if (Enum.IsDefined(typeof(V3_MCU), _Mcu_Group.ToString()))
                {
                    m_GBV.Globe_Multi.CompareTool = new FuncMethodCmd.V3.TuningCompare_V3(m_FlowClass);
                }
                else
                {
                    m_GBV.Globe_Multi.CompareTool = new FuncMethodCmd.V6.TuningCompare_V6(m_FlowClass);
                }
            }
            else {
                string strErrorMSG_IC = "";
                if (StaticVar.g_Lang == enLangTable.En)
                {
                    strErrorMSG_IC = "Searching <IC_Name> is failure!\n";
                }
                else
                {
                    strErrorMSG_IC = "找不到<IC_Name>!\n";
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USER_DISPLAY_MSGBOX, strErrorMSG_IC, "");
            }

            // page2group appends to lsGroup and computes its indexes from zero, so the entries
            // added by the first pass must be removed first. lsXMLGroups is not cleared, but its
            // Contains check stops duplicate names.
            LocalVariable.TuningVar.lsGroup.Clear();

            if (!DecodeTPL_tuning(LocalVariable.TuningVar.strTPLPathandFileName, out XML_Buff, ref LocalVariable.TuningVar.lsXML, true))
            {
                string strErrorMSG_loadXML_2 = "";
                if (StaticVar.g_Lang == enLangTable.En)
                {
                    strErrorMSG_loadXML_2 = "Loading XML failed!";
                }
                else
                {
                    strErrorMSG_loadXML_2 = "讀取XML檔案失敗!";
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USER_DISPLAY_MSGBOX, strErrorMSG_loadXML_2, "");
                return false;
            }



            return true;
        }

        /// <summary>
        /// Adds one parameter to page inPageCount from the child tags of a parameter node.
        /// inParameterCount starts at -1 for each page and is incremented first, so it always
        /// equals the index of the entry just added. strTmp arrives as the parameter node's tag
        /// name, which becomes the group name.
        /// </summary>
        void Fill_SubNode(
                            XmlNodeList subinfo,
                            int inPageCount,
                            ref int inParameterCount,
                            ref List<XML_DATA> XMLContent,
                            bool page2GroupEn ,
                            string strTmp
                            )
        {
            inParameterCount++;
            TuningParameter inLocalvariable = new TuningParameter();
            XMLContent[inPageCount].lsTuningVar.Add(new TuningParameter());
            inLocalvariable = XMLContent[inPageCount].lsTuningVar[inParameterCount];


            inLocalvariable.strGroup = strTmp;
            // Group names are collected in order of first appearance. That order defines the group
            // index used by page2group, Updata_group and Update_lsTuningVar.
            if (page2GroupEn)
            {
                if (!LocalVariable.TuningVar.lsXMLGroups.Contains(inLocalvariable.strGroup))
                    LocalVariable.TuningVar.lsXMLGroups.Add(inLocalvariable.strGroup);
            }

            inLocalvariable.alValue = new List<int>();
            foreach (XmlNode _sNode in subinfo)
            {
                enXML_Basic _sNode_tmp;
                if (!Enum.TryParse(_sNode.Name, out _sNode_tmp))
                {
                    MessageBox.Show("Unknow XML Node !");
                    continue;
                }

                // Every value except hints is upper-cased, so "0x1a" becomes "0X1A" for the hex
                // checks below and the name "crc" still matches "CRC". Hints keep their case.
                strTmp = (_sNode.Name.Contains("Hint_") == true) ? _sNode.InnerText : _sNode.InnerText.ToUpper();
                switch (_sNode_tmp)
                {
                    case enXML_Basic.Name:
                        inLocalvariable.strName = strTmp;
                        if (strTmp == "CRC")
                            LocalVariable.TuningVar.bFWSupportCRC = true;
                        break;
                    case enXML_Basic.AddrOffset:
                        // AddrOffset and BytLen are parsed from the raw text as decimal only; text
                        // that does not parse leaves 0.
                        int.TryParse(_sNode.InnerText, out inLocalvariable.inOffset);
                        break;
                    case enXML_Basic.BytLen:
                        int.TryParse(_sNode.InnerText, out inLocalvariable.inLen);
                        break;
                    // alValue[0] is the current value read and written everywhere else, so the
                    // Value tag must come before BoxValue. Otherwise a combo option would land at
                    // index 0.
                    case enXML_Basic.Value:
                        // A 0X prefix selects hex, so "0X10" gives 16 and "10" gives 10. Text that
                        // is neither throws from int.Parse.
                        inLocalvariable.alValue.Add((strTmp.StartsWith("0X") == true) ? int.Parse(strTmp.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier) : int.Parse(strTmp));
                        break;
                    case enXML_Basic.Min:
                        // Min and Max use the same prefix rule but as unsigned values, so "0XFFFF"
                        // gives 65535.
                        inLocalvariable.inMin = (strTmp.StartsWith("0X") == true) ? uint.Parse(strTmp.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier) : uint.Parse(strTmp);
                        break;
                    case enXML_Basic.Max:
                        inLocalvariable.inMax = (strTmp.StartsWith("0X") == true) ? uint.Parse(strTmp.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier) : uint.Parse(strTmp);
                        break;
                    case enXML_Basic.ValueFormat:
                        // TryParse here is case-sensitive and the text is upper-cased, so only
                        // enum names spelled in upper case match. A failed parse leaves the
                        // default value.
                        Enum.TryParse<ValueFormat>(strTmp, out inLocalvariable.inFormat);
                        break;
                    case enXML_Basic.ShowType:
                        // Any text containing COMBOBOX selects a combo box; everything else,
                        // including an empty value, selects a text box.
                        inLocalvariable.inShowType = (strTmp.Contains("COMBOBOX") == true) ? ShowType.COMBOBOX : ShowType.TEXTBOX;
                        break;
                    // Read only when ShowType was already set to COMBOBOX by an earlier tag, so
                    // ShowType must precede BoxValue. Options are comma-separated decimals
                    // appended after the value, for example "1,2,4" after value 2 gives [2,1,2,4].
                    case enXML_Basic.BoxValue:
                        if (inLocalvariable.inShowType == ShowType.COMBOBOX)
                        {
                            string[] ary = strTmp.Split(',');
                            inLocalvariable.alValue.AddRange(ary.Select(x => int.Parse(x)).ToArray());
                        }
                        break;
                    case enXML_Basic.Share:
                        bool.TryParse(strTmp, out inLocalvariable.boShare);
                        break;
                    case enXML_Basic.Visible:
                        bool.TryParse(strTmp, out inLocalvariable.boVisible);
                        break;
                    case enXML_Basic.Hint_Eng:
                        // Turns the literal two-character sequence \n in the XML text into a CRLF
                        // line break.
                        inLocalvariable.strHint = strTmp.Replace(@"\n", "\r\n");
                        break;
                    default:
                        break;
                }
                // Writes the parameter back into the page's list after each child tag, so the
                // stored entry reflects every field set so far.
                XMLContent[inPageCount].lsTuningVar[inParameterCount] = inLocalvariable;
            }
        }

        /// <summary>
        /// Copies alValue[0] from lsXML into lsGroup for StructureNum pages and TotalMode modes.
        /// ParaIndex[mode, group] is a running slot counter per mode and group that advances as
        /// each match is copied. The caller must pass it zeroed and sized [modes, groups], and it
        /// is changed in place. For example, with 3 modes, page 1 mode 2 reads lsXML[5], and a
        /// match with group 0 writes lsGroup[2].
        /// </summary>
        public void Updata_group(int StructureNum, int TotalMode, int[,] ParaIndex)
        {
            for (int c = 0; c < StructureNum; c++)
            {
                for (int m = 0; m < TotalMode; m++)
                {
                    int strCount = c * LocalVariable.TuningVar.inFWSupportModes + m;
                    int tmpCount = LocalVariable.TuningVar.lsXML[strCount].lsTuningVar.Count;
                    for (int i = 0; i < tmpCount; i++)
                    {
                        for (int j = 0; j < LocalVariable.TuningVar.lsXMLGroups.Count; j++)
                        {
                            if (LocalVariable.TuningVar.lsXML[strCount].lsTuningVar[i].strGroup == LocalVariable.TuningVar.lsXMLGroups[j].ToString())
                            {
                                int xIndex = j * LocalVariable.TuningVar.inFWSupportModes + m;
                                LocalVariable.TuningVar.lsGroup[xIndex].lsTuningVar[ParaIndex[m, j]].alValue[0] =
                                                                                        LocalVariable.TuningVar.lsXML[strCount].lsTuningVar[i].alValue[0];
                                ParaIndex[m, j]++;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The root's first child holds global settings: Mode_Num and the dummy-data Gen, Addr,
        /// Length and Data. Every later child is one page, whose children are either page fields or
        /// parameter nodes. Pages are appended to XMLContent in file order, so callers needing a
        /// fresh list must clear it first, as DecodeTPL_tuning does. The result is true unless
        /// parsing throws.
        /// </summary>
        public bool LoadXml(string XMLPath, ref List<XML_DATA> XMLContent, bool page2GroupEn)
        {
            bool RetSuc = true;
            LocalVariable.TuningVar.bFWSupportCRC = false;
            string strTmp;
            XmlDocument mXmlDoc = new XmlDocument();
            // The CRC support flag and the dummy-data flag are reset so that values from a
            // previous template do not carry over. Only the tags found below set them again.
            m_GBV.Globe_Multi.CompareTool.bDummyDataGen = false;

            XML_DATA buffer = new XML_DATA();
            // Starts at -1 and is incremented for each page node, so the page at root child i is
            // stored at XMLContent[i-1].
            int id_num = -1;

            mXmlDoc.Load(XMLPath);
            XmlNode root = mXmlDoc.DocumentElement;
            if (root.HasChildNodes)
            {
                XmlNodeList _Nodes = root.ChildNodes;

                for (int i = 0; i < _Nodes.Count; i++)
                {
                    XmlNodeList subinfo = _Nodes.Item(i).ChildNodes;
                    if (i == 0)//firstNode(page=0)
                    {
                        buffer.lsTuningVar = new List<TuningParameter>();
                        for (int j = 0; j < subinfo.Count; j++)
                        {
                            enPageData get_enPageData;
                            if (!Enum.TryParse(_Nodes.Item(i).ChildNodes.Item(j).Name, out get_enPageData))
                            {
                                // Mode_Num is not an enPageData member, so it is caught here and
                                // sets inFWSupportModes, the stride of every page and group index.
                                // Other unknown tags in the first node are ignored.
                                if (_Nodes.Item(i).ChildNodes.Item(j).Name == "Mode_Num")
                                    LocalVariable.TuningVar.inFWSupportModes = Int16.Parse(_Nodes.Item(i).ChildNodes.Item(j).InnerText.ToUpper());
                                continue;
                            }
                            switch (get_enPageData)
                            {
                                case enPageData.Gen:
                                    strTmp = _Nodes.Item(i).ChildNodes.Item(j).InnerText.ToUpper();
                                    m_GBV.Globe_Multi.CompareTool.bDummyDataGen = (strTmp == "TRUE") ? true : false;
                                    break;
                                case enPageData.Addr:
                                    strTmp = _Nodes.Item(i).ChildNodes.Item(j).InnerText.ToUpper();
                                    // Addr, Length and Data are decimal unless prefixed with 0X,
                                    // so "0X20" gives 32 and "20" gives 20.
                                    LocalVariable.TuningVar.inDummyDataAddr = (strTmp.StartsWith("0X") == true) ? int.Parse(strTmp.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier) : int.Parse(strTmp);
                                    break;
                                case enPageData.Length:
                                    strTmp = _Nodes.Item(i).ChildNodes.Item(j).InnerText.ToUpper();
                                    LocalVariable.TuningVar.inDummyDataLen = (strTmp.StartsWith("0X") == true) ? int.Parse(strTmp.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier) : int.Parse(strTmp);
                                    break;
                                case enPageData.Data:
                                    strTmp = _Nodes.Item(i).ChildNodes.Item(j).InnerText.ToUpper();
                                    LocalVariable.TuningVar.inDummyData = (strTmp.StartsWith("0X") == true) ? int.Parse(strTmp.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier) : int.Parse(strTmp);
                                    break;
                                default:

                                    break;
                            }
                        }
                        continue;
                    }

                    id_num++;
                    int config_num = -1;
                    //get from file
                    XMLContent.Add(new XML_DATA());
                    // Each page field is changed on a copy taken from XMLContent[id_num] and then
                    // stored back at the same index.
                    buffer = XMLContent[id_num];

                    buffer.lsTuningVar = new List<TuningParameter>();
                    XMLContent[id_num] = buffer;

                    for (int j = 0; j < subinfo.Count; j++)
                    {
                        strTmp = _Nodes.Item(i).ChildNodes.Item(j).Name;
                        enPageData get_PageData;
                        if (Enum.TryParse(strTmp, out get_PageData))
                        {

                            switch (get_PageData)
                            {
                                #region Page info
                                case enPageData.Pagename:
                                    buffer.strPageName = _Nodes.Item(i).ChildNodes.Item(j).InnerText;
                                    // Strips double quotes and backslashes from both ends, so a
                                    // value written as \"Main\" becomes Main.
                                    buffer.strPageName = buffer.strPageName.Trim('\"', '\\');
                                    XMLContent[id_num] = buffer;
                                    break;
                                case enPageData.PageID:
                                    // PageID and ModeID must be decimal numbers from 0 to 255, or
                                    // Byte.Parse throws.
                                    buffer.inPageID = Byte.Parse(_Nodes.Item(i).ChildNodes.Item(j).InnerText);
                                    XMLContent[id_num] = buffer;
                                    break;
                                case enPageData.ModeID://when switch mode , it should refresh GRID
                                    buffer.inModeID = Byte.Parse(_Nodes.Item(i).ChildNodes.Item(j).InnerText);
                                    XMLContent[id_num] = buffer;
                                    break;
                                case enPageData.Start_Address:
                                    // Start_Address is always read as hex, with or without the 0X
                                    // prefix, so "1000" and "0X1000" both give 4096.
                                    strTmp = _Nodes.Item(i).ChildNodes.Item(j).InnerText.ToUpper().Replace("0X", "");
                                    buffer = XMLContent[id_num];
                                    buffer.inStartAddr = UInt32.Parse(strTmp, System.Globalization.NumberStyles.AllowHexSpecifier);
                                    XMLContent[id_num] = buffer;
                                    break;
                                #endregion
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Any tag that is not a page field is taken as a parameter node. Its
                            // tag name (strTmp) becomes the parameter's group, and config_num
                            // counts parameters within this page only.
                            XmlNodeList SubLsr = _Nodes.Item(i).ChildNodes.Item(j).ChildNodes;
                            Fill_SubNode(SubLsr, id_num, ref config_num, ref XMLContent, page2GroupEn, strTmp);
                        }
                    }
                }
            }

            // page2group overwrites its argument before reading it, so passing the last page's
            // buffer only supplies a scratch variable. page2group reads lsXML directly, so
            // grouping assumes XMLContent is LocalVariable.TuningVar.lsXML, as in vbDecodePTL.
            if (page2GroupEn)
                page2group(buffer);

            return RetSuc;
        }

        /// <summary>
        /// First appends one empty entry per group and mode to lsGroup, named after the group, at
        /// index group*inFWSupportModes+mode; lsGroup must be empty beforehand for these indexes to
        /// hold. It then walks every page and mode in order and appends each parameter to the list
        /// of its group for the same mode. The group entry's inModeID is copied from the source
        /// page.
        /// </summary>
        public void page2group(XML_DATA XMLBuffer)
        {
            int inStrCount = 0;
            int inDesCount = 0;
            int inTotalModes = LocalVariable.TuningVar.inFWSupportModes;
            // The page count is taken as the last lsXML entry's PageID. This works when PageIDs
            // run from 1 to N and entries are stored page by page, mode by mode. For example, 2
            // pages and 3 modes give 6 entries, and the last PageID is 2.
            int inTotalPages = LocalVariable.TuningVar.lsXML[LocalVariable.TuningVar.lsXML.Count - 1].inPageID;
            int[] GroupNameCount = new int[LocalVariable.TuningVar.lsXMLGroups.Count * inTotalModes];

            for (int i = 0; i < LocalVariable.TuningVar.lsXMLGroups.Count; i++)
            {
                for (int j = 0; j < inTotalModes; j++)
                {
                    inStrCount = i * LocalVariable.TuningVar.inFWSupportModes + j;
                    LocalVariable.TuningVar.lsGroup.Add(new XML_DATA());
                    XMLBuffer = LocalVariable.TuningVar.lsGroup[inStrCount];
                    XMLBuffer.lsTuningVar = new List<TuningParameter>();
                    XMLBuffer.strPageName = LocalVariable.TuningVar.lsXMLGroups[i].ToString();
                    LocalVariable.TuningVar.lsGroup[inStrCount] = XMLBuffer;
                }
            }
            for (int i = 0; i < inTotalPages; i++)
            {
                for (int j = 0; j < inTotalModes; j++)
                {
                    inStrCount = i * LocalVariable.TuningVar.inFWSupportModes + j;
                    for (int k = 0; k < LocalVariable.TuningVar.lsXML[inStrCount].lsTuningVar.Count; k++)
                    {
                        for (int m = 0; m < LocalVariable.TuningVar.lsXMLGroups.Count; m++)
                        {
                            if (LocalVariable.TuningVar.lsXML[inStrCount].lsTuningVar[k].strGroup == LocalVariable.TuningVar.lsXMLGroups[m].ToString())
                            {
                                // For example, with 3 modes, group 1 in mode 2 is lsGroup[5].
                                inDesCount = m * LocalVariable.TuningVar.inFWSupportModes + j;
                                LocalVariable.TuningVar.lsGroup[inDesCount].lsTuningVar.Add(LocalVariable.TuningVar.lsXML[inStrCount].lsTuningVar[k]);
                                XMLBuffer = LocalVariable.TuningVar.lsGroup[inDesCount];
                                XMLBuffer.inModeID = LocalVariable.TuningVar.lsXML[inStrCount].inModeID;
                                LocalVariable.TuningVar.lsGroup[inDesCount] = XMLBuffer;
                                GroupNameCount[m]++;
                                break;
                            }
                        }

                    }
                }
            }

        }
        /// <summary>
        /// Keeps a shared parameter equal across modes. It takes the first three group entries
        /// named groupName, which page2group created in mode order. When their values at
        /// inSelcetCellIndex differ, all three are set to inCellValue; when they are already equal,
        /// nothing is written. It does nothing when only one mode is enabled, and otherwise needs
        /// at least three such entries.
        /// </summary>
        public void vbSysInfoUpdate(string groupName, int inSelcetCellIndex, int inCellValue)
        {
            if (LocalVariable.TuningVar.inFWEnabledModes == 1)
                return;

            List<XML_DATA> GridRange = LocalVariable.TuningVar.lsGroup.FindAll(x => x.strPageName == groupName);
            if (GridRange[0].lsTuningVar[inSelcetCellIndex].boShare)
            {
                int Mode1value = GridRange[0].lsTuningVar[inSelcetCellIndex].alValue[0];
                int Mode2value = GridRange[1].lsTuningVar[inSelcetCellIndex].alValue[0];
                int Mode3value = GridRange[2].lsTuningVar[inSelcetCellIndex].alValue[0];
                if ((Mode1value != Mode2value) || (Mode1value != Mode3value))
                {
                    GridRange[0].lsTuningVar[inSelcetCellIndex].alValue[0] = inCellValue;
                    GridRange[1].lsTuningVar[inSelcetCellIndex].alValue[0] = inCellValue;
                    GridRange[2].lsTuningVar[inSelcetCellIndex].alValue[0] = inCellValue;
                }
            }

        }
        /// <summary>
        /// The base version does nothing and returns false. WriteParams and ReadParams call these
        /// hooks through m_GBV.Globe_Multi._TuningTool_, so the behaviour comes from whichever
        /// instance is stored there.
        /// </summary>
        public virtual bool vbWriteParameter(ref string errMessage)
        {
            return false;
        }

        public virtual bool vbReadParameter(ref string errmessage)
        {
            return false;
        }

        public virtual bool SwitchTuningMode(byte mode)
        {
            return false;
        }
        /// <summary>
        /// Matches the name case-insensitively across every page and mode of lsXML and sets
        /// alValue[0] on each match. A name present in several modes therefore changes in all of
        /// them. It returns true if at least one entry matched. lsGroup values are not written
        /// here.
        /// </summary>
        public bool bfSetDataToTable(string strName, int iValue)
        {
            bool boresult = false;

            for (int i = 0; i < LocalVariable.TuningVar.lsXML.Count; i++)
            {
                for (int j = 0; j < LocalVariable.TuningVar.lsXML[i].lsTuningVar.Count; j++)
                {
                    if (LocalVariable.TuningVar.lsXML[i].lsTuningVar[j].strName.ToUpper() == strName.ToUpper())
                    {
                        LocalVariable.TuningVar.lsXML[i].lsTuningVar[j].alValue[0] = iValue;
                        boresult = true;
                    }
                }
            }

            return boresult;
        }
        /// <summary>
        /// Acts only for parameters whose group entry's inModeID equals inFWCurrentModeNumber+1, so
        /// ModeIDs count from 1 while the current mode number counts from 0. Name matching is a
        /// substring test in enum order, so a name like USB_PID_MAIN matches USB_PID.
        /// </summary>
        private bool judge_tuningItem_for_ReEnum(bool rd_para, int GroupIndex, int inCount, int PageIndex)
        {
            bool RetRecordBoolean = false;
            if (!rd_para)
            {

                // Write check: compares the current page value with the recorded text and returns
                // true when it differs. The new value is then recorded. The name must have been
                // recorded by an earlier read, or the dictionary indexer throws.
                if (LocalVariable.TuningVar.lsGroup[GroupIndex].inModeID == (LocalVariable.TuningVar.inFWCurrentModeNumber + 1))
                {
                    int inCurrentValue = LocalVariable.TuningVar.lsXML[PageIndex].lsTuningVar[inCount].alValue[0];
                    string strCurrentValue = inCurrentValue.ToString();

                    for (int index = 0; index < Enum.GetNames(typeof(en_ReEnumItem)).Length; index++)
                    {
                        if (LocalVariable.TuningVar.lsXML[PageIndex].lsTuningVar[inCount].strName.Contains(((en_ReEnumItem)index).Desc()))
                        {
                            if (strCurrentValue != m_ReEnum_Item_Dic_Record[LocalVariable.TuningVar.lsXML[PageIndex].lsTuningVar[inCount].strName])
                            {
                                RetRecordBoolean = true;
                                if (index == (int)en_ReEnumItem.USB_VID)
                                    m_bneedtoModifyINI = true;
                            }
                            m_ReEnum_Item_Dic_Record[LocalVariable.TuningVar.lsXML[PageIndex].lsTuningVar[inCount].strName] = strCurrentValue;
                            break;
                        }
                    }
                }
            }
            else
            {
                RetRecordBoolean = false;

                // Read pass: records the first value seen for each matching name. Later entries
                // with the same name keep the earlier value.
                if (LocalVariable.TuningVar.lsGroup[GroupIndex].inModeID == (LocalVariable.TuningVar.inFWCurrentModeNumber + 1))
                {

                    for (int index = 0; index < Enum.GetNames(typeof(en_ReEnumItem)).Length; index++)
                    {
                        if (LocalVariable.TuningVar.lsXML[PageIndex].lsTuningVar[inCount].strName.Contains(((en_ReEnumItem)index).Desc()))
                        {
                            if (m_ReEnum_Item_Dic_Record.ContainsKey(LocalVariable.TuningVar.lsXML[PageIndex].lsTuningVar[inCount].strName))
                                break;
                            m_ReEnum_Item_Dic_Record.Add(LocalVariable.TuningVar.lsXML[PageIndex].lsTuningVar[inCount].strName,
                                                                      LocalVariable.TuningVar.lsXML[PageIndex].lsTuningVar[inCount].alValue[0].ToString());
                            break;
                        }
                    }
                }
            }

            return RetRecordBoolean;
        }

        /// <summary>
        /// Replays page2group's walk over pages, modes, parameters and groups. GroupNameCount[mode,
        /// group] counts matches so far, so the k-th parameter of a group in a mode maps to the
        /// same lsGroup slot it was first placed in. The direction is set by _BufferType, and each
        /// parameter is also passed to the re-enumeration check.
        /// </summary>
        protected void Update_lsTuningVar(BufferType _BufferType)
        {
            int inMode = LocalVariable.TuningVar.inFWSupportModes;
            // The page count comes from the last entry's PageID, matching the count page2group
            // used.
            int inPage = LocalVariable.TuningVar.lsXML[LocalVariable.TuningVar.lsXML.Count - 1].inPageID;
            int[,] GroupNameCount = new int[LocalVariable.TuningVar.inFWSupportModes, LocalVariable.TuningVar.lsXMLGroups.Count];
            int inStrCount = 0;
            int inGroupSubCount = 0;
            bool rd_para;
            if (_BufferType != BufferType.lsGroup)
            {
                rd_para = false;
            }
            else
            {
                rd_para = true;
            }
            m_bneedtoModifyINI = false;


            // A read starts a fresh record. A write with an empty record stops with an error
            // before any value is copied, because the change checks would have nothing to compare
            // against.
            if (rd_para)
                m_ReEnum_Item_Dic_Record.Clear();
            else
            {
                if (m_ReEnum_Item_Dic_Record.Count == 0)
                {
                    string strErrorMSG_write = "";
                    if (StaticVar.g_Lang == enLangTable.En)
                    {
                        strErrorMSG_write = "Failed to write parameters!\n";
                    }
                    else
                    {
                        strErrorMSG_write = "寫參數動作出錯!\n";
                    }

                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USER_DISPLAY_MSGBOX, strErrorMSG_write, "");
                    return;
                }
            }

            for (int i = 0; i < inPage; i++)
            {
                for (int j = 0; j < inMode; j++)
                {
                    inStrCount = i * LocalVariable.TuningVar.inFWSupportModes + j;
                    for (int k = 0; k < LocalVariable.TuningVar.lsXML[inStrCount].lsTuningVar.Count; k++)
                    {
                        for (int m = 0; m < LocalVariable.TuningVar.lsXMLGroups.Count; m++)
                        {
                            if (LocalVariable.TuningVar.lsXML[inStrCount].lsTuningVar[k].strGroup ==
                                                                                                 LocalVariable.TuningVar.lsXMLGroups[m])
                            {
                                inGroupSubCount = m * LocalVariable.TuningVar.inFWSupportModes + j;
                                int GroupSubguess = GroupNameCount[j, m];
                                if (_BufferType == BufferType.lsGroup)
                                    LocalVariable.TuningVar.lsGroup[inGroupSubCount].lsTuningVar[GroupSubguess].alValue[0] =
                                                                                                    LocalVariable.TuningVar.lsXML[inStrCount].lsTuningVar[k].alValue[0];
                                if (_BufferType == BufferType.lsXML)
                                    LocalVariable.TuningVar.lsXML[inStrCount].lsTuningVar[k].alValue[0] =
                                                                                                    LocalVariable.TuningVar.lsGroup[inGroupSubCount].lsTuningVar[GroupSubguess].alValue[0];
                                GroupNameCount[j, m]++;
                                break;
                            }


                        }

                        // Runs for every parameter after the group search, using the group index
                        // of the most recent match.
                        m_bneedtoReEnum |= judge_tuningItem_for_ReEnum(rd_para, inGroupSubCount, k, inStrCount);

                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// The touch-mode switch runs after the read whether the read succeeded or not.
        /// </summary>
        public bool ReadParams(ref string errMessage)
        {


            bool RetSuc = false;
            //This tools just use in not-touch mode
           RetSuc=  m_GBV.Globe_Multi._TuningTool_.vbReadParameter(ref errMessage);
           m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.DebugMode, Command._SWITCH.Dis);
           
    
            return RetSuc;
        }

        /// <summary>
        /// Dispatches to the instance stored in the shared globals, which may override
        /// vbWriteParameter; no mode switch follows a write.
        /// </summary>
        public bool WriteParams(ref string errMessage)
        {
            

            bool RetSuc = false;
            RetSuc = m_GBV.Globe_Multi._TuningTool_.vbWriteParameter(ref errMessage);

            return RetSuc;
        }


    }
}
