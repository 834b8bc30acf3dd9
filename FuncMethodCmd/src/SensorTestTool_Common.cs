/*
 * Loads a sensor-test INI profile into shared state and per-item test settings, then runs a test
 * pass on a BackgroundWorker and reports the result to the main form. vfLoadProfile either reads
 * values from the INI file and mirrors them into CommonExt.StaticVar, or copies them back from
 * StaticVar for other ReadFrom modes. MainEntry attaches either sensortest_start or Start_Test as
 * the worker body. Start_Test calls Start_Test_Init, then Get_IC_InformationOnline, then
 * RunTest_Function_Core. Each failure raises LocalVariable.VarSenTest_Multi.iTotalFailCounts,
 * which the completion handler later uses to update pass/fail totals and choose which messages to
 * send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel;

using ThirdPartyTools;
using CommonExt;

namespace FuncMethodCmd
{
    public partial class SensorTestTool : MyTest
    {
        #region Init

        /// <summary>
        /// Fills ArrTestResult, lsMainSetting and the per-device fields in
        /// LocalVariable.VarSenTest_Multi. With ReadFrom File_Path every value comes from the INI
        /// and is also stored in CommonExt.StaticVar. Otherwise the warnings, interface, protocol
        /// version and item specs are taken from StaticVar, so an earlier File_Path load must
        /// already have filled it.
        /// </summary>
        public void vfLoadProfile(CommonExt.enReadFrom ReadFrom, string strPath)
        {
            // When the profile is missing, a default one is generated and strProfileAbsolutePath
            // is used instead, so the INI reader below opens that path rather than the missing
            // one.
            if (!File.Exists(strPath))
            {
                GenerateDefaultProfile();
                //可能副檔名改了
                strPath = LocalVariable.VarSenTest_Multi.strProfileAbsolutePath;
            }
            // The reader is built for both modes because some reads below, such as Checkbox specs,
            // use it whatever ReadFrom is.
            INI_Tool LoadIni = new INI_Tool(strPath);
            if (CommonExt.enReadFrom.File_Path == ReadFrom)
            {
                // The second argument makes StreamReader detect the encoding from a byte order
                // mark.
                using (StreamReader MyIniFile = new StreamReader(strPath, true))
                {
                    // The raw lines are kept so that later section-visibility checks can search
                    // for exact "[name]" header lines.
                    CommonExt.StaticVar.lsBuf = MyIniFile.ReadToEnd().Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                    MyIniFile.Close();
                }
                CommonExt.StaticVar.lsFPC_Warning.Clear();
                // The list holds the pick-up, put-down and change-connector texts, in that order.
                // Each falls back to its English default when the key is absent.
                CommonExt.StaticVar.lsFPC_Warning.Add(LoadIni.IniReadValue_Unicode("Fixture_Tip", "Message_PickUp", "Please pick up Fixture"));
                CommonExt.StaticVar.lsFPC_Warning.Add(LoadIni.IniReadValue_Unicode("Fixture_Tip", "Message_Put", "Please put down Fixture"));
                CommonExt.StaticVar.lsFPC_Warning.Add(LoadIni.IniReadValue_Unicode("Fixture_Tip", "Message_Change", "Please change connector and click OK"));
                BlinkTimer = LoadIni.IniReadInt("Fixture_Tip", "Blink_Timer", 300);

                LocalVariable.Var_Multi.DevPanelInfo.MCU = LoadIni.IniReadValue("IC_Verify", "IC_Type", "");
                // The IC type read from the INI is passed through m_Flow's conversion before it is
                // stored.
                LocalVariable.Var_Multi.DevPanelInfo.MCU = m_GBV_globe.m_Flow.ILIxxxx_To_ILIxxxxS(LocalVariable.Var_Multi.DevPanelInfo.MCU);
                // Defaults to "DEF". The Enum.Parse call further down throws ArgumentException if
                // this text names no DEV_INTERFACE_TYPE member.
                CommonExt.StaticVar.strInterface = LoadIni.IniReadValue("IC_Verify", "Interface", "DEF");
                string strProtocolVersion = LoadIni.IniReadValue("System", "ProtocolVersion", "");
                if (string.IsNullOrEmpty(strProtocolVersion))
                {
                    // An empty or missing ProtocolVersion becomes Version 0.0 instead of being
                    // parsed.
                    CommonExt.StaticVar.INI_ProtocolVersion = new Version();
                }
                else
                {
                    CommonExt.StaticVar.INI_ProtocolVersion = strProtocolVersion.HexStringToVer();
                }
                // Every main setting must already have its section in INI_Contents and its key
                // inside that section. A missing section throws KeyNotFoundException, and a
                // missing key gives FindIndex -1, so the indexer throws.
                foreach (CommonExt.MultiSenTest_VAR.MainSetting ini in lsMainSetting)
                {
                    string section = ini.strName;
                    string setting = ini.strKey;
                    string defaultValue = ini.strDefault;
                    List<CommonExt.MultiSenTest_VAR.MainSetting> vars = CommonExt.StaticVar.INI_Contents[section];
                    int findindex = vars.FindIndex(x => x.strKey == ini.strKey);
                    // The entry is copied out, given its new strValue, and written back at the
                    // same index, so the list in INI_Contents holds the updated value.
                    CommonExt.MultiSenTest_VAR.MainSetting temp = vars[findindex];
                    temp.strValue = LoadIni.IniReadValue(section, setting, defaultValue);
                    vars[findindex] = temp;
                    CommonExt.StaticVar.INI_Contents[section] = vars;
                }
            }
            // These copies run in both modes, so the per-device variables always mirror the
            // StaticVar values.
            LocalVariable.VarSenTest_Multi.lsFPC_Warning.Clear();
            LocalVariable.VarSenTest_Multi.lsFPC_Warning.AddRange(CommonExt.StaticVar.lsFPC_Warning);
            LocalVariable.VarSenTest_Multi.BlinkTimer = BlinkTimer;
            m_GBV_globe.TestInterface = (CommonExt.DEV_INTERFACE_TYPE)Enum.Parse(typeof(CommonExt.DEV_INTERFACE_TYPE), CommonExt.StaticVar.strInterface);
            LocalVariable.VarSenTest_Multi.INI_ProtocolVersion = CommonExt.StaticVar.INI_ProtocolVersion;
            // This runs after INI_ProtocolVersion is stored and before the item loop, which
            // compares Protocol_VerNum against AP_603.
            UpdateProtocolInfo();
            int inCount = 0;
            // Replaces each lsMainSetting entry with the INI_Contents entry that has the same
            // section and key, so it carries the strValue filled above. Find returns the default
            // value when no key matches.
            while (inCount < lsMainSetting.Count)
            {
                lsMainSetting[inCount] = CommonExt.StaticVar.INI_Contents[lsMainSetting[inCount].strName].Find(x => x.strKey == lsMainSetting[inCount].strKey);
                inCount++;
            }
            // Looping over a copy of the keys lets the body write entries back into ArrTestResult
            // while the loop runs.
            foreach (CommonExt.TestItemNameDefine arrTestInside in new List<CommonExt.TestItemNameDefine>(ArrTestResult.Keys))
            {
                CommonExt.MultiSenTest_VAR.TestStatus DetailItem = ArrTestResult[arrTestInside];
                string strTestItemNameInside = DetailItem.strTestItemName;
                string iniFormat = string.Format("[{0}]", strTestItemNameInside);
                // An item is visible only if a line exactly equal to its header exists. For
                // example, a test named Short needs a line "[Short]" with no extra spaces.
                DetailItem.bTestitemVisible = CommonExt.StaticVar.lsBuf.IndexOf(iniFormat) == -1 ? false : true;

                if (DetailItem.bTestitemVisible == true)
                {
                    // On protocol versions below AP_603, the Pressure item is hidden and disabled,
                    // and its specs are not read. The continue also skips the StaticVar update at
                    // the end of the loop.
                    if (string.Equals(strTestItemNameInside, Judgement.ReturnTestName(CommonExt.TestItemNameDefine.Pressure)) && LocalVariable.Var_Multi.Protocol_VerNum < CommonExt.Ver.AP_603)
                    {
                        DetailItem.bEnable = false;
                        DetailItem.bTestitemVisible = false;
                        ArrTestResult[arrTestInside] = DetailItem;
                        continue;
                    }
                    // The Protocol item is always enabled when reading from file. Any other item
                    // needs Enable=true in its own section, and defaults to disabled.
                    if (CommonExt.enReadFrom.File_Path == ReadFrom)
                        DetailItem.bEnable = string.Equals(strTestItemNameInside, Judgement.ReturnTestName(CommonExt.TestItemNameDefine.Protocol)) || LoadIni.IniReadBool(strTestItemNameInside, "Enable", false);
                    else
                        DetailItem.bEnable = CommonExt.StaticVar.ArrTestResult[arrTestInside].bEnable;
                    // Each SPEC entry is copied into StructSpec, changed, and stored back at the
                    // end of this loop body.
                    for (int j = 0; j < DetailItem.SPEC.Count; j++)
                    {
                        CommonExt.MultiSenTest_VAR._SPEC_ StructSpec = DetailItem.SPEC[j];
                        // The painting test stores an Edit spec as an option index and also has a
                        // list of drawing-line settings. Every other item is handled by ShowType
                        // in the switch below.
                        if (arrTestInside == CommonExt.TestItemNameDefine.enPaintingTest)
                        {
                            if (StructSpec.ShowType == CommonExt.enSPECShowType.Edit)
                            {
                                if (CommonExt.enReadFrom.File_Path == ReadFrom)
                                {
                                    // strDataFormat lists the allowed options separated by ';'.
                                    // The cell gets the option's position, compared
                                    // case-insensitively, or "-1" when nothing matches. For
                                    // example, with "False;True" and a bool read as true, Readed
                                    // is "True" and the cell becomes "1".
                                    List<string> strLines = StructSpec.strDataFormat.Split(new char[] { ';' }).ToList();
                                    string Readed = "";
                                    if (CommonExt.enSPECFormat._Bool == StructSpec.Format)
                                    {
                                        StructSpec.bTestEn = LoadIni.IniReadBool(strTestItemNameInside, StructSpec.Name, false);
                                        Readed = StructSpec.bTestEn.ToString();
                                    }
                                    else
                                    {
                                        Readed = LoadIni.IniReadValue(strTestItemNameInside, StructSpec.Name);
                                    }
                                    StructSpec.dtValue.Rows[0][0] = strLines.FindIndex(x => x.ToUpper() == Readed.ToUpper()).ToString();
                                }
                                else
                                {
                                    StructSpec.dtValue = CommonExt.StaticVar.ArrTestResult[arrTestInside].SPEC[j].dtValue;
                                }
                            }
                            // Drawing-line keys are read from a section named after the spec
                            // itself, not from the test item's section.
                            for (int iCounter = StructSpec.lsDrawingSpec.Count, k = 0; k < iCounter; k++)
                            {
                                CommonExt.MultiSenTest_VAR.LineTestSetting DrawingSpec = StructSpec.lsDrawingSpec[k];

                                if (CommonExt.enReadFrom.File_Path == ReadFrom)
                                {
                                    // "NULL" serves as the missing-key marker, so a key whose
                                    // stored text is literally NULL is also treated as absent.
                                    string readback = LoadIni.IniReadValue(StructSpec.Name, DrawingSpec.Name, "NULL");
                                    if (readback == "NULL")
                                    {
                                        // A hex default is normalised to 0x plus six uppercase
                                        // digits. For example, "0xff" becomes "ff", which parses
                                        // to 255 and is written back as "0x0000FF". A default that
                                        // is not valid hex makes int.Parse throw FormatException.
                                        if (DrawingSpec.ValueFormat == CommonExt.enSPECFormat._Hex)
                                        {
                                            int temp = int.Parse(DrawingSpec.strDefaultValue.ToLower().Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
                                            readback = string.Format("0x{0:X6}", temp);
                                        }
                                        else
                                        {
                                            readback = DrawingSpec.strDefaultValue;
                                        }
                                    }
                                    // The value read is stored back into strDefaultValue, so from
                                    // here on that field holds the current setting, not the
                                    // built-in default.
                                    DrawingSpec.strDefaultValue = readback;
                                    StructSpec.lsDrawingSpec[k] = DrawingSpec;
                                }
                                else
                                {
                                    StructSpec.lsDrawingSpec[k] = CommonExt.StaticVar.ArrTestResult[arrTestInside].SPEC[j].lsDrawingSpec[k];
                                }
                            }
                        }
                        else
                        {
                            switch (StructSpec.ShowType)
                            {
                                case CommonExt.enSPECShowType.Checkbox:
                                    {
                                        // Checkbox values come from the INI even when ReadFrom is
                                        // not File_Path.
                                        StructSpec.bTestEn = LoadIni.IniReadBool(strTestItemNameInside, StructSpec.Name, false);
                                        break;
                                    }
                                case CommonExt.enSPECShowType.SpecArea:
                                    {
                                        // The table list is reset first, so if IniReadAllContains
                                        // returns null, the break leaves the spec with an empty
                                        // list.
                                        StructSpec.lsDataTable_Value = new List<CommonExt.MultiSenTest_VAR._RawGolden_>();
                                        if (CommonExt.enReadFrom.File_Path == ReadFrom)
                                        {
                                            List<string> strLines = LoadIni.IniReadAllContains(StructSpec.Name);
                                            if (strLines == null) { break; }
                                            foreach (string Line in strLines)
                                            {
                                                // Any line that contains '#' anywhere is skipped
                                                // completely.
                                                if (Line.IndexOf("#") == -1)
                                                {
                                                    // A line is one table row of ';'-separated cells,
                                                    // each in the form value,max,min,flags. For example,
                                                    // "10,20,5,1;" adds Value 10, Max 20, Min 5 and
                                                    // flags 1. The empty text after the trailing ';' is
                                                    // ignored.
                                                    string[] strValues = Line.Split(new char[] { ';' });
                                                    CommonExt.MultiSenTest_VAR._RawGolden_ PerLineLimitation = new CommonExt.MultiSenTest_VAR._RawGolden_();
                                                    PerLineLimitation.MaxValue = new List<string>();
                                                    PerLineLimitation.Value = new List<string>();
                                                    PerLineLimitation.MinValue = new List<string>();
                                                    PerLineLimitation._DefineFunc_ = new List<CommonExt.MultiSenTest_VAR._DefineFunction>();
                                                    foreach (string value in strValues)
                                                    {
                                                        if (!string.IsNullOrEmpty(value))
                                                        {
                                                            string[] parse = value.Split(new char[] { ',' });
                                                            // Cells with fewer than four comma-separated fields
                                                            // are dropped, so that row gets fewer columns.
                                                            if (parse.Length > 3)
                                                            {
                                                                PerLineLimitation.Value.Add(parse[0]);
                                                                PerLineLimitation.MaxValue.Add(parse[1]);
                                                                PerLineLimitation.MinValue.Add(parse[2]);
                                                                int setting = 0;
                                                                // If the flags field does not parse, setting stays 0
                                                                // and no function bits are set.
                                                                int.TryParse(parse[3], out setting);
                                                                CommonExt.MultiSenTest_VAR._DefineFunction tempStruct = new CommonExt.MultiSenTest_VAR._DefineFunction();
                                                                // All enDefineFunction members are visited, but only
                                                                // NodeTest_En sets a field. Its mask comes from
                                                                // GetEnumDescription_Bit(0). For example, with a
                                                                // mask of 0x1, flags 1 or 3 enable node testing and
                                                                // flags 2 does not.
                                                                foreach (CommonExt.enDefineFunction emum in (CommonExt.enDefineFunction[])Enum.GetValues(typeof(CommonExt.enDefineFunction)))
                                                                {
                                                                    int value_temp = (int)emum.GetEnumDescription_Bit(0);
                                                                    if (emum == CommonExt.enDefineFunction.NodeTest_En)
                                                                    {
                                                                        tempStruct.bNodeTest_En = (setting & value_temp) != 0x0;
                                                                    }
                                                                }
                                                                PerLineLimitation._DefineFunc_.Add(tempStruct);
                                                            }
                                                        }
                                                    }
                                                    StructSpec.lsDataTable_Value.Add(PerLineLimitation);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            StructSpec.lsDataTable_Value = CommonExt.StaticVar.ArrTestResult[arrTestInside].SPEC[j].lsDataTable_Value;
                                        }
                                        break;
                                    }
                                case CommonExt.enSPECShowType.Edit:
                                    {
                                        if (CommonExt.enReadFrom.File_Path == ReadFrom)
                                        {
                                            string Readed = "";
                                            // Bool specs are stored as "True" or "False", and
                                            // Integer specs as decimal text with a default of 0.
                                            // Anything else is stored as raw text with a default
                                            // of "".
                                            if (CommonExt.enSPECFormat._Bool == StructSpec.Format)
                                                Readed = LoadIni.IniReadBool(strTestItemNameInside, StructSpec.Name, false).ToString();
                                            else if (CommonExt.enSPECFormat.Integer == StructSpec.Format)
                                                Readed = LoadIni.IniReadInt(strTestItemNameInside, StructSpec.Name, 0).ToString();
                                            else
                                                Readed = LoadIni.IniReadValue(strTestItemNameInside, StructSpec.Name, "");
                                            StructSpec.dtValue.Rows[0][0] = Readed;
                                        }
                                        else
                                        {
                                            StructSpec.dtValue = CommonExt.StaticVar.ArrTestResult[arrTestInside].SPEC[j].dtValue;
                                        }
                                        break;
                                    }
                                case CommonExt.enSPECShowType.ComboBox:
                                    {
                                        if (CommonExt.enReadFrom.File_Path == ReadFrom)
                                        {
                                            // When the key is missing, the spec's own
                                            // Default_Value becomes the selection.
                                            StructSpec.ComboBoxSelect = LoadIni.IniReadValue(strTestItemNameInside, StructSpec.Name, StructSpec.Default_Value);
                                        }
                                        else
                                        {
                                            StructSpec.ComboBoxSelect = CommonExt.StaticVar.ArrTestResult[arrTestInside].SPEC[j].ComboBoxSelect;
                                        }
                                        break;
                                    }
                                case CommonExt.enSPECShowType.TextBox:
                                default:
                                    {
                                        if (CommonExt.enReadFrom.File_Path == ReadFrom)
                                        {
                                            // Specs whose name contains "Channel" are read from
                                            // [Panel_Info] rather than the item's section. The
                                            // default is the current cell formatted with
                                            // strDataFormat. For example, a format of "{0}" and a
                                            // cell holding 5 give "5". strDataFormat must
                                            // therefore be a valid format string.
                                            if ((StructSpec.Name.Contains("Channel")))
                                            {
                                                StructSpec.dtValue.Rows[0][0] = LoadIni.IniReadValue("Panel_Info", StructSpec.Name, string.Format(StructSpec.strDataFormat, StructSpec.dtValue.Rows[0][0]));
                                            }
                                            else
                                            {
                                                StructSpec.dtValue.Rows[0][0] = LoadIni.IniReadValue(strTestItemNameInside, StructSpec.Name, string.Format(StructSpec.strDataFormat, StructSpec.dtValue.Rows[0][0]));
                                            }
                                        }
                                        else
                                        {
                                            StructSpec.dtValue = CommonExt.StaticVar.ArrTestResult[arrTestInside].SPEC[j].dtValue;
                                        }
                                        break;
                                    }
                            }
                        }

                        DetailItem.SPEC[j] = StructSpec;
                    }

                }

                // Only File_Path loads update StaticVar.ArrTestResult, which other ReadFrom modes
                // then copy from.
                ArrTestResult[arrTestInside] = DetailItem;
                if (CommonExt.enReadFrom.File_Path == ReadFrom)
                    CommonExt.StaticVar.ArrTestResult[arrTestInside] = DetailItem;
            }
        }

        /// <summary>
        /// Base version returns null. Derived classes may override it to supply row headers.
        /// </summary>
        public virtual List<string> GetShortRowHeader(CommonExt.TestItemNameDefine _TestItem)
        {
            return null;
        }

        /// <summary>
        /// Base version reports no open-data result by returning false.
        /// </summary>
        protected virtual bool FPC_JudgeOpenData(CommonExt.enShortChannel chanType, int iLimit, ref List<KeyValuePair<bool, int>> Buff, ref string ReturnMsg)
        {
            return false;
        }
        public virtual void Set_PanelInfo_Var(CommonExt.enReadFrom From_)
        {
        }
        #endregion

        #region Start Test

        /// <summary>
        /// A new worker is created on every call, so handlers from earlier runs are not attached
        /// again and RunWorkerAsync never meets a worker that is still busy. When bShowWarningBox
        /// is set, the main form is asked to open its test dialog before the work starts. When the
        /// work finishes, bgwWorker_RunWorkerCompleted runs.
        /// </summary>
        public void MainEntry(CommonExt.enSensorTest SensorTestMode)
        {
            LocalVariable.VarSenTest_Multi.SensorTestMode = SensorTestMode;

            m_GBV_globe.bgwWorker = new BackgroundWorker();
            if (StaticVar.bShowWarningBox)
            {
                // tell main form create FPCOpenWarn
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, CommonExt.enWM_MSG.MP_TEST_DIALOG_MSG, (IntPtr)(int)CommonExt.enMP_TEST_DIALOG_TYPE.MP_OPEN_DIALOG, IntPtr.Zero);
            }
            if (use_commonflow)
            {
                m_GBV_globe.bgwWorker.DoWork += new DoWorkEventHandler(sensortest_start);
            }
            else
            {
                m_GBV_globe.bgwWorker.DoWork += new DoWorkEventHandler(Start_Test);
            }
            m_GBV_globe.bgwWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwWorker_RunWorkerCompleted);
            m_GBV_globe.bgwWorker.WorkerSupportsCancellation = true;
            m_GBV_globe.bgwWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Resets per-run state, and for Start_Test it also checks the report path and the device
        /// interface. It returns false on the first failure after adding text to
        /// strTotleReult_ErrCode and raising iTotalFailCounts.
        /// </summary>
        public bool Start_Test_Init(CommonExt.FunType _Act)
        {
            LocalVariable.VarSenTest_Multi.handle = IntPtr.Zero;
            if (_Act != CommonExt.FunType.Get_IC_Information)
            {
                LocalVariable.VarSenTest_Multi.handle = GenLog.SensorTest.CreateHandle();
                GenLog.SensorTest.LoadProfile(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            }
            if (_Act == CommonExt.FunType.Start_Test)
            {
                LocalVariable.VarSenTest_Multi.bRunningStatus = true;
            }
            List<CommonExt.TestItemNameDefine> strKeys = new List<CommonExt.TestItemNameDefine>(this.ArrTestResult.Keys);
            LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode = "";
            // A new dictionary discards raw data collected by the previous run.
            RawDataCollections = new Dictionary<object, double[][,]>();
            foreach (CommonExt.TestItemNameDefine key in strKeys)
            {
                CommonExt.MultiSenTest_VAR.TestStatus value = this.ArrTestResult[key];
                // Each item starts the run with a fail count of -1 and no error code.
                value.iFailCnts = -1;
                value.strErrCode = "";

                #region Reset report arrary memory
                // Report and frame tables are emptied in place, and null slots are skipped, so the
                // arrays and their table objects survive between runs.
                if (null != value.DT_ReportArr)
                {
                    for (int r = 0; r < value.DT_ReportArr.Length; ++r)
                    {
                        if (value.DT_ReportArr[r] != null)
                        {
                            value.DT_ReportArr[r].Clear();
                        }
                    }
                }
                if (null != value.DT_FramDataArr)
                {
                    for (int f = 0; f < value.DT_FramDataArr.Length; ++f)
                    {
                        if (value.DT_FramDataArr[f] != null)
                        {
                            value.DT_FramDataArr[f].Clear();
                        }
                    }
                }
                #endregion

                this.ArrTestResult[key] = value;
            }

            LocalVariable.VarSenTest_Multi.dtStartTime = DateTime.Now;
            LocalVariable.VarSenTest_Multi.iTotalFailCounts = 0;
            if (_Act == CommonExt.FunType.Start_Test)
            {
                string strFinalReportPath = GetMainSetValue("Report", "Path");
                string strReportPathRuleValue = GetMainSetValue("Report", "PathRule");
                string strStandard = enReportPathRule.Relative_Path.Desc();
                // Under the Relative_Path rule, the configured path is resolved against the tool's
                // current directory.
                if (strReportPathRuleValue == strStandard)
                {
                    strFinalReportPath = MyTool.CombineAbsolutePath(ITS_Directory.Tool_CurrentDirectory + "\\", strFinalReportPath);
                }
                LocalVariable.VarSenTest_Multi.bNoReport = false;
                // Only the drive or root of the path is checked. For example, "D:\Reports\A"
                // checks "D:\". A path that is still relative has an empty root, which
                // Directory.Exists reports as missing, so the run fails here.
                if (!Directory.Exists(Path.GetPathRoot(strFinalReportPath)))
                {
                    LocalVariable.VarSenTest_Multi.bNoReport = true;
                    LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode += "Report Path not Found!!\r\n";
                    LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                    return false;
                }
                // The read monitor is opened and the device-error flag cleared before the
                // interface check fills them in.
                m_GBV_globe.m_Flow.g_OpenReadMonitor();
                LocalVariable.VarSenTest_Multi.bIsDevErr = false;
                if (!Test_DevInterface(ref LocalVariable.VarSenTest_Multi.bIsDevErr, ref LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode))
                {
                    LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode += "Device Protocol not match!!\r\n";
                    string strLogMsg = GenLog.format_str_helper(GenLog.SensorTest.INFO_TAG.INFO_ERROR_MSG, LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode);
                    GenLog.SensorTest.UpdateLogInfo(LocalVariable.VarSenTest_Multi.handle, strLogMsg, strLogMsg.Length);
                    LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                    // A protocol mismatch is recorded as one failure on the Protocol item, which
                    // is then shown in the result grid.
                    CommonExt.MultiSenTest_VAR.TestStatus DetailItem = ArrTestResult[TestItemNameDefine.Protocol];
                    DetailItem.iFailCnts = 1;
                    ArrTestResult[TestItemNameDefine.Protocol] = DetailItem;
                    this.vfTestDataGridShowResult(CommonExt.FunType.Start_Test, TestItemNameDefine.Protocol, LocalVariable.VarSenTest_Multi.iTotalFailCounts, false);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs exePath without a window and collects everything it prints on standard output. It
        /// returns true only when the exit code is 0.
        /// </summary>
        private bool RunProcess(string exePath, string argument)
        {
            System.Diagnostics.Process _Process = new System.Diagnostics.Process();
            _Process.StartInfo.FileName = exePath;
            _Process.StartInfo.Arguments = argument;

            _Process.StartInfo.UseShellExecute = false;    // 是否使用操作系统shell启动
            _Process.StartInfo.CreateNoWindow = true;     // 不显示程序窗口
            _Process.StartInfo.RedirectStandardOutput = true;
            _Process.StartInfo.RedirectStandardInput = true;

            _Process.Start();

            _Process.StandardInput.AutoFlush = true;

            string result1 = null;
            // Standard output is drained before WaitForExit, because a child blocked on a full
            // output pipe would otherwise never exit.
            while (!_Process.StandardOutput.EndOfStream)
            { 
                result1 += _Process.StandardOutput.ReadLine() + Environment.NewLine;
            }

            _Process.WaitForExit();  // 等待程序执行完退出进程
            // The captured output overwrites ReadCsv.txt in the current directory. If nothing was
            // printed, result1 is null and only a line break is written.
            using (StreamWriter SW = new StreamWriter(string.Format("{0}\\ReadCsv.txt", Environment.CurrentDirectory)))
            {
                SW.WriteLine(result1);
            }
            if (_Process.ExitCode != 0)
                return false;
            return true;
        }

        /// <summary>
        /// Worker body for the non-common flow. If setup fails, it returns without setting Cancel,
        /// so the completion handler sees an uncancelled run with the failure already counted. A
        /// failed IC information read counts one failure and cancels. Otherwise the core test
        /// decides the count through its result and decides cancellation through _break.
        /// </summary>
        private void Start_Test(object sender, DoWorkEventArgs e)
        {
            if (!this.Start_Test_Init(CommonExt.FunType.Start_Test))
            {
                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode, LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode.Length);
                //used to it go finishtest , or it will be error 
                return;
            }

            if (!Get_IC_InformationOnline())
            {
                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                e.Cancel = true;
                return;
            }
            bool _break = false;
            if (!RunTest_Function_Core(FunType.Start_Test, string.Empty, ref _break))
                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
            e.Cancel = _break;

        }
        #endregion

        #region Finish 

        private void bgwWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs _event)
        {
            // An exception thrown in DoWork arrives here as Error and is counted as one more
            // failure, with its message added to the error text.
            if (_event.Error != null)
            {
                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode += _event.Error.Message + "\r\n";
            }
            // The same use_commonflow flag that chose the worker body picks the matching finish
            // routine.
            if (use_commonflow)
            {
                Commonflow_Finish_Test(_event.Cancelled);
            }
            else
            {
                this.Finish_Test(CommonExt.FunType.Start_Test, _event.Cancelled);
            }
        }

        /// <summary>
        /// Adds this run to the total, pass and fail counters based on iTotalFailCounts, then sends
        /// Finish_Test with the selected device index and the collected error text.
        /// </summary>
        private void Commonflow_Finish_Test(bool Cancelled)
        {
            LocalVariable.VarSenTest_Multi.AllTestCount.iTotalCounts++;
            if (LocalVariable.VarSenTest_Multi.iTotalFailCounts == 0)
                LocalVariable.VarSenTest_Multi.AllTestCount.iPassCounts++;
            else
                LocalVariable.VarSenTest_Multi.AllTestCount.iFailCounts++;

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, CommonExt.enWM_MSG.Finish_Test, (IntPtr)m_iSelectedDev, LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode);

            // At most one of these actions is sent. On failure, FailStop takes priority over
            // FailClose. PassClose applies only when nothing failed.
            if (LocalVariable.VarSenTest_Multi.iTotalFailCounts > 0 && StaticVar.bTestAllDone_FailStop)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, CommonExt.enWM_MSG.Click_Button, "", "FAIL");
            }
            else if (LocalVariable.VarSenTest_Multi.iTotalFailCounts > 0 && StaticVar.bTestAllDone_FailClose)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, CommonExt.enWM_MSG.Close_Dialog, IntPtr.Zero, IntPtr.Zero);
            }
            else if (LocalVariable.VarSenTest_Multi.iTotalFailCounts == 0 && StaticVar.bTestAllDone_PassClose)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, CommonExt.enWM_MSG.Close_Dialog, IntPtr.Zero, IntPtr.Zero);
            }
            // Closes the test dialog that MainEntry opened under the same bShowWarningBox setting.
            if (StaticVar.bShowWarningBox)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, CommonExt.enWM_MSG.MP_TEST_DIALOG_MSG, (IntPtr)(int)CommonExt.enMP_TEST_DIALOG_TYPE.MP_CLOSE_DIALOG, IntPtr.Zero);
            }

            string ReadCsvExe = "ReadCsv.exe";
            // ReadCsv.exe is looked up relative to the current directory and runs only when the
            // CSV settings file also exists. It receives the final report path as its argument,
            // and a non-zero exit shows an error dialog.
            if (File.Exists(ITS_Directory.CsvSetting))
            {
                if (File.Exists(ReadCsvExe))
                {
                    if (!RunProcess(ReadCsvExe, LocalVariable.VarSenTest_Multi.strFinalReportPath))
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.Message_Dialog, "Error", "Running ReadCsv.exe has some problems");
                    }
                }
            }
        }
        #endregion
    }
}
