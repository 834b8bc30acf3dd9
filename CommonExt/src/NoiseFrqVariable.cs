/*
 * Holds noise-frequency scan state: six result sets named Sine, SWCap, Self, Dump1, Dump2 and Pen,
 * plus frame counts, window types and default charge and dump bytes keyed by enFrqDataType. Each
 * result set has its own scan parameters, lists of maximum, average and frame-count entries, and
 * three-slot minimum arrays. The constructor creates all six sets with empty lists. ls_PenSignal
 * in each set, FrqParams.ls_PenSignal and DefaultParam stay null until outside code assigns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonExt
{
    public class NoiseFrqVariable
    {
        /// <summary>
        /// None, Maximum, Average and FrequencyCnts are 0, 1, 2 and 4. SINE has no explicit value
        /// and so takes 5, which is Maximum | FrequencyCnts (1 | 4 = 5). A flag test for SINE is
        /// therefore true for any value with both of those bits set.
        /// </summary>
        [Flags]
        public enum enDataType
        {
            None = 0,
            Maximum = 1,
            Average = 2,
            FrequencyCnts = 4,
            SINE,
        }

        /// <summary>
        /// One frequency and value pair with its unit text. The constructor sets all three fields,
        /// while default(_NoiseData_) leaves strUnit null.
        /// </summary>
        public struct _NoiseData_
        {
            public int iFrequency;
            public int iValue;
            public string strUnit;
            public _NoiseData_(int iFre, int iVaule, string _strUnit)
            {
                iFrequency = iFre;
                iValue = iVaule;
                strUnit = _strUnit;
            }
        }

        /// <summary>
        /// The constructor sets nothing, so every number starts at 0 and ls_PenSignal starts null.
        /// </summary>
        public class FrqParams
        {
            public int iPenProtocol;
            public int iStart;
            public int iEnd;
            public int iStep;
            public int iTotalCount;
            public int iMinSignal;
            public List<PenSingalFormat> ls_PenSignal;
            public int iDump;

            public FrqParams()
            {

            }
        }

        /// <summary>
        /// Each instance gets its own FrqParams. The three minimum arrays each have three zeroed
        /// slots, so index 3 or higher throws.
        /// </summary>
        public class _DataType_
        {
            public FrqParams _params = new FrqParams();

            public int iSuggestFre, iSuggestAvg, iSuggestFrCnt, iTXPW;

            public List<_NoiseData_> m_listMax;
            public List<_NoiseData_> m_listAvg;
            public List<_NoiseData_> m_listFrCnt;
            public List<PenSingalFormat> ls_PenSignal;

            /// <summary>
            /// Protocol : Sine, SWCap, Self
            /// Value : 三種Protocol的最值
            /// </summary>
            public int[] iMin_Fre = new int[3];

            public int[] iMin_Avg = new int[3];

            public int[] iMin_FrCnt = new int[3];

            public _DataType_()
            {

            }
        }

        public nint handle;

        public _DataType_ Sine;
        public _DataType_ SWCap;
        public _DataType_ Self;
        public _DataType_ Dump1;
        public _DataType_ Dump2;
        public _DataType_ Pen;


        /// <summary>
        /// Idle from TestScan to SensorTest
        /// </summary>
        public int iShortPostIdleFromSensorTestScan_H;//20230204, *1000, PHY HiByte,LoByte
        public int iShortPostIdleFromSensorTestScan_L;

        public List<int> lsNoiseFrqData = new List<int>();

        public struct PenSingalFormat
        {
            public string sFreq;
            public string sValue;
        }

        public int iDataTypeCnt;
        public enDataType SelectDataType;
        public int iFrameNum;
        public int iFrameNum_MC;
        public int iFrameNum_Dump;
        public int iScanDataRet;
        public int iWindowType, iBest_Frequency_Window_Type;

        /// <summary>
        /// charge and dump are bytes, so each holds 0 to 255.
        /// </summary>
        public struct _Param
        {
            public byte charge;
            public byte dump;
            public string Formula;
        }
        /// <summary>
        /// Not created in the constructor, so it is null until it is assigned.
        /// </summary>
        public Dictionary<enFrqDataType, _Param> DefaultParam;

        /// <summary>
        /// Each set gets its own three lists, so adding entries to one set never shows up in
        /// another.
        /// </summary>
        public NoiseFrqVariable()
        {
            Sine = new _DataType_()
            {
                m_listMax = new List<_NoiseData_>(),
                m_listAvg = new List<_NoiseData_>(),
                m_listFrCnt = new List<_NoiseData_>(),
            };
            SWCap = new _DataType_()
            {
                m_listMax = new List<_NoiseData_>(),
                m_listAvg = new List<_NoiseData_>(),
                m_listFrCnt = new List<_NoiseData_>(),
            };
            Self = new _DataType_()
            {
                m_listMax = new List<_NoiseData_>(),
                m_listAvg = new List<_NoiseData_>(),
                m_listFrCnt = new List<_NoiseData_>(),
            };
            Dump1 = new _DataType_()
            {
                m_listMax = new List<_NoiseData_>(),
                m_listAvg = new List<_NoiseData_>(),
                m_listFrCnt = new List<_NoiseData_>(),
            };
            Dump2 = new _DataType_()
            {
                m_listMax = new List<_NoiseData_>(),
                m_listAvg = new List<_NoiseData_>(),
                m_listFrCnt = new List<_NoiseData_>(),
            };
            Pen = new _DataType_()
            {
                m_listMax = new List<_NoiseData_>(),
                m_listAvg = new List<_NoiseData_>(),
                m_listFrCnt = new List<_NoiseData_>(),
            };
        }
    }
}
