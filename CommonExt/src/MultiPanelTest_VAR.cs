using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

namespace CommonExt
{
    /// <summary>
    /// Shared state for the panel line test. Every collection starts empty rather than null, so
    /// callers can add to it without a null check.
    /// </summary>
    public class MultiPanelTest_VAR
    {
        public IntPtr handle;
        public PointData singleData;
        public List<LogFormate> TotalLog = new List<LogFormate>();
        public List<PointData> PointLog = new List<PointData>();
        public List<System.Drawing.Bitmap> ResultPicture = new List<System.Drawing.Bitmap>();

        /// <summary>
        /// PatternSetting is the key, so each pattern holds one list of points. Adding a second
        /// entry for the same key throws instead of appending.
        /// </summary>
        public Dictionary<PatternSetting, List<PointData>> AllPatternTestRawData = 
            new Dictionary<PatternSetting, List<PointData>>();

        /// <summary>
        /// This has the same keying as the raw-data dictionary, with one list of line results per
        /// pattern.
        /// </summary>
        public Dictionary<PatternSetting, List<LogFormate>> AllPatternTestResultData =
            new Dictionary<PatternSetting, List<LogFormate>>();

        public List<ScaleElement> ListAllScaleRecordX = new List<ScaleElement>();

        public List<OffsetElement> ListAllOffsetRecordX = new List<OffsetElement>();

        public List<ScaleElement> ListAllScaleRecordY = new List<ScaleElement>();

        public List<OffsetElement> ListAllOffsetRecordY = new List<OffsetElement>();

        public List<Pattern_Format> ListAllPatternCollect = new List<Pattern_Format>();

        public List<StatisticsData> ListStatisticData = new List<StatisticsData>();

        /// <summary>
        /// This is a non-generic Queue, so items come out as object and must be cast back by the
        /// reader.
        /// </summary>
        public Queue PatternTestQueue = new Queue();

        /// <summary>
        /// Holds one sample from the pen or finger. It keeps both the reported (raw) coordinates
        /// and the mapped ones.
        /// </summary>
        public class PointData
        {
            /// <summary>
            /// PC time ms
            /// </summary>
            public long time { get; set; }

            /// <summary>
            /// Tip Number
            /// </summary>
            public int number { get; set; }

            /// <summary>
            /// mapping point X
            /// </summary>
            public int pointX { get; set; }

            /// <summary>
            /// mapping point Y
            /// </summary>
            public int pointY { get; set; }

            /// <summary>
            /// report point X
            /// </summary>
            public int pointX_Raw { get; set; }

            /// <summary>
            /// report point Y
            /// </summary>
            public int pointY_Raw { get; set; }

            /// <summary>
            /// pen tilt X
            /// </summary>
            public int tiltX { get; set; }

            /// <summary>
            /// pen tilt Y
            /// </summary>
            public int tiltY { get; set; }

            /// <summary>
            /// is pen release tip
            /// </summary>
            public bool isRelease { get; set; }

            /// <summary>
            /// pen x or y data jump or close to edge
            /// </summary>
            public bool isBorder { get; set; }

            /// <summary>
            /// The report bytes this point was decoded from. It stays null unless the decoder sets
            /// it.
            /// </summary>
            public byte[] penRawData { get; set; }

            public bool isCheckSumError { get; set; }

            /// <summary>
            /// Used together with isCheckSumError. The value is kept even when the check fails, so
            /// bad packets can still be logged.
            /// </summary>
            public byte checkSum { get; set; }

            /// <summary>
            /// used to check the Pen Tx status
            /// </summary>
            public string FrequencyRecord { get; set; }

            public double Tilt { get; set; }

            public double Azimuth { get; set; }

            public int Pressure { get; set; }
        }

        /// <summary>
        /// Holds one logged result row. It carries both per-point fields and the fitted-line fields
        /// for a pattern.
        /// </summary>
        public class LogFormate
        {
            public bool isPass { get; set; }

            public Pattern_Style PatternStyle { get; set; }

