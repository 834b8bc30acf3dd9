/*
 * Runs a modal dialog for adding or editing one rectangular block (1-based start and end node
 * coordinates plus a threshold) for the test item currently selected on the owning BlockSettingFm.
 * ShowForm fills the controls with defaults or with the owner's m_CtlBk, then shows the dialog.
 * btn_set_Click reads the controls through GetUIData, validates them, writes the result back into
 * the owner's m_CtlBk and closes. After ShowDialog returns, ShowForm posts WM_BLOCK_ADD or
 * WM_BLOCK_MODIFY to the owner only if SET succeeded. For the uniformity items, absolute max/min
 * entries are turned into percentages of the average at the block's start node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LogAnalysis_Tool.Func;
using GlobeVariable;

namespace LogAnalysis_Tool.Forms
{
    public partial class UC_BlockFm : Form
    {
        /// <summary>
        /// Owner form; supplies the selected item (m_RadioIdx), the clicked coordinates and
        /// m_CtlBk, which carries the block in and out of this dialog.
        /// </summary>
        BlockSettingFm m_blockSettingfm;
        /// <summary>
        /// Holds the existing partitions per item, used for node pitch, duplicate checks and the
        /// next block index.
        /// </summary>
        BlockProcFunc m_bkfunc;
        /// <summary>
        /// Per-node statistics: averages (by node, block or profile) and current node thresholds.
        /// </summary>
        StatisticsFunc m_st;
        /// <summary>
        /// True while the dialog is adding a block, false while modifying; read by btn_set_Click
        /// during ShowDialog.
        /// </summary>
        bool m_btn_add;

        /// <summary>
        /// Dialog outcome: reset to _STANDBY on each ShowForm, set to _OK only by a successful SET
        /// and to _CANCEL by CANCEL.
        /// </summary>
        status m_wait_next = status._STANDBY;


        public UC_BlockFm(BlockSettingFm blockSetting, BlockProcFunc bk_func, StatisticsFunc st)
        {
            InitializeComponent();

            this.m_blockSettingfm = blockSetting;
            this.m_bkfunc = bk_func;
            this.m_st = st;

            // Keeps the dialog above the owner and other windows while it is open.
            this.TopMost = true;
        }

        public void ShowForm(bool btn_add)
        {
            // Resets the outcome so a result from an earlier showing cannot leak into this one.
            m_wait_next = status._STANDBY;
            if(btn_add)
                AddNewBlock();
            else
                ToModifyBlock();

            // Must be stored before ShowDialog, because the SET handler runs inside the modal loop
            // and branches on it.
            m_btn_add = btn_add;

            this.ShowDialog();
            // Closing the window any other way, without SET or CANCEL, leaves _STANDBY, which is
            // treated here as a cancel.
            if (m_wait_next == status._STANDBY)
                m_wait_next = status._CANCEL;

            if (m_wait_next == status._OK)
            {
                // SendMessage is synchronous, so the owner has handled the new or changed m_CtlBk
                // before ShowForm returns.
                if(m_btn_add)
                    Win32API.SendMessage(m_blockSettingfm.Handle, GBV.WM_MSG.WM_BLOCK_ADD, (IntPtr)0, (IntPtr)0);
                else
                    Win32API.SendMessage(m_blockSettingfm.Handle, GBV.WM_MSG.WM_BLOCK_MODIFY, (IntPtr)0, (IntPtr)0);
            }
        }

        private void GetBlockData_fromForm(ref Block_Detail block)
        {
            // Replaces the caller's instance with a new one built from the controls; the passed-in
            // object is discarded.
            block = GetUIData();
        }

        private Block_Detail GetUIData()
        {
            Block_Detail _bk = new Block_Detail();
            // Coordinates are 1-based node numbers; non-numeric text makes Convert.ToInt32 throw
            // here.
            _bk.sx = Convert.ToInt32(tb_x0.Text);
            _bk.sy = Convert.ToInt32(tb_y0.Text);
            _bk.ex = Convert.ToInt32(tb_x1.Text);
            _bk.ey = Convert.ToInt32(tb_y1.Text);

            if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax
                || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff
                || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
            {
                // Row width in nodes, used to turn the 1-based (sx, sy) into a flat index:
                // (sy-1)*Xch + (sx-1), e.g. sx=3, sy=2, Xch=10 gives 12.
                int x_pitch = m_bkfunc.m_BlockInfo[m_blockSettingfm.m_RadioIdx].Xch;
                double avg = 0;
                // The reference average is taken only at the start node, chosen from the table
                // that matches the global averaging mode.
                if(GBV.m_avgtype == AvgType.ByNode)
                    avg = m_st.m_Res_byNode[m_blockSettingfm.m_RadioIdx][(_bk.sy - 1) * x_pitch + (_bk.sx - 1)].davg;
                else if(GBV.m_avgtype == AvgType.ByBlock)
                    avg = m_st.m_Res_byBlock[m_blockSettingfm.m_RadioIdx][(_bk.sy - 1) * x_pitch + (_bk.sx - 1)].davg;
                else
                    avg = m_st.m_Res_byProfile[m_blockSettingfm.m_RadioIdx][(_bk.sy - 1) * x_pitch + (_bk.sx - 1)].davg;

                // Text already holding "%" is stored unchanged; a plain number is treated as an
                // absolute value and converted.
                if (tb_max.Text.Contains("%"))
                {
                    _bk.thr.uplimit = tb_max.Text;
                }
                else
                {
                    // A max below the average gives the sentinel "-1", which btn_set_Click
                    // rejects; otherwise e.g. max 110 with avg 100 gives (110-100)/100*100 =
                    // "10%".
                    if (Convert.ToDouble(tb_max.Text) < avg)
                        _bk.thr.uplimit = "-1";
                    else
                        _bk.thr.uplimit = string.Format("{0}%", GBV.MathRound2((Convert.ToDouble(tb_max.Text) - avg) / avg * 100.0));
                }
                // Only RawDataMax has a lower limit; RxDiff and TxDiff store "N/A".
                if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                {
                    if (tb_min.Text.Contains("%"))
                    {
                        _bk.thr.downlimit = tb_min.Text;
                    }
                    else
                    {
                        // Mirror of the max case: min above average gives "-1"; e.g. min 90 with
                        // avg 100 gives (100-90)/100*100 = "10%".
                        if (Convert.ToDouble(tb_min.Text) > avg)
                            _bk.thr.downlimit = "-1";
                        else
                            _bk.thr.downlimit = string.Format("{0}%", GBV.MathRound2((avg - Convert.ToDouble(tb_min.Text)) / avg * 100.0));
                    }
                }
                else
                    _bk.thr.downlimit = "N/A";
            }
            else
            {
                // Other items take the threshold text as entered, with no unit conversion.
                _bk.thr.uplimit = tb_thr.Text;
                _bk.thr.downlimit = "N/A";
            }


            return _bk;
        }

        private void AddNewBlock()
        {
            // A zero in either clicked coordinate falls back to node (1,1) as the start point.
            if(m_blockSettingfm.m_click_coord[0] == 0 || m_blockSettingfm.m_click_coord[1] == 0)
            {
                tb_x0.Text = "1";
                tb_y0.Text = "1";
            }
            else
            {
                tb_x0.Text = m_blockSettingfm.m_click_coord[0].ToString();
                tb_y0.Text = m_blockSettingfm.m_click_coord[1].ToString();
            }

            // End point is left empty, so SET does nothing until the user fills it in.
            tb_x1.Text = "";
            tb_y1.Text = "";

            // Shows the control set that matches the item: max and min with spin bars for
            // RawDataMax, max only for RxDiff/TxDiff, and the single Thr field otherwise.
            if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
            {
                tb_max.Text = "10%";
                tb_min.Text = "10%";
                lb_thr.Visible = false;
                tb_thr.Visible = false;
                lb_max.Visible = true;
                tb_max.Visible = true;
                lb_min.Visible = true;
                tb_min.Visible = true;
                vScrollBar_max.Visible = true;
                vScrollBar_min.Visible = true;
                vScrollBar_thr.Visible = false;
            }
            else if(m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff
                || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
            {
                tb_max.Text = "10%";
                tb_min.Text = "10%";
                lb_thr.Visible = false;
                tb_thr.Visible = false;
                lb_max.Visible = true;
                tb_max.Visible = true;
                lb_min.Visible = false;
                tb_min.Visible = false;
                vScrollBar_max.Visible = true;
                vScrollBar_min.Visible = false;
                vScrollBar_thr.Visible = false;
            }
            else
            {
                tb_thr.Text = "1000";
                lb_thr.Visible = true;
                tb_thr.Visible = true;
                lb_max.Visible = false;
                tb_max.Visible = false;
                lb_min.Visible = false;
                tb_min.Visible = false;
                vScrollBar_max.Visible = false;
                vScrollBar_min.Visible = false;
                vScrollBar_thr.Visible = true;
            }
        }

        /// <summary>
        /// Loads the block held in the owner's m_CtlBk, using the same per-item control visibility
        /// as AddNewBlock.
        /// </summary>
        private void ToModifyBlock()
        {
            tb_x0.Text = m_blockSettingfm.m_CtlBk.sx.ToString();
            tb_y0.Text = m_blockSettingfm.m_CtlBk.sy.ToString();

            tb_x1.Text = m_blockSettingfm.m_CtlBk.ex.ToString();
            tb_y1.Text = m_blockSettingfm.m_CtlBk.ey.ToString();

            if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
            {
                tb_max.Text = m_blockSettingfm.m_CtlBk.thr.uplimit;
                // Only RawDataMax shows a min field; the other branches leave tb_min text
                // untouched because it stays hidden.
                tb_min.Text = m_blockSettingfm.m_CtlBk.thr.downlimit;
                lb_thr.Visible = false;
                tb_thr.Visible = false;
                lb_max.Visible = true;
                tb_max.Visible = true;
                lb_min.Visible = true;
                tb_min.Visible = true;
                vScrollBar_max.Visible = true;
                vScrollBar_min.Visible = true;
                vScrollBar_thr.Visible = false;
            }
            else if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff
                || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff)
            {
                tb_max.Text = m_blockSettingfm.m_CtlBk.thr.uplimit;
                lb_thr.Visible = false;
                tb_thr.Visible = false;
                lb_max.Visible = true;
                tb_max.Visible = true;
                lb_min.Visible = false;
                tb_min.Visible = false;
                vScrollBar_max.Visible = true;
                vScrollBar_min.Visible = false;
                vScrollBar_thr.Visible = false;
            }
            else
            {
                tb_thr.Text = m_blockSettingfm.m_CtlBk.thr.uplimit;
                lb_thr.Visible = true;
                tb_thr.Visible = true;
                lb_max.Visible = false;
                tb_max.Visible = false;
                lb_min.Visible = false;
                tb_min.Visible = false;
                vScrollBar_max.Visible = false;
                vScrollBar_min.Visible = false;
                vScrollBar_thr.Visible = true;
            }
        }
        /// <summary>
        /// Validates a new block against the partitions already defined for the item; shows a
        /// message and returns false on the first failed rule.
        /// </summary>
        public bool CheckBoundary_Add(List<Block_Detail> blockset, Block_Detail block)
        {
            //输入坐标
            if (block.sx == 0 || block.ex == 0 || block.sy == 0 || block.ey == 0)
            {
                GBV.MyMessageBox("0 is not allowed", "Boundary Checking", MessageBoxIcon.Error);
                return false;
            }

            //位置关系不合理
            if (block.sx > block.ex)
            {
                GBV.MyMessageBox("Failed in location setting(X axis)", "Boundary Checking", MessageBoxIcon.Error);
                return false;
            }
            if (block.sy > block.ey)
            {
                GBV.MyMessageBox("Failed in location setting(Y axis)", "Boundary Checking", MessageBoxIcon.Error);
                return false;
            }

            //阈值更严格报错
            int tmp_uplimit = 0;
            // Starts below any real limit; overwritten before use in the integer comparison.
            int now_uplimit = -2;
            double tmp_doubleup = 0.0;
            double now_doubleup = 0.0;
            double tmp_doubledown = 0.0;
            double now_doubledown = 0.0;
            int i;
            int j;
            bool IsStrict;

            // With no existing blocks, only the coordinate checks apply and the block is accepted.
            if (blockset.Count != 0)
            {
                if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                {
                    // Percent limits are compared as plain numbers once spaces and "%" are
                    // stripped, e.g. " 10% " becomes 10.0.
                    tmp_doubleup = Convert.ToDouble(block.thr.uplimit.Trim().Replace("%", ""));
                    tmp_doubledown = Convert.ToDouble(block.thr.downlimit.Trim().Replace("%", ""));
                }
                else if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                {
                    tmp_doubleup = Convert.ToDouble(block.thr.uplimit.Trim().Replace("%", ""));
                }
                else if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win1 || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win2
                    || m_blockSettingfm.m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                {
                    // Integer-limit items may hold a decimal string; it is parsed as double, then
                    // truncated toward zero.
                    tmp_uplimit = (int)Convert.ToDouble(block.thr.uplimit);
                }

                //位置一致性检查
                foreach (Block_Detail blk in blockset)
                {
                    // Only an exact match of all four coordinates counts as a duplicate;
                    // overlapping rectangles pass here.
                    if (blk.sx == block.sx
                        && blk.ex == block.ex
                        && blk.sy == block.sy
                        && blk.ey == block.ey)
                    {
                        GBV.MyMessageBox("Location setting is duplicate", "Boundary Checking", MessageBoxIcon.Error);
                        return false;
                    }
                }

                //阈值设置检查
                int bk_xch = GBV.m_TestItemInfo[m_blockSettingfm.m_RadioIdx].Xch;
                int bk_ych = GBV.m_TestItemInfo[m_blockSettingfm.m_RadioIdx].Ych;

                IsStrict = false;

                // Walks every node in the rectangle, converting 1-based coordinates to 0-based row
                // i and column j.
                for (i = block.sy - 1; i <= block.ey - 1; i++)
                {
                    for (j = block.sx - 1; j <= block.ex - 1; j++)
                    {
                        if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                        {
                            now_doubleup = Convert.ToDouble(m_st.m_Res_NodeInfo[m_blockSettingfm.m_RadioIdx][i * bk_xch + j].thr.uplimit.Trim().Replace("%", ""));
                            now_doubledown = Convert.ToDouble(m_st.m_Res_NodeInfo[m_blockSettingfm.m_RadioIdx][i * bk_xch + j].thr.downlimit.Trim().Replace("%", ""));
                            // IsStrict becomes true once any node inside already has a smaller
                            // limit than the new block (for RawDataMax, a smaller upper or lower
                            // limit).
                            if (now_doubleup < tmp_doubleup || now_doubledown < tmp_doubledown)
                            {
                                IsStrict = true;
                            }
                        }
                        if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                        {
                            now_doubleup = Convert.ToDouble(m_st.m_Res_NodeInfo[m_blockSettingfm.m_RadioIdx][i * bk_xch + j].thr.uplimit.Trim().Replace("%", ""));
                            if (now_doubleup < tmp_doubleup)
                            {
                                IsStrict = true;
                            }
                        }
                        else if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win1 || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win2
                            || m_blockSettingfm.m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                        {
                            now_uplimit = Convert.ToInt32(m_st.m_Res_NodeInfo[m_blockSettingfm.m_RadioIdx][i * bk_xch + j].thr.uplimit);
                            if (now_uplimit < tmp_uplimit)
                            {
                                IsStrict = true;
                            }
                        }
                    }
                }
                // Rejected when no node in the rectangle has a tighter existing limit, e.g. new
                // "10%" over nodes all at "15%"; a single node at "8%" lets it pass.
                if (!IsStrict)
                {
                    GBV.MyMessageBox("Threshold setting is more strict.", "Boundary Checking", MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        private void btn_set_Click(object sender, EventArgs e)
        {
            // Missing or literal "0" coordinates make SET silently do nothing, leaving the dialog
            // open.
            if (tb_x0.Text == "" || tb_y0.Text == "" || tb_x1.Text == "" || tb_y1.Text == "")
                return;
            if (tb_x0.Text == "0" || tb_y0.Text == "0" || tb_x1.Text == "0" || tb_y1.Text == "0")
                return;
            switch (m_blockSettingfm.m_RadioIdx)
            {
                case Enum_KeyName.Uniformity_RxDiff:
                case Enum_KeyName.Uniformity_TxDiff:
                    // RxDiff and TxDiff accept only percentage input here, so GetUIData's
                    // absolute-to-percent conversion is not used for them from this path.
                    if (!tb_max.Text.Contains("%"))
                    {
                        GBV.MyMessageBox("Setting value is not available(it must contain %)", "New block setting", MessageBoxIcon.Warning);
                        return;
                    }
                    break;
            }

            Block_Detail bk = new Block_Detail();
            GetBlockData_fromForm(ref bk);

            // "-1" is the sentinel from GetUIData for a max below, or min above, the reference
            // average.
            if (bk.thr.uplimit == "-1" || bk.thr.downlimit == "-1")
            {
                MessageBox.Show("Setting value is not available", "New block setting", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // Boundary checks run only when adding; a modified block is accepted without them.
            if (m_btn_add)
            {
                if (!CheckBoundary_Add(m_bkfunc.m_BlockInfo[m_blockSettingfm.m_RadioIdx].Partition, bk))
                {
                    return;
                }
                // Second check in BlockProcFunc runs only after the local duplicate and threshold
                // rules pass.
                if (!m_bkfunc.CheckBoundary(m_bkfunc.m_BlockInfo[m_blockSettingfm.m_RadioIdx].Partition, bk, true, m_btn_add, true))
                {
                    return;
                }
            }

            // A new block gets the next index (the current partition count, e.g. 3 blocks give
            // index 3); a modified block keeps its existing index.
            if(m_btn_add)
            {
                //save ctlblock info
                bk._idx = m_bkfunc.m_BlockInfo[m_blockSettingfm.m_RadioIdx].Partition.Count;
            }
            else
                bk._idx = m_blockSettingfm.m_CtlBk._idx;
            // The result reaches the owner only through m_CtlBk, which it reads when ShowForm
            // sends the message.
            m_blockSettingfm.m_CtlBk = bk;

            // Setting _OK before Close is what makes ShowForm notify the owner.
            m_wait_next = status._OK;
            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            m_wait_next = status._CANCEL;
            Close();
        }

        /// <summary>
        /// Shared handler for all three spin bars; the sender decides which text box is stepped.
        /// </summary>
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            VScrollBar vs = sender as VScrollBar;
            double now_value = 0.0;
            if (vs == vScrollBar_max)
            {
                if (tb_max.Text.Contains("%"))
                {
                    now_value = double.Parse(tb_max.Text.Replace("%", string.Empty));
                    // Inverted on purpose so the up arrow (SmallDecrement) raises the value: "10%"
                    // becomes "11%", and the down arrow lowers it.
                    if (e.Type == ScrollEventType.SmallDecrement)
                        now_value += 1;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        now_value -= 1;
                    // Values are clamped at 0, so "0%" stays "0%" on a further down step; other
                    // scroll types rewrite the text unchanged.
                    if (now_value < 0)
                        now_value = 0;
                    tb_max.Text = now_value.ToString() + "%";
                }
                else
                {
                    // Without "%", the value is stepped as a plain number and written back without
                    // a suffix.
                    now_value = double.Parse(tb_max.Text);
                    if (e.Type == ScrollEventType.SmallDecrement)
                        now_value += 1;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        now_value -= 1;
                    if (now_value < 0)
                        now_value = 0;
                    tb_max.Text = now_value.ToString();
                }
            }
            else if (vs == vScrollBar_min)
            {
                if (tb_min.Text.Contains("%"))
                {
                    now_value = double.Parse(tb_min.Text.Replace("%", string.Empty));
                    if (e.Type == ScrollEventType.SmallDecrement)
                        now_value += 1;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        now_value -= 1;
                    if (now_value < 0)
                        now_value = 0;
                    tb_min.Text = now_value.ToString() + "%";
                }
                else
                {
                    now_value = double.Parse(tb_min.Text);
                    if (e.Type == ScrollEventType.SmallDecrement)
                        now_value += 1;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        now_value -= 1;
                    if (now_value < 0)
                        now_value = 0;
                    tb_min.Text = now_value.ToString();
                }
            }
            else
            {
                // Same stepping and clamping for the Thr field, used by items outside the
                // uniformity group.
                if (tb_thr.Text.Contains("%"))
                {
                    now_value = double.Parse(tb_thr.Text.Replace("%", string.Empty));
                    if (e.Type == ScrollEventType.SmallDecrement)
                        now_value += 1;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        now_value -= 1;
                    if (now_value < 0)
                        now_value = 0;
                    tb_thr.Text = now_value.ToString() + "%";
                }
                else
                {
                    now_value = double.Parse(tb_thr.Text);
                    if (e.Type == ScrollEventType.SmallDecrement)
                        now_value += 1;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        now_value -= 1;
                    if (now_value < 0)
                        now_value = 0;
                    tb_thr.Text = now_value.ToString();
                }
            }
        }
    }
}
