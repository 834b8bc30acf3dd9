// Stand-in for Excel.Workbook and Excel.Sheets of the Excel COM interop
// (Microsoft.Office.Interop.Excel), over an NPOI HSSFWorkbook.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly Workbooks owner;
        internal readonly HSSFWorkbook book;

        internal Workbook(Workbooks owner, HSSFWorkbook book, string strPath)
        {
            this.owner = owner;
            this.book = book;
            FullName = strPath;
            Worksheets = new Sheets(this);
        }

        public string FullName { get; private set; }

        public Sheets Worksheets { get; private set; }

        /// <summary>
        /// Only the Excel 97-2003 format (xlExcel8) can be written; an existing file is replaced.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            if (!(FileFormat is XlFileFormat) || (XlFileFormat)FileFormat != XlFileFormat.xlExcel8)
                throw new NotSupportedException("Only XlFileFormat.xlExcel8 can be saved: " + FileFormat);
            // Password, AccessMode, CreateBackup and the other arguments are ignored in this stub,
            // where Excel applies them.
            FullName = Path.GetFullPath((string)Filename);
            Write();
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // A missing or false SaveChanges closes without saving in this stub, and without the
            // prompt Excel may show for unsaved changes.
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string)
                    FullName = Path.GetFullPath((string)Filename);
                Write();
            }
            owner.lsOpen.Remove(this);
        }

        private void Write()
        {
            using (FileStream fs = new FileStream(FullName, FileMode.Create, FileAccess.Write))
                book.Write(fs);
        }
    }

    public class Sheets
    {
        private readonly Workbook wb;

        internal Sheets(Workbook wb)
        {
            this.wb = wb;
        }

        public int Count
        {
            get { return wb.book.NumberOfSheets; }
        }

        /// <summary>
        /// A new sheet "SheetN" goes in front of the active sheet and becomes the active sheet.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            // Before, After, Count and Type are ignored in this stub, so the new sheet always goes
            // in front of the active sheet, where Excel places it as these arguments say.
            int iActive = wb.book.ActiveSheetIndex;
            int n = 1;
            while (wb.book.GetSheetIndex("Sheet" + n) >= 0)
                n++;
            ISheet sheet = wb.book.CreateSheet("Sheet" + n);
            wb.book.SetSheetOrder(sheet.SheetName, iActive);
            wb.book.SetActiveSheet(iActive);
            wb.book.SetSelectedTab(iActive);
            return new Worksheet(wb, sheet);
        }

        /// <summary>
        /// Index is a one-based position or a sheet name.
        /// </summary>
        [IndexerName("_Default")]
        public object this[object Index]
        {
            get { return get_Item(Index); }
        }

        public object get_Item(object Index)
        {
            int i = Index is string ? wb.book.GetSheetIndex((string)Index) : Convert.ToInt32(Index) - 1;
            if (i < 0 || i >= wb.book.NumberOfSheets)
                throw new ArgumentException("No such sheet: " + Index);
            return new Worksheet(wb, wb.book.GetSheetAt(i));
        }
    }
}
