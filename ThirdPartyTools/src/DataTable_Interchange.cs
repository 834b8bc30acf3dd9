using System;
using System.Windows.Forms;
using System.Data;

namespace ThirdPartyTools
{
    /// <summary>
    /// The column headers and the rows' cell values are copied.
    /// </summary>
    public class DataTable_Interchange
    {
        /// <summary>
        /// Converts DataGridView to Datatable
        /// </summary>
        /// <param name="dgv">DataGridView Which You want to Convert</param>
        public DataTable DataGridView2DataTable(DataGridView dgv)
        {
            //Create the return table
            var dt = new DataTable();
            //Add All the Header Text in the Data table
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                // Duplicate header texts make Columns.Add throw, since DataTable column names must
                // be unique.
                var hederColumn = new DataColumn(column.HeaderText.ToString());
                dt.Columns.Add(hederColumn);
            }
            //Add All the Rows (the grid's new-row placeholder holds no data)
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (row.IsNewRow) continue;
                var cellValues = new object[dgv.Columns.Count];
                foreach (DataGridViewCell cell in row.Cells)
                    cellValues[cell.ColumnIndex] = cell.Value;
                dt.Rows.Add(cellValues);
            }

            return dt;
        }
    }
}
