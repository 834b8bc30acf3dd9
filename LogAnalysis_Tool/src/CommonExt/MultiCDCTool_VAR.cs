/*
 * Holds the settings and buffers for one CDC read. These are the selected V3/V6 CDC mode, the
 * short-test results, the raw frame bytes, the interrupt-mode counters and stop signals, and the
 * mutual, self, key and pen data along with their max, min, signal, first-frame and delta copies.
 * The constructor fills every enum-keyed dictionary in advance, so callers can index any defined
 * key without adding it first. Mutual matrices start as 1x1 arrays, and their key arrays and the
 * init-parameter arrays stay null until assigned. Two helpers classify a key mode and convert a
 * reference voltage into a check-point value.
 */
using LogAnalysisTool_Lib.Func;
using System.Collections.Generic;
using System.Threading;

namespace CommonExt
{
    /// <summary>
    /// CDC Tool參數
    /// </summary>
    public class MultiCDCTool_VAR
    {
        #region ---傳入參數---

        public nint handle;

        /// <summary>
        /// 儲存使用者目前選擇的CDC項目
        /// </summary>
        public V3_CDC_MODE_Define.CDC_Contain V3_NowSelect_CDC;

        public V6_CDC_MODE_Define.CDC_Contain V6_NowSelect_CDC;

        /// <summary>
        /// Find_Short Setting&Data
        /// </summary>
        public Dictionary<SHORT_NAME, SHORT_STRUCT> Dic_ShortValue;

        /// <summary>
        /// 這一筆是包含CHeck Point
        /// </summary>
        public List<byte> One_Frame_AllNode;

        /// <summary>
        /// Parameter: Rcv_IntrptData_MaxLimit
        /// 中斷模式才有作用
        ///0: 不限制(根據資源使用狀況), 1~65535: 設定limit, 65536: 不限制(使用系統的最大可用資源)
        /// </summary>
        public int Rcv_IntrptData_MaxLimit;

        /// <summary>
        /// 中斷模式一直加，拿CDC時歸零
        /// </summary>
        public int Rcv_IntrptData_Cnt;

        /// <summary>
        /// 讀取CDC過程透過此變數傳遞中斷
        /// </summary>
        public bool bRunningStatus;

        /// <summary>
        /// 中斷讀取CDC用
        /// </summary>
        public ManualResetEvent cdc_waitHandle;

        #region ---Mutual Data---
        /// <summary>
        /// Each mutual matrix starts as a 1x1 placeholder, so it is not null before being resized.
        /// The matching one-dimensional key arrays have no initializer and start null.
        /// </summary>
        public int[,] MutualData = new int[1, 1];
        public int[] MutualKey;
        public int[,] MutualData_Max = new int[1, 1];
        public int[] MutualKey_Max;
        public int[,] MutualData_Min = new int[1, 1];
        public int[] MutualKey_Min;
        public int[,] MutualData_Signal = new int[1, 1];
        public int[] MutualKey_Signal;
        public int[,] MutualData_1stFrame = new int[1, 1];
        public int[] MutualKey_1stFrame;

        /// <summary>
        /// Delta and Win2 have no key companion, unlike the other mutual matrices.
        /// </summary>
        public int[,] MutualData_Delta = new int[1, 1];
        public int[,] MutualData_Win2 = new int[1, 1];
        #endregion
        #region ---Key and Self Data---
        /// <summary>
        /// key number,緊接在MutualData後
        /// </summary>
        public Dictionary<enSelf, int[]> SelfData = new Dictionary<enSelf, int[]>();

        /// <summary>
        /// Like SelfData, this dictionary gets one zero-length array per enSelf key in the
        /// constructor.
        /// </summary>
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
        /// <summary>
        /// These counts mirror the same-named fields of Panel_Info and are plain fields with no
        /// link to the array sizes above.
        /// </summary>
        public int iAA_X, iAA_Y, iAA_Mutual_Points;
        public int iSelf_Channel_X, iSelf_Channel_Y, iKeyAmounts;
        public object CDC_Type;
        public enCDCSMStyle CDC_Data_Style;
        #endregion
        #region ---Pen---
        /// <summary>
        /// The constructor adds every enPenCDC key except none to the four pen dictionaries. The
        /// MPP, USI and WGP dictionaries below start empty.
        /// </summary>
        public Dictionary<enPenCDC, List<short>> Orig_PenData = new Dictionary<enPenCDC, List<short>>();
        public Dictionary<enPenCDC, List<short>> PenData_Max = new Dictionary<enPenCDC, List<short>>();
        public Dictionary<enPenCDC, List<short>> PenData_Min = new Dictionary<enPenCDC, List<short>>();
        public Dictionary<enPenCDC, List<short>> PenData_1stFrame = new Dictionary<enPenCDC, List<short>>();
        /// <summary>
        /// 儲存object中的pen資訊，第一維為X、Y，第二維為pen data(e.g. MPP_PenData[enPenCDC.rawdata][0]為PenDataX rawdata)，array長度由Pen_Data_Bulid函式中的判斷式制訂
        /// </summary>
        public Dictionary<Pen_CDC_Format.TEST_MODE_PEN_MPP, short[][]> MPP_PenData = new Dictionary<Pen_CDC_Format.TEST_MODE_PEN_MPP, short[][]>();

