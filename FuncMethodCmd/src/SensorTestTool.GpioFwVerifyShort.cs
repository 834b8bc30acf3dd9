/*
 * Sets up spec fields and report tables for the GPIO, firmware-verify and short test items, and
 * routes each item's API call by the FunType found in Parameters[0]. ReportAPI runs an init method
 * that fills that item's TestStatus in ArrTestResult; JudgeTest, SaveReport and UnReady go to a
 * test method. Many init and test bodies here are virtual stubs that return fixed values, so their
 * real behaviour depends on overrides. The GPIO helpers either drive pins through
 * m_GBV_globe.m_Method_CMD and read them back (JudgeTest), or re-read an earlier outcome from the
 * text lines in _Report. ShortTest_ReportInit fills arrays that vbShortTest_Init allocates, so the
 * init has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Windows.Forms;
using CommonExt;
using static CommonExt.MultiSenTest_VAR;
using static FuncMethodCmd.GBV;
using ThirdPartyTools;

namespace FuncMethodCmd
{
    public partial class SensorTestTool
    {
        #region GPIO_Test
        /// <summary>
        /// Works on a local copy of the GPIO entry of ArrTestResult: it builds a one-page report
        /// layout, registers each spec field, and stores the copy back into ArrTestResult before
        /// returning true.
        /// </summary>
        internal bool GPIOTest_Init()
        {
            TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enGpio_Test];
            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enGpio_Test);
            #region Report Table
            // iResultCnts sets the size of every array below: here one page name, one row-header
            // slot and one DataTable.
            NowTestitem.iResultCnts = 1;
            NowTestitem.ReportPageName = new string[NowTestitem.iResultCnts];
            NowTestitem.ReportPageName[0] = NowTestitem.Spec_UI_PageName;
            // Only the outer jagged array is created, so RowHeaderName[0] is still null after this
            // line.
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
            for (int i = 0; i < NowTestitem.iResultCnts; i++)
            {
                NowTestitem.DT_ReportArr[i] = new DataTable();
            }
            // One true entry per report page; with iResultCnts = 1 this is a one-element list.
            NowTestitem.IsReportNull = Enumerable.Repeat(true, NowTestitem.iResultCnts).ToList();
            #endregion
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.Test_Round, 0, "", enSPECShowType.SHOW_ONLY,
                enSPECFormat.FORMAT_NONE, enSPECVisible.VISIBLE, 0, 15);
            // Joins the enGPIO_Direct names with ';' to make the ComboBox choice list: names A, B
            // and C give "A;B;C". The SDA, SCL and INT direction fields all share this list, and
            // each defaults to ERROR.
            string str_enum = string.Join(";", EnumTool.EnumToList<enGPIO_Direct>().Select(x => x.ToString()).ToArray());
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.I2C_SDA_Direct, enGPIO_Direct.ERROR, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.I2C_SCL_Direct, enGPIO_Direct.ERROR, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.I2C_INT_Direct, enGPIO_Direct.ERROR, str_enum, enSPECShowType.ComboBox,
            enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);

            // str_enum is rebuilt before each group, so each ComboBox takes the list of the enum
            // built just above it. Moving a field above its rebuild would give it the wrong
            // choices.
            str_enum = string.Join(";", EnumTool.EnumToList<enGPIO_INT_Direct>().Select(x => x.ToString()).ToArray());
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.I2C_INT_IC_Direct, enGPIO_INT_Direct.ERROR, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);
            str_enum = string.Join(";", EnumTool.EnumToList<enGPIO_RST_Direct>().Select(x => x.ToString()).ToArray());
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.I2C_RST_Direct, enGPIO_RST_Direct.ERROR, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);

            str_enum = string.Join(";", EnumTool.EnumToList<enBridge_Pin>().Select(x => x.ToString()).ToArray());
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.SDA_Pin, enBridge_Pin.PIN_ERROR, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.SCL_Pin, enBridge_Pin.PIN_ERROR, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.INT_Pin, enBridge_Pin.PIN_ERROR, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);
            str_enum = string.Join(";", EnumTool.EnumToList<enBridge_INTPin>().Select(x => x.ToString()).ToArray());
            // Unlike the pin fields above, which default to PIN_ERROR, this one and RST_Pin
            // default to a real pin value.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.INT_IC_Or_VDD, enBridge_INTPin.PIN_INT, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);

            str_enum = string.Join(";", EnumTool.EnumToList<enBridge_RSTPin>().Select(x => x.ToString()).ToArray());
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.RST_Pin, enBridge_RSTPin.PIN_RST, str_enum, enSPECShowType.ComboBox,
                enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 15);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.Pin_Mode_Conflict, false, "", enSPECShowType.Checkbox,
                enSPECFormat.FORMAT_BOOL, enSPECVisible.VISIBLE, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.Scanning_in_the_firmware, false, "", enSPECShowType.Checkbox,
                enSPECFormat.FORMAT_BOOL, enSPECVisible.VISIBLE, 0, 0);
            // The command values are kept as the strings "0xFF" and "0x01" with format "{0}", so
            // they are shown exactly as stored. The field is hidden from the spec view.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.CMD_OFF, "0xFF", "{0}", enSPECShowType.SHOW_ONLY,
                enSPECFormat.FORMAT_STRING, enSPECVisible.INVISIBLE, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_GPIOTest.CMD_ON, "0x01", "{0}", enSPECShowType.SHOW_ONLY,
                enSPECFormat.FORMAT_STRING, enSPECVisible.INVISIBLE, 0, 0);
            // Stores the local copy back so that ArrTestResult holds the populated entry.
            ArrTestResult[TestItemNameDefine.enGpio_Test] = NowTestitem;
            return true;
        }
        /// <summary>
        /// The base version does no work and always returns false.
        /// </summary>
        internal virtual bool GPIOTest_Test(params object[] Parameters)
        {

            return false;
        }


        /// <summary>
        /// Loopback check of one IC GPIO line against one bridge pin. With IN, the bridge drives
        /// the pin and the IC side is read; with OUT, the IC drives it and the bridge is read. In
        /// both cases HIGH is checked first, then LOW. Any other direction value runs neither
        /// branch and returns true. Any FunType other than JudgeTest reads the verdict back from
        /// the report text instead.
        /// </summary>
        internal bool I2C_GPIO_Pin_Test_Func(FunType _Act, ref string strFailDetail, INI_Name_GPIOTest TestItem, enGPIO_Direct _enGPIO_Direct,
            enBridge_Pin Bridge_Pin)
        {
            bool Result = true;
            if (_Act == FunType.JudgeTest)//第一次
            {
                // Puts the IC pin into INPUT before either branch runs.
                m_GBV_globe.m_Method_CMD.Set_IC_GPIO_Status(_enGPIO_Direct, TestItem, GPIO_PIN_TYPE.INPUT, 100);
                if (_enGPIO_Direct == enGPIO_Direct.IN)//設置I2C_GPIO
                {
                    m_GBV_globe.m_Method_CMD.SetBridge_Pin_Status(Bridge_Pin, GPIO_PIN_TYPE.HIGH, "100");
                    // Result only accumulates with &=, so once one level fails it stays false. A
                    // HIGH failure therefore also adds the LOW message below, giving "IN_HIGH Test
                    // Fail, IN_LOW Test Fail, ".
                    Result &= m_GBV_globe.m_Method_CMD.Get_Pin_Status(TestItem, GPIO_PIN_TYPE.HIGH);
                    if (!Result)
                    {
                        strFailDetail = strFailDetail + string.Format("{0}_{1} Test Fail, ", _enGPIO_Direct, GPIO_PIN_TYPE.HIGH);
                    }
                    // Pauses between the HIGH and the LOW check.
                    MyTool.Delay_ms(100);
                    m_GBV_globe.m_Method_CMD.SetBridge_Pin_Status(Bridge_Pin, GPIO_PIN_TYPE.LOW, "100");
                    Result &= m_GBV_globe.m_Method_CMD.Get_Pin_Status(TestItem, GPIO_PIN_TYPE.LOW);
                    if (!Result)
                    {
                        strFailDetail = strFailDetail + string.Format("{0}_{1} Test Fail, ", _enGPIO_Direct, GPIO_PIN_TYPE.LOW);
                    }
                }
                if (_enGPIO_Direct == enGPIO_Direct.OUT)//設置Bridge
                {
                    m_GBV_globe.m_Method_CMD.Set_Pin_Status(TestItem, GPIO_PIN_TYPE.HIGH);
                    Result &= m_GBV_globe.m_Method_CMD.GetBridge_Pin_Status(Bridge_Pin, GPIO_PIN_TYPE.HIGH);
                    if (!Result)
                    {
                        strFailDetail = strFailDetail + string.Format("{0}_{1} Test Fail, ", _enGPIO_Direct, GPIO_PIN_TYPE.HIGH);
                    }
                    MyTool.Delay_ms(100);
                    m_GBV_globe.m_Method_CMD.Set_Pin_Status(TestItem, GPIO_PIN_TYPE.LOW);
                    Result &= m_GBV_globe.m_Method_CMD.GetBridge_Pin_Status(Bridge_Pin, GPIO_PIN_TYPE.LOW);
                    if (!Result)
                    {
                        strFailDetail = strFailDetail + string.Format("{0}_{1} Test Fail, ", _enGPIO_Direct, GPIO_PIN_TYPE.LOW);
                    }
                }
                // Puts the pin back to OUTPUT_FLOAT after the test, whether it passed or failed.
                m_GBV_globe.m_Method_CMD.Set_IC_GPIO_Status(_enGPIO_Direct, TestItem, GPIO_PIN_TYPE.OUTPUT_FLOAT, 100);
            }
            else//二次判定
            {
                // Looks for the first report line containing "(Test Result)", then searches from
                // that line for the first line that contains the item's enum name. If the marker
                // is missing, FindIndex returns -1 and the next FindIndex throws
                // ArgumentOutOfRangeException. A missing item line makes the indexer below throw.
                int FindLine = _Report[TestItemNameDefine.enGpio_Test].FindIndex(x => x.Contains("(Test Result)"));
                int NowFindIndex = _Report[TestItemNameDefine.enGpio_Test].FindIndex(FindLine, x => x.Contains(TestItem.ToString()));
                // Takes the text between the first and second comma and trims it: the line
                // "SDA_Direct, Pass" gives "Pass". A line without a comma makes [1] throw
                // IndexOutOfRangeException.
                string str_Show = _Report[TestItemNameDefine.enGpio_Test][NowFindIndex].Split(',')[1].Trim();

                if (str_Show.Contains("Fail"))
                {
                    Result = false;
                }
                // Replaces strFailDetail rather than appending to it, unlike the JudgeTest path.
                strFailDetail = str_Show;
            }

            return Result;
        }

        /// <summary>
        /// Edge check of the IC interrupt line as seen from the bridge: it sets the IC INT to HIGH
        /// and reads the bridge, then, only if that passed, sets it to LOW and reads again.
        /// strFailDetail grows to "RISING Test Fail", "RISING Test FALLING Test Fail" or "RISING
        /// Test FALLING Test Pass". Other FunTypes parse the report the same way as
        /// I2C_GPIO_Pin_Test_Func, but match on the TestItem string itself.
        /// </summary>
        internal bool I2C_INT_Pin_Test_Func(FunType _Act, ref string strFailDetail , string TestItem)
        {
            bool Result = true;
            if(_Act == FunType.JudgeTest)
            {
                // Starts at ERROR, so the check passes only if the read leaves HIGH in getInt.
                GPIO_PIN_TYPE getInt = GPIO_PIN_TYPE.ERROR;
                m_GBV_globe.m_Method_CMD.Set_IC_INT_Status(GPIO_PIN_TYPE.INPUT, 100);
                strFailDetail = strFailDetail + string.Format("RISING Test ");
                m_GBV_globe.m_Method_CMD.Set_IC_INT_Status(GPIO_PIN_TYPE.HIGH, 100);
                m_GBV_globe.m_Method_CMD.Get_Bridge_INT_Status(ref getInt);

                if (getInt != GPIO_PIN_TYPE.HIGH)
                {
                    Result = false;
                    strFailDetail = strFailDetail + string.Format("Fail");
                }
                else
                {
                    // Pauses after the rising check before the falling check.
                    MyTool.Delay_ms(30);
                    strFailDetail = strFailDetail + string.Format("FALLING Test ");
                    m_GBV_globe.m_Method_CMD.Set_IC_INT_Status(GPIO_PIN_TYPE.LOW, 100);
                    // The same getInt is reused, so this read must now produce LOW.
                    m_GBV_globe.m_Method_CMD.Get_Bridge_INT_Status(ref getInt);
                    if (getInt != GPIO_PIN_TYPE.LOW)
                    {
                        Result = false;
                        strFailDetail = strFailDetail + string.Format("Fail");
                    }
                    else
                    {
                        strFailDetail = strFailDetail + string.Format("Pass");
                    }
                }
                // Puts the INT line back to OUTPUT_FLOAT on every path through JudgeTest.
                m_GBV_globe.m_Method_CMD.Set_IC_INT_Status(GPIO_PIN_TYPE.OUTPUT_FLOAT, 100);
            }
            else//二次判定
            {
                // Same two-step search as in I2C_GPIO_Pin_Test_Func, with the same exceptions when
                // the marker, the item line or the comma is missing.
                int FindLine = _Report[TestItemNameDefine.enGpio_Test].FindIndex(x => x.Contains("(Test Result)"));
                int NowFindIndex = _Report[TestItemNameDefine.enGpio_Test].FindIndex(FindLine, x => x.Contains(TestItem));
                string str_Show = _Report[TestItemNameDefine.enGpio_Test][NowFindIndex].Split(',')[1].Trim();

                if (str_Show.Contains("Fail"))
                {
                    Result = false;
                }
                strFailDetail = str_Show;
            }
            return Result;
        }
        #endregion GPIO_Test

        #region FW_Verify
        /// <summary>
        /// Parameters[0] must be a FunType: an empty array throws IndexOutOfRangeException, and any
        /// other type throws InvalidCastException. ReportAPI runs DownloadFW_Init. JudgeTest and
        /// SaveReport share DownloadFW_Test, which gets the whole array. UnReady returns false at
        /// once, and any other value returns true.
        /// </summary>
        public bool FW_Verify_API(params object[] Parameters)
        {
            bool Result = true;
            FunType _Act = (FunType)Parameters[0];
            switch (_Act)
            {
                case FunType.ReportAPI:
                    Result = DownloadFW_Init();
                    break;
                case FunType.JudgeTest:
                case FunType.SaveReport:

                    // The banner and the result line are written only for JudgeTest, so SaveReport
                    // runs the same test method without logging.
                    if (_Act == FunType.JudgeTest)
                    {
                        StaticVar.LogWrite(ConsoleLogType.Both, "\r\n************Sensor Test - FW Verify************\r\n");
                    }
                    Result = DownloadFW_Test(Parameters);
                    if (_Act == FunType.JudgeTest)
                    {
                        StaticVar.LogWrite(ConsoleLogType.Log, string.Format("Result: {0}\r\n", Result));
                    }
                    
                    break;
                case FunType.UnReady:
                    return false;
                default:
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Works on a local copy of the upgrade entry and registers the path, the force flag, the
        /// checksum and the reset flag. The copy is stored back and the method returns true.
        /// ReportPageName gets one slot that stays null here, and IsReportNull is not assigned.
        /// </summary>
        public virtual bool DownloadFW_Init()
        {
            TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enUpgrade];

            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enUpgrade);
            #region Report Table
            NowTestitem.iResultCnts = 1;
            NowTestitem.ReportPageName = new string[NowTestitem.iResultCnts];
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
            for (int i = 0; i < NowTestitem.iResultCnts; i++)
            {
                NowTestitem.DT_ReportArr[i] = new DataTable();
            }
            #endregion
            AddTestItemAttributes(ref NowTestitem.SPEC, "Path", "", "{0:S}"
                , enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_STRING, enSPECVisible.VISIBLE, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, "Force_Upgrade", false, "", enSPECShowType.Checkbox, enSPECFormat.FORMAT_BOOL, enSPECVisible.VISIBLE, 0, 0);
            // "0x{0:X}" renders a numeric value as hex with a prefix: 255 is shown as "0xFF".
            AddTestItemAttributes(ref NowTestitem.SPEC, "FW_Checksum", "0", "0x{0:X}"
                              , enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_NONE, enSPECVisible.VISIBLE, 0x0FFFFFF, 0);
            // A hidden checkbox; it defaults to false.
            AddTestItemAttributes(ref NowTestitem.SPEC, "Bridge_HW_Reset", false, "", enSPECShowType.Checkbox, enSPECFormat.FORMAT_BOOL, enSPECVisible.INVISIBLE, 0, 0); 
            ArrTestResult[TestItemNameDefine.enUpgrade] = NowTestitem;
            
            return true;
        }

        /// <summary>
        /// The base returns false, so FW_Verify_API reports failure for JudgeTest and SaveReport
        /// unless this is overridden.
        /// </summary>
        public virtual bool DownloadFW_Test(params object[] _Parms)
        {
            return false;
        }

        /// <summary>
        /// The base returns null instead of an array, so a caller that reaches the base version
        /// receives null.
        /// </summary>
        public virtual string[] CalculateVerifyCode(DevObject DevObj, string strMCU, bool isFWUpgrade = true)
        {
            return null;
        }

        /// <summary>
        /// The base does nothing.
        /// </summary>
        public virtual void Update_FW_Info() {
        }

        /// <summary>
        /// The base ignores HexPath and does nothing.
        /// </summary>
        public virtual void UpdateHexInfo(string HexPath, bool isFWUpgrade = true)
        {
        }
        #endregion FW_Verify

        #region ChargeCurve
       /// <summary>
       /// Result starts true and is combined with &amp;=, so for ReportAPI and JudgeTest it equals
       /// the callee's result. SaveReport, UnReady and any other value return true without doing
       /// any work.
       /// </summary>
       public bool ChargeCurve_API(params object[] Parameters)
        {
            bool Result = true;
            FunType _Act = (FunType)Parameters[0];
            switch (_Act)
            {
                case FunType.ReportAPI:
                    Result &= ChargeCurve_Init();
                    break;
                case FunType.JudgeTest:
                    StaticVar.LogWrite(ConsoleLogType.Both, "\r\n************Sensor Test - ChargeCurve************\r\n");
                    Result &= ChargeCurve_Test(Parameters);
                    break;
                case FunType.SaveReport:

                    break;

                case FunType.UnReady:
                   
                    break;
                default:
                    break;
            }
            return Result;
        }

        /// <summary>
        /// The base returns false, so ReportAPI through ChargeCurve_API fails unless this is
        /// overridden.
        /// </summary>
        protected virtual bool ChargeCurve_Init()
        {
            return false;
        }
        /// <summary>
        /// The base returns false; it receives the full Parameters array, FunType included.
        /// </summary>
        public virtual bool ChargeCurve_Test(params object[] Parameters)
        {
            return false;
        }
        #endregion ChargeCurve

        #region Frquency_Scan
        /// <summary>
        /// Same dispatch as ChargeCurve_API, but JudgeTest writes no log banner.
        /// </summary>
        public bool FrequencyScan_API(params object[] Parameters)
        {
            bool Result = true;
            FunType _Act = (FunType)Parameters[0];
            switch (_Act)
            {
                case FunType.ReportAPI:
                    Result &= FrequencyScan_Init();
                    break;
                case FunType.JudgeTest:
                    Result &= FrequencyScan_Test(Parameters);
                    break;
                case FunType.SaveReport:

                    break;

                case FunType.UnReady:
                 
                    break;
                default:
                    break;
            }
            return Result;
        }

        /// <summary>
        /// The base returns false.
        /// </summary>
        protected virtual bool FrequencyScan_Init()
        {
            return false;
        }
        /// <summary>
        /// The base returns false.
        /// </summary>
        public virtual bool FrequencyScan_Test(params object[] Parameters)
        {
            return false;
        }       
        #endregion Frquency_Scan

        #region ShortTest
        /// <summary>
        /// For ReportAPI, Parameters[2] must be a List&lt;Report_RawDataFormat&gt;, so callers pass
        /// at least three elements. JudgeTest, SaveReport and UnReady all call vbShortTest_Test
        /// with the whole array, so the test method can read the FunType itself.
        /// </summary>
        public bool ShortTest_API(params object[] Parameters)
        {
            bool Result = true;
            FunType _Act = (FunType)Parameters[0];
            switch (_Act)
            {
                case FunType.ReportAPI:
                    Result &= vbShortTest_Init((List<Report_RawDataFormat>)Parameters[2]);
                    break;
                case FunType.JudgeTest:
                    StaticVar.LogWrite(ConsoleLogType.Both, "\r\n************Sensor Test - Short_Test************\r\n");
                    Result &= vbShortTest_Test(Parameters);

                    // Runs after the test whatever its result: when a pattern is enabled, the main
                    // form gets WM_TESTRUN_CTRL with 8 and the short pattern type as its two
                    // arguments.
                    if (LocalVariable.VarSenTest_Multi.bIsPatternEnable)
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_TESTRUN_CTRL, (IntPtr)8, (IntPtr)(int)LocalVariable.VarSenTest_Multi.shortPatternType);
                    }
                    break;
                case FunType.SaveReport:
                    Result &= vbShortTest_Test(Parameters);
                    break;

                case FunType.UnReady:
                    Result &= vbShortTest_Test(Parameters);
                    break;
                default:
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Returns the last list in IN_Array when Parameter holds Rep_SHT_Data. This is the same
        /// list object, not a copy. If Rep_SHT_Data is absent or Parameter is empty, a new empty
        /// list is returned. Repeated Rep_SHT_Data entries pick the same list again. An empty
        /// IN_Array makes index -1 throw ArgumentOutOfRangeException.
        /// </summary>
        protected List<SHORT_STRUCT> ShortData_Calculate(TestStatus NowTestitem,
            List<Report_RawDataFormat> Parameter,
            List<List<SHORT_STRUCT>> IN_Array)
        {
            List<SHORT_STRUCT> Out_Array = new List<SHORT_STRUCT>();

            foreach (Report_RawDataFormat Shtcut_chos in Parameter)
            {
                switch (Shtcut_chos)
                {
                    case Report_RawDataFormat.Rep_SHT_Data:
                        int NowSel = IN_Array.Count - 1;
                        Out_Array = IN_Array[NowSel];
                        break;
                }
            }
            return Out_Array;
        }
        /// <summary>
        /// Registers the short-test spec fields, then sizes the report arrays by the number of
        /// formats in Parameters, one page per format. A null list throws at Count, and an empty
        /// list throws at Temp[0].
        /// </summary>
        protected bool vbShortTest_Init(List<Report_RawDataFormat> Parameters)
        {
            TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enShortTest];
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.Frame_Count, 1, "{0}",
                enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.INVISIBLE, 10, 1);

            // Only the TP_frNVDD_toOS station gets an RX_Skip field; every other station gets
            // BOTH_Skip in its place.
            if (LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.TP_frNVDD_toOS)
            {
                AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.RX_Skip, 0, "{0}",
                    enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.VISIBLE, Int32.MaxValue, Int32.MinValue);
            }
            else
            {
                AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.BOTH_Skip, 0, "{0}",
                    enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.VISIBLE, Int32.MaxValue, Int32.MinValue);
            }
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.TX_Skip, 0, "{0}",
                enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.DEBUG_VISIBLE, Int32.MaxValue, Int32.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.Keyline_Skip, 0, "{0}",
                enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.DEBUG_VISIBLE, Int32.MaxValue, Int32.MinValue);

            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.Relay_ChargeDelay, 1, "{0}",
                            enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.INVISIBLE, 100, 1);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.Relay_DisChargeDelay, 1, "{0}",
                            enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.INVISIBLE, 100, 1);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.S_Threshold, 8000, "{0}",
                            enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.INVISIBLE, 50000, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.Refix, false, "", enSPECShowType.Checkbox, enSPECFormat.FORMAT_BOOL, enSPECVisible.INVISIBLE, 0, 0);
            // The default pattern is stored as the enum member's name string, not as the enum
            // value.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.SHT_Pattern, enPatternType.Solid_GreenBlock.ToString(), "{0}", enSPECShowType.SHOW_ONLY,
    enSPECFormat.FORMAT_STRING, enSPECVisible.INVISIBLE, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.SHT_Color, "#FFFFFF", "{0:X}", enSPECShowType.SHOW_ONLY,
 enSPECFormat.FORMAT_STRING, enSPECVisible.INVISIBLE, 0, 0);            
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.Refix_V, 1000, "{0}",
    enSPECShowType.SHOW_ONLY, enSPECFormat.FORMAT_INT, enSPECVisible.INVISIBLE, 50000, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.bNoDCDC_CmdMode, false, "",
    enSPECShowType.Checkbox, enSPECFormat.FORMAT_BOOL, enSPECVisible.INVISIBLE, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_ShortTest.SHT_Base, false, "",
enSPECShowType.Checkbox, enSPECFormat.FORMAT_BOOL, enSPECVisible.INVISIBLE, 0, 0);

            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enShortTest);

            // Temp refers to the same list as Parameters; nothing is copied.
            List<Report_RawDataFormat> Temp = Parameters;
            int rowCount = Temp.Count;
            #region Report Table
            NowTestitem.ReportPageName = new string[rowCount];
            NowTestitem.RowHeaderName = new string[rowCount][];
            NowTestitem.DT_ReportArr = new DataTable[rowCount];
            for (int i = 0; i < rowCount; i++)
            {
                NowTestitem.DT_ReportArr[i] = new DataTable();
            }
            NowTestitem.IsReportNull = Enumerable.Repeat(true, rowCount).ToList();

            #endregion
            // Only the first page gets a name: a format named X_HorizontalAxis becomes "X". Pages
            // after the first keep null names.
            NowTestitem.ReportPageName[0] = Temp[0].ToString().Replace("_HorizontalAxis", "");
            // iResultCnts is set after the arrays, from the same count, so the two stay in step.
            NowTestitem.iResultCnts = rowCount;
            ArrTestResult[TestItemNameDefine.enShortTest] = NowTestitem;
            return true;
        }
        /// <summary>
        /// Unlike the other stubs, the base returns true, so ShortTest_API succeeds for test, save
        /// and unready calls unless this is overridden.
        /// </summary>
        public virtual bool vbShortTest_Test(params object[] Parameters)
        {
            return true;
        }
        /// <summary>
        /// Rebuilds page 0 of the short report. There is one string column per channel and one
        /// empty row per header. When the call is not for SaveReport or UnReady, it also builds one
        /// table of the same shape for each frame. It uses DT_ReportArr and RowHeaderName as
        /// vbShortTest_Init allocated them. NowTestitem is passed by ref, so the new tables reach
        /// the caller's variable.
        /// </summary>
        protected void ShortTest_ReportInit(FunType _Act,int inFrameCount, List<string> HeaderNames, ref TestStatus NowTestitem)
        {
            NowTestitem.DT_ReportArr[0] = new DataTable();

            bool KeyMode = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            // Takes the larger axis: with iAA_X 40 and iAA_Y 24, ColumnCount is 40. In HW key
            // mode, 3 keys raise it to 43, and the columns are named "1" to "43".
            int ColumnCount = LocalVariable.Var_Multi.DevPanelInfo.iAA_X > LocalVariable.Var_Multi.DevPanelInfo.iAA_Y ? LocalVariable.Var_Multi.DevPanelInfo.iAA_X : LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            if (KeyMode)
            {
                ColumnCount = ColumnCount + LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
            }

            for (int i = 0; i < ColumnCount; i++)
            {
                NowTestitem.DT_ReportArr[0].Columns.Add(string.Format("{0}", i + 1), typeof(string));
            }

            List<string> OutHeaderArray = new List<string>();
            foreach (var item in HeaderNames)
            {
                // Any header containing "NULL" becomes an empty label, for example "NULL_1"
                // becomes "". Its row is still created below, so the row count always matches
                // HeaderNames.Count.
                OutHeaderArray.Add(item.Contains("NULL") ? "" : item);
            }
            NowTestitem.RowHeaderName[0] = OutHeaderArray.ToArray();

            for (int i = 0; i < NowTestitem.RowHeaderName[0].Length; i++)
            {

                DataRow dr = NowTestitem.DT_ReportArr[0].NewRow();
                NowTestitem.DT_ReportArr[0].Rows.Add(dr);
            }

            // Saving and unready calls need only the report table, so they return before the frame
            // tables are touched.
            if (_Act == FunType.SaveReport || _Act == FunType.UnReady)
                return;
            ////////Frame//////////
            {
                // The frame tables are sized here, by the frame count of this run.
                if (NowTestitem.DT_FramDataArr == null || NowTestitem.DT_FramDataArr.Length < inFrameCount)
                    NowTestitem.DT_FramDataArr = new DataTable[inFrameCount];
                // Every frame table up to inFrameCount is recreated, even when the array is
                // reused. When the array is longer, entries past inFrameCount keep their earlier
                // tables. An inFrameCount of 0 builds no frames.
                for (int Frame = 0; Frame < inFrameCount; Frame++)
                {
                    NowTestitem.DT_FramDataArr[Frame] = new DataTable();
                    for (int i = 0; i < ColumnCount; i++)
                    {
                        NowTestitem.DT_FramDataArr[Frame].Columns.Add(string.Format("{0}", i + 1), typeof(string));
                    }
                    for (int i = 0; i < NowTestitem.RowHeaderName[0].Length; i++)
                    {

                        DataRow dr = NowTestitem.DT_FramDataArr[Frame].NewRow();
                        NowTestitem.DT_FramDataArr[Frame].Rows.Add(dr);
                    }
                }
            }
        }

        #endregion

        #region OpenTest
        /// <summary>
        /// Same dispatch as ShortTest_API: ReportAPI reads the format list from Parameters[2].
        /// JudgeTest, SaveReport and UnReady all call vbOpenTest_Test with the full array, and only
        /// JudgeTest writes the banner.
        /// </summary>
        public bool OpenTest_API(params object[] Parameters)
        {
            bool Result = true;
            FunType _Act = (FunType)Parameters[0];
            switch (_Act)
            {
                case FunType.ReportAPI:
                    Result &= vbOpenTest_Init((List<Report_RawDataFormat>)Parameters[2]);
                    break;
                case FunType.JudgeTest:
                    StaticVar.LogWrite(ConsoleLogType.Both, "\r\n************Sensor Test - Open_Test************\r\n");
                    Result &= vbOpenTest_Test(Parameters);
                    break;
                case FunType.SaveReport:
                    Result &= vbOpenTest_Test(Parameters);
                    break;

                case FunType.UnReady:
                    Result &= vbOpenTest_Test(Parameters);
                    break;
                default:
                    break;
            }
            return Result;
        }
        #endregion OpenTest
    }
}
