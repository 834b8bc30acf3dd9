using System.IO;
using System.Windows.Forms;
using CommonExt;

namespace ITS_Studio
{
    /// <summary>
    /// The sensor-test view of the main window: the test items of the loaded profile, the trigger
    /// option and the MP-result button the settings switch on and off.
    /// </summary>
    public class SensorTest_Detail : Form
    {
        public Button btn_ShowMPResult = new Button();
        public DataGridView dgvTestItem = new DataGridView();
        public Label lbTriggerOption = new Label();
        public Label lbTestInfoViewer = new Label();
        public Label lbBarCodeScan = new Label();
        public int SelectedDev;

        public SensorTest_Detail()
        {
            Text = "Sensor Test";
            btn_ShowMPResult.Text = "MP Result";
            btn_ShowMPResult.Dock = DockStyle.Bottom;
            lbTriggerOption.Dock = DockStyle.Top;
            lbTestInfoViewer.Dock = DockStyle.Top;
            lbBarCodeScan.Dock = DockStyle.Top;
            dgvTestItem.Dock = DockStyle.Fill;
            dgvTestItem.AllowUserToAddRows = false;
            dgvTestItem.Columns.Add("Item", "Test Item");
            dgvTestItem.Columns.Add("Result", "Result");
            Controls.Add(dgvTestItem);
            Controls.Add(lbBarCodeScan);
            Controls.Add(lbTestInfoViewer);
            Controls.Add(lbTriggerOption);
            Controls.Add(btn_ShowMPResult);
        }

        public void ChangeTestInfoViewerVisible(bool bVisible)
        {
            lbTestInfoViewer.Visible = bVisible;
        }

        public void ShowBarCodeScanWaterMark(bool bShow)
        {
            lbBarCodeScan.Text = bShow ? "Scan barcode" : "";
        }

        /// <summary>
        /// The profile must stand on disk before the settings are taken from it.
        /// </summary>
        public bool check_and_Update_Profile(string strProfile)
        {
            return File.Exists(strProfile);
        }

        /// <summary>
        /// The sensor test's item table (the tool's DT_SensorTest) and one row per test item the
        /// profile enables, in test order.
        /// </summary>
        public void TestItem_GridInitial()
        {
            UI_GBV.mDev[SelectedDev].m_GBV._SensorTestTool_.TestItem_GridInitial_Core();
            dgvTestItem.Rows.Clear();
            foreach (var item in UI_GBV.mDev[SelectedDev].m_GBV._SensorTestTool_.ArrTestResult)
                if (item.Value.bEnable)
                    dgvTestItem.Rows.Add(item.Key.ToString(), "");
        }

        public void TriggerOptionChange()
        {
            lbTriggerOption.Text = "Trigger: " + UI_GBV.mDev[SelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("OP_Mode", "TriggerOption");
        }
    }

    /// <summary>
    /// The multi-device sensor-test view; with one device the program keeps none.
    /// </summary>
    public class SensorTest_Multi : Form
    {
        public SensorTest_Detail[] fmDetail = new SensorTest_Detail[32];

        public void TestSequenceInit(int iDev)
        {
            if (fmDetail[iDev] != null)
                fmDetail[iDev].TestItem_GridInitial();
        }
    }
}
