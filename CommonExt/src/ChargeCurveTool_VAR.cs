/*
 * Holds the state of a charge-curve tool: parameter sets per scan mode, curve data per charge data
 * type, and a few raw values. It has no logic beyond its constructor, which creates only the three
 * dictionaries. Every dictionary entry, every RawData, FW_MaxSteps_OriData and m_Positions stays
 * missing or null until outside code fills it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CommonExt
{
    public class ChargeCurveTool_VAR
    {
        /// <summary>
        /// Curve data for one charge data type. The constructor makes all four lists empty, so
        /// callers can add to them without null checks, but SpecRange stays null until it is
        /// assigned.
        /// </summary>
        public class RawData
        {
            /// <summary>
            /// 誤差值
            /// </summary>
            public Tuple<string, int, int, int> SpecRange; //Key : text, Item1:SpecVal, Item2:UpRange, Item3:LowdRange
            public List<int[]> Chart_MaxData;
            public List<int[]> Chart_AvgData;
            public List<int> OriMaxData;
            public List<int> OriAvgData;

            public RawData()
            {
                Chart_MaxData = new List<int[]>();
                Chart_AvgData = new List<int[]>();
                OriMaxData = new List<int>();
                OriAvgData = new List<int>();
            }
        }

        public enum ChargeData_Type
        {
            OneShot_FixDump,
            OneShot_FixCharge,
            TwoShot_Raw_FixDump,
            TwoShot_Raw_FixCharge,
            TwoShot_DeltaCs_FixDump,
            TwoShot_DeltaCs_FixCharge,
            TwoShot_DeltaCsPercent_FixDump,
            TwoShot_DeltaCsPercent_FixCharge,

            /// <summary>
            /// The eight members above take 0 to 7 by default, so the explicit 8 keeps the
            /// numbering contiguous, and the members below count on to SweepD_First at 29.
            /// Inserting or moving a member shifts every value after it.
            /// </summary>
            OneShot_Sine = 8,
            TwoShot_Raw_Sine,
            TwoShot_DeltaCs_Sine,
            TwoShot_DeltaCsPercent_Sine,
            TwoShot_ReconsSC_DeltaCs,
            OneShot_ReconsSC,
            TwoShot_ReconsSC,
            TwoShot_ReconsSC_DeltaCsPercent,
            TwoShot_OriMC_DeltaCs,
            OneShot_OriMC,
            TwoShot_OriMC,
            TwoShot_OriMC_DeltaCsPercent,
            TwoShot_OriSC_DeltaCs,
            OneShot_OriSC,
            TwoShot_OriSC,
            TwoShot_OriSC_DeltaCsPercent,
            SellChargeData_Second,
            SellChargeData_First,
            SweepC_Second,
            SweepC_First,
            SweepD_Second,
            SweepD_First,
        }
        public enFrqDataType NowSelectedScanMode;

        /// <summary>
        /// A value type: copying an entry out of a dictionary copies the scalar fields, but the
        /// _Range arrays are shared references, so writing an array element through the copy also
        /// changes the stored entry's array.
        /// </summary>
        public struct _Param
        {
            public int Frame_Cnt;

            public int SweepDump_Freq_Start;
            public int SweepDump_Freq_End;
            public int SweepDump_Freq_Step;
            public int FixCharge;
            public int SweepDump_PostIdle;

            public int[] SweepDump_Freq_Start_Range;
            public int[] SweepDump_Freq_End_Range;
            public int[] SweepDump_PostIdle_Range;
            public int[] FixCharge_Range;

            public int SweepCharge_Start;
            public int SweepCharge_End;
            public int SweepCharge_Step;
            public int FixDump;
            public int SweepCharge_PostIdle;

            public int[] SweepCharge_Start_Range;
            public int[] SweepCharge_End_Range;
            public int[] SweepCharge_PostIdle_Range;
            public int[] FixDump_Range;
            public int CsubFix_MC_SC_X;
            public int[] CsubFix_MC_SC_X_Range;
            public int CsubFix_SC_Y;
            public int[] CsubFix_SC_Y_Range;
        }
        /// <summary>
        /// Both dictionaries are keyed by enFrqDataType and hold _Param by value, so a changed
        /// scalar in an entry read out of them takes effect only after it is written back under the
        /// same key.
        /// </summary>
        public Dictionary<enFrqDataType, _Param> DefaultParam;//New
        public Dictionary<enFrqDataType, _Param> OfflineParam;//New

        public bool _TwoShotEn;
        public Dictionary<ChargeData_Type, RawData> ChargeCurveData;

        public List<byte> FW_MaxSteps_OriData;

        /// <summary>
        /// 紀錄TestMode四個位置，使其能在離線toolVer5 重新傳值
        /// </summary>
        public Point[] m_Positions;

        /// <summary>
        /// NowSelectedScanMode and _TwoShotEn keep their default values here; only the three
        /// dictionaries are created.
        /// </summary>
        public ChargeCurveTool_VAR()
        {
            DefaultParam = new Dictionary<enFrqDataType, _Param>();
            OfflineParam = new Dictionary<enFrqDataType, _Param>();
            ChargeCurveData = new Dictionary<ChargeData_Type, RawData>();
        }
    }
}
