/*
 * Builds the settings grid and tab page for one painting test pattern from a spec item, in one of
 * five variants: free drawing, rectangle/line, finger detection, rectangle trajectory and cross
 * trajectory. Every method parses the spec item's Name into an enPaintTestPattern, takes that
 * pattern's grid from DataGridViewArr, and puts the grid on a tab titled with the pattern's Desc()
 * text. The tab goes in either the pen tab control or the finger tab control, and an existing tab
 * with the same title is reused. The method then calls PatternReset and fills one row per visible
 * sub-item of lsDrawingSpec. Last, it turns off column sorting, resumes layout and attaches
 * PaintingSPEC_CellValueChanged, so edits only reach that handler once the grid has been filled.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;
using TalvaVan;
using System.Linq;
using CommonExt;
using ThirdPartyTools;

#endregion

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        /// <summary>
        /// Sets up the free-drawing pattern's grid. The placement is decided by the parsed pattern:
        /// only enPaintTestPattern.Free goes to the pen tab control, and any other parsed value
        /// goes to the finger tab control.
        /// </summary>
        private void FreeDrawing(MultiSenTest_VAR._SPEC_ _item)
        {
#region

            enPaintTestPattern TestSetting;
            // _item.Name must be the exact name of an enPaintTestPattern member, or Enum.Parse
            // throws. The parsed value is the key into DataGridViewArr and picks the tab title.
            TestSetting = (enPaintTestPattern)Enum.Parse(typeof(enPaintTestPattern), _item.Name);
            // DataGridViewArr holds one grid per pattern, so every later step (tab placement, row
            // filling, event hookup) works on the same shared grid instance.
            var SourceDataGridView = DataGridViewArr[TestSetting];
            if (_item.ShowType == enSPECShowType.Combo)
            {
                // A combo-type parent item is passed to NewDataGridViewComboBox before any rows
                // are added, so this happens ahead of the sub-item loop.
                NewDataGridViewComboBox(_item, SourceDataGridView);
            }

            var PatternName = TestSetting.Desc();
            // This page is a candidate only: it is replaced by an existing page with the same
            // title if one is found, and added to a tab control only when no match exists.
            var dynamicTabPage = new TabPage(PatternName);
                        bool IsExistPenTabPage;
            bool IsExistFingerTabPage;
            // The check decides which tab control receives the grid, pen for Free and finger for
            // everything else.
            if (TestSetting== 
                enPaintTestPattern.Free)
            {
                IsExistPenTabPage = false;
                // Tabs are matched by their visible text, which is TestSetting.Desc(), so two
                // patterns with the same description would share one tab.
                foreach (TabPage tp in tabCtl_PenPatternItems.TabPages)
                {
                    if (PatternName.Equals(tp.Text))
                    {
                        //Check if the TabPage is Exist
                        IsExistPenTabPage = true;
                        dynamicTabPage = tp;
                        break;
                    }
                }

                // In WinForms, adding a control that already has a parent moves it, so the shared
                // grid ends up on this page only.
                dynamicTabPage.Controls.Add(SourceDataGridView);
                if (!IsExistPenTabPage)
                {
                    tabCtl_PenPatternItems.TabPages.Add(dynamicTabPage);
                }
            }
            else
            { 
                IsExistFingerTabPage = false;
                // This loop has no break, so if several finger tabs have the same title, the last
                // matching one is used.
                foreach (TabPage tp in tabCtl_FingerPatternItems.TabPages)
                {
                    if (PatternName.Equals(tp.Text))
                    {
                        //Check if the TabPage is Exist
                        IsExistFingerTabPage = true;
                        dynamicTabPage = tp;
                    }
                }

                dynamicTabPage.Controls.Add(SourceDataGridView);
                if (!IsExistFingerTabPage)
                {
                    tabCtl_FingerPatternItems.TabPages.Add(dynamicTabPage);
                }
            }

            // The reset always uses FreeDrawing, whatever pattern was parsed from _item.Name.
            PatternReset(false, enPaintTestPattern.Paint_FreeDrawing);

#endregion

#region add subitem into TabPage DataGridView

            foreach (MultiSenTest_VAR.LineTestSetting item in _item.lsDrawingSpec)
            {
                // Items marked enSPECVisible.INVISIBLE get no row in the grid.
                if (item.Visible == enSPECVisible.INVISIBLE)
                    continue;

                // A row is added for every visible item, including combo items, whose cells are
                // not written in this loop.
                SourceDataGridView.Rows.Add();

                if (item.ShowType == enSPECShowType.Combo)
                    NewDataGridViewComboBox(item, SourceDataGridView);
                else
                {
                    // RowCount is read after Rows.Add, so iRow - 1 is the last row. For example,
                    // after the third visible item RowCount is 3 and row index 2 gets the name in
                    // column 0 and the default value in column 1.
                    int iRow = SourceDataGridView.RowCount;

                    SourceDataGridView[0, iRow - 1].Value = item.Name;
                    SourceDataGridView[1, iRow - 1].Value = item.strDefaultValue;
                }
            }
#endregion

            //Disable Column Sort
            foreach (DataGridViewColumn column in SourceDataGridView.Columns)
            {
                // With sorting off, rows stay in the same order as lsDrawingSpec.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            SourceDataGridView.ResumeLayout();
            // The handler is attached after the rows are filled, so writing the initial names and
            // defaults does not pass through PaintingSPEC_CellValueChanged.
            SourceDataGridView.CellValueChanged += PaintingSPEC_CellValueChanged;
        }
        
        /// <summary>
        /// Sets up the rectangle and line patterns. It also parses the LineSetting entry into
        /// m_lsRectangleLinebuf, resets the tree view selection, and removes the LineGap row for
        /// Rectangle and DigonalLine.
        /// </summary>
        private void Rectangle(MultiSenTest_VAR._SPEC_ _item)
        {
            var testPattern= ((ITS_Studio.UI_GBV.mDev[m_iSelectedDev] as CtrlILIDevice).LocalVariable.PaintTool_Var.g_NowTestPattern);


#region

            enPaintTestPattern TestSetting;
            TestSetting = (enPaintTestPattern)Enum.Parse(typeof(enPaintTestPattern), _item.Name);
            var SourceDataGridView = DataGridViewArr[TestSetting];
            if (_item.ShowType == enSPECShowType.Combo)
            {
                NewDataGridViewComboBox(_item, SourceDataGridView);
            }

            var PatternName = TestSetting.Desc();
            var dynamicTabPage = new TabPage(PatternName);
                        bool IsExistPenTabPage;
            bool IsExistFingerTabPage;
            // HindWidth and DigonalLine go to the pen tab control, and all other parsed patterns,
            // Rectangle included, go to the finger tab control.
            if (TestSetting== 
                enPaintTestPattern.HindWidth|| TestSetting == enPaintTestPattern.DigonalLine)
            {
                IsExistPenTabPage = false;
                foreach (TabPage tp in tabCtl_PenPatternItems.TabPages)
                {
                    if (PatternName.Equals(tp.Text))
                    {
                        //Check if the TabPage is Exist
                        IsExistPenTabPage = true;
                        dynamicTabPage = tp;
                        break;
                    }
                }

                dynamicTabPage.Controls.Add(SourceDataGridView);
                if (!IsExistPenTabPage)
                {
                    tabCtl_PenPatternItems.TabPages.Add(dynamicTabPage);
                }
            }
            else
            { 
                IsExistFingerTabPage = false;
                // As in FreeDrawing, there is no break here, so the last finger tab with a
                // matching title wins.
                foreach (TabPage tp in tabCtl_FingerPatternItems.TabPages)
                {
                    if (PatternName.Equals(tp.Text))
                    {
                        //Check if the TabPage is Exist
                        IsExistFingerTabPage = true;
                        dynamicTabPage = tp;
                    }
                }

                dynamicTabPage.Controls.Add(SourceDataGridView);
                if (!IsExistFingerTabPage)
                {
                    tabCtl_FingerPatternItems.TabPages.Add(dynamicTabPage);
                }
            }

#endregion

            #region
            
            // Takes the first sub-item whose name contains "LineSetting". If there is none, Find
            // returns null and reading strDefaultValue throws.
            string strLinebuf=_item.lsDrawingSpec.Find(x => x.Name.Contains("LineSetting")).strDefaultValue;
            List<string> Linebuf = new List<string>();
            Linebuf.Clear();
            // The default value holds line records separated by ';' with fields separated by ','.
            // A trailing ';' produces an empty last entry, which the loop below skips.
            Linebuf = strLinebuf.Split(';').ToList();

            // m_lsRectangleLinebuf is cleared first, so it holds only the lines from the most
            // recent call.
            m_lsRectangleLinebuf.Clear();
            for (int i = 0; i < Linebuf.Count; i++)
            {
                if (Linebuf[i] != "")
                {                   
                    // The position in the split list is appended as a last field. For "1,2;;3,4"
                    // the entries become "1,2,0" and "3,4,2": the empty middle entry is skipped
                    // but still uses up index 1.
                    Linebuf[i]= Linebuf[i]+string.Format(",{0}",i);
                    // Each record is split into strings and cast to object, so
                    // LineSetting_Rectangle receives the raw text fields followed by the index.
                    m_lsRectangleLinebuf.Add(new LineSetting_Rectangle(Linebuf[i].Split(',').Cast<object>().ToList()));
                }
            }
            #endregion

            #region Start to Paint Rec and Line

            // Nodes[0] requires the tree view to have at least one root node, otherwise indexing
            // throws.
            PaintingTreeView.ExpandAll();
            PaintingTreeView.SelectedNode = PaintingTreeView.Nodes[0];
            // Unlike the other methods, this one resets with the pattern actually parsed from
            // _item.Name.
            PatternReset(false, TestSetting);
#endregion

#region add subitem into TabPage DataGridView

            foreach (MultiSenTest_VAR.LineTestSetting item in _item.lsDrawingSpec)
            {
                if (item.Visible == enSPECVisible.INVISIBLE)
                    continue;

                SourceDataGridView.Rows.Add();

                if (item.ShowType == enSPECShowType.Combo)
                    NewDataGridViewComboBox(item, SourceDataGridView);
                else
                {
                    // DataGridViewArr[TestSetting] is the same grid as SourceDataGridView, so this
                    // is the row count right after Rows.Add.
                    int iRow = DataGridViewArr[TestSetting].RowCount;

                    if (TestSetting == enPaintTestPattern.Rectangle||TestSetting== enPaintTestPattern.DigonalLine)
                    {
                        // For Rectangle and DigonalLine, the LineGap row is added and then removed
                        // right away, so it never appears in those grids. For other patterns it
                        // stays.
                        if (item.Name== "LineGap")
                        {
                            DataGridViewArr[TestSetting].Rows.RemoveAt(iRow-1);
                            continue;
                        }
                    }

                    DataGridViewArr[TestSetting][0, iRow - 1].Value = item.Name;
                    DataGridViewArr[TestSetting][1, iRow - 1].Value = item.strDefaultValue;
                }
            }
#endregion

            //Disable Column Sort
            foreach (DataGridViewColumn column in DataGridViewArr[TestSetting].Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            DataGridViewArr[TestSetting].ResumeLayout();
            DataGridViewArr[TestSetting].CellValueChanged += PaintingSPEC_CellValueChanged;

        }
        /// <summary>
        /// Sets up the finger detection pattern's grid. Unlike the other methods there is no pen
        /// branch: the grid always goes to the finger tab control.
        /// </summary>
        private void FingerDetection(MultiSenTest_VAR._SPEC_ _item)
        {
            var testPattern= ((ITS_Studio.UI_GBV.mDev[m_iSelectedDev] as CtrlILIDevice).LocalVariable.PaintTool_Var.g_NowTestPattern);

#region

            enPaintTestPattern TestSetting;
            TestSetting = (enPaintTestPattern)Enum.Parse(typeof(enPaintTestPattern), _item.Name);
            var SourceDataGridView = DataGridViewArr[TestSetting];
            if (_item.ShowType == enSPECShowType.Combo)
            {
                NewDataGridViewComboBox(_item, SourceDataGridView);
            }

            var PatternName = TestSetting.Desc();
            var dynamicTabPage = new TabPage(PatternName);

            bool IsExistFingerTabPage;

            IsExistFingerTabPage = false;
            // This loop stops at the first finger tab whose title matches.
            foreach (TabPage tp in tabCtl_FingerPatternItems.TabPages)
            {
                if (PatternName.Equals(tp.Text))
                {
                    //Check if the TabPage is Exist
                    IsExistFingerTabPage = true;
                    dynamicTabPage = tp;
                    break;
                }
            }

            dynamicTabPage.Controls.Add(SourceDataGridView);
            if (!IsExistFingerTabPage)
            {
                tabCtl_FingerPatternItems.TabPages.Add(dynamicTabPage);
            }


            // The reset always uses FingerDetection, whatever pattern was parsed from _item.Name.
            PatternReset(false, enPaintTestPattern.Paint_FingerDetection);

#endregion

#region add subitem into TabPage DataGridView

            foreach (MultiSenTest_VAR.LineTestSetting item in _item.lsDrawingSpec)
            {
                if (item.Visible == enSPECVisible.INVISIBLE)
                    continue;

                SourceDataGridView.Rows.Add();

                if (item.ShowType == enSPECShowType.Combo)
                    NewDataGridViewComboBox(item, SourceDataGridView);
                else
                {
                    int iRow = SourceDataGridView.RowCount;

                    SourceDataGridView[0, iRow - 1].Value = item.Name;
                    SourceDataGridView[1, iRow - 1].Value = item.strDefaultValue;
                }
            }
#endregion

            //Disable Column Sort
            foreach (DataGridViewColumn column in SourceDataGridView.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            SourceDataGridView.ResumeLayout();
            SourceDataGridView.CellValueChanged += PaintingSPEC_CellValueChanged;
        }

        /// <summary>
        /// Sets up the rectangle trajectory grid. TrajectoryOfRectangle goes to the pen tab control
        /// and any other parsed pattern goes to the finger tab control, after which the reset and
        /// row filling follow the same steps as FreeDrawing.
        /// </summary>
        private void TrajectoryRectangle(MultiSenTest_VAR._SPEC_ _item)
        {
            var testPattern= ((ITS_Studio.UI_GBV.mDev[m_iSelectedDev] as CtrlILIDevice).LocalVariable.PaintTool_Var.g_NowTestPattern);


#region

            enPaintTestPattern TestSetting;
            TestSetting = (enPaintTestPattern)Enum.Parse(typeof(enPaintTestPattern), _item.Name);
            var SourceDataGridView = DataGridViewArr[TestSetting];
            if (_item.ShowType == enSPECShowType.Combo)
            {
                NewDataGridViewComboBox(_item, SourceDataGridView);
            }

            var PatternName = TestSetting.Desc();
            var dynamicTabPage = new TabPage(PatternName);
            bool IsExistPenTabPage;
            bool IsExistFingerTabPage;
            if (TestSetting == enPaintTestPattern.TrajectoryOfRectangle)
            {
                IsExistPenTabPage = false;
                foreach (TabPage tp in tabCtl_PenPatternItems.TabPages)
                {
                    if (PatternName.Equals(tp.Text))
                    {
                        //Check if the TabPage is Exist
                        IsExistPenTabPage = true;
                        dynamicTabPage = tp;
                        break;
                    }
                }

                dynamicTabPage.Controls.Add(SourceDataGridView);
                if (!IsExistPenTabPage)
                {
                    tabCtl_PenPatternItems.TabPages.Add(dynamicTabPage);
                }
            }
            else
            {
                IsExistFingerTabPage = false;
                // No break here, so among duplicate titles the last matching finger tab is used.
                foreach (TabPage tp in tabCtl_FingerPatternItems.TabPages)
                {
                    if (PatternName.Equals(tp.Text))
                    {
                        //Check if the TabPage is Exist
                        IsExistFingerTabPage = true;
                        dynamicTabPage = tp;
                    }
                }

                dynamicTabPage.Controls.Add(SourceDataGridView);
                if (!IsExistFingerTabPage)
                {
                    tabCtl_FingerPatternItems.TabPages.Add(dynamicTabPage);
                }
            }

            // The reset uses TrajectoryOfRight, not the pattern parsed from _item.Name.
            PatternReset(false, enPaintTestPattern.TrajectoryOfRight);

#endregion

#region add subitem into TabPage DataGridView

            foreach (MultiSenTest_VAR.LineTestSetting item in _item.lsDrawingSpec)
            {
                if (item.Visible == enSPECVisible.INVISIBLE)
                    continue;

                SourceDataGridView.Rows.Add();

                if (item.ShowType == enSPECShowType.Combo)
                    NewDataGridViewComboBox(item, SourceDataGridView);
                else
                {
                    int iRow = SourceDataGridView.RowCount;

                    SourceDataGridView[0, iRow - 1].Value = item.Name;
                    SourceDataGridView[1, iRow - 1].Value = item.strDefaultValue;
                }
            }
#endregion

            //Disable Column Sort
            foreach (DataGridViewColumn column in SourceDataGridView.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            SourceDataGridView.ResumeLayout();
            SourceDataGridView.CellValueChanged += PaintingSPEC_CellValueChanged;
        }

        /// <summary>
        /// Sets up the cross trajectory grid. TrajectoryOfCross is placed on the pen tab control
        /// and any other parsed value on the finger tab control, and the remaining steps match
        /// TrajectoryRectangle.
        /// </summary>
        private void TrajectoryCross(MultiSenTest_VAR._SPEC_ _item)
        {
            var testPattern= ((ITS_Studio.UI_GBV.mDev[m_iSelectedDev] as CtrlILIDevice).LocalVariable.PaintTool_Var.g_NowTestPattern);


#region

            enPaintTestPattern TestSetting;
            TestSetting = (enPaintTestPattern)Enum.Parse(typeof(enPaintTestPattern), _item.Name);
            var SourceDataGridView = DataGridViewArr[TestSetting];
            if (_item.ShowType == enSPECShowType.Combo)
            {
                NewDataGridViewComboBox(_item, SourceDataGridView);
            }

            var PatternName = TestSetting.Desc();
            var dynamicTabPage = new TabPage(PatternName);
                        bool IsExistPenTabPage;
            bool IsExistFingerTabPage;
            if (TestSetting== 
                enPaintTestPattern.TrajectoryOfCross)
            {
                IsExistPenTabPage = false;
                foreach (TabPage tp in tabCtl_PenPatternItems.TabPages)
                {
                    if (PatternName.Equals(tp.Text))
                    {
                        //Check if the TabPage is Exist
                        IsExistPenTabPage = true;
                        dynamicTabPage = tp;
                        break;
                    }
                }

                dynamicTabPage.Controls.Add(SourceDataGridView);
                if (!IsExistPenTabPage)
                {
                    tabCtl_PenPatternItems.TabPages.Add(dynamicTabPage);
                }
            }
            else
            { 
                IsExistFingerTabPage = false;
                // No break here either, so among duplicate titles the last matching finger tab is
                // used.
                foreach (TabPage tp in tabCtl_FingerPatternItems.TabPages)
                {
                    if (PatternName.Equals(tp.Text))
                    {
                        //Check if the TabPage is Exist
                        IsExistFingerTabPage = true;
                        dynamicTabPage = tp;
                    }
                }

                dynamicTabPage.Controls.Add(SourceDataGridView);
                if (!IsExistFingerTabPage)
                {
                    tabCtl_FingerPatternItems.TabPages.Add(dynamicTabPage);
                }
            }

            // The reset uses TrajectoryOfLeft, not the pattern parsed from _item.Name.
            PatternReset(false, enPaintTestPattern.TrajectoryOfLeft);

#endregion

#region add subitem into TabPage DataGridView

            foreach (MultiSenTest_VAR.LineTestSetting item in _item.lsDrawingSpec)
            {
                if (item.Visible == enSPECVisible.INVISIBLE)
                    continue;

                SourceDataGridView.Rows.Add();

                if (item.ShowType == enSPECShowType.Combo)
                    NewDataGridViewComboBox(item, SourceDataGridView);
                else
                {
                    // As in the other methods, the last row (RowCount - 1) is the one just added,
                    // and it receives the item's name and default value.
                    int iRow = SourceDataGridView.RowCount;

                    SourceDataGridView[0, iRow - 1].Value = item.Name;
                    SourceDataGridView[1, iRow - 1].Value = item.strDefaultValue;
                }
            }
#endregion

            //Disable Column Sort
            foreach (DataGridViewColumn column in SourceDataGridView.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            SourceDataGridView.ResumeLayout();
            SourceDataGridView.CellValueChanged += PaintingSPEC_CellValueChanged;
        }
    }
}
