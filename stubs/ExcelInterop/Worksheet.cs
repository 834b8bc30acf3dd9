// Stand-in for Excel.Worksheet of the Excel COM interop (Microsoft.Office.Interop.Excel),
// over an NPOI sheet.
using System;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal readonly Workbook wb;
        internal readonly ISheet sheet;

        internal Worksheet(Workbook wb, ISheet sheet)
        {
            this.wb = wb;
            this.sheet = sheet;
        }

        private int Index
        {
            get { return wb.book.GetSheetIndex(sheet); }
        }

        public string Name
        {
            get { return sheet.SheetName; }
            set { wb.book.SetSheetName(Index, value); }
        }

        /// <summary>
        /// All cells of the sheet.
        /// </summary>
        public Range Cells
        {
            get { return new Range(this, 0, 0, 65535, 255); }
        }

        /// <summary>
        /// Cell1 is an address such as "A1" or "A1:C5"; Cell2, when given, is the other corner.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            int[] a = Range.ParseAddress((string)Cell1);
            if (Cell2 is string)
            {
                int[] b = Range.ParseAddress((string)Cell2);
                return new Range(this, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]));
            }
            return new Range(this, a[0], a[1], a[2], a[3]);
        }

        /// <summary>
        /// As in Excel, the only sheet of a workbook cannot be deleted.
        /// </summary>
        public void Delete()
        {
            if (wb.book.NumberOfSheets == 1)
                throw new InvalidOperationException("A workbook must keep at least one sheet.");
            wb.book.RemoveSheetAt(Index);
        }

        /// <summary>
        /// Moves the sheet in front of Before, or else behind After.
        /// </summary>
        public void Move(object Before, object After)
        {
            int iFrom = Index;
            int iTo = Before is Worksheet ? ((Worksheet)Before).Index : ((Worksheet)After).Index + 1;
            wb.book.SetSheetOrder(sheet.SheetName, iTo > iFrom ? iTo - 1 : iTo);
        }
    }
}
