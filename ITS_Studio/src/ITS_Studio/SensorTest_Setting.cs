/*
 * Backs a Windows Forms dialog for editing sensor test settings. The constructor hides the SPEC
 * tab headers and fills the path-rule combo boxes. It also pairs each report check box with
 * display text and a rule token, lists one entry per monitor, and sets the tooltips.
 * Initial_treeView then checks the device profile version, selects a node under "Test Flow" in the
 * main settings tree, and refreshes the UI from the main settings. PaintingTreeViewReset rebuilds
 * the painting tree and the stuPaintingItemGp array together, so the two always describe the same
 * lines.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CommonExt;
using System.Linq;
using ITS_Studio;
using ThirdPartyTools;
using TalvaVan;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        #region Global value
        /// <summary>
        /// Index into UI_GBV.mDev; Initial_treeView and ReturnDefaultValue read the device at this
        /// index, so it must be set before either runs.
        /// </summary>
        public int SelectedDev
        {
            get
            {
                return m_iSelectedDev;
            }
            set
            {
                m_iSelectedDev = value;
            }
        }
        public LogAnalysisTool_Lib.LogAnlaysisTool_Func m_LATool = new LogAnalysisTool_Lib.LogAnlaysisTool_Func();
        protected DynamicTool MyTool = new DynamicTool();

        private int[] m_Channel_List = new int[3];

        private int iFolderRuleNumber = -1;

        private int iReportRuleNumber = -1;

        /// <summary>
        /// Jagged array: row 0 holds the two folder-rule boxes and row 1 the three file-name-rule
        /// boxes, each index-aligned with the same row of str_ReportText_2DArr and
        /// str_ReportRule_2DArr.
        /// </summary>
        private CheckBox[][] m_cbReport = new CheckBox[2][];

        #region Painting
        private List<LineSetting_Rectangle> m_lsRectangleLinebuf = new List<LineSetting_Rectangle>();

        private List<LineSetting_Cross> m_lsCrossLinebuf = new List<LineSetting_Cross>();

        private string m_PaintLineBuf = "";

        private Mutex mutex_PaintingLineValueChange = new Mutex();

        private string NowParentName = "";
        #endregion

        #region RawData Setting
        private List<KeyValuePair<string, _FlagArg_>> RawDataColor = new List<KeyValuePair<string, _FlagArg_>>();
        #endregion

        private List<MultiSenTest_VAR._SPEC_> publicSPEC = new List<MultiSenTest_VAR._SPEC_>();

        /// <summary>
        /// Rule tokens per check box, e.g. row 1 index 2 is "{Barcode}" for cbReportBarcode; same
        /// shape as m_cbReport.
        /// </summary>
        private string[][] str_ReportRule_2DArr = new string[2][];

        private string[][] str_ReportText_2DArr = new string[2][];
        private string strReportPath = "";
        private string strAutoGenPath = "";

        #endregion

        #region Subform

        /// <summary>
        /// One-element placeholder; PaintingTreeViewReset replaces it with an array sized to the
        /// chosen pattern's enum.
        /// </summary>
        private stuPaintingItemGroup[] stuPaintingItemGp = new stuPaintingItemGroup[1];
        private Sunny.UI.UIPage MyUIPage = new Sunny.UI.UIPage();
        private string ErrorSettingsReason = "";
        #endregion

        public SensorTest_Setting()
        {
            InitializeComponent();
            // Flat buttons with a fixed size of height 1 shrink the tab headers to a one-pixel
            // strip, so the visible headers no longer serve for switching SPEC pages.
            tbSPEC_Settings.Appearance = TabAppearance.FlatButtons;
            tbSPEC_Settings.ItemSize = new Size(0, 1);
            tbSPEC_Settings.SizeMode = TabSizeMode.Fixed;

            // Captures each tab page's text into TablePageNameBuff while all pages are still
            // present.
            BuildupTablePageBuff(ref TablePageNameBuff);

            //Path Rule
            cb_autogen_path_rule.SelectedIndexChanged -= PathRule_SelectedIndexChanged;
            cb_autogen_path_rule.Items.Clear();
            cb_autogen_path_rule.Items.AddRange(new object[] {
            enReportPathRule.Absolute_Path.Desc(),
             enReportPathRule.Relative_Path.Desc()
            });
            cbAbsoluteRelativePath.Items.Clear();
            cbAbsoluteRelativePath.Items.AddRange(new object[] {
            enReportPathRule.Absolute_Path.Desc(),
             enReportPathRule.Relative_Path.Desc()
            });
            // The handler is attached again only after both combos are refilled, so clearing and
            // adding items above does not run PathRule_SelectedIndexChanged.
            cb_autogen_path_rule.SelectedIndexChanged += PathRule_SelectedIndexChanged;

            #region Report checkbox control        
            // Snapshot of the top-level node texts; Initial_treeView finds the "Test Flow"
            // position by matching against this array.
            strMainNode = new string[treeView_MainSettings.Nodes.Count];
            for (int i = 0; i < treeView_MainSettings.Nodes.Count; i++)
            {
                strMainNode[i] = treeView_MainSettings.Nodes[i].Text;
            }
            cbAbsoluteRelativePath.SelectedItem = enReportPathRule.Absolute_Path.Desc();

            // Row 0: directory-creation rules.
            int iop = 0;
            m_cbReport[iop] = new CheckBox[2];
            m_cbReport[iop][0] = this.cbReportFile_1;
            m_cbReport[iop][1] = this.cbReportFile_2;

            str_ReportText_2DArr[iop] = new string[2];
            str_ReportText_2DArr[iop][0] = "Create Date Directory ( yyyy_mm_DD )";
            str_ReportText_2DArr[iop][1] = "Create Result Directory ( OK/NG )";
            str_ReportRule_2DArr[iop] = new string[2];
            str_ReportRule_2DArr[iop][0] = "{yyyy_mm_DD}";
            str_ReportRule_2DArr[iop][1] = "{OK/NG}";
            // The text array's length drives the loop, so each row needs at least as many check
            // boxes as texts.
            for (int j = 0; j < str_ReportText_2DArr[iop].Length; j++)
            {
                m_cbReport[iop][j].Text = str_ReportText_2DArr[iop][j];
            }

            // Row 1: file-name rules.
            iop = 1;
            //报表指定重命名规则
            m_cbReport[iop] = new CheckBox[3];
            m_cbReport[iop][0] = this.cbReportTime;
            m_cbReport[iop][1] = this.cbReportResult;
            m_cbReport[iop][2] = this.cbReportBarcode;

            str_ReportText_2DArr[iop] = new string[3];
            str_ReportText_2DArr[iop][0] = "File Name With Time (DateTime)";
            str_ReportText_2DArr[iop][1] = "File Name With Result (Result)";
            str_ReportText_2DArr[iop][2] = "File Name With Barcode (Barcode)";

            str_ReportRule_2DArr[iop] = new string[3];
            str_ReportRule_2DArr[iop][0] = "{Date:yyyyMMdd_HHmmss}";
            str_ReportRule_2DArr[iop][1] = "{Result:OK_NG}";
            str_ReportRule_2DArr[iop][2] = "{Barcode}";
            for (int j = 0; j < str_ReportText_2DArr[iop].Length; j++)
            {
                m_cbReport[iop][j].Text = str_ReportText_2DArr[iop][j];
            }
            #endregion

            // Starts the painting tree with the rectangle layout.
            PaintingTreeViewReset(enPaintTestPattern.Rectangle1_1);

            SubscribePage_TestFunc();
            FillTestitemDelgate();

            int ScreenCount = GetScreenCnt;

            // Removes from both combos in step while cb_monitor_num has items, so
            // cb_short_monitor_num must hold at least as many items or RemoveAt(0) throws.
            while (cb_monitor_num.Items.Count != 0)
            {
                cb_monitor_num.Items.RemoveAt(0);
                cb_short_monitor_num.Items.RemoveAt(0);
            }
            // Entries are 1-based: with 2 screens both combos list 1 and 2.
            for (int i = 0; i < ScreenCount; i++)
            {
                cb_monitor_num.Items.Add(i + 1);
                cb_short_monitor_num.Items.Add(i + 1);
            }

            uiToolTip1.SetToolTip(this.lbTestFailStop, "單一測項Fail時就會停止。", "TestFailStop", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbToolStart_AutoTest, "(只支援OP Mode) Tool開啟後自動執行測試。", "ToolStart_AutoTest", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbToolStart_I2CDetect, "(只支援OP Mode)(只支援Bridge Board) Tool開啟後偵測I2C Bus是否資料。", "I2CDetect", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbOPModeReadMPResult, "是否顯示Read MP Result按鈕。", "Show MP Result", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbTestAllDone_FailStop, "全部測完後， 如果為Fail時，彈出Fail視窗。", "TestAllDone_FailStop", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbTestAllDone_FailClose, "全部測完後，如果為Fail時，Tool自動關閉。", "TestAllDone_FailClose", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbTestAllDone_PassClose, "全部測完後，如果為Pass時，Tool自動關閉。", "TestAllDone_PassClose", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbTestFinishPwrDown, "全部測完後，Bridge斷電。", "TestFinishPwrDown", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbBarcodeWaitForTest, "Barcode刷完後，會跳出對話視窗等待使用者按下確定。", "BarcodeWaitForTest", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbShowTestDetailInfo, "是否顯示測試詳細訊息，包含TestItem / SPEC / Status...。", "Show Test Detail Info", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbShowTestInfoViewer, "是否顯示Test List View。", "Show Test Info Viewer", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbShowTestErrorCode, "是否顯示Test Error Code。", "Show Test Error Code", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbShowBarcodeScanWaterMark, "是否顯示Bar Code Scan區域的Water Mark。", "Show Barcode Scan Water Mark", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbShowICProductionInfo, "是否在Log內顯示IC Production。", "Show IC Production Info", 57366, 32, Sunny.UI.UIColor.Orange);
            uiToolTip1.SetToolTip(this.lbShowOPHint, "是否顯示提示放開手的視窗。", "Show Warning Box", 57366, 32, Sunny.UI.UIColor.Orange);

            // Both ID boxes share the same KeyPress filter.
            txt_CustomID.KeyPress += txt_Judge;
            txt_FWID.KeyPress += txt_Judge;
            // Adds every enPatternType value by name, in the order EnumToList returns.
            foreach (var testpa in ThirdPartyTools.EnumTool.EnumToList<enPatternType>())
            {
                cb_PatternType.Items.Add(testpa.ToString());
            }
        }

        /// <summary>
        /// Disables the form while the tree is rebuilt and the selection changes, and re-enables it
        /// only after UpdateUI_FromMainSetting returns; an exception in between leaves the form
        /// disabled.
        /// </summary>
        public void Initial_treeView(object inSeletIndex)
        {
            this.Enabled = false;
            Initialize_TestFlow_treeView();   //refresh test flow tree view
            treeView_MainSettings.ExpandAll();

            string getVersion = ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV._SensorTestTool_.GetMainSetValue("System", "ProfileVersion");
            string strNodeKey = "Test Flow";
            // FindIndex returns -1 when no top node reads "Test Flow", and Nodes[-1] below would
            // throw, so that node must exist.
            int MainIndex = Array.FindIndex(strMainNode, s => s.Equals(strNodeKey));
            // Any difference in the version string counts as a mismatch; the warning is shown and
            // the second child of "Test Flow" is selected instead of the requested node.
            if (getVersion != VersionInfo.ProfileVersion.ToString())
            {
                string strHint = "";
                if (StaticVar.g_Lang == enLangTable.LANG_TRADITIONAL_CHINESE)
                {
                    strHint = string.Format("Profile version is incompatible!\r\nTool is V{0}\r\nINI is V{1}\r\nPlease click Load Panelinfo!", VersionInfo.ProfileVersion, getVersion);
                }
                else
                {
                    strHint = string.Format("Profile版本不相符!\r\n軟體工具是 V{0}\r\n檔案是 V{1}\r\n請執行 Load Panel Info", VersionInfo.ProfileVersion, getVersion);
                }
                MyUIPage.ShowWarningDialog(strHint, false);
                treeView_MainSettings.SelectedNode = (treeView_MainSettings.Nodes[MainIndex].Nodes[1]);
            }
            else
            {
                // Matches node Name keys, not Text, among direct children only; treeNodes[0]
                // throws if inSeletIndex.ToString() matches no child.
                TreeNode[] treeNodes = treeView_MainSettings.Nodes[MainIndex].Nodes.Find(inSeletIndex.ToString(), false);
                treeView_MainSettings.SelectedNode = (treeNodes[0]);
            }
            UpdateUI_FromMainSetting();
            this.Enabled = true;
        }

        /// <summary>
        /// Finds the first SPEC entry whose Name contains strPattern as a substring, and then its
        /// first drawing spec whose Name contains strKey. A null or empty Name from the first
        /// search is treated as no match and returns strDefault. A strKey that matches no drawing
        /// spec is not guarded here.
        /// </summary>
        private string ReturnDefaultValue(TestItemNameDefine _TestItemNameDefine, string strPattern, string strKey, string strDefault)
        {
            CommonExt.MultiSenTest_VAR._SPEC_ mySpec = ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV._SensorTestTool_.ArrTestResult[_TestItemNameDefine].SPEC.Find(x => x.Name.Contains(strPattern));
            if (string.IsNullOrEmpty(mySpec.Name))
                return strDefault;

            return mySpec.lsDrawingSpec.Find(x => x.Name.Contains(strKey)).strDefaultValue;
        }

        #region Toggle Page
        /// <summary>
        /// Assigns a fresh list through the ref parameter, discarding any earlier contents, then
        /// appends each tab page's Text in tab order.
        /// </summary>
        private void BuildupTablePageBuff(ref List<string> TablePageNameBuff)
        {
            TablePageNameBuff = new List<string>();

            foreach (TabPage tableitem in this.tbSPEC_Settings.TabPages)
            {
                TablePageNameBuff.Add(tableitem.Text);
            }
        }
        /// <summary>
        /// Hides the tree during the rebuild and recreates a single Main root with one checked
        /// child per item. Both rectangle patterns use one child per enRectangle value, and both
        /// cross patterns use one child per enCross value. Any other Type leaves only the Main root
        /// and keeps the previous stuPaintingItemGp array.
        /// </summary>
        private void PaintingTreeViewReset(enPaintTestPattern Type)
        {
            PaintingTreeView.Visible = false;
            PaintingTreeView.Nodes.Clear();
            PaintingTreeView.Nodes.Add(enPaintingNodeName.Main.Desc());

            int item_counter = 0;
            switch (Type)
            {
                case enPaintTestPattern.Rectangle1_1:
                case enPaintTestPattern.Rectangle4_4:
                    // Sizing the array to the enum's value count keeps item_counter within bounds
                    // while iterating that same enum.
                    stuPaintingItemGp = new stuPaintingItemGroup[Enum.GetValues(typeof(enRectangle)).Length];
                    foreach (var rectangleitem in ThirdPartyTools.EnumTool.EnumToList<enRectangle>())
                    {
                        stuPaintingItemGp[item_counter].ItemTreeNode = new TreeNode();
                        stuPaintingItemGp[item_counter].ItemTreeNode.Checked = true;
                        // Node text is the value's Desc() plus a trailing space.
                        stuPaintingItemGp[item_counter].ItemTreeNode.Text = rectangleitem.Desc() + " ";
                        // Only rectangle line lists are created here; lsCrossLineSetting is not
                        // initialized for these items.
                        stuPaintingItemGp[item_counter].lsRectLineSetting = new List<LineSetting_Rectangle>();
                        PaintingTreeView.Nodes[0].Nodes.Add(stuPaintingItemGp[item_counter].ItemTreeNode);
                        item_counter++;
                    }
                    break;
                case enPaintTestPattern.Cross1_2:
                case enPaintTestPattern.Cross4_11:
                    stuPaintingItemGp = new stuPaintingItemGroup[Enum.GetValues(typeof(enCross)).Length];
                    // Cross lines are named by position, not by enum value: the third enCross
                    // value becomes "Line_3".
                    int LineCounter = 1;
                    foreach (var crossitem in ThirdPartyTools.EnumTool.EnumToList<enCross>())
                    {
                        stuPaintingItemGp[item_counter].ItemTreeNode = new TreeNode();
                        stuPaintingItemGp[item_counter].ItemTreeNode.Checked = true;
                        stuPaintingItemGp[item_counter].ItemTreeNode.Text = string.Format("Line_{0}", LineCounter++);  //Line_1 Line_2
                        stuPaintingItemGp[item_counter].lsCrossLineSetting = new List<LineSetting_Cross>();
                        PaintingTreeView.Nodes[0].Nodes.Add(stuPaintingItemGp[item_counter].ItemTreeNode);
                        item_counter++;
                    }
                    break;
            }
            // Expands every node before showing the tree again, so all line items are visible at
            // once.
            PaintingTreeView.ExpandAll();
            PaintingTreeView.Visible = true;
        }
        #endregion
    }
}
