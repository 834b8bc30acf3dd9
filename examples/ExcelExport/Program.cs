// Example for ExcelExportDLL: runs ExcelFormatTool.DllEntryMain on each CSV given (by default
// the CSVs copied beside this program) and prints the sheets of the workbook it writes.
using System;
using System.IO;
using System.Linq;
using ExcelExportDLL;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelExport
{
    class Program
    {
        static void Main(string[] args)
        {
            // With no arguments, every CSV in the program's base directory is processed, in
            // descending order of path.
            string[] files = args.Length > 0 ? args : Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.csv").OrderByDescending(x => x).ToArray();
            foreach (string strFile in files)
            {
                string strCsvPath = Path.GetFullPath(strFile);
                // The workbook is looked for beside the CSV as its name plus "_Split_Sheet.xls",
                // so "a.csv" maps to "a_Split_Sheet.xls".
                string strXlsPath = Path.Combine(Path.GetDirectoryName(strCsvPath), Path.GetFileNameWithoutExtension(strCsvPath) + "_Split_Sheet.xls");
                // Deleting any earlier workbook first means the existence check below reflects
                // only this call; File.Delete does nothing when the file is absent.
                File.Delete(strXlsPath);
                Console.WriteLine("DllEntryMain(\"" + strCsvPath + "\")");
                ExcelFormatTool.DllEntryMain(strCsvPath);
                if (!File.Exists(strXlsPath))
                {
                    Console.WriteLine("  no workbook written");
                    continue;
                }
                Console.WriteLine("  " + strXlsPath);
                HSSFWorkbook wb;
                // The stream is closed once the workbook has been read into memory.
                using (FileStream fs = File.OpenRead(strXlsPath))
                    wb = new HSSFWorkbook(fs);
                for (int i = 0; i < wb.NumberOfSheets; i++)
                {
                    ISheet sheet = wb.GetSheetAt(i);
                    Console.WriteLine("  sheet " + (i + 1) + " \"" + sheet.SheetName + "\"");
                    // Rows run up to LastRowNum inclusive; rows that GetRow returns as null print
                    // as an empty line.
                    for (int r = 0; r <= sheet.LastRowNum; r++)
                    {
                        IRow row = sheet.GetRow(r);
                        // Numeric cells print bare, other cells in single quotes, and missing
                        // cells as empty, so a row holding 3 and "a" prints "3 | 'a'".
                        string strCells = row == null ? "" : string.Join(" | ", Enumerable.Range(0, row.LastCellNum)
                            .Select(c => row.GetCell(c) == null ? "" : row.GetCell(c).CellType == CellType.Numeric ? row.GetCell(c).ToString() : "'" + row.GetCell(c) + "'"));
                        Console.WriteLine("    row " + (r + 1) + ": " + strCells);
                    }
                    for (int k = 0; k < sheet.SheetConditionalFormatting.NumConditionalFormattings; k++)
                    {
                        IConditionalFormatting cf = sheet.SheetConditionalFormatting.GetConditionalFormattingAt(k);
                        // Only the first rule of each conditional formatting is read, and it is
                        // read as a colour scale.
                        IColorScaleFormatting cs = cf.GetRule(0).ColorScaleFormatting;
                        // Each control point prints its range type, its value if set, and its
                        // colour as hex RGB, so bytes FF,00,00 become "#FF0000".
                        Console.WriteLine("    colour scale " + string.Join(",", cf.GetFormattingRanges().Select(x => x.FormatAsString())) + ": "
                            + string.Join(", ", Enumerable.Range(0, cs.NumControlPoints).Select(j => cs.Thresholds[j].RangeType + (cs.Thresholds[j].Value == null ? "" : " " + cs.Thresholds[j].Value)
                            + " #" + BitConverter.ToString(((ExtendedColor)cs.Colors[j]).RGB).Replace("-", ""))));
                    }
                }
            }
        }
    }
}
