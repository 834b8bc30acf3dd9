/*
 * Edits a chart's Y-axis maximum and minimum, writing them into m_scale only after both parse and
 * the minimum is less than the maximum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LogAnalysisTool_Lib.Func;

namespace LogAnalysisTool_Lib.Forms
{
    /// <summary>
    /// Dialog for the Y-axis range of a chart: index 0 is the maximum, index 1 the minimum.
    /// GetSetting returns the values entered, or the values given when the dialog was cancelled.
    /// </summary>
    public class ChangeYAxisScaleFm : Form
    {
        private int[] m_scale = new int[2];
        private Label lb_min;
        private Label lb_max;
        private TextBox tb_min;
        private TextBox tb_max;
        private Button btn_ok;
        private Button btn_cancel;

        public ChangeYAxisScaleFm(int[] scale)
        {
            InitializeComponent();
            // At most two values are copied; a shorter array leaves the rest 0, e.g. {50} gives
            // max 50, min 0.
            Array.Copy(scale, m_scale, Math.Min(scale.Length, 2));
            tb_max.Text = m_scale[0].ToString();
            tb_min.Text = m_scale[1].ToString();
        }

        public int[] GetSetting()
        {
            return m_scale;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            int min, max;
            // Both boxes must hold whole numbers; a bad entry keeps the dialog open.
            if (!int.TryParse(tb_min.Text.Trim(), out min) || !int.TryParse(tb_max.Text.Trim(), out max))
            {
                MessageBoxEx.Show("Please enter only numbers.", "Y Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            // Equal values are rejected too, e.g. min 10 with max 10.
            if (min >= max)
            {
                MessageBoxEx.Show("Minimum must be less than maximum.", "Y Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            // Written only after validation, so Cancel, which closes through its DialogResult,
            // leaves the given values.
            m_scale[0] = max;
            m_scale[1] = min;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lb_min = new Label();
            this.lb_max = new Label();
            this.tb_min = new TextBox();
            this.tb_max = new TextBox();
            this.btn_ok = new Button();
            this.btn_cancel = new Button();
            this.SuspendLayout();
            this.lb_min.Location = new Point(12, 15);
            this.lb_min.Size = new Size(70, 20);
            this.lb_min.Text = "Minimum";
            this.tb_min.Location = new Point(90, 12);
            this.tb_min.Name = "tb_min";
            this.tb_min.Size = new Size(100, 20);
            this.lb_max.Location = new Point(12, 45);
            this.lb_max.Size = new Size(70, 20);
            this.lb_max.Text = "Maximum";
            this.tb_max.Location = new Point(90, 42);
            this.tb_max.Name = "tb_max";
            this.tb_max.Size = new Size(100, 20);
            this.btn_ok.Location = new Point(30, 80);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new Size(75, 25);
            this.btn_ok.Text = "OK";
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.Location = new Point(115, 80);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(75, 25);
            this.btn_cancel.Text = "Cancel";
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new Size(210, 120);
            this.Controls.AddRange(new Control[] { this.lb_min, this.tb_min, this.lb_max, this.tb_max, this.btn_ok, this.btn_cancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeYAxisScaleFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Y Axis Scale";
            this.ResumeLayout(false);
        }
    }
}
