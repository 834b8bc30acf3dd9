/*
 * Loads every section, key and value of the profile INI file into one grid, one row per key. Only
 * the Value column can be edited. Save writes every row back through INI_Tool, whether it changed
 * or not. It then sets ReturnDialogResult to OK, which callers read instead of the form's
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using ThirdPartyTools;

namespace ITS_Studio
{
    /// <summary>
    /// Editor of the profile's hidden parameters: every section, key and value of the profile in
    /// one grid; Save writes the edited values back.
    /// </summary>
    public class SensorTest_ProfileHideParams : Form
    {
        /// <summary>
        /// Stays Cancel unless Save is clicked, including when the window is closed any other way.
        /// </summary>
        public DialogResult ReturnDialogResult = DialogResult.Cancel;
        private string m_strProfile;
        private DataGridView dgvParams = new DataGridView();
        private Button btnSave = new Button();

        public SensorTest_ProfileHideParams(string strProfile)
        {
            m_strProfile = strProfile;
            Text = "Profile Hide Params";
            Width = 600;
            Height = 500;
            dgvParams.Dock = DockStyle.Fill;
            // With no new-row placeholder, every row has Section and Key cells filled. Save calls
            // ToString on those cells, which would throw on a placeholder's null cells.
            dgvParams.AllowUserToAddRows = false;
            dgvParams.Columns.Add("Section", "Section");
            dgvParams.Columns.Add("Key", "Key");
            dgvParams.Columns.Add("Value", "Value");
            // Section and Key are read-only, so each row writes back to the same entry it was read
            // from.
            dgvParams.Columns[0].ReadOnly = true;
            dgvParams.Columns[1].ReadOnly = true;
            btnSave.Dock = DockStyle.Bottom;
            btnSave.Text = "Save";
            btnSave.Click += btnSave_Click;
            Controls.Add(dgvParams);
            Controls.Add(btnSave);
            INI_Tool ini = new INI_Tool(m_strProfile);
            StringCollection lsSections = new StringCollection();
            ini.ReadAllSections(ref lsSections);
            foreach (string strSection in lsSections)
                foreach (KeyValuePair<string, string> item in ini.IniReadAllKeysandValuesByString(strSection))
                    dgvParams.Rows.Add(strSection, item.Key, item.Value);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            INI_Tool ini = new INI_Tool(m_strProfile);
            foreach (DataGridViewRow row in dgvParams.Rows)
                ini.IniWriteValue(row.Cells[0].Value.ToString(), row.Cells[1].Value.ToString(), Convert.ToString(row.Cells[2].Value));
            ReturnDialogResult = DialogResult.OK;
            Close();
        }
    }
}
