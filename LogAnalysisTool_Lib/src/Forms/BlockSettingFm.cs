/*
 * Radio buttons choose one test item, whose partitions fill the grid in list order while the color
 * grid paints every node with the number of the partition holding it. Get_StatisticsFunc_Ptr must
 * run first, since the Add, Modify and Station buttons do nothing while m_st or m_ucBlock is null.
 * After an add or modify message, WndProc writes the block into the partition list, rebuilds the
 * node map, and redraws both views. m_GV_RowIdx and m_CtlBk carry the selected partition between
 * the grid, the buttons and that message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LogAnalysisTool_Lib.Func;

namespace LogAnalysisTool_Lib.Forms
{
    /// <summary>
    /// Block layout editor: lists the partitions of the chosen test item, shows them on a map
    /// and adds or modifies one through UC_BlockFm, which reports back with WM_BLOCK_ADD or
    /// WM_BLOCK_MODIFY after leaving the block in m_CtlBk.
    /// </summary>
    public class BlockSettingFm : Form
    {
        /// <summary>
        /// Test item whose layout is shown; every lookup goes through CurrentBlock with this key.
        /// </summary>
        public Enum_KeyName m_RadioIdx = Enum_KeyName.Uniformity_RawDataMax;
        /// <summary>
        /// Last clicked node (1-based x, y) on the map; 0 means none.
        /// </summary>
        public int[] m_click_coord = new int[2];
        /// <summary>
        /// Block handed to UC_BlockFm: Modify and grid clicks point it at a list entry, and WndProc
        /// stores it back on add or modify.
        /// </summary>
        public Block_Detail m_CtlBk = new Block_Detail();
        /// <summary>
        /// Index of the selected partition, which equals its grid row because rows are added in
        /// Partition order.
        /// </summary>
        public int m_GV_RowIdx = 0;

        private StatisticsFunc m_st = null;
        private UC_BlockFm m_ucBlock = null;
        /// <summary>
        /// Items offered as radio buttons, in this order.
        /// </summary>
        private readonly Enum_KeyName[] m_items = new Enum_KeyName[]
        {
            Enum_KeyName.Uniformity_RawDataMax, Enum_KeyName.Uniformity_Win1, Enum_KeyName.Uniformity_Win2,
            Enum_KeyName.Uniformity_TxDiff, Enum_KeyName.Uniformity_RxDiff, Enum_KeyName.MicroOpen_RXDelta
        };

        private FlowLayoutPanel panel_radio;
        private DataGridView GV_Block;
        private Steema.TeeChart.TChart tChart_Block;
        private Steema.TeeChart.Styles.ColorGrid colorGrid_Block;
        private FlowLayoutPanel panel_btn;
        private Button btn_add;
        private Button btn_modify;
        private Button btn_station;
        private SplitContainer splitContainer1;

        public BlockSettingFm()
        {
            InitializeComponent();
            foreach (Enum_KeyName item in m_items)
            {
                RadioButton rd = new RadioButton();
                rd.AutoSize = true;
                rd.Name = item.ToString();
                rd.Text = EnumTool_LAT.GetEnumDescription(item);
                // Checked is set before the handler is attached, so no refresh runs during
                // construction.
                rd.Checked = (item == m_RadioIdx);
                rd.CheckedChanged += new EventHandler(this.rd_CheckedChanged);
                // Buttons in the same panel are grouped by WinForms, so checking one unchecks the
                // others.
                panel_radio.Controls.Add(rd);
            }
        }

        public void Get_StatisticsFunc_Ptr(StatisticsFunc st)
        {
            m_st = st;
            m_ucBlock = new UC_BlockFm(this, m_st.m_Bkfunc, m_st);
        }

        public void MountToForm(Panel inPanel)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            // A Form must stop being top-level before it can be added as a child control.
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;
            inPanel.Controls.Add(this);
            this.Show();
        }

        public void Set_RadioIdx(Enum_KeyName idx)
        {
            m_RadioIdx = idx;
            foreach (Control c in panel_radio.Controls)
            {
                RadioButton rd = c as RadioButton;
                if (rd != null && rd.Name == idx.ToString())
                    rd.Checked = true;
            }
            // The grid and chart are refreshed here as well, because no CheckedChanged fires when
            // the button was already checked.
            m_GV_RowIdx = 0;
            Update_GV_List();
            Tchart_Show();
        }

        public void GV_Column_Composing()
        {
            GV_Block.Columns.Clear();
            GV_Block.Columns.Add("Area", "Area");
            GV_Block.Columns.Add("Start", "Start (X,Y)");
            GV_Block.Columns.Add("End", "End (X,Y)");
            GV_Block.Columns.Add("Max", "Max Threshold");
            GV_Block.Columns.Add("Min", "Min Threshold");
        }

        private BlockInfo CurrentBlock()
        {
            // Returns null until the statistics object is set or while the item has no layout, and
            // every caller then leaves the views empty.
            if (m_st == null || m_st.m_Bkfunc.m_BlockInfo == null || !m_st.m_Bkfunc.m_BlockInfo.ContainsKey(m_RadioIdx))
                return null;
            return m_st.m_Bkfunc.m_BlockInfo[m_RadioIdx];
        }

        public void Update_GV_List()
        {
            // Columns are built on the first refresh only.
            if (GV_Block.Columns.Count == 0)
                GV_Column_Composing();
            GV_Block.Rows.Clear();
            BlockInfo info = CurrentBlock();
            if (info == null)
                return;
            foreach (Block_Detail blk in info.Partition)
            {
                GV_Block.Rows.Add(blk._idx, string.Format("({0},{1})", blk.sx, blk.sy), string.Format("({0},{1})", blk.ex, blk.ey), blk.thr.max_th, blk.thr.min_th);
            }
            // With an empty list, Rows.Count is 0, so no row is selected.
            if (m_GV_RowIdx < GV_Block.Rows.Count)
            {
                GV_Block.Rows[m_GV_RowIdx].Selected = true;
            }
        }

        /// <summary>
        /// Paints each node with the number of the partition that holds it.
        /// </summary>
        public void Tchart_Show()
        {
            colorGrid_Block.Clear();
            BlockInfo info = CurrentBlock();
            if (info == null)
                return;
            // Nodes are 1-based. Example: Xch=3 and Ych=2 add six cells row by row; node (2,1)
            // inside a block spanning (1,1)-(2,1) gets that block's _idx.
            for (int y = 1; y <= info.Ych; y++)
            {
                for (int x = 1; x <= info.Xch; x++)
                {
                    int area = GBV.EmptyBkIdx;
                    foreach (Block_Detail blk in info.Partition)
                    {
                        // The first partition covering the node wins when partitions overlap; a
                        // node covered by none keeps GBV.EmptyBkIdx.
                        if (x >= blk.sx && x <= blk.ex && y >= blk.sy && y <= blk.ey)
                        {
                            area = blk._idx;
                            break;
                        }
                    }
                    // The partition number is the Y value and the node row the Z value, which is
                    // why clicks read XValues and ZValues.
                    colorGrid_Block.Add(x, area, y);
                }
            }
            colorGrid_Block.PaletteMin = 0;
            colorGrid_Block.PaletteStep = 1;
            // One palette step per partition, kept at least 1 so an empty list still has a valid
            // palette.
            colorGrid_Block.PaletteSteps = Math.Max(1, info.Partition.Count);
            tChart_Block.Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            // Both messages are consumed here even when there is no current layout, so they never
            // reach base.WndProc.
            if (m.Msg == (int)WM_MSG.WM_BLOCK_ADD || m.Msg == (int)WM_MSG.WM_BLOCK_MODIFY)
            {
                BlockInfo info = CurrentBlock();
                if (info != null)
                {
                    if (m.Msg == (int)WM_MSG.WM_BLOCK_ADD)
                    {
                        info.Partition.Add(m_CtlBk);
                        // The new block is last, e.g. the fourth partition selects row 3.
                        m_GV_RowIdx = info.Partition.Count - 1;
                    }
                    else if (m_CtlBk._idx >= 0 && m_CtlBk._idx < info.Partition.Count)
                    {
                        info.Partition[m_CtlBk._idx] = m_CtlBk;
                        m_GV_RowIdx = m_CtlBk._idx;
                    }
                    // Node-to-partition data is recomputed so results follow the edited layout.
                    m_st.m_Bkfunc.FillthePartitionMap(m_RadioIdx, ref m_st.m_Res_NodeInfo);
                    Update_GV_List();
                    Tchart_Show();
                }
                return;
            }
            base.WndProc(ref m);
        }

        private void rd_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            // Unchecking the previous button also fires this event, so only the newly checked one
            // proceeds.
            if (rd == null || !rd.Checked)
                return;
            // Name holds the enum's ToString, so parsing it restores the item.
            m_RadioIdx = (Enum_KeyName)Enum.Parse(typeof(Enum_KeyName), rd.Name);
            m_GV_RowIdx = 0;
            Update_GV_List();
            Tchart_Show();
        }

        private void GV_Block_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            BlockInfo info = CurrentBlock();
            if (info == null || e.RowIndex < 0 || e.RowIndex >= info.Partition.Count)
                return;
            m_GV_RowIdx = e.RowIndex;
            // The clicked row's partition becomes the block that Modify will edit.
            m_CtlBk = info.Partition[e.RowIndex];
        }

        private void tChart_Block_ClickSeries(object sender, Steema.TeeChart.Styles.Series s, int valueIndex, MouseEventArgs e)
        {
            // Stores the node under the cursor, 1-based as added in Tchart_Show.
            m_click_coord[0] = (int)colorGrid_Block.XValues[valueIndex];
            m_click_coord[1] = (int)colorGrid_Block.ZValues[valueIndex];
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            if (m_ucBlock == null || !GBV.m_bModify_BlockLayout_En)
                return;
            m_ucBlock.ShowForm(true);
        }

        private void btn_modify_Click(object sender, EventArgs e)
        {
            BlockInfo info = CurrentBlock();
            // Modify needs a selected row inside the current list.
            if (m_ucBlock == null || info == null || !GBV.m_bModify_BlockLayout_En || m_GV_RowIdx >= info.Partition.Count)
                return;
            m_CtlBk = info.Partition[m_GV_RowIdx];
            m_ucBlock.ShowForm(false);
        }

        private void btn_station_Click(object sender, EventArgs e)
        {
            if (m_st == null)
                return;
            SelectStationFm fm = new SelectStationFm(m_RadioIdx);
            // The dialog is modal, so its result is read only after it closes.
            fm.ShowDialog();
            BlockInfo info = CurrentBlock();
            if (fm.m_is_profile)
            {
                // A profile choice updates only thresholds from GBV.m_UsedThr and leaves the
                // layout in place.
                m_st.update_blk_thr_def(GBV.m_UsedThr);
            }
            else if (info != null)
            {
                // A station's defaults give the item a generated layout with its inner and edge limits.
                info.Partition.Clear();
                m_st.m_Bkfunc.set_blk_partition_by_def(m_RadioIdx, ref info);
                m_st.m_Bkfunc.FillthePartitionMap(m_RadioIdx, ref m_st.m_Res_NodeInfo);
            }
            Update_GV_List();
            Tchart_Show();
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.panel_radio = new FlowLayoutPanel();
            this.GV_Block = new DataGridView();
            this.tChart_Block = new Steema.TeeChart.TChart();
            this.colorGrid_Block = new Steema.TeeChart.Styles.ColorGrid();
            this.panel_btn = new FlowLayoutPanel();
            this.btn_add = new Button();
            this.btn_modify = new Button();
            this.btn_station = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.GV_Block)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_radio
            // 
            this.panel_radio.Dock = DockStyle.Top;
            this.panel_radio.Height = 30;
            this.panel_radio.Name = "panel_radio";
            // 
            // GV_Block
            // 
            this.GV_Block.AllowUserToAddRows = false;
            this.GV_Block.AllowUserToDeleteRows = false;
            this.GV_Block.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.GV_Block.Dock = DockStyle.Fill;
            this.GV_Block.Name = "GV_Block";
            this.GV_Block.ReadOnly = true;
            this.GV_Block.RowHeadersVisible = false;
            this.GV_Block.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.GV_Block.CellClick += new DataGridViewCellEventHandler(this.GV_Block_CellClick);
            // 
            // tChart_Block
            // 
            this.tChart_Block.Aspect.View3D = false;
            this.tChart_Block.Dock = DockStyle.Fill;
            this.tChart_Block.Header.Lines = new string[] { "Block Layout" };
            this.tChart_Block.Name = "tChart_Block";
            this.tChart_Block.Series.Add(this.colorGrid_Block);
            this.tChart_Block.ClickSeries += new Steema.TeeChart.TChart.SeriesEventHandler(this.tChart_Block_ClickSeries);
            this.colorGrid_Block.ValueFormat = "0";
            this.colorGrid_Block.UsePaletteMin = true;
            // 
            // buttons
            // 
            this.btn_add.Text = "Add";
            this.btn_add.Name = "btn_add";
            this.btn_add.Click += new EventHandler(this.btn_add_Click);
            this.btn_modify.Text = "Modify";
            this.btn_modify.Name = "btn_modify";
            this.btn_modify.Click += new EventHandler(this.btn_modify_Click);
            this.btn_station.Text = "Station";
            this.btn_station.Name = "btn_station";
            this.btn_station.Click += new EventHandler(this.btn_station_Click);
            this.panel_btn.Dock = DockStyle.Bottom;
            this.panel_btn.Height = 34;
            this.panel_btn.Name = "panel_btn";
            this.panel_btn.Controls.AddRange(new Control[] { this.btn_add, this.btn_modify, this.btn_station });
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.GV_Block);
            this.splitContainer1.Panel1.Controls.Add(this.panel_btn);
            this.splitContainer1.Panel2.Controls.Add(this.tChart_Block);
            this.splitContainer1.SplitterDistance = 380;
            // 
            // BlockSettingFm
            // 
            this.ClientSize = new Size(900, 500);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel_radio);
            this.Name = "BlockSettingFm";
            this.Text = "Block Setting";
            ((System.ComponentModel.ISupportInitialize)(this.GV_Block)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
