/*
 * Holds everything parsed from one log file: file names, firmware and sensor identifiers, channel
 * dimensions, per-test-item raw data grids, noise-frequency results and charge-curve data.
 * OutliersFunc reads the Open_Normal grid and the validity flag from each entry and updates that
 * flag.
 */
using System;
using System.Collections.Generic;

namespace LogAnalysis_Tool.Func
{
    public class LogContent
    {       
        public string                   full_fn;
        public string                   fn;
        public List<string>             content;
        public bool                     data_fmt_ok;
        public bool                     fileDelete;
        /// <summary>
        /// OutliersFunc clears this when any Open_Normal node falls outside its fences, and logs
        /// with this cleared are left out of later statistics.
        /// </summary>
        public bool                     isValidFile;
        public string                   ini_fn;
        public GlobeVariable.TestStatus open_status;
        public GlobeVariable.TestStatus short_status;
        public int                      iChannelX;
        public int                      iChannelY;
        public int                      iOpenData_Min;
        public string                   ITSVer;
        public string                   PFVer;
        public string                   LogVer;
        public string                   ICType;
        public string                   EDID;
        public string                   SensorID;
        public string                   FWID;
        public string                   PID;
        /// <summary>
        /// Each grid is indexed as [row][column]; OutliersFunc reads the Open_Normal grid as
        /// [y][x].
        /// </summary>
        public Dictionary<GlobeVariable.Enum_KeyName, List<List<double>>> RawData_Set;
        public Dictionary<GlobeVariable.Enum_NoiseScanMode, NFData> NoiseFreq;
        public ChargeCurve _ChargeCurve;

        public string sWindowSize;
        public string sBestPostIdle;
        public string sBestWindow;
    }
}
