/*
 * Tests of ExcelFormatTool.DllEntryMain. Each test copies or writes a CSV report into its own
 * temporary directory and runs the entry point on it. It then opens the "<name>_Split_Sheet.xls"
 * written beside the report with NPOI's HSSFWorkbook and checks sheet names, cells and conditional
 * formatting. Each directory is deleted only after all of its assertions have passed, so a failing
 * test leaves its files behind.
 */
using System;
using System.IO;
using System.Linq;
using ExcelExportDLL;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ExcelExportDLL.Tests
{
    public class ExcelFormatToolTests
    {
        // Each [section] with a table becomes a sheet holding its blocks, after the raw data sheet;
        // a section without a table is dropped; "*" and "#" marks are stripped so the values are
        // numbers again, and each block gets a colour scale.
        [Fact]
        public void DllEntryMain_SplitsSectionsIntoSheets()
        {
            // A fresh Guid per run keeps tests from sharing a directory.
            string strDir = Path.Combine(Path.GetTempPath(), "xlsplit_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            string strCsv = Path.Combine(strDir, "report.csv");
            // The tool runs on a copy of the Data folder's report.csv, and its outputs are looked
            // for beside that copy.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ExcelFormatToolTests).Assembly.Location), "Data", "report.csv"), strCsv);

            ExcelFormatTool.DllEntryMain(strCsv);

            Assert.False(File.Exists(Path.Combine(strDir, "report.xls")));
            HSSFWorkbook wb;
            using (FileStream fs = File.OpenRead(Path.Combine(strDir, "report_Split_Sheet.xls")))
                wb = new HSSFWorkbook(fs);
            // The raw data sheet, named after the file, comes first, then one sheet per section
            // with a table.
            Assert.Equal(new[] { "report", "Open_Test", "Short_Test" },
                Enumerable.Range(0, wb.NumberOfSheets).Select(i => wb.GetSheetAt(i).SheetName).ToArray());
            // Row 7 is the eighth row; the raw sheet keeps the mark, so the cell is the text
            // "798*".
            Assert.Equal("798*", wb.GetSheet("report").GetRow(7).GetCell(2).StringCellValue);

            ISheet open = wb.GetSheet("Open_Test");
            // The section sheet leaves row 0 unwritten, so NPOI returns no row there.
            Assert.Null(open.GetRow(0));
            Assert.Equal("Ch", open.GetRow(1).GetCell(0).StringCellValue);
            // On the section sheet the same value, with its mark stripped, is the number 798.
            Assert.Equal(798, open.GetRow(2).GetCell(2).NumericCellValue);
            Assert.Equal(799, open.GetRow(3).GetCell(2).NumericCellValue);
            Assert.Equal(1, open.SheetConditionalFormatting.NumConditionalFormattings);
            // The one colour scale spans A1:D4, including the empty first row.
            Assert.Equal("A1:D4", open.SheetConditionalFormatting.GetConditionalFormattingAt(0).GetFormattingRanges()[0].FormatAsString());

            ISheet shortTest = wb.GetSheet("Short_Test");
            // LastRowNum is zero-based: 6 means seven rows.
            Assert.Equal(6, shortTest.LastRowNum);
            Assert.Equal("TX4", shortTest.GetRow(4).GetCell(4).StringCellValue);
            // Two formattings, one for each block of this section.
            Assert.Equal(2, shortTest.SheetConditionalFormatting.NumConditionalFormattings);
            Directory.Delete(strDir, true);
        }

        // Excel takes 31 characters of a sheet name: a longer section keeps its first 31.
        [Fact]
        public void DllEntryMain_LongSectionNameKeepsItsFirst31Characters()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "xlname_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            string strCsv = Path.Combine(strDir, "edge.csv");
            // The section name has 36 characters; its first 31 are
            // "Uniformity_Ratio_Of_Sensor_Edge".
            File.WriteAllText(strCsv, "Report_Version,1.0.0,\n\n[Uniformity_Ratio_Of_Sensor_Edge_Area]\nUniformity,Pass,\n\nCh,X1,X2,\nY1,5,6,\n\nResult_Summary,Pass,\n");

            ExcelFormatTool.DllEntryMain(strCsv);

            using (FileStream fs = File.OpenRead(Path.Combine(strDir, "edge_Split_Sheet.xls")))
                Assert.Equal("Uniformity_Ratio_Of_Sensor_Edge", new HSSFWorkbook(fs).GetSheetAt(1).SheetName);
            Directory.Delete(strDir, true);
        }

        // A report without a Result_Summary line still gets its section sheets, and an upper-case
        // .CSV input is kept, its workbook written beside it.
        [Fact]
        public void DllEntryMain_SplitsUpperCaseCsvWithoutSummary()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "xlnosum_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            // The upper-case extension still gives the base name "plain" for the output workbook.
            string strCsv = Path.Combine(strDir, "plain.CSV");
            File.WriteAllText(strCsv, "Report_Version,1.0.0,\n\n[Open_Test]\nOpen_Test,Pass,\n\nCh,X1,X2,\nY1,5,6,\n\n");

            ExcelFormatTool.DllEntryMain(strCsv);

            Assert.True(File.Exists(strCsv));
            using (FileStream fs = File.OpenRead(Path.Combine(strDir, "plain_Split_Sheet.xls")))
                Assert.Equal(6, new HSSFWorkbook(fs).GetSheet("Open_Test").GetRow(2).GetCell(2).NumericCellValue);
            Directory.Delete(strDir, true);
        }
    }
}
