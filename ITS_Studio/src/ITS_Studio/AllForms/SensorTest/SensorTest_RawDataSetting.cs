using System.Drawing;
using System.Windows.Forms;
using LogAnalysisTool_Lib;

namespace ITS_Studio
{
    /// <summary>
    /// The uniformity / micro-open editor page: the log-analysis library's block-layout screen,
    /// loaded from the profile and opened on the test item named by FormLoad_KeyWord; the checked
    /// settings are written back to the profile by ConformCheckedBuffFunc.
    /// </summary>
    public class SensorTest_RawDataSetting : Form
    {
        public enum Uniformity_Item
        {
            Uniformity_RawData,
            MicroOpen
        }

        private string m_strProfile;
        private int m_iSelectedDev;
        private LogAnlaysisTool_Func m_LATool;
        private Panel panBlockSetting = new Panel();
        private Uniformity_Item m_Item;
        public string strErrMsg = "";

        public SensorTest_RawDataSetting(string strProfile, int iSelectedDev, LogAnlaysisTool_Func LATool)
        {
            m_strProfile = strProfile;
            m_iSelectedDev = iSelectedDev;
            m_LATool = LATool;
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(1000, 600);
            panBlockSetting.Dock = DockStyle.Fill;
            Controls.Add(panBlockSetting);
            // The library keeps the editors' unsaved edits (the uniformity and micro-open pages
            // share it); it reads the profile anew only when another profile is opened.
            if (LogAnalysisTool_Lib.Func.GBV.m_PF_Thr.file == m_strProfile || m_LATool.Lib_Init(m_strProfile, out strErrMsg))
                m_LATool.Mount_BlockLayoutUI(panBlockSetting);
        }

        public Uniformity_Item FormLoad_KeyWord
        {
            get { return m_Item; }
            set
            {
                m_Item = value;
                m_LATool.Set_TestItem(m_Item == Uniformity_Item.MicroOpen ? "MicroOpen" : "Uniformity");
            }
        }

        public Size GetFormActualSize()
        {
            return Size;
        }

        /// <summary>
        /// Writes the edited block layout and test-item specs into the profile.
        /// </summary>
        public bool ConformCheckedBuffFunc()
        {
            CommonExt.Panel_Info info = UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo;
            strErrMsg = "";
            return m_LATool.Write_TestItem_Spec_toProfile(m_strProfile, info.iAA_X, info.iAA_Y, ref strErrMsg);
        }

        public void Dispose_LATool_Panel()
        {
            panBlockSetting.Controls.Clear();
        }
    }
}
