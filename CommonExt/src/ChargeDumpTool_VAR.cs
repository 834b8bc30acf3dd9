/*
 * Holds the shared state of a charge/dump sweep tool: default sweep parameters per frequency data
 * type, and sweep results per CDC data type with their range, step and per-channel max and average
 * series. It also defines enums for data kinds, result codes, protocol versions and an MCU id.
 * There is no logic here: the constructor is empty, and both dictionaries start empty, so callers
 * must fill them before reading any key.
 */
using System;
using System.Collections.Generic;

namespace CommonExt
{
    public class ChargeDumpTool_VAR
    {
        /// <summary>
        /// 讀取出廠電腦設定檔資料後,轉成個類別的預設參數
        /// </summary>
        public Dictionary<enFrqDataType, _Param> DefaultParam = new Dictionary<enFrqDataType,_Param>() ;
        /// <summary>
        /// Key     -> CDC_Data_Type (CDC做法(ShotType_AA_D_F_subType_HA) + Sweep_主目的(AA_D_Type_L_H) + 掃描目標與方式(RFD_F_CS_X)), 
        /// Value   -> Ary1 x Ary2 x Ary3 的3D 陣列, Ary1: X, Ary2:Frame index, Ary3 Step index, 的資料 
        /// </summary>
        public Dictionary<CDC_Data_Type, RawData> ChargeDumpData = new Dictionary<CDC_Data_Type, RawData>();

        /// <summary>
        /// Has no initializer, so it stays null until some caller assigns a list.
        /// </summary>
        public List<Byte> FW_MaxSteps_OriData;

        public class RawData
        {
            /// <summary>
            /// Sweep的區間
            /// </summary>
            public int[] RangeData;
            /// <summary>
            /// Sweep的一個STEP
            /// </summary>
            public int Step;
            /// <summary>
            /// 每一個PCH(X) 紀錄所有sweep項目的MAX結果
            /// </summary>
            public List<int[]> Chart_MaxData = new List<int[]>();
            /// <summary>
            /// 每一個PCH(X) 紀錄所有sweep項目的AVG結果
            /// </summary>
            public List<int[]> Chart_AvgData = new List<int[]>();
            /// <summary>
            /// 每一組PCH的原始資料(MAX or AVG)
            /// </summary>
            public List<int> OriMaxData = new List<int>();
            /// <summary>
            /// Average counterpart of OriMaxData; like the other lists it starts empty and is never
            /// null after construction.
            /// </summary>
            public List<int> OriAvgData = new List<int>();
        }

        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting a member shifts
        /// the value of every later one.
        /// </summary>
        public enum CDC_Data_Type
        {
            OneShot_FixDump,
            OneShot_FixCharge,
            TwoShot_Raw_FixDump,
            TwoShot_Raw_FixCharge,
            TwoShot_DeltaCs_FixDump,
            TwoShot_DeltaCs_FixCharge,
            TwoShot_DeltaCsPercent_FixDump,
            TwoShot_DeltaCsPercent_FixCharge,

            OneShot_Sine,
            TwoShot_Raw_Sine,
            TwoShot_DeltaCs_Sine,
            TwoShot_DeltaCsPercent_Sine,
            FixChargePress_OneShot,
            Dump_OneShot,
            Dump_PostIdle,
            FixChargePress_PostIdle,
            Charge_PostIdle,
            Charge_OneShot,
            Dump_OneShot_DeltaCs,
            Dump_OneShot_DeltaCsPercent,
            Dump_PostIdle_DeltaCs,
            Dump_PostIdle_DeltaCsPercent,
            Charge_OneShot_DeltaCs,
            Charge_OneShot_DeltaCsPercent,
        }

        /// <summary>
        /// Because this is a struct, DefaultParam[key] returns a copy. To change a field, read the
        /// value, modify it and store it back. Its array fields are null in a default instance.
        /// </summary>
        public struct _Param
        {
            //CDC 基本參數
            public int Frame_Cnt;
            public int SweepDump_Freq_Start;
            public int SweepDump_Freq_End;
            public int SweepDump_Freq_Step;
            public int FixCharge;
            public int SweepDump_PostIdle;

            //CDC 參數RANGE
            public int[] SweepDump_Freq_Start_Range;
            public int[] SweepDump_Freq_End_Range;
            public int[] SweepDump_PostIdle_Range;
            public int[] FixCharge_Range;

            //CDC 基本參數
            public int SweepCharge_Start;
            public int SweepCharge_End;
            public int SweepCharge_Step;
            public int FixDump;
            public int SweepCharge_PostIdle;

            //CDC 參數RANGE
            public int[] SweepCharge_Start_Range;
            public int[] SweepCharge_End_Range;
            public int[] SweepCharge_PostIdle_Range;
            public int[] FixDump_Range;

            //Csub基本參數
            public int CsubFix_MC_SC_X;
            public int[] CsubFix_MC_SC_X_Range;
            public int CsubFix_SC_Y;
            public int[] CsubFix_SC_Y_Range;
        }
        public ChargeDumpTool_VAR() { }
    }

    /// <summary>
    /// default(ChargeDumpResult) is OK (0), not None. An unset result therefore reads as success
    /// unless it is explicitly set to None.
    /// </summary>
    public enum ChargeDumpResult
    {
        None = -1,
        OK = 0,
        FREQ_Range_Error = 1,
        Charge_Range_Error = 2,
        Dump_Range_Error = 3,
        PostIdle_Error = 4,
        Position_Error = 5,
    }

    public enum Protocol_Ver
    {
        v180 = 0x0180,
        v181 = 0x0181,
        v182 = 0x0182,
        v30C = 0x030C,
        v310 = 0x0310,
        v340 = 0x0340,
        v600 = 0x0600,
        v601 = 0x0601,
        v602 = 0x0602,
        v603 = 0x0603,
        v604 = 0x0604,
        v605 = 0x0605,
        v606 = 0x0606,
        v607 = 0x0607,
        /// <summary>
        /// Takes the implicit value 0x0608, one more than v607, so it sorts above every known
        /// version in numeric comparisons.
        /// </summary>
        vUnknow
    }
    
    public enum V6_MCU
    {
        /// <summary>
        /// Code that reads this Description attribute gets "2132S", not the member name.
        /// </summary>
        [System.ComponentModel.Description("2132S")]
        IC_2133 = 0x2133, // 8499
    }
}
