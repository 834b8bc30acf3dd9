using System;
using System.Collections.Generic;
using System.IO;

namespace LogAnalysisTool_Lib.Func
{
    /// <summary>
    /// 1. variable: Full FileName,
    /// </summary>
    public class LogContent
    {
        #region File
        public string full_fn; //檔名
        public string fn;
        public List<string> content; //檔案內容
        public bool data_fmt_ok; //is log data format OK
        public bool fileDelete;
        public bool Pass_BeforeOutlier;
        public bool isValidFile;
        public string ini_fn;
        #endregion

        #region LTA
        public TestStatus open_status;
        public TestStatus short_status;
        /// <summary>
        /// Index of the panel when one log holds several.
        /// </summary>
        public int tp_idx;                                  //Multi-tp index  
        public int iChannelX;                               //Channel X
        public int iChannelY;                               //Channel Y
        /// <summary>
        /// Minimum open data found by software instead of read from the log.
        /// </summary>
        public int iOpenData_Min;                           //Open min data find by SW
        #endregion

        #region Field
        public string Interface;
        public string ITSVer;//ITS Version
        public string PFVer;//PF Version
        public string LogVer;
        public string ICType;
        public string EDID;
        public string SensorID;
        public string FWID;
        public string PID;
        #endregion

        #region data set 
        /// <summary>
        /// Every list and set here starts null, so readers must check before use.
        /// </summary>
        public Dictionary<Enum_KeyName, List<List<double>>> RawData_Set;            //RawData Data set
        /// <summary>
        /// An array of dictionaries, one per difference set; the array itself is never created here
        /// and stays null until assigned.
        /// </summary>
        public Dictionary<Enum_KeyName, List<List<double>>>[] Diff_RawData_Set;     //RawData Diff set
        public Dictionary<Enum_NoiseScanMode, NFData> NoiseFreq;
        public ChargeCurve _ChargeCurve;
        #endregion

        public string sWindowSize;
        public string sBestPostIdle;
        public string sBestWindow;

    }
}
