/*
 * Menu, context-menu and text-box handlers for the data distribution form. The handlers open a
 * chart for one selected log, copy or move the selected log files into the collection folder,
 * re-sort the fail list, rescale the Y axis, check the limit boxes, toggle percentage display and
 * export the percentage grid to CSV. Most of them read the selected list box entry, split it on
 * commas and match its trimmed last part against each log's fn in m_st.m_AllLogs. The dictionary
 * key found this way is then used as the log's file path. m_RadioIdx picks the test item that the
 * chart, checks and export work on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using LogAnalysisTool_Lib.Func;
using LogAnalysisTool_Lib.Forms;


namespace LogAnalysis_Tool.Forms
{
    public partial class DataDistributionFm : Form
    {
        #region windows form
        /// <summary>
        /// Opens a modal chart for the single selected entry of whichever tab is active. It sends
        /// the chart the matched log and the result set chosen by the by-node radio button, and
        /// titles the chart with the log's key.
        /// </summary>
        private void showDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
           

            string _strFileListName;
            if (tabPage.TabPages[tabPage.SelectedIndex].Name == "tabPage_AllFileList")
            {
                _strFileListName = lb_NodeBox.SelectedItem.ToString();
            }
            else
            {
                _strFileListName = list_FailBox.SelectedItem.ToString();
            }
            
            
            string[] tmp = _strFileListName.Split(',');
            string key = "";

            // Three-part entries carry the file name in the third part. Two-part entries, such as
            // "TP[12],   a.log" built by ListFailtoBox, are accepted only from the fail tab. Any
            // other shape, or a two-part entry on the all-files tab, makes the handler return
            // without showing anything.
            if (tmp.Length == 3)
            {
                tmp[2] = tmp[2].TrimStart().TrimEnd();

                // Both sides are trimmed, so the spaces padding each part after the comma do not
                // break the match.
                var tmp_dat = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == tmp[2]);
                key = tmp_dat.Key;
            }
            else if (tmp.Length == 2 && tabPage.TabPages[tabPage.SelectedIndex].Name != "tabPage_AllFileList")
            {
                tmp[1] = tmp[1].TrimStart().TrimEnd();

                var tmp_dat = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == tmp[1]);

                key = tmp_dat.Key;
            }
            else
            {
                return;
            }

            TeeChartShow_Fm teeShow_fm = new TeeChartShow_Fm(m_RadioIdx,m_st.m_AllLogs[key.ToString()], false, false);

            // The by-node radio button picks per-node results; otherwise the per-block results for
            // the same test item are used.
            if (m_Form.rd_bynode.Checked == true)
            {
                teeShow_fm.SetCurData(false, m_st.m_Res_byNode[m_RadioIdx]);
            }
            else
            {
                teeShow_fm.SetCurData(false, m_st.m_Res_byBlock[m_RadioIdx]);
            }

            teeShow_fm.tChart2D.Header.Lines = (new string[] {key});
            teeShow_fm.ShowChart(m_RadioIdx, false);
            teeShow_fm.ShowDialog();
        }

        /// <summary>
        /// Copies every selected file of the active tab into GBV.m_files_collection_path,
        /// overwriting files of the same name. If the folder does not exist, nothing is copied.
        /// Entries that do not split into two or three parts are skipped silently.
        /// </summary>
        private void CtrlCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(GBV.m_files_collection_path)) 
           {
               MessageBoxEx.Show("Path is invalid", "Copy", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
              return;
            }

           ListBox  _lb;
            if (tabPage.TabPages[tabPage.SelectedIndex].Name == "tabPage_AllFileList")
            {
                _lb = lb_NodeBox;
             }
             else
            {
                _lb = list_FailBox;
            }
            


            int selectIdxCount = _lb.SelectedItems.Count;
            for (int i = 0; i < selectIdxCount; i++)
            {
                int idx = _lb.SelectedIndices[i];
                string _strDataInfo = _lb.Items[idx].ToString();
                string key = "";
                string[] tmp = _strDataInfo.Split(',');
                int _tmpADD = tmp.Length;
                if (_tmpADD == 3 || _tmpADD==2)
                {
                    tmp[_tmpADD-1] = tmp[_tmpADD-1].TrimStart().TrimEnd();
                    key = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == tmp[_tmpADD-1]).Key;
                    // Only the file name is kept for the destination, for example "C:\logs\a.txt"
                    // becomes "a.txt". Files with the same name from different folders therefore
                    // overwrite each other in the collection folder.
                    tmp[_tmpADD - 1] = Path.GetFileName(tmp[_tmpADD - 1]);
                    File.Copy(key, Path.Combine(GBV.m_files_collection_path, tmp[_tmpADD - 1]), true);
                }
            }

        }
        /// <summary>
        /// Moves the selected files into the collection folder and removes their entries from both
        /// tabs. Each matched log is also flagged as deleted and as not holding a valid data
        /// format.
        /// </summary>
        private void ctrlXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(GBV.m_files_collection_path))
            {
                MessageBoxEx.Show("Path is invalid", "Copy", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            ListBox _lb, _lbTmp;
            if (tabPage.TabPages[tabPage.SelectedIndex].Name == "tabPage_AllFileList")
            {
                _lb = lb_NodeBox; _lbTmp = list_FailBox;
            }
            else
            {
                _lb = list_FailBox; _lbTmp = lb_NodeBox;
            }

            
            // Entries are not removed inside this loop, because removing items would shift
            // SelectedIndices while they are being read. Moved entries are collected in tmpList
            // and removed afterwards.
            int selectIdxCount = _lb.SelectedItems.Count;
            List<string> tmpList = new List<string>();
            for (int i = 0; i < selectIdxCount; i++)
            {
                int idx = _lb.SelectedIndices[i];
                string _strDataInfo = _lb.Items[idx].ToString();
                string key = "";
                string[] tmp = _strDataInfo.Split(',');
                int _tmpADD = tmp.Length;
                if(_tmpADD==3 || _tmpADD==2)
                {
                    tmp[_tmpADD-1] = tmp[_tmpADD - 1].TrimStart().TrimEnd();

                    key = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == tmp[_tmpADD-1]).Key;

                    // The flags are set even if the file is already gone from disk. Only entries
                    // whose file was actually moved are removed from the lists.
                    m_st.m_AllLogs[key].fileDelete = true;
                    m_st.m_AllLogs[key].data_fmt_ok = false;
                    if (File.Exists(key) == true) 
                    { 
                        tmp[_tmpADD - 1] = Path.GetFileName(tmp[_tmpADD - 1]);
                        
                        // File.Move throws when the destination exists, so an earlier file of the
                        // same name is deleted first.
                        if (File.Exists(Path.Combine(GBV.m_files_collection_path, tmp[_tmpADD - 1])) == true)
                        { 
                            File.Delete(Path.Combine(GBV.m_files_collection_path, tmp[_tmpADD - 1])); 
                        }
                        File.Move(key, Path.Combine(GBV.m_files_collection_path, tmp[_tmpADD - 1]));
                        
                        tmpList.Add(_strDataInfo);
                    }
                }
            }


            // The entry is removed from the current box by its exact text. In the other box, the
            // first item whose text contains this entry's first comma part is removed. For
            // example, moving "TP[3],   x.log" from the fail tab removes the first all-files item
            // that contains "TP[3]".
            foreach (var _tmpStrDataInfo in tmpList)
            {
                _lb.Items.Remove(_tmpStrDataInfo);
                var _strParts = _tmpStrDataInfo.Split(',');
                for (int i = 0; i < _lbTmp.Items.Count; i++)
                {
                    if (_lbTmp.Items[i].ToString().Contains(_strParts[0]) == true)
                    {
                        _lbTmp.Items.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Stores the menu's check state in m_bSortbyIndex and rebuilds the list of the tab that is
        /// showing.
        /// </summary>
        private void sortByIndexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_bSortbyIndex = sortByIndexToolStripMenuItem.Checked;
            if(tabPage.SelectedTab.Name== "tabPage_AllFileList")
            {
                ListFiletoBox();
            }
            else
            {
                ListFailtoBox();
            }
        }

        /// <summary>
        /// Passes the current Y-axis maximum and minimum, truncated to int, to the scale dialog in
        /// [max, min] order. It applies whatever GetSetting returns in the same order.
        /// </summary>
        private void changeTheScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int[] _tmpArr = new int[2];

            _tmpArr[0] = (int)chart_NodePoint.ChartAreas[0].AxisY.Maximum;
            _tmpArr[1] = (int)chart_NodePoint.ChartAreas[0].AxisY.Minimum;

            ChangeYAxisScaleFm _fm_ChangYAxis = new ChangeYAxisScaleFm(_tmpArr);

            _fm_ChangYAxis.ShowDialog();
            _tmpArr = _fm_ChangYAxis.GetSetting();

            chart_NodePoint.ChartAreas[0].AxisY.Maximum = _tmpArr[0];
            chart_NodePoint.ChartAreas[0].AxisY.Minimum = _tmpArr[1];

            
        }


        /// <summary>
        /// Rebuilds the fail list sorted by test point number, ascending or descending according to
        /// chk_descenting. Every item from the last one down to index 1 is taken out and the loop
        /// stops at index 0, so the first item stays in place at the top. Taken-out items that do
        /// not split into exactly two parts are dropped.
        /// </summary>
        public void ListFailtoBox()
        {
            List<KeyValuePair<int, string>> temp = new List<KeyValuePair<int, string>>();
            if (list_FailBox.Items.Count != 0)
            {
                for (int i = list_FailBox.Items.Count - 1; i >= 0; i--)
                {
                    if (i == 0)
                    {
                        break;
                    }
                    
                    string[] tmp = list_FailBox.Items[i].ToString().Split(',');
                    int tpNum = 0;
                    if (tmp.Count() == 2)
                    {
                        // "TP[7]" becomes "7" once the brackets are stripped, so the entry gets
                        // key 7. The number must parse as a short.
                        tpNum = short.Parse(
                            tmp[0].Replace("TP[", "").Replace("]", "")        
                        );
                            
                        // Two fail entries with the same test point number are both kept, each as
                        // its own pair.
                        temp.Add(new KeyValuePair<int, string>(tpNum, tmp[1].Trim()));
                    }
                    list_FailBox.Items.RemoveAt(i);
                }
            }

            List<KeyValuePair<int, string>> tmpStrDataInfo;

            if(m_Form.chk_descenting.Checked==true)
            {
                // OrderBy and OrderByDescending are stable, and temp was filled from the bottom of
                // the list upward. Entries with equal numbers therefore come out in the reverse of
                // their earlier order.
                tmpStrDataInfo = temp.OrderByDescending(key => key.Key).ToList(); 
            }
            else
            {
                tmpStrDataInfo = temp.OrderBy(key => key.Key).ToList();
            }
            

            foreach (var p in tmpStrDataInfo)
            {
                // The output keeps the "TP[n],   name" shape that the other handlers split on
                // commas and trim.
                string S_tmp = String.Format("TP[{0}],   {1}", p.Key, p.Value);
                list_FailBox.Items.Add(S_tmp);
            }
        }


       

        /// <summary>
        /// Keeps m_self_adjusting in step with the menu's check mark.
        /// </summary>
        private void autoSToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            m_self_adjusting = autoSToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Shared TextChanged check for the limit boxes; empty text is allowed while the user is
        /// typing. Writing the reset value raises TextChanged again, but "100" and "0" pass every
        /// check, so it does not repeat.
        /// </summary>
        private void tb_value_TextChanged(object sender, EventArgs e)
        {
            TextBox _tb = (TextBox)sender;

            if (_tb.Text == "") return;

            // Any character other than a digit, a minus sign or a space included, resets
            // tb_maxlimit to 100 and any other box to 0.
            if (Regex.IsMatch(_tb.Text, @"[^0-9]"))
            {
                MessageBoxEx.Show("Please enter only numbers.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                if (_tb.Name == "tb_maxlimit")
                    _tb.Text = "100";
                else
                    _tb.Text = "0";
                return;
            }

            // For these four test items the value must also lie between 0 and 32767. For example,
            // "40000" is reset, and a digit string too long for int fails TryParse and is reset
            // too.
            if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax
                || m_RadioIdx == Enum_KeyName.Uniformity_Win1
                || m_RadioIdx == Enum_KeyName.Uniformity_Win2
                || m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
            {
                int _value;
                if (!int.TryParse(_tb.Text.Trim(), out _value) || _value < 0 || _value > 32767)
                {
                    MessageBoxEx.Show("Please enter 0~32767", "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    
                    if (_tb.Name == "tb_maxlimit")
                        _tb.Text = "100";
                    else
                        _tb.Text = "0";
                    return;
                }
            }
        }

        /// <summary>
        /// Flips percentage display, keeps the menu's check mark in step with it and lets
        /// Avg_Change_Action redraw with the new setting.
        /// </summary>
        private void toolStripMenuItem_percentage_Click(object sender, EventArgs e)
        {
            m_show_percentage = !m_show_percentage;
            toolStripMenuItem_percentage.Checked = m_show_percentage;

            Avg_Change_Action();
        }

        

        /// <summary>
        /// Exports only when percentage display is on and the uniformity raw-data-max item is
        /// selected. Otherwise it shows a warning naming both conditions.
        /// </summary>
        private void outputtxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_show_percentage == true && m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "CSV File|*.csv";
                saveFileDialog.Title = "Save an CSV File";
                saveFileDialog.FileName = "uniformity_rawdata_percentage";
                saveFileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                                

                if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName != "")
                {
                    using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                    {
                        
                        // The file holds two grids of Ych rows by Xch columns, first "Max(%)" then
                        // "Min(%)". Each cell is the first or second comma part of the matching
                        // m_percentage_txt entry, and every row ends with a comma.
                        sw.WriteLine("Max(%),");
                        for (int i = 0; i < GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ych; i++)
                        {
                            string _tmpStrDataInfo="";
                            for (int j = 0; j < GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch; j++)
                            {
                                // Cells are read row by row. With Xch = 4, row 1 and column 2 give
                                // index 2 + 1 * 4 = 6.
                                int _tmpI = j + i * GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch;

                                _tmpStrDataInfo += m_percentage_txt[_tmpI].ToString().Split(',')[0] +",";
                            }
                            sw.WriteLine(_tmpStrDataInfo);
                        }
                        sw.WriteLine("Min(%),");
                        for (int i = 0; i < GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ych; i++)
                        {
                            string _tmpStrDataInfo = "";
                            for (int j = 0; j < GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch; j++)
                            {
                                int _tmpI = j + i * GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch;

                                _tmpStrDataInfo += m_percentage_txt[_tmpI].ToString().Split(',')[1] + ",";
                            }
                            sw.WriteLine(_tmpStrDataInfo);
                        }
                    }
                }
                GBV.MyMessageBox("OK", "Save a log", MessageBoxIcon.Information);
            }
            else
            {
                GBV.MyMessageBox("Please switch to \"show percentage\" status or \"Uniformity RawData page\"\n", "Load Logs", MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// Releases the designer-created components only when disposing is true, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
