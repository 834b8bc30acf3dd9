/*
 * Builds the per-test-item spec lists that drive a sensor test run, and can rebuild those settings
 * from a saved text report instead of a profile. AddTestItemAttributes appends one spec entry
 * whose storage (flag, table, option list or image rows) depends on its show type.
 * ResetAllTestContains registers the items, resets the item list and results, and sets the run
 * conditions. It then either fills settings from the report or reloads the profile, and finally
 * reads the panel channel counts. LoadReport must run first on the report path: it splits the file
 * into header lines (_ReportInfo) and per-item blocks (_Report), which LoadReportHeader and
 * ReportToDict read. TestItem_GridInitial_Core lists the enabled, visible items and numbers their
 * test sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Collections.Concurrent;

// Shared
using CommonExt;
using ThirdPartyTools;
using FuncMethodCmd.Tools;
using FuncMethodCmd.Tools.ProcessorTools;

namespace FuncMethodCmd
{
    public partial class SensorTestTool
    {
        /// <summary>
        /// Appends a new _SPEC_ to ListSpec, fills it, and writes it back to the last index. The
        /// cast applied to _DefaultValue depends on ShowType: Boolean and Checkbox need a bool, and
        /// an Int TextBox needs an int. The wrong boxed type throws InvalidCastException. DataMax
        /// and DataMin default to 0 and are stored unchanged in dMax and dMin.
        /// </summary>
        public void AddTestItemAttributes(ref List<MultiSenTest_VAR._SPEC_> ListSpec, object strName, object _DefaultValue, string DataFormat, enSPECShowType ShowType, enSPECFormat Format, enSPECVisible bVisible, int DataMax = 0, int DataMin = 0)
        {
            ListSpec.Add(new MultiSenTest_VAR._SPEC_() { });
            // If _SPEC_ is a value type, Last returns a copy, so the assignment at the end of the
            // method is what stores the changes in the list.
            MultiSenTest_VAR._SPEC_ ParameterBuffer = ListSpec.Last<MultiSenTest_VAR._SPEC_>();
            // A null strName throws here, because GetType is called before any null check.
            if (strName.GetType().Name.ToUpper() == "STRING")
            {
                ParameterBuffer.Name = (string)strName;
            }
            else
            {
                ParameterBuffer.Name = strName.ToString();
            }
            ParameterBuffer.ShowType = ShowType;
            switch (ShowType)
            {
                case enSPECShowType.Boolean:
                case enSPECShowType.Checkbox:
                    ParameterBuffer.bTestEn = (bool)_DefaultValue;
                    break;
                case enSPECShowType.Image:
                    ParameterBuffer.lsDataTable_Value = new List<MultiSenTest_VAR._RawGolden_>();
                    break;
                case enSPECShowType.Lab:
                    ParameterBuffer.dtValue = new DataTable();
                    ParameterBuffer.dtValue.Columns.Add("Value", typeof(string));
                    // A Lab default must be a string or a boxed int; any other type fails the int
                    // cast.
                    if (_DefaultValue.GetType().Name.ToUpper() == "STRING")
                    {
                        ParameterBuffer.dtValue.Rows.Add((string)_DefaultValue);
                    }
                    else
                    {
                        ParameterBuffer.dtValue.Rows.Add((int)_DefaultValue);
                    }
                    break;
                case enSPECShowType.TextBox:
                    ParameterBuffer.dtValue = new DataTable();
                    // Only enSPECFormat.Int gives an int column; every other format keeps the
                    // default as an untyped object in a string column.
                    if (Format == enSPECFormat.Int)
                    {
                        ParameterBuffer.dtValue.Columns.Add("Value", typeof(int));
                        ParameterBuffer.dtValue.Rows.Add((int)_DefaultValue);
                    }
                    else
                    {
                        ParameterBuffer.dtValue.Columns.Add("Value", typeof(string));
                        ParameterBuffer.dtValue.Rows.Add(_DefaultValue);
                    }
                    break;
                case enSPECShowType.ComBox:
                    // The options come from DataFormat split on ';'. For example "A;B;C" gives
                    // three entries, and a trailing ';' adds an empty option.
                    ParameterBuffer.lsComBox = DataFormat.Split(';').ToArray<string>();
                    // An enum default is stored by its member name, so it can be matched against
                    // the option texts.
                    if (_DefaultValue is Enum)
                    {
                        ParameterBuffer.Default_Value = _DefaultValue.ToString();
                    }
                    else
                    {
                        ParameterBuffer.Default_Value = (string)_DefaultValue;
                    }
                    break;
                default:
                    // Edit and the kinds the profile loader has no case of its own for are read
                    // and written as text in dtValue (vfLoadProfile), starting from the default.
                    ParameterBuffer.dtValue = new DataTable();
                    ParameterBuffer.dtValue.Columns.Add("Value", typeof(string));
                    ParameterBuffer.dtValue.Rows.Add(_DefaultValue == null ? "" : _DefaultValue.ToString());
                    break;
            }
            ParameterBuffer.strDataFormat = DataFormat;
            ParameterBuffer.dMax = DataMax;
            ParameterBuffer.dMin = DataMin;
            ParameterBuffer.Format = Format;
            ParameterBuffer.Visible = bVisible;

            // Stores the filled copy back at the slot that was appended above.
            ListSpec[ListSpec.Count - 1] = ParameterBuffer;
        }

        /// <summary>
        /// Steps run in a fixed order: register items, load main-setting key names, reset the item
        /// list and results, set the run conditions, then fill values. Messages are appended to
        /// ErrMsg, never replacing it. In report mode the return value is the result of
        /// LoadReportHeader alone, so it replaces a false set by the key-name check.
        /// </summary>
        public bool ResetAllTestContains(enReadFrom ReadFrom, ref string ErrMsg)
        {
            bool bResult_Status = true;

            //Create Spec for each test item.
            RegeistTestFunc();

            if (!Load_MainSetting_KeyNames(ReadFrom, ref this.lsMainSetting))
            {
                ErrMsg += "Profile format Error!";
                bResult_Status = false;
            }

            // The item list and result table are reset before RunTest_InitCondition, which
            // receives both of them.
            Reset_TestItemList(ref this.LocalVariable.VarSenTest_Multi.lsTestItemDefine);

            Reset_TestResult(ref ArrTestResult);

            //Set Test Flow.
            RunTest_InitCondition(ReadFrom, ArrTestResult, this.LocalVariable.VarSenTest_Multi.lsTestItemDefine);

            // fReport takes settings from the report that LoadReport already parsed. Every other
            // source reloads the profile at strProfileAbsolutePath.
            if (ReadFrom == enReadFrom.fReport)
            {
                bResult_Status = LoadReportHeader(ref ErrMsg);
            }
            else
            {
                //Load Main Setting again form current Profile.
                this.vfLoadProfile(ReadFrom, LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            }
            // The channel counts come from the Panel_Info section, which LoadReportHeader fills in
            // report mode. If the text is missing or not an integer, TryParse leaves iAA_X or
            // iAA_Y at 0.
            int.TryParse(this.GetMainSetValue("Panel_Info", enPanel_Info.XChannel.ToString()), out LocalVariable.Var_Multi.DevPanelInfo.iAA_X);
            int.TryParse(this.GetMainSetValue("Panel_Info", enPanel_Info.YChannel.ToString()), out LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);

            return bResult_Status;
        }
        /// <summary>
        /// Rebuilds DT_SensorTest with one row per test item that will run, and numbers those
        /// items. The ShowTestDetail setting is treated as True when it is missing or empty. Any
        /// text other than a bool throws in Convert.ToBoolean.
        /// </summary>
        public void TestItem_GridInitial_Core()
        {
            string strShowDetail = GetMainSetValue("OP_Mode", "ShowTestDetail");
            strShowDetail = string.IsNullOrEmpty(strShowDetail) ? "True" : strShowDetail;
            StaticVar.bSensorTestShowTestDetail = Convert.ToBoolean(strShowDetail);
            int iSequence = 0;
            DataTable_Interchange ParameterBuffer = new DataTable_Interchange();
            // One row per item the run tests (the settings window checks these items).
            LocalVariable.VarSenTest_Multi.DT_SensorTest = new DataTable { Columns = { "Test_Name" } };
            // With no item definitions the table stays empty and no sequence numbers change.
            if (LocalVariable.VarSenTest_Multi.lsTestItemDefine.Count != 0)
            {
                // These are "<name>_En" for every Uniformity sector and micro-open item. With
                // auto-generation on, they decide which Boolean specs count as enabled, in place
                // of each spec's own bTestEn.
                List<string> m_CalEnableNames = EnumTool.EnumToList<Uniformity_SectorName>().Select(x => string.Format("{0}_En", x)).ToList();
                m_CalEnableNames.AddRange(EnumTool.EnumToList<MicroOpen_TestItems>().Select(x => string.Format("{0}_En", x)).ToList());

                // Items are visited in enum order, so the sequence numbers follow that order and
                // not the order of the definitions.
                foreach (TestItemNameDefine item in EnumTool.EnumToList<TestItemNameDefine>())
                {
                    MultiSenTest_VAR.TestStatus _TestStatus = ArrTestResult[item];
                    if (!_TestStatus.bTestitemVisible)
                    {
                        continue;
                    }
                    // With auto-generation on, Key and SNR_CRC are kept even when disabled. Every
                    // other item needs bEnable in both modes.
                    if (m_AutoGen.m_setting.enable)
                    {
                        if ((item != TestItemNameDefine.Key && item != TestItemNameDefine.SNR_CRC) && !_TestStatus.bEnable)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (!_TestStatus.bEnable)
                        {
                            continue;
                        }
                    }
                    string strTestName = Judgement.ReturnTestName(item);
                    // An item is counted only if its name, as given by Judgement.ReturnTestName,
                    // matches a definition. Otherwise it gets no row and no sequence number.
                    if (LocalVariable.VarSenTest_Multi.lsTestItemDefine.Exists(x => x.Testitem_Name == strTestName))
                    {
                        LocalVariable.VarSenTest_Multi.DT_SensorTest.Rows.Add(strTestName);
                        MultiSenTest_VAR.TestControl jCol = LocalVariable.VarSenTest_Multi.lsTestItemDefine.Find(x => x.Testitem_Name == strTestName);
                        // Sequences are consecutive from 0 over the kept items only. For example,
                        // if the 1st and 3rd enum items are kept, they get 0 and 1.
                        _TestStatus.iTestSequence = iSequence;
                        // TestStatus is written back into ArrTestResult so the new sequence number
                        // is kept.
                        ArrTestResult[item] = _TestStatus;
                        ++iSequence;

                        List<MultiSenTest_VAR._SPEC_> CheckItem = _TestStatus.SPEC;
                        StringBuilder ExportItem = new StringBuilder();
                        for (int i = 0; i < CheckItem.Count; i++)
                        {
                            string _ItemName = CheckItem[i].Name;
                            // A spec whose name is a member of enPaintTestPattern is a drawing
                            // pattern, and its sub-settings live in lsDrawingSpec.
                            bool bIsPattern = Enum.IsDefined(typeof(enPaintTestPattern), _ItemName);

                            // Double loop check
                            if (bIsPattern)
                            {
                                // The pattern header needs the pattern to be visible and enabled.
                                // Its visible sub-settings are appended even when the header is
                                // not.
                                if (CheckItem[i].Visible == enSPECVisible.Visble && CheckItem[i].bTestEn)
                                {
                                    ExportItem.AppendFormat("Pattern {0}\r\n", _ItemName);
                                }
                                foreach (MultiSenTest_VAR.LineTestSetting _Setting in CheckItem[i].lsDrawingSpec)
                                {
                                    if (_Setting.Visible == enSPECVisible.Visble)
                                    {
                                        ExportItem.AppendFormat("{0} = {1}\r\n", _Setting.Name, _Setting.strDefaultValue);
                                    }
                                }
                                continue;
                            }
                            // For MICRO_OPEN and Uniformity only Boolean specs with "_En" in the
                            // name are listed. All their other specs are skipped.
                            if (item == TestItemNameDefine.MICRO_OPEN || item == TestItemNameDefine.Uniformity)
                            {
                                if (CheckItem[i].ShowType == enSPECShowType.Boolean)
                                {
                                    bool _TestEn = CheckItem[i].bTestEn;
                                    if (m_AutoGen.m_setting.enable)
                                    {
                                        _TestEn = m_CalEnableNames.Contains(CheckItem[i].Name);
                                    }
                                    if (_TestEn && CheckItem[i].Name.Contains("_En"))
                                    {
                                        ExportItem.AppendFormat("{0}\r\n", CheckItem[i].Name);
                                    }
                                }
                                continue;
                            }


                            if (CheckItem[i].Visible == enSPECVisible.Visble)
                            {
                                
                                switch (CheckItem[i].ShowType)
                                {
                                    case enSPECShowType.Lab:
                                    case enSPECShowType.TextBox:
                                        // Reads the first cell of dtValue. AddTestItemAttributes
                                        // creates that one-row table for Lab and TextBox specs.
                                        ExportItem.AppendFormat("{0} = {1}\r\n", CheckItem[i].Name, CheckItem[i].dtValue.Rows[0][0].ToString());
                                        break;
                                    case enSPECShowType.Boolean:
                                        bool bEnable = CheckItem[i].bTestEn;
                                        if (bEnable)
                                        {
                                            ExportItem.AppendFormat("{0}\r\n", CheckItem[i].Name);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }// foreach
            }
        }

        /// <summary>
        /// Same reset, with any error text thrown away.
        /// </summary>
        public bool ResetAllTestContains(enReadFrom ReadFrom)
        {
            string _out = "";

            return ResetAllTestContains(ReadFrom, ref _out);
        }

        /// <summary>
        /// Copies IC type, protocol version and panel information from the report header lines into
        /// the main settings. It then marks which items the report contains and fills their specs
        /// from each item's block. Header lines are comma-separated, and the value is the trimmed
        /// second field. A line without a comma makes the index [1] throw. The first missing
        /// keyword returns false, and nothing after it is loaded.
        /// </summary>
        private bool LoadReportHeader(ref string ErrMsg)
        {
            int FindIndex;
            string strTmp;
            strTmp = "";

            FindIndex = this._ReportInfo.FindIndex(x => x.Contains("IC Type"));
            if (FindIndex == -1)
            {
                ErrMsg += "IC Type not found!";
                return false;
            }
            strTmp = this._ReportInfo[FindIndex].Split(',')[1].Trim();
            SetMainSetValue("IC_Verify", "IC_Type", strTmp);


            FindIndex = this._ReportInfo.FindIndex(x => x.Contains("ProtocolVersion"));
            if (FindIndex == -1)
            {
                ErrMsg += "ProtocolVersion not found!";
                return false;
            }
            strTmp = this._ReportInfo[FindIndex].Split(',')[1].Trim();
            SetMainSetValue("System", "ProtocolVersion", strTmp);


            string _ReportKeyword = "";

            strTmp = "";

            // Only the six panel fields in the switch are read. Other enPanel_Info members go to
            // the next value through continue and are not written.
            foreach (enPanel_Info item in EnumTool.EnumToList<enPanel_Info>())
            {
                FindIndex = -1;
                switch (item)
                {
                    case enPanel_Info.XChannel:
                        // The second comma field holds two space-separated name:value pairs. "X:20
                        // Y:12" gives 20 for XChannel and 12 for YChannel. Only the part after each colon
                        // is kept, and the pairs must be split by a single space.
                        _ReportKeyword = "IC Channel";
                        FindIndex = this._ReportInfo.FindIndex(x => x.Contains(_ReportKeyword));
                        if (FindIndex != -1)
                        {
                            strTmp = this._ReportInfo[FindIndex].Split(',')[1].Trim();
                            string _tmp = strTmp.Split(' ')[0];
                            strTmp = _tmp.Split(':')[1].Trim();
                        }
                        break;
                    case enPanel_Info.YChannel:
                        _ReportKeyword = "IC Channel";
                        FindIndex = this._ReportInfo.FindIndex(x => x.Contains(_ReportKeyword));
                        if (FindIndex != -1)
                        {
                            strTmp = this._ReportInfo[FindIndex].Split(',')[1].Trim();
                            string _tmp = strTmp.Split(' ')[1];
                            strTmp = _tmp.Split(':')[1].Trim();
                        }
                        break;
                    case enPanel_Info.Panel_Code:
                    case enPanel_Info.Panel_GenerationFilter:
                    case enPanel_Info.Panel_MaterialName:
                    case enPanel_Info.Panel_ProductsSuppliers:
                        // These four fields use their own enum name as the keyword. For example,
                        // Panel_Code is read from the first line that contains "Panel_Code".
                        _ReportKeyword = item.ToString();
                        FindIndex = this._ReportInfo.FindIndex(x => x.Contains(_ReportKeyword));
                        if (FindIndex != -1)
                        {
                            strTmp = this._ReportInfo[FindIndex].Split(',')[1].Trim();
                        }
                        break;
                    default:
                        continue;
                }
                // Any of the six panel fields not found stops the load with that keyword in the
                // message.
                if (FindIndex == -1)
                {
                    ErrMsg += string.Format("{0} not found!", _ReportKeyword);
                    return false;
                }
                SetMainSetValue("Panel_Info", item.ToString(), strTmp);
            }
            // Looping over a copied key list lets the loop assign ArrTestResult[Index] without
            // enumerating the collection it writes to.
            List<TestItemNameDefine> _lskeys = new List<TestItemNameDefine>(ArrTestResult.Keys);

            foreach (TestItemNameDefine Index in _lskeys)
            {
                MultiSenTest_VAR.TestStatus ParameterBuffer = ArrTestResult[Index];
                // An item is visible only when the report has a block for it. Items missing from
                // the report keep their previous bEnable.
                ParameterBuffer.bTestitemVisible = _Report.ContainsKey(Index);
                if (ParameterBuffer.bTestitemVisible)
                {
                    // Noise_Idle is hidden and disabled when the protocol version is below AP_603,
                    // even if the report has it.
                    if (Index == TestItemNameDefine.Noise_Idle && LocalVariable.Var_Multi.Protocol_VerNum < Ver.AP_603)
                    {
                        ParameterBuffer.bEnable = false;
                        ParameterBuffer.bTestitemVisible = false;
                        ArrTestResult[Index] = ParameterBuffer;
                        continue;
                    }
                    // Every item found in the report is enabled, whatever the profile said.
                    ParameterBuffer.bEnable = true;

                    for (int i = 0; i < ParameterBuffer.SPEC.Count; i++)
                    {

                        MultiSenTest_VAR._SPEC_ SingleSPEC = ParameterBuffer.SPEC[i];

                        // ICIDHex specs are left as they were.
                        if (Index == TestItemNameDefine.ICIDHex)
                        {
                            continue;
                        }

                        switch (SingleSPEC.ShowType)
                        {
                            case enSPECShowType.Boolean:
                                // The report line that names the spec holds its state in the
                                // second field. A failed bool.TryParse already sets bTestEn to
                                // false, so "Not Test" and any other text end up disabled.
                                int FindBool = _Report[Index].FindIndex(x => x.Contains(SingleSPEC.Name));
                                string _KeyName = "";
                                if (FindBool != -1)
                                {

                                    strTmp = _Report[Index][FindBool].Split(',')[1].Trim();
                                     if (!bool.TryParse(strTmp, out SingleSPEC.bTestEn))
                                    {
                                        if (strTmp.Contains("Not Test"))
                                        {
                                            SingleSPEC.bTestEn = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // When no line names the spec, its state is inferred from the
                                    // data lines. If nothing matches, bTestEn keeps the value it
                                    // had before.
                                    switch (Index)
                                    {
                                        case TestItemNameDefine.MICRO_OPEN:
                                            // For micro-open, "A_En" counts as tested when "A"
                                            // appears on at least two lines of the block.
                                            _KeyName = SingleSPEC.Name.Replace("_En", "");
                                            if (_Report[Index].FindAll(x => x.Contains(_KeyName)).Count >= 2)
                                            {
                                                SingleSPEC.bTestEn = true;
                                            }
                                            break;
                                        case TestItemNameDefine.Uniformity:
                                            // For Uniformity, "A_En" counts as tested when the
                                            // line with "(A_Max)", or failing that "(A_Min)",
                                            // carries an OK or NG verdict.
                                            _KeyName = string.Format("({0})", SingleSPEC.Name.Replace("_En", "_Max"));
                                            int FindTmp = _Report[Index].FindIndex(x => x.Contains(_KeyName));

                                            if (FindTmp != -1)
                                            {
                                                if (_Report[Index][FindTmp].Contains("OK") || _Report[Index][FindTmp].Contains("NG"))
                                                {
                                                    SingleSPEC.bTestEn = true;
                                                }
                                            }
                                            else
                                            {
                                                _KeyName = string.Format("({0})", SingleSPEC.Name.Replace("_En", "_Min"));
                                                FindTmp = _Report[Index].FindIndex(x => x.Contains(_KeyName));
                                                if (FindTmp != -1)
                                                {
                                                    if (_Report[Index][FindTmp].Contains("OK") || _Report[Index][FindTmp].Contains("NG"))
                                                    {
                                                        SingleSPEC.bTestEn = true;
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }
                                break;
                            case enSPECShowType.Image:
                                // The image rows are rebuilt from the report, so profile values
                                // never mix with report values.
                                SingleSPEC.lsDataTable_Value = new List<MultiSenTest_VAR._RawGolden_>();
                                if (Index == TestItemNameDefine.Uniformity)
                                {
                                    Dictionary<string, List<string>> _DictMax = new Dictionary<string, List<string>>();
                                    Dictionary<string, List<string>> _DictMin = new Dictionary<string, List<string>>();

                                    Uniformity_SectorName _CurSectorName;
                                    // Only spec names that are Uniformity_SectorName members get
                                    // limits. For other names the list stays empty.
                                    if (Enum.TryParse<Uniformity_SectorName>(SingleSPEC.Name, out _CurSectorName))
                                    {
                                        string _Name = "";
                                        // "Uniformity_A" gives "A_Max". The block starts at the
                                        // line holding both that name and ",(", and ends at the
                                        // next line containing "(". The ReportToDict range
                                        // includes the start line and excludes the end line.
                                        _Name = string.Format("{0}_Max", SingleSPEC.Name.Replace("Uniformity_", ""));
                                        int _Key_Start = _Report[Index].FindIndex(x => x.Contains(_Name) && x.Contains(",("));
                                        if(_Key_Start != -1)
                                        {
                                            int _Key_End = _Report[Index].FindIndex(_Key_Start + 1, x => x.Contains("("));
                                            if(_Key_End != -1)
                                            {
                                                if (ReportToDict(Index, _Key_Start, _Key_End, _Name, ref _DictMax))
                                                {
                                                    // Only the Sensitivity row and column sectors also
                                                    // read a "_Min" block. If that lookup fails at any
                                                    // step, break leaves the switch and the image list
                                                    // stays empty.
                                                    bool CheckMax = (_CurSectorName == Uniformity_SectorName.Uniformity_Sensitivity_Row || _CurSectorName == Uniformity_SectorName.Uniformity_Sensitivity_Col);
                                                    if (CheckMax)
                                                    {
                                                        _Name = string.Format("{0}_Min", SingleSPEC.Name.Replace("Uniformity_", ""));
                                                        _Key_Start = _Report[Index].FindIndex(x => x.Contains(_Name) && x.Contains(",("));
                                                        if (_Key_Start == -1) break;

                                                        _Key_End = _Report[Index].FindIndex(_Key_Start + 1, x => x.Contains("("));
                                                        if (_Key_End == -1) break;

                                                        if (!ReportToDict(Index, _Key_Start, _Key_End, _Name, ref _DictMin)) break;
                                                    }

                                                    // Each row becomes one _RawGolden_: MaxValue holds
                                                    // the row's numbers, Value is one "0" per number,
                                                    // and MinValue is the matching Min row. The Min
                                                    // block must have the same row keys, or the
                                                    // dictionary indexer throws.
                                                    foreach (KeyValuePair<string, List<string>> iIndex in _DictMax)
                                                    {

                                                        MultiSenTest_VAR._RawGolden_ _ImageValueBuffer = new MultiSenTest_VAR._RawGolden_();

                                                        _ImageValueBuffer.MaxValue = new List<string>(_DictMax[iIndex.Key]);
                                                        _ImageValueBuffer.Value = Enumerable.Repeat("0", iIndex.Value.Count).ToList();

                                                        if (_DictMin.Count == 0)
                                                        {
                                                            // Without a Min block, every minimum is "-1", one
                                                            // per value.
                                                            _ImageValueBuffer.MinValue = Enumerable.Repeat("-1", iIndex.Value.Count).ToList();
                                                        }
                                                        else
                                                        {
                                                            _ImageValueBuffer.MinValue = new List<string>(_DictMin[iIndex.Key]);
                                                        }
                                                        SingleSPEC.lsDataTable_Value.Add(_ImageValueBuffer);

                                                    }
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                                else
                                {
                                    Dictionary<string, List<string>> _Dict = new Dictionary<string, List<string>>();
                                    MultiSenTest_VAR._RawGolden_ _ImageValueBuffer = new MultiSenTest_VAR._RawGolden_();
                                    _ImageValueBuffer.MaxValue = new List<string>();
                                    _ImageValueBuffer.MinValue = new List<string>();

                                    string _Name = SingleSPEC.Name;
                                    // For other items the block starts at the first line
                                    // containing the spec name. It ends at the next "(" line, or
                                    // else the next empty line, or else the end of the block.
                                    int _Key_Start = _Report[Index].FindIndex(x => x.Contains(SingleSPEC.Name));
                                    if (_Key_Start != -1)
                                    {
                                        int _Key_End = _Report[Index].FindIndex(_Key_Start + 1, x => x.Contains("("));
                                        if(_Key_End == -1)
                                        {
                                            _Key_End = _Report[Index].FindIndex(_Key_Start + 1, x => string.IsNullOrEmpty(x));

                                        }
                                        if (_Key_End == -1)
                                        {
                                            _Key_End = _Report[Index].Count;
                                        }
                                        // The start line contains the spec name, which is also the
                                        // filter, so ReportToDict drops it and reads only the data
                                        // rows after it.
                                        if (ReportToDict(Index, _Key_Start, _Key_End, _Name, ref _Dict))
                                        {
                                            foreach (KeyValuePair<string, List<string>> iIndex in _Dict)
                                            {

                                                _ImageValueBuffer = new MultiSenTest_VAR._RawGolden_();

                                                _ImageValueBuffer.MaxValue = new List<string>(_Dict[iIndex.Key]);
                                                _ImageValueBuffer.Value = Enumerable.Repeat("0", iIndex.Value.Count).ToList();
                                                // As in the Uniformity case without a Min block, the
                                                // minimums are "-1" and the live values start at
                                                // "0".
                                                _ImageValueBuffer.MinValue = Enumerable.Repeat("-1", iIndex.Value.Count).ToList();
                                                SingleSPEC.lsDataTable_Value.Add(_ImageValueBuffer);
                                            }
                                        }
                                    }
                                }
                                break;

                            case enSPECShowType.Lab:
                                // Final_FW_CRC is read from the line holding "INI_FW_Ver". Lines
                                // containing "[" are excluded so the item header line is never
                                // taken.
                                if (SingleSPEC.Name == INI_Name_FW_Verify.Final_FW_CRC.ToString())
                                {
                                    FindIndex = _Report[Index].FindIndex(x => x.Contains("INI_FW_Ver") && !x.Contains("["));

                                }
                                else
                                {

                                    FindIndex = _Report[Index].FindIndex(x => x.Contains(SingleSPEC.Name) && !x.Contains("["));
                                }

                                if (FindIndex != -1)
                                {

                                    // CRC specs keep every comma field that is not empty and does
                                    // not contain "CRC", with "0x" removed and a comma after each.
                                    // For example, "X_CRC,0x1A2B,0x3C4D" gives "1A2B,3C4D,".
                                    if (SingleSPEC.Name.Contains("_CRC"))
                                    {
                                        string[] buffer = _Report[Index][FindIndex].Split(',');
                                        string readString = "";

                                        foreach (string _tmp in buffer)
                                        {
                                            if (!_tmp.Contains("CRC") && _tmp != "")
                                            {
                                                readString += _tmp.Replace("0x", "") + ",";
                                            }
                                        }

                                        SingleSPEC.dtValue.Rows[0][0] = readString;
                                    }
                                    else
                                    {
                                        // Other Lab specs take the trimmed second field, written
                                        // into the one-row table made by AddTestItemAttributes.
                                        SingleSPEC.dtValue.Rows[0][0] = _Report[Index][FindIndex].Split(',')[1].Trim();

                                    }
                                }
                                break;
                        }
                        // Writes the updated spec back into the item's list, which matters if
                        // _SPEC_ is copied on read.
                        ParameterBuffer.SPEC[i] = SingleSPEC;
                    }
                }
                
                ArrTestResult[Index] = ParameterBuffer;
                // The result is stored both in this object's table and in the static StaticVar
                // table.
                StaticVar.ArrTestResult[Index] = ParameterBuffer;

            }            
            return true;
        }
        #region LoadReport
            /// <summary>
            /// Reads a report file and splits it into header lines and per-item line blocks for the
            /// later reset in fReport mode. It returns false when there is no "[" line or no
            /// "Result_Summary" line. _ReportInfo holds the lines before the first "[" plus the
            /// lines from the last "Result_Summary" to the end of the file.
            /// </summary>
            public bool LoadReport(string FileName)
            {
                
                this.isFPC = false;
                Report_Processor Rep_pro = new Report_Processor(FileName);

                int index_Start, index_End;
                index_Start = Rep_pro.lsReport.FindIndex(x => x.Contains("["));
                index_End = Rep_pro.lsReport.FindLastIndex(x => x.Contains("Result_Summary"));

                if (index_Start == -1 || index_End == -1)
                {
                    return false;
                }

                this._ReportInfo = new List<string>();
                this._ReportInfo.AddRange(Rep_pro.lsReport.GetRange(0, index_Start));
                this._ReportInfo.AddRange(Rep_pro.lsReport.GetRange(index_End, Rep_pro.lsReport.Count - index_End));
                // isFPC is set when any header line contains both "Test_Station" and "FPC". It is
                // cleared at the start of each load.
                foreach (string _Info in this._ReportInfo)
                {
                    if (_Info.Contains("Test_Station") && _Info.Contains("FPC"))
                    {
                        this.isFPC = true;
                        break;
                    }
                }

                this._Report = new Dictionary<TestItemNameDefine, List<string>>();
                string strKeyFind;
                TestItemNameDefine _Key;
                // Takes the first comma field of every line containing "[", for example "[Name]"
                // from "[Name],...". Only names whose description "ITEM_NAME:<Name>" belongs to a
                // TestItemNameDefine member become blocks.
                List<string> _AllFind = Rep_pro.lsReport.FindAll(x => x.Contains("[")).Select(x => x.Split(',')[0].Trim()).ToList();
                List<int> _LineStart = new List<int>();

                foreach (string _Item in _AllFind)
                {
                    string Keyword = _Item.Replace("[", "").Replace("]", "");
                    strKeyFind = string.Format("ITEM_NAME:{0}", Keyword);


                    if (EnumTool.IsContainsDescription<TestItemNameDefine>(strKeyFind))
                    {
                        _LineStart.Add(Rep_pro.lsReport.FindIndex(x => x.Contains("[" + Keyword)));
                        _Key = EnumTool.GetValueFromDescription<TestItemNameDefine>(strKeyFind);
                        // An item that appears twice makes Add throw, because each item can have
                        // only one block.
                        _Report.Add(_Key, new List<string>());
                    }
                }

                int _Number;
                int Count;
                List<string> _LoadRawData;
                for (_Number = 0; _Number < _LineStart.Count; _Number++)
                {
                    Count = _LineStart[_Number];
                    int _AddEnd = 0;

                    if (_Number == (_LineStart.Count - 1))
                    {
                        _AddEnd = Rep_pro.lsReport.FindIndex(Count, x => x.Contains("=====")) - Count - 1;
                    }
                    else
                    {
                        _AddEnd = _LineStart[_Number + 1] - Count - 1;
                    }

                    _LoadRawData = Rep_pro.lsReport.GetRange(Count, _AddEnd);

                    // Blocks are handed out in order to the first key whose list is still empty.
                    // This pairs them with the keys in the order they were added above.
                    var _NullName = this._Report.First(x => x.Value.Count == 0);
                    this._Report[_NullName.Key] = new List<string>(_LoadRawData);
                }

                if (this._Report.ContainsKey(TestItemNameDefine.Key))
                {
                    // Key detection searches from the first line with "Normal" for a "Key_" line.
                    // If no "Normal" line exists, the key settings are left unchanged.
                    int _FindLight = _Report[TestItemNameDefine.Key].FindIndex(x => x.Contains("Normal"));
                    if (_FindLight != -1)
                    {
                        int _FindKey = _Report[TestItemNameDefine.Key].FindIndex(_FindLight, x => x.Contains("Key_"));
                        // I8 maps a found key line to I2C and I9 maps it to USB. When there is no
                        // key line both use 无按鍵, and other protocols keep their key mode.
                        if (this.LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.I8)
                        {
                            this.LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode = _FindKey == -1 ? enKey_Mode.无按鍵 : enKey_Mode.I2C;
                        }
                        else if(this.LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.I9)
                        {
                            this.LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode = _FindKey == -1 ? enKey_Mode.无按鍵 : enKey_Mode.USB;
                        }
                        if (_FindKey != -1)
                        {
                            var _lsTmp = _Report[TestItemNameDefine.Key][_FindKey].Split(',').ToList();
                            _lsTmp.RemoveAll(x => string.IsNullOrWhiteSpace(x));
                            // The key count is the non-blank comma fields minus the label. For
                            // example, "Key_Data,10,12,15" gives 3.
                            LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts = _lsTmp.Count - 1;
                        }
                    }


                }
                return true;
            }
            /// <summary>
            /// Turns report lines [iRangeStart, iRangeEnd) of one item block into a table that maps
            /// each row's label to its integer fields kept as text. Empty lines and lines
            /// containing Filter are skipped. For example, "Row_0, 12, 15, 9" gives key "Row_0"
            /// with "12", "15" and "9". Any field that does not parse as Int32 becomes the key, and
            /// the last one wins. Decimals like "1.5" therefore count as labels, and a line with no
            /// label gets the key "". A repeated key makes Add throw, and an out-of-range span
            /// makes GetRange throw. Otherwise the method returns true.
            /// </summary>
            private bool ReportToDict(TestItemNameDefine ReportType, int iRangeStart, int iRangeEnd, string Filter, ref Dictionary<string, List<string>> Arr)
            {
                // Arr is cleared first, so a failed or empty read never leaves rows from an
                // earlier call.
                Arr.Clear();

                List<string> rawDataRange = this._Report[ReportType].GetRange(iRangeStart, iRangeEnd - iRangeStart);
                if (rawDataRange == null)
                {
                    return false;
                }
                rawDataRange.RemoveAll(x => string.IsNullOrEmpty(x));

                foreach (string Data in rawDataRange)
                {
                    if (!Data.Contains(Filter))
                    {
                        string[] _Data = Data.Split(',').Select(x => x.Trim()).ToArray();
                        string DictKey = "";
                        List<string> _ls = new List<string>();

                        foreach (string x in _Data)
                        {
                            if (!string.IsNullOrEmpty(x))
                            {
                                int Tmp = 0;

                                if (!Int32.TryParse(x, out Tmp))
                                {
                                    DictKey = x;
                                    continue;
                                }
                                _ls.Add(x);
                            }
                        }

                        Arr.Add(DictKey,new List<string>(_ls));
                    }
                }
                return true;
            }
        #endregion

        
    }
}
