/*
 * Gathers the shared state of a multi-sensor test run: setting records, the TestResult states,
 * test item definitions, per-item status and spec data, log structs for several sensor tests, run
 * counters, timing, barcode and device identity strings, and default frequency-scan settings.
 * Apart from two struct constructors it has no methods, so outside code keeps every link between
 * these fields. Fields with initializers start as empty tables, lists or strings, or as zeroed log
 * structs. The arrays inside those structs, and fields such as ReportLink, stay null until they
 * are assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace CommonExt
{
    public class MultiSenTest_VAR
    {
        public nint handle;
        public struct MainSetting
        {
            public string strDefault;
            public string strKey;
            public string strName;
            public string strValue;

            /// <summary>
            /// The parameters come in the order Name, Key, Default, Value, which differs from the
            /// field order, so positional callers must follow this parameter list.
            /// </summary>
            public MainSetting(String Name, String Key, String Default, String Vaule)
            {
                strName = Name;
                strKey = Key;
                strDefault = Default;
                strValue = Vaule;
            }
        }
        /// <summary>
        /// Four descriptions put an ASCII comma before a Color member name. NT uses only a
        /// full-width comma and In has no comma, so splitting a description on ',' gives two parts
        /// for the first four members and one part for NT and In. In takes 4, one past NT.
        /// </summary>
        public enum TestResult
        {
            [Description("無裝置,Color.Silver")]
            NA = -1,

            [Description("有裝置，測試OK,Color.LightGreen")]
            PASS = 0,

            [Description("有裝置，測試NG,Color.Red")]
            FAIL = 1,

            [Description("有裝置，測試中,Color.Yellow")]
            Testing = 2,

            [Description("有裝置，還沒測")]
            NT = 3,
            [System.ComponentModel.Description("In")]
            In,
        }
        public struct TestControl
        {
            /// <summary>
            /// 要執行的Function 名稱
            /// </summary>
            public delScriptFunc delFun;

            /// <summary>
            /// Testing 的Table 名稱
            /// </summary>
            public string TableName;

            /// <summary>
            /// Testing 名稱
            /// </summary>
            public string Testitem_Name;

            /// <summary>
            /// 測試用的參數，可能會是Frame或Engine
            /// Pre_Para
            /// </summary>
            public List<RawDataJudgeCondition> Paramter_1;

            /// <summary>
            /// 需額外帶入的參數
            /// </summary>
            public object Paramter_2;

            /// <summary>
            /// 此測項要畫報告、統計FrameData的Range Pattern Names
            /// </summary>
            public string FileName;

            /// <summary>
            /// TableName stores the member name of _TableName as text. An undefined enum value
            /// would come out as its number instead. Para_3 ends up in FileName.
            /// </summary>
            public TestControl(string strName, TestItemNameDefine _TableName, delScriptFunc delFun, List<RawDataJudgeCondition> Para_1, object Para_2, string Para_3)
            {
                this.delFun = delFun;
                this.TableName = _TableName.ToString();
                this.Testitem_Name = strName;
                this.Paramter_1 = Para_1;
                this.Paramter_2 = Para_2;
                this.FileName = Para_3;
            }
        }
        public struct LineTestSetting
        {
            public string Name;
            public double Spec_Up;
            public double Spec_Low;
            public string strDefaultValue;
            public string strDisplayType;
            public enSPECFormat ValueFormat;
            public enSPECShowType ShowType;
            public enSPECVisible Visible;
        }
        /// <summary>
        /// A struct that holds tables, lists and arrays by reference: a copy shares those objects,
        /// but it has its own iResultCnts, iFailCnts and iTestSequence, so counts updated on a copy
        /// leave the original unchanged.
        /// </summary>
        public struct TestStatus
        {
            /// <summary>
            /// 此測項是否要執行測試
            /// </summary>
            public bool bEnable;

            /// <summary>
            /// 測項UI是否顯示
            /// </summary>
            public bool bTestitemVisible;
            /// <summary>
            /// [0]: Max DataTable
            /// [1]: Min DataTable
            /// [2]: Average DataTable
            /// </summary>
            public DataTable[] DT_FramDataArr;


            /// <summary>
            /// 同測項，X thresholds/Y thresholds
            /// </summary>
            public DataTable[] DT_ReportArr;

            /// <summary>
            /// FailData DataTable回傳後，Row數是否為整數
            /// </summary>
            public List<bool> IsReportNull;

            /// <summary>
            /// 此測項會跑幾種threshold，一次測試+
            /// </summary>
            public int iTestSequence;

            /// <summary>
            /// 測項總筆數
            /// </summary>
            public int iResultCnts;
            /// <summary>
            /// 測項Fail筆數
            /// </summary>
            public int iFailCnts;

            public int inSPEC_Row;

            /// <summary>
            /// SPEC Items : [0]:PreWin [1]:PreWin_M2 [2]:lk, [3]:slk, [4]:pRXS
            /// </summary>
            public List<_SPEC_> SPEC;
            public string strErrCode;
            public string strErrorCodeNumber;
            public string strTestItemName;
            public string[] ReportPageName;
            public string[][] RowHeaderName;

            //Spec UI Page name
            public string Spec_UI_PageName;
        }
        public struct _DefineFunction
        {
            public bool bNodeTest_En;
        }
        /// <summary>
        /// Values and limits are kept as strings, so code comparing them has to parse them first.
        /// </summary>
        public struct _RawGolden_
        {
            public List<String> Value;
            public List<String> MaxValue;
            public List<String> MinValue;
            /// <summary>
            /// 動態增加成員數:務必在專案的CommonFunc內建立繼承的Class，所有成員皆為bool
            /// </summary>
            public List<_DefineFunction> _DefineFunc_;
        }
        public struct _SPEC_
        {
            public double dMax;
            public double dMin;

            /// <summary>
            /// 是否有啟用SpecEnable，還沒開始測試不是true
            /// </summary>
            public bool bTestEn;

            /// <summary>
            /// Spec Table
            /// </summary>
            public DataTable dtValue;
            /// <summary>
            /// ComboBoxSelect is a separate string rather than an index into lsComBox, so nothing
            /// here keeps it among those entries.
            /// </summary>
            public String[] lsComBox;
            public String ComboBoxSelect;

            /// <summary>
            /// List<> will include some critical information between spec and golden judge.
            /// List<Max_Spec, Min_Spec, Golden_Max, Golden_Min, NA Spec, NA Golden, Type, Format>
            /// </summary>
            public List<_RawGolden_> lsDataTable_Value;
            public List<LineTestSetting> lsDrawingSpec;

            public enSPECFormat Format;
            public enSPECShowType ShowType;
            public enSPECVisible Visible;
            public string Name;

            /// <summary>
            /// InCellCId_Area   MATCH A COMBOX NAME
            /// </summary>
            public string strDataFormat;

            public string Default_Value;//New
        }
        /// <summary>
        /// The pass flags stand for the whole direction, while the node-failed arrays and value
        /// arrays hold per-node data. All arrays start null and are sized by whoever fills them.
        /// </summary>
        public struct log_mopen
        {
            public int[] frame_raw;
            public bool rx_delta_pass;
            public bool[] rx_delta_node_failed;
            public int[] rx_delta;

            public bool tx_avg_delta_pass;
            public bool[] tx_avg_delta_node_failed;
            public int[] tx_avg_delta;
        }
        public class GridView_Cell
        {
            /// <summary>
            /// Members take 0 to 4 in declaration order, from TestName to ReportLink.
            /// </summary>
            public enum ResultTable
            {
                TestName,
                SPEC,
                Status,
                Processbar,
                ReportLink,
            }

            public string strTotleReult_ErrCode = "";// 所有錯誤程式碼紀錄 取代TotleReult_ErrCode
        }
        public enSensorTest SensorTestMode;
        public bool bSettingsChange;
        public SensorTestStation NowStation;
        public bool bTestFailStop;
        /// <summary>
        /// Creating the struct with new leaves every array in it null. As a class field it can be
        /// changed in place, as in Short.x_diff = ..., but changes made to a local copy are not
        /// written back.
        /// </summary>
        public log_short Short = new log_short();
        public struct log_short
        {
            public bool[] x_node_failed;
            public bool[] y_node_failed;
            public int[] x_raw_slk;
            public int[] x_raw_lk;
            public int[] x_diff;
            public int[] y_raw_slk;
            public int[] y_raw_lk;
            public int[] y_diff;
            public int[] x_pass_count;
            public int[] y_pass_count;
        }
        public log_open Open = new log_open();
        public struct log_open
        {
            public int[] frame_raw;
            public bool[] node_failed;
        }
        public bool bMPResultStatus;
        public bool bRunningStatus;
        public log_mopen MOpen = new log_mopen();
        public log_uniformity Uniformity = new log_uniformity();
        /// <summary>
        /// Each check has the same pattern: an overall pass flag, a per-node failed array and, for
        /// most checks, the per-node values. rawdata_min_max instead keeps a single double.
        /// </summary>
        public struct log_uniformity
        {
            public int[] frame_raw;

            public bool key_rawdata_max_pass;
            public bool key_rawdata_min_pass;
            public bool[] key_rawdata_max_node_failed;
            public bool[] key_rawdata_min_node_failed;

            public bool rawdata_max_pass;
            public bool rawdata_min_pass;
            public bool[] rawdata_max_node_failed;
            public bool[] rawdata_min_node_failed;

            public bool rawdata_min_max_pass;
            public double rawdata_min_max_data;

            public bool win1_pass;
            public bool win2_pass;
            public bool[] win1_node_failed;
            public bool[] win2_node_failed;
            public int[] win1;
            public int[] win2;

            public bool txdiff_pass;
            public bool rxdiff_pass;
            public bool[] txdiff_node_failed;
            public bool[] rxdiff_node_failed;
            public double[] txdiff;
            public double[] rxdiff;
        }
        public log_p2p P2P = new log_p2p();
        public struct log_p2p
        {
            public int[] frame_raw;
            public bool[] node_failed;
        }

        /// <summary>
        /// Current Charge_Sweep Protocol version, "INI Path/ProtocolVersion"
        /// </summary>
        public Version INI_ProtocolVersion = new Version();

        /// <summary>
        /// 統計每個SensorTest各Item測試筆數內的結果
        /// </summary>
        public DataTable DT_SensorTest = new DataTable();

        /// <summary>
        /// The three counts are separate fields, so any relation between them is kept by the code
        /// that updates them.
        /// </summary>
        public struct _ResultStatistics_
        {
            public int iPassCounts;
            public int iFailCounts;
            public int iTotalCounts;
        }

        /// <summary>
        /// 統計此次測試，所有項目的結果次數
        /// </summary>
        public _ResultStatistics_ AllTestCount = new _ResultStatistics_();
        public string strLableInfor = "";
        /// <summary>
        /// 最終報告有可能在其他路徑，因為在不同網路環境 PC 執行
        /// </summary>
        public string strFinalReportPath = "";
        public string strProfileAbsolutePath = "";
        /// <summary>
        /// Starts at 1, not 0.
        /// </summary>
        public int iScreenNum = 1;

        public List<TestControl> lsTestItemDefine = new List<TestControl>();
        public string strTestItemName = "";
        public List<string> lsFPC_Warning = new List<string>();
        public bool m_OnRepaintEvent = true;
        public string strBarCodeText = "";
        public string ExternalBarcode = "";
        /// <summary>
        /// Both times start as DateTime.MinValue, so their difference is zero until they are set.
        /// </summary>
        public DateTime dtEndTime = new DateTime();
        public DateTime dtStartTime = new DateTime();
        public GridView_Cell _GridView_Cell = new GridView_Cell();
        public int iFW_ID;
        public int iCustomerID;
        public ThirdPartyTools.Orientations RotationAngle;

        public List<int> Firmware_Arr = new List<int>();
        public string sEDID = string.Empty;
        public string sManufactureCode = string.Empty; //03250
        public string sProductCode = string.Empty;//1000
        public string sOriginalCustomerID = string.Empty;//0000
        public string sOriginalFWID = string.Empty;
        public string sSensorID = string.Empty;//000001
        public string sModualName = string.Empty;
        public string sMode = string.Empty;
        public string sICProductionInfo = string.Empty;
        public string sErrorCode = string.Empty;
        public bool bNoReport;

        /// <summary>
        /// 是否是Pattern 需要進行有謹慎進行型態轉換的生命，因為有會會有Array[20][20], 程式會當成20列，實際需20行
        /// </summary>
        public bool bIsPatternEnable, bIsShortHopping;
        public enPatternType shortPatternType;

        public bool bBridge_HW_Reset = false;

        public bool g_bFPCFormIsClosed, m_bDrawTestStop;
        public bool m_TimerStart;
        public double TotalTestTimeSpand;

        public Color cl_ShortPatternColor;
        public int iTotalFailCounts;
        public string tmpReportLink;
        /// <summary>
        /// Not initialized here, unlike most collections in this class, so it is null until it is
        /// assigned.
        /// </summary>
        public Dictionary<string, string> ReportLink;
        /// <summary>
        /// 紀錄Testing blinking
        /// </summary>
        public int BlinkTimer;

        public bool bIsDevErr;

        /// <summary>
        /// The collection initializer calls Add for each pair, so a repeated key would throw when
        /// an instance is constructed. Each instance gets its own dictionary, so changing one
        /// instance's defaults leaves others unchanged. SWCap_Start and SWCap_End are both 4.
        /// </summary>
        public Dictionary<INI_Name_FrequencyScan_V6, int> FrequencyScan_V6_Default = new Dictionary<INI_Name_FrequencyScan_V6, int>()
        {
           {INI_Name_FrequencyScan_V6.ScanDataType,1},//NFPenData=1
                {INI_Name_FrequencyScan_V6.FrameCount, 10},
                {INI_Name_FrequencyScan_V6.MC_FrameCount, 10},
                {INI_Name_FrequencyScan_V6.Dump_FrameCount, 10},
                {INI_Name_FrequencyScan_V6.Sine_Start, 50},
                {INI_Name_FrequencyScan_V6.Sine_End, 250},
                {INI_Name_FrequencyScan_V6.Sine_Step, 1},
                {INI_Name_FrequencyScan_V6.SWCap_Start, 4},
                {INI_Name_FrequencyScan_V6.SWCap_End, 4},
                {INI_Name_FrequencyScan_V6.SWCap_Step, 2},
                {INI_Name_FrequencyScan_V6.Self_Start, 4},
                {INI_Name_FrequencyScan_V6.Self_End, 300},
                {INI_Name_FrequencyScan_V6.Self_Step, 4},
                {INI_Name_FrequencyScan_V6.Dump_Start, 4},
                {INI_Name_FrequencyScan_V6.Dump_End, 100},
                {INI_Name_FrequencyScan_V6.Dump_Step, 4},
                {INI_Name_FrequencyScan_V6.Window_Type, 1},
                {INI_Name_FrequencyScan_V6.Best_Frequency_Window_Type, 5},
        };
    }
}
