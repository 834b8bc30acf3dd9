/*
 * Holds data for panel test runs. PointData records one raw sample with position, tilt and raw
 * report bytes, and LogFormate records one judged result with pixel and millimetre values. The
 * lists and dictionaries below collect these per run and per PatternSetting, and scale and offset
 * records are kept apart for the X and Y axes. Nothing here changes the data, and every collection
 * starts empty.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

namespace CommonExt
{
    public class MultiPanelTest_VAR
    {
        public IntPtr handle;
        /*  show the Multi_Lines   */
        public class PointData
        {
            public long time { get; set; }        // ms %m unit
            public int number { get; set; }
            public int pointX { get; set; }
            public int pointY { get; set; }
            public int pointX_Raw { get; set; }
            public int pointY_Raw { get; set; }
            public int tiltX { get; set; }
            public int tiltY { get; set; }
            public bool isRelease { get; set; }
            public bool isBorder { get; set; }
            public byte[] penRawData { get; set; }
            public bool isCheckSumError { get; set; }
            public byte checkSum { get; set; }
        }
        public class LogFormate
        {
            public bool isPass { get; set; }
            public Pattern_Style PatternStyle { get; set; }
            public float fReportRate { get; set; }
            public int iNumber { get; set; }
            public double Tolerance { get; set; }
            public double LSM { get; set; }
            public double StartX { get; set; }
            public double StartY { get; set; }
            public double EndX { get; set; }
            public double EndY { get; set; }
            public double StartX_mm { get; set; }
            public double StartY_mm { get; set; }
            public double EndX_mm { get; set; }
            public double EndY_mm { get; set; }
            public int X_Raw { get; set; }
            public int Y_Raw { get; set; }
            public int X { get; set; }
            public int Y { get; set; }
            public double X_mm { get; set; }
            public double Y_mm { get; set; }
            public int Tilt_X { get; set; }
            public int Tilt_Y { get; set; }
            public bool isRelease { get; set; }
            public bool isNotInPosition { get; set; }
            public bool isBorder { get; set; }
            public byte[] RawData { get; set; }
            public bool isCheckSumError { get; set; }
            public byte checkSum { get; set; }
            /*  for the Log Used  */
            public string Time { get; set; }
            public short Status { get; set; }

        }
        /*  show the Multi_Lines   */
        public List<LogFormate> TotalLog = new List<LogFormate>();
        public List<PointData> PointLog = new List<PointData>();
        /// <summary>
        /// The list holds bitmaps by reference and does not dispose them when entries are removed
        /// or cleared.
        /// </summary>
        public List<Bitmap> ResultPicture = new List<Bitmap>();

        /// <summary>
        /// Null until a caller assigns a sample.
        /// </summary>
        public PointData singleData;

        /// <summary>
        /// Raw samples and judged results are both keyed by the PatternSetting object, so a lookup
        /// succeeds only with a key equal under PatternSetting's own equality rules.
        /// </summary>
        public Dictionary<PatternSetting, List<PointData>> AllPatternTestRawData = new Dictionary<PatternSetting, List<PointData>>();
        public Dictionary<PatternSetting, List<LogFormate>> AllPatternTestResultData = new Dictionary<PatternSetting, List<LogFormate>>();      // Record all the Pattern result

        /// <summary>
        /// X and Y records sit in separate lists, so code for one axis does not see the other's
        /// entries.
        /// </summary>
        public List<ScaleElement> ListAllScaleRecordX = new List<ScaleElement>();
        public List<OffsetElement> ListAllOffsetRecordX = new List<OffsetElement>();

        public List<ScaleElement> ListAllScaleRecordY = new List<ScaleElement>();
        public List<OffsetElement> ListAllOffsetRecordY = new List<OffsetElement>();

        public List<Pattern_Format> ListAllPatternCollect = new List<Pattern_Format>();
        public List<StatisticsData> ListStatisticData = new List<StatisticsData>();

        public class ScaleElement
        {
            public int iScaleValue { get; set; }
            public double dOffsetMaxMinusMin { get; set; }
        }

        public class OffsetElement
        {
            public int iOffset { get; set; }
            public double dOffsetAverage { get; set; }
        }

        /// <summary>
        /// Non-generic Queue of object; items carry no type checking and must be cast when
        /// dequeued.
        /// </summary>
        public Queue PatternTestQueue = new Queue();        // preventing pattern setting Interval too short
        
    }
}
