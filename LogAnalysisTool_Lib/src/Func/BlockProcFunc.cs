/*
 * Keeps, for each test item, a layout of rectangular blocks on the node grid with threshold
 * strings attached to each block, and turns those blocks into per-node limits. A layout comes
 * either from defaults sized to the grid (GenBlockLayout_byParams through
 * set_blk_partition_by_def) or from an INI profile (GenBlockLayout_byProfile, which reads
 * coordinates with GetBlockInfo_bySection and thresholds with GetBlockInfo_byThreshold).
 * Write_BlockLayoutSetting_toProfile saves a layout in the same sections and formats the reader
 * expects. CheckBoundary validates a rectangle against an existing list, comparing thresholds of
 * the item named in m_RadioIdx. FillthePartitionMap must run before Calc_BlockAvg: it stamps every
 * node with its block's _idx (99 for none) and that block's limits, which Calc_BlockAvg averages
 * per block and GetMax_Min_thr converts into absolute limits around the average.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using static LogAnalysisTool_Lib.Func.GBV;

namespace LogAnalysisTool_Lib.Func
{
    /// <summary>
    /// spec define 
    /// 1. init 
    /// 2. write back to profile
    ///  - (OK) Write widget value
    ///  - (OK) block compartment
    /// 3. Hisotry
    ///  - (OK) data width/height chagne
    ///  - (OK) block info write to Profile (HistoryINI)
    ///        1. block share/Splited
    /// </summary>
    public class BlockProcFunc
    {
        public Dictionary<Enum_KeyName, BlockInfo> m_BlockInfo_BeforOutlier;
        /// <summary>
        /// Layout per test item: grid size Xch by Ych, the Partition list of 1-based inclusive
        /// rectangles, and b_support. Both generators clear and rebuild it. The writer, the
        /// averaging code and FillthePartitionMap index items directly, so an absent item throws
        /// KeyNotFoundException. Each block's _idx later serves as an array index in Calc_BlockAvg,
        /// so within one Partition the _idx values must stay below Count.
        /// </summary>
        public Dictionary<Enum_KeyName, BlockInfo> m_BlockInfo;
        /// <summary>
        /// CheckBoundary reads this field, not any form's own index, to decide which threshold
        /// fields it parses and compares. It must therefore name the item being edited before
        /// CheckBoundary runs with checkthr set.
        /// </summary>
        public Enum_KeyName m_RadioIdx = Enum_KeyName.Open_Normal;
        public enDF m_dataformat = enDF._Max;

        public BlockProcFunc()
        {
            m_BlockInfo_BeforOutlier = new Dictionary<Enum_KeyName, BlockInfo>();
            m_BlockInfo = new Dictionary<Enum_KeyName, BlockInfo>();
        }

        /// <summary>
        /// write back block layout setting to profile (history.ini)
        /// </summary>
        /// <param name="PROFILE_INI"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void Write_BlockLayoutSetting_toProfile(INI_Tool_LAT PROFILE_INI, int x, int y)
        {
            // The grid size is stored next to the layouts, so a reader can tell which Xch/Ych the
            // saved rectangles were drawn for.
            PROFILE_INI.IniWriteValue("Block_Setting", "Width", x.ToString());
            PROFILE_INI.IniWriteValue("Block_Setting", "Height", y.ToString());

            PROFILE_INI.IniWriteValue("Uniformity_RawData_BlockLayout", "", "");
            /* Clear except for the key first (Pass "" for the key name) */
            PROFILE_INI.ClearSector("Uniformity_RawData_BlockLayout");

            // Each block is written as one value "sx,sy,ex,ey" under key "Area" plus its _idx. Two
            // blocks sharing an _idx would share a key. GetBlockInfo_bySection reads the values
            // back in file order and renumbers _idx from 0, ignoring the key names.
            string str_value = "";
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition)
            {
                // D2 pads to at least two digits. For example, a block from (3,1) to (12,8)
                // becomes "03,01,12,08". Convert.ToInt32 reads "03" back as 3.
                str_value = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", blk_val.sx, blk_val.sy, blk_val.ex, blk_val.ey);
                PROFILE_INI.IniWriteValue("Uniformity_RawData_BlockLayout", string.Format("Area{0}", blk_val._idx), str_value);
            }

            // Every item gets its own section, cleared first and then refilled from that item's
            // Partition. Each section name must match the one GenBlockLayout_byProfile reads for
            // the same item.
            PROFILE_INI.ClearSector("Uniformity_Win1_BlockLayout");
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_Win1].Partition)
            {
                str_value = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", blk_val.sx, blk_val.sy, blk_val.ex, blk_val.ey);
                PROFILE_INI.IniWriteValue("Uniformity_Win1_BlockLayout", string.Format("Area{0}", blk_val._idx), str_value);
            }

            PROFILE_INI.ClearSector("Uniformity_Win2_BlockLayout");
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_Win2].Partition)
            {
                str_value = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", blk_val.sx, blk_val.sy, blk_val.ex, blk_val.ey);
                PROFILE_INI.IniWriteValue("Uniformity_Win2_BlockLayout", string.Format("Area{0}", blk_val._idx), str_value);
            }

            // MicroOpen_RXDelta is saved under RX_Delta_BlockLayout, the same name the profile
            // reader uses for it.
            PROFILE_INI.ClearSector("RX_Delta_BlockLayout");
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.MicroOpen_RXDelta].Partition)
            {
                str_value = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", blk_val.sx, blk_val.sy, blk_val.ex, blk_val.ey);
                PROFILE_INI.IniWriteValue("RX_Delta_BlockLayout", string.Format("Area{0}", blk_val._idx), str_value);
            }

            PROFILE_INI.ClearSector("Uniformity_TxDiff_BlockLayout");
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_TxDiff].Partition)
            {
                str_value = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", blk_val.sx, blk_val.sy, blk_val.ex, blk_val.ey);
                PROFILE_INI.IniWriteValue("Uniformity_TxDiff_BlockLayout", string.Format("Area{0}", blk_val._idx), str_value);
            }

            PROFILE_INI.ClearSector("Uniformity_RxDiff_BlockLayout");
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_RxDiff].Partition)
            {
                str_value = string.Format("{0:D2},{1:D2},{2:D2},{3:D2}", blk_val.sx, blk_val.sy, blk_val.ex, blk_val.ey);
                PROFILE_INI.IniWriteValue("Uniformity_RxDiff_BlockLayout", string.Format("Area{0}", blk_val._idx), str_value);
            }

            /* Threshold record */
            str_value = "";
            // Thresholds go in a single key per item, one entry per block in Partition order. That
            // order must match the layout section so the reader pairs each threshold with the
            // right rectangle.
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition)
            {
                // RawDataMax stores both limits as "(max,min);". Two blocks give, for example,
                // "(20%,20%);(25%,15%);". The reader trims the final ';', splits on ';', then
                // splits each entry on ',' and strips the parentheses.
                str_value += string.Format("({0},{1});", blk_val.thr.max_th, blk_val.thr.min_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "Uni_RawData", str_value);

            str_value = "";
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_Win1].Partition)
            {
                // Max-only items store just the max, for example "200;30;" for two blocks. min_th
                // is not saved and comes back as "N/A" on reading.
                str_value += string.Format("{0};", blk_val.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "Uni_Win1", str_value);

            str_value = "";
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_Win2].Partition)
            {
                str_value += string.Format("{0};", blk_val.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "Uni_Win2", str_value);

            str_value = "";
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.MicroOpen_RXDelta].Partition)
            {
                str_value += string.Format("{0};", blk_val.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "MicroRx", str_value);

            str_value = "";
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_TxDiff].Partition)
            {
                str_value += string.Format("{0};", blk_val.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "TxDiff", str_value);

            str_value = "";
            foreach (Block_Detail blk_val in m_BlockInfo[Enum_KeyName.Uniformity_RxDiff].Partition)
            {
                str_value += string.Format("{0};", blk_val.thr.max_th);
            }
            PROFILE_INI.IniWriteValue("Block_TH", "RxDiff", str_value);
        }



        /* RADIO */

        public void SetRadioIdx(Enum_KeyName idx)
        {
            // Callers use this to choose the item that CheckBoundary's threshold comparison
            // applies to.
            m_RadioIdx = idx;
        }

        /// <summary>
        /// calculating the threshold by block
        /// </summary>
        /// <param name="block_idx"></param>
        /// <param name="type"></param>
        /// <param name="Ret_byBlock"></param>
        /// <param name="ref_node"></param>
        /// <param name="Ret_NodeInfo"></param>
        private void GetMax_Min_thr(int block_idx, Enum_KeyName type, ref NodeDesc Ret_byBlock, NodeDesc ref_node, OneNodeInfo Ret_NodeInfo)
        {
            //** Prepare max/min **//
            if (block_idx == 99)
            {
                // Block index 99 means the node lies in no block. Such a node keeps the frame
                // spec's own max and min, and no limit fields are computed for it.
                Ret_byBlock.dmax = ref_node.dmax;
                Ret_byBlock.dmin = ref_node.dmin;
                return;
            }

            // A node whose _checked is 0 returns here with dmax, dmin and both limits left as the
            // fresh NodeDesc holds them.
            if (Ret_byBlock._checked == 0) return;  

            string max_="";
            string min_ = "";
            double dmax = 0, dmin = 0;
            if (type == Enum_KeyName.Uniformity_RawDataMax)
            {
                max_ = Ret_NodeInfo.thr.max_th;
                min_ = Ret_NodeInfo.thr.min_th;
                if (m_is_v3 && m_have_bk) //AA2 hw issue (Spec: Sen_AA2_HW_Issue_Spec_20190417.docx)
                {
                    // V3 form: ConvertPercentage2Value gets 1 instead of the average. Its result
                    // is scaled by |davg - Vref + Tolerance|, rounded with MathRound0 and shifted
                    // by Vref, so the upper limit is measured from Vref rather than from the block
                    // average.
                    double tmp = 0.0;
                    double upperbound = Convert.ToDouble(max_.Trim().Replace("%", "")); //convert to double type (remove percentage)
                    tmp = ConvertPercentage2Value(upperbound, 1, true);
                    tmp = (Math.Abs(Ret_byBlock.davg - m_V3_Uniform_Thr.Vref + m_V3_Uniform_Thr.Tolerance)) * tmp;
                    dmax = MathRound0(tmp) + (m_V3_Uniform_Thr.Vref);
                }
                else
                {
                    // Otherwise the percentage, with "%" stripped, is turned into an absolute
                    // value against the block average by ConvertPercentage2Value.
                    dmax = ConvertPercentage2Value(Convert.ToDouble(max_.Trim().Replace("%", "")), Ret_byBlock.davg, true);
                }

                // A computed max below the average is raised to the rounded average, and the
                // block's stored max_th becomes "0%". block_idx indexes Partition by list position
                // here. Block_Detail is a reference type, so that change stays in m_BlockInfo and
                // is saved by the next profile write.
                if (dmax < Ret_byBlock.davg)
                {
                    dmax = MathRound2(Ret_byBlock.davg); //change percentage = 0%	
                    m_BlockInfo[type].Partition[block_idx].thr.max_th = "0%";
                }

                // A zero average would divide by zero in the ratio below, so the observed
                // overshoot is set to 0 instead.
                if (Ret_byBlock.davg == 0)
                {
                    Ret_NodeInfo.thr.limit_max_th[1] = 0;
                }
                else
                {
                    // Observed overshoot of the node's max over the block average, as a percent.
                    // Example: davg 1000 and dmax_val 1150 give 0.15, stored as 15. A max at or
                    // below the average stores 0.
                    double delta1 = (Ret_NodeInfo.dmax_val - Ret_byBlock.davg) / Ret_byBlock.davg;
                    if (delta1 > 0)
                        Ret_NodeInfo.thr.limit_max_th[1] = MathRoundN_ToPostive(delta1 * 100, 2);
                    else
                        Ret_NodeInfo.thr.limit_max_th[1] = 0;
                }
                // Rebuilds the absolute limit from the observed percent. With the example above,
                // 1000 * (1 + 15/100) = 1150.
                Ret_byBlock.dmax_limit = MathRound2(Ret_byBlock.davg * (1 + (Ret_NodeInfo.thr.limit_max_th[1] / 100)));
            }
            else if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
            {
                max_ = Ret_NodeInfo.thr.max_th;
                // For RxDiff/TxDiff the percent number itself becomes dmax. For example, "15%"
                // gives 15, with no conversion against the average.
                dmax = Convert.ToDouble(max_.Trim().Replace("%", ""));

                // The observed limit is the node's own dmax_val, rounded to two places. The min
                // limit is fixed at 0 because these items have no lower bound.
                Ret_NodeInfo.thr.limit_max_th[1] = MathRoundN_ToPostive(Ret_NodeInfo.dmax_val, 2);
                Ret_byBlock.dmax_limit = Ret_NodeInfo.thr.limit_max_th[1];
                Ret_byBlock.dmin_limit = 0;
            }
            else if (type == Enum_KeyName.P2P)
            {
                max_ = Ret_NodeInfo.thr.max_th;
                dmax = Convert.ToDouble(max_.Trim().Replace("%", ""));

                // P2P is handled like RxDiff/TxDiff: the percent number becomes dmax, and the
                // observed max becomes the limit.
                Ret_NodeInfo.thr.limit_max_th[1] = MathRoundN_ToPostive(Ret_NodeInfo.dmax_val, 2);
                Ret_byBlock.dmax_limit = Ret_NodeInfo.thr.limit_max_th[1];
                Ret_byBlock.dmin_limit = 0;
            }
            else
            {
                // Any other item reuses the percent already in limit_max_th[1]. dmax then keeps
                // its starting value of 0.
                Ret_byBlock.dmax_limit = MathRound2(Ret_byBlock.davg * (1 + (Ret_NodeInfo.thr.limit_max_th[1] / 100)));
                Ret_byBlock.dmin_limit = 0;
            }

            // Rounded once here for every item that reaches this point.
            Ret_byBlock.dmax = MathRound2(dmax);

            if (type == Enum_KeyName.Uniformity_RawDataMax)
            {
                if (m_is_v3 && m_have_bk) //AA2 hw issue (Spec: Sen_AA2_HW_Issue_Spec_20190417.docx)
                {
                    double tmp = 0.0;
                    double bottomer = Convert.ToDouble(min_.Trim().Replace("%", ""));  //convert to double type (remove percentage)
                    // Lower V3 form mirrors the upper one. Tolerance is subtracted inside the
                    // absolute value, and the scaled amount is taken away from Vref.
                    tmp = ConvertPercentage2Value(bottomer, 1, false);
                    tmp = (Math.Abs(Ret_byBlock.davg - m_V3_Uniform_Thr.Vref - m_V3_Uniform_Thr.Tolerance)) * tmp;
                    dmin = m_V3_Uniform_Thr.Vref - MathRound0(tmp);
                }
                else
                {
                    dmin = ConvertPercentage2Value(Convert.ToDouble(min_.Trim().Replace("%", "")), Ret_byBlock.davg, false);
                }

                // A computed min above the average falls back to 80% of the average. The block's
                // min_th is rewritten as "20%" to match, and that value is saved later in the same
                // way as the "0%" max.
                if (dmin > Ret_byBlock.davg)
                {
                    dmin = MathRound2(Ret_byBlock.davg * 0.8);
                    m_BlockInfo[type].Partition[block_idx].thr.min_th = "20%"; //davg * 0.8 => percentage = 20%
                }

                Ret_byBlock.dmin = MathRound2(dmin);

                if (Ret_byBlock.davg == 0)
                {
                    Ret_NodeInfo.thr.limit_min_th[1] = 0;
                }
                else
                {
                    // Observed undershoot below the average, as a percent. Example: davg 1000 and
                    // dmin_val 870 give 13, and the limit below becomes 1000 * (1 - 13/100) = 870.
                    double delta2 = (Ret_byBlock.davg - Ret_NodeInfo.dmin_val) / Ret_byBlock.davg;
                    if (delta2 > 0)
                        Ret_NodeInfo.thr.limit_min_th[1] = MathRoundN_ToPostive(delta2 * 100, 2);
                    else
                        Ret_NodeInfo.thr.limit_min_th[1] = 0;
                }

                Ret_byBlock.dmin_limit = MathRound2(Ret_byBlock.davg * (1 - (Ret_NodeInfo.thr.limit_min_th[1] / 100)));
            }
        }

        /// <summary>
        /// Calculating the Block diagram (AVG).
        /// </summary>
        /// <param name="type"></param>
        /// <param name="Ret_NodeInfo"></param>
        /// <param name="Ret_byNode"></param>
        /// <param name="Ret_byBlock"></param>
        public void Calc_BlockAvg(Enum_KeyName type, Dictionary<int, OneNodeInfo> Ret_NodeInfo, Dictionary<int, NodeDesc> Ret_byNode, ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_byBlock)
        {
            // Arrays are sized by the block count and indexed by each node's block_idx from
            // FillthePartitionMap. Any index other than 99 must be below this count.
            int blk_cnt = m_BlockInfo[type].Partition.Count;
            double[] blk_sum = new double[blk_cnt];
            int[] blk_chk_cnt = new int[blk_cnt];

            double _def_avg = 0;
            int _def_cnt = 0;

            Array.Clear(blk_sum, 0, blk_sum.Length);
            Array.Clear(blk_chk_cnt, 0, blk_chk_cnt.Length);

            // Per-node averages are summed per block. Nodes marked 99 go into one shared default
            // group instead.
            foreach (var unit in Ret_NodeInfo)
            {
                if (unit.Value.block_idx == 99)
                {
                    _def_avg += Ret_byNode[unit.Key].davg;
                    _def_cnt++;
                    continue;
                }
                else
                {
                    blk_sum[unit.Value.block_idx] += Ret_byNode[unit.Key].davg;
                    blk_chk_cnt[unit.Value.block_idx]++;
                }
            }

            // Block average rounded to two places. Example: node averages 10, 12 and 14 in one
            // block give 12. A block that owns no node divides by a count of 0, but no node reads
            // that entry.
            for (int blk_idx = 0; blk_idx < blk_cnt; blk_idx++)
            {
                blk_sum[blk_idx] = MathRound2((blk_sum[blk_idx] / blk_chk_cnt[blk_idx]));
            }

            // With no default nodes, _def_avg stays 0.
            if (_def_cnt != 0)
            {
                _def_avg = MathRound2(_def_avg / _def_cnt);
            }

            // Nodes are looked up by z from 0 to Count-1, so Ret_NodeInfo and frame_spec[type]
            // must use contiguous keys starting at 0.
            for (int z = 0; z < (Ret_NodeInfo.Count()); z++)
            {
                NodeDesc node = new NodeDesc();
                int blk_idx = Ret_NodeInfo[z].block_idx;

                if (blk_idx == 99)
                {
                    node.davg = _def_avg;
                }
                else
                {
                    node.davg = blk_sum[blk_idx];
                }
                // _checked must be copied before the switch, because GetMax_Min_thr returns early
                // when it is 0.
                node.itype = m_UsedThr.frame_spec[type][z].itype;
                node._checked = m_UsedThr.frame_spec[type][z]._checked;

                switch (type)
                {
                    case Enum_KeyName.Uniformity_RawDataMax:
                        {
                            GetMax_Min_thr(blk_idx, type, ref node, m_UsedThr.frame_spec[type][z], Ret_NodeInfo[z]);
                        }
                        break;
                    case Enum_KeyName.Uniformity_TxDiff:
                        {
                            GetMax_Min_thr(blk_idx, type, ref node, m_UsedThr.frame_spec[type][z], Ret_NodeInfo[z]);
                            // RxDiff/TxDiff have no lower bound, so dmin is overwritten with -1
                            // after GetMax_Min_thr.
                            node.dmin = -1;
                        }
                        break;
                    case Enum_KeyName.Uniformity_RxDiff:
                        {
                            GetMax_Min_thr(blk_idx, type, ref node, m_UsedThr.frame_spec[type][z], Ret_NodeInfo[z]);
                            node.dmin = -1;
                        }
                        break;
                    case Enum_KeyName.Uniformity_Win1:
                    case Enum_KeyName.Uniformity_Win2:
                    case Enum_KeyName.MicroOpen_RXDelta:
                        {
                            // Outside any block the frame spec's max is used. Inside a block,
                            // max_th is parsed with Convert.ToInt32, which throws on text with a
                            // decimal point; FillthePartitionMap writes whole numbers for integral
                            // thresholds.
                            if (blk_idx == 99) node.dmax = m_UsedThr.frame_spec[type][z].dmax;
                            else node.dmax = Convert.ToInt32(Ret_NodeInfo[z].thr.max_th);
                            node.dmin = -1;
                            // The observed limit for these items is the node's own dmax_val. It is
                            // 0 when the block average is 0.
                            if (node.davg == 0)
                            {
                                Ret_NodeInfo[z].thr.limit_max_th[1] = 0;
                            }
                            else
                            {
                                Ret_NodeInfo[z].thr.limit_max_th[1] = Ret_NodeInfo[z].dmax_val;
                            }
                            node.dmax_limit = Ret_NodeInfo[z].dmax_val;
                        }
                        break;
                }

                // The stored node always ends with itype 0, whatever frame_spec held.
                node.itype = 0;
                node._checked = m_UsedThr.frame_spec[type][z]._checked;
                // The indexer adds or replaces entry z. The dictionary for this type must already
                // exist in Ret_byBlock.
                Ret_byBlock[type][z] = node;
            }
        }

        /// <summary>
        /// Opens the INI file given by strfile and reads its section names into lsBuf. An empty
        /// FilePath and a file without sections both show a message and return FileNotFound.
        /// </summary>
        private ErrCode GetIniContent(string strfile, ref System.Collections.Specialized.StringCollection lsBuf, ref INI_Tool_LAT LogSetting)
        {
            LogSetting = new INI_Tool_LAT(strfile);
            if (LogSetting.FilePath == "")
            {
                MyMessageBox(strfile + "was not found", "Tool setting", MessageBoxIcon.Hand);
                return ErrCode.FileNotFound;
            }

            lsBuf = new System.Collections.Specialized.StringCollection();
            LogSetting.ReadAllSections(ref lsBuf);
            if (lsBuf.Count == 0)
            {
                MyMessageBox(string.Format("{0} not found\r\n", strfile), "Tool setting", MessageBoxIcon.Hand);
                return ErrCode.FileNotFound;
            }
            return ErrCode._OK;
        }

        /// <summary>
        /// Reading block from the profileName  
        ///  - Basic : BlockSetting.ini from MP tool OR user desinated(GBV.m_BlockThr_Path).
        ///  - Otherwise: GBV.m_HistoryINI/BlockSetting_history.ini
        /// </summary>
        /// <param name="LogSetting"></param>
        /// <param name="section"></param>
        /// <param name="block_set"></param>
        /// <returns></returns>
        private ErrCode GetBlockInfo_bySection(INI_Tool_LAT LogSetting, string section, ref List<Block_Detail> block_set)
        {
            List<string> lstVals = new List<string>();
            List<key_info> lstKey = new List<key_info>();

            // Only the values of the section are used; the AreaN key names play no part.
            lstVals = LogSetting.IniReadAllValues(section);

            string[] sArray;

            int cnt_blk = 0;
            foreach (var str_value in lstVals)
            {
                sArray = str_value.Split(',');
                Block_Detail temp = new Block_Detail();

                // Every value must split into exactly four fields. The first one that does not
                // stops the read with InvalidBlockArg.
                if (sArray.Length != 4)
                {
                    return ErrCode.InvalidBlockArg;
                }

                // _idx follows reading order, so the blocks read from one section are numbered 0,
                // 1, 2 and so on.
                temp._idx = cnt_blk++;
                temp.sx = Convert.ToInt32(sArray[0]);
                temp.sy = Convert.ToInt32(sArray[1]);
                temp.ex = Convert.ToInt32(sArray[2]);
                temp.ey = Convert.ToInt32(sArray[3]);

                // With checkthr false and add true, CheckBoundary rejects zero coordinates, a
                // start beyond its end and an exact duplicate of a rectangle already read. It does
                // this silently, and no threshold is compared.
                if (CheckBoundary(block_set, temp, false, true, false) == false)
                {
                    return ErrCode.InvalidBlockArg;
                }
                // Blocks accepted before a failing entry remain in block_set when the error is
                // returned.
                block_set.Add(temp);
            }
            return ErrCode._OK;
        }

        /// <summary>
        /// Reading threshold from the profileName  
        ///  - Basic : BlockSetting.ini from MP tool OR user desinated(GBV.m_BlockThr_Path).
        ///  - Otherwise: GBV.m_HistoryINI/BlockSetting_history.ini
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sArray"></param>
        /// <param name="block_set"></param>
        /// <returns></returns>
        private ErrCode GetBlockInfo_byThreshold(Enum_KeyName type, string[] sArray, ref List<Block_Detail> block_set)
        {
            int blk_cnt = 0;

            // The number of threshold entries must equal the number of blocks already read for the
            // item.
            if (sArray.Count() != block_set.Count())
            {
                return ErrCode.InvalidBlockArg;
            }

            string[] tmpArray;
            foreach (var Val in sArray)
            {
                // An empty entry is skipped without advancing the counter. The count check at the
                // end then reports the mismatch.
                if (Val == "") continue;
                switch (type)
                {
                    case Enum_KeyName.Uniformity_RawDataMax:
                        {
                            // An entry like "(20%,15%)" becomes max "20%" and min "15%". An entry
                            // without a comma throws IndexOutOfRangeException at the second field.
                            tmpArray = Val.Split(',');
                            block_set[blk_cnt].thr.max_th = tmpArray[0].Replace("(", "").Replace(")", "");
                            block_set[blk_cnt].thr.min_th = tmpArray[1].Replace("(", "").Replace(")", "");
                            break;
                        }
                    case Enum_KeyName.Uniformity_Win1:
                    case Enum_KeyName.Uniformity_Win2:
                    case Enum_KeyName.Uniformity_TxDiff:
                    case Enum_KeyName.Uniformity_RxDiff:
                    case Enum_KeyName.MicroOpen_RXDelta:
                        {
                            // Max-only items take the entry text as max_th and get "N/A" as
                            // min_th.
                            block_set[blk_cnt].thr.max_th = sArray[blk_cnt];
                            block_set[blk_cnt].thr.min_th = "N/A";
                            break;
                        }
                }
                blk_cnt++;
            }

            // A shortfall here shows a message and returns Histroy_BlockInfoWrong.
            if (blk_cnt != block_set.Count())
            {
                MyMessageBox("BlockSetting_history.ini was wrong", "Block setting", MessageBoxIcon.Hand);
                return ErrCode.Histroy_BlockInfoWrong;
            }
            return ErrCode._OK;
        }

        public string GetBlockValue(List<ThrSetting> Blk, string Name, string Key)
        {
            // The single & evaluates both comparisons but gives the same result as &&. When
            // nothing matches, FirstOrDefault yields default(ThrSetting), so what the next line
            // does then depends on whether ThrSetting is a class or a struct.
            ThrSetting temp = Blk.FirstOrDefault(x => (x.strName == Name) & (x.strKey == Key));
            return temp.strValue;
        }

        /// <summary>
        /// Generate all blocks by passing PROFILE_INI(.ini) file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="enable_GetArea"></param>
        /// <returns></returns>
        public ErrCode GenBlockLayout_byProfile(string file, bool enable_GetArea)
        {
            Dictionary<Enum_KeyName, BlockInfo> temp = m_BlockInfo;
            // ToDictionary builds a separate dictionary holding the same entries. Clearing
            // m_BlockInfo below therefore leaves the old layouts reachable through temp.
            temp = m_BlockInfo.ToDictionary(entry => entry.Key, entry => entry.Value);
            m_BlockInfo.Clear();

            INI_Tool_LAT LogSetting = new INI_Tool_LAT(file);
            ErrCode errcode = ErrCode._OK;

            BlockInfo item;
            String def_th = "";
            string[] tmpArray;
            // Every value of the enum gets an item. Unsupported ones are still added, with
            // b_support false and an empty Partition, unlike in GenBlockLayout_byParams.
            foreach (Enum_KeyName type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                item = new BlockInfo();
                item.b_support = true;
                item.Partition = new List<Block_Detail>();
                // Per-item grid size comes from the profile's block channel counts through
                // judgy_testItem_size.
                judgy_testItem_size(type, m_PF_Thr.block_ch_x, m_PF_Thr.block_ch_y, ref item.Xch, ref item.Ych);
                def_th = "";
                tmpArray = null;

                /* Need to equal with count of block set */
                // Obtain the area and the max/min percentage
                switch (type)
                {
                    case Enum_KeyName.Uniformity_RawDataMax:
                        {
                            // With enable_GetArea false, the old Partition list object is reused.
                            // The thresholds read next are written into those same Block_Detail
                            // objects.
                            if (enable_GetArea)
                                errcode |= GetBlockInfo_bySection(LogSetting, "Uniformity_RawData_BlockLayout", ref item.Partition);
                            else
                                item.Partition = temp[type].Partition;

                            // The threshold key must be present and non-empty. If it is not,
                            // errcode is assigned BlockInfoWrong, replacing anything combined into
                            // it earlier.
                            def_th = LogSetting.IniReadValue("Block_TH", "Uni_RawData", "");
                            if (def_th == "")
                            {
                                errcode = ErrCode.BlockInfoWrong;
                            }
                            else
                            {
                                // A trailing ';' is trimmed so that "20;30;" splits into two
                                // entries instead of three.
                                tmpArray = def_th.TrimEnd(';').Split(';');
                                errcode |= GetBlockInfo_byThreshold(type, tmpArray, ref item.Partition);
                            }
                        }
                        break;
                    case Enum_KeyName.Uniformity_RxDiff:
                        {
                            if (enable_GetArea)
                                errcode |= GetBlockInfo_bySection(LogSetting, "Uniformity_RxDiff_BlockLayout", ref item.Partition);
                            else
                                item.Partition = temp[type].Partition;

                            def_th = LogSetting.IniReadValue("Block_TH", "RxDiff", "");
                            if (def_th == "")
                            {
                                errcode = ErrCode.BlockInfoWrong;
                            }
                            else
                            {
                                tmpArray = def_th.TrimEnd(';').Split(';');
                                errcode |= GetBlockInfo_byThreshold(type, tmpArray, ref item.Partition);
                            }
                        }
                        break;
                    case Enum_KeyName.Uniformity_TxDiff:
                        {
                            if (enable_GetArea)
                                errcode |= GetBlockInfo_bySection(LogSetting, "Uniformity_TxDiff_BlockLayout", ref item.Partition);
                            else
                                item.Partition = temp[type].Partition;

                            def_th = LogSetting.IniReadValue("Block_TH", "TxDiff", "");
                            if (def_th == "")
                            {
                                errcode = ErrCode.BlockInfoWrong;
                            }
                            else
                            {
                                tmpArray = def_th.TrimEnd(';').Split(';');
                                errcode |= GetBlockInfo_byThreshold(type, tmpArray, ref item.Partition);
                            }
                        }
                        break;
                    case Enum_KeyName.Uniformity_Win1:
                        {
                            if (enable_GetArea)
                                errcode |= GetBlockInfo_bySection(LogSetting, "Uniformity_Win1_BlockLayout", ref item.Partition);
                            else
                                item.Partition = temp[type].Partition;

                            def_th = LogSetting.IniReadValue("Block_TH", "Uni_Win1", "");
                            if (def_th == "")
                            {
                                errcode = ErrCode.BlockInfoWrong;
                            }
                            else
                            {
                                tmpArray = def_th.TrimEnd(';').Split(';');
                                errcode |= GetBlockInfo_byThreshold(type, tmpArray, ref item.Partition);
                            }
                        }
                        break;
                    case Enum_KeyName.Uniformity_Win2:
                        {
                            if (enable_GetArea)
                                errcode |= GetBlockInfo_bySection(LogSetting, "Uniformity_Win2_BlockLayout", ref item.Partition);
                            else
                                item.Partition = temp[type].Partition;

                            def_th = LogSetting.IniReadValue("Block_TH", "Uni_Win2", "");
                            if (def_th == "")
                            {
                                errcode = ErrCode.BlockInfoWrong;
                            }
                            else
                            {
                                tmpArray = def_th.TrimEnd(';').Split(';');
                                errcode |= GetBlockInfo_byThreshold(type, tmpArray, ref item.Partition);
                            }
                        }
                        break;
                    // This item's layout is read from RX_Delta_BlockLayout and its thresholds from
                    // key MicroRx, matching what the writer produces.
                    case Enum_KeyName.MicroOpen_RXDelta:
                        {
                            if (enable_GetArea)
                                errcode |= GetBlockInfo_bySection(LogSetting, "RX_Delta_BlockLayout", ref item.Partition);
                            else
                                item.Partition = temp[type].Partition;

                            def_th = LogSetting.IniReadValue("Block_TH", "MicroRx", "");
                            if (def_th == "")
                            {
                                errcode = ErrCode.BlockInfoWrong;
                            }
                            else
                            {
                                tmpArray = def_th.TrimEnd(';').Split(';');
                                errcode |= GetBlockInfo_byThreshold(type, tmpArray, ref item.Partition);
                            }
                        }
                        break;
                    default:
                        // Other items get no layout or thresholds here and are stored as
                        // unsupported.
                        item.b_support = false;
                        break;
                }

                // The first error stops the loop. m_BlockInfo then holds only the items added
                // before the failing one, because it was cleared at the start.
                if (errcode != ErrCode._OK)
                {
                    break;
                }

                if (item.b_support)
                {
                    // The threshold text is split again and its count checked against the layout.
                    // The second GetBlockInfo_byThreshold call writes the same values as the
                    // first, and its return value is not used.
                    tmpArray = def_th.TrimEnd(';').Split(';');
                    if ((tmpArray.Count()) != (item.Partition.Count()))
                    {
                        errcode |= ErrCode.BlockInfoWrong;
                        break;
                    }
                    GetBlockInfo_byThreshold(type, tmpArray, ref item.Partition);
                }
                // Only items that passed every check reach this point.
                m_BlockInfo.Add(type, item);
            }
            return errcode;
        }


        /// <summary>
        /// This function is used for checking array boundary
        /// 1. The boundary should not be zero
        /// 2. Block coordination on x/y should be yes
        /// </summary>
        /// <param name="blockset"></param>
        /// <param name="block"></param>
        /// <param name="checkthr">if there has more than one block then need to check the block threshold or not</param>
        /// <param name="add"></param>
        /// <param name="showMessage"></param>
        /// <returns></returns>
        public bool CheckBoundary(List<Block_Detail> blockset, Block_Detail block, bool checkthr, bool add, bool showMessage)
        {
            // All three coordinate checks run whatever the flags are. showMessage only decides
            // whether the user is told why the block was rejected.
            if ((block.sx == 0) | (block.ex == 0) | (block.sy == 0) | (block.ey == 0))
            {
                if (showMessage)
                {
                    MyMessageBox("0 is not allowed", "Boundary Checking", MessageBoxIcon.Hand);
                }                
                return false;
            }

            if (block.sx > block.ex)
            {
                if (showMessage)
                {
                    MyMessageBox("Failed in location setting(X axis)", "Boundary Checking", MessageBoxIcon.Hand);
                }                
                return false;
            }
            if (block.sy > block.ey)
            {
                if (showMessage)
                {
                    MyMessageBox("Failed in location setting(Y axis)", "Boundary Checking", MessageBoxIcon.Hand);
                }                
                return false;
            }

            // With an empty list only the coordinate checks apply, and the method returns true.
            if (blockset.Count() != 0)
            {
                double upperbound = 0;
                double upperbound_now = -2;
                double downbound = 0;
                double downbound_now = -2;
                // Limits are parsed according to this class's m_RadioIdx. Items without a lower
                // bound use -1 on both sides, so the min comparison below is always -1 >= -1 for
                // them. For any unlisted item both bounds keep their starting values, 0 for the
                // new block and -2 for existing ones.
                if (checkthr)
                {
                    if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                    {
                        upperbound = Convert.ToDouble(block.thr.max_th.Trim().Replace("%", ""));
                        downbound = Convert.ToDouble(block.thr.min_th.Trim().Replace("%", ""));
                    }
                    else if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                    {
                        upperbound = Convert.ToDouble(block.thr.max_th.Trim().Replace("%", ""));
                        downbound = -1;
                    }
                    else if (m_RadioIdx == Enum_KeyName.Uniformity_Win1 || m_RadioIdx == Enum_KeyName.Uniformity_Win2
                        || m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                    {
                        upperbound = Convert.ToDouble(block.thr.max_th);
                        downbound = -1;
                    }
                }

                foreach (var unit in blockset)
                {
                    // With add false the loop checks nothing, so a modified block passes once its
                    // coordinates are valid.
                    if (add == true)
                    {
                        //Check duplications
                        if ((unit.sx == block.sx) && (unit.ex == block.ex) && (unit.sy == block.sy) && (unit.ey == block.ey))
                        {
                            if (showMessage)
                            {
                                MyMessageBox("Location setting is duplicate", "Boundary Checking", MessageBoxIcon.Hand);
                            }                             
                            return false;
                        }

                        // Only a new block lying entirely inside an existing one has its
                        // thresholds compared. A partial overlap, or an existing block inside the
                        // new one, passes this check.
                        if ((block.sx >= unit.sx) && (block.sy >= unit.sy) && (block.ex <= unit.ex) && (block.ey <= unit.ey))
                        {
                            if (checkthr)
                            {
                                if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                                {
                                    upperbound_now = Convert.ToDouble(unit.thr.max_th.Trim().Replace("%", ""));
                                    downbound_now = Convert.ToDouble(unit.thr.min_th.Trim().Replace("%", ""));
                                }
                                else if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                                {
                                    upperbound_now = Convert.ToDouble(unit.thr.max_th.Trim().Replace("%", ""));
                                    downbound_now = -1;
                                }
                                else if (m_RadioIdx == Enum_KeyName.Uniformity_Win1 || m_RadioIdx == Enum_KeyName.Uniformity_Win2
                                    || m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                                {
                                    upperbound_now = Convert.ToDouble(unit.thr.max_th);
                                    downbound_now = -1;
                                }

                                // A larger number means a looser limit. If the enclosing block is
                                // at least as loose on both sides, the new block would tighten or
                                // repeat it and is rejected. Example: enclosing (20%,20%) and new
                                // (15%,20%) give 20 >= 15 and 20 >= 20, so it is rejected.
                                if ((upperbound_now >= upperbound) && (downbound_now >= downbound))
                                {
                                    if (showMessage)
                                    {
                                        MyMessageBox("maximum and minimum threshold are more stringent.",
                                        "Boundary Checking", MessageBoxIcon.Hand);
                                    }                                        
                                    return false;
                                }
                                else if (upperbound_now < upperbound)
                                {
                                    if (showMessage)
                                    {
                                        // Example: enclosing (20%,20%) and new (25%,15%) reach
                                        // this prompt because 20 < 25. Yes moves on to the next
                                        // block, which can still reject it. No returns false. With
                                        // showMessage false the case passes without asking.
                                        DialogResult dialogResult = MessageBox.Show("Maximum threshold would be relaxed. Do you still want to keep this setting?", "Boundary Checking", MessageBoxButtons.YesNo);
                                        //yes=6,no=7
                                        if (dialogResult == DialogResult.Yes)
                                        {
                                            continue;
                                        }
                                        else if (dialogResult == DialogResult.No)
                                        {
                                            return false;
                                        }
                                    }                                    
                                }
                                else if (downbound_now < downbound)
                                {
                                    if (showMessage)
                                    {
                                        // Reached when the max is not looser but the min is.
                                        // Example: enclosing (20%,20%) and new (15%,25%).
                                        DialogResult dialogResult = MessageBox.Show("Minimum threshold would be relaxed. Do you still want to keep this setting?", "Boundary Checking", MessageBoxButtons.YesNo);
                                        //yes=6,no=7
                                        if (dialogResult == DialogResult.Yes)
                                        {
                                            continue;
                                        }
                                        else if (dialogResult == DialogResult.No)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reaching here means every existing block passed, or the user accepted each
            // relaxation.
            return true;
        }

        /// <summary>
        /// Gives the item the generated block layout with the default thresholds of its type
        /// (m_blk_thr_def); a type without block thresholds is marked unsupported.
        /// </summary>
        public void set_blk_partition_by_def(Enum_KeyName type, ref BlockInfo item)
        {
            switch (type)
            {
                case Enum_KeyName.Uniformity_RawDataMax:
                    {
                        // RawDataMax gets two max/min pairs of defaults from m_blk_thr_def, the
                        // second pair taken from the *_e fields. Both are passed to
                        // set_blk_partition.
                        set_blk_partition(ref item, m_blk_thr_def.unimax, m_blk_thr_def.unimin, m_blk_thr_def.unimax_e, m_blk_thr_def.unimin_e);
                    }
                    break;
                case Enum_KeyName.Uniformity_RxDiff:
                    {
                        set_blk_partition(ref item, m_blk_thr_def.rxdiff, "N/A", m_blk_thr_def.rxdiff_e, "N/A");
                    }
                    break;
                case Enum_KeyName.Uniformity_TxDiff:
                    {
                        set_blk_partition(ref item, m_blk_thr_def.txdiff, "N/A", m_blk_thr_def.txdiff_e, "N/A");
                    }
                    break;
                case Enum_KeyName.Uniformity_Win1:
                    {
                        // Numeric defaults are turned into strings without "%", the form
                        // FillthePartitionMap parses for these items.
                        set_blk_partition(ref item, m_blk_thr_def.win1_max.ToString(), "N/A", m_blk_thr_def.win1_max.ToString(), "N/A");
                    }
                    break;
                case Enum_KeyName.Uniformity_Win2:
                    {
                        set_blk_partition(ref item, m_blk_thr_def.win2_max.ToString(), "N/A", m_blk_thr_def.win2_max.ToString(), "N/A");
                    }
                    break;
                case Enum_KeyName.MicroOpen_RXDelta:
                    {
                        set_blk_partition(ref item, m_blk_thr_def.microrx_max.ToString(), "N/A", m_blk_thr_def.microrx_max.ToString(), "N/A");
                    }
                    break;
                default:
                    item.b_support = false;
                    break;
            }
        }

        /// <summary>
        /// Generate all blocks by passing parameters (either:layout setting or threshold setting)
        /// </summary>
        /// <param name="width">x</param>
        /// <param name="height">y</param>
        public void GenBlockLayout_byParams(int width, int height)
        {
            // Discards every existing layout, including blocks the user added, and rebuilds each
            // item with the default partition for its grid.
            try
            {
                m_BlockInfo.Clear();
                BlockInfo item;
                foreach (Enum_KeyName type in Enum.GetValues(typeof(Enum_KeyName)))
                {
                    item = new BlockInfo();
                    item.b_support = true;
                    // Each item's Xch and Ych are derived from width and height by
                    // judgy_testItem_size.
                    judgy_testItem_size(type, width, height, ref item.Xch, ref item.Ych);
                    set_blk_partition_by_def(type, ref item);

                    // Unlike GenBlockLayout_byProfile, unsupported items are left out of
                    // m_BlockInfo entirely.
                    if (item.b_support)
                    {
                        m_BlockInfo.Add(type, item);
                    }
                }
            }
            catch (Exception ee)
            {
                // An exception is only written to the console. m_BlockInfo then keeps the items
                // added before it was thrown.
                Console.WriteLine("Error: " + ee.StackTrace);
            }
        }

        /// <summary>
        /// Fill up the threshold of every node from the block it belongs to
        /// </summary>
        /// <param name="type"></param>
        /// <param name="NodeInfo"></param>
        /// <returns>error code</returns>
        public ErrCode FillthePartitionMap(Enum_KeyName type, ref Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> NodeInfo)
        {
            if (m_BlockInfo == null || NodeInfo == null)
            {
                return ErrCode.BlockBufNull;
            }

            // An item with no nodes is left untouched and reported as _OK.
            if (NodeInfo[type].Count() == 0)
            {
                return ErrCode._OK;
            }

            for (int y = 0; y < m_BlockInfo[type].Ych; y++)
            {
                for (int x = 0; x < m_BlockInfo[type].Xch; x++)
                {
                    double _thr_max = 0;
                    double _thr_min = 0;
                    // 99 marks a node in no block. If no block covers the node, its thresholds
                    // stay at 0.
                    int ar_idx = 99;

                    // Row-major node index. Example: Xch 20, x 3, y 2 gives 43. NodeInfo[type]
                    // must contain every such key.
                    int i_abs = (y * m_BlockInfo[type].Xch) + x;
                    for (int z = 0; z < m_BlockInfo[type].Partition.Count; z++)
                    {

                        // Grid positions are 0-based and block corners 1-based inclusive, hence
                        // the +1 on x and y.
                        if (
                             ((x + 1) >= m_BlockInfo[type].Partition[z].sx)
                             && ((x + 1) <= m_BlockInfo[type].Partition[z].ex)
                             && ((y + 1) >= m_BlockInfo[type].Partition[z].sy)
                             && ((y + 1) <= m_BlockInfo[type].Partition[z].ey)
                            )
                        {
                            double temp_max = 0;
                            double temp_min = -1;

                            switch (type)
                            {
                                case Enum_KeyName.Uniformity_RawDataMax:
                                    {
                                        temp_max = Convert.ToDouble(m_BlockInfo[type].Partition[z].thr.max_th.Trim().Replace("%", ""));
                                        temp_min = Convert.ToDouble(m_BlockInfo[type].Partition[z].thr.min_th.Trim().Replace("%", ""));
                                    }
                                    break;
                                case Enum_KeyName.Uniformity_TxDiff:
                                case Enum_KeyName.Uniformity_RxDiff:
                                    {
                                        temp_max = Convert.ToDouble(m_BlockInfo[type].Partition[z].thr.max_th.Trim().Replace("%", ""));
                                        temp_min = -1;
                                    }
                                    break;
                                case Enum_KeyName.Uniformity_Win1:
                                case Enum_KeyName.Uniformity_Win2:
                                case Enum_KeyName.MicroOpen_RXDelta:
                                    {
                                        temp_max = Convert.ToDouble(m_BlockInfo[type].Partition[z].thr.max_th);
                                        temp_min = -1;
                                    }
                                    break;
                            }



                            // Where blocks overlap, the one with the largest max wins, and its min
                            // comes along even if another block's min is looser. The <= lets a
                            // later block win a tie. Example: blocks 0 and 2 both at 20% give
                            // block 2.
                            if (_thr_max <= temp_max)
                            {
                                _thr_max = temp_max;
                                ar_idx = m_BlockInfo[type].Partition[z]._idx;
                                _thr_min = temp_min;
                            }
                        }
                    }

                    // Calc_BlockAvg groups nodes by this value, so it must be a valid Partition
                    // position or 99.
                    NodeInfo[type][i_abs].block_idx = ar_idx;

                    switch (type)
                    {
                        case Enum_KeyName.Uniformity_RawDataMax:
                            {
                                // Written back with "%" appended. A node in no block gets "0%" for
                                // both max and min.
                                NodeInfo[type][i_abs].thr.max_th = string.Format("{0}%", _thr_max);
                                NodeInfo[type][i_abs].thr.min_th = string.Format("{0}%", _thr_min);
                            }
                            break;
                        case Enum_KeyName.Uniformity_Win1:
                        case Enum_KeyName.Uniformity_Win2:
                        case Enum_KeyName.MicroOpen_RXDelta:
                            {
                                // Written as a bare number, for example "200", which Calc_BlockAvg
                                // parses with Convert.ToInt32.
                                NodeInfo[type][i_abs].thr.max_th = "" + _thr_max;
                                NodeInfo[type][i_abs].thr.min_th = "N/A";
                            }
                            break;
                        case Enum_KeyName.Uniformity_TxDiff:
                        case Enum_KeyName.Uniformity_RxDiff:
                            {
                                NodeInfo[type][i_abs].thr.max_th = string.Format("{0}%", _thr_max);
                                NodeInfo[type][i_abs].thr.min_th = "N/A";
                                break;
                            }

                        default:
                            // Items outside these cases keep their existing thresholds; only
                            // block_idx was written for them.
                            continue;
                    }
                }
            }

            return ErrCode._OK;
        }



        public bool UpdateBlockInfo(int xch, int ych)
        {
            try
            {
                // The RawDataMax grid stands for the whole layout. A size change rebuilds every
                // item with defaults, discarding user-defined blocks.
                if (xch != m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Xch || ych != m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Ych)
                {
                    GenBlockLayout_byParams(xch, ych);
                    // Only when m_AssignProfile is set does a rebuild also clear
                    // m_bModify_BlockLayout_En.
                    if (m_AssignProfile)
                    {
                        m_bModify_BlockLayout_En = false;
                    }
                }
                return true;
            }
            catch (Exception ee)
            {
                // Any exception, including a missing RawDataMax item, is shown to the user and
                // reported as false. true covers both an unchanged and a rebuilt layout.
                GBV.MyMessageBox("Error:" + ee.Message, "UpdateBlockInfo()", MessageBoxIcon.Hand);
                return false;
            }
        }


        /// <summary>
        /// Build the block partition (corners, edges and center) with the thresholds taken from the profile spec
        /// </summary>
        /// <param name="_bkInfo"></param>
        /// <param name="node"></param>
        public void set_blk_partition_from_profile_spec(ref BlockInfo _bkInfo, Dictionary<int, NodeDesc> node)
        {
            Block_Detail _block = new Block_Detail();
            int _iCount_Block = 0;

            // With no corner size the whole grid is one block. Its max is the start node's dmax
            // passed through Convert.ToInt32, which rounds to the nearest integer rather than
            // truncating.
            if (m_blk_thr_def.icor_sz == 0)
            {
                _block._idx = _iCount_Block;
                _block.sx = 1;
                _block.sy = 1;
                _block.ex = _bkInfo.Xch;
                _block.ey = _bkInfo.Ych;
                // Start corner (1,1) maps to node index 0.
                _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
                _block.thr.min_th = "N/A";

                _bkInfo.Partition.Add(_block);
                return;
            }

            // Otherwise the grid is cut into a 3x3 pattern of corners, edges and center, numbered
            // 0..8 row by row and appended to the existing Partition. Example: Xch 20, Ych 12 and
            // icor_sz 3 give columns 1-3, 4-17, 18-20 and rows 1-3, 4-9, 10-12.
            _block._idx = _iCount_Block++;
            _block.sx = 1;
            _block.sy = 1;
            _block.ex = m_blk_thr_def.icor_sz;
            _block.ey = m_blk_thr_def.icor_sz;
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);

            // Top edge between the two top corners. The middle column and row are non-empty only
            // when Xch and Ych exceed twice icor_sz.
            _block = new Block_Detail();
            _block._idx = _iCount_Block++;
            _block.sx = m_blk_thr_def.icor_sz + 1;
            _block.sy = 1;
            _block.ex = _bkInfo.Xch - m_blk_thr_def.icor_sz;
            _block.ey = m_blk_thr_def.icor_sz;
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);

            _block = new Block_Detail();
            _block._idx = _iCount_Block++;
            _block.sx = _bkInfo.Xch - m_blk_thr_def.icor_sz + 1;
            _block.sy = 1;
            _block.ex = _bkInfo.Xch;
            _block.ey = m_blk_thr_def.icor_sz;
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);

            _block = new Block_Detail();
            _block._idx = _iCount_Block++;
            _block.sx = 1;
            _block.sy = m_blk_thr_def.icor_sz + 1;
            _block.ex = m_blk_thr_def.icor_sz;
            _block.ey = _bkInfo.Ych - m_blk_thr_def.icor_sz;
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);

            _block = new Block_Detail();
            _block._idx = _iCount_Block++;
            _block.sx = m_blk_thr_def.icor_sz + 1;
            _block.sy = m_blk_thr_def.icor_sz + 1;
            _block.ex = _bkInfo.Xch - m_blk_thr_def.icor_sz;
            _block.ey = _bkInfo.Ych - m_blk_thr_def.icor_sz;
            // Each block's max comes from the node at its start corner. With the example sizes,
            // the center starts at (4,4), which is node 3*20+3 = 63.
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);

            _block = new Block_Detail();
            _block._idx = _iCount_Block++;
            _block.sx = _bkInfo.Xch - m_blk_thr_def.icor_sz + 1;
            _block.sy = m_blk_thr_def.icor_sz + 1;
            _block.ex = _bkInfo.Xch;
            _block.ey = _bkInfo.Ych - m_blk_thr_def.icor_sz;
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);

            // Bottom-left corner starts at row Ych - icor_sz + 1, which is 10 in the example.
            _block = new Block_Detail();
            _block._idx = _iCount_Block++;
            _block.sx = 1;
            _block.sy = _bkInfo.Ych - m_blk_thr_def.icor_sz + 1;
            _block.ex = m_blk_thr_def.icor_sz;
            _block.ey = _bkInfo.Ych;
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);

            _block = new Block_Detail();
            _block._idx = _iCount_Block++;
            _block.sx = m_blk_thr_def.icor_sz + 1;
            _block.sy = _bkInfo.Ych - m_blk_thr_def.icor_sz + 1;
            _block.ex = _bkInfo.Xch - m_blk_thr_def.icor_sz;
            _block.ey = _bkInfo.Ych;
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);

            _block = new Block_Detail();
            _block._idx = _iCount_Block++;
            _block.sx = _bkInfo.Xch - m_blk_thr_def.icor_sz + 1;
            _block.sy = _bkInfo.Ych - m_blk_thr_def.icor_sz + 1;
            _block.ex = _bkInfo.Xch;
            _block.ey = _bkInfo.Ych;
            _block.thr.max_th = Convert.ToInt32(node[(_block.sy - 1) * _bkInfo.Xch + (_block.sx - 1)].dmax).ToString();
            _block.thr.min_th = "N/A";
            _bkInfo.Partition.Add(_block);
        }

        public bool Check_DataSize_BlockSize(int width, int height)
        {//Input data is inconsistent with block information. 
            // false means the grid size differed and every layout was rebuilt with defaults.
            // Unlike UpdateBlockInfo, it leaves m_bModify_BlockLayout_En alone and does not catch
            // exceptions.
            if (m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Xch != width || m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Ych != height)
            {
                GenBlockLayout_byParams(width, height);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Set the boundary of the given block when it differs from the given position
        /// </summary>
        /// <param name="block"></param>
        /// <param name="idx"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        private void Check_block_boundary(ref List<Block_Detail> block, int idx, int x, int y, int w, int h)
        {
            // w and h are stored as the end corner ex and ey, not added to x and y. Assigning
            // through the list indexer compiles only because Block_Detail is a reference type, so
            // every holder of that block sees the new corners.
            if ((block[idx].sx != x) | (block[idx].sy != y) | (block[idx].ex != w) | (block[idx].ey != h))
            {
                block[idx].sx = x;
                block[idx].sy = y;
                block[idx].ex = w;
                block[idx].ey = h;
            }
        }
    }//end class
}//end namespace
