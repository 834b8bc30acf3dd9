/*
 * Holds settings and results for a panel test run: judgement criteria, pattern and setting
 * formats, a stopwatch and start time, text fields for the spreadsheet report, display geometry
 * and a standard deviation value. The class only holds values. Every text field starts as an empty
 * string, and the LCM and offset fields start at 0xFFFF.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;

namespace CommonExt
{
    public class PanelTest_Var
    {
        //for Log detail
        public Judgemant_Criteria judgementCriteria;
        public PatternSetting PatternSettingVar = new PatternSetting();
        /// <summary>
        /// A new Stopwatch is stopped; elapsed time counts only between Start and Stop calls.
        /// </summary>
        public Stopwatch timeCount = new Stopwatch(); // caculate InspectionTime

        public DateTime StartTime;
        
        public int iPointNum = 1;
        /*  Panel Touch Speed Test set to use Honeycomb picture  */
        public Setting_Format SettingVar = new Setting_Format();
        /// <summary>
        /// No golden image exists until one is assigned, so readers must allow for null.
        /// </summary>
        public Bitmap bitGolden = null;
        public bool bPenTestLoad;
        public List<PointF> lsSettingPoint = new List<PointF>();   //  x,y  mm Order
        // excel output Message
        public string sScaleResultMsg = String.Empty;
        public string sTouchSensorStructure = String.Empty;
        public string sCoverLensMaterial = String.Empty;
        public string sModuleManufacture = String.Empty;
        public string sSensorLineX = String.Empty;
        public string sSensorLineY = String.Empty;
        public string sPenLoad = String.Empty;
        public string sInterface = String.Empty;
        public string sI2CAddress = String.Empty;
        public string sActiveModeReportRate = String.Empty;
        public string sPowerTime = String.Empty;
        public string sActiveModeCurrent = String.Empty;
        public string sIdleModeCurrent = String.Empty;
        public string sSleepModeCurrent = String.Empty;
        public string sNumberOfTouchButton = String.Empty;
        public string sFirmwareVersion = String.Empty;
        public string sMachineSpeed_Linearity = String.Empty;
        public string sMachineSpeed_Dots = String.Empty;

        public string sHoldingTime = String.Empty;
        public string sTestCount = String.Empty;
        public string sCopperSize = String.Empty;
        // Template Test count
        public int iIDPlusIntervalTime = 1000;
        /// <summary>
        /// These six start at 0xFFFF rather than 0 and keep that value until assigned.
        /// </summary>
        public int iLCM_VA_X = 0xFFFF;
        public int iLCM_VA_Y = 0xFFFF;
        public int iLCM_SCALE_X = 0xFFFF;
        public int iLCM_SCALE_Y = 0xFFFF;
        public int iOffset_X = 0xFFFF;
        public int iOffset_Y = 0xFFFF;
        // -----------------------------    bord. active area
        public double dBorderX;
        /// <summary>
        /// These doubles are not assigned here, so they start at 0.0.
        /// </summary>
        public double dBorderY;
        public double dAA_Width;
        public double dAA_Height;
        public double dAA_X;
        public double dAA_Y;
        public double dActualResX;
        public double dActualResY;

        public bool bIsTesting;

        public double StDevPValue;
    }
}
