/*
 * Holds display settings and run state for painting and paint tests: colour tables, scaling, pen
 * report counters, a report queue with its lock and signal, and line settings for test patterns.
 * WaitForResult is the one method. It stores the line setting for the current pattern, then hands
 * the retry flag, the test result and the collected error text back to the caller, copying the
 * first two under mutRuningHandle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using static ThirdPartyTools.clsParading;
namespace CommonExt
{
    public class PaintTool_Var
    {
        public Color[] coFingerColor;
        public bool bPaintingMonitor_Runing = false;
        public DataDisplayMode CoordinateDisplayMode;

        public enPenPressureEffect PenPressure;
        public enPenTiltType PenTiltType;
        public enSpinDirection _SpinDirection;

        public bool ShowWelrovikIcon = false;

        public double douScale_Height;
        public double douScale_Width;
        public Color[] inFingerColorRBG;
        public int AlgoMode;

        public readonly object report_lock = new object();
        /// <summary>
        /// A non-generic Queue with no locking of its own. report_lock gives callers a lock object,
        /// and report_WaitHandle is an AutoResetEvent that starts unsignaled and lets one waiter
        /// through per Set.
        /// </summary>
        public Queue report_q = new Queue();
        public AutoResetEvent report_WaitHandle = new AutoResetEvent(false);

        public MultiPaintTool_VAR._Settings Settings = new MultiPaintTool_VAR._Settings();
        public ScreenList ScreenShow = ScreenList.Fill_Form;
        public enBackGroundColor BackGroundColor = enBackGroundColor.White;
        public enBackGroundPattern Pattern = enBackGroundPattern.Straight_Line;
        /// <summary>
        /// Forty entries keyed 0 to 39.
        /// </summary>
        public Dictionary<int, uint> _BasicColor_ = new Dictionary<int, uint>()
        {{ 0, 4288230195 },{ 1, 4294956800 },{ 2, 4288269312 },{ 3, 4278229452 },{ 4, 4288256358 },{ 5, 4281558630 },
        { 6, 4294941030 },{ 7, 4288243200 },{ 8, 4284900966 },{ 9, 4288256358 },{ 10,4281584691 },{ 11,4284901068 },
        { 12,4291611699 },{ 13,4294954035 },{ 14,4288230297 },{ 15,4291585536 },{ 16,4291598643 },{ 17,4281545574 },
        { 18,4284914124 },{ 19,4281571635 },{ 20,4284887910 },{ 21,4278203136 },{ 22,4294914969 },{ 23,4278229350 },
        { 24,4284927180 },{ 25,4288243404 },{ 26,4291611648 },{ 27,4294941030 },{ 28,4284887961 },{ 29,4294927974 },
        { 30,4278216243 },{ 31,4281545472 },{ 32,4284887808 },{ 33,4291611750 },{ 34,4281558681 },{ 35,4288230399 },
        { 36,4278190284 },{ 37,4284900864 },{ 38,4294940928 },{ 39,4288269363 }};
        /// <summary>
        /// Keys 10 to 39 hold the same values as _BasicColor_; only keys 0 to 9 differ.
        /// </summary>
        public Dictionary<int, uint> _BlackBackGroundBasicColor_ = new Dictionary<int, uint>()
        {{ 0, 2132709631 },{ 1, 2147440649 },{ 2, 2142996220 },{ 3, 2146739296 },{ 4, 2136051170 },{ 5, 2144075827 },
        { 6, 4294902015 },{ 7, 4294956800 },{ 8, 4281584691 },{ 9, 4294940928 },{ 10,4281584691 },{ 11,4284901068 },
        { 12,4291611699 },{ 13,4294954035 },{ 14,4288230297 },{ 15,4291585536 },{ 16,4291598643 },{ 17,4281545574 },
        { 18,4284914124 },{ 19,4281571635 },{ 20,4284887910 },{ 21,4278203136 },{ 22,4294914969 },{ 23,4278229350 },
        { 24,4284927180 },{ 25,4288243404 },{ 26,4291611648 },{ 27,4294941030 },{ 28,4284887961 },{ 29,4294927974 },
        { 30,4278216243 },{ 31,4281545472 },{ 32,4284887808 },{ 33,4291611750 },{ 34,4281558681 },{ 35,4288230399 },
        { 36,4278190284 },{ 37,4284900864 },{ 38,4294940928 },{ 39,4288269363 }};                           
        /// <summary>
        /// Starts empty, so indexing it by a background colour throws KeyNotFoundException until
        /// entries are added.
        /// </summary>
        public Dictionary<enBackGroundColor, Dictionary<int, uint>> SelectBasicColor = new Dictionary<enBackGroundColor, Dictionary<int, uint>>();
        public Size PanelSize;

        public int[] Algo_Peldano = new int[6];

        public ComponentColor _ComColor = new ComponentColor();
        public int Key_Scale = 1;

        //Paint
        public enum RecordTool
        {
            /// <summary>
            /// Description attributes carry the display text; none has an empty one.
            /// </summary>
            [Description("")]
            none = 0,
            [Description("Paint")]
            Paint = 1,
            [Description("C-Model")]
            CModel = 2
        }
        public RecordTool RecordToolName;
        public TrajectoryTemplate _TrajectoryRectangle;
        public TrajectoryTemplate _TrajectoryCross;

        //Pen
        public nint[] _ColorPen;
        public int iReportRateCount = 0;
        public int iPenReportRate = 0;
        public int inCountDown = 0; //slow to print

        #region paint test
        public enum enum_Pen_Status
        {
            NA = 0, Hover = 1, Touch = 2
        }
        public bool bClickResultButton;

        public int inTimeOut = 0;
        public int inRetry = 0;
        public int inRetryUplimit;

        /// <summary>
        /// Created unowned; WaitForResult acquires and releases it on the calling thread.
        /// </summary>
        public Mutex mutRuningHandle = new Mutex(false);
        public bool bPaintingTestRetryFail;
        public bool bPaintingTestTestResult;
        public StringBuilder ReturnErrMsg = new StringBuilder();

        public bool bOutOfRange = false;
        public bool bDetect_FingerPass;
        public enPaintTestPattern g_NowTestPattern;

        //for Local Test
        public List<LineSetting_Rectangle> lsRectangleLineSetting = new List<LineSetting_Rectangle>();
        public List<LineSetting_Rectangle3> lsRectangle3LineSetting = new List<LineSetting_Rectangle3>();
        public List<LineSetting_Cross> lsCrossLineSetting = new List<LineSetting_Cross>();

        public bool m_bTestResult = false;
        public bool m_bRetryFail = false;
        public bool MuHandle = false;

        public object m_LineDirection;

        public bool isFinishChangePatten = false;

        /// <summary>
        /// Returns at once with the current m_bTestResult; the only step that can block is
        /// acquiring mutRuningHandle.
        /// </summary>
        public bool WaitForResult(object LineDirection, ref string strErrcodeValue, ref bool bExitTest)
        {
            // Rectangle patterns expect a LineSetting_Rectangle and cross patterns a
            // LineSetting_Cross; an object of another type throws InvalidCastException. Any other
            // pattern leaves m_LineDirection and isFinishChangePatten unchanged.
            switch (g_NowTestPattern)
            {
                case enPaintTestPattern.Paint_PaintRectangle:
                case enPaintTestPattern.Paint_PenRectangle:
                    m_LineDirection = (LineSetting_Rectangle)LineDirection;
                    isFinishChangePatten = true;
                    break;
                case enPaintTestPattern.Paint_PaintCross:
                case enPaintTestPattern.Paint_PenCross:
                    m_LineDirection = (LineSetting_Cross)LineDirection;
                    isFinishChangePatten = true;
                    break;
            }

            // ReturnErrMsg is not cleared, so each call appends all of it again. With
            // strErrcodeValue "E1" and ReturnErrMsg "E2", two calls on the same variable give
            // "E1E2E2". bExitTest mirrors m_bRetryFail.
            mutRuningHandle.WaitOne();
            strErrcodeValue = strErrcodeValue + ReturnErrMsg.ToString();
            bPaintingTestRetryFail = m_bRetryFail;
            bExitTest = m_bRetryFail;
            if (mutRuningHandle != null)
            {
                mutRuningHandle.ReleaseMutex();
            }

            bPaintingTestTestResult = m_bTestResult;
            return m_bTestResult;
        }
        #endregion
    }
}