            public float fReportRate { get; set; }

            /// <summary>
            /// The idx of point one pattern
            /// </summary>
            public int iNumber { get; set; }

            /// <summary>
            /// line Max to Min *2
            /// </summary>
            public double Tolerance { get; set; }

            /// <summary>
            /// test line LSM
            /// </summary>
            public double LSM { get; set; }

            /// <summary>
            /// test line fit Px
            /// </summary>
            public double StartX { get; set; }

            /// <summary>
            /// test line fit Py
            /// </summary>
            public double StartY { get; set; }

            /// <summary>
            /// test line fit Px
            /// </summary>
            public double EndX { get; set; }

            /// <summary>
            /// test line fit Py
            /// </summary>
            public double EndY { get; set; }

            /// <summary>
            /// These are the fitted-line endpoints in millimetres, alongside the StartX..EndY
            /// values above.
            /// </summary>
            public double StartX_mm { get; set; }

            public double StartY_mm { get; set; }

            public double EndX_mm { get; set; }

            public double EndY_mm { get; set; }

            /// <summary>
            /// test Jitter Max
            /// </summary>
            public double JitterMax_mm { get; set; }

            /// <summary>
            /// test Precision Max
            /// </summary>
            public double PrecisionMax_mm { get; set; }

            /// <summary>
            /// report point X
            /// </summary>
            public int X_Raw { get; set; }

            /// <summary>
            /// report point Y
            /// </summary>
            public int Y_Raw { get; set; }

            /// <summary>
            /// mapping point X
            /// </summary>
            public int X { get; set; }

            /// <summary>
            /// mapping point Y
            /// </summary>
            public int Y { get; set; }

            public double X_mm { get; set; }

            public double Y_mm { get; set; }

            /// <summary>
            /// pen tilt X
            /// </summary>
            public int Tilt_X { get; set; }

            /// <summary>
            /// pen tilt Y
            /// </summary>
            public int Tilt_Y { get; set; }

            /// <summary>
            /// is pen in release status
            /// </summary>
            public bool isRelease { get; set; }

            /// <summary>
            /// This flag is separate from isBorder. A point can be flagged for position without
            /// being a jump or an edge point.
            /// </summary>
            public bool isNotInPosition { get; set; }

            /// <summary>
            /// pen x or y data jump or close to edge
            /// </summary>
            public bool isBorder { get; set; }

            public byte[] RawData { get; set; }

            public bool isCheckSumError { get; set; }

            public byte checkSum { get; set; }

            public string Time { get; set; }

            /// <summary>
            /// This is a short, so any status value stored here must fit in 16 bits.
            /// </summary>
            public short Status { get; set; }

            /// <summary>
            /// the deviation distance between mapping point and fitting line
            /// </summary>
            public double stdDevP { get; set; }

            /// <summary>
            /// the calculated status (deviation * Status) between mapping point and fitting line
            /// </summary>
            public double stdDevPWithAbs { get; set; }

            /// <summary>
            /// used to check the Pen Tx status
            /// </summary>
            public string FrequencyRecord { get; set; }

            /// <summary>
            /// Pen tilt
            /// </summary>
            public double Tilt { get; set; }

            /// <summary>
            /// Pen azimuth
            /// </summary>
            public double Azimuth { get; set; }

            /// <summary>
            /// Pen Pressure
            /// </summary>
            public double Pressure { get; set; }

            /// <summary>
            /// Pen time difference
            /// </summary>
            public double Delta_T { get; set; }
        }

        /// <summary>
        /// Holds one scale value and the max-minus-min offset seen with it.
        /// </summary>
        public class ScaleElement
        {
            public int iScaleValue { get; set; }

            public double dOffsetMaxMinusMin { get; set; }
        }

        /// <summary>
        /// Holds one offset value and the average offset seen with it.
        /// </summary>
        public class OffsetElement
        {
            public int iOffset { get; set; }

            public double dOffsetAverage { get; set; }
        }
    }
}
