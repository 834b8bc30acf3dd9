/*
 * Holds a panel test's settings as properties over private fields, and on TestStop post-processes
 * the recorded touch data for every pattern. State is shared through m_Panel_LocalVar, the flow
 * class's LocalVariable: TestStop reads raw points, golden pictures and settings from it and
 * writes logs, linearity values and results back. For each pattern it builds a fresh log list,
 * fills it via the circle or line/dot calculation, and may derive linearity parameters and an
 * offset CSV. It then judges each log entry against the edge or center limit and files the list
 * under the pattern. StartPainting_API only forwards a start request to the flow class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using CyveNex;
using ThirdPartyTools;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using CommonExt;
using System.Data;
using System.Windows.Forms;

namespace FuncMethodCmd
{
    public partial class PanelTestTool
    {
        #region "定義表頭"
        /// <summary>
        /// Plain pass-through properties over the private fields declared below; no validation is
        /// done, so any value, including negative sizes, is stored as given.
        /// </summary>
        public decimal deBorderWidth
        {
            get { return _deBorderWidth; }
            set { _deBorderWidth = value; }
        }
        public decimal deBorderHeight
        {
            get { return _deBorderHeight; }
            set { _deBorderHeight = value; }
        }
        public double dPanelWidth
        {
            get { return _dPanelWidth; }
            set { _dPanelWidth = value; }
        }
        public double dPanelHeight
        {
            get { return _dPanelHeight; }
            set { _dPanelHeight = value; }
        }
        public double dEdgeLimit
        {
            get { return _dEdgeLimit; }
            set { _dEdgeLimit = value; }
        }
        public double dCenterLimit
        {
            get { return _dCenterLimit; }
            set { _dCenterLimit = value; }
        }
        public double dICResX
        {
            get { return _dICResX; }
            set { _dICResX = value; }
        }
        public double dICResY
        {
            get { return _dICResY; }
            set { _dICResY = value; }
        }
        public double dLeftTopX
        {
            get { return _dLeftTopX; }
            set { _dLeftTopX = value; }
        }
        public double dLeftTopY
        {
            get { return _dLeftTopY; }
            set { _dLeftTopY = value; }
        }
        public double dRightTopX
        {
            get { return _dRightTopX; }
            set { _dRightTopX = value; }
        }
        public double dRightTopY
        {
            get { return _dRightTopY; }
            set { _dRightTopY = value; }
        }
        public double dLeftDownX
        {
            get { return _dLeftDownX; }
            set { _dLeftDownX = value; }
        }
        public double dLeftDownY
        {
            get { return _dLeftDownY; }
            set { _dLeftDownY = value; }
        }
        public double dRightDownX
        {
            get { return _dRightDownX; }
            set { _dRightDownX = value; }
        }
        public double dRightDownY
        {
            get { return _dRightDownY; }
            set { _dRightDownY = value; }
        }

        public string sProjectName
        {
            get { return _sProjectName; }
            set { _sProjectName = value; }
        }

        public bool isAllItemPass
        {
            get { return _isAllItemPass; }
            set { _isAllItemPass = value; }
        }

        public bool isLoadDPSGolden
        {
            get { return _isLoadDPSGolden; }
            set { _isLoadDPSGolden = value; }
        }



        /// <summary>
        /// One-line wrappers of the same kind; their defaults come from the field initializers
        /// further down.
        /// </summary>
        public Size szDrawPanelSize { get { return _szDrawPanelSize; } set { _szDrawPanelSize = value; } }
        public Machine MachineName { get { return _machineName; } set { _machineName = value; } }
        public int iJitterPressure { get { return _iJitterPressure; } set { _iJitterPressure = value; } }
        public bool isBriveria5mmReport { get { return _isBriveria5mmReport; } set { _isBriveria5mmReport = value; } }
        public bool isPassRateJudgeByTotalReport { get { return _isPassRateJudgeByTotalReport; } set { _isPassRateJudgeByTotalReport = value; } }
        public bool isFullScreenTest { get { return _isFullScreenTest; } set { _isFullScreenTest = value; } }
        public bool isFilterBorderData { get { return _isFilterBorderData; } set { _isFilterBorderData = value; } }

        public bool isCalculatePassRateByEachGoldenValue { get { return _isCalculatePassRateByEachGoldenValue; } set { _isCalculatePassRateByEachGoldenValue = value; } }

        public bool isJudgeDirection { get { return _isJudgeDirection; } set { _isJudgeDirection = value; } }

        public bool isDotJudgeIDByGoleden { get { return _isDotJudgeIDByGoleden; } set { _isDotJudgeIDByGoleden = value; } }

        public bool isLoadPaintFile { get { return _isLoadPaintFile; } set { _isLoadPaintFile = value; } }

        public string sFolderName { get { return _sFolderName; } set { _sFolderName = value; } }
        /// <summary>
        /// Flow object passed to the constructor; StartPainting_API calls into it, and the
        /// constructor takes m_Panel_LocalVar from it.
        /// </summary>
        protected CommandFlow.FlowClass m_FlowClass;
        /// <summary>
        /// Shared variable store taken from the flow class, so other code holding the same flow
        /// class sees the logs and results TestStop writes here.
        /// </summary>
        protected NotStaticVar m_Panel_LocalVar;
        int m_iDev = 0;
        private readonly Object myLock = new Object();

        /// <summary>
        /// Built once per instance from the tool's current directory; it ends in a backslash so a
        /// file name can be appended directly.
        /// </summary>
        private string sPath = ITS_Directory.Tool_CurrentDirectory + "\\Log\\";
        public String _sProjectName = "";
        private decimal _deBorderWidth;
        private decimal _deBorderHeight;
        private double _dPanelWidth;
        private double _dPanelHeight;
        private double _dEdgeLimit;
        private double _dCenterLimit;
        private double _dICResX;
        private double _dICResY;
        private double _dLeftTopX;
        private double _dLeftTopY;
        private double _dRightTopX;
        private double _dRightTopY;
        private double _dLeftDownX;
        private double _dLeftDownY;
        private double _dRightDownX;
        private double _dRightDownY;
        private int _iJitterPressure;
        private bool _isAllItemPass;
        Size _szDrawPanelSize;
        Machine _machineName;
        string _sFolderName;
        bool _isLoadDPSGolden = false;
        bool _isBriveria5mmReport = false;
        /// <summary>
        /// _isPassRateJudgeByTotalReport, _isDotJudgeIDByGoleden and _isLoadPaintFile start true;
        /// the other flags here start false.
        /// </summary>
        bool _isPassRateJudgeByTotalReport = true;
        bool _isFullScreenTest = false;
        bool _isFilterBorderData = false;
        bool _isCalculatePassRateByEachGoldenValue = false;
        bool _isJudgeDirection = false;
        bool _isDotJudgeIDByGoleden = true;
        /// <summary>
        /// Recomputed in TestStop for each pattern as the number of valid start coordinates.
        /// </summary>
        int _iTotalID = 0;
        bool _isLoadPaintFile = true;



        /// <summary>
        /// Briveria statistics, all reset to zero at the start of TestStop.
        /// </summary>
        int Briveria_Dx_Fail_Count = 0;
        int Briveria_Dy_Fail_Count = 0;
        int Briveria_Dt_Fail_Count = 0;
        double Briveria_Complete_Trace_Count = 0;
        double Briveria_Incomplete_Trace_Count = 0;
        double Briveria_Report_Rate = 0;

        public bool Briveria_Is_Only_One_Finger = false;//命令計較特殊，要算時用
        public bool bIsNewSunUpIndentation = false;
        #endregion
        #region"init"
        /// <summary>
        /// inIndex is kept in m_iDev; _FlowClass must not be null, since its LocalVariable is read
        /// here.
        /// </summary>
        public PanelTestTool(int inIndex, CommandFlow.FlowClass _FlowClass)
        {
            this.m_iDev = inIndex;
            this.m_FlowClass = _FlowClass;
            this.m_Panel_LocalVar = _FlowClass.LocalVariable;
        }
        #endregion
        #region"Start Stop Operation"
        public void TestStart()
        {

        }

        /// <summary>
        /// Turns raw point data into judged logs, one pattern at a time, in the enumeration order
        /// of AllPatternTestRawData; that same order selects the golden picture for each pattern.
        /// </summary>
        public void TestStop()
        {

            Briveria_Dx_Fail_Count = 0;
            Briveria_Dy_Fail_Count = 0;
            Briveria_Dt_Fail_Count = 0;
            Briveria_Complete_Trace_Count = 0;
            Briveria_Incomplete_Trace_Count = 0;
            Briveria_Report_Rate = 0;

            // Advanced once per pattern, so ResultPicture needs at least as many entries as there
            // are patterns, or indexing it throws.
            int iTmpGoldenIndex = 0;
            // Cleared once per stop, before any pattern is processed, not per pattern.
            m_Panel_LocalVar.VarPanelTest_Multi.ListStatisticData.Clear();

            foreach (KeyValuePair<PatternSetting, List<MultiPanelTest_VAR.PointData>> e in m_Panel_LocalVar.VarPanelTest_Multi.AllPatternTestRawData)
            {
                // A new list is allocated rather than the old one cleared, because the previous
                // pattern's list stays referenced by AllPatternTestResultData and must keep its
                // entries.
                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog = new List<MultiPanelTest_VAR.LogFormate>();

                // Get Last TestPointNum
                int iTestPointNum = e.Value[e.Value.Count - 1].number;
                // e.Value must be non-empty, because indexing Count - 1 on an empty list throws
                // ArgumentOutOfRangeException; a last point number of 0 is raised to 1.
                if (iTestPointNum == 0)
                    iTestPointNum = 1;

                // The list is copied so that the sort below can reorder or replace pointDatas
                // without changing the list stored in AllPatternTestRawData.
                List<MultiPanelTest_VAR.PointData> pointDatas = new List<MultiPanelTest_VAR.PointData>(e.Value);
                m_Panel_LocalVar.PanelTestTool_Var.bitGolden = m_Panel_LocalVar.VarPanelTest_Multi.ResultPicture[iTmpGoldenIndex++];
                // A start point is dropped when either coordinate is 65535; for starts (10,20),
                // (65535,0) and (5,5) the count is 2.
                _iTotalID = e.Key.PattenCoordinates_Start.Where(x => x.X != 65535 && x.Y != 65535).ToArray().Length;


                // Circle patterns skip sorting entirely; the other patterns go through the
                // line/dot path.
                if (e.Key.PatternFormat.isDrawingCircle)
                {
                    CalculateCircle(e.Key, pointDatas);
                }
                else
                {
                    if (e.Key.PatternFormat.isContinuouslyDrawing)//if "PI 造型塞" do sortering
                        SortForContinuoulsyDrawing(e.Key, ref pointDatas);

                    // Receives the sorted copy when continuous drawing is set, otherwise the copy
                    // in recorded order.
                    CalculateLineAndDot(e.Key, pointDatas);
                }


                #region Judge Standard(algorithem)
                // Linearity parameters are derived only when exactly one pattern was tested and
                // that pattern is horizontal or vertical.
                if (m_Panel_LocalVar.VarPanelTest_Multi.AllPatternTestRawData.Count == 1)
                {
                    if (e.Key.PatternFormat.PatternStyle == Pattern_Style.Horizontal || e.Key.PatternFormat.PatternStyle == Pattern_Style.Vertical)
                    {
                        if (m_Panel_LocalVar.PanelTestTool_Var.SettingVar.isCalculateScale || m_Panel_LocalVar.PanelTestTool_Var.bIsOnlyGenOffset)
                        {
                            // The six results are written by ref straight into PanelTestTool_Var
                            // fields, so they replace earlier values even when the message below
                            // is not rebuilt.
                            GenLinearityParameter(e.Key, m_Panel_LocalVar.VarPanelTest_Multi.TotalLog, ref m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_X, ref m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_Y,
                                ref m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_X, ref m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_Y, ref m_Panel_LocalVar.PanelTestTool_Var.iOffset_X, ref m_Panel_LocalVar.PanelTestTool_Var.iOffset_Y
                                );
                            // If either VA value is 65535, the message is not rebuilt and
                            // sScaleResultMsg keeps its previous text.
                            if (m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_X != 65535 && m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_Y != 65535)
                                m_Panel_LocalVar.PanelTestTool_Var.sScaleResultMsg = String.Format("New LCM_VA_X : {0},New LCM_VA_Y : {1}\r\nLCM_Middle_Scale_X : {2},LCM_Middle_Scale_Y : {3}\r\nOffset_X : {4},Offset_Y : {5}", m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_X, m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_Y, m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_X,
                                m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_Y, m_Panel_LocalVar.PanelTestTool_Var.iOffset_X, m_Panel_LocalVar.PanelTestTool_Var.iOffset_Y);
                            if (m_Panel_LocalVar.PanelTestTool_Var.bIsOnlyGenOffset)
                            {// 若是只要GenOffset
                                // Create truncates any existing file, so no old trailing bytes
                                // remain; the whole accumulated data list is rewritten each time.
                                using (FileStream myFile = new FileStream(m_Panel_LocalVar.PanelTestTool_Var.AutoPanelTestGenOffsetDir + "\\Gen_Offset_Log.csv", FileMode.Create))
                                using (StreamWriter myOut = new StreamWriter(myFile))
                                {
                                    // The offset and scale values are appended to
                                    // AutoPanelTestPathName itself, so a name "P" becomes
                                    // "P,3,-2,100,100"; that line is then added to the accumulated
                                    // list, and every line in the list is rewritten.
                                    m_Panel_LocalVar.PanelTestTool_Var.AutoPanelTestPathName += string.Format(",{0},{1},{2},{3}", m_Panel_LocalVar.PanelTestTool_Var.iOffset_X.ToString(), m_Panel_LocalVar.PanelTestTool_Var.iOffset_Y.ToString(), m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_X.ToString(), m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_Y.ToString());
                                    m_Panel_LocalVar.PanelTestTool_Var.AutoPanelTestGenOffsetData.Add(m_Panel_LocalVar.PanelTestTool_Var.AutoPanelTestPathName);
                                    foreach (String myLine in m_Panel_LocalVar.PanelTestTool_Var.AutoPanelTestGenOffsetData)
                                        myOut.WriteLine(myLine);
                                    myOut.Flush();
                                    myOut.Close();
                                    myFile.Close();
                                }
                            }
                        }
                    }

                }



                // Only ByPanel, LSM and ByBestFit set isPass; under any other criterion the
                // entries keep whatever isPass they already had.
                switch (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria)
                {
                    #region"By specfication panel size data"
                    case Judgemant_Criteria.ByPanel:
                        foreach (MultiPanelTest_VAR.LogFormate v in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog)
                        {
                            if (v.isBorder)
                            {
                                // A released point fails regardless of distance; otherwise, with
                                // dEdgeLimit 1.5, a Tolerance of -2 gives 2 > 1.5 and fails, while
                                // -1.2 passes.
                                if (Math.Abs(v.Tolerance) > m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dEdgeLimit || v.isRelease == true)
                                    v.isPass = false;
                                else
                                    v.isPass = true;
                            }
                            else
                            {
                                if (Math.Abs(v.Tolerance) > m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dCenterLimit || v.isRelease == true)
                                    v.isPass = false;
                                else
                                    v.isPass = true;
                            }
                        }
                        break;
                    #endregion
                    #region"LSM Method"
                    // Both criteria judge by the LSM value instead of the raw Tolerance, with the
                    // same edge and center limits.
                    case Judgemant_Criteria.LSM:
                    case Judgemant_Criteria.ByBestFit:
                        foreach (MultiPanelTest_VAR.LogFormate v in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog)
                        {
                            if (v.isBorder)
                            {
                                if (Math.Abs(v.LSM) > m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dEdgeLimit || v.isRelease == true)
                                {
                                    // A border entry whose LSM is -999 passes even when it is
                                    // released or out of limit; the center branch has no such
                                    // case, so there -999 fails whenever 999 exceeds dCenterLimit.
                                    if (v.LSM != -999)
                                        v.isPass = false;
                                    else
                                        v.isPass = true;
                                }
                                else
                                    v.isPass = true;
                            }
                            else
                            {
                                if (Math.Abs(v.LSM) > m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dCenterLimit || v.isRelease == true)
                                    v.isPass = false;
                                else
                                    v.isPass = true;
                            }
                        }
                        break;
                    #endregion
                }
                #endregion
                // Stores this pattern's judged log under its PatternSetting key, after every
                // entry's isPass has been set.
                m_Panel_LocalVar.VarPanelTest_Multi.AllPatternTestResultData.Add(e.Key, m_Panel_LocalVar.VarPanelTest_Multi.TotalLog);
                // Runs after the judging, once for each pattern.
                SaveBMP(5, e.Key);
            }
        }
        /// <summary>
        /// Forwards a PAT_START request to the flow class's paint tool and returns its result
        /// unchanged.
        /// </summary>
        public bool StartPainting_API()
        {
            return (m_FlowClass.PaintTool_StartPainting(enInt_InDataType.PAT_START));
        }
        #endregion
    }
}
