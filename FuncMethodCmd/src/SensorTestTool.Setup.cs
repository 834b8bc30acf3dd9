/*
 * Sets up a sensor test tool from an INI profile: it reads the protocol version and device
 * interface, caches profile sections, and builds the per-item test table and status map.
 * RegeistTestFunc maps each test item to its handler, and which items it includes depends on the
 * protocol version stored by bReadProtocol, so that call must come first for the profile's version
 * to count. Load_MainSetting_KeyNames reads six sections through Get_SectionVal into a flat list
 * and into the shared StaticVar.INI_Contents cache, which its memory mode later replays.
 * Reset_TestItemList keeps only items that have a registered handler, and Reset_TestResult gives
 * every item a blank status. RunTest_InitCondition loads painting and operator-mode switches into
 * shared static fields, then runs each matched item's setting command.
 */
namespace FuncMethodCmd
{
    using ThirdPartyTools;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using CommonExt;

    public partial class SensorTestTool
    {
        /// <summary>
        /// Holds the handler for each registered test item. It is rebuilt by RegeistTestFunc and
        /// read by Reset_TestItemList, which lists only items found here, so it must be filled
        /// before the table is built.
        /// </summary>
        protected Dictionary<TestItemNameDefine, delScriptFunc> delTestFlow;
        public SensorTest_Judgement Judgement;
        protected GBV.GlobeClass m_GBV_globe;
        public NotStaticVar LocalVariable;

