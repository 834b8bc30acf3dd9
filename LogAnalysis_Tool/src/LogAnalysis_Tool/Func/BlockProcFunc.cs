/*
 * Builds and applies rectangular block partitions over a panel's channel grid, one layout per test
 * item, so that each node can be judged against the limits of the block it falls in. A layout
 * comes either from an INI profile (GenBlockLayout_byProfile) or from a grid size plus default
 * limits split into nine edge, corner and centre regions (GenBlockLayout_byParams); both rebuild
 * m_BlockInfo from scratch. FillthePartitionMap then stamps every node of one item with a block
 * index and that block's limits, and Calc_BlockAvg uses those indices to average node values per
 * block and derive each node's dmax and dmin. CheckBoundary validates a new rectangle against the
 * ones already present and reads thresholds according to m_RadioIdx, which SetRadioIdx sets. Block
 * coordinates are 1-based and inclusive, and block index 99 marks a node that lies in no block.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using ThirdPartyTools;
using GlobeVariable;

namespace LogAnalysis_Tool.Func
{
    public class BlockProcFunc
    {
        /// <summary>
        /// Layouts keyed by test item. Each BlockInfo holds the grid size (Xch, Ych) and a
        /// Partition list whose _idx values equal their list positions in both generators, which
        /// Calc_BlockAvg relies on when it uses block_idx as an array index.
        /// </summary>
        public Dictionary<Enum_KeyName, BlockInfo> m_BlockInfo = null;
        /// <summary>
        /// Selects how CheckBoundary parses thresholds: as percentages with both limits for
        /// RawDataMax, as a percentage uplimit only for Rx/TxDiff, and as a plain number for Win1,
        /// Win2 and MicroOpen_RXDelta.
        /// </summary>
        public Enum_KeyName m_RadioIdx = Enum_KeyName.Open_Normal;

		public enDF m_dataformat = enDF._Max;
		
		/// <summary>
		/// Starts with an empty map; both layout generators clear it before they refill it, so no
		/// layout exists until one of them has run.
		/// </summary>
		public BlockProcFunc()
		{
            m_BlockInfo = new Dictionary<Enum_KeyName, BlockInfo>();
		}

        /// <summary>
        /// Must be set before CheckBoundary is called with checkthr true, because that call reads
        /// block limits in the format of this item.
        /// </summary>
        public void SetRadioIdx(Enum_KeyName idx)
        {
            m_RadioIdx = idx;
        }

        /// <summary>
        /// Fills dmax and, for RawDataMax, dmin of node i in Ret_byBlock[type] from the block
        /// average that Calc_BlockAvg has already stored in davg. idx is the node's block index and
        /// ref_node is that node's frame spec entry. Ret_NodeInfo carries the limits that
        /// FillthePartitionMap wrote. The fallback branches also rewrite the block's own limit
        /// strings in m_BlockInfo.
        /// </summary>
        private void GetMax_Min_thr(int idx, Enum_KeyName type, int i, ref Dictionary<Enum_KeyName, Dictionary<int, GBV.NodeDesc>> Ret_byBlock, GBV.NodeDesc ref_node, OneNodeInfo Ret_NodeInfo)
        {
            // A node outside every block keeps its own frame-spec limits unchanged, so it is not
            // judged against any average.
            if (idx == 99) //other part，defalut
            {
                Ret_byBlock[type][i].dmax = ref_node.dmax;
                Ret_byBlock[type][i].dmin = ref_node.dmin;
            }
            else
            {
                string max = "";
                string min = "";
                double max_perc = 0;
                double min_perc = 0;

                if (type == Enum_KeyName.Uniformity_RawDataMax)
                {
                    max = Ret_NodeInfo.thr.uplimit;
                    min = Ret_NodeInfo.thr.downlimit;

                    // When GBV.m_is_v3 and GBV.m_have_bk are both set, the average is shifted by
                    // GBV.m_2315_2312 before the percentage is converted, and the offset is added
                    // back afterwards.
                    if (GBV.m_is_v3 && GBV.m_have_bk)
                    {
                        int dmax_percentage = (int)Math.Abs(Ret_byBlock[type][i].davg - GBV.m_2315_2312 + 200);
                        max_perc = GBV.ConvertPercentage2Value(Convert.ToDouble(max.Trim().Replace("%", "")), dmax_percentage, true) + GBV.m_2315_2312;
                    }
                    else
                    {
                        max_perc = GBV.ConvertPercentage2Value(Convert.ToDouble(max.Trim().Replace("%", "")), Ret_byBlock[type][i].davg, true);
                    }


                    // A limit that falls below the block average would fail every node. It is
                    // replaced by davg*1.2, and the block's uplimit becomes the matching 20%.
                    if (max_perc < Ret_byBlock[type][i].davg)
                    {
                        max_perc = GBV.MathRound2(Ret_byBlock[type][i].davg * 1.2);
                        m_BlockInfo[type].Partition[idx].thr.uplimit = "20%";
                    }
                }
                else if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
                {
                    // Diff items store an absolute allowed difference. The "%" is stripped and the
                    // number is used directly, without reference to davg. Calc_BlockAvg sets their
                    // dmin to -1 after this call.
                    max = Ret_NodeInfo.thr.uplimit;
                    max_perc = Convert.ToDouble(max.Trim().Replace("%", ""));
                }

                // Win-type items never reach this line, because Calc_BlockAvg handles them without
                // calling this method.
                Ret_byBlock[type][i].dmax = GBV.MathRound2(max_perc);

                // Only RawDataMax has a lower limit to compute. The other items keep the dmin of
                // the freshly created NodeDesc until the caller overwrites it.
                if (type == Enum_KeyName.Uniformity_RawDataMax)
                {
                    if (GBV.m_is_v3 && GBV.m_have_bk)
                    {
                        int dmin_percentage = (int)Math.Abs(Ret_byBlock[type][i].davg - GBV.m_2315_2312 - 200);
                        min_perc = GBV.m_2315_2312 - GBV.ConvertPercentage2Value(Convert.ToDouble(max.Trim().Replace("%", "")), dmin_percentage, true);
                    }
                    else
                    {
                        min_perc = GBV.ConvertPercentage2Value(Convert.ToDouble(min.Trim().Replace("%", "")), (int)Ret_byBlock[type][i].davg, false);
                    }

                    // In the same way, a minimum above the average is replaced by davg*0.8, and the
                    // block's downlimit becomes the matching 20%.
                    if (min_perc > Ret_byBlock[type][i].davg)
                    {
                        min_perc = GBV.MathRound2(Ret_byBlock[type][i].davg * 0.8);
                        m_BlockInfo[type].Partition[idx].thr.downlimit = "20%";
                    }

                    Ret_byBlock[type][i].dmin = GBV.MathRound2(min_perc);
                }
            }
        }

        /// <summary>
        /// Needs FillthePartitionMap to have run first for this type, so that each node's block_idx
        /// is set, and needs Ret_byBlock[type] to exist. A first pass averages node davg values per
        /// block and over the nodes outside all blocks. A second pass gives every node its block's
        /// average and then derives its limits according to the item type.
        /// </summary>
        public void Calc_BlockAvg(Enum_KeyName type, Dictionary<int, OneNodeInfo> Ret_NodeInfo, Dictionary<int, GBV.NodeDesc> Ret_byNode, ref Dictionary<Enum_KeyName, Dictionary<int, GBV.NodeDesc>> Ret_byBlock)
        {
            int block_num = m_BlockInfo[type].Partition.Count;
            double[] block_avg = new double[block_num];
            int[] block_idx_sum = new int[block_num];
            double other_avg = 0;
            int other_idx_sum = 0;

            Array.Clear(block_avg, 0, block_avg.Length);
            Array.Clear(block_idx_sum, 0, block_idx_sum.Length);

            // Nodes with index 99 are pooled into one "other" average. Every other index must lie
            // below the partition count, or the array access throws.
            foreach (var item in Ret_NodeInfo)
            {
                if (item.Value.block_idx == 99)
                {
                    other_avg += Ret_byNode[item.Key].davg;
                    other_idx_sum++;
                }
                else
                {
                    block_avg[item.Value.block_idx] += Ret_byNode[item.Key].davg;
                    block_idx_sum[item.Value.block_idx]++;
                }
            }

            // For example, a block whose nodes have davg 100, 102 and 104 sums to 306 over 3 nodes
            // and gets an average of 102 after MathRound0.
            for (int _i = 0; _i < block_num; _i++)
            {
                block_avg[_i] = GBV.MathRound0(block_avg[_i] / block_idx_sum[_i]);
            }

            // With no nodes outside the blocks the division is skipped and other_avg stays 0. No
            // node then reads it.
            if (other_idx_sum != 0)
            {
                other_avg = GBV.MathRound0(other_avg / other_idx_sum);
            }

            // Ret_NodeInfo is read by position, so its keys must run from 0 to Count-1 in the same
            // row-major order that FillthePartitionMap uses.
            for (int i = 0; i < Ret_NodeInfo.Count(); i++)
            {
                // A new NodeDesc is created for each node, so values from an earlier run for this
                // type are discarded rather than merged.
                Ret_byBlock[type][i] = new GBV.NodeDesc();
                int blk_idx = Ret_NodeInfo[i].block_idx;

                if (blk_idx == 99)
                {
                    Ret_byBlock[type][i].davg = other_avg;
                }
                else
                {
                    Ret_byBlock[type][i].davg = block_avg[blk_idx];
                }

                switch (type)
                {
                    case Enum_KeyName.Uniformity_RawDataMax:
                        // The reference node comes from GBV.m_UsedThr.frame_spec, which must hold
                        // an entry for every node index of this type.
                        GetMax_Min_thr(blk_idx, type, i, ref Ret_byBlock, GBV.m_UsedThr.frame_spec[type][i], Ret_NodeInfo[i]);
                        break;
                    case Enum_KeyName.Uniformity_TxDiff:
                    case Enum_KeyName.Uniformity_RxDiff:
                        GetMax_Min_thr(blk_idx, type, i, ref Ret_byBlock, GBV.m_UsedThr.frame_spec[type][i], Ret_NodeInfo[i]);
                        // -1 in dmin marks that a diff item has no lower limit. It overwrites
                        // whatever GetMax_Min_thr left there.
                        Ret_byBlock[type][i].dmin = -1;
                        break;
                    case Enum_KeyName.Uniformity_Win1:
                    case Enum_KeyName.Uniformity_Win2:
                    case Enum_KeyName.MicroOpen_RXDelta:
                        // Win-type limits are absolute. Nodes outside the blocks keep the
                        // frame-spec dmax, and nodes inside one take the block uplimit. That
                        // uplimit must be an integer string, which FillthePartitionMap produces
                        // when the limit is a whole number.
                        if (blk_idx == 99)                
                            Ret_byBlock[type][i].dmax = GBV.m_UsedThr.frame_spec[type][i].dmax;
                        else
                            Ret_byBlock[type][i].dmax = Convert.ToInt32(Ret_NodeInfo[i].thr.uplimit);
                        Ret_byBlock[type][i].dmin = -1;
                        break;
                }
                // Both fields are reset for every node, whatever its type.
                Ret_byBlock[type][i].itype = 0;
                Ret_byBlock[type][i].reserve = 0;
            }
        }

        /// <summary>
        /// Opens strfile as an INI file and reads its section names into lsBuf. An empty FilePath
        /// or a file with no sections shows a message box and returns FileNotFound; only _OK means
        /// that lsBuf and LogSetting are usable.
        /// </summary>
        private ErrCode GetIniContent(string strfile, ref StringCollection lsBuf, ref INI_Tool LogSetting)
        {
            LogSetting = new INI_Tool(strfile);
            if (LogSetting.FilePath == "")
            {
                GBV.MyMessageBox(strfile + "was not found", "Tool setting", MessageBoxIcon.Hand);
                return ErrCode.FileNotFound;
            }

            lsBuf = new StringCollection();
            LogSetting.ReadAllSections(ref lsBuf);
            if (lsBuf.Count == 0)
            {
                GBV.MyMessageBox(string.Format("{0} not found\r\n", strfile), "Tool setting", MessageBoxIcon.Hand);
                return ErrCode.FileNotFound;
            }
            return ErrCode._OK;
        }

        /// <summary>
        /// Reads every value of one INI section as a rectangle "sx,sy,ex,ey", for example
        /// "1,1,5,4". Blocks are numbered in the order they appear. The first bad entry stops the
        /// read with InvalidBlockArg, and the entries accepted before it stay in block_set.
        /// </summary>
        private ErrCode GetBlockInfo_bySection(INI_Tool LogSetting, string section, ref List<Block_Detail> block_set)
        {
            List<string> IniReadValues = new List<string>();
            List<key_info> infos = new List<key_info>();

            IniReadValues = LogSetting.IniReadAllValues(section);

            int _block_idx = 0;
            string[] strArray;
            foreach (string str in IniReadValues)
            {
                strArray = str.Split(',');
                Block_Detail b_detail = new Block_Detail();
                // A value with any field count other than four is rejected. A non-numeric field
                // throws from Convert.ToInt32 instead of returning an error code.
                if (strArray.Length == 4)
                {
                    b_detail._idx = _block_idx++;
                    b_detail.sx = Convert.ToInt32(strArray[0]);
                    b_detail.sy = Convert.ToInt32(strArray[1]);
                    b_detail.ex = Convert.ToInt32(strArray[2]);
                    b_detail.ey = Convert.ToInt32(strArray[3]);
                }
                else
                {
                    return ErrCode.InvalidBlockArg;
                }

                // Checks the rectangle against the blocks already read: no threshold comparison,
                // duplicate and nesting checks on, and no message boxes.
                if (!CheckBoundary(block_set, b_detail, false, true, false))
                {
                    return ErrCode.InvalidBlockArg;
                }

                block_set.Add(b_detail);
            }

            return ErrCode._OK;
        }

        /// <summary>
        /// Assigns limits to the blocks that GetBlockInfo_bySection has already built, taking them
        /// in order from the semicolon-separated entries in sArray. The number of non-empty entries
        /// must equal the block count. Fewer entries reach the count check and return
        /// Histroy_BlockInfoWrong. More entries fail earlier, at the list indexer.
        /// </summary>
        private ErrCode GetBlockInfo_byThreshold(Enum_KeyName type, string[] sArray, ref  List<Block_Detail> block_set)
        {
            int blk_idx = 0;
            string[] the_rawdata;
            foreach (string str in sArray)
            {

                // Empty entries are skipped without advancing the block position, so a trailing
                // ";" in the INI value does no harm.
                if (str == "")
                {
                    continue;
                }
                switch (type)
                {
                    case Enum_KeyName.Uniformity_RawDataMax:
                        // A RawDataMax entry has the form "(up,down)". For example, "(30%,20%)"
                        // gives uplimit "30%" and downlimit "20%", with the "%" kept.
                        the_rawdata = str.Split(',');
                        block_set[blk_idx].thr.uplimit = the_rawdata[0].Replace("(", "").Replace(")", "");
                        block_set[blk_idx].thr.downlimit = the_rawdata[1].Replace("(", "").Replace(")", "");
                        break;
                    case Enum_KeyName.Uniformity_Win1:
                    case Enum_KeyName.Uniformity_Win2:
                    case Enum_KeyName.Uniformity_TxDiff:
                    case Enum_KeyName.Uniformity_RxDiff:
                    case Enum_KeyName.MicroOpen_RXDelta:
                        // Single-limit items take their uplimit from sArray at the running block
                        // position. "N/A" marks the absent lower limit, which the readers of
                        // downlimit never parse for these items.
                        block_set[blk_idx].thr.uplimit = sArray[blk_idx];
                        block_set[blk_idx].thr.downlimit = "N/A";
                        break;
                }
                blk_idx++;
            }

            //check history setting is or not wrong
            if (blk_idx != block_set.Count())
            {
                GBV.MyMessageBox("BlockSetting_history.ini was wrong", "Block setting", MessageBoxIcon.Hand);
                return ErrCode.Histroy_BlockInfoWrong;
            }
            return ErrCode._OK;
        }

        /// <summary>
        /// Returns strValue of the first setting whose strName and strKey both match.
        /// </summary>
        public string GetBlockValue(List<GBV.ThrSetting> Blk, string Name, string Key)
        {
            GBV.ThrSetting temp = Blk.FirstOrDefault(x => x.strName == Name && x.strKey == Key);
            return temp.strValue;
        }

        /// <summary>
        /// Rebuilds every test item's layout from a profile file. The grid size comes from
        /// GBV.m_PF_Thr and is not read from the file. For each supported item, the rectangles are
        /// read from its layout section and the limits from its key in "Block_TH". Unsupported
        /// items are still added, with b_support false and an empty partition.
        /// </summary>
        public ErrCode GenBlockLayout_byProfile(string file)
        {
            INI_Tool setting = new INI_Tool(file);

            // Clearing first means that a failure partway through leaves only the items read
            // before the failure.
            m_BlockInfo.Clear();

            ErrCode err = ErrCode._OK;

            foreach (Enum_KeyName _type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                BlockInfo _bkInfo = new BlockInfo();
                _bkInfo.b_support = true;
                _bkInfo.Partition = new List<Block_Detail>();

                // Xch and Ych are set for every item, supported or not, because
                // FillthePartitionMap and the size checks read them.
                GBV.judgy_testItem_size(_type, GBV.m_PF_Thr.block_ch_x, GBV.m_PF_Thr.block_ch_y, ref _bkInfo.Xch, ref _bkInfo.Ych);

                string thr = "";
                switch (_type)
                {
                    case Enum_KeyName.Uniformity_RawDataMax:

                        // Only the rectangle read sets err. A threshold string whose count does
                        // not match is reported in a message box, but the layout is kept.
                        err = GetBlockInfo_bySection(setting, "Uniformity_RawData_BlockLayout", ref _bkInfo.Partition);
                        thr = setting.IniReadValue("Block_TH", "Uni_RawData", "");
                        string[] arr_RawData = thr.Split(';');
                        GetBlockInfo_byThreshold(_type, arr_RawData, ref _bkInfo.Partition);
                        break;

                    case Enum_KeyName.Uniformity_RxDiff:

                        err = GetBlockInfo_bySection(setting, "Uniformity_RxDiff_BlockLayout", ref _bkInfo.Partition);
                        thr = setting.IniReadValue("Block_TH", "RxDiff", "");
                        string[] arr_RxDiff = thr.Split(';');
                        GetBlockInfo_byThreshold(_type, arr_RxDiff, ref _bkInfo.Partition);
                        break;

                    case Enum_KeyName.Uniformity_TxDiff:

                        err = GetBlockInfo_bySection(setting, "Uniformity_TxDiff_BlockLayout", ref _bkInfo.Partition);
                        thr = setting.IniReadValue("Block_TH", "TxDiff", "");
                        string[] arr_TxDiff = thr.Split(';');
                        GetBlockInfo_byThreshold(_type, arr_TxDiff, ref _bkInfo.Partition);
                        break;

                    case Enum_KeyName.Uniformity_Win1:

                        err = GetBlockInfo_bySection(setting, "Uniformity_Win1_BlockLayout", ref _bkInfo.Partition);
                        thr = setting.IniReadValue("Block_TH", "Uni_Win1", "");
                        string[] arr_Uni_Win1 = thr.Split(';');
                        GetBlockInfo_byThreshold(_type, arr_Uni_Win1, ref _bkInfo.Partition);
                        break;

                    case Enum_KeyName.Uniformity_Win2:

                        err = GetBlockInfo_bySection(setting, "Uniformity_Win2_BlockLayout", ref _bkInfo.Partition);
                        thr = setting.IniReadValue("Block_TH", "Uni_Win2", "");
                        string[] arr_Uni_Win2 = thr.Split(';');
                        GetBlockInfo_byThreshold(_type, arr_Uni_Win2, ref _bkInfo.Partition);
                        break;

                    case Enum_KeyName.MicroOpen_RXDelta:

                        err = GetBlockInfo_bySection(setting, "RX_Delta_BlockLayout", ref _bkInfo.Partition);
                        thr = setting.IniReadValue("Block_TH", "MicroRx", "");
                        string[] arr_MicroOpen_RX_Delta = thr.Split(';');
                        GetBlockInfo_byThreshold(_type, arr_MicroOpen_RX_Delta, ref _bkInfo.Partition);
                        break;
                    default:
                        _bkInfo.b_support = false;
                        break;
                }

                // The item that failed is not added and the later items are never read, so callers
                // must check the result before indexing m_BlockInfo.
                if (err != ErrCode._OK)
                {
                    break;
                }
                m_BlockInfo.Add(_type, _bkInfo);
            }

            return err;
        }

        /// <summary>
        /// Returns whether block may join blockset. checkthr turns on the limit comparison, add
        /// turns on the duplicate and nesting checks against existing blocks, and showMessage
        /// controls whether message boxes and Yes/No prompts appear. Without messages, a case that
        /// would prompt is accepted.
        /// </summary>
        public bool CheckBoundary(List<Block_Detail> blockset, Block_Detail block, bool checkthr, bool add, bool showMessage)
        {
            // Coordinates are 1-based, so 0 in any corner is invalid.
            if (block.sx == 0 || block.ex == 0 || block.sy == 0 || block.ey == 0)
            {
                if (showMessage)
                {
                    GBV.MyMessageBox("0 is not allowed", "Boundary Checking", MessageBoxIcon.Hand);
                }
                return false;
            }

            // A block may be a single row or column (sx == ex), but it may not be reversed.
            if (block.sx > block.ex)
            {
                if (showMessage)
                {
                    GBV.MyMessageBox("Failed in location setting(X axis)", "Boundary Checking", MessageBoxIcon.Hand);
                }
                return false;
            }

            if (block.sy > block.ey)
            {
                if (showMessage)
                {
                    GBV.MyMessageBox("Failed in location setting(Y axis)", "Boundary Checking", MessageBoxIcon.Hand);
                }
                return false;
            }

            // The first block of a set passes on shape alone.
            if (blockset.Count != 0)
            {
                double dlg_max = 0;
                double dlg_min = -2;
                double curr_max = 0;
                double curr_min = -2;

                // Up and down limits of the new block are parsed here once, in the format chosen
                // by m_RadioIdx. Single-limit items use -1 as their lower value so that the lower
                // comparison below always holds.
                if (checkthr)
                {
                    if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)//Uniformity_RawDataMax//_uni
                    {
                        dlg_max = Convert.ToDouble(block.thr.uplimit.Trim().Replace("%", ""));
                        curr_max = Convert.ToDouble(block.thr.downlimit.Trim().Replace("%", ""));
                    }
                    else if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)//Uniformity_RxDiff//Uniformity_TxDiff
                    {
                        dlg_max = Convert.ToDouble(block.thr.uplimit.Trim().Replace("%", ""));
                        curr_max = -1;
                    }
                    else if (m_RadioIdx == Enum_KeyName.Uniformity_Win1 || m_RadioIdx == Enum_KeyName.Uniformity_Win2
                                 || m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                    {
                        dlg_max = Convert.ToDouble(block.thr.uplimit);
                        curr_max = -1;
                    }
                }

                // With add false the loop body does nothing, so only the shape checks above apply.
                foreach (var mysection in blockset)
                {
                    if (add)
                    {
                        if (mysection.sx == block.sx && mysection.ex == block.ex && mysection.sy == block.sy && mysection.ey == block.ey)
                        {
                            if (showMessage)
                            {
                                GBV.MyMessageBox("Location setting is duplicate", "Boundary Checking", MessageBoxIcon.Hand);
                            }
                            return false;
                        }

                        // Only full containment of the new block inside an existing one is
                        // checked. Partial overlap, or an existing block lying inside the new one,
                        // passes without comparison.
                        if (block.sx >= mysection.sx && block.sy >= mysection.sy && block.ex <= mysection.ex && block.ey <= mysection.ey)
                        {
                            if (checkthr)
                            {
                                if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)//Uniformity_RawDataMax//_uni
                                {
                                    dlg_min = Convert.ToDouble(mysection.thr.uplimit.Trim().Replace("%", ""));
                                    curr_min = Convert.ToDouble(mysection.thr.downlimit.Trim().Replace("%", ""));
                                }
                                else if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)//Uniformity_RxDiff//Uniformity_TxDiff
                                {
                                    dlg_min = Convert.ToDouble(mysection.thr.uplimit.Trim().Replace("%", ""));
                                    curr_min = -1;
                                }
                                else if (m_RadioIdx == Enum_KeyName.Uniformity_Win1 || m_RadioIdx == Enum_KeyName.Uniformity_Win2
                                             || m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                                {
                                    dlg_min = Convert.ToDouble(mysection.thr.uplimit);
                                    curr_min = -1;
                                }
                                // The new block is rejected when the enclosing block's limits are
                                // both at least its own. For example, an enclosing block of
                                // 30%/20% and a new block of 25%/15% give 30 >= 25 and 20 >= 15,
                                // so the new block is refused.
                                if (dlg_min >= dlg_max && curr_min >= curr_max)
                                {
                                    if (showMessage)
                                    {
                                        GBV.MyMessageBox("maximum and minimum threshold are more stringent.", "Boundary Checking", MessageBoxIcon.Hand);
                                    }
                                    return false;
                                }

                                // A new uplimit above the enclosing one, such as 35% inside 30%,
                                // needs confirmation. Yes moves on to the next existing block, and
                                // No refuses the block.
                                if (dlg_min < dlg_max)
                                {
                                    if (showMessage)
                                    {
                                        DialogResult result = MessageBox.Show("Maximum threshold would be relaxed. Do you still want to keep this setting?", "Boundary Checking", MessageBoxButtons.YesNo);
                                        if (result == DialogResult.Yes)
                                        {
                                            continue;
                                        }
                                        else if (result == DialogResult.No)
                                        {
                                            return false;
                                        }
                                    }
                                    // Without messages the relaxed uplimit is accepted silently,
                                    // and the lower-limit check is skipped for this enclosing
                                    // block.
                                    continue;
                                }

                                // Reached only when the uplimit is not relaxed but the lower
                                // values are not both stricter. For single-limit items both values
                                // are -1, so this never fires.
                                if (curr_min < curr_max)
                                {
                                    if (showMessage)
                                    {
                                        DialogResult result1 = MessageBox.Show("Minimum threshold would be relaxed. Do you still want to keep this setting?", "Boundary Checking", MessageBoxButtons.YesNo);
                                        if (result1 == DialogResult.Yes)
                                        {
                                            continue;
                                        }
                                        else if (result1 == DialogResult.No)
                                        {
                                            return false;
                                        }
                                    }
                                }

                            }
                        }

                    }
                } //end of foreach(var mysection in blockset)
            }
            // Every existing block was passed or confirmed.
            return true;
        }

        /// <summary>
        /// Rebuilds every test item's layout for a width by height grid. Each supported item gets
        /// the nine-region split, with limits taken either from GBV.m_blk_thr_def or, for window
        /// and MicroOpen items when GBV.m_AssignProfile is set, from the profile's frame spec.
        /// Unlike GenBlockLayout_byProfile, unsupported items are not added.
        /// </summary>
        public void GenBlockLayout_byParams(int width, int height)
        {
            try
            {
                m_BlockInfo.Clear();
                foreach (Enum_KeyName _type in Enum.GetValues(typeof(Enum_KeyName)))
                {
                    BlockInfo _bkInfo = new BlockInfo();
                    _bkInfo.b_support = true;

                    GBV.judgy_testItem_size(_type, width, height, ref _bkInfo.Xch, ref _bkInfo.Ych);

                    switch (_type)
                    {
                        case Enum_KeyName.Uniformity_RawDataMax:
                            set_blk_partition(ref _bkInfo, GBV.m_blk_thr_def.unimax, GBV.m_blk_thr_def.unimin, GBV.m_blk_thr_def.unimax_e, GBV.m_blk_thr_def.unimin_e);
                            break;
                        case Enum_KeyName.Uniformity_RxDiff:
                            set_blk_partition(ref _bkInfo, GBV.m_blk_thr_def.rxdiff, "N/A", GBV.m_blk_thr_def.rxdiff_e, "N/A");
                            break;
                        case Enum_KeyName.Uniformity_TxDiff:
                            set_blk_partition(ref _bkInfo, GBV.m_blk_thr_def.txdiff, "N/A", GBV.m_blk_thr_def.txdiff_e, "N/A");
                            break;
                        case Enum_KeyName.Uniformity_Win1:
                            // With a profile assigned, each region takes its limit from the
                            // frame-spec node at its top-left corner instead of a single default.
                            if (GBV.m_AssignProfile)
                            {
                                set_blk_partition_from_profile_spec(ref _bkInfo, GBV.m_PF_Thr.frame_spec[Enum_KeyName.Uniformity_Win1]);
                            }
                            else
                            {
                                set_blk_partition(ref _bkInfo, GBV.m_blk_thr_def.win1_max.ToString(), "N/A", GBV.m_blk_thr_def.win1_max.ToString(), "N/A");
                            }
                            break;
                        case Enum_KeyName.Uniformity_Win2:
                            if (GBV.m_AssignProfile)
                            {
                                set_blk_partition_from_profile_spec(ref _bkInfo, GBV.m_PF_Thr.frame_spec[Enum_KeyName.Uniformity_Win2]);
                            }
                            else
                            {
                                set_blk_partition(ref _bkInfo, GBV.m_blk_thr_def.win2_max.ToString(), "N/A", GBV.m_blk_thr_def.win2_max.ToString(), "N/A");
                            }
                            break;
                        case Enum_KeyName.MicroOpen_RXDelta:
                            if (GBV.m_AssignProfile)
                            {
                                set_blk_partition_from_profile_spec(ref _bkInfo, GBV.m_PF_Thr.frame_spec[Enum_KeyName.MicroOpen_RXDelta]);
                            }
                            else
                            {
                                set_blk_partition(ref _bkInfo, GBV.m_blk_thr_def.microrx_max.ToString(), "N/A", GBV.m_blk_thr_def.microrx_max.ToString(), "N/A");
                            }
                            break;
                        default:
                            _bkInfo.b_support = false;
                            break;
                    }

                    // Callers can therefore find only supported items in m_BlockInfo after this
                    // method has run.
                    if (_bkInfo.b_support)
                    {
                        m_BlockInfo.Add(_type, _bkInfo);
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception is only written to the console. m_BlockInfo keeps the items built
                // before it and the caller is not told.
                Console.WriteLine("Error: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Assigns every node of one test item to a block and writes that block's limits into the
        /// node's thr strings, in the format the item's readers expect. NodeInfo[type] must hold
        /// one entry for each grid cell, keyed in row-major order.
        /// </summary>
        public ErrCode FillthePartitionMap(Enum_KeyName type, ref Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> NodeInfo)
        {
            if (m_BlockInfo == null || NodeInfo == null)
            {
                return ErrCode.BlockBufNull;
            }

            // An item with no nodes is treated as not tested and left as it is.
            if (NodeInfo[type].Count() == 0)//test item not support
            {
                return ErrCode._OK;
            }

            for (int _j = 0; _j < m_BlockInfo[type].Ych; _j++)
            {
                for (int _k = 0; _k < m_BlockInfo[type].Xch; _k++)
                {
                    double gate_high = 0;
                    double gate_low = 0;
                    int section_idx = 99;
                    // Row-major node number. With Xch 10, the cell at x 3 and y 2 (0-based) is
                    // node 23, and it is matched against blocks as column 4, row 3.
                    int No = _j * m_BlockInfo[type].Xch + _k;

                    for (int _q = 0; _q < m_BlockInfo[type].Partition.Count; _q++)
                    {
                        // Cells are 0-based and block coordinates are 1-based and inclusive, hence
                        // the +1 on both axes.
                        if (_k + 1 >= m_BlockInfo[type].Partition[_q].sx && _k + 1 <= m_BlockInfo[type].Partition[_q].ex && _j + 1 >= m_BlockInfo[type].Partition[_q].sy && _j + 1 <= m_BlockInfo[type].Partition[_q].ey)
                        {
                            double curr_high = 0;
                            double curr_low = -1;

                            switch (type)
                            {
                                case Enum_KeyName.Uniformity_RawDataMax: //_uni
                                    curr_high = Convert.ToDouble(m_BlockInfo[type].Partition[_q].thr.uplimit.Trim().Replace("%", ""));
                                    curr_low = Convert.ToDouble(m_BlockInfo[type].Partition[_q].thr.downlimit.Trim().Replace("%", ""));
                                    break;
                                case Enum_KeyName.Uniformity_TxDiff:
                                case Enum_KeyName.Uniformity_RxDiff:
                                    curr_high = Convert.ToDouble(m_BlockInfo[type].Partition[_q].thr.uplimit.Trim().Replace("%", ""));
                                    curr_low = -1;
                                    break;
                                case Enum_KeyName.Uniformity_Win1://_win1
                                case Enum_KeyName.Uniformity_Win2://_win2
                                case Enum_KeyName.MicroOpen_RXDelta://_micorRx
                                    curr_high = Convert.ToDouble(m_BlockInfo[type].Partition[_q].thr.uplimit);
                                    curr_low = -1;
                                    break;
                            }

                            // When blocks overlap, the one with the highest uplimit wins. Because
                            // of <=, a tie goes to the later block in the list. Starting from 0, a
                            // containing block whose uplimit is negative can never win, so such a
                            // cell keeps index 99.
                            if (gate_high <= curr_high)
                            {
                                gate_high = curr_high;
                                section_idx = m_BlockInfo[type].Partition[_q]._idx;
                                gate_low = curr_low;
                            }
                        }
                    }

                    // 99 means that no block contains the cell. Its limits are then written from
                    // the starting gate values of 0.
                    NodeInfo[type][No].block_idx = section_idx;

                    // Percentage items get a "%" suffix and Win-type items a bare number.
                    // GetMax_Min_thr and Calc_BlockAvg parse each format accordingly, and "N/A"
                    // marks a lower limit that is never read.
                    switch (type)
                    {
                        case Enum_KeyName.Uniformity_RawDataMax: //_uni
                            NodeInfo[type][No].thr.uplimit = string.Format("{0}%", gate_high);
                            NodeInfo[type][No].thr.downlimit = string.Format("{0}%", gate_low);
                            break;
                        case Enum_KeyName.Uniformity_TxDiff:
                        case Enum_KeyName.Uniformity_RxDiff:
                            NodeInfo[type][No].thr.uplimit = string.Format("{0}%", gate_high);
                            NodeInfo[type][No].thr.downlimit = "N/A";
                            break;
                        case Enum_KeyName.Uniformity_Win1://_win1
                        case Enum_KeyName.Uniformity_Win2://_win2
                        case Enum_KeyName.MicroOpen_RXDelta://_micorRx
                            NodeInfo[type][No].thr.uplimit = gate_high.ToString();
                            NodeInfo[type][No].thr.downlimit = "N/A";
                            break;
                    }
                }
            }

            return ErrCode._OK;
        }

        /// <summary>
        /// Regenerates all layouts with default limits when the grid size differs from the
        /// RawDataMax layout, which stands in for every item here. It then clears
        /// GBV.m_BlockLayout_from_profile, so any profile-defined blocks are replaced. The
        /// RawDataMax entry must already exist.
        /// </summary>
        public void UpdateBlockInfo(int xch, int ych)
        {
            if (xch != m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Xch || ych != m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Ych)
            {
                GenBlockLayout_byParams(xch, ych);
                GBV.m_BlockLayout_from_profile = false;
            }


        }

        /// <summary>
        /// Builds the same nine-region split as set_blk_partition, but each region's uplimit is the
        /// frame-spec dmax of the node at its top-left corner, converted to an integer.
        /// Convert.ToInt32 rounds to the nearest whole number, so 12.6 becomes "13". node must hold
        /// every index used, in row-major order with Xch columns.
        /// </summary>
        public void set_blk_partition_from_profile_spec(ref BlockInfo _bkInfo, Dictionary<int,GBV.NodeDesc> node)
        {
            Block_Detail _detail = new Block_Detail();
            int _detail_idx = 0;
            // A corner size of 0 means no edge bands: one block covers the whole grid and takes
            // its limit from node 0.
            if(GBV.m_blk_thr_def.icor_sz==0)
            {
                _detail._idx = _detail_idx;
                _detail.sx = 1;
                _detail.sy = 1;
                _detail.ex = _bkInfo.Xch;
                _detail.ey = _bkInfo.Ych;
                _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy-1)*_bkInfo.Xch+_detail.sx-1)].dmax).ToString();
                _detail.thr.downlimit = "N/A";
                _bkInfo.Partition.Add(_detail);
                return;
            }
            
            //Upper left
            _detail._idx = _detail_idx++;
            _detail.sx = 1;
            _detail.sy = 1;
            _detail.ex = GBV.m_blk_thr_def.icor_sz;
            _detail.ey = GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);
            
            //upper middle
            _detail = new Block_Detail();
            // Each region gets a new Block_Detail, because the list keeps references and reusing
            // one object would make all regions share the last coordinates.
            _detail._idx = _detail_idx++;
            _detail.sx = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = 1;
            _detail.ex = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz;
            _detail.ey = GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);

            //upper right
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = 1;
            _detail.ex = _bkInfo.Xch;
            _detail.ey = GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);

            //left middle
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = 1;
            _detail.sy = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = GBV.m_blk_thr_def.icor_sz;
            _detail.ey = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);

            //middle
            _detail = new Block_Detail();
            // For Xch 20, Ych 12 and icor_sz 2, the middle region spans columns 3 to 18 and rows 3
            // to 10, and its limit comes from node (3-1)*20+(3-1) = 42. The regions tile the grid
            // only when Xch and Ych are both larger than twice icor_sz.
            _detail._idx = _detail_idx++;
            _detail.sx = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz;
            _detail.ey = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);

            //right middle
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = _bkInfo.Xch;
            _detail.ey = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);

            //lower left
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = 1;
            _detail.sy = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = GBV.m_blk_thr_def.icor_sz;
            _detail.ey = _bkInfo.Ych;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);

            //lower middle
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz;
            _detail.ey = _bkInfo.Ych;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);

            //lower right
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = _bkInfo.Xch;
            _detail.ey = _bkInfo.Ych;
            _detail.thr.uplimit = Convert.ToInt32(node[((_detail.sy - 1) * _bkInfo.Xch + _detail.sx - 1)].dmax).ToString();
            _detail.thr.downlimit = "N/A";
            _bkInfo.Partition.Add(_detail);





        }

        /// <summary>
        /// Splits the grid into nine non-overlapping regions, each GBV.m_blk_thr_def.icor_sz
        /// channels wide at the edges: four corners, four edge bands and the middle. They are added
        /// in the order upper-left, upper-middle, upper-right, left-middle, middle, right-middle,
        /// lower-left, lower-middle, lower-right, so their _idx values run from 0 to 8. The middle
        /// gets max/min and the eight border regions get max_e/min_e.
        /// </summary>
        public void set_blk_partition(ref BlockInfo _bkInfo, string max, string min, string max_e, string min_e)
        {
            Block_Detail _detail = new Block_Detail();
            int _detail_idx = 0;

            // With no corner size the whole grid becomes a single block and only max/min are used.
            // max_e and min_e are ignored.
            if (GBV.m_blk_thr_def.icor_sz == 0)
            {
                _detail._idx = _detail_idx;
                _detail.sx = 1;
                _detail.sy = 1;
                _detail.ex = _bkInfo.Xch;
                _detail.ey = _bkInfo.Ych;
                _detail.thr.uplimit = max;
                _detail.thr.downlimit = min;
                _bkInfo.Partition.Add(_detail);
                return;
            }

            //Upper left
            _detail._idx = _detail_idx++;
            _detail.sx = 1;
            _detail.sy = 1;
            _detail.ex = GBV.m_blk_thr_def.icor_sz;
            _detail.ey = GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = max_e;
            _detail.thr.downlimit = min_e;
            _bkInfo.Partition.Add(_detail);

            //upper middle
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = 1;
            _detail.ex = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz;
            _detail.ey = GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = max_e;
            _detail.thr.downlimit = min_e;
            _bkInfo.Partition.Add(_detail);

            //upper right
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = 1;
            _detail.ex = _bkInfo.Xch;
            _detail.ey = GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = max_e;
            _detail.thr.downlimit = min_e;
            _bkInfo.Partition.Add(_detail);

            //left middle
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = 1;
            _detail.sy = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = GBV.m_blk_thr_def.icor_sz;
            _detail.ey = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = max_e;
            _detail.thr.downlimit = min_e;
            _bkInfo.Partition.Add(_detail);

            //middle
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz;
            _detail.ey = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz;
            // Index 4 is the only region using the non-edge limits. Because the regions do not
            // overlap, FillthePartitionMap gives each cell exactly one of them.
            _detail.thr.uplimit = max;
            _detail.thr.downlimit = min;
            _bkInfo.Partition.Add(_detail);

            //right middle
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = _bkInfo.Xch;
            _detail.ey = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz;
            _detail.thr.uplimit = max_e;
            _detail.thr.downlimit = min_e;
            _bkInfo.Partition.Add(_detail);

            //lower left
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = 1;
            _detail.sy = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = GBV.m_blk_thr_def.icor_sz;
            _detail.ey = _bkInfo.Ych;
            _detail.thr.uplimit = max_e;
            _detail.thr.downlimit = min_e;
            _bkInfo.Partition.Add(_detail);

            //lower middle
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz;
            _detail.ey = _bkInfo.Ych;
            _detail.thr.uplimit = max_e;
            _detail.thr.downlimit = min_e;
            _bkInfo.Partition.Add(_detail);

            //lower right
            _detail = new Block_Detail();
            _detail._idx = _detail_idx++;
            _detail.sx = _bkInfo.Xch - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.sy = _bkInfo.Ych - GBV.m_blk_thr_def.icor_sz + 1;
            _detail.ex = _bkInfo.Xch;
            _detail.ey = _bkInfo.Ych;
            _detail.thr.uplimit = max_e;
            _detail.thr.downlimit = min_e;
            _bkInfo.Partition.Add(_detail);

        }

        /// <summary>
        /// Returns true when the RawDataMax layout already matches width by height. Otherwise it
        /// regenerates every layout with default limits and returns false. Unlike UpdateBlockInfo,
        /// it leaves GBV.m_BlockLayout_from_profile unchanged.
        /// </summary>
        public bool Check_DataSize_BlockSize(int width, int height)
        {

            if (m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Xch != width || m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Ych != height)
            {
                GenBlockLayout_byParams(width, height);
                return false;
            }

            return true;

        }




        /// <summary>
        /// Sets block idx to the given rectangle, writing w and h as the end coordinates ex and ey,
        /// and only when any corner differs. Block_Detail is a reference type, so the element in
        /// the list is changed in place.
        /// </summary>
        private void Check_block_boundary(ref List<Block_Detail> block, int idx, int x, int y, int w, int h)
        {
            if (block[idx].sx != x || block[idx].sy != y || block[idx].ex != w || block[idx].ey != h)
            {
                block[idx].sx = x;
                block[idx].sy = y;
                block[idx].ex = w;
                block[idx].ey = h;
            }
        }

     

    }
}
