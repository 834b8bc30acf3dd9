/*
 * Shows the auto-gen open threshold (%) and the uniformity judgement switch for a profile, and
 * writes them back when OK is pressed. The constructor asks SensorTest_AutoGen to read the
 * profile's log-tool threshold and fills the controls from its m_thr_use and m_setting. OK writes
 * the open value, then calls Modify_Open_Thr, then stores the switch. Closing without OK changes
 * nothing.
 */
using System;
using System.Windows.Forms;
using FuncMethodCmd.Tools;

namespace ITS_Studio
{
    /// <summary>
    /// Auto-gen thresholds: the open threshold (%) the log analyzer uses and the uniformity
    /// judgement switch. Opens only when the analyzer setting of the profile can be read.
    /// </summary>
    public class SensorTest_AutoGen_Thr_Setting : Form
    {
        private SensorTest_AutoGen m_AutoGen;
        private NumericUpDown nuOpen = new NumericUpDown();
        private CheckBox chkUniformity = new CheckBox();
        private Button btnOK = new Button();

        public SensorTest_AutoGen_Thr_Setting(ref SensorTest_AutoGen _AutoGen, ref bool bUniformityTest_Item_Mode, string strProfile)
        {
            m_AutoGen = _AutoGen;
            // The caller's ref flag gets the result of this call. The call runs before the
            // controls below read m_thr_use and m_setting.
            bUniformityTest_Item_Mode = m_AutoGen.GetCurrect_LogToolThr(strProfile);
            Text = "Auto Gen. Threshold";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Width = 300;
            Height = 160;
            Controls.Add(new Label { Text = "Open (%)", Left = 10, Top = 14, Width = 80 });
            nuOpen.SetBounds(100, 10, 80, 24);
            nuOpen.Maximum = 100;
            // NumericUpDown throws if Value is outside Minimum (0) to Maximum (100), so the stored
            // value is clamped first. For example, 120 shows as 100 and -5 as 0.
            nuOpen.Value = Math.Max(0, Math.Min(100, m_AutoGen.m_thr_use.open));
            chkUniformity.SetBounds(10, 44, 250, 24);
            chkUniformity.Text = "Uniformity Judgement";
            chkUniformity.Checked = m_AutoGen.m_setting.uniformity_judgement;
            btnOK.SetBounds(100, 80, 80, 26);
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            Controls.Add(nuOpen);
            Controls.Add(chkUniformity);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The open value is stored before Modify_Open_Thr runs, so that call works on the
            // value just entered.
            m_AutoGen.m_thr_use.open = (int)nuOpen.Value;
            m_AutoGen.Modify_Open_Thr();
            m_AutoGen.m_setting.uniformity_judgement = chkUniformity.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
