/*
 * Holds shared state for a touch and pen painting tool: current and previous finger, pen and key
 * samples, 64-byte raw packets, error and checksum values, SNR and performance buffers, and nested
 * types for samples, on-screen buttons and display settings. The class has no methods of its own,
 * so the order of updates and any locking are left to the code that shares an instance, with _lock
 * as the object provided for that. Arrays of class types start with a null element, while the
 * struct array starts with a default value.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

namespace CommonExt
{
    public class MultiPaintTool_VAR
    {
        public IntPtr handle;
        public uint frame_cnt;
        public _FileEmployee FileEmployee;
        public FingerStatus[] MonitorFingerBuff;
        public PenStatus MonitorPenBuff;

        /// <summary>
        /// 紀錄系統是否在檢知Tip-Switch開關(出現該類訊息代表手寫筆出現接觸狀態)
        /// </summary>
        public Boolean bRunningStatus;                                      //running status        

        /// <summary>
        /// 將藍芽設備餵進來的RAW DATA, Decode出來是否ID有更改
        /// </summary>
        public int iFingerID;                                   //ID

        /// <summary>
        /// 檢知是否有PEN in USE
        /// </summary>
        public bool isPenUsing;

        /// <summary>
        /// 緩存Key變更狀態(目前暫未使用)
        /// </summary>
        public bool bKeyChanged;

        /// <summary>
        /// 緩存Touch狀態(目前暫未使用)
        /// </summary>
        public bool bTouchStatus;

        /// <summary>
        /// 用在進行Delta MSec值
        /// </summary>
        public Stopwatch _DeltaTimer;

        /// <summary>
        /// 記錄累積錯誤封包數
        /// </summary>
        public int iErrPktCnts;

        /// <summary>
        /// 紀錄目前same-Line偵測是目前多少個Spot>
        /// </summary>
        public int iFingerCount;

        public int inTxFREQ;

        /// <summary>
        /// Checksum state for a packet: an error flag and the checksum byte, false and 0 until set.
        /// </summary>
        public bool isCheckSumError;

        public byte checkSumData;

        public enPaintTestObj NowPaintTestObj;
        public int Finger_SNR_FrameCounts;
        /// <summary>
        /// Each single-slot array of a class type, such as this one and the FingerStatus and
        /// PenStatus arrays below, starts holding null, so its element must be assigned before any
        /// field on it is read.
        /// </summary>
        public Performance[] performance = new Performance[1];
        /// <summary>
        /// Unlike the array above, the stylus record is constructed here with empty point and gap
        /// lists.
        /// </summary>
        public Performance stylus_performance = new Performance();
        public int[] iChangeFlag = new int[1];
        public int iMaxSupportPen = 1;
        /// <summary>
        /// Both raw buffers start as 64 zeroed bytes.
        /// </summary>
        public byte[] PenRawData = new byte[64];
        public byte[] FingerRawData = new byte[64];

        /// <summary>
        /// stuTouchKey is a struct, so these one-element arrays start with a usable element whose
        /// bTouch is false, unlike the class-typed arrays around them.
        /// </summary>
        public stuTouchKey[] strKey_New = new stuTouchKey[1];
        public stuTouchKey[] strKey_Old = new stuTouchKey[1];

        public FingerStatus[] stuFinger_New = new FingerStatus[1];         //目前
        public FingerStatus[] stuFinger_Old = new FingerStatus[1];         //歷史
        public FingerStatus[] stuFinger2_New = new FingerStatus[1];        //目前
        public FingerStatus[] stuFinger2_Old = new FingerStatus[1];        //歷史

        /// <summary>
        /// Both maps start empty and hold arrays of samples keyed by enPaintingCount; reading a key
        /// that was never added through the indexer throws KeyNotFoundException.
        /// </summary>
        public Dictionary<enPaintingCount, FingerStatus[]> dicFinger_New = new Dictionary<enPaintingCount, FingerStatus[]>();
        public Dictionary<enPaintingCount, FingerStatus[]> dicFinger_Old = new Dictionary<enPaintingCount, FingerStatus[]>();

        public FingerStatus[] Finger_History = new FingerStatus[1];
        public PenStatus[] stuPen_New = new PenStatus[1];          //目前
        public PenStatus[] stuPen_Old = new PenStatus[1];          //歷史
        public PenStatus[] stuPen2_New = new PenStatus[1];         //目前
        public PenStatus[] stuPen2_Old = new PenStatus[1];         //歷史
        public Dictionary<enPaintingCount, PenStatus[]> dicPen_New = new Dictionary<enPaintingCount, PenStatus[]>();
        public Dictionary<enPaintingCount, PenStatus[]> dicPen_Old = new Dictionary<enPaintingCount, PenStatus[]>();

        /// <summary>
        /// Pen contact state starts at Release.
        /// </summary>
        public enTouchStatus PenTouchStatus = enTouchStatus.Release;

        /// <summary>
        /// 與Structure搭配, 決定那些Section是要進行Mapping的
        /// </summary>
        public Dictionary<string, string> DebugSectionMapping = new Dictionary<string, string>();
        public Dictionary<string, List<int>> DebugMappingBuff = new Dictionary<string, List<int>>();

        /// <summary>
        /// 建立一個Buff, 存放目前START->END 所有的Finger Related Func. 的BUFF
        /// </summary>
        public List<float> Finger_lsSNR_Value = new List<float>();

        /// <summary>
        /// 與Structure搭配, 決定那些Section是要進行Mapping的
        /// </summary>
        public Dictionary<string, string> PenDebugSectionMapping = new Dictionary<string, string>();
        public Dictionary<string, List<int>> PenDebugMappingBuff = new Dictionary<string, List<int>>();
        /// <summary>
        /// A read-only object for callers to lock on; the non-generic Queue below is not
        /// synchronized by itself, so code that shares it across threads can lock on this object
        /// around each access.
        /// </summary>
        public readonly object _lock = new object();
        public Queue DebugPenQ = new Queue();

        /// <summary>
        /// Six zeroed counters per axis, so valid indexes run from 0 to 5.
        /// </summary>
        public int[] Pen_SNR_X_FrameCounts = new int[6];
        public int[] Pen_SNR_Y_FrameCounts = new int[6];
        /// <summary>
        /// X and Y SNR values are gathered in separate lists that start empty.
        /// </summary>
        public List<float> Pen_lsSNR_X_Value = new List<float>();
        public List<float> Pen_lsSNR_Y_Value = new List<float>();

        /// <summary>
        /// A mutable sample point used by Performance; the constructor takes the touched flag
        /// first, then x, then y.
        /// </summary>
        public class point
        {
            public int x;
            public int y;
            public bool touched;
            public point(bool _touched, int _x, int _y)
            {
                this.touched = _touched;
                this.x = _x;
                this.y = _y;
            }
        }

        /// <summary>
        /// Collects points and gaps for one measurement; both lists start empty and both maxima
        /// start at 0, so a maximum stays 0 until some code raises it.
        /// </summary>
        public class Performance
        {
            public List<point> all_points;
            public List<double> all_gaps;
            public double max_jitter;
            public double max_gap_ratio;
            public Performance()
            {
                this.all_points = new List<point>();
                this.all_gaps = new List<double>();
                this.max_jitter = 0;
                this.max_gap_ratio = 0;
            }
        }

        /// <summary>
        /// DateBase to display for Penn <=2048項目
        /// </summary>
        public class PenStatus
        {
            public bool bDataIn;        //<= True(代表已有資料)/False(代表資料尚未作DeCode)
            public bool bTouch;         //<= Pen是否有發生Tip_Switch動作
            public bool bErase;         //<= Pen筆尖往擦除方向滑動
            public bool bBarrelSwitch;  //<= Pen之前設計中的SWB
            public bool bInvert;        //<= Pen是否是反面朝front
            public bool bInRange;       //<= Pen是否在感應範圍內
            public int iPosition_X;      //<= Pen當下座標點X
            public int iPosition_Y;      //<= Pen當下座標點Y
            public int iPressure;        //<= EMR對筆壓動態調整(可做筆刷大小控制)
            public int iX_Tilt;
            public int iY_Tilt;
            public uint iPen_ID;

            /// <summary>
            /// Copies every field of inObj, including tilt and ID, into a new instance; since all
            /// fields are value types the copy shares nothing with the source, and a null argument
            /// throws NullReferenceException.
            /// </summary>
            public PenStatus(PenStatus inObj)
            {
                this.bDataIn = inObj.bDataIn;
                this.bTouch = inObj.bTouch;
                this.bErase = inObj.bErase;
                this.bBarrelSwitch = inObj.bBarrelSwitch;
                this.bInvert = inObj.bInvert;
                this.bInRange = inObj.bInRange;
                this.iPosition_X = inObj.iPosition_X;
                this.iPosition_Y = inObj.iPosition_Y;
                this.iPressure = inObj.iPressure;
                this.iX_Tilt = inObj.iX_Tilt;
                this.iY_Tilt = inObj.iY_Tilt;
                this.iPen_ID = inObj.iPen_ID;
            }
            /// <summary>
            /// Tilt and ID are not set here and keep their default of 0, the same value the
            /// explicitly set fields receive.
            /// </summary>
            public PenStatus()
            {
                this.bDataIn = false;
                this.bTouch = false;
                this.bErase = false;
                this.bBarrelSwitch = false;
                this.bInvert = false;
                this.bInRange = false;
                this.iPosition_X = 0;
                this.iPosition_Y = 0;
                this.iPressure = 0;
            }
        }
        /// <summary>
        /// DateBase to display for Finger
        /// </summary>
        public class FingerStatus
        {
            public bool bDataIn;        //<=True(代表已有資料)/False(代表資料尚未發生處理)
            public bool bTouch;         //<=目前此Finger處在觸碰畫面上
            public int iPosition_X;      //<=目前Finger所點擊的X座標
            public int iPosition_Y;      //<=目前Finger所點擊的Y座標
            public int iWidth;
            public int iHeight;
            public int iPressure;        //<=保留未使用

            /// <summary>
            /// Field-by-field copy of all seven values; the new object shares no state with inObj.
            /// </summary>
            public FingerStatus(FingerStatus inObj)
            {
                this.bDataIn = inObj.bDataIn;
                this.bTouch = inObj.bTouch;
                this.iPosition_X = inObj.iPosition_X;
                this.iPosition_Y = inObj.iPosition_Y;
                this.iWidth = inObj.iWidth;
                this.iHeight = inObj.iHeight;
                this.iPressure = inObj.iPressure;
            }

            /// <summary>
            /// Width and height are left at their default of 0.
            /// </summary>
            public FingerStatus()
            {
                this.bDataIn = false;
                this.bTouch = false;
                this.iPosition_X = 0;
                this.iPosition_Y = 0;
                this.iPressure = 0;
            }

            /// <summary>
            /// Sets all seven fields from the arguments in the order data flag, touch flag, X, Y,
            /// width, height, pressure.
            /// </summary>
            public FingerStatus(bool _bDataIn, bool _bTouch, int _inPosition_X, int _inPosition_Y, int _iWidth, int _iHeight, int _inPressure)
            {
                this.bDataIn = _bDataIn;
                this.bTouch = _bTouch;
                this.iPosition_X = _inPosition_X;
                this.iPosition_Y = _inPosition_Y;
                this.iWidth = _iWidth;
                this.iHeight = _iHeight;
                this.iPressure = _inPressure;
            }
            /// <summary>
            /// Same as the seven-argument form but without size, so width and height stay 0.
            /// </summary>
            public FingerStatus(bool _bDataIn, bool _bTouch, int _inPosition_X, int _inPosition_Y, int _inPressure)
            {
                this.bDataIn = _bDataIn;
                this.bTouch = _bTouch;
                this.iPosition_X = _inPosition_X;
                this.iPosition_Y = _inPosition_Y;
                this.iPressure = _inPressure;
            }
        }
        /// <summary>
        /// DateBase to display for Key
        /// </summary>
        public struct stuTouchKey
        {
            public bool bTouch;     //<=目前Key是否是點擊狀態
            /// <summary>
            /// Only the touch flag is stored, as the struct has no other field; a C# struct
            /// constructor must assign every field, which this single assignment does.
            /// </summary>
            public stuTouchKey(bool _boTouchStatus, int _inPressure)
            {
                bTouch = _boTouchStatus;
            }
        }
        

        /// <summary>
        /// 虛擬鍵盤 資料格式
        /// </summary>
        public class _VirtualBtn
        {
            public bool bVisible;
            public int iWidth;
            public int iHeight;
            /// <summary>
            /// Both corner points start at (0,0) and the caption starts empty until set.
            /// </summary>
            public System.Drawing.Point StartPos = new System.Drawing.Point();      //<=此KEY放在UI上的起始座標
            public System.Drawing.Point EndPos   = new System.Drawing.Point();      //<=此KEY放在UI上的結束座標
            public string Text = "";
        }


        /// <summary>
        /// Display options for the painting view: every flag starts false, the physical LCM sizes
        /// start at 0, and the spin and pattern lists each start with one entry, Normal and None.
        /// </summary>
        public class _Settings
        {
            private bool _Display_AlgoInfo_        = false;
            private bool _bTouchUpCircle_          = false;     //<=各隻筆觸碰時是否啟用放大範圍
            private bool _bPenStatusBar_           = false;
            private bool _bSWAPXY_                 = false;     //<=是否將X/Y對調
            private bool _bIsShowTrajectoryDot_    = false;      //<=是否將座標點顯示出來
            private bool _bHoverCircle_En          = false;      //<=(此項目已從功能拿掉, 暫留)
            private bool _DisplayCoordinate_       = false;

            private List<enSpinDirection> _SpinDirection_ = new List<enSpinDirection>() { enSpinDirection.Normal };  //<=UI Mapping 順時方向
            private List<enBackGroundPattern> _Pattern_ = new List<enBackGroundPattern>() { enBackGroundPattern.None }; //<=UI 格線要顯示的Pattern
            private bool _Show_Performace_ = false;
            /// <summary>
            /// Both LCM sizes are unsigned, so they cannot go below 0.
            /// </summary>
            public uint lcm_physical_x = 0;  // data range x accor spinning
            public uint lcm_physical_y = 0;

            /// <summary>
            /// Plain accessors over the private flags; none of them checks the value or reacts to
            /// it.
            /// </summary>
            public bool DisplayCoordinate
            {
                get { return _DisplayCoordinate_; }
                set { _DisplayCoordinate_ = value; }
            }
            public bool Display_AlgoInfo
            {
                get { return _Display_AlgoInfo_; }
                set { _Display_AlgoInfo_ = value; }
            }
            public bool TouchUpCircle_En
            {
                get { return _bTouchUpCircle_; }
                set { _bTouchUpCircle_ = value; }
            }
            public bool HoverCircle_En
            {
                get { return _bHoverCircle_En; }
                set { _bHoverCircle_En = value; }
            }
            public bool PenStatusBar_En
            {
                get { return _bPenStatusBar_; }
                set { _bPenStatusBar_ = value; }
            }

            public bool Performance_En
            {
                get { return _Show_Performace_; }
                set { _Show_Performace_ = value; }
            }

            public bool bSWAPXY
            {
                get { return _bSWAPXY_; }
                set { _bSWAPXY_ = value; }
            }

            public bool bIsShowTrajectoryDot
            {
                get { return _bIsShowTrajectoryDot_; }
                set { _bIsShowTrajectoryDot_ = value; }
            }

            /// <summary>
            /// The getter hands out the live list, so changes made through it show up in these
            /// settings without calling the setter.
            /// </summary>
            public List<enSpinDirection> SpinDirection
            {
                get { return _SpinDirection_; }
                set { _SpinDirection_ = value; }
            }

            /// <summary>
            /// The setter swaps the list reference; a null assigned here is returned as null by the
            /// getter.
            /// </summary>
            public List<enBackGroundPattern> Pattern
            {
                get { return _Pattern_; }
                set { _Pattern_ = value; }
            }
        }

        /// <summary>
        /// Groups a scale with data range and pen width limits, all int values that default to 0.
        /// </summary>
        public struct Pressure
        {
            public int douScale;
            public int inDataRange_Max;
            public int inDataRange_Min;
            public int inPenWidth_Max;
            public int inPenWidth_Min;
        }

        /// <summary>
        /// Four int counters that all default to 0 in a new instance.
        /// </summary>
        public struct ReportIndex
        {
            public int iContactCount;
            public int iAlgoMode;
            public int iSNR_FrameCount;
            public int iPen_TermCount;
        }

    }
}
