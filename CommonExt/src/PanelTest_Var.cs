using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using static ThirdPartyTools.clsParading;

#pragma warning disable 162 //disable warning : Unreachable code detected
#pragma warning disable 219 //disable warning : value in the variable is never used
#pragma warning disable 414 //disable warning : field assigned value but never used

namespace CommonExt
{
    public class PanelTest_Var
    {
        /// <summary>
        /// Both Stopwatch fields start stopped, with zero elapsed time.
        /// </summary>
        public Stopwatch timeCount = new Stopwatch();
        public PatternSetting PatternSettingVar = new PatternSetting();

        public Setting_Format SettingVar;
        public List<PointF> lsSettingPoint = new List<PointF>();
        /// <summary>
        /// Starts unsignaled, so a wait blocks until Set is called; each Set releases one waiter
        /// and then resets.
        /// </summary>
        public AutoResetEvent PanelTesting = new AutoResetEvent(false);

        //Get Scale Result
        public string sScaleResultMsg = string.Empty;

        //Panel Test Value
        public string sTouchSensorStructure = string.Empty;
        public string sCoverLensMaterial = string.Empty;
        public string sModuleManufacture = string.Empty;
        public string sSensorLineX = string.Empty;
        public string sSensorLineY = string.Empty;
        public string sPenLoad = string.Empty;
        public string sInterface = string.Empty;
        public string sI2CAddress = string.Empty;
        public string sActiveModeReportRate = string.Empty;
        public string sPowerTime = string.Empty;
        public string sActiveModeCurrent = string.Empty;
        public string sIdleModeCurrent = string.Empty;
        public string sSleepModeCurrent = string.Empty;
        public string sNumberOfTouchButton = string.Empty;
        public string sFirmwareVersion = string.Empty;
        public string sMachineSpeed_Linearity = string.Empty;
        public string sMachineSpeed_Dots = string.Empty;
        public string sHoldingTime = string.Empty;
        public string sTestCount = string.Empty;
        public string sCopperSize = string.Empty;

        //Gen Offset Setting
        public string AutoPanelTestPathName = string.Empty;
        public string AutoPanelTestGenOffsetDir = string.Empty;
        public List<string> AutoPanelTestGenOffsetData = new List<string>();
        /// <summary>
        /// Point numbering starts at 1, not 0.
        /// </summary>
        public int iPointNum = 1;
        public Stopwatch Delta_T_Counter = new Stopwatch();
        public int iIDPlusIntervalTime = 200;

        public bool bPenTestLoad = false;
        public bool bIsTesting = false;
        public bool bIsOnlyGenOffset = false;
        /// <summary>
        /// These six LCM and offset ints start at 0xFFFF (65535) rather than 0.
        /// </summary>
        public int iLCM_VA_X = 0xFFFF;
        public int iLCM_VA_Y = 0xFFFF;
        public int iLCM_SCALE_X = 0xFFFF;
        public int iLCM_SCALE_Y = 0xFFFF;
        public int iOffset_X = 0xFFFF;
        public int iOffset_Y = 0xFFFF;

        public double dBorderX;
        public double dBorderY;
        public double dAA_Width;
        public double dAA_Height;
        public double dAA_X;
        public double dAA_Y; // Top Left
        public double dActualResX;
        public double dActualResY;

        /// <summary>
        /// Holds DateTime.MinValue until assigned.
        /// </summary>
        public DateTime StartTime;

        public double StDevPValue;
        public Judgemant_Criteria judgementCriteria;
        public Bitmap bitGolden;

        public long tmpDelta_T = 0;
    }
}
