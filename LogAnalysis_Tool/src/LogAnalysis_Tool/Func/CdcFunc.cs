/*
 * Aggregates per-node readings from several loaded logs into statistics. Classfiy_Log runs first:
 * it groups logs by X and Y channel counts and MCU, and picks the layout shared by the most logs
 * as the reference. It copies pen, style and key details onto that reference and marks logs of
 * other layouts invalid. Do_DataAnalysis then resets the result stores and walks every node of
 * each data kind the reference style enables. For each node, ListNodeData collects every valid
 * log's frame values and summarises them per log, and SortData reduces both the raw lists and the
 * per-log lists to average, minimum, maximum and peak-to-peak.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogAnalysisTool_Lib.Func;
using CSharp_PlayBar;
using CommonExt;

namespace LogAnalysis_Tool.Func
{
    public class CdcFunc : CDC_Replay
    { 
        /// <summary>
        /// For each data kind, an array indexed by enDF. Its dictionaries map node key y*w+x to the
        /// statistics SortData computed over that node's matching list.
        /// </summary>
        public Dictionary<Enum_CdcName, Dictionary<int, NodeDesc>[]> m_NodeRet;//Sorting data
        /// <summary>
        /// For each data kind, node key y*w+x maps to the enDF-indexed lists ListNodeData filled.
        /// These hold every raw frame value under _RawD and one summary entry per log under each of
        /// the other four.
        /// </summary>
        public Dictionary<Enum_CdcName, Dictionary<int, List<Val_Detail>[]>> m_DataList;
        /// <summary>
        /// Distinctness is decided by CdcInfo.Equals (channel X, channel Y, MCU), and each entry's
        /// iId is its index in this list.
        /// </summary>
        public List<CdcInfo> m_loginfo_db;//Save all distinct cdc log info
        /// <summary>
        /// Do_DataAnalysis and ListNodeData read all their sizes from this entry.
        /// </summary>
        public int m_db_id;//Correct cdc information from number of loginfo_db list

        /// <summary>
        /// Creates empty stores; the entries for each data kind only appear once Do_DataAnalysis
        /// calls DB_Init.
        /// </summary>
        public CdcFunc()
        {
            m_loginfo_db = new List<CdcInfo>();
            m_NodeRet = new Dictionary<Enum_CdcName, Dictionary<int, NodeDesc>[]>();
            m_DataList = new Dictionary<Enum_CdcName, Dictionary<int, List<Val_Detail>[]>>();
        }

        /// <summary>
        /// Rebuilds both stores from scratch, so a repeated Do_DataAnalysis does not hit the
        /// duplicate-key exception of Dictionary.Add for node keys already present.
        /// </summary>
        private void DB_Init()
        {
            if (m_NodeRet.Count() != 0)
            {
                m_NodeRet.Clear();
            }

            if (m_DataList.Count() != 0)
            {
                m_DataList.Clear();
            }

            foreach (Enum_CdcName item in Enum.GetValues(typeof(Enum_CdcName)))
            {
                // The array is indexed by enDF and sized by enDF.totaltype; every enDF value that
                // is read (_Avg to _RawD) needs its own dictionary here.
                m_NodeRet.Add(item, new Dictionary<int, NodeDesc>[(int)enDF.totaltype]);//use array saving each type of nodeDesc
                m_NodeRet[item][(int)enDF._Avg] = new Dictionary<int, NodeDesc>();
                m_NodeRet[item][(int)enDF._Max] = new Dictionary<int, NodeDesc>();
                m_NodeRet[item][(int)enDF._Min] = new Dictionary<int, NodeDesc>();
                m_NodeRet[item][(int)enDF._P2P] = new Dictionary<int, NodeDesc>();
                m_NodeRet[item][(int)enDF._RawD] = new Dictionary<int, NodeDesc>();

                // Node dictionaries start empty and are filled in Do_DataAnalysis; kinds skipped
                // there stay empty.
                m_DataList.Add(item, new Dictionary<int, List<Val_Detail>[]>());
            }
        }
        
        /// <summary>
        /// Must run before Do_DataAnalysis, which indexes m_loginfo_db[m_db_id] without checking
        /// that the list has entries.
        /// </summary>
        public void Classfiy_Log()
        {
            foreach (PlayBar_Var item in LocalVariable._PlayBar_VAR)
            {
                // Contains is evaluated before the validity test and calls CdcInfo.Equals, which
                // increments icnt on the listed entry it matches. So a log already marked invalid
                // still adds to the tally of a layout that is already listed.
                if (!m_loginfo_db.Contains(item.cdcinfo)&&m_AllLogs[item.full_fn].isValidFile)
                {
                    m_loginfo_db.Add(item.cdcinfo);

                    m_loginfo_db[m_loginfo_db.Count() - 1].iId = m_loginfo_db.Count()-1;
                }
            }            

            if(m_loginfo_db.Count == 0)
            {
                return;
            }

            // Picks the layout with the largest icnt. m_db_id changes only on a strictly larger
            // count, so ties keep the earlier entry. If entry 0 is largest, m_db_id keeps whatever
            // value it already had, 0 on a fresh instance. Example: counts 2, 5, 5 give m_db_id 1.
            int max = m_loginfo_db[0].icnt;
            foreach (CdcInfo item in m_loginfo_db)
            {
                if (max < item.icnt)
                {
                    max = item.icnt;
                    m_db_id = item.iId;
                }
            }

            // Uses the same index i into VarCDCTool_Multi and Var_Multi, so those lists must line
            // up with _PlayBar_VAR entry for entry.
            for (int i = 0; i < LocalVariable._PlayBar_VAR.Count; i++)
            {
                if (m_loginfo_db[m_db_id].iChannelX == LocalVariable._PlayBar_VAR[i].cdcinfo.iChannelX &&
                    m_loginfo_db[m_db_id].iChannelY == LocalVariable._PlayBar_VAR[i].cdcinfo.iChannelY &&
                    m_loginfo_db[m_db_id].sMCU == LocalVariable._PlayBar_VAR[i].cdcinfo.sMCU)
                {
                    LocalVariable._PlayBar_VAR[i].cdcinfo.iId = m_db_id;
                    // Every matching log overwrites these fields, so the last matching log in
                    // _PlayBar_VAR decides the reference's pen terms, data style and key count.
                    m_loginfo_db[m_db_id].iPenTermsCol = LocalVariable._PlayBar_VAR[i].cdcinfo.iPenTermsCol;
                    m_loginfo_db[m_db_id].iPenTermsRow = LocalVariable._PlayBar_VAR[i].cdcinfo.iPenTermsRow;
                    m_loginfo_db[m_db_id].CDC_Data_Style = LocalVariable.VarCDCTool_Multi[i].CDC_Data_Style;
                    m_loginfo_db[m_db_id].iKeyAmounts = LocalVariable.Var_Multi[i].DevPanelInfo.iKeyAmounts;
                }
                else
                {
                    // Logs of any other layout get iId -1 and are excluded from analysis through
                    // isValidFile, which ListNodeData checks.
                    LocalVariable._PlayBar_VAR[i].cdcinfo.iId = -1;
                    m_AllLogs[LocalVariable._PlayBar_VAR[i].full_fn].isValidFile = false;
                }
            }
            
            
        }

        /// <summary>
        /// Always returns true. For each data kind whose flag is set in the reference
        /// CDC_Data_Style, it fixes the grid size w by h and visits every node row by row.
        /// </summary>
        public bool Do_DataAnalysis()
        {
            DB_Init();

            int w = 0;
            int h = 0;
           
            foreach (Enum_CdcName item_t in Enum.GetValues(typeof(Enum_CdcName)))
            {
                // Kinds whose flag is clear hit continue and get no node entries. Self kinds are a
                // single line of channels and key kinds a single line of iKeyAmounts nodes, with
                // Key_Y a single node. Pen kinds cross one channel axis with the pen term count.
                switch (item_t)
                {
                    case Enum_CdcName.Mutual:
                        if ((m_loginfo_db[m_db_id].CDC_Data_Style & enCDCSMStyle.Mutual) != enCDCSMStyle.Mutual)
                        {
                            continue;
                        }
                        w = m_loginfo_db[m_db_id].iChannelX;
                        h = m_loginfo_db[m_db_id].iChannelY;
                        break;
                    case Enum_CdcName.Self_X:
                        if ((m_loginfo_db[m_db_id].CDC_Data_Style & enCDCSMStyle.Self_X) != enCDCSMStyle.Self_X)
                        {
                            continue;
                        }
                        w = m_loginfo_db[m_db_id].iChannelX;
                        h = 1;
                        break;
                    case Enum_CdcName.Self_Y:
                        if ((m_loginfo_db[m_db_id].CDC_Data_Style & enCDCSMStyle.Self_Y) != enCDCSMStyle.Self_Y)
                        {
                            continue;
                        }
                        w = 1;
                        h = m_loginfo_db[m_db_id].iChannelY;
                       break;
                    case Enum_CdcName.Key_Y:
                        if ((m_loginfo_db[m_db_id].CDC_Data_Style & enCDCSMStyle.Key) != enCDCSMStyle.Key)
                        {
                            continue;
                        }
                        w = 1;
                        h = 1;
                        break;
                    case Enum_CdcName.Key_X:
                    case Enum_CdcName.Key_Mutual:
                        if ((m_loginfo_db[m_db_id].CDC_Data_Style & enCDCSMStyle.Key) != enCDCSMStyle.Key)
                        {
                            continue;
                        }
                        w = m_loginfo_db[m_db_id].iKeyAmounts;
                        h = 1;
                        break;
                    case Enum_CdcName.Pen_X:
                        if ((m_loginfo_db[m_db_id].CDC_Data_Style & enCDCSMStyle.Pen) != enCDCSMStyle.Pen)
                        {
                            continue;
                        }
                        w = m_loginfo_db[m_db_id].iChannelX;
                        h = m_loginfo_db[m_db_id].iPenTermsRow;
                        break;
                    case Enum_CdcName.Pen_Y:
                        if ((m_loginfo_db[m_db_id].CDC_Data_Style & enCDCSMStyle.Pen) != enCDCSMStyle.Pen)
                        {
                            continue;
                        }
                        w = m_loginfo_db[m_db_id].iPenTermsCol;
                        h = m_loginfo_db[m_db_id].iChannelY;
                        break;
                }
               
                List<Val_Detail>[] _val;
                for (int i = 0; i < h; i++)
                {
                    for (int k = 0; k < w; k++)
                    {
                        // Each node gets its own five lists, because the array is stored in
                        // m_DataList and must not be shared between nodes.
                        _val = new List<Val_Detail>[(int)enDF.totaltype];
                        _val[(int)enDF._Avg] = new List<Val_Detail>();
                        _val[(int)enDF._Max] = new List<Val_Detail>();
                        _val[(int)enDF._Min] = new List<Val_Detail>();
                        _val[(int)enDF._P2P] = new List<Val_Detail>();
                        _val[(int)enDF._RawD] = new List<Val_Detail>();

                        ListNodeData(k, i, w, item_t, ref _val);

                        // The node key is row * width + column. In a 20 by 12 mutual grid, node
                        // (k=3, i=2) is stored at 2*20+3 = 43, the same key ListNodeData uses in
                        // m_NodeRet.
                        m_DataList[item_t].Add(i * w + k, _val);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Fills val for node (x, y) of cdc_type from every valid log, then records the node's
        /// overall statistics in m_NodeRet under key y*w+x. It needs at least one valid log,
        /// because SortData reads the first element of each list.
        /// </summary>
        private void ListNodeData(int x, int y, int w,Enum_CdcName cdc_type, ref List<Val_Detail>[] val)
        {
            for (int i = 0; i < LocalVariable._PlayBar_VAR.Count(); i++)
            {
                if (m_AllLogs[LocalVariable._PlayBar_VAR[i].full_fn].isValidFile)
                {
                    List<Val_Detail> _val = new List<Val_Detail>();
                    for (int n = 0; n < LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New.Count(); n++)
                    {
                        Val_Detail _val_detail;
                        // tp_idx holds the log's index in _PlayBar_VAR and fme_idx the frame index
                        // within that log.
                        _val_detail.tp_idx = i;
                        _val_detail.fme_idx = n;
                        switch (cdc_type)
                        {
                            case Enum_CdcName.Mutual:

                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].AA_Mutual[x, y];
                                break;
                            case Enum_CdcName.Self_X:

                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].AA_Self_X[x];
                                break;
                            case Enum_CdcName.Self_Y:
                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].AA_Self_Y[y];

                                break;
                            case Enum_CdcName.Key_Mutual:

                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].Key_Mutual[x];

                                break;
                            case Enum_CdcName.Key_X:

                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].Key_Self_X[x];
                                break;
                            case Enum_CdcName.Key_Y:
                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].Key_Self_Y[y];

                                break;
                            // Pen_X data is flat with a stride of iChannelX, so term row y and
                            // channel x sit at y*iChannelX+x. Example: row 2, channel 5 with 40
                            // channels gives 85.
                            case Enum_CdcName.Pen_X:
                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].Record_PenData[enPenCDC._X][y * m_loginfo_db[m_db_id].iChannelX + x];

                                break;
                            // Pen_Y is laid out the other way, with a stride of iChannelY: term
                            // column x and channel y sit at x*iChannelY+y.
                            case Enum_CdcName.Pen_Y:
                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].Record_PenData[enPenCDC._Y][x * m_loginfo_db[m_db_id].iChannelY + y];

                                break;
                            default:
                                _val_detail.iVal = LocalVariable._PlayBar_VAR[i].PlayBar_Frame_New[n].AA_Mutual[x, y];
                                break;
                        }

                        _val.Add(_val_detail);
                    }

                    // Every raw frame value of every valid log ends up in the _RawD list.
                    foreach (Val_Detail item in _val)
                    {
                        val[(int)enDF._RawD].Add(item);
                    }

                    // Statistics over this log's frames alone.
                    NodeDesc _dval = new NodeDesc();
                    SortData(false, _val, ref _dval);

                    // The loop treats n from 0 to 3 as both an enDF value and an index into val,
                    // so it relies on _Avg, _Max, _Min and _P2P being those four values. The four
                    // entries carry fme_idx -1 to mark them as per-log summaries, and the average,
                    // maximum and minimum are truncated to int.
                    Val_Detail[] _val_detail_times = new Val_Detail[4];
                    {
                        for (int n = 0; n < 4; n++)
                        {
                            _val_detail_times[n].tp_idx = i;
                            _val_detail_times[n].fme_idx = -1;

                            switch ((enDF)n)
                            {
                                case enDF._Avg:
                                    _val_detail_times[n].iVal = (int)_dval.davg;

                                    break;
                                case enDF._Max:

                                    _val_detail_times[n].iVal = (int)_dval.dmax;

                                    break;
                                case enDF._Min:
                                    _val_detail_times[n].iVal = (int)_dval.dmin;

                                    break;
                                case enDF._P2P:
                                    _val_detail_times[n].iVal = _dval._checked;
                                    break;
                            }

                            val[n].Add(_val_detail_times[n]);
                        }
                    }
                }
            }
            //Sorting data
            {
                // Reduces each list across all logs. For _Avg the result describes the spread of
                // per-log averages, for _P2P the spread of per-log peak-to-peak values, and for
                // _RawD all frames pooled together.
                NodeDesc sort_1 = new NodeDesc();
                NodeDesc sort_2 = new NodeDesc();
                NodeDesc sort_3 = new NodeDesc();
                NodeDesc sort_4 = new NodeDesc();
                NodeDesc sort_5 = new NodeDesc();

                SortData(false, val[(int)enDF._Avg], ref sort_1);
                m_NodeRet[cdc_type][(int)enDF._Avg].Add(y * w + x, sort_1);

                SortData(false, val[(int)enDF._Max], ref sort_2);
                m_NodeRet[cdc_type][(int)enDF._Max].Add(y * w + x, sort_2);

                SortData(false, val[(int)enDF._Min], ref sort_3);
                m_NodeRet[cdc_type][(int)enDF._Min].Add(y * w + x, sort_3);

                SortData(false, val[(int)enDF._P2P], ref sort_4);
                m_NodeRet[cdc_type][(int)enDF._P2P].Add(y * w + x, sort_4);

                SortData(false, val[(int)enDF._RawD], ref sort_5);
                m_NodeRet[cdc_type][(int)enDF._RawD].Add(y * w + x, sort_5);

            }
        }
        /// <summary>
        /// Does the same reduction as SortData over plain ints but without ordering. The list must
        /// already be sorted ascending for its first and last elements to be the minimum and
        /// maximum.
        /// </summary>
        private void SortDataCore(List<int> _list, ref NodeDesc ans)
        {
            ans.davg = GBV.MathRound2((double)_list.Sum(t => t) / (double)_list.Count());
            ans.dmin = _list[0];
            ans.dmax = _list[_list.Count() - 1];
            ans._checked = (int)(ans.dmax - ans.dmin);
            ans.itype = 0;
        }

        /// <summary>
        /// Orders a new list by iVal ascending, leaving the caller's list unsorted, so the first
        /// and last elements are the minimum and maximum. The average is rounded through
        /// GBV.MathRound2, and _checked is maximum minus minimum. Example: values 5, 9, 7 sort to
        /// 5, 7, 9, giving average 7, minimum 5, maximum 9 and _checked 4. _vallist must be a
        /// List&lt;Val_Detail&gt;.
        /// </summary>
        private void SortData(bool byfile, object _vallist, ref NodeDesc ans)
        {
            List<Val_Detail> _list = _vallist as List<Val_Detail>;

            _list = _list.OrderBy((xx) => xx.iVal).ToList<Val_Detail>();

            ans.davg = GBV.MathRound2((double)_list.Sum(t => t.iVal) / (double)_list.Count());

            ans.dmin = _list[0].iVal;   
            ans.dmax = _list[_list.Count() - 1].iVal;

            ans._checked = (int)(ans.dmax - ans.dmin);
            ans.itype = 0;
        }

        /// <summary>
        /// One value tagged with its source: ListNodeData sets fme_idx to the frame index, or to -1
        /// for per-log summary entries.
        /// </summary>
        public struct Val_Detail
        {
            public int tp_idx;//type idx
            public int fme_idx;//frame idx
            public int iVal;//Frame val
        }

        /// <summary>
        /// Identity used to group logs: two instances are equal when channel X, channel Y and sMCU
        /// all match. Classfiy_Log copies the other properties in later.
        /// </summary>
        public class CdcInfo : IEquatable<CdcInfo>
        {
            public int iPenTermsCol { get; set; }
            public int iPenTermsRow { get; set; }
            public int iChannelX { get; set; }
            public int iChannelY { get; set; }
            public int iKeyAmounts { get; set; }
            public string sMCU { get; set; }
            public int icnt { get; set; }
            public int iId { get; set; }

            public enCDCSMStyle CDC_Data_Style { get; set; }
            
            public object Mutual_CDC_Name;
            
            public object PenMode_SubName { get; set; }

            public enPROTOCOL ProtocolType { get; set; }
            /// <summary>
            /// A match increments icnt on this instance as a side effect, and that is how
            /// Classfiy_Log counts logs per layout. Each further Equals call on the same pair adds
            /// to icnt again.
            /// </summary>
            public bool Equals(CdcInfo other)
            {
                if (iChannelX == other.iChannelX && iChannelY == other.iChannelY && this.sMCU == other.sMCU)
                {
                    icnt++;
                    return true;
                }

                return false;
            }
        }
    }
}
