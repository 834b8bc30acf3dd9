/*
 * Declares the state the partial SensorTest_Setting form shares across its files: the selected
 * device index, node and page names, handler lookups, child forms, and status flags.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CommonExt;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        private int m_iSelectedDev;
        private string[] strMainNode;
        private List<string> TablePageNameBuff;
        private Dictionary<string, delICFuntion> delTestFuntion;
        private Dictionary<TestItemNameDefine, function> Page_TestFunc;
        /// <summary>
        /// This is the only field created at declaration; the other reference fields start null.
        /// </summary>
        private Dictionary<enPaintTestPattern, DataGridView> DataGridViewArr = new Dictionary<enPaintTestPattern, DataGridView>();
        private SensorTest_RawDataSetting fmRawDataSetting;
        public SensorTest_Detail fmSenTest_Detail;
        public SensorTest_Multi fmSenTest_Multi;
        private bool iChangeFlag;
        private bool m_ui_on_treeview;
        private bool m_bKeepAdjustedData;
        private bool IsSomeErrorSettings;
    }
}
