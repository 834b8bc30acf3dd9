/*
 * Shows a fixed-size, always-on-top dialog that lists tool names as grid rows, each with a check
 * box. The caller fills the grid with Add_Item_to_Datagridview from a semicolon-separated string,
 * shows the form, then reads Result and ToolFolderName. Closing the form commits any pending cell
 * edit and copies the dialog result into Result, so both values are meant to be read after the
 * dialog has closed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Windows_Download_ITS
{
    /// <summary>
    /// 選擇要下載的工具: 清單來自 "idx_name;" 字串, 勾選結果放在 ToolFolderName.
    /// </summary>
    public class fm_ToolSelection : Form
    {
        /// <summary>
        /// Stays Cancel unless the form closes with DialogResult OK; every other way out, including
        /// the title-bar close button, leaves Cancel.
        /// </summary>
        public DialogResult Result = DialogResult.Cancel;

        private DataGridView dgv_tools;
        private Button btn_ok;
        private Button btn_cancel;

        public fm_ToolSelection(string title)
        {
            this.Text = title;
            this.Icon = Properties.Resources.TPLogo_Light;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.TopMost = true;
            this.ClientSize = new Size(400, 300);

            dgv_tools = new DataGridView();
            dgv_tools.Name = "dgv_tools";
            dgv_tools.Location = new Point(12, 12);
            dgv_tools.Size = new Size(376, 240);
            dgv_tools.AllowUserToAddRows = false;
            dgv_tools.RowHeadersVisible = false;
            dgv_tools.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_tools.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Select", HeaderText = "", FillWeight = 15 });
            dgv_tools.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Tool", HeaderText = "Tool", ReadOnly = true });

            btn_ok = new Button();
            btn_ok.Name = "btn_ok";
            btn_ok.Text = "OK";
            btn_ok.Location = new Point(224, 262);
            btn_ok.Size = new Size(80, 26);
            btn_ok.DialogResult = DialogResult.OK;

            btn_cancel = new Button();
            btn_cancel.Name = "btn_cancel";
            btn_cancel.Text = "Cancel";
            btn_cancel.Location = new Point(308, 262);
            btn_cancel.Size = new Size(80, 26);
            btn_cancel.DialogResult = DialogResult.Cancel;

            this.Controls.AddRange(new Control[] { dgv_tools, btn_ok, btn_cancel });
            this.CancelButton = btn_cancel;
            // EndEdit comes first because a check box the user has just clicked keeps its old
            // Value until the edit is committed, so ToolFolderName would otherwise miss that last
            // click.
            this.FormClosing += (s, e) => { dgv_tools.EndEdit(); Result = DialogResult == DialogResult.OK ? DialogResult.OK : DialogResult.Cancel; };
        }

        /// <summary>
        /// Clears the old rows and adds one unchecked row per name. For example, "a;b;;c;" loses
        /// its trailing semicolon, splits into a, b, an empty piece and c, and skips the empty
        /// piece, giving three rows; an empty string gives no rows.
        /// </summary>
        public void Add_Item_to_Datagridview(string tools)
        {
            dgv_tools.Rows.Clear();
            foreach (string tool in tools.TrimEnd(';').Split(';'))
            {
                if (tool != "")
                    dgv_tools.Rows.Add(false, tool);
            }
        }

        /// <summary>
        /// 勾選的工具, 格式 "idx_name;idx_name;"
        /// </summary>
        public string ToolFolderName
        {
            get
            {
                string names = "";
                foreach (DataGridViewRow row in dgv_tools.Rows)
                {
                    // A cell whose value is not a bool counts as unchecked. Names keep grid order,
                    // so ticking a and c gives "a;c;" with a trailing semicolon, and ticking none
                    // gives an empty string.
                    if (row.Cells["Select"].Value is bool && (bool)row.Cells["Select"].Value)
                        names += row.Cells["Tool"].Value + ";";
                }
                return names;
            }
        }
    }
}
