/*
 * Collects a block's corner coordinates and threshold for the test item selected on the owning
 * BlockSettingFm, in a modal dialog that either prefills a new block or loads the block being
 * modified. ShowForm prepares the fields, shows the dialog, and after it closes sends WM_BLOCK_ADD
 * or WM_BLOCK_MODIFY to the owner's window only if the SET handler finished. That handler
 * validates the text boxes, builds a Block_Detail through GetUIData, runs the boundary checks when
 * adding, and leaves the result in the owner's m_CtlBk before closing. GetUIData turns absolute
 * max/min entries for uniformity items into percentages of the node average. The scroll bars step
 * the threshold fields up or down by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LogAnalysisTool_Lib.Func;

namespace LogAnalysisTool_Lib.Forms
{
    public partial class UC_BlockFm : Form
    {
        /// <summary>
        /// Owner form. Its m_RadioIdx picks the test item, m_click_coord seeds a new block, m_CtlBk
        /// is both the block loaded for modification and the slot the result is written to, and its
        /// Handle receives the result message.
        /// </summary>
        private BlockSettingFm m_blockSettingfm;
        private BlockProcFunc m_bkfunc;
        private StatisticsFunc m_st;

        /// <summary>
        /// True when the current session adds a block. ShowForm sets it before showing the dialog
        /// and btn_set_Click reads it.
        /// </summary>
        private bool m_btn_add;
        /// <summary>
        /// Outcome of the current session: _STANDBY while open, _OK only from a completed SET,
        /// _CANCEL otherwise.
        /// </summary>
        private status m_wait_next;
        public UC_BlockFm(BlockSettingFm blockSetting, BlockProcFunc bk_func, StatisticsFunc st)
        {
            InitializeComponent();
            m_blockSettingfm = blockSetting;
            m_bkfunc = bk_func;
            m_st = st;
            this.TopMost = true;
        }
        /// <summary>
        /// ShowDialog blocks until the form closes, so everything after it runs once the user has
        /// finished. AddNewBlock and ToModifyBlock do not read m_btn_add, so assigning it after
        /// them is harmless.
        /// </summary>
        public void ShowForm(bool btn_add)
        {
            m_wait_next = status._STANDBY;
            if (btn_add)
            {
                AddNewBlock();
            }
            else
            {
                ToModifyBlock();
            }

            m_btn_add = btn_add;
            this.ShowDialog();
            // A close that went through neither button still leaves _STANDBY, which is treated as
            // a cancel.
            if (m_wait_next == status._STANDBY)
                m_wait_next = status._CANCEL;

            if (m_wait_next == status._OK)
            {
                // The message parameters are zero; the block itself travels through the owner's
                // m_CtlBk, which btn_set_Click filled before closing.
                if (m_btn_add)
                {
                    Win32API.SendMessage(m_blockSettingfm.Handle, (int)WM_MSG.WM_BLOCK_ADD, (IntPtr)0, (IntPtr)0);

                }
                else
                {
                    Win32API.SendMessage(m_blockSettingfm.Handle, (int)WM_MSG.WM_BLOCK_MODIFY, (IntPtr)0, (IntPtr)0);
                }


            }
        }
        /// <summary>
        /// The block passed in is discarded and replaced by the one GetUIData builds.
        /// </summary>
        private void GetBlockData_fromForm(ref Block_Detail block)
        {
            block = GetUIData();
        }
        /// <summary>
        /// Coordinates are 1-based. Convert.ToInt32 throws FormatException on non-numeric text, and
        /// btn_set_Click only rules out empty text and "0". For the three uniformity items the
        /// thresholds are expressed relative to the average at the start corner. For every other
        /// item tb_thr is copied without parsing.
        /// </summary>
        private Block_Detail GetUIData()
        {
            Block_Detail tmp_block = new Block_Detail();
            tmp_block.sx = Convert.ToInt32(tb_x0.Text);
            tmp_block.sy = Convert.ToInt32(tb_y0.Text);
            tmp_block.ex = Convert.ToInt32(tb_x1.Text);
            tmp_block.ey = Convert.ToInt32(tb_y1.Text);
            //need to check "%"
            if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax
                || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff
                || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
            {
                int mx_ch = m_bkfunc.m_BlockInfo[m_blockSettingfm.m_RadioIdx].Xch;
                double avg = 0;
                // Zero-based node index of the start corner in a row-major grid Xch nodes wide;
                // with sx=3, sy=2 and Xch=10 it is (2-1)*10+(3-1)=12.
                int tmp = (tmp_block.sy - 1) * mx_ch + (tmp_block.sx - 1);

                // GBV.m_avgtype chooses which result table supplies the average; any value other
                // than the three named ones falls back to the by-log table.
                if (GBV.m_avgtype == AvgType.ByNode)
                {
                    avg = m_st.m_Res_byNode[m_blockSettingfm.m_RadioIdx][tmp].davg;
                }
                else if (GBV.m_avgtype == AvgType.ByBlock)
                {
                    avg = m_st.m_Res_byBlock[m_blockSettingfm.m_RadioIdx][tmp].davg;
                }
                else if (GBV.m_avgtype == AvgType.ByProfile)
                {
                    avg = m_st.m_Res_byProfile[m_blockSettingfm.m_RadioIdx][tmp].davg;
                }
                else
                {
                    avg = m_st.m_Res_byLog[m_blockSettingfm.m_RadioIdx][tmp].davg;
                }

                // A value already holding "%" is stored as typed.
                if (tb_max.Text.Contains("%") == true)
                {

                    tmp_block.thr.max_th = tb_max.Text;
                }
                else
                {

                    // An absolute max below the average yields the "-1" marker, which
                    // btn_set_Click rejects.
                    if (System.Convert.ToDouble(tb_max.Text) < avg)
                    {
                        tmp_block.thr.max_th = "-1";
                    }
                    else
                    {
                        #region V3 Decoupling
                        if (GBV.m_is_v3 == true && GBV.m_have_bk == true)
                        {
                            // Distance from Vref divided by the absolute value of (avg - Vref +
                            // Tolerance), written with a "%" suffix and no rounding.
                            double tmp3 = (System.Convert.ToDouble(tb_max.Text) - GBV.m_V3_Uniform_Thr.Vref)
                                / Math.Abs(avg - GBV.m_V3_Uniform_Thr.Vref + GBV.m_V3_Uniform_Thr.Tolerance);

                            tmp_block.thr.max_th = string.Format("{0}%", tmp3);
                        }
                        else //3.4
                        {
                            // Percent above the average, rounded by GBV.MathRound2: max 120 with
                            // avg 100 gives (120-100)/100*100 = 20, stored as "20%".
                            tmp_block.thr.max_th = string.Format("{0}%",
                            GBV.MathRound2((Convert.ToDouble(tb_max.Text) - avg) / avg * 100));

                        }
                        #endregion
                    }
                }

                #region Adjust Min
                // Only RawDataMax carries a lower threshold.
                if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                {
                    if (tb_min.Text.Contains("%") == true)
                    {
                        tmp_block.thr.min_th = tb_min.Text;
                    }
                    else
                    {//Raw Data Min
                        // An absolute min above the average yields the "-1" marker.
                        if (System.Convert.ToDouble(tb_min.Text) > avg)
                        {
                            tmp_block.thr.min_th = "-1";
                        }
                        else
                        {
                            #region V3 Decoupling
                            if (GBV.m_is_v3 == true && GBV.m_have_bk == true)
                            {
                                // Same formula as the max branch with the sign flipped, so a min
                                // below Vref gives a positive percentage.
                                double tmp3 = (Convert.ToDouble(tb_min.Text) - GBV.m_V3_Uniform_Thr.Vref) /
                                    Math.Abs(avg - GBV.m_V3_Uniform_Thr.Vref + GBV.m_V3_Uniform_Thr.Tolerance) * -1;

                                tmp_block.thr.min_th = string.Format("{0}%", tmp3);
                            }
                            else //3.4
                            {
                                // Percent below the average: min 80 with avg 100 gives
                                // (100-80)/100*100 = 20, stored as "20%".
                                tmp_block.thr.min_th = string.Format("{0}%",
                                GBV.MathRound2(
                                (avg - Convert.ToDouble(tb_min.Text)) / avg * 100));
                            }
                            #endregion
                        }
                    }
                }
                else
                {
                    // Rx/Tx diff blocks have no minimum and store "N/A".
                    tmp_block.thr.min_th = "N/A";
                }
                #endregion
            }
            else
            {
                tmp_block.thr.max_th = tb_thr.Text;
                tmp_block.thr.min_th = "N/A";
            }
            return tmp_block;
        }
        /// <summary>
        /// Seeds the start corner from the owner's last click, using 1,1 when either click
        /// coordinate is zero. It then shows the fields for the selected item with default
        /// thresholds: 20% max and min for RawDataMax, 15% max for Rx/Tx diff, and a single value
        /// of 30 for Win2 or 200 for anything else.
        /// </summary>
        private void AddNewBlock()
        {
            if (m_blockSettingfm.m_click_coord[0] == 0 || m_blockSettingfm.m_click_coord[1] == 0)
            {
                tb_x0.Text = "1";
                tb_y0.Text = "1";
            }
            else
            {
                tb_x0.Text = m_blockSettingfm.m_click_coord[0].ToString();
                tb_y0.Text = m_blockSettingfm.m_click_coord[1].ToString();
            }


            // The dialog is reused, and a Modify before this left the corners disabled.
            tb_x0.Enabled = true;
            tb_x1.Enabled = true;
            tb_y0.Enabled = true;
            tb_y1.Enabled = true;

            // The end corner starts blank, and btn_set_Click refuses empty coordinates, so the
            // user must enter it.
            tb_x1.Text = "";
            tb_y1.Text = "";

            if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
            {
                tb_max.Text = "20%";
                tb_min.Text = "20%";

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
            else if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff
                || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff
                )
            {
                // tb_min is filled but hidden; GetUIData never reads it for these items.
                tb_max.Text = "15%";
                tb_min.Text = "15%";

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
                if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win2)
                {
                    tb_thr.Text = "30";
                }
                else
                {
                    tb_thr.Text = "200";
                }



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
        /// Loads the owner's m_CtlBk and disables all four corner boxes, so a modification can only
        /// change thresholds. Threshold strings are copied as stored, usually already in "%" form
        /// because GetUIData stores percentages for uniformity items. In the Rx/Tx branch tb_min is
        /// not reloaded but stays hidden.
        /// </summary>
        private void ToModifyBlock()
        {
            tb_x0.Enabled = false;
            tb_x1.Enabled = false;
            tb_y0.Enabled = false;
            tb_y1.Enabled = false;

            tb_x0.Text = m_blockSettingfm.m_CtlBk.sx.ToString();
            tb_y0.Text = m_blockSettingfm.m_CtlBk.sy.ToString();
            tb_x1.Text = m_blockSettingfm.m_CtlBk.ex.ToString();
            tb_y1.Text = m_blockSettingfm.m_CtlBk.ey.ToString();


            if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
            {
                tb_max.Text = m_blockSettingfm.m_CtlBk.thr.max_th;
                tb_min.Text = m_blockSettingfm.m_CtlBk.thr.min_th;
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
            else if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff ||
                m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff)
            {
                tb_max.Text = m_blockSettingfm.m_CtlBk.thr.max_th;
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
                tb_thr.Text = m_blockSettingfm.m_CtlBk.thr.max_th;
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
        /// Rejects zero coordinates and reversed corners. Only when the list already holds blocks
        /// does it also reject a rectangle identical to an existing one, and a threshold that
        /// loosens no node. Each failure shows a message box and returns false.
        /// </summary>
        public bool CheckBoundary_Add(List<Block_Detail> blockset, Block_Detail block)
        {
            if (block.sx == 0 || block.ex == 0 || block.sy == 0 || block.ey == 0)
            {
                GBV.MyMessageBox("0 is not allowed", "Boundary Checking", MessageBoxIcon.Error);
                return false;
            }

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


            int _max = 0;
            int _mx = -2;

            double _new_max = 0;
            double _ds_max = 0;

            double _new_min = 0;
            double _ds_min = 0;

            #region Add/modify thread
            if (blockset.Count != 0)
            {
                _max = 0;
                _mx = -2;

                _new_max = 0;
                _ds_max = 0;

                _new_min = 0;
                _ds_min = 0;

                if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                {
                    // Stored thresholds are percentages, so "%" is stripped before parsing; "20%"
                    // becomes 20.
                    _new_max = Convert.ToDouble(block.thr.max_th.Trim().Replace("%", ""));
                    _new_min = Convert.ToDouble(block.thr.min_th.Trim().Replace("%", ""));
                }
                else if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff
                    || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                {
                    _new_max = Convert.ToDouble(block.thr.max_th.Trim().Replace("%", ""));
                }
                else
                {
                    if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win1 ||
                    m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win2 ||
                    m_blockSettingfm.m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                    {
                        // Parsed as double and truncated, so "30.7" becomes 30.
                        _max = (int)Convert.ToDouble(block.thr.max_th);

                    }
                }

                foreach (Block_Detail blk in blockset)
                {
                    // Only an exact match of all four corners counts as a duplicate; overlapping
                    // rectangles pass here.
                    if (blk.sx == block.sx &&
                        blk.ex == block.ex &&
                        blk.sy == block.sy &&
                        blk.ey == block.ey)
                    {//duplicate

                        GBV.MyMessageBox("Location setting is duplicate", "Boundary Checking", MessageBoxIcon.Error);
                        return false;

                    }
                }

                // Grid width for the node lookup below; it comes from GBV.m_TestItemInfo, while
                // GetUIData uses m_bkfunc.m_BlockInfo.
                int ch = GBV.m_TestItemInfo[m_blockSettingfm.m_RadioIdx].Xch;
                int sq = GBV.m_TestItemInfo[m_blockSettingfm.m_RadioIdx].Ych;
                bool _availabe_setting = false;

                // Visits every node in the rectangle with zero-based indices, row-major as y*ch+x.
                for (int y = block.sy - 1; y <= block.ey - 1; y++)
                {
                    for (int x = block.sx - 1; x <= block.ex - 1; x++)
                    {
                        if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                        {
                            _ds_max = Convert.ToDouble(
                                m_st.m_Res_NodeInfo[m_blockSettingfm.m_RadioIdx][y * ch + x].thr.max_th.Trim().Replace("%", ""));

                            _ds_min = Convert.ToDouble(
                                m_st.m_Res_NodeInfo[m_blockSettingfm.m_RadioIdx][y * ch + x].thr.min_th.Trim().Replace("%", ""));

                            // Acceptable as soon as one node's current max or min threshold is
                            // strictly below the new one. With new max 25% and nodes at 20% it
                            // passes; with every node at 30% and min not looser either, it fails.
                            if (_ds_max < _new_max || _ds_min < _new_min)
                            {
                                _availabe_setting = true;//mintue is ok
                            }
                        }
                        else if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff
                            || m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                        {
                            _ds_max = Convert.ToDouble(
                                m_st.m_Res_NodeInfo[m_blockSettingfm.m_RadioIdx][y * ch + x].thr.max_th.Trim().Replace("%", ""));

                            if (_ds_max < _new_max)
                            {
                                _availabe_setting = true;//mintue is ok
                            }
                        }
                        else
                        {
                            if (m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win1 ||
                            m_blockSettingfm.m_RadioIdx == Enum_KeyName.Uniformity_Win2 ||
                            m_blockSettingfm.m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                            {
                                // Node thresholds for these items are parsed as integers, so a
                                // stored value with a decimal point or "%" throws here.
                                _mx = Convert.ToInt32(
                                m_st.m_Res_NodeInfo[m_blockSettingfm.m_RadioIdx][y * ch + x].thr.max_th);

                                if (_mx < _max)
                                {
                                    _availabe_setting = true;//mintue is ok
                                }
                            }

                        }
                    }
                }


                // No node in the rectangle would get a looser threshold.
                if (_availabe_setting == false)
                {
                    GBV.MyMessageBox("Threshold setting is more strict.", "Boundary Checking", MessageBoxIcon.Error);
                    return false;
                }

            }
            #endregion

            return true;
        }

        /// <summary>
        /// Validation runs in a fixed order: empty or "0" coordinates, then the "%" rule for Rx/Tx
        /// diff, then GetUIData's "-1" markers, then, for adds only, both boundary checks. Any
        /// failure returns with the dialog still open and m_wait_next untouched.
        /// </summary>
        private void btn_set_Click(object sender, EventArgs e)
        {

            if (tb_x0.Text == "" || tb_y0.Text == "" ||
                tb_x1.Text == "" || tb_y1.Text == "")
            {
                GBV.MyMessageBox("Setting value are Empty.", "Boundary Checking", MessageBoxIcon.Error);
                return;
            }

            // Only the literal text "0" is caught here; entries such as "00" reach
            // CheckBoundary_Add, which rejects a zero value.
            if (tb_x0.Text == "0" || tb_y0.Text == "0" ||
                tb_x1.Text == "0" || tb_y1.Text == "0")
            {
                GBV.MyMessageBox("Setting value is 0, it is invalid", "Boundary Checking", MessageBoxIcon.Error);
                return;
            }

            switch (m_blockSettingfm.m_RadioIdx)
            {
                case Enum_KeyName.Uniformity_TxDiff:
                case Enum_KeyName.Uniformity_RxDiff:

                    // Absolute values are refused for Rx/Tx diff, so GetUIData's conversion of an
                    // absolute max never runs for these items through this handler.
                    if (tb_max.Text.Contains("%") == false)
                    {
                        GBV.MyMessageBox("Setting value is not available(it must contain %)", "New block setting", MessageBoxIcon.Warning);

                        return;
                    }

                    break;

            }

            Block_Detail block = new Block_Detail();
            GetBlockData_fromForm(ref block);

            #region < 0.01
            // "-1" is GetUIData's marker for an absolute value on the wrong side of the node
            // average.
            if (block.thr.max_th == "-1" || block.thr.min_th == "-1")
            {
                MessageBox.Show("Setting value is not available", "New block setting", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
            #endregion

            if (m_btn_add)
            {
                // The local check runs first and m_bkfunc.CheckBoundary second; a modification
                // skips both.
                if (CheckBoundary_Add(m_bkfunc.m_BlockInfo[m_blockSettingfm.m_RadioIdx].Partition, block) != true)
                {
                    return;
                }


                if (m_bkfunc.CheckBoundary(m_bkfunc.m_BlockInfo[m_blockSettingfm.m_RadioIdx].Partition, block,
                    true, m_btn_add, true) != true)
                {
                    return;
                }


            }


            if (m_btn_add == true)
            {
                // A new block takes the next position, equal to the current partition count; a
                // modified block keeps its original index.
                block._idx = m_bkfunc.m_BlockInfo[m_blockSettingfm.m_RadioIdx].Partition.Count;
            }
            else
            {
                block._idx = m_blockSettingfm.m_CtlBk._idx;
            }

            // The owner reads the block from here after ShowForm sends its message.
            m_blockSettingfm.m_CtlBk = block;
            m_wait_next = status._OK;
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            m_wait_next = status._CANCEL;
            this.Close();
        }

        /// <summary>
        /// An up-arrow click (SmallDecrement) raises the value by one and a down-arrow click
        /// (SmallIncrement) lowers it, clamped at zero, with any "%" suffix kept. Other scroll
        /// event types leave the number unchanged but still rewrite the text. double.Parse throws
        /// on text that is not a number once "%" is removed.
        /// </summary>
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            VScrollBar Sender = sender as VScrollBar;
            double tmp = 0;

            if (Sender == vScrollBar_max)
            {

                if (tb_max.Text.Contains("%") == true)
                {
                    // "20%" with one up-arrow click becomes "21%"; "0%" with a down-arrow click
                    // stays "0%".
                    tmp = double.Parse(tb_max.Text.Replace("%", string.Empty));
                    if (e.Type == ScrollEventType.SmallDecrement)
                        tmp++;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        tmp--;

                    if (tmp < 0)
                    {
                        tmp = 0;
                    }

                    tb_max.Text = tmp.ToString() + "%";
                }
                else
                {
                    tmp = double.Parse(tb_max.Text);
                    if (e.Type == ScrollEventType.SmallDecrement)
                        tmp++;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        tmp--;

                    if (tmp < 0)
                    {
                        tmp = 0;
                    }

                    tb_max.Text = tmp.ToString();
                }
            }
            else if (Sender == vScrollBar_min)
            {

                // Same stepping as the max field, applied to tb_min.
                if (tb_min.Text.Contains("%") == true)
                {
                    tmp = double.Parse(tb_min.Text.Replace("%", string.Empty));
                    if (e.Type == ScrollEventType.SmallDecrement)
                        tmp++;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        tmp--;

                    if (tmp < 0)
                    {
                        tmp = 0;
                    }

                    tb_min.Text = tmp.ToString() + "%";
                }
                else
                {
                    tmp = double.Parse(tb_min.Text);
                    if (e.Type == ScrollEventType.SmallDecrement)
                        tmp++;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        tmp--;

                    if (tmp < 0)
                    {
                        tmp = 0;
                    }

                    tb_min.Text = tmp.ToString();
                }

            }
            else
            {

                // Any sender other than the max and min bars is handled as the threshold bar.
                if (tb_thr.Text.Contains("%") == true)
                {
                    tmp = double.Parse(tb_thr.Text.Replace("%", string.Empty));
                    if (e.Type == ScrollEventType.SmallDecrement)
                        tmp++;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        tmp--;

                    if (tmp < 0)
                    {
                        tmp = 0;
                    }
                    tb_thr.Text = tmp.ToString() + "%";
                }
                else
                {
                    tmp = double.Parse(tb_thr.Text);
                    if (e.Type == ScrollEventType.SmallDecrement)
                        tmp++;
                    else if (e.Type == ScrollEventType.SmallIncrement)
                        tmp--;

                    if (tmp < 0)
                    {
                        tmp = 0;
                    }
                    tb_thr.Text = tmp.ToString();
                }
            }
        }




    }
}
