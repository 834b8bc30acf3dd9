// Stand-in for Excel.Application and Excel.Workbooks of the Excel COM interop
// (Microsoft.Office.Interop.Excel). No Excel process is started: the workbooks are held
// in memory by NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// Visible, DisplayAlerts and UserControl are only stored in this stub; no window is shown
        /// and no prompt depends on them, unlike in Excel.
        /// </summary>
        public bool Visible { get; set; }

        public bool DisplayAlerts { get; set; }

        public bool UserControl { get; set; }

        /// <summary>
        /// Closes every open workbook without saving it.
        /// </summary>
        public void Quit()
        {
            Workbooks.lsOpen.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> lsOpen = new List<Workbook>();

        /// <summary>
        /// A .csv file becomes one sheet named after the file, one row per line, numbers as
        /// numbers; any other file is read as an Excel 97-2003 workbook.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            // Every argument but Filename is ignored in this stub, so ReadOnly, Password,
            // Delimiter and the rest have no effect, unlike in Excel. A file that is not .csv must
            // be in the Excel 97-2003 format, where Excel also opens .xlsx workbooks.
            string strPath = Path.GetFullPath(Filename);
            HSSFWorkbook book;
            if (Path.GetExtension(strPath).Equals(".csv", StringComparison.OrdinalIgnoreCase))
            {
                book = new HSSFWorkbook();
                string strName = Path.GetFileNameWithoutExtension(strPath);
                ISheet sheet = book.CreateSheet(strName.Length > 31 ? strName.Substring(0, 31) : strName);
                string[] lines = File.ReadAllLines(strPath, Encoding.Default);
                for (int iRow = 0; iRow < lines.Length; iRow++)
                {
                    List<string> lsField = SplitCsvLine(lines[iRow]);
                    for (int iCol = 0; iCol < lsField.Count; iCol++)
                    {
                        if (lsField[iCol].Length == 0)
                            continue;
                        ICell cell = (sheet.GetRow(iRow) ?? sheet.CreateRow(iRow)).CreateCell(iCol);
                        Range.SetTypedValue(cell, lsField[iCol]);
                    }
                }
            }
            else
            {
                using (FileStream fs = new FileStream(strPath, FileMode.Open, FileAccess.Read))
                    book = new HSSFWorkbook(fs);
            }
            Workbook wb = new Workbook(this, book, strPath);
            lsOpen.Add(wb);
            return wb;
        }

        private static List<string> SplitCsvLine(string strLine)
        {
            List<string> lsField = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool bQuoted = false;
            for (int i = 0; i < strLine.Length; i++)
            {
                char c = strLine[i];
                if (bQuoted)
                {
                    if (c != '"')
                        sb.Append(c);
                    else if (i + 1 < strLine.Length && strLine[i + 1] == '"')
                        sb.Append(strLine[++i]);
                    else
                        bQuoted = false;
                }
                else if (c == '"')
                    bQuoted = true;
                else if (c == ',')
                {
                    lsField.Add(sb.ToString());
                    sb.Clear();
                }
                else
                    sb.Append(c);
            }
            lsField.Add(sb.ToString());
            return lsField;
        }
    }
}
