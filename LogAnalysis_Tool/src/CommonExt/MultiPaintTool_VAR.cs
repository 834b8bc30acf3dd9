/*
 * Holds state for the live paint and monitor views: raw pen and finger report buffers, snapshots
 * of pen, finger and key state, display options, performance figures, debug mappings and SNR
 * history. Pen, finger and key state each come as a New array and an Old array of the same type.
 * That holds a current and a previous sample side by side, and each array starts with one slot,
 * matching iMaxSupportPen of 1. The nested types only hold data and copy themselves.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;



namespace CommonExt
{
    //
    //  ==> Same Name for Page Change
    //
    public class MultiPaintTool_VAR
    {
        public IntPtr handle;
        public struct stuTouchKey
        {
            public stuTouchKey(bool _boTouchStatus, int _inPressure)
            {
                this.bTouch = _boTouchStatus;
            }
            public bool bTouch;
        }

        public int iMaxSupportPen = 1;      // MAX Support 1 Pen
        public bool bRunningStatus;
        /// <summary>
        /// MonitorFingerBuff and MonitorPenBuff are not created here and stay null until a caller
        /// assigns them.
        /// </summary>
        public FingerStatus[] MonitorFingerBuff;
        public PenStatus MonitorPenBuff;
        public int iFingerID = 0;
        public bool isPenUsing = false;
        public bool bKeyChanged = false;


        /// <summary>
        /// Both raw report buffers are fixed at 0x40 (64) bytes; writers must stay inside that
        /// length.
        /// </summary>
        public byte[] PenRawData = new byte[0x40];
        public byte[] FingerRawData = new byte[0x40];

        public bool bTouchStatus = false;
        /// <summary>
        /// stuTouchKey is a struct, so these one-slot arrays start with a default entry whose
        /// bTouch is false.
        /// </summary>
        public stuTouchKey[] strKey_New = new stuTouchKey[1];
        public stuTouchKey[] strKey_Old = new stuTouchKey[1];

        /// <summary>
        /// FingerStatus and PenStatus are classes, so these one-slot arrays start holding null; a
        /// slot needs an object before its fields can be read or written.
        /// </summary>
        public FingerStatus[] stuFinger_New = new FingerStatus[1];
        public FingerStatus[] stuFinger_Old = new FingerStatus[1];
        public FingerStatus[] Finger_History = new FingerStatus[1];
        public PenStatus[] stuPen_New = new PenStatus[1];
        public PenStatus[] stuPen_Old = new PenStatus[1];
        public int[] iChangeFlag = new int[1];

        public enTouchStatus PenTouchStatus = enTouchStatus.Release;

        public Stopwatch _DeltaTimer;
        public int iErrPktCnts = 0;
        public int iFingerCount;            // For Finger Count  ; for checksum err Calculate


        public int inTxFREQ;

        public bool isCheckSumError;
        public byte checkSumData;


        /// <summary>
        /// Pen Data Parse define
        /// (R) Real Time Algorithm Monitor
        /// (L) Log file information
        /// </summary>
        // 1.  Pen Status  (R)
        // 2.  Pen battery Level
        // 3.  Finger SNR
        // 4.  Pen SNR
        // 5.  Jitter
        // 6.  Shaking
        // Display information : define what u wanna watch
        public class _Settings
        {
            /// <summary>
            /// Every display option starts off, and each property below only reads or writes its
            /// private field.
            /// </summary>
            private bool _Display_AlgoInfo_ = false;
            private bool _bTouchUpCircle_ = false;
            private bool _bPenStatusBar_ = false;
            private bool _DisplayCoordinate_ = false;
            private bool _Show_Performace_ = false;
            public bool DisplayCoordinate { get{ return _DisplayCoordinate_; } set { _DisplayCoordinate_ = value; } }
            public bool Display_AlgoInfo { get { return _Display_AlgoInfo_; } set { _Display_AlgoInfo_ = value; } }
            public bool TouchUpCircle_En { get{ return _bTouchUpCircle_; } set{ _bTouchUpCircle_ = value;}}
            public bool PenStatusBar_En { get { return _bPenStatusBar_; } set { _bPenStatusBar_ = value; } }
            public bool Performance_En { get { return _Show_Performace_; } set { _Show_Performace_ = value; } }
            /// <summary>
            /// Starts as a list holding only Normal. The getter hands out the list itself, so
            /// changes through it reach every holder of this settings object, and the setter
            /// replaces the whole list.
            /// </summary>
            private List<enSpinDirection> _SpinDirection_ = new List<enSpinDirection>(){ enSpinDirection.Normal };
            public List<enSpinDirection> SpinDirection { get { return _SpinDirection_; } set { _SpinDirection_ = value; } }
            
            private List<enBackGroundPattern> _Pattern_ = new List<enBackGroundPattern>(){ enBackGroundPattern.None};
            public List<enBackGroundPattern> Pattern { get { return _Pattern_; } set { _Pattern_ = value; } }

            public uint lcm_physical_x;

            public uint lcm_physical_y;
        }
        public class Performace
        {
            public List<FingerStatus> all_points;
            public List<double> all_gaps;
            public double max_jitter;
            public double max_gap_ratio;
            /// <summary>
            /// A new object holds no points or gaps and both maxima are 0.
            /// </summary>
            public Performace()
            {
                this.all_points = new List<FingerStatus>();
                this.all_gaps = new List<double>();
                this.max_jitter = 0;
                this.max_gap_ratio = 0;
            }
        }
        /// <summary>
        /// One slot, holding null until a Performace object is put in it.
        /// </summary>
        public Performace[] performace = new Performace[1]; // 01.21.00 multi pen
        public class _VirtualBtn
        {
            public bool bVisible;
            public int iWidth;
            public int iHeight;
            public string Text = "";
            public Point StartPos = new Point();
            public Point EndPos = new Point();
        }
        public struct ReportIndex
        {
            public int iContactCount;
            public int iAlgoMode;
            public int iSNR_FrameCount;
            public int iPen_TermCount;
        }
        public int Finger_SNR_FrameCounts;
        public enPaintTestObj NowPaintTestObj;

        public class PenStatus
        {
            public bool bDataIn;
            public bool bTouch;
            public bool bErase;
            public bool bBarrelSwitch;
            public bool bInvert;
            public bool bInRange;
            public int iPosition_X;
            public int iPosition_Y;
            public int iPressure;
            public int iX_Tilt;
            public int iY_Tilt;
            /// <summary>
            /// Copies every field, and all are value types, so later changes to either object do
            /// not reach the other.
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
            }
            /// <summary>
            /// The tilt fields are not set here and keep their default 0, so every field of a new
            /// PenStatus is false or 0.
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
        public class FingerStatus
        {
            public bool bDataIn;
            public bool bTouch;
            public int iPosition_X;
            public int iPosition_Y;
            public int iPressure;
            /// <summary>
            /// Field-by-field copy of value types, giving an independent snapshot of the source
            /// finger.
            /// </summary>
            public FingerStatus(FingerStatus inObj)
            {
                this.bDataIn = inObj.bDataIn;
                this.bTouch = inObj.bTouch;
                this.iPosition_X = inObj.iPosition_X;
                this.iPosition_Y = inObj.iPosition_Y;
                this.iPressure = inObj.iPressure;
            }
            public FingerStatus()
            {
                this.bDataIn = false;
                this.bTouch = false;
                this.iPosition_X = 0;
                this.iPosition_Y = 0;
                this.iPressure = 0;
            }
            public FingerStatus(bool _bDataIn, bool _bTouch, int _inPosition_X, int _inPosition_Y, int _inPressure)
            {
                this.bDataIn = _bDataIn;
                this.bTouch = _bTouch;
                this.iPosition_X = _inPosition_X;
                this.iPosition_Y = _inPosition_Y;
                this.iPressure = _inPressure;
            }
        }
        public struct Pressure
        {
            public int douScale;
            public int inDataRange_Max;
            public int inDataRange_Min;
            public int inPenWidth_Max;
            public int inPenWidth_Min;
        }


        /// <summary>
        /// FOR Debug 
        /// </summary>
        public Dictionary<string, string> DebugSectionMapping = new Dictionary<string, string>();
        public Dictionary<string, List<int>> DebugMappingBuff = new Dictionary<string, List<int>>();
        /// <summary>
        /// Readonly, so the object used for lock statements cannot be swapped while threads lock on
        /// it.
        /// </summary>
        public readonly object _lock = new object();

        public List<float> Finger_lsSNR_Value = new List<float>();

        public Dictionary<string, string> PenDebugSectionMapping = new Dictionary<string, string>();
        public Dictionary<string, List<int>> PenDebugMappingBuff = new Dictionary<string, List<int>>();
        /// <summary>
        /// Non-generic Queue of object, so each item must be cast back to its type when dequeued.
        /// </summary>
        public Queue DebugPenQ = new Queue();

        // for Pen & Finger SNR
        public int[] Pen_SNR_X_FrameCounts = new int[6];
        /// <summary>
        /// Like the X array above, six counters starting at 0; only indexes 0 to 5 exist.
        /// </summary>
        public int[] Pen_SNR_Y_FrameCounts = new int[6];

        public List<float> Pen_lsSNR_X_Value = new List<float>();
        public List<float> Pen_lsSNR_Y_Value = new List<float>();
    }
}
