using System;
using System.Collections.Generic;
using ThirdPartyTools;

namespace LogAnalysisTool_Lib.Func
{
    /// <summary>
    /// Node type written as the first field of a profile node entry "type,max,min,checked;".
    /// </summary>
    public static class NodeType
    {
        public const int Channel = 0;
    }

    /// <summary>
    /// One node of a profile spec or of a result: limits, average and the checked flag.
    /// </summary>
    public class NodeDesc
    {
        public double davg;
        public int itype;
        public double dmax;
        public double dmin;
        public double dmax_limit;
        public double dmin_limit;
        public int _checked;
    }

    /// <summary>
    /// Thresholds of one block: the percentage texts and the limits found per slot (0 node, 1
    /// block, 2 profile, 3 log).
    /// </summary>
    public class Block_TH
    {
        public string max_th = "";
        public string min_th = "";
        public double[] limit_max_th = new double[4];
        public double[] limit_min_th = new double[4];
    }

    /// <summary>
    /// One rectangle of a block layout; coordinates are 1-based and inclusive.
    /// </summary>
    public class Block_Detail
    {
        public int _idx;
        public int sx;
        public int sy;
        public int ex;
        public int ey;
        public Block_TH thr = new Block_TH();
    }

    public class BlockInfo
    {
        public int Xch;
        public int Ych;
        public bool b_support;
        public List<Block_Detail> Partition = new List<Block_Detail>();
    }

    /// <summary>
    /// Default block thresholds, from [Block_Setting_Default] and the profile's [Block_TH].
    /// </summary>
    public class Block_TH_FromIni
    {
        public int icor_sz;
        public string open;
        public string unimax;
        public string unimin;
        public string unimax_e;
        public string unimin_e;
        public string rxdiff;
        public string rxdiff_e;
        public string txdiff;
        public string txdiff_e;
        public int win1_max;
        public int win2_max;
        public int microrx_max;
        public int P2P_thr;
    }

    public class Threshold
    {
        public string file = "";
        public string ProfileVer = "";
        public string ICType = "";
        public int block_ch_x;
        public int block_ch_y;
        public int iChannelX;
        public int iChannelY;
        public int ShortMaxThr;
        public int OpenMinThr;
        public int OpenAvg;
        public string strOpenMinThr = "";

        public int UniDataMaxTol;
        public int UniDataMinTol;
        public int UniWin1MaxTol;
        public int UniWin2MaxTol;
        public int MicroAvgThr;
        public int MicroRxTol;
        public int TxDiffTol;
        public int RxDiffTol;
        public int P2P_Delta_Threshold;
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> frame_spec;
    }

    public class TestItemInfo
    {
        public int Xch;
        public int Ych;
        public int Tol;
        public int ValidDataCnt;
        /// <summary>
        /// Ceiling over which a value fails at once; 0 leaves it off.
        /// </summary>
        public double Ceiling;
    }

    public class key_info
    {
        public Enum_KeyName key_idx;
        public string log_key_name;
        public bool data_exist;
    }

    public class Outlier
    {
        public bool Enable;
        public int CornerSz;
        public bool OutlierAlgEnable;
        /// <summary>
        /// Percentages in the order upper, lower, upper edge, lower edge (Fence_Define).
        /// </summary>
        public double[] Fence_Limit = new double[4];
        public double[] AuotGen_Fence_Limit = new double[4];

        /// <summary>
        /// Each ratio is given as a percentage string, and "%" and surrounding spaces are
        /// removed before parsing, so "5%" becomes 5.0.
        /// </summary>
        public Outlier(string str_uf, string str_lf, string str_uf_edge, string str_lf_edge)
        {
            this.Fence_Limit[(int)Fence_Define.AA_Upper_Limit] = Convert.ToDouble(str_uf.Trim().Replace("%", ""));
            this.Fence_Limit[(int)Fence_Define.AA_Lower_Limit] = Convert.ToDouble(str_lf.Trim().Replace("%", ""));
            this.Fence_Limit[(int)Fence_Define.Edge_Upper_Limit] = Convert.ToDouble(str_uf_edge.Trim().Replace("%", ""));
            this.Fence_Limit[(int)Fence_Define.Edge_Lower_Limit] = Convert.ToDouble(str_lf_edge.Trim().Replace("%", ""));
        }
    }

    public class V3_Uniformity_Threshold
    {
        public int Vref;
        public int Tolerance;
    }

    public class CalcMargin
    {
        public bool Enable;
        public int CornerSz;
        public List<PointD> Pnts = new List<PointD>();

        public int WorstCnt;
        /// <summary>
        /// Only the two array slots are created here. Each list stays null until it is
        /// assigned.
        /// </summary>
        public List<string>[] logs_bynode = new List<string>[2];
        public List<string>[] logs_byblock = new List<string>[2];
    }

    public class ThrSetting
    {
        public string strDefault;
        public string strKey;
        public string strName;
        public string strValue;

        public ThrSetting(string Name, string Key, string Default, string Vaule)
        {
            strName = Name;
            strKey = Key;
            strDefault = Default;
            strValue = Vaule;
        }
    }

    /// <summary>
    /// wParam of the please-wait messages.
    /// </summary>
    public enum WM_WPARAM
    {
        Hide = 0,
        Display = 1
    }
}
