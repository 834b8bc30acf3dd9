/*
 * Holds the buffers and settings for one capacitance data capture: the mutual grid and mutual keys
 * as plain arrays, self data and self keys as dictionaries keyed by enSelf, pen samples keyed by
 * enPenCDC, and per-protocol pen tables. Each data set comes in parallel variants: current, Max,
 * Min, Signal, 1stFrame and Delta, plus Win2 for the grid. The constructor only pre-populates the
 * short-value, self and pen dictionaries. The class has no locking, and every field is public, so
 * any caller that shares an instance across threads must synchronise access itself. IsHW_Key and
 * ConvertVrefL read no fields.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CommonExt
{
    /// <summary>
    /// Buffers for raw capacitance frames. The mutual arrays start at 1x1 and must be reallocated
    /// to the panel size before use.
    /// </summary>
    public class MultiCDCTool_VAR
    {
        public IntPtr handle;
        public int iErrPktCnts;
        public int[] mc;
        public int[] sc_x;
        public int[] sc_y;
        public int[] pen_x;        
        public int[] pen_y;
        public int[] key_mc;
        public int[] key_x;
        public int[] key_y;
        public V3_CDC_MODE_Define.CDC_Contain V3_NowSelect_CDC;
        public V6_CDC_MODE_Define.CDC_Contain V6_NowSelect_CDC;

        public Dictionary<SHORT_NAME, SHORT_STRUCT> Dic_ShortValue;
        public List<byte> One_Frame_AllNode;

        public int Rcv_IntrptData_MaxLimit;
        public int Rcv_IntrptData_Cnt;
        public Boolean bRunningStatus;

        /// <summary>
        /// Null until assigned. When set, an AutoResetEvent releases one waiting thread per Set and
        /// then resets itself.
        /// </summary>
        public AutoResetEvent cdc_waitHandle;
        public _FileEmployee FileEmployee;
        /// <summary>
        /// Typed as object, so every reader must cast back to whatever type the writer stored.
        /// </summary>
        public object PenMode_SubName;
        public object BG_SelectedParam;
        public enCDCSMStyle CDC_Data_Style;
        public Boolean bGet1stFrame;
        /// <summary>
        /// These arrays stay null until assigned, unlike the data arrays below.
        /// </summary>
        public int[] iSetAllNodeInitParameter_mutual;
        public int[] iSetAllNodeInitParameter_Self;
        public int[] iSetAllNodeInitParameter_M_key;
        public int[] iSetAllNodeInitParameter_S_key;
        public int iSetAllNodeInitParameter_Pen;
        public int iWin2Threshold;

        /*Max/Min/Delta*/
        public int[,] MutualData = new int[1, 1];
        public int[,] MutualData_Max = new int[1, 1];
        public int[,] MutualData_Min = new int[1, 1];

        public int[,] MutualData_Signal = new int[1, 1];
        public int[,] MutualData_1stFrame = new int[1, 1];
        public int[,] MutualData_Delta = new int[1, 1];
        public int[,] MutualData_Win2 = new int[1, 1];

        /// <summary>
        /// One-element placeholders, so Length reads 1, not 0, before reallocation.
        /// </summary>
        public int[] MutualKey = new int[1];
        public int[] MutualKey_Max = new int[1];
        public int[] MutualKey_Min = new int[1];

        public int[] MutualKey_Signal = new int[1];
        public int[] MutualKey_1stFrame = new int[1];
        public int[] MutualKey_Delta = new int[1];


        public Dictionary<enSelf, int[]> SelfData = new Dictionary<enSelf, int[]>();
        /// <summary>
        /// Which self axis holds the X (and which the Y) channel data.
        /// </summary>
        public Dictionary<enSelf, enSelf> SelfData_XorY = new Dictionary<enSelf, enSelf>() { { enSelf.X, enSelf.X }, { enSelf.Y, enSelf.Y } };
        public Dictionary<enSelf, int[]> SelfData_Max = new Dictionary<enSelf, int[]>();
        public Dictionary<enSelf, int[]> SelfData_Min = new Dictionary<enSelf, int[]>();

        public Dictionary<enSelf, int[]> SelfData_Signal = new Dictionary<enSelf, int[]>();
        public Dictionary<enSelf, int[]> SelfData_1stFrame = new Dictionary<enSelf, int[]>();
        public Dictionary<enSelf, int[]> SelfData_Delta = new Dictionary<enSelf, int[]>();

        public Dictionary<enSelf, int[]> SelfKey = new Dictionary<enSelf, int[]>();
        public Dictionary<enSelf, int[]> SelfKey_Max = new Dictionary<enSelf, int[]>();
        public Dictionary<enSelf, int[]> SelfKey_Min = new Dictionary<enSelf, int[]>();

        public Dictionary<enSelf, int[]> SelfKey_Signal = new Dictionary<enSelf, int[]>();
        public Dictionary<enSelf, int[]> SelfKey_1stFrame = new Dictionary<enSelf, int[]>();
        public Dictionary<enSelf, int[]> SelfKey_Delta = new Dictionary<enSelf, int[]>();

        public Dictionary<enPenCDC, List<short>> Orig_PenData = new Dictionary<enPenCDC, List<short>>();
        public Dictionary<enPenCDC, List<short>> PenData_Max = new Dictionary<enPenCDC, List<short>>();
        public Dictionary<enPenCDC, List<short>> PenData_Min = new Dictionary<enPenCDC, List<short>>();
        public Dictionary<enPenCDC, List<short>> PenData_1stFrame = new Dictionary<enPenCDC, List<short>>();

        /// <summary>
        /// The constructor adds no entries to these three dictionaries, so indexing them throws
        /// KeyNotFoundException until a caller adds the mode.
        /// </summary>
        public Dictionary<Pen_CDC_Format.TEST_MODE_PEN_MPP, short[][]> MPP_PenData = new Dictionary<Pen_CDC_Format.TEST_MODE_PEN_MPP, short[][]>();
        public Dictionary<Pen_CDC_Format.TEST_MODE_PEN_USI, short[][]> USI_PenData = new Dictionary<Pen_CDC_Format.TEST_MODE_PEN_USI, short[][]>();
        public Dictionary<Pen_CDC_Format.TEST_MODE_PEN_WGP, short[][]> WGP_PenData = new Dictionary<Pen_CDC_Format.TEST_MODE_PEN_WGP, short[][]>();

        /// <summary>
        /// Returns true only for HW_Key_1 or HW_Key_2. The argument must unbox to enKey_Mode, or
        /// the cast throws.
        /// </summary>
        public bool IsHW_Key(Object shape)
        {
            // This is an unboxing cast, so a null argument throws NullReferenceException and a
            // boxed value of another type throws InvalidCastException.
            enKey_Mode SHAPE = (enKey_Mode)shape;
            if (SHAPE == enKey_Mode.HW_Key_1)
                return true;
            if (SHAPE == enKey_Mode.HW_Key_2)
                return true;
            return false;
        }

        /// <summary>
        /// Fills every dictionary with one entry per enum value up front, so lookups by any key
        /// never miss.
        /// </summary>
        public MultiCDCTool_VAR()
        {

            // Each key gets its own new List, so appending to one short entry never shows up under
            // another.
            Dic_ShortValue = new Dictionary<SHORT_NAME, SHORT_STRUCT>();
            SHORT_STRUCT short_struct_temp;
            foreach (var short_name in ThirdPartyTools.EnumTool.EnumToList<SHORT_NAME>())
            {
                short_struct_temp= new SHORT_STRUCT() { ListArray = new List<int>()};
                // Dictionary.Add throws ArgumentException on a repeated key, so the enum list must
                // hold each value once.
                Dic_ShortValue.Add(short_name, short_struct_temp);
            }

            One_Frame_AllNode = new List<byte>(); ;
            
            foreach (var self_cdc in ThirdPartyTools.EnumTool.EnumToList<enSelf>())
            {
                // Entries start as empty arrays, not null, so Length reads 0 before the first
                // frame arrives.
                SelfData.Add(self_cdc, new int[0]);
                SelfData_Max.Add(self_cdc, new int[0]);
                SelfData_Min.Add(self_cdc, new int[0]);

                SelfData_Signal.Add(self_cdc, new int[0]);
                SelfData_1stFrame.Add(self_cdc, new int[0]);
                SelfData_Delta.Add(self_cdc, new int[0]);

                SelfKey.Add(self_cdc, new int[0]);
                SelfKey_Max.Add(self_cdc, new int[0]);
                SelfKey_Min.Add(self_cdc, new int[0]);

                SelfKey_Signal.Add(self_cdc, new int[0]);
                SelfKey_1stFrame.Add(self_cdc, new int[0]);
                SelfKey_Delta.Add(self_cdc, new int[0]);

            }

            // Pen lists start empty with Count 0. Callers append samples, not assign by index.
            foreach (var penCDC in ThirdPartyTools.EnumTool.EnumToList<enPenCDC>())
            {
                // enPenCDC.none gets no entry, so indexing the pen dictionaries with none throws.
                if (penCDC != enPenCDC.none)
                {
                    Orig_PenData.Add(penCDC, new List<short>());
                    PenData_Max.Add(penCDC, new List<short>());
                    PenData_Min.Add(penCDC, new List<short>());
                    PenData_1stFrame.Add(penCDC, new List<short>());
                }
            }
        }

        /// <summary>
        /// A value of 0.8 or more is offset by -0.8, and lower values by +0.8, then rounded up
        /// after scaling by 10. For example, 1.25 gives ceil(4.5) = 5, and 0.3 gives ceil(11) = 11.
        /// </summary>
        public int ConvertVrefL(double VrefL)
        {
            // The boundary value 0.8 takes this branch and gives ceil(0) = 0. Just below it, 0.79
            // gives ceil(15.9) = 16. Negative inputs can give negative results, for example -1.0
            // gives ceil(-2) = -2.
            if (VrefL >= 0.8)
                return (int)Math.Ceiling((VrefL - 0.8) * 10);
            else
                return (int)Math.Ceiling((VrefL + 0.8) * 10);
        }
    }
}
