/*
 * Shows the charge and dump parameters held by a shared FrequencyConvertFunc, for its current
 * series and the chosen noise-scan mode, as hex strings in a one-row grid, with a read-only text
 * giving the formula that turns them into a frequency. The caller passes the FrequencyConvertFunc
 * in, sets a mode with Get_ScanMode and then calls Update_DataSource to rebuild the grid and
 * formula text. Pressing Set commits the edit, parses the cells back into the parameter arrays
 * indexed by m_ictype, runs _GetFreq and closes the dialog. The scan mode decides both which
 * columns exist and which fields are read and written.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LogAnalysisTool_Lib.Func;

namespace LogAnalysis_Tool.Forms
{
    /// <summary>
    /// Frequency Convert Class
    /// </summary>
    public class FrequencyConvertFm : Form
    {
        /// <summary>
        /// Holds the per-series parameter arrays that this dialog reads and writes. Every array
        /// access indexes them by (int)m_ictype.
        /// </summary>
        private FrequencyConvertFunc m_freqCvt;
        /// <summary>
        /// Stays at the enum's default value until Get_ScanMode sets it. FrqData and freq_Update
        /// both branch on it, so it must not change between building the grid and writing it back.
        /// </summary>
        private Enum_NoiseScanMode m_scanmode;

        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private ComboBox cb_choose;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer3;
        private TextBox tb_formula;
        private Button btn_set;
        public DataGridView dgv_short;
        private DataGridView dgv_frq;

        /// <summary>
        /// The grid is built before any scan mode is set, so it first shows the layout for the
        /// enum's default value.
        /// </summary>
        public FrequencyConvertFm(FrequencyConvertFunc freqCvt)
        {
            InitializeComponent();
            // Both grids fill the same panel, so hiding dgv_short leaves dgv_frq as the only
            // visible and editable grid, and every read-back in this class reads dgv_frq.
            dgv_short.Visible = false; dgv_short.Enabled = false;
            dgv_frq.Visible = true; dgv_frq.Enabled = true;
            // This is the combo box's only item, so the box shows it as already chosen.
            cb_choose.Text = "PostIdle to Frequency";
            // This must be assigned before FrqData, which reads m_freqCvt.m_ictype and the
            // parameter arrays.
            m_freqCvt = freqCvt;
            dgv_frq.DataSource = FrqData();
            // Only one data row exists, so row 1 is the grid's blank new-entry row. Greying it
            // marks it as not part of the values.
            dgv_frq.Rows[1].DefaultCellStyle.BackColor = System.Drawing.Color.Gray;


        }
        /// <summary>
        /// Rebuilds the grid and the formula text for the current m_scanmode, so Get_ScanMode must
        /// be called first. Modes other than P4, DeepSleep and Short leave the previous formula
        /// text in place.
        /// </summary>
        public void Update_DataSource()
        {

            // The table is replaced whole, so edits not yet written back are lost and the column
            // count follows the new mode. The grey row colour is set only in the constructor.
            dgv_frq.DataSource = FrqData();



            // For the 29xx branch, charge 0x10, dump 0x10 and postidle 0x20 give 4*32 + 32 + 21 =
            // 181, doubled to 362, and 32000 / 362 ≈ 88.4 kHz.
            if (m_scanmode == Enum_NoiseScanMode.Mutual_SW_Cap)
            {
                // Only the _29xx value takes the else branch. Any other series, including ones
                // FrqData labels "29xx", gets the 30000-based text.
                if (m_freqCvt.m_ictype != FrequencyConvertFunc.series._29xx)
                {
                // For example, charge 0x10, dump 0x10 and postidle 0x20 give 4*32 + 32 + 17 = 177,
                // doubled to 354, and 30000 / 354 ≈ 84.7 kHz.
                tb_formula.Text = "1 Period  Freq : 30000 / ((4 * (charge + dump) + postidle + 17) * 2) kHz\r\n";
                }
                else
                {
                    tb_formula.Text = "1 Period  Freq : 32000 / ((4 * (charge + dump) + postidle + 21) * 2) kHz\r\n";
                }
            }
            else if (m_scanmode == Enum_NoiseScanMode.Self_SW_Cap)
            {

                // For example, outside 29xx, charge 0x08, dump 0x08 and postidle 0x10 give 4*16 +
                // 16 + 27 = 107, doubled to 214, and 30000 / 214 ≈ 140.2 kHz.
                if (m_freqCvt.m_ictype != FrequencyConvertFunc.series._29xx)
                {
                    tb_formula.Text = "1 Period Freq : 30000 / ((4 * (charge + dump) + postidle + 27) * 2) kHz\r\n";
                }
                else
                {
                    tb_formula.Text = "1 Period Freq : 30000 / ((4 * (charge + dump) + postidle + 30) * 2) kHz\r\n";
                }
            }
            else if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
            {

                // With the same values, 4*16 + 16 + 27 = 107, and 30000 / 107 ≈ 280.4 kHz.
                if (m_freqCvt.m_ictype != FrequencyConvertFunc.series._29xx)
                {
                    // Short mode gives the frequency of one sample, so unlike the period formulas
                    // the sum is not doubled.
                    tb_formula.Text = "1 Sample Freq : 30000 / (4 * (charge + dump) + postidle + 27)  kHz\r\n";
                }
                else
                {
                    tb_formula.Text = " 1 Sample Freq : 32000 / (4 * (charge + dump) + postidle + 30)  kHz\r\n";
                }
            }
        }

        /// <summary>
        /// This only stores the mode. Nothing on screen changes until Update_DataSource runs.
        /// </summary>
        public void Get_ScanMode(Enum_NoiseScanMode type)
        {
            m_scanmode = type;
        }

        /// <summary>
        /// Builds a single-row table of hex strings for the current series and scan mode.
        /// </summary>
        private DataTable FrqData()
        {
            // These are set again on every rebuild. With row headers hidden, the Series column is
            // the first visible column.
            dgv_frq.RowHeadersVisible = false;
            dgv_frq.AllowUserToResizeRows = false;

            using (DataTable dt = new DataTable())
            {
                // Column 0 always holds the series label, so parameter values start at cell index
                // 1 in every layout.
                dt.Columns.Add("Series", typeof(string));

                // The column layout fixes the cell indices that the write-back reads. Single-pair
                // modes use cells 1-2, and the others use cells 1-4.
                if (m_scanmode == Enum_NoiseScanMode.Sine || m_scanmode == Enum_NoiseScanMode.Mutual_SW_Cap || m_scanmode == Enum_NoiseScanMode.Self_SW_Cap || m_scanmode == Enum_NoiseScanMode.Pen)
                {
                    // Pen gets this two-column layout, but no branch below fills it, so its value
                    // cells stay empty.
                    dt.Columns.Add("Charge", typeof(string));
                    dt.Columns.Add("Dump", typeof(string));
                }
                else
                {
                    // Every mode not named above gets four columns, but only the three Short_Dump
                    // modes fill them.
                    dt.Columns.Add("Charge1", typeof(string));
                    dt.Columns.Add("Dump1", typeof(string));

                    dt.Columns.Add("Charge2", typeof(string));
                    dt.Columns.Add("Dump2", typeof(string));
                }



                // NewRow follows the columns just added, so dr[3] and dr[4] exist only in the
                // four-column layout.
                DataRow dr = dt.NewRow();

                // Every series other than Lego and 213x, C_30 included, is labelled "29xx".
                if (m_freqCvt.m_ictype == FrequencyConvertFunc.series._Lego)
                {
                    dr[0] = "Lego";
                }
                else if (m_freqCvt.m_ictype == FrequencyConvertFunc.series._213x)
                {
                    dr[0] = "213x";
                }
                else
                {
                    dr[0] = "29xx";
                }

                // Sine shows the same mc_* pair as Mutual_SW_Cap, but freq_Update has no Sine
                // branch, so edits made under Sine are not written back.
                if (m_scanmode == Enum_NoiseScanMode.Sine || m_scanmode == Enum_NoiseScanMode.Mutual_SW_Cap)
                {
                    // X2 pads to at least two hex digits, so 5 is shown as "0x05". The write-back
                    // reads the "0x" prefix as hex, so the shown value reads back unchanged.
                    dr[1] = "0x" + m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].mc_charge.ToString("X2");
                    dr[2] = "0x" + m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].mc_dump.ToString("X2");
                }
                else if (m_scanmode == Enum_NoiseScanMode.Self_SW_Cap)
                {
                    // The Self mode reads the sc_* pair, and freq_Update writes the same two cells
                    // back to the same fields.
                    dr[1] = "0x" + m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].sc_charge.ToString("X2");
                    dr[2] = "0x" + m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].sc_dump.ToString("X2");

                }
                else if (m_scanmode == Enum_NoiseScanMode.Short_Dump || m_scanmode == Enum_NoiseScanMode.Short_Dump1 || m_scanmode == Enum_NoiseScanMode.Short_Dump2)

                {
                    // All three Short_Dump modes show the same m_ShortParas entry. Only Short_Dump
                    // is written back, through short_Update.
                    dr[1] = "0x" + m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].charge1.ToString("X2");
                    dr[2] = "0x" + m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].dump1.ToString("X2");

                    dr[3] = "0x" + m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].charge2.ToString("X2");
                    dr[4] = "0x" + m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].dump2.ToString("X2");
                }

                // This is the only data row, which is why every read-back uses Rows[0].
                dt.Rows.Add(dr);

                return dt;
            }
        }
        /// <summary>
        /// The order matters here. EndEdit commits a cell still in edit mode so its typed text is
        /// read, and the write-back runs before _GetFreq so that call sees the new values.
        /// </summary>
        private void btn_set_Click(object sender, EventArgs e)
        {
            dgv_frq.EndEdit();
            dgv_short.EndEdit();
            freq_Update();
            m_freqCvt._GetFreq();
            // If parsing in freq_Update throws, neither _GetFreq nor Close runs. The dialog stays
            // open, and fields assigned before the failing cell keep their new values.
            this.Close();
        }
        /// <summary>
        /// This reads cells 1-4, so it needs the four-column layout built for Short, Open and Vth.
        /// </summary>
        public void short_Update()
        {
            // A null cell Value makes ToString throw NullReferenceException. A DBNull value gives
            // an empty string, which then fails in Convert.ToInt32.
            DataGridViewTextBoxCell dgvtxtbx = (DataGridViewTextBoxCell)(dgv_frq.Rows[0].Cells[1]);
            String str_tmp = dgvtxtbx.Value.ToString();
            // Text holding "0x" or "0X" is parsed as hex, so "0x1A" becomes 26. Anything else is
            // parsed as decimal, so "26" also becomes 26. Contains, not StartsWith, is used, so
            // the prefix is removed wherever it appears. Non-numeric or empty text throws
            // FormatException. Any fields already assigned in this method keep their new values.
            if (str_tmp.Contains("0x"))
            {
                // The prefix is removed and the rest is parsed in base 16, so "0xFF" becomes 255.
                // Eight hex digits with the top bit set, such as "0xFFFFFFFF", come back negative
                // (-1).
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].charge1 = Convert.ToInt32(str_tmp.Replace("0x", ""), 16);
            }
            else if (str_tmp.Contains("0X"))
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].charge1 = Convert.ToInt32(str_tmp.Replace("0X", ""), 16);
            }
            else
            {
                // Plain text is parsed as decimal, so "1A" throws FormatException, and a value
                // outside the int range throws OverflowException.
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].charge1 = Convert.ToInt32(str_tmp);
            }


            // The second column goes to dump1 under the same parsing rules.
            dgvtxtbx = (DataGridViewTextBoxCell)(dgv_frq.Rows[0].Cells[2]);
            str_tmp = dgvtxtbx.Value.ToString();
            if (str_tmp.Contains("0x"))
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].dump1 = Convert.ToInt32(str_tmp.Replace("0x", ""), 16);
            }
            else if (str_tmp.Contains("0X"))
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].dump1 = Convert.ToInt32(str_tmp.Replace("0X", ""), 16);
            }
            else
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].dump1 = Convert.ToInt32(str_tmp);
            }

            // Cell 3 exists only in the four-column layout. Under a two-column layout this index
            // throws ArgumentOutOfRangeException, so freq_Update calls this method only for
            // Short_Dump.
            dgvtxtbx = (DataGridViewTextBoxCell)(dgv_frq.Rows[0].Cells[3]);
            str_tmp = dgvtxtbx.Value.ToString();
            if (str_tmp.Contains("0x"))
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].charge2 = Convert.ToInt32(str_tmp.Replace("0x", ""), 16);
            }
            else if (str_tmp.Contains("0X"))
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].charge2 = Convert.ToInt32(str_tmp.Replace("0X", ""), 16);
            }
            else
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].charge2 = Convert.ToInt32(str_tmp);
            }
            // The fourth column goes to dump2, the last of the four fields.
            dgvtxtbx = (DataGridViewTextBoxCell)(dgv_frq.Rows[0].Cells[4]);
            str_tmp = dgvtxtbx.Value.ToString();
            if (str_tmp.Contains("0x"))
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].dump2 = Convert.ToInt32(str_tmp.Replace("0x", ""), 16);
            }
            else if (str_tmp.Contains("0X"))
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].dump2 = Convert.ToInt32(str_tmp.Replace("0X", ""), 16);
            }
            else
            {
                m_freqCvt.m_ShortParas[(int)m_freqCvt.m_ictype].dump2 = Convert.ToInt32(str_tmp);
            }
        }
        /// <summary>
        /// Only DeepSleep, P4 and Short write anything back. For None, Peak, Open and Vth the edits
        /// are discarded.
        /// </summary>
        public void freq_Update()
        {

            // DeepSleep maps to the sc_* fields and P4 to the mc_* fields, the same mapping
            // FrqData uses for display.
            if (m_scanmode == Enum_NoiseScanMode.Self_SW_Cap)
            {
                // Cells 1 and 2 map to sc_charge and sc_dump, the same columns FrqData filled for
                // this mode.
                DataGridViewTextBoxCell dgvtxtbx = (DataGridViewTextBoxCell)(dgv_frq.Rows[0].Cells[1]);
                String str_tmp = dgvtxtbx.Value.ToString();
                if (str_tmp.Contains("0x"))
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].sc_charge = Convert.ToInt32(str_tmp.Replace("0x", ""), 16);
                }
                else if (str_tmp.Contains("0X"))
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].sc_charge = Convert.ToInt32(str_tmp.Replace("0X", ""), 16);
                }
                else
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].sc_charge = Convert.ToInt32(str_tmp);
                }


                dgvtxtbx = (DataGridViewTextBoxCell)(dgv_frq.Rows[0].Cells[2]);
                str_tmp = dgvtxtbx.Value.ToString();
                if (str_tmp.Contains("0x"))
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].sc_dump = Convert.ToInt32(str_tmp.Replace("0x", ""), 16);
                }
                else if (str_tmp.Contains("0X"))
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].sc_dump = Convert.ToInt32(str_tmp.Replace("0X", ""), 16);
                }
                else
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].sc_dump = Convert.ToInt32(str_tmp);
                }

            }
            else if (m_scanmode == Enum_NoiseScanMode.Mutual_SW_Cap)
            {
                // Mutual_SW_Cap writes cells 1 and 2 back to the mc_* pair it displayed.
                DataGridViewTextBoxCell dgvtxtbx = (DataGridViewTextBoxCell)(dgv_frq.Rows[0].Cells[1]);
                String str_tmp = dgvtxtbx.Value.ToString();
                if (str_tmp.Contains("0x"))
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].mc_charge = Convert.ToInt32(str_tmp.Replace("0x", ""), 16);
                }
                else if (str_tmp.Contains("0X"))
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].mc_charge = Convert.ToInt32(str_tmp.Replace("0X", ""), 16);
                }
                else
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].mc_charge = Convert.ToInt32(str_tmp);
                }


                dgvtxtbx = (DataGridViewTextBoxCell)(dgv_frq.Rows[0].Cells[2]);
                str_tmp = dgvtxtbx.Value.ToString();
                if (str_tmp.Contains("0x"))
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].mc_dump = Convert.ToInt32(str_tmp.Replace("0x", ""), 16);
                }
                else if (str_tmp.Contains("0X"))
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].mc_dump = Convert.ToInt32(str_tmp.Replace("0X", ""), 16);
                }
                else
                {
                    m_freqCvt.m_FreqParas[(int)m_freqCvt.m_ictype].mc_dump = Convert.ToInt32(str_tmp);
                }

            }
            else if (m_scanmode == Enum_NoiseScanMode.Short_Dump)
            {
                // Short_Dump1 and Short_Dump2 match no branch here, so their displayed values are
                // never stored.
                short_Update();
            }
        }

        private void btn_frq2idle_Click(object sender, EventArgs e)
        {

        }

        private void btn_restore_Click(object sender, EventArgs e)
        {
            dgv_short.Rows[0].Cells[1].Value = 4;
        }

        /// <summary>
        /// components holds designer components that are not controls. The child controls are
        /// disposed by base.Dispose as part of the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed-size dialog: a label and combo box on top, then the two stacked grids,
        /// then the formula box beside the Set button. Only btn_set has a Click handler attached
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer2 = new SplitContainer();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.cb_choose = new ComboBox();
            this.splitContainer1 = new SplitContainer();
            this.dgv_short = new DataGridView();
            this.dgv_frq = new DataGridView();
            this.splitContainer3 = new SplitContainer();
            this.tb_formula = new TextBox();
            this.btn_set = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_short)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_frq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Size = new System.Drawing.Size(541, 175);
            this.splitContainer2.SplitterDistance = 25;
            this.splitContainer2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cb_choose, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(541, 25);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "Display:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cb_choose
            // 
            this.cb_choose.AutoCompleteCustomSource.AddRange(new string[] {
            "PostIdle to Frequency"});
            this.cb_choose.Dock = DockStyle.Fill;
            this.cb_choose.FormattingEnabled = true;
            this.cb_choose.Items.AddRange(new object[] {
            "PostIdle to Frequency"});
            this.cb_choose.Location = new System.Drawing.Point(111, 3);
            this.cb_choose.Name = "cb_choose";
            this.cb_choose.Size = new System.Drawing.Size(427, 25);
            this.cb_choose.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dgv_short);
            this.splitContainer1.Panel1.Controls.Add(this.dgv_frq);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new System.Drawing.Size(541, 146);
            this.splitContainer1.SplitterDistance = 100;
            this.splitContainer1.TabIndex = 0;
            // 
            // dgv_short
            // 
            this.dgv_short.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgv_short.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_short.Dock = DockStyle.Fill;
            this.dgv_short.Location = new System.Drawing.Point(0, 0);
            this.dgv_short.MultiSelect = false;
            this.dgv_short.Name = "dgv_short";
            this.dgv_short.RowTemplate.Height = 24;
            this.dgv_short.Size = new System.Drawing.Size(541, 100);
            this.dgv_short.TabIndex = 1;
            // 
            // dgv_frq
            // 
            this.dgv_frq.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgv_frq.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_frq.Dock = DockStyle.Fill;
            this.dgv_frq.Location = new System.Drawing.Point(0, 0);
            this.dgv_frq.MultiSelect = false;
            this.dgv_frq.Name = "dgv_frq";
            this.dgv_frq.RowTemplate.Height = 24;
            this.dgv_frq.Size = new System.Drawing.Size(541, 100);
            this.dgv_frq.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.tb_formula);
            this.splitContainer3.Panel2.Controls.Add(this.btn_set);
            this.splitContainer3.Size = new System.Drawing.Size(541, 42);
            this.splitContainer3.SplitterDistance = 482;
            this.splitContainer3.TabIndex = 0;
            // 
            // tb_formula
            // 
            this.tb_formula.Dock = DockStyle.Fill;
            this.tb_formula.Location = new System.Drawing.Point(0, 0);
            this.tb_formula.Multiline = true;
            this.tb_formula.Name = "tb_formula";
            this.tb_formula.ReadOnly = true;
            this.tb_formula.Size = new System.Drawing.Size(482, 42);
            this.tb_formula.TabIndex = 0;
            // 
            // btn_set
            // 
            this.btn_set.Dock = DockStyle.Fill;
            this.btn_set.Location = new System.Drawing.Point(0, 0);
            this.btn_set.Name = "btn_set";
            this.btn_set.Size = new System.Drawing.Size(55, 42);
            this.btn_set.TabIndex = 0;
            this.btn_set.Text = "Set";
            this.btn_set.UseVisualStyleBackColor = true;
            this.btn_set.Click += new EventHandler(this.btn_set_Click);
            // 
            // FrequencyConvertFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(541, 175);
            this.Controls.Add(this.splitContainer2);
            this.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrequencyConvertFm";
            this.Text = "Parameters Setting";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_short)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_frq)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