        /// <summary>
        /// 儲存object中的pen資訊，第一維為X、Y，第二維為pen data(e.g. USI_PenData[enPenCDC.rawdata][0]為PenDataX rawdata)，array長度由Pen_Data_Bulid函式中的判斷式制訂
        /// </summary>
        public Dictionary<Pen_CDC_Format.TEST_MODE_PEN_USI, short[][]> USI_PenData = new Dictionary<Pen_CDC_Format.TEST_MODE_PEN_USI, short[][]>();

        /// <summary>
        /// 儲存object中的pen資訊，第一維為X、Y，第二維為pen data(e.g. WGP_PenData[enPenCDC.rawdata][0]為PenDataX rawdata)，array長度由Pen_Data_Bulid函式中的判斷式制訂
        /// </summary>
        public Dictionary<Pen_CDC_Format.TEST_MODE_PEN_WGP, short[][]> WGP_PenData = new Dictionary<Pen_CDC_Format.TEST_MODE_PEN_WGP, short[][]>();

        #endregion
        #endregion
        /// <summary>
        /// CDC到第一幀了
        /// </summary>
        public bool bGet1stFrame;

        #region ---Init Params---
        /// <summary>
        /// The init-parameter arrays have no initializer and stay null until assigned.
        /// </summary>
        public int[] iSetAllNodeInitParameter_mutual;
        public int[] iSetAllNodeInitParameter_Self;
        public int[] iSetAllNodeInitParameter_M_key;
        public int[] iSetAllNodeInitParameter_S_key;
        public int iSetAllNodeInitParameter_Pen;
        #endregion

        /// <summary>
        /// Static count of enSelf names, computed once per type and shared by all instances.
        /// </summary>
        public static int iEnumSize = System.Enum.GetNames(typeof(enSelf)).Length;

        /// <summary>
        /// 建構子
        /// </summary>
        public MultiCDCTool_VAR()
        {
            // Each SHORT_NAME gets its own SHORT_STRUCT with a fresh list, so entries never share
            // a list.
            Dic_ShortValue = new Dictionary<SHORT_NAME, SHORT_STRUCT>();
            foreach (SHORT_NAME item in EnumTool_LAT.EnumToList<SHORT_NAME>())
            {
                SHORT_STRUCT temp = new SHORT_STRUCT
                {
                    ListArray = new List<int>()
                };
                Dic_ShortValue.Add(item, temp);
            }
            One_Frame_AllNode = new List<byte>();

            // Every enSelf key is added to all twelve self and key dictionaries with a zero-length
            // array. Looking up any defined key returns an empty array instead of throwing; a
            // second Add of the same key would throw.
            foreach (enSelf item in EnumTool_LAT.EnumToList<enSelf>())
            {
                SelfData.Add(item, new int[0]);
                SelfData_Max.Add(item, new int[0]);
                SelfData_Min.Add(item, new int[0]);
                SelfData_Signal.Add(item, new int[0]);
                SelfData_1stFrame.Add(item, new int[0]);
                SelfData_Delta.Add(item, new int[0]);
                SelfKey.Add(item, new int[0]);
                SelfKey_Max.Add(item, new int[0]);
                SelfKey_Min.Add(item, new int[0]);
                SelfKey_Signal.Add(item, new int[0]);
                SelfKey_1stFrame.Add(item, new int[0]);
                SelfKey_Delta.Add(item, new int[0]);
            }

            foreach (enPenCDC item in EnumTool_LAT.EnumToList<enPenCDC>())
            {
                // enPenCDC.none is skipped, so indexing a pen dictionary with none throws
                // KeyNotFoundException.
                if (item != enPenCDC.none)
                {
                    Orig_PenData.Add(item, new List<short>());
                    PenData_Max.Add(item, new List<short>());
                    PenData_Min.Add(item, new List<short>());
                    PenData_1stFrame.Add(item, new List<short>());
                }
            }
        }
        /// <summary>
        /// Stored as object and carries no conversion here.
        /// </summary>
        public object PenMode_SubName;

        /// <summary>
        /// 判斷是否為HW Key
        /// </summary>
        /// <param name="shape">Key Mode</param>
        /// <returns></returns>
        public bool IsHW_Key(object shape)
        {
            // The cast unboxes shape, so it must hold an enKey_Mode or a value of its underlying
            // type. A null shape throws.
            enKey_Mode mode = (enKey_Mode)shape;
            // HW_Key_1 and HW_Key_2 are the only modes that return true; every other mode returns
            // false.
            if (mode == enKey_Mode.HW_Key_1)
            {
                return true;
            }
            if (mode == enKey_Mode.HW_Key_2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 依照目前電壓依比例制訂目前電壓之cdc_check_frame的CHeck Point(只用在4k 8k) 
        /// </summary>
        /// <param name="VrefL">目前電壓，ex:Vref = 0.5</param>
        /// <returns></returns>
        public int ConvertVrefL(double VrefL)
        {
            // At 0.8 or above the result is ceiling((VrefL - 0.8) * 10); for example, 1.0 gives
            // ceiling(1.9999999999999996) = 2, and exactly 0.8 gives 0.
            if (VrefL >= 0.8)
            {
                return (int)System.Math.Ceiling((VrefL - 0.8) * 10);
            }
            else
            {
                // Below 0.8 the offset is added instead; for example, 0.5 gives (0.5 + 0.8) * 10 =
                // 13.
                return (int)System.Math.Ceiling((VrefL + 0.8) * 10);
            }
        }
    }
}
