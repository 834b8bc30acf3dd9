/*
 * Shows a borderless popup where the user picks a station preset or the profile option for one
 * uniformity key type. The constructor hides the buttons that make no sense for that type. Each
 * station button writes preset threshold strings into the shared GBV.m_blk_thr_def block and then
 * closes the form. The profile button only sets m_is_profile, the one result the form exposes
 * itself. Dragging the panel moves the window, since the form has no border to drag.
 */
using LogAnalysisTool_Lib.Func;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LogAnalysisTool_Lib.Forms
{
    public partial class SelectStationFm : Form
    {
        /// <summary>
        /// Cursor position inside the panel, recorded at left-button press and used by
        /// Panel_MouseMove as the drag anchor.
        /// </summary>
        private int x = 0, y = 0;
        public bool m_is_profile = false;
        private Enum_KeyName m_type = Enum_KeyName.Uniformity_RawDataMax;
        public SelectStationFm(Enum_KeyName type)
        {
            InitializeComponent();
            // The field's initializer is only a default; the constructor's argument always
            // replaces it.
            m_type = type;
            // For RxDiff and TxDiff only ST2 is hidden. For any type other than those and
            // RawDataMax, all four station buttons are hidden, so Profile is the only choice.
            if (m_type == Enum_KeyName.Uniformity_RxDiff || m_type == Enum_KeyName.Uniformity_TxDiff)
            {
                btn_st2.Visible = false;
            }
            else if (m_type != Enum_KeyName.Uniformity_RawDataMax)
            {
                btn_st2.Visible = false;
                btn_st3.Visible = false;
                btn_st4.Visible = false;
                btn_st5.Visible = false;
            }
        }
        private void Panel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Event coordinates are relative to the panel, which moves with the form. Pressed
                // at (10,10) and moved to (15,12), the form shifts by (5,2).
                Location = new Point(Location.X + (e.X - x), Location.Y + (e.Y - y));
            }
        }
        private void Panel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                x = e.X;
                y = e.Y;
            }
        }
        /// <summary>
        /// ST2 is visible only for RawDataMax, so the single branch is the only case that can
        /// change GBV.
        /// </summary>
        private void btn_st2_Click(object sender, EventArgs e)
        {
            if (m_type == Enum_KeyName.Uniformity_RawDataMax)
            {
                GBV.m_blk_thr_def.unimax = "15%";
                GBV.m_blk_thr_def.unimin = "15%";
                GBV.m_blk_thr_def.unimax_e = "20%";
                GBV.m_blk_thr_def.unimin_e = "20%";
            }
            Close();
        }
        private void btn_st3_Click(object sender, EventArgs e)
        {
            if (m_type == Enum_KeyName.Uniformity_RawDataMax)
            {
                GBV.m_blk_thr_def.unimax = "15%";
                GBV.m_blk_thr_def.unimin = "15%";
                GBV.m_blk_thr_def.unimax_e = "20%";
                GBV.m_blk_thr_def.unimin_e = "20%";
            }
            else if (m_type == Enum_KeyName.Uniformity_RxDiff)
            {
                GBV.m_blk_thr_def.rxdiff = "10%";
                GBV.m_blk_thr_def.rxdiff_e = "15%";
            }
            else if (m_type == Enum_KeyName.Uniformity_TxDiff)
            {
                GBV.m_blk_thr_def.txdiff = "10%";
                GBV.m_blk_thr_def.txdiff_e = "15%";
            }
            Close();
        }
        /// <summary>
        /// In every preset the _e value is five points above its base value, e.g. 20% and 25% here.
        /// </summary>
        private void btn_st4_Click(object sender, EventArgs e)
        {
            if (m_type == Enum_KeyName.Uniformity_RawDataMax)
            {
                GBV.m_blk_thr_def.unimax_e = "25%";
                GBV.m_blk_thr_def.unimin_e = "25%";
                GBV.m_blk_thr_def.unimax = "20%";
                GBV.m_blk_thr_def.unimin = "20%";
            }
            else if (m_type == Enum_KeyName.Uniformity_RxDiff)
            {
                GBV.m_blk_thr_def.rxdiff = "10%";
                GBV.m_blk_thr_def.rxdiff_e = "15%";
            }
            else if (m_type == Enum_KeyName.Uniformity_TxDiff)
            {
                GBV.m_blk_thr_def.txdiff = "10%";
                GBV.m_blk_thr_def.txdiff_e = "15%";
            }
            Close();
        }
        private void btn_st5_Click(object sender, EventArgs e)
        {
            if (m_type == Enum_KeyName.Uniformity_RawDataMax)
            {
                GBV.m_blk_thr_def.unimax_e = "30%";
                GBV.m_blk_thr_def.unimin_e = "30%";
                GBV.m_blk_thr_def.unimax = "25%";
                GBV.m_blk_thr_def.unimin = "25%";
            }
            else if (m_type == Enum_KeyName.Uniformity_RxDiff)
            {
                GBV.m_blk_thr_def.rxdiff = "15%";
                GBV.m_blk_thr_def.rxdiff_e = "20%";
            }
            else if (m_type == Enum_KeyName.Uniformity_TxDiff)
            {
                GBV.m_blk_thr_def.txdiff = "15%";
                GBV.m_blk_thr_def.txdiff_e = "20%";
            }
            Close();
        }
        /// <summary>
        /// Leaves the GBV thresholds unchanged; the choice shows up only through m_is_profile.
        /// </summary>
        private void btn_profile_Click(object sender, EventArgs e)
        {
            m_is_profile = true;
            Close();
        }
    }
}
