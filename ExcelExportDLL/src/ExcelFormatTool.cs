/*
 * Converts a CSV test report into an Excel workbook with one worksheet per bracketed test-item
 * section, driving Excel through COM interop. DllEntryMain splits the CSV lines into sections
 * between "[name]" header lines, stopping at a "Result_Summary" line. It records the rows and
 * columns of each comma-separated table in the shared GlobalVar lists. It then calls CSVSaveasXLS,
 * SplitSheet and CopyDataToSheet in that order; each step reopens the file the previous one saved.
 * The two GlobalVar lists are read by the same index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Excel = Microsoft.Office.Interop.Excel;
namespace ExcelExportDLL
{
    public class ExcelFormatTool
    {
        /// <summary>
        /// Passed for every optional COM argument so that Excel applies its own default.
        /// </summary>
        private static readonly object missing = Type.Missing;

        /// <summary>
        /// Returns early, with no workbook produced, if the text holds no "[...]" header.
        /// iForTestitem[0] is the first line after a header and iForTestitem[1] is the exclusive
        /// stop line of that section.
        /// </summary>
        public static void DllEntryMain(string strInputCsvPath)
        {
            string strCsvPath = strInputCsvPath;
            // The whole text is read once only to run the header regex; line-level work uses
            // File.ReadAllLines below.
            StreamReader sr = new StreamReader(strCsvPath, Encoding.Default);
            string strTemp;
            GlobalVar.lsTestitem.Clear();
            //test Result_Summary
            strTemp = @"\[(.*)\]";
            // '.' does not cross a line break, so each match is one line's span from "[" to its
            // last "]". Group 0 keeps the brackets and is used to find the header line; group 1
            // becomes the sheet name.
            Regex r = new Regex(strTemp, RegexOptions.IgnoreCase);
            MatchCollection mc = r.Matches(sr.ReadToEnd());
            if (mc.Count <= 0)
            {
                return;
            }

            string[]  array = File.ReadAllLines(strCsvPath);
            List<string> lscsvdata = new List<string>(array);


            int[] iForTestitem = new int[2];//iForTestitem[0] iFirst,iForTestitem[1] iStop
            iForTestitem[0] = 0;

            #region Foreach
            string[] strTestitem = new string[2];
            int iSummary_Indx = 0;
            int iCount = 0;

            foreach (Match row in mc)
            {
                // Searches for the summary line from the current section start; once the previous
                // section stopped exactly at that line, the remaining headers belong to the
                // summary and the loop ends.
                iSummary_Indx = lscsvdata.FindIndex(iForTestitem[0], x => x.Contains("Result_Summary"));
                if (iForTestitem[1] == iSummary_Indx)
                {
                    break; 
                }

                var shawGps = row.Groups;

                strTestitem[0] = shawGps[0].Value.Trim();
                strTestitem[1] = shawGps[1].Value.Trim();
                //test from 31 word
                if (strTestitem[1].Length > 31)
                {
                    // 31 characters is the longest worksheet name Excel accepts, so a 40-character
                    // item name keeps only its first 31.
                    strTestitem[1] = strTestitem[1].Substring(0, 31);
                }
                //found testitem name
                iForTestitem[0] = lscsvdata.FindIndex(x => x.Contains(strTestitem[0])) + 1;
                // The header line is found by searching for the bracketed text, and the +1 makes
                // the section begin on the line after it.
                if (iForTestitem[0] < 0)
                {
                    return;
                }
                //found testitem stop point
                iForTestitem[1] = lscsvdata.FindIndex(iForTestitem[0], x => x.Contains("["));
                if (iForTestitem[1] < 0)
                {
                    // With no later "[" line, the section runs to the end of the file.
                    iForTestitem[1] = lscsvdata.Count;
                }
                // A Result_Summary line inside the section cuts it short, so summary rows never
                // land on a test-item sheet.
                if( iSummary_Indx >= 0 && iForTestitem[1] >iSummary_Indx  ) { iForTestitem[1] =  iSummary_Indx; }
                //start testitem check
                GlobalVar.lsTestitem.Add(new GlobalVar.struSheetInfo());
                // struSheetInfo is a struct, so this is a copy. The element in the list keeps null
                // lists and no name until the write-back after the line loop.
                GlobalVar.struSheetInfo MystruSheetInfo =   GlobalVar.lsTestitem[GlobalVar.lsTestitem.Count - 1];
                vfInitMySheetInfo(ref MystruSheetInfo);

                GlobalVar.lsCopySheet.Add(new GlobalVar.struExcelCopy());
                // Also a struct copy, written back after the loop.
                GlobalVar.struExcelCopy MystruSheetCopy = GlobalVar.lsCopySheet[GlobalVar.lsCopySheet.Count-1];

                //MyRegex
                Regex rTest = new Regex(",");
                MatchCollection mTest = null;

                //MyBool
                int iSpace = 0;

                bool bIn = false;

                //Init
                MystruSheetInfo.strName = strTestitem[1];
                MystruSheetCopy.strToSheetName = strTestitem[1];
                bool bSpaceError = false;

                //line by line EnterToWrite
                for (int iLine = iForTestitem[0]; iLine < iForTestitem[1]; iLine++)
                {
                    #region Check This Line if is start line
                    mTest = rTest.Matches( lscsvdata[iLine]);

                    bool bSkipLine = false;
                    // A non-empty line with at most two commas is treated as text, not table data,
                    // and skips both the start and end checks. An empty line has no commas but is
                    // kept so that it can close a table.
                    if (mTest.Count <= 2)
                    {
                        if (lscsvdata[iLine].Length.Equals(0) == false)
                            bSkipLine = true;
                    }
                    if (bSkipLine == false)
                    {
                        bSpaceError = false;
                        // A table starts on a data line whose previous line is empty or only
                        // spaces. Splitting on ' ' yields one more piece than there are spaces, so
                        // pieces minus 1 equal to the length means every character is a space;
                        // e.g. "   " gives 4 pieces and length 3.
                        if ( lscsvdata[iLine - 1].Contains(' '))
                        {
                            if (lscsvdata[iLine - 1].Split(' ').ToList().Count - 1 == lscsvdata[iLine-1].Length)
                            {
                                bSpaceError = true;
                            }
                            else
                            {
                                bSpaceError = false;
                            }
                        }
                        if (lscsvdata[iLine - 1].Length.Equals(0) == true || (bSpaceError == true))
                        {
                            if (lscsvdata[iLine].Length.Equals(0) == false)
                            {
                                // "a,b,c,d," splits into 5 pieces, giving iCount 3 and end column
                                // 4 (D), so a trailing comma adds no column.
                                iCount = lscsvdata[iLine].Split(',').ToList().Count - 1 - 1;

                                // The line index itself is stored as the row number, so a table at
                                // index 12 gets start cell "A12".
                                MystruSheetInfo.lsiStartRow.Add(iLine);
                                MystruSheetInfo.lsiStartColum.Add(1);
                                MystruSheetInfo.lsiEndColum.Add(1 + iCount);
                                MystruSheetInfo.lsstrStartCell.Add(
                                    IntToLetters(MystruSheetInfo.lsiStartColum[MystruSheetInfo.lsiStartColum.Count - 1])
                                    + MystruSheetInfo.lsiStartRow[MystruSheetInfo.lsiStartRow.Count - 1]);

                                // Only the first table in the section sets the head of the
                                // section's whole source range.
                                if (MystruSheetCopy.strFromAllCellHead == null)
                                {
                                   MystruSheetCopy.strFromAllCellHead =
                                        IntToLetters(1) + iLine.ToString();
                                }

                                iSpace = 0;
                                bIn = true;
                            }
                        }
                        #endregion
                        if (bIn == true)
                        {
                            iSpace++;
                        }

                        #region Check This Line if is End line
                        // A table ends at the first empty line after a non-empty one, and that
                        // empty line's index becomes the end row. A table that reaches the stop
                        // line without an empty line gets start entries but no end entry.
                        if (lscsvdata[iLine].Length.Equals(0) == true)
                        {
                            if (lscsvdata[iLine - 1].Length.Equals(0) == false)
                            {
                                if (bIn == true)
                                {
                                    MystruSheetInfo.lsiEndRow.Add(iLine );
                                    MystruSheetInfo.lsstrEndCell.Add(
                                        IntToLetters(MystruSheetInfo.lsiEndColum[MystruSheetInfo.lsiEndColum.Count - 1])
                                        + MystruSheetInfo.lsiEndRow[MystruSheetInfo.lsiEndRow.Count - 1]);
                                    bIn = false;
                                }
                            }
                        }
                        #endregion
                    }
                    
                    // On the section's last line, and only if a table closed, the copy ranges are
                    // built. The source runs from the first table's head to the widest end column
                    // at the last end row; the target starts at A1 with the same height. E.g.
                    // first start row 10, last end row 20 and widest column 5 give "A1:E11".
                    if (iLine == iForTestitem[1] - 1 && MystruSheetInfo.lsstrEndCell.Count >0)
                    {
                        int MyMax = 0;
                        MyMax= MystruSheetInfo.lsiEndColum.Max(MyCompare => MyCompare);
                        MystruSheetCopy.strFromAllCellEnd =
                            IntToLetters(MyMax) +  MystruSheetInfo.lsiEndRow[MystruSheetInfo.lsiEndRow.Count - 1]   ;

                        MystruSheetCopy.strFromRange =
                            MystruSheetCopy.strFromAllCellHead + ":" + MystruSheetCopy.strFromAllCellEnd;

                        //       "B28:Z47";
                        MystruSheetCopy.strToRange = IntToLetters(1) + 1
                            + ":" + IntToLetters(MyMax) + (MystruSheetInfo.lsiEndRow[MystruSheetInfo.lsiEndRow.Count - 1] - MystruSheetInfo.lsiStartRow[0] + 1);

                    }

                }
                //test end
                GlobalVar.lsTestitem[GlobalVar.lsTestitem.Count - 1] = MystruSheetInfo;
                // Without these write-backs the list would keep the empty structs added before the
                // loop.
                GlobalVar.lsCopySheet[GlobalVar.lsCopySheet.Count - 1] = MystruSheetCopy;
              

            }
            #endregion


            //convert to *.xls
            string strExcelPath = CSVSaveasXLS(strCsvPath);

            //split sheet
            string strExcelSplitSheet = SplitSheet(strExcelPath, GlobalVar.lsTestitem);

            //copy data by Sheet
            CopyDataToSheet(strExcelSplitSheet, ref GlobalVar.lsTestitem, ref GlobalVar.lsCopySheet);

        }

        /// <summary>
        /// Opens the CSV in a hidden Excel instance and saves it beside the source as .xls,
        /// returning that path; e.g. run.csv becomes run.xls.
        /// </summary>
        public static string CSVSaveasXLS(string FilePath)
        {
            QuertExcel();

            string FirstName = "";
            Excel.Application xlApp=null;
            xlApp     = new Excel.Application();
          
            Excel.Workbooks wbs = xlApp.Workbooks;
            Excel.Workbook wb = wbs.Open(FilePath, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
            xlApp.Visible = false;
            xlApp.DisplayAlerts = false;
            try
            {
                FirstName = Path.ChangeExtension(FilePath, ".xls");
                // Saves in the Excel 97-2003 .xls format (xlExcel8); the same format is used for
                // every save in this class.
                wb.SaveAs(FirstName, Excel.XlFileFormat.xlExcel8, missing, missing, missing, missing, Excel.XlSaveAsAccessMode.xlNoChange, missing, missing, missing, missing, missing);

                xlApp.Quit();
                // Waiting for finalizers and collecting lets the runtime release its COM wrappers,
                // so the Excel process can exit after Quit.
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception e)
            {
                // Only the message is kept, so the original exception type and stack trace are
                // lost to callers.
                throw new Exception(e.Message);
            }
            finally
            {
                GC.Collect();
            }


            return FirstName ;
        }

        #region InitSruct
        /// <summary>
        /// A new struSheetInfo starts with null lists, so this must run before any Add. It is
        /// passed by ref so that the new lists reach the caller's copy.
        /// </summary>
        static void vfInitMySheetInfo(ref GlobalVar.struSheetInfo MystruSheetInfo)
        {
            MystruSheetInfo.lsstrStartCell = new List<string>();
            MystruSheetInfo.lsstrEndCell = new List<string>();

            MystruSheetInfo.lsiStartRow = new List<int>();
            MystruSheetInfo.lsiEndRow = new List<int>();

            MystruSheetInfo.lsiStartColum = new List<int>();
            MystruSheetInfo.lsiEndColum = new List<int>();
        }

        #endregion
        /// <summary>
        /// 處理Excel的Sheet
        /// </summary>
        private static string  SplitSheet(string ExcelFilePath, List<GlobalVar.struSheetInfo> lsTotalBuff)
        {
            // Adds worksheets so that there is one per test item plus the imported data sheet,
            // renames the first ones to the item names, and saves the result under a new name.
            QuertExcel();
            string SecondName = "";

            Excel.Application xlApp = null;
            xlApp = new Excel.Application();
          
            Excel.Workbooks wbs = xlApp.Workbooks;
            Excel.Workbook wb = wbs.Open(ExcelFilePath, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
            Excel.Worksheet ws = null;
            try
            {
                xlApp.Visible = false;
                xlApp.DisplayAlerts = false;
                xlApp.UserControl = false;
                // Runs from the current sheet count up to the item count inclusive, so a one-sheet
                // workbook with 3 items gains 3 sheets, 4 in all. Add with no position inserts
                // before the active sheet, which leaves the data sheet last; CopyDataToSheet
                // depends on that.
                for (int i = wb.Worksheets.Count; i <= lsTotalBuff.Count; i++)
                {
                    wb.Worksheets.Add(missing, missing, missing, missing);
                }

                for (int i = 0; i < lsTotalBuff.Count; i++)
                {
                    ws = (Excel.Worksheet)wb.Worksheets[i + 1];
                    // Excel rejects a name already in use, and that error reaches the catch below.
                    ws.Name = lsTotalBuff[i].strName;
                }

             String NweFileName = Path.GetFileNameWithoutExtension(ExcelFilePath) + "_Split_Sheet";
           
             // Puts "_Split_Sheet" after the file stem, e.g. run.xls becomes run_Split_Sheet.xls.
             // The .xls from CSVSaveasXLS is deleted once the new copy is saved.
             SecondName = ExcelFilePath.Replace(Path.GetFileNameWithoutExtension(ExcelFilePath), NweFileName);
                  wb.SaveAs(SecondName, Excel.XlFileFormat.xlExcel8, missing , missing , missing ,
                        missing , Excel.XlSaveAsAccessMode.xlNoChange , missing , missing ,
                        missing , missing , missing) ;
                  xlApp.Quit();
                  GC.WaitForPendingFinalizers();
                  GC.Collect();
                  File.Delete(ExcelFilePath);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                GC.Collect();
             
            }

            return SecondName;
        }

        /// <summary>
        /// Copies each section's block from the data sheet into its own sheet and shades each
        /// closed table. It then saves over the same file and clears both GlobalVar lists.
        /// </summary>
        private static void CopyDataToSheet(string ExcelFilePath, ref List<GlobalVar.struSheetInfo> lsTotalBuff, ref List<GlobalVar.struExcelCopy> lsSheet)
        {
            QuertExcel();
            Excel.Application xlApp = null;
            xlApp = new Excel.Application();


            Excel.Workbook wb = xlApp.Workbooks.Open(ExcelFilePath, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

            // The data sheet is the last one, where SplitSheet left it.
            Excel.Worksheet wsFrom = (Excel.Worksheet)wb.Worksheets.get_Item(wb.Worksheets.Count);
            Excel.Worksheet wsTo = null;
            Excel.Range rangeFromData = null;
            Excel.Range rangeToData = null;


            xlApp.Visible = false;
            xlApp.DisplayAlerts = false;
            xlApp.UserControl = false;

            for (int i = 0; i < lsSheet.Count; i++)
            {
                // Looked up by the same truncated item name that SplitSheet gave the sheet.
                wsTo = (Excel.Worksheet)wb.Worksheets.get_Item(lsSheet[i].strToSheetName);
                // Any failure on one sheet is swallowed, and the loop goes on to the next sheet.
                try
                {
                    // A section where no table closed has no source range, so its sheet is
                    // removed.
                    if (lsSheet[i].strFromRange == null)
                    {
                        wsTo.Delete();
                        continue ;
                    }

                    rangeFromData = (Excel.Range)wsFrom.get_Range(lsSheet[i].strFromRange,  Type.Missing);
                 
                   
                    rangeToData = wsTo.get_Range(lsSheet[i].strToRange, Type.Missing);
                    rangeFromData.Copy(rangeToData);
                    for (int j = 0; j < lsTotalBuff[i].lsstrEndCell.Count ; j++)
                    {
                        if (lsTotalBuff[i].lsiStartRow.Count  == 0)
                        {
                            continue;
                        }

                        // Rows are shifted so that the first table lands on row 1; e.g. tables at
                        // rows 10-20 and 25-30 give iMinus 9 and shaded blocks ending at rows 11
                        // and 21.
                        int iMinus = lsTotalBuff[i].lsiStartRow[0] - 1;
                        string strLefFromRange = IntToLetters( 1) + (lsTotalBuff[i].lsiStartRow[j] -  iMinus) ;
                        string strRiFromRange = IntToLetters(lsTotalBuff[i].lsiEndColum[j]) + (lsTotalBuff[i].lsiEndRow[j] - iMinus);
                        DrawColor(ref wsTo, strLefFromRange, strRiFromRange);
                        // In Excel's Replace a tilde makes "*" literal, so "~*" removes asterisks
                        // rather than whole cells. Both replacements scan the whole sheet once per
                        // table.
                        ReplaceWord(ref wsTo, "~*", "");
                        ReplaceWord(ref wsTo, "~#", ""); 

                    }
                }
                
                catch (Exception e) { ;}
                finally { GC.Collect(); }
             
            }


            // Moves the data sheet in front of the first sheet, so it becomes the workbook's first
            // sheet.
            wsFrom.Move(wb.Worksheets.get_Item(1), missing);
            // Saves over the file that was opened; alerts were switched off above, so no overwrite
            // prompt appears.
            wb.SaveAs(ExcelFilePath, Excel.XlFileFormat.xlExcel8, missing, missing, missing,
                        missing, Excel.XlSaveAsAccessMode.xlNoChange, missing, missing,
                        missing, missing, missing);

            xlApp.DisplayAlerts = false;
            wb.Close(true, null, null);
            xlApp.Quit();

            // Leaves both lists empty for the next DllEntryMain call.
            GlobalVar.lsCopySheet.Clear();
            GlobalVar.lsTestitem.Clear();

           

        }




        /// <summary>
        /// Ends every process named EXCEL on the machine, not only instances started here, so
        /// unsaved work in them is lost.
        /// </summary>
        public static void QuertExcel()
        {
            System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcessesByName("EXCEL");
            foreach (System.Diagnostics.Process k in procs)
            {
                k.Kill();
            }
        }

        /// <summary>
        /// Converts a 1-based column number into Excel letters in bijective base 26, where the
        /// pre-decrement maps 1 to A and 26 to Z. E.g. 28: 27 gives 'B' and leaves 1, then 0 gives
        /// 'A', so "AB". Zero or negative input returns an empty string.
        /// </summary>
        public static string IntToLetters(int value)
        {
            string result = string.Empty;
            while (--value >= 0)
            {
                result = (char)('A' + value % 26) + result;
                value /= 26;
            }
            return result;
        }

        private static void DrawColor(ref Excel.Worksheet destSheet , string strStartRange , string strToRange)
        {
            try
            {

                // Adds a three-point color-scale conditional format to the rectangle between the
                // two corner cells. Any COM error is swallowed, so a failed format does not stop
                // the caller's loop.
                Excel.ColorScale range = (Excel.ColorScale)destSheet.get_Range(strStartRange, strToRange).FormatConditions.AddColorScale(3);
                //顏色從1號開始
                range.ColorScaleCriteria[1].Type = Excel.XlConditionValueTypes.xlConditionValueLowestValue;   //最低值設定為綠色
                range.ColorScaleCriteria[1].FormatColor.Color = 0x7BBE63;
                //中間值設定黃色
                range.ColorScaleCriteria[2].Type = Excel.XlConditionValueTypes.xlConditionValuePercentile;
                // The middle point sits at the 50th percentile of the range's values.
                range.ColorScaleCriteria[2].Value = 50;
                range.ColorScaleCriteria[2].FormatColor.Color = 0x84EBFF;
                //最高值設定紅色
                range.ColorScaleCriteria[3].Type = Excel.XlConditionValueTypes.xlConditionValueHighestValue;
                range.ColorScaleCriteria[3].FormatColor.Color = 0x6B69F8;
            }
            catch (Exception e) { ; }
            finally { GC.Collect();}
        }

        private static void ReplaceWord(ref Excel.Worksheet destSheet, string strKeyword,string strReplaceWord)
        {
            // Matches the text anywhere inside a cell (xlPart), searching row by row. The trailing
            // false arguments make matching case-insensitive and leave cell formats out of both
            // the search and the replacement.
            destSheet.Cells.Replace(strKeyword, strReplaceWord, Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows, false, false, false, false);
        }

    }
}
