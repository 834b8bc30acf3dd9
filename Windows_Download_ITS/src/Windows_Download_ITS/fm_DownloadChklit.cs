/*
 * Lists download items in a grid, with a checkbox, name, size in KB, whether the item's files
 * exist on disk, and a hint; it is meant to be embedded inside another control. GetDownloadList
 * adds rows in Download_List order, so a row index equals the list index used by
 * get_download_status and update_file_exist_info. Existence comes from check_file_exists, which
 * reads each item's chk_files.
 */
using System.IO;
using System.Windows.Forms;
using Windows_Download_ITS.Fun;

namespace Windows_Download_ITS
{
    /// <summary>
    /// ITS 附加檔下載清單: 勾選要下載的項目, 顯示大小、說明與檔案是否存在.
    /// </summary>
    public class fm_DownloadChklit : Form
    {
        private DataGridView dgv_list;

        public fm_DownloadChklit()
        {
            dgv_list = new DataGridView();
            dgv_list.Name = "dgv_list";
            dgv_list.Dock = DockStyle.Fill;
            dgv_list.AllowUserToAddRows = false;
            dgv_list.RowHeadersVisible = false;
            dgv_list.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_list.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Download", HeaderText = "", FillWeight = 10 });
            dgv_list.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Name", HeaderText = "Name", ReadOnly = true, FillWeight = 35 });
            dgv_list.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Size", HeaderText = "Size (KB)", ReadOnly = true, FillWeight = 15 });
            dgv_list.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Exist", HeaderText = "Exist", ReadOnly = true, FillWeight = 10 });
            dgv_list.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Hint", HeaderText = "Hint", ReadOnly = true, FillWeight = 30 });
            this.Controls.Add(dgv_list);
        }

        /// <summary>
        /// TopLevel must be false before the form is added to another control's Controls, because
        /// WinForms rejects a top-level control as a child.
        /// </summary>
        public void MountMyForm(Control parent)
        {
            this.TopLevel = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;
            parent.Controls.Add(this);
            this.Show();
        }

        public void GetDownloadList(UpdateInfo info)
        {
            // Clearing first keeps repeated calls from appending duplicate rows.
            dgv_list.Rows.Clear();
            foreach (Item_CV item in info.Download_List)
            {
                // Every row starts checked, and the size is divided by 1024 to match the Size (KB)
                // header.
                dgv_list.Rows.Add(true, item.name, (item.size / 1024).ToString(), check_file_exists(item) ? "Yes" : "No", item.hint);
            }
        }

        public bool get_download_status(int idx)
        {
            // A null or non-bool cell value reads as not selected, so only an actual true counts.
            object value = dgv_list.Rows[idx].Cells["Download"].Value;
            return value is bool && (bool)value;
        }

        /// <summary>
        /// chk_files: 以 ';' 分隔的檔案清單, 或含 '\' 的資料夾 (與 Delete_OldFiles 相同).
        /// </summary>
        public bool check_file_exists(Item_CV item)
        {
            string files = item.chk_files;
            // A trailing ';' is trimmed first, so "a;b;" checks only a and b, and every listed
            // file must exist for the result to be true.
            if (files.Contains(";"))
            {
                foreach (string file in files.TrimEnd(';').Split(';'))
                {
                    if (!File.Exists(file))
                        return false;
                }
                return true;
            }
            else if (files.Contains("\\"))
            {
                // Without ';' but with a backslash, the string is treated as a folder, and its
                // backslashes are converted to the platform separator before the check.
                return Directory.Exists(files.Replace('\\', Path.DirectorySeparatorChar));
            }
            // A single name without a backslash is checked as a file, resolved against the current
            // working directory when it is relative.
            return File.Exists(files);
        }

        public void update_file_exist_info(int idx, string exist)
        {
            // Called from a worker thread, the cell write is marshalled to the grid's UI thread.
            if (dgv_list.InvokeRequired)
                dgv_list.Invoke((MethodInvoker)delegate { dgv_list.Rows[idx].Cells["Exist"].Value = exist; });
            else
                dgv_list.Rows[idx].Cells["Exist"].Value = exist;
        }
    }
}