        /// <summary>
        /// Recreates the handler map from scratch on every call, so repeated calls do not clash on
        /// duplicate keys. Each entry binds a test item to the method that runs it.
        /// </summary>
        private void RegeistTestFunc()
        {
            this.delTestFlow = new Dictionary<TestItemNameDefine, delScriptFunc>();
            this.delTestFlow.Add(TestItemNameDefine.enUpgrade, new delScriptFunc(this.FW_Verify_API));
            this.delTestFlow.Add(TestItemNameDefine.enPanel_Info, new delScriptFunc(this.IC_VerifyTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enGpio_Test, new delScriptFunc(this.GPIOTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enChargeCurveTest, new delScriptFunc(this.ChargeCurve_API));
            this.delTestFlow.Add(TestItemNameDefine.enFrequencyScan, new delScriptFunc(this.FrequencyScan_API));
            this.delTestFlow.Add(TestItemNameDefine.enShortTest, new delScriptFunc(this.ShortTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enOpenTest, new delScriptFunc(this.OpenTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enUniformityTest, new delScriptFunc(this.vbUniformityTest_API));
            // The P2P test is registered only for protocol versions above AP_602. Protocol_VerNum
            // is the value bReadProtocol stores, so this check reflects the profile only after
            // that call. Without this entry, Reset_TestItemList leaves the P2P item out of the
            // test table.
            if (this.LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602)
            {
                this.delTestFlow.Add(TestItemNameDefine.enP2PTest, new delScriptFunc(this.P2PTest_API));
            }
            this.delTestFlow.Add(TestItemNameDefine.enPaintingTest, new delScriptFunc(this.LineTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enMicroOpenTest, new delScriptFunc(this.MicroOpenTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enPowerTest, new delScriptFunc(this.PowerTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enCurrentTest, new delScriptFunc(this.CurrentTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enSRAMTest, new delScriptFunc(this.SRAMTest_API));
            this.delTestFlow.Add(TestItemNameDefine.enFWFixed, new delScriptFunc(this.FWFixed_API));
        }

        /// <summary>
        /// Reads the IC type, protocol version and interface from the profile at strProfilePath. It
        /// stores the version and protocol type in LocalVariable and the interface in m_GBV_globe.
        /// Returns true only when both IC_Type and ProtocolVersion come back non-empty, but the
        /// shared fields are written either way.
        /// </summary>
        public bool bReadProtocol(string strProfilePath, out string strProtocol, out string strProfile_ICType)
        {
            
            INI_Tool iNI_ToolInfo = new INI_Tool(strProfilePath);

            strProfile_ICType = iNI_ToolInfo.IniReadValue("IC_Verify", "IC_Type", "Default");

            // r_bProtocol accumulates both checks with &=, so either empty value makes the result
            // false.
            bool r_bProtocol = !string.IsNullOrEmpty(strProfile_ICType);
            var strProfileProtocol = iNI_ToolInfo.IniReadValue("System", "ProtocolVersion", "");
            r_bProtocol &= !string.IsNullOrEmpty(strProfileProtocol);

            // Version() starts at 0.0, so when either value is empty the major number is 0. The
            // protocol then falls to none, and the label stays "DEF".
            Version tmp_ver = new Version();
            string strTmp = "DEF";
            if (r_bProtocol)
            {
                tmp_ver = StringTool.HexStringToVer(strProfileProtocol);                
            }

            // Only major versions 3 and 6 map to a protocol type, and the major number is cast
            // straight to enPROTOCOL. For example, Major 6 sets ProtocolType to (enPROTOCOL)6 and
            // strTmp to its name. Major 5 gives none, and strTmp stays "DEF".
            if (tmp_ver.Major != 3 && tmp_ver.Major != 6)
            {
                LocalVariable.Var_Multi.ProtocolType = enPROTOCOL.none;
            }
            else
            {
                LocalVariable.Var_Multi.ProtocolType = (enPROTOCOL)tmp_ver.Major;
                strTmp = LocalVariable.Var_Multi.ProtocolType.ToString();
            }
            // The same Version is stored in two places; Protocol_VerNum is the one RegeistTestFunc
            // compares.
            LocalVariable.VarSenTest_Multi.INI_ProtocolVersion = tmp_ver;
            LocalVariable.Var_Multi.Protocol_VerNum = tmp_ver;            

            var strTmpInterface = iNI_ToolInfo.IniReadValue("IC_Verify", "Interface", "UNKNOWN");
            // Enum.IsDefined with a string needs an exact, case-sensitive member name. Any other
            // text, including the "UNKNOWN" default unless it is a member name, falls back to DEF
            // rather than reaching Enum.Parse.
            if (Enum.IsDefined(typeof(DEV_INTERFACE_TYPE), strTmpInterface))
            {
                m_GBV_globe.TestInterface = (DEV_INTERFACE_TYPE)Enum.Parse(typeof(DEV_INTERFACE_TYPE), strTmpInterface);
            }
            else
            {
                m_GBV_globe.TestInterface = DEV_INTERFACE_TYPE.DEF;
            }


            // The label joins the protocol name (or "DEF") with the interface's Desc() text. For
            // example, it gives "Protocol_DEF_" followed by DEF's description when no valid
            // version or interface was read.
            strProtocol = String.Format("Protocol_{0}_{1}", strTmp, m_GBV_globe.TestInterface.Desc());


            return r_bProtocol;
        }

        /// <summary>
        /// For one of six section enums, reads every key named by the enum's members from the
        /// profile and appends each as a MainSetting to the caller's list. It also caches the
        /// section's settings in StaticVar.INI_Contents under the section name. Returns false only
        /// when _InType is none of the handled types, in which case nothing is read or added. Keys
        /// absent from the file are read with the "" default.
        /// </summary>
        private bool Get_SectionVal(Type _InType, ref List<MultiSenTest_VAR.MainSetting> MainSetting, INI_Tool Profile_File)
        {
            List<MultiSenTest_VAR.MainSetting> _LocalVal = new List<MultiSenTest_VAR.MainSetting>();

            string _strSec = "";
            string _strVal = "";
            if (_InType == typeof(enAuto_Gen))
            {
                // The section name keeps its trailing dot, and the same string becomes the
                // INI_Contents key, so later lookups must use "Auto_Gen." exactly.
                _strSec = "Auto_Gen.";
                foreach (enAuto_Gen _enAuto_Gen in EnumTool.EnumToList<enAuto_Gen>() )
                {
                    _strVal = Profile_File.IniReadValue(_strSec, _enAuto_Gen.ToString(), "");
                    // Two separate MainSetting objects are built per key: one for the caller's
                    // running list and one for this section's cache.
                    MainSetting.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enAuto_Gen.ToString(), "", _strVal));

                    _LocalVal.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enAuto_Gen.ToString(), "", _strVal));
                }
            }
            else if (_InType == typeof(enSystem))
            {
                _strSec = "System";
                foreach (enSystem _enSystem in EnumTool.EnumToList<enSystem>() )
                {
                    _strVal = Profile_File.IniReadValue(_strSec, _enSystem.ToString(), "");
                    MainSetting.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enSystem.ToString(), "", _strVal));

                    _LocalVal.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enSystem.ToString(), "", _strVal));
                }
            }
            else if (_InType == typeof(enOP_Mode))
            {
                _strSec = "OP_Mode";
                foreach (enOP_Mode _enOP_Mode in EnumTool.EnumToList<enOP_Mode>() )
                {
                    _strVal = Profile_File.IniReadValue(_strSec, _enOP_Mode.ToString(), "");
                    MainSetting.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enOP_Mode.ToString(), "", _strVal));

                    _LocalVal.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enOP_Mode.ToString(), "", _strVal));
                }
            }
            else if (_InType == typeof(enPanel_Info))
            {
                _strSec = "Panel_Info";
                foreach (enPanel_Info _enPanel_Info in EnumTool.EnumToList<enPanel_Info>() )
                {
                    _strVal = Profile_File.IniReadValue(_strSec, _enPanel_Info.ToString(), "");
                    MainSetting.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enPanel_Info.ToString(), "", _strVal));

                    _LocalVal.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enPanel_Info.ToString(), "", _strVal));
                }
            }
            else if (_InType == typeof(enReport))
            {
                _strSec = "Report";
                foreach (enReport _enReport in EnumTool.EnumToList<enReport>() )
                {
                    _strVal = Profile_File.IniReadValue(_strSec, _enReport.ToString(), "");
                    MainSetting.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enReport.ToString(), "", _strVal));

                    _LocalVal.Add(new MultiSenTest_VAR.MainSetting(_strSec, _enReport.ToString(), "", _strVal));
                }
            }
            else if (_InType == typeof(Testitem_IC_Verify))
            {
                _strSec = "IC_Verify";
                foreach (Testitem_IC_Verify _Testitem_IC_Verify in EnumTool.EnumToList<Testitem_IC_Verify>() )
                {
                    _strVal = Profile_File.IniReadValue(_strSec, _Testitem_IC_Verify.ToString(), "");
                    MainSetting.Add(new MultiSenTest_VAR.MainSetting(_strSec, _Testitem_IC_Verify.ToString(), "", _strVal));

                    _LocalVal.Add(new MultiSenTest_VAR.MainSetting(_strSec, _Testitem_IC_Verify.ToString(), "", _strVal));
                }

            }
            else
            {
                return false;
            }

            // Stores a new list holding only this section's settings. Load_MainSetting_KeyNames
            // clears INI_Contents before reading, so each section name is added once per load.
            StaticVar.INI_Contents.Add(_strSec, new List<MultiSenTest_VAR.MainSetting>(_LocalVal));


            return true;
        }

        /// <summary>
        /// Fills MainSetting from one of three sources chosen by ReadFrom and returns
        /// r_IsMissingProfileSec. That flag starts true and turns false when a required section
        /// read fails. MainSetting is first replaced by a new list, so the caller's old list object
        /// is not altered. Only the File path can return false.
        /// </summary>
        private bool Load_MainSetting_KeyNames(enReadFrom ReadFrom, ref List<MultiSenTest_VAR.MainSetting> MainSetting)
        {
            MainSetting = new List<MultiSenTest_VAR.MainSetting>();
            List<MultiSenTest_VAR.MainSetting> MainSetting_Tmp = new List<MultiSenTest_VAR.MainSetting>();

            string strKey = null;
            bool r_IsMissingProfileSec = true;
            switch (ReadFrom)
            {
                case enReadFrom.File:
                    // The File path reads the profile at strProfileAbsolutePath and repopulates
                    // the INI_Contents cache, so it must run before any MainSetting_MEMORY load.
                    INI_Tool _Profile_File = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                    MainSetting.Clear();
                    // Clearing the cache first lets each Get_SectionVal call add its section name
                    // without an earlier entry under that key.
                    StaticVar.INI_Contents.Clear();

                    string strMissing = ""; 

                    // A failed System read is reported but does not change the return value; only
                    // the five sections below count as required.
                    if (!Get_SectionVal(typeof(enSystem), ref MainSetting, _Profile_File))
            {
                        // In TouchTest mode, errors go to the log file; otherwise they are sent to
                        // the main form as a WM_MULTI_SHOW_ERR message.
                        if (StaticVar._ITSTool_Var != enMode.TouchTest)
                        {
					        this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MULTI_SHOW_ERR, "Load_MainSetting_KeyNames()", "[System] Error");
                        }
                        else
                        {
					        StaticVar.LogWrite(ConsoleLogType.LOGFILE, "Load_MainSetting_KeyNames()\r\n");
				        }
                    }
                    // Required section            
                    if (!Get_SectionVal(typeof(enAuto_Gen), ref MainSetting, _Profile_File))
            {                        
                        // Messages accumulate so that one report lists every failed section. For
                        // example, if OP_Mode and Report fail, it reads "[OP_Mode]
                        // missing\n[Report] missing\n".
                        strMissing += "[Auto_Gen.] missing\n";
                        r_IsMissingProfileSec = false;
                    }
                    if (!Get_SectionVal(typeof(enOP_Mode), ref MainSetting, _Profile_File))
                { 
                        strMissing += "[OP_Mode] missing\n";
                        r_IsMissingProfileSec = false;
                    }
                    if (!Get_SectionVal(typeof(enPanel_Info), ref MainSetting, _Profile_File))
            {                        
                        strMissing += "[Panel_Info] missing\n";
                        r_IsMissingProfileSec = false;
                    }
                    if (!Get_SectionVal(typeof(enReport), ref MainSetting, _Profile_File))
            {                        
                        strMissing += "[Report] missing\n";
                        r_IsMissingProfileSec = false;
                    }

                    if (!Get_SectionVal(typeof(Testitem_IC_Verify), ref MainSetting, _Profile_File))
                    {                        
                        strMissing += "[IC_Verify] missing\n";
                        r_IsMissingProfileSec = false;
                    }

                    // The report is sent once, after all sections are tried, through the same
                    // form-or-log choice as the System error.
                    if (!r_IsMissingProfileSec)
                    {
                        if (StaticVar._ITSTool_Var != enMode.TouchTest)
                        {
					        this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MULTI_SHOW_ERR, "Load_MainSetting_KeyNames()", strMissing);
                        }
                        else
                        {
					        StaticVar.LogWrite(ConsoleLogType.LOGFILE, strMissing + "\r\n");
				        }
                    }
                    break;
                // Builds key-name entries with empty values for IC_Verify, System and Panel_Info
                // only, without opening the profile or touching the cache.
                case enReadFrom.MainSetting_KeyNames:
                    MainSetting.Clear();

                    strKey = "IC_Verify";
                    foreach (Testitem_IC_Verify _Testitem_IC_Verify in EnumTool.EnumToList<Testitem_IC_Verify>() )
                    {
                        MainSetting.Add(new MultiSenTest_VAR.MainSetting(strKey, _Testitem_IC_Verify.ToString(), "", ""));
                    }
                    strKey = "System";
                    foreach (enSystem _enSystem in EnumTool.EnumToList<enSystem>() )
                    {
                        MainSetting.Add(new MultiSenTest_VAR.MainSetting(strKey, _enSystem.ToString(), "", ""));
                    }
                    strKey = "Panel_Info";
                    foreach (enPanel_Info _enPanel_Info in EnumTool.EnumToList<enPanel_Info>() )
                    {
                        MainSetting.Add(new MultiSenTest_VAR.MainSetting(strKey, _enPanel_Info.ToString(), "", ""));
                    }
                    break;
                // Replays cached sections in a fixed order (System, OP_Mode, Panel_Info, Report,
                // IC_Verify), leaving out Auto_Gen. The lookups rely on a File load having filled
                // all five keys, and this path returns true without further checks.
                case enReadFrom.MainSetting_MEMORY:
                    MainSetting.AddRange(StaticVar.INI_Contents["System"]);
                    MainSetting.AddRange(StaticVar.INI_Contents["OP_Mode"]);
                    MainSetting.AddRange(StaticVar.INI_Contents["Panel_Info"]);
                    MainSetting.AddRange(StaticVar.INI_Contents["Report"]);
                    MainSetting.AddRange(StaticVar.INI_Contents["IC_Verify"]);
                    break;
                // Any other source leaves MainSetting as the new empty list and returns true.
                default:
                    break;
            }

            return r_IsMissingProfileSec;

        }

        /// <summary>
        /// Builds the test table in TestItemNameDefine enum order, with one TestControl for each
        /// item that has a handler in delTestFlow. Each entry carries that item's raw-data save
        /// conditions and report formats. RegeistTestFunc must run first, since the lookups read
        /// delTestFlow.
        /// </summary>
        public virtual void Reset_TestItemList(ref List<MultiSenTest_VAR.TestControl> lsTestTable)
        {
            lsTestTable = new List<MultiSenTest_VAR.TestControl>();
            // The pattern list is declared outside the loop, filled only in the painting case, and
            // handed to the painting TestControl.
            List<enPaintTestPattern> _enPaintTestPattern = new List<enPaintTestPattern>();

            List<RawDataJudgeCondition> _RawDataSaveCondition;

            List<Report_RawDataFormat> RawDataSaveFormat;
            foreach (TestItemNameDefine tmpTestItemNameDefine in EnumTool.EnumToList<TestItemNameDefine>() )
            {
                // The condition and format lists are renewed for every item so no item receives
                // another item's entries. Items not named in the switch get both lists empty.
                _RawDataSaveCondition = new List<RawDataJudgeCondition>();
                RawDataSaveFormat = new List<Report_RawDataFormat>();  
                switch (tmpTestItemNameDefine)
                {
                    case TestItemNameDefine.enPaintingTest:
                        _enPaintTestPattern.Add(enPaintTestPattern.P2Pxy);
                        _enPaintTestPattern.Add(enPaintTestPattern.P2Pxy_V);
                        _enPaintTestPattern.Add(enPaintTestPattern.P2PReport_Line);
                        _enPaintTestPattern.Add(enPaintTestPattern.P2P_SE_xy);
                        _enPaintTestPattern.Add(enPaintTestPattern.P2P_SE_xy_V);
                        _enPaintTestPattern.Add(enPaintTestPattern.P2P_SE_Report_Line);
                        _enPaintTestPattern.Add(enPaintTestPattern.P2P_Detail_xy);
                        _enPaintTestPattern.Add(enPaintTestPattern.P2P_Detail_xy_V);
                        _enPaintTestPattern.Add(enPaintTestPattern.P2P_Detail_R_Line);
                        break;
                    case TestItemNameDefine.enShortTest:
                        _RawDataSaveCondition.Add(RawDataJudgeCondition.RawDataSave_Time);
                        RawDataSaveFormat.Add(Report_RawDataFormat.Rep_SHT_Data);
                        break;
                    case TestItemNameDefine.enOpenTest:
                        _RawDataSaveCondition.Add(RawDataJudgeCondition.RawDataSave_Manually);
                        RawDataSaveFormat.Add(Report_RawDataFormat.Normal);
                        break;
                    case TestItemNameDefine.enMicroOpenTest:
                        _RawDataSaveCondition.Add(RawDataJudgeCondition.RawDataSave_FreqScan);
                        _RawDataSaveCondition.Add(RawDataJudgeCondition.RawDataSave_EachFreq);
                        RawDataSaveFormat.Add(Report_RawDataFormat.FreqScan_Avg);
                        RawDataSaveFormat.Add(Report_RawDataFormat.FreqScan_EachFreq);
                        break;
                    // The uniformity test has two save conditions but three report formats, so the
                    // two lists need not be the same length.
                    case TestItemNameDefine.enUniformityTest:
                        _RawDataSaveCondition.Add(RawDataJudgeCondition.RawDataSave_vbUniformityTest_BK);
                        _RawDataSaveCondition.Add(RawDataJudgeCondition.RawDataSave_vbUniformityTest_Fn);
                        RawDataSaveFormat.Add(Report_RawDataFormat.Normal);
                        RawDataSaveFormat.Add(Report_RawDataFormat.vbUniformityTest_Fn);
                        RawDataSaveFormat.Add(Report_RawDataFormat.vbUniformityTest_Tr);
                        break;
                    case TestItemNameDefine.enP2PTest:
                        _RawDataSaveCondition.Add(RawDataJudgeCondition.RawDataSave_Time);
                        RawDataSaveFormat.Add(Report_RawDataFormat.Normal);
                        break;
                    default:
                        break;
                }


                // Items without a registered handler are skipped and never appear in the table.
                // For example, P2P is skipped when the protocol version is AP_602 or lower.
                if ( delTestFlow.ContainsKey(tmpTestItemNameDefine))
                {                    
                    // The painting test passes null for save conditions, and passes its pattern
                    // list where other items pass report formats.
                    if (tmpTestItemNameDefine == TestItemNameDefine.enPaintingTest)
                    {                        
                        lsTestTable.Add(new MultiSenTest_VAR.TestControl(Judgement.ReturnTestName(tmpTestItemNameDefine),
                                                                         tmpTestItemNameDefine,
                                                                         this.delTestFlow[tmpTestItemNameDefine],
                                                                         null,
                                                                         _enPaintTestPattern,
                                                                         ""));
                    }
                    else
                    {                        
                        lsTestTable.Add(new MultiSenTest_VAR.TestControl(Judgement.ReturnTestName(tmpTestItemNameDefine),
                                                                         tmpTestItemNameDefine,
                                                                         this.delTestFlow[tmpTestItemNameDefine],
                                                                         _RawDataSaveCondition,
                                                                         RawDataSaveFormat,
                                                                         ""));
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the caller's map with one fresh TestStatus per TestItemNameDefine member. Each
        /// starts disabled and hidden, with no specs and an empty error code, and with fail count
        /// and sequence set to -1.
        /// </summary>
        private void Reset_TestResult(ref Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus> in_TestStatus)
        {
            in_TestStatus = new Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus>();
            MultiSenTest_VAR.TestStatus _TestStatus;
            _TestStatus = new MultiSenTest_VAR.TestStatus();
            foreach (TestItemNameDefine _TestItemNameDefine in EnumTool.EnumToList<TestItemNameDefine>() )
            {                
                // A new object is created per key; reusing one instance would make every entry
                // share the same status.
                _TestStatus = new MultiSenTest_VAR.TestStatus();
                _TestStatus.strTestItemName = Judgement.ReturnTestName(_TestItemNameDefine);

                _TestStatus.SPEC = new List<MultiSenTest_VAR._SPEC_>();
                _TestStatus.bTestitemVisible = false;
                _TestStatus.bEnable = false;
                _TestStatus.iFailCnts = -1;
                _TestStatus.strErrCode = "";
                _TestStatus.iTestSequence = -1;
                in_TestStatus.Add(_TestItemNameDefine, _TestStatus);
            }
        }

        /// <summary>
        /// When ReadFrom is File, loads painting options and operator-mode flags from the profile
        /// into shared static fields. Then, for every item in inTestStatus that appears in
        /// lsTestTable, it runs that item's setting command through ExecCmd, and finally clears the
        /// draw-stop flag. inTestStatus must be the status dictionary, since it is cast to that
        /// type.
        /// </summary>
        private void RunTest_InitCondition(enReadFrom ReadFrom, object inTestStatus, List<MultiSenTest_VAR.TestControl> lsTestTable)
        {
            if (ReadFrom == enReadFrom.File)
            {
                INI_Tool _Profile_File = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                // These are the defaults when keys are absent: 1 finger for each rectangle
                // pattern, a line gap of 500, 10 fingers for detection and a countdown of 0.
                StaticVar.iRectFingerNum = _Profile_File.IniReadInt("Paint_PaintRectangle", "FingerNumber", 1);
                StaticVar.iRect3FingerNum = _Profile_File.IniReadInt("Paint_PaintRectangle3", "FingerNumber", 1);
                StaticVar.iLineGap = _Profile_File.IniReadInt("Paint_PaintRectangle", "LineGap", 500);
                StaticVar.iDetect_FingerNum = _Profile_File.IniReadInt("Paint_FingerDetection", "FingerNum", 10);
                LocalVariable.PaintTool_Var.inCountDown = _Profile_File.IniReadInt("Paint_FingerDetection", "CountDown(s)", 0);

                string _SecOperator_Mode = "OP_Mode";
                // The station text is matched against SensorTestStation descriptions, not member
                // names, with "Module_Mode" as the fallback text.
                string _intVal = _Profile_File.IniReadValue(_SecOperator_Mode, "SensorTestStation", "Module_Mode");
                LocalVariable.VarSenTest_Multi.NowStation = EnumTool.GetValueFromDescription<SensorTestStation>(_intVal);

                // Painting options live in a section named after the painting test's name from
                // Judgement, so changing that name changes which section is read.
                string TestName = Judgement.ReturnTestName(TestItemNameDefine.enPaintingTest);
                StaticVar.bFull_Screen = _Profile_File.IniReadBool(TestName, "Full_Screen", false);
                StaticVar.bStartTimerOnTouch = _Profile_File.IniReadBool(TestName, "Paint_StartTimerOnTouch", false);
                StaticVar.bAutoRotationAngle = _Profile_File.IniReadBool(TestName, "AutoRotationAngle", false);

                StaticVar.bDrawingTestFailStop = _Profile_File.IniReadBool(_SecOperator_Mode, enOP_Mode.Drawing_Test_FailStop.ToString(), false);
                StaticVar.bTestFinishPwrDown = _Profile_File.IniReadBool(_SecOperator_Mode, enOP_Mode.TestFinishPwrDown.ToString(), false);
                StaticVar.bTestAllDone_FailStop = _Profile_File.IniReadBool(_SecOperator_Mode, enOP_Mode.TestAllDone_FailStop.ToString(), false);
                StaticVar.bTestAllDone_FailClose = _Profile_File.IniReadBool(_SecOperator_Mode, enOP_Mode.TestAllDone_FailClose.ToString(), false);
                StaticVar.bTestAllDone_PassClose = _Profile_File.IniReadBool(_SecOperator_Mode, enOP_Mode.TestAllDone_PassClose.ToString(), false);
                // Any non-zero TouchKeyChannel, for example 2, sets bContainsKey; 0 or an absent
                // key clears it.
                StaticVar.bContainsKey = _Profile_File.IniReadInt("Panel_Info", "TouchKeyChannel", 0) != 0 ? true : false;
            }

            // Clone dicitionary to enumerating the data elements
            Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus> _TestItemFlow = (Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus>)inTestStatus;
            Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus> _TestFlow_Shadow = new Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus>(_TestItemFlow);

            foreach (KeyValuePair<TestItemNameDefine, MultiSenTest_VAR.TestStatus> item in _TestFlow_Shadow)
            {
                int _index;
                // Items are matched by the enum member's name text against TableName. No match
                // gives -1, and the item is skipped.
                _index = lsTestTable.FindIndex(x => x.TableName.Equals(item.Key.ToString()));
                if (_index != -1)
                {
                    // The index found in lsTestTable is used to read lsTestItemDefine, so the two
                    // lists must hold the same items in the same order for the right command and
                    // parameters to run.
                    ExecCmd(LocalVariable.VarSenTest_Multi.lsTestItemDefine[_index].delFun, FunType.Cmd_Return_ASetting_Line, LocalVariable.VarSenTest_Multi.lsTestItemDefine[_index].Paramter_1, LocalVariable.VarSenTest_Multi.lsTestItemDefine[_index].Paramter_2, "");
                }
            }

            // Cleared after setup so that a later drawing run does not start in the stopped state.
            LocalVariable.VarSenTest_Multi.m_bDrawTestStop = false;
        }

    }

}
