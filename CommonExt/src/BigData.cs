/*
 * Declares two enums, Block_Setting for width and height and Block_TH for a set of named kinds,
 * plus a struct that stores one frame's number, time, AA and key arrays, and recorded short, pen
 * and paint data.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CommonExt
{
    #region BigData
    public enum Block_Setting
    {
        Width,
        Height,
    }

    public enum Block_TH
    {
        Uni_RawData,
        Uni_Win1,
        Uni_Win2,
        MicroRx,
        TxDiff,
        RxDiff,
        BlockLayout_3x3_edge1,
    }

    /// <summary>
    /// Because this is a struct with array and dictionary fields, copying it copies only the
    /// references, so both copies share and modify the same arrays.
    /// </summary>
    public struct _PlayBar_Frame_New
    {
        public int FrameNo;
        public double FrameTime;
        public int[,] AA_Mutual;  // AA區
        public int[] AA_Self_X;
        public int[] AA_Self_Y;
        public int[] Key_Mutual;
        public int[] Key_Self_X;  // KEY區
        public int[] Key_Self_Y;

        public Dictionary<SHORT_NAME, SHORT_STRUCT> Record_ShortData;
        public Dictionary<enPenCDC, List<short>> Record_PenData;
        public byte[] Record_PaintData;
    }
    #endregion
}
