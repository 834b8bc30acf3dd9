/*
 * Turns the stored per-pattern touch test results into Excel workbooks through NPOI's XSSF
 * classes. WriteLog_Xls makes two passes, one per log type, and each pass builds a fresh workbook
 * with its own fonts and styles, fills it, and writes it to a file named from the project and run
 * start time. For each pattern it folds the records' pass state into isAllItemPass. It then adds
 * data sheets with method, condition and statistics blocks, plus report rows in the full log only,
 * and two sheets showing PNG files saved earlier. The CheckList sheet is created first but filled
 * after the pattern loop, and a scale and offset sheet is optional.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using CommonExt;

using NPOI;
using NPOI.XSSF;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Collections.Generic;
using NPOI.HSSF.Util;
using NPOI.XSSF.Util;
using System.Text;
using FuncMethodCmd.Properties;
using static CommonExt.MultiPanelTest_VAR;

using FuncMethodCmd;
using System.Collections.Concurrent;

namespace FuncMethodCmd
{
    public partial class PanelTestTool
    {
        /// <summary>
        /// Builds two workbooks for one run, a full log and a simple log. Each holds a CheckList
        /// sheet, one or more data sheets per test pattern, two bitmap sheets per pattern, and an
        /// optional scale and offset sheet. The workbook is written to disk only after every sheet
        /// has been built.
        /// </summary>
        private void WriteLog_Xls()
        {
            // Txt gathers the banner lines that go to the top of the CheckList sheet. ListFormat
            // holds whichever table AddTestConditionItem, AddStatisticsData, AddCheckListData or
            // AddVerificationItem returns, and each table is read from index 0 to Count - 1 into
            // consecutive sheet rows.
            List<string> Txt = new List<string>();
            List<CheckList_Format> ListFormat = new List<CheckList_Format>();
            // isPass is the pass state worked out for each pattern. It is only read when it is
            // combined into isAllItemPass after that pattern's checks, and it drives nothing else
            // in this method.
            bool isPass = true;

            // The names start with a backslash because they are appended directly to sPath +
            // _sFolderName. Including the timestamp down to the second keeps the files of
            // different runs apart.
            string FileName = string.Format(@"\{0}_{1}_Log.xlsx", sProjectName, m_Panel_LocalVar.PanelTestTool_Var.StartTime.ToString("yyyy_MM_dd_HH_mm_ss"));
            // Both names share one timestamp format, so the full and simple logs of a run sit side
            // by side in the folder and differ only in the "_Simple" part before the suffix.
            string FileName2 = string.Format(@"\{0}_{1}_Simple_Log.xlsx", sProjectName, m_Panel_LocalVar.PanelTestTool_Var.StartTime.ToString("yyyy_MM_dd_HH_mm_ss"));
            // When the auto-test path name is set, it is added before the suffix so that runs
            // sharing a start time still get distinct files.
            if (m_Panel_LocalVar.PanelTestTool_Var.AutoPanelTestPathName != string.Empty)
            {
                FileName = string.Format(@"\{0}_{1}_{2}_Log.xlsx", sProjectName, m_Panel_LocalVar.PanelTestTool_Var.StartTime.ToString("yyyy_MM_dd_HH_mm_ss"), m_Panel_LocalVar.PanelTestTool_Var.AutoPanelTestPathName);
                FileName2 = string.Format(@"\{0}_{1}_{2}_Simple_Log.xlsx", sProjectName, m_Panel_LocalVar.PanelTestTool_Var.StartTime.ToString("yyyy_MM_dd_HH_mm_ss"), m_Panel_LocalVar.PanelTestTool_Var.AutoPanelTestPathName);
            }
            // The dictionary drives the outer loop. Each entry is one workbook pass, and its value
            // is the file name appended to the folder path when the stream is created. Code
            // further down tests Single.Key to decide whether report rows are written and how many
            // data sheets each pattern gets.
            Dictionary<emLogType, string> DictLogType = new Dictionary<emLogType, string>();
            DictLogType.Add(emLogType.FullData, FileName);
            DictLogType.Add(emLogType.Simple, FileName2);

            // Everything inside this loop is rebuilt for each pass. The stored pattern records are
            // only read, never changed, so both workbooks are built from the same data.
            foreach (var Single in DictLogType)
            {
                // The statistics list starts empty for each workbook, so the full and simple
                // passes do not add to each other's data.
                m_Panel_LocalVar.VarPanelTest_Multi.ListStatisticData.Clear();


                // Each log type gets a fresh workbook. Fonts and styles belong to a workbook, so
                // they are recreated below for every pass.
                IWorkbook workbook = new XSSFWorkbook();

                #region 表格參數

                // EnFont is the 10-point base font that every table style below shares. The font
                // name comes from the enum member's name through ToString, so that spelling is the
                // name Excel looks up. The colour is a legacy palette index from HSSFColor, which
                // the XSSF font here also takes.
                XSSFFont EnFont = (XSSFFont)workbook.CreateFont();
                EnFont.FontName = ExcelFontStyle.Meiryo.ToString();
                EnFont.FontHeightInPoints = 10;
                EnFont.Color = new HSSFColor.Black().Indexed;//字體

                // CellStyle_Head is the grey, centred caption style used for every column header
                // row in the data, CheckList and verification tables. It is created once per pass
                // and shared by many cells rather than building one style per cell.
                XSSFCellStyle CellStyle_Head = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_Head.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;//水平置中 
                CellStyle_Head.VerticalAlignment = VerticalAlignment.Center;//垂直置中 
                CellStyle_Head.FillForegroundColor = new HSSFColor.Grey25Percent().Indexed;
                CellStyle_Head.FillPattern = FillPattern.SolidForeground;
                CellStyle_Head.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_Head.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Head.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Head.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Head.SetFont(EnFont);

                // CellStyle_1 is the turquoise, top-left aligned label style for item names, the
                // merged method text block and the caption cells of the scale sheet. Its WrapText
                // flag is switched on later, while a data sheet is being built.
                XSSFCellStyle CellStyle_1 = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_1.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;//水平置左 
                CellStyle_1.VerticalAlignment = VerticalAlignment.Top;//垂直置上  調整文字位置 
                CellStyle_1.FillForegroundColor = new HSSFColor.Turquoise().Indexed;
                CellStyle_1.FillPattern = FillPattern.SolidForeground;
                CellStyle_1.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_1.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_1.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_1.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_1.SetFont(EnFont);

                // CellStyle_2 uses CenterSelection for horizontal alignment and is applied only to
                // the verification item name cells. Those cells are merged down over two rows, so
                // the vertical centring places the name midway between them.
                XSSFCellStyle CellStyle_2 = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_2.VerticalAlignment = VerticalAlignment.Center;//垂直置中 
                CellStyle_2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.CenterSelection;//横向居中
                CellStyle_2.FillForegroundColor = new HSSFColor.Turquoise().Indexed;
                CellStyle_2.FillPattern = FillPattern.SolidForeground;
                CellStyle_2.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_2.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_2.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_2.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_2.SetFont(EnFont);

                // CellStyle_3 is the yellow value style for the value and sub-value cells of the
                // condition, statistics, CheckList and verification tables.
                XSSFCellStyle CellStyle_3 = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_3.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;//水平置左 
                CellStyle_3.FillForegroundColor = new HSSFColor.Yellow().Indexed;
                CellStyle_3.FillPattern = FillPattern.SolidForeground;
                CellStyle_3.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_3.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_3.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_3.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_3.SetFont(EnFont);

                // CellStyle_4 has borders and left alignment but no fill. It marks unit cells and
                // the blank column 5 in the condition and statistics tables, and the unit column
                // of the CheckList.
                XSSFCellStyle CellStyle_4 = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_4.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;//水平置左 
                CellStyle_4.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_4.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_4.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_4.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_4.SetFont(EnFont);

                // CellStyle_5 is the unfilled, centred style for verification columns 4 to 13.
                // Each of those cells is merged over two rows, which is why the vertical centring
                // matters here.
                XSSFCellStyle CellStyle_5 = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_5.VerticalAlignment = VerticalAlignment.Center;//垂直置中 
                CellStyle_5.Alignment = NPOI.SS.UserModel.HorizontalAlignment.CenterSelection;//横向居中
                CellStyle_5.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_5.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_5.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_5.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_5.SetFont(EnFont);

                // CellStyle_7 has the same settings as CellStyle_4 but is a separate style object
                // used for Note cells. A later change to one of the two leaves the other
                // untouched.
                XSSFCellStyle CellStyle_7 = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_7.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;//水平置左 
                CellStyle_7.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_7.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_7.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_7.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_7.SetFont(EnFont);

                // CellStyle_6 is the rose, centred title style for Test Method, Test Condition,
                // Statistics, Report Data, the CheckList section headings and the verification
                // list title. The covered cells of each merged title get it too, so the fill spans
                // the whole merge.
                XSSFCellStyle CellStyle_6 = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_6.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;//水平置中 
                CellStyle_6.FillForegroundColor = new HSSFColor.Rose().Indexed;
                CellStyle_6.FillPattern = FillPattern.SolidForeground;
                CellStyle_6.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_6.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_6.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_6.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_6.SetFont(EnFont);

                // The 12-point red and black fonts are used only for report data rows, where the
                // font colour alone tells a failed record from a passed one.
                XSSFFont EnFont_Red = (XSSFFont)workbook.CreateFont();
                EnFont_Red.FontName = ExcelFontStyle.Meiryo.ToString();
                EnFont_Red.FontHeightInPoints = 12;
                EnFont_Red.Color = new HSSFColor.Red().Indexed;//字體

                XSSFFont EnFont_Black = (XSSFFont)workbook.CreateFont();
                EnFont_Black.FontName = ExcelFontStyle.Meiryo.ToString();
                EnFont_Black.FontHeightInPoints = 12;
                EnFont_Black.Color = new HSSFColor.Black().Indexed;//字體

                // CellStyle_Red and CellStyle_Black carry borders and a font but set no fill or
                // alignment, so report cells keep Excel's default alignment for their value type.
                XSSFCellStyle CellStyle_Red = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_Red.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_Red.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Red.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Red.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Red.SetFont(EnFont_Red);

                XSSFCellStyle CellStyle_Black = (XSSFCellStyle)workbook.CreateCellStyle();
                CellStyle_Black.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;//邊框
                CellStyle_Black.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Black.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Black.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                CellStyle_Black.SetFont(EnFont_Black);
                #endregion
                // The pass flag is reset at the start of each workbook pass.
                isPass = true;

                // File.Create overwrites any existing file with the same name. The stream is
                // opened before the workbook is filled, so a failure part-way leaves an empty file
                // behind.
                FileStream fs = File.Create(sPath + _sFolderName + Single.Value);

                #region 資料內容
                // The try covers sheet building, the bitmap file reads and the final Write, so any
                // exception on the way still reaches the finally block that releases the stream.
                // Nothing is caught here, so the exception leaves the method, and the second pass
                // never runs if the first one fails.
                try
                {
                    // The banner text is only collected here. It is written into the CheckList
                    // sheet after the pattern loop, together with that sheet's tables.
                    Txt.Add(@"==============================================================================");
                    Txt.Add(@"WelroVik C-TP Utility : Panel Test");
                    Txt.Add(@"Confidentiality Notice:");
                    Txt.Add(@"Any information of this tool is confidential and privileged.");
                    Txt.Add(@"@2023 Sample Devices Inc. All Rights Reserved.");
                    Txt.Add(@"==============================================================================");

                    // The CheckList sheet is created before any pattern sheet, which makes it the
                    // first tab of the workbook. Its rows are filled only after the pattern loop,
                    // once all data and bitmap sheets exist.
                    ISheet sheet = workbook.CreateSheet("CheckList");

                    // Each key is a pattern setting and each value holds that pattern's report
                    // records in order. Sheet names below are built from the key's pattern style,
                    // and NPOI throws when the workbook already has a sheet of that name, so each
                    // style may appear under only one key.
                    foreach (KeyValuePair<PatternSetting, List<LogFormate>> Res in m_Panel_LocalVar.VarPanelTest_Multi.AllPatternTestResultData)
                    {
                        // TotalLog ends up referring to the same list as Res.Value, not a copy.
                        // The Clear on the next line empties only the freshly created list, never
                        // the stored results.
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog = new List<LogFormate>();
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Clear();
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog = Res.Value;

                        // The scan stops at the first record whose isPass is false, since one
                        // failed record is enough to fail the pattern.
                        foreach (LogFormate Format in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog)
                        {
                            if (!Format.isPass)
                            {
                                isPass = false;
                                break;
                            }
                        }
                        // The order check runs only when every record already passed. A pattern
                        // also fails when iNumber ever decreases from one record to the next.
                        // Equal neighbouring numbers are allowed, and a log with 0 or 1 records
                        // cannot fail this check.
                        if (isPass)
                        {
                            // The bound Count - 1 lets each record be compared with the one after
                            // it. For example, numbers 1, 2, 2, 5 pass, while 1, 4, 3 fails when j
                            // is 1 because 4 is greater than 3.
                            for (int j = 0; j < m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Count - 1; j++)
                            {
                                if (m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[j].iNumber > m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[j + 1].iNumber)
                                {
                                    isPass = false;
                                    break;
                                }
                            }
                        }

                        // isAllItemPass is only ever ANDed here, so a single failing pattern in
                        // either workbook pass leaves it false for the rest of the run.
                        isAllItemPass = isAllItemPass && isPass;

                        // Each data sheet holds at most 900000 report rows, which leaves room
                        // under the Excel row limit for the method, condition and statistics
                        // blocks above them. Times is the ceiling of Count / 900000. For example,
                        // 2,000,000 records give 2 remainder 200,000, so Times is 3, while exactly
                        // 1,800,000 gives 2. An empty pattern log gives 0, so the full workbook
                        // then has no data sheet for that pattern.
                        int MaxValue = 900000;//Excel Sheet 最大數據量:1048575  扣除Summary + Headers
                        int Times = m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Count / MaxValue;
                        if (m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Count % MaxValue != 0)
                        {
                            Times++;
                        }
                        // The simple log always gets exactly one data sheet per pattern, even when
                        // the log is empty or very large, because it never writes report rows (see
                        // the FullData check below).
                        if (Single.Key == emLogType.Simple)
                        {
                            Times = 1;
                        }
                        // StartIndex and EndIndex hold the record range of the current data sheet.
                        // Both are recomputed at the top of every chunk, so their starting values
                        // do not matter.
                        int StartIndex = 0;
                        int EndIndex = 0;
                        // Each iteration builds one complete data sheet: the method block, the
                        // condition and statistics tables and, for the full log, its slice of
                        // report rows. The method, condition and statistics blocks are therefore
                        // repeated on every chunk sheet of a pattern.
                        for (int sheetmember = 0; sheetmember < Times; sheetmember++)
                        {
                            // The chunk range is half-open. For example, sheetmember 1 covers
                            // records 900000 to 1799999. EndIndex can pass Count on the last
                            // chunk, and the Count check in the row loop stops it there.
                            StartIndex = sheetmember * MaxValue;
                            EndIndex = (sheetmember + 1) * MaxValue;
                            // Sheets are numbered from 1. For example, a Line pattern with three
                            // chunks gets Test_Data_Line_1, Test_Data_Line_2 and Test_Data_Line_3.
                            ISheet sheetData = workbook.CreateSheet(string.Format("Test_Data_{0}_{1}", Res.Key.PatternFormat.PatternStyle.ToString(), (sheetmember + 1).ToString()));
                            // Row 0 must exist before the GetRow(0) calls below, because NPOI
                            // returns null for a row that was never created.
                            sheetData.CreateRow(0);
                            // Row 0 is the merged "Test Method" title. Rows 1 to 23 are merged
                            // across columns 0 to 7 into one text area that holds the steps, with
                            // the pattern picture drawn on top of it.
                            var cellRegion = new CellRangeAddress(0, 0, 0, 7);
                            sheetData.AddMergedRegion(cellRegion);
                            sheetData.GetRow(0).CreateCell(0).SetCellValue("Test Method");
                            sheetData.GetRow(0).GetCell(0).CellStyle = CellStyle_6;
                            // Rows 1 to 23 are created up front because the styling loop below
                            // reads them with GetRow and would otherwise get null.
                            for (int i = 1; i < 24; i++)
                            {
                                sheetData.CreateRow(i);
                            }
                            cellRegion = new CellRangeAddress(1, 23, 0, 7);
                            sheetData.AddMergedRegion(cellRegion);
                            // Wrapping makes the "\n" breaks in the step text show as separate
                            // lines. A cell style is shared by the whole workbook, so every cell
                            // that uses CellStyle_1 wraps from here on.
                            CellStyle_1.WrapText = true;//自動換行
                            // Only the top-left cell of a merged block shows content, so this is
                            // the cell that later receives the step text.
                            sheetData.GetRow(1).CreateCell(0).CellStyle = CellStyle_1;
                            // The cells inside the merged area still get the style, so the fill
                            // and borders cover the whole block and not just its top-left cell.
                            for (int i = 1; i <= 23; i++)
                            {
                                for (int j = 1; j <= 7; j++)
                                {
                                    sheetData.GetRow(i).CreateCell(j).CellStyle = CellStyle_1;
                                }
                            }


                            // SbStep collects the step lines. They are written into the merged
                            // block only after the picture branches, so the pattern-specific step
                            // 1 always comes before steps 2 and 3.
                            StringBuilder SbStep = new StringBuilder();

                            // This is the default anchor. If the pattern style matches none of the
                            // four branches, pictureIdx stays 0, no step-1 text is added, and this
                            // anchor is used for the picture.
                            XSSFClientAnchor anchor = new XSSFClientAnchor(0, 0, 0, 0, 0, 5, 7, 22);
                            // Each data sheet gets its own drawing, because a picture shape
                            // belongs to the sheet whose drawing it is created on.
                            IDrawing patriarch = sheetData.CreateDrawingPatriarch();
                            Pattern_Style pattern_Style = Res.Key.PatternFormat.PatternStyle;
                            // pictureIdx receives the index that AddPicture returns for the stored
                            // image bytes. CreatePicture later uses it to choose which stored
                            // image the shape shows.
                            int pictureIdx = 0;
                            // Each pattern has its own picture and anchor. Line spans columns 0 to
                            // 7 and rows 5 to 22. Dot, continuous drawing and circle span only
                            // columns 0 to 2, from row 4 down to row 22 or 24.
                            if (pattern_Style == Pattern_Style.Line)
                            {
                                // The embedded resource image is turned into bytes by ImageToByte
                                // and stored in the workbook as PNG. This runs once per chunk
                                // sheet, so a pattern with three data sheets stores the same image
                                // three times.
                                byte[] bytes = ImageToByte(Properties.Resources.Line);
                                pictureIdx = workbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.PNG);
                                patriarch = sheetData.CreateDrawingPatriarch();
                                // Each branch contributes only the step 1 wording for its pattern.
                                // The text ends with "\n" so the next step begins on its own line
                                // once wrapping is on.
                                SbStep.Append(@"Step 1: Using MF to draw multiple straight lines on X direction Y direction and diagonal direction (corner to corner)  with defined machine speed. " + "\n");
                                anchor = new XSSFClientAnchor(0, 0, 0, 0, 0, 5, 7, 22);
                            }
                            else if (pattern_Style == Pattern_Style.Dot)
                            {
                                byte[] bytes = ImageToByte(Properties.Resources.Dot);
                                pictureIdx = workbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.PNG);
                                patriarch = sheetData.CreateDrawingPatriarch();
                                SbStep.Append(@"Step 1: Use MF to tap each point over 'Tapping Counts' times " + "\n");
                                anchor = new XSSFClientAnchor(0, 0, 0, 0, 0, 4, 2, 22);
                            }
                            else if (pattern_Style == Pattern_Style.ContinuouslyDrawing)
                            {
                                byte[] bytes = ImageToByte(Properties.Resources.ContinuouslyDrawing);
                                pictureIdx = workbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.PNG);
                                patriarch = sheetData.CreateDrawingPatriarch();
                                SbStep.Append(@"Step 1: Use MF to draw continuously on the TP surface. " + "\n");
                                anchor = new XSSFClientAnchor(0, 0, 0, 0, 0, 4, 2, 24);
                            }
                            else if (pattern_Style == Pattern_Style.ContinuouslyDrawing_Circle)
                            {
                                byte[] bytes = ImageToByte(Properties.Resources.Circle);
                                pictureIdx = workbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.PNG);
                                patriarch = sheetData.CreateDrawingPatriarch();
                                SbStep.Append(@"Step 1: Use MF to draw Circle on the TP surface. " + "\n");
                                anchor = new XSSFClientAnchor(0, 0, 0, 0, 0, 4, 2, 24);
                            }
                            // Steps 2 and 3 are appended for every pattern, after the
                            // pattern-specific step 1.
                            SbStep.Append(@"Step 2: Recode the reported data. " + "\n");
                            SbStep.Append(@"Step 3: Calculate the deviation between the reported data and idea position. " + "\n");
                            // The shape is placed on this sheet's drawing at the chosen anchor, on
                            // top of the merged text area.
                            XSSFPicture picture = (XSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);

                            // For the Line pattern the cell ends up with three lines: the Line
                            // step 1 text, then the shared steps 2 and 3.
                            sheetData.GetRow(1).GetCell(0).SetCellValue(SbStep.ToString());

                            // The "Test Condition" block starts at row 24, just below the merged
                            // method area.
                            sheetData.CreateRow(24);
                            cellRegion = new CellRangeAddress(24, 24, 0, 7);
                            sheetData.AddMergedRegion(cellRegion);
                            sheetData.GetRow(24).CreateCell(0).SetCellValue("Test Condition");
                            sheetData.GetRow(24).GetCell(0).CellStyle = CellStyle_6;

                            sheetData.CreateRow(25);
                            // Row 25 is the condition table header. It holds Item, Condition /
                            // Spec., Value merged over columns 2 and 3, Unit, a blank column 5,
                            // and Note merged over columns 6 and 7.
                            sheetData.GetRow(25).CreateCell(0).SetCellValue("Item");
                            sheetData.GetRow(25).GetCell(0).CellStyle = CellStyle_Head;
                            // Column widths are in 1/256 of a character, so 5632 is 22 characters.
                            sheetData.SetColumnWidth(0, 5632); //2816x2

                            sheetData.GetRow(25).CreateCell(1).SetCellValue("Condition / Spec.");
                            sheetData.GetRow(25).GetCell(1).CellStyle = CellStyle_Head;
                            // 4608 is 18 characters in the same 1/256 units.
                            sheetData.SetColumnWidth(1, 4608);//2304x2

                            // Both cells of a merged header get CellStyle_Head. Only the first
                            // cell of a merge shows text, but each covered cell draws its own
                            // border and fill.
                            cellRegion = new CellRangeAddress(25, 25, 2, 3);
                            sheetData.AddMergedRegion(cellRegion);
                            sheetData.GetRow(25).CreateCell(2).SetCellValue("Value");
                            sheetData.GetRow(25).GetCell(2).CellStyle = CellStyle_Head;
                            sheetData.GetRow(25).CreateCell(3).CellStyle = CellStyle_Head;
                            sheetData.GetRow(25).CreateCell(4).SetCellValue("Unit");
                            sheetData.GetRow(25).GetCell(4).CellStyle = CellStyle_Head;
                            // Column 5 has an empty caption but still gets the header style, which
                            // keeps the header band continuous across all eight columns.
                            sheetData.GetRow(25).CreateCell(5).SetCellValue("");
                            sheetData.GetRow(25).GetCell(5).CellStyle = CellStyle_Head;

                            cellRegion = new CellRangeAddress(25, 25, 6, 7);
                            sheetData.AddMergedRegion(cellRegion);
                            sheetData.GetRow(25).CreateCell(6).SetCellValue("Note");
                            sheetData.GetRow(25).GetCell(6).CellStyle = CellStyle_Head;
                            sheetData.GetRow(25).CreateCell(7).CellStyle = CellStyle_Head;

                            // Condition rows start at row 26, right below their header row at 25.
                            ListFormat = new List<CheckList_Format>();
                            ListFormat = AddTestConditionItem();
                            for (int ListFormatIndex = 0; ListFormatIndex < ListFormat.Count; ListFormatIndex++)
                            {
                                // Item k of the condition list goes on row 26 + k, so the first
                                // item sits right under the header and the rows stay contiguous.
                                sheetData.CreateRow(ListFormatIndex + 26);

                                sheetData.GetRow(ListFormatIndex + 26).CreateCell(0).SetCellValue(ListFormat[ListFormatIndex].sItemName);
                                sheetData.GetRow(ListFormatIndex + 26).GetCell(0).CellStyle = CellStyle_1;

                                sheetData.GetRow(ListFormatIndex + 26).CreateCell(1).SetCellValue(ListFormat[ListFormatIndex].sSubItemName);
                                sheetData.GetRow(ListFormatIndex + 26).GetCell(1).CellStyle = CellStyle_1;


                                sheetData.GetRow(ListFormatIndex + 26).CreateCell(2).SetCellValue(ListFormat[ListFormatIndex].sValue);
                                sheetData.GetRow(ListFormatIndex + 26).GetCell(2).CellStyle = CellStyle_3;
                                // The width is set again on every item with the same 2816, which
                                // is 11 characters, so the result does not depend on how many
                                // items there are. With an empty list, columns 2 and 3 keep the
                                // default width at this point.
                                sheetData.SetColumnWidth(2, 2816);//1408x2

                                sheetData.GetRow(ListFormatIndex + 26).CreateCell(3).SetCellValue(ListFormat[ListFormatIndex].sSubValue);
                                sheetData.GetRow(ListFormatIndex + 26).GetCell(3).CellStyle = CellStyle_3;
                                sheetData.SetColumnWidth(3, 2816);//1408x2

                                sheetData.GetRow(ListFormatIndex + 26).CreateCell(4).SetCellValue(ListFormat[ListFormatIndex].sUnit);
                                sheetData.GetRow(ListFormatIndex + 26).GetCell(4).CellStyle = CellStyle_4;

                                sheetData.GetRow(ListFormatIndex + 26).CreateCell(5).SetCellValue("");
                                sheetData.GetRow(ListFormatIndex + 26).GetCell(5).CellStyle = CellStyle_4;

                                // Each condition row merges its Note over columns 6 and 7,
                                // matching the header merge above it, and styles both cells.
                                cellRegion = new CellRangeAddress(ListFormatIndex + 26, ListFormatIndex + 26, 6, 7);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(ListFormatIndex + 26).CreateCell(6).SetCellValue(ListFormat[ListFormatIndex].sNote);
                                sheetData.GetRow(ListFormatIndex + 26).GetCell(6).CellStyle = CellStyle_7;
                                sheetData.GetRow(ListFormatIndex + 26).CreateCell(7).CellStyle = CellStyle_7;
                            }
                            // The Statistics block follows the last condition row. For example, 10
                            // condition items fill rows 26 to 35, so the Statistics title goes on
                            // row 36, its header on 37, and the data from row 38.
                            int RightSideRow = ListFormat.Count + 26;


                            // The Statistics title is merged over columns 0 to 7 and styled like
                            // the other section titles.
                            sheetData.CreateRow(RightSideRow);
                            cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 0, 7);
                            sheetData.AddMergedRegion(cellRegion);
                            sheetData.GetRow(RightSideRow).CreateCell(0).SetCellValue("Statistics");
                            sheetData.GetRow(RightSideRow).GetCell(0).CellStyle = CellStyle_6;

                            // The statistics header differs from the condition header: Item is
                            // merged over columns 0 and 1, because the statistics rows have no
                            // sub-item column.
                            RightSideRow++;
                            sheetData.CreateRow(RightSideRow);
                            cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 0, 1);
                            sheetData.AddMergedRegion(cellRegion);
                            sheetData.GetRow(RightSideRow).CreateCell(0).SetCellValue("Item");
                            sheetData.GetRow(RightSideRow).GetCell(0).CellStyle = CellStyle_Head;
                            sheetData.GetRow(RightSideRow).CreateCell(1).CellStyle = CellStyle_Head;

                            cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 2, 3);
                            sheetData.AddMergedRegion(cellRegion);
                            sheetData.GetRow(RightSideRow).CreateCell(2).SetCellValue("Value");
                            sheetData.GetRow(RightSideRow).GetCell(2).CellStyle = CellStyle_Head;
                            sheetData.GetRow(RightSideRow).CreateCell(3).CellStyle = CellStyle_Head;
                            sheetData.GetRow(RightSideRow).CreateCell(4).SetCellValue("Unit");
                            sheetData.GetRow(RightSideRow).GetCell(4).CellStyle = CellStyle_Head;
                            sheetData.GetRow(RightSideRow).CreateCell(5).SetCellValue("");
                            sheetData.GetRow(RightSideRow).GetCell(5).CellStyle = CellStyle_Head;

                            cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 6, 7);
                            sheetData.AddMergedRegion(cellRegion);
                            sheetData.GetRow(RightSideRow).CreateCell(6).SetCellValue("Note");
                            sheetData.GetRow(RightSideRow).GetCell(6).CellStyle = CellStyle_Head;
                            sheetData.GetRow(RightSideRow).CreateCell(7).CellStyle = CellStyle_Head;
                            // RightSideRow now points at the first statistics data row. The loop
                            // below adds offsets to it without moving it, and it is advanced by
                            // the item count afterwards.
                            RightSideRow++;

                            // The statistics rows depend on the pattern style passed in.
                            ListFormat.Clear();
                            ListFormat = new List<CheckList_Format>();
                            ListFormat = AddStatisticsData(pattern_Style);
                            for (int ListFormatIndex = 0; ListFormatIndex < ListFormat.Count; ListFormatIndex++)
                            {
                                // Every statistics row repeats the header's three merges (columns
                                // 0 to 1, 2 to 3 and 6 to 7), and the covered cells inside each
                                // merge are styled as well.
                                sheetData.CreateRow(ListFormatIndex + RightSideRow);
                                cellRegion = new CellRangeAddress(ListFormatIndex + RightSideRow, ListFormatIndex + RightSideRow, 0, 1);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(ListFormatIndex + RightSideRow).CreateCell(0).SetCellValue(ListFormat[ListFormatIndex].sItemName);
                                sheetData.GetRow(ListFormatIndex + RightSideRow).GetCell(0).CellStyle = CellStyle_1;
                                sheetData.GetRow(ListFormatIndex + RightSideRow).CreateCell(1).CellStyle = CellStyle_1;

                                cellRegion = new CellRangeAddress(ListFormatIndex + RightSideRow, ListFormatIndex + RightSideRow, 2, 3);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(ListFormatIndex + RightSideRow).CreateCell(2).SetCellValue(ListFormat[ListFormatIndex].sValue);
                                sheetData.GetRow(ListFormatIndex + RightSideRow).GetCell(2).CellStyle = CellStyle_3;
                                sheetData.GetRow(ListFormatIndex + RightSideRow).CreateCell(3).CellStyle = CellStyle_3;

                                sheetData.GetRow(ListFormatIndex + RightSideRow).CreateCell(4).SetCellValue(ListFormat[ListFormatIndex].sUnit);
                                sheetData.GetRow(ListFormatIndex + RightSideRow).GetCell(4).CellStyle = CellStyle_4;

                                sheetData.GetRow(ListFormatIndex + RightSideRow).CreateCell(5).SetCellValue("");
                                sheetData.GetRow(ListFormatIndex + RightSideRow).GetCell(5).CellStyle = CellStyle_4;

                                cellRegion = new CellRangeAddress(ListFormatIndex + RightSideRow, ListFormatIndex + RightSideRow, 6, 7);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(ListFormatIndex + RightSideRow).CreateCell(6).SetCellValue(ListFormat[ListFormatIndex].sNote);
                                sheetData.GetRow(ListFormatIndex + RightSideRow).GetCell(6).CellStyle = CellStyle_7;
                                sheetData.GetRow(ListFormatIndex + RightSideRow).CreateCell(7).CellStyle = CellStyle_7;
                            }
                            // For example, if the statistics rows start at row 38 and there are 5
                            // of them, they fill rows 38 to 42. RightSideRow becomes 43 here, and
                            // after the blank-row step the Report Data title lands on row 44.
                            RightSideRow += ListFormat.Count;

                            // This leaves one empty row between the statistics and the report
                            // data.
                            RightSideRow++;//空白
                            // Only the full log gets raw report rows. The simple log stops after
                            // the statistics.
                            if (Single.Key == emLogType.FullData)
                            {
                                // The title row is created at the current position, and the two
                                // header rows and the records follow it with no gaps.
                                sheetData.CreateRow(RightSideRow);
                                // A pen test load widens the "Report Data" title merge to column
                                // 20. Otherwise it spans columns 0 to 17.
                                if (m_Panel_LocalVar.PanelTestTool_Var.bPenTestLoad)
                                {
                                    cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 0, 20);
                                }
                                else
                                {
                                    cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 0, 17);
                                }
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(0).SetCellValue("Report Data");
                                sheetData.GetRow(RightSideRow).GetCell(0).CellStyle = CellStyle_6;
                                // The styled title cells run to column 22 only for a pen test load
                                // on an MFT machine, and to column 20 otherwise.
                                if (m_Panel_LocalVar.PanelTestTool_Var.bPenTestLoad && MachineName == Machine.MFT)
                                {
                                    for (int i = 1; i <= 22; i++)
                                    {
                                        sheetData.GetRow(RightSideRow).CreateCell(i).CellStyle = CellStyle_6;
                                    }
                                }
                                else
                                {
                                    for (int i = 1; i <= 20; i++)
                                    {
                                        sheetData.GetRow(RightSideRow).CreateCell(i).CellStyle = CellStyle_6;
                                    }
                                }

                                // RightSideRow moves to the first of the two header rows. The
                                // second one is created together with the ID caption just below.
                                RightSideRow++;
                                sheetData.CreateRow(RightSideRow);
                                // The report header takes two rows. Single columns are merged
                                // vertically, and grouped columns get a merged caption on the
                                // first row with sub-captions on the second.
                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 0, 0);
                                // ID, PASS/NG and Deviation each fill a single column merged down
                                // over both header rows, with the lower cell styled so the border
                                // encloses the full height.
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(0).SetCellValue("ID");
                                sheetData.GetRow(RightSideRow).GetCell(0).CellStyle = CellStyle_Head;
                                // The second header row is created here. Every later
                                // GetRow(RightSideRow + 1) in the header depends on it existing.
                                sheetData.CreateRow(RightSideRow + 1).CreateCell(0).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 1, 1);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(1).SetCellValue("PASS/NG");
                                sheetData.GetRow(RightSideRow).GetCell(1).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(1).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 2, 2);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(2).SetCellValue("Deviation");
                                sheetData.GetRow(RightSideRow).GetCell(2).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(2).CellStyle = CellStyle_Head;

                                // The Golden Report caption spans columns 3 to 6 on the first
                                // header row, and its four coordinate sub-captions sit under it on
                                // the second.
                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 3, 6);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(3).SetCellValue("Golden Report (mm)");
                                sheetData.GetRow(RightSideRow).GetCell(3).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow).CreateCell(4).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow).CreateCell(5).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow).CreateCell(6).CellStyle = CellStyle_Head;

                                sheetData.GetRow(RightSideRow + 1).CreateCell(3).SetCellValue("Start Point X");
                                sheetData.GetRow(RightSideRow + 1).GetCell(3).CellStyle = CellStyle_Head;
                                // 3328 is 13 characters. In the full log this replaces the 2816
                                // that the condition table set for column 3, because the last
                                // SetColumnWidth on a column wins. The simple log keeps 2816 for
                                // columns 2 and 3.
                                sheetData.SetColumnWidth(3, 3328);//1664x2

                                sheetData.GetRow(RightSideRow + 1).CreateCell(4).SetCellValue("Start Point Y");
                                sheetData.GetRow(RightSideRow + 1).GetCell(4).CellStyle = CellStyle_Head;
                                sheetData.SetColumnWidth(4, 3328);//1664x2

                                sheetData.GetRow(RightSideRow + 1).CreateCell(5).SetCellValue("End Point X");
                                sheetData.GetRow(RightSideRow + 1).GetCell(5).CellStyle = CellStyle_Head;
                                sheetData.SetColumnWidth(5, 3328);//1664x2

                                sheetData.GetRow(RightSideRow + 1).CreateCell(6).SetCellValue("End Point Y");
                                sheetData.GetRow(RightSideRow + 1).GetCell(6).CellStyle = CellStyle_Head;
                                sheetData.SetColumnWidth(6, 3328);//1664x2

                                // The Touch Report (dot) group spans columns 7 and 8, with Point X
                                // and Point Y below it. No width is set for these columns on the
                                // data sheet, so they keep the default width.
                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 7, 8);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(7).SetCellValue("Touch Report (dot)");
                                sheetData.GetRow(RightSideRow).GetCell(7).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow).CreateCell(8).CellStyle = CellStyle_Head;

                                sheetData.GetRow(RightSideRow + 1).CreateCell(7).SetCellValue("Point X");
                                sheetData.GetRow(RightSideRow + 1).GetCell(7).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(8).SetCellValue("Point Y");
                                sheetData.GetRow(RightSideRow + 1).GetCell(8).CellStyle = CellStyle_Head;

                                //add dot-->mm
                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow, 9, 10);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(9).SetCellValue("Touch Report (dot --> mm)");
                                sheetData.GetRow(RightSideRow).GetCell(9).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow).CreateCell(10).CellStyle = CellStyle_Head;

                                sheetData.GetRow(RightSideRow + 1).CreateCell(9).SetCellValue("Point X");
                                sheetData.GetRow(RightSideRow + 1).GetCell(9).CellStyle = CellStyle_Head;
                                // 3840 is 15 characters, set for both mm columns 9 and 10.
                                sheetData.SetColumnWidth(9, 3840);//1920x2

                                sheetData.GetRow(RightSideRow + 1).CreateCell(10).SetCellValue("Point Y");
                                sheetData.GetRow(RightSideRow + 1).GetCell(10).CellStyle = CellStyle_Head;
                                sheetData.SetColumnWidth(10, 3840);//1920x2

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 11, 11);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(11).SetCellValue("Max Jitter(mm)");
                                sheetData.GetRow(RightSideRow).GetCell(11).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(11).CellStyle = CellStyle_Head;
                                sheetData.SetColumnWidth(11, 3328);//1664x2

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 12, 12);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(12).SetCellValue("Max Precision(mm)");
                                sheetData.GetRow(RightSideRow).GetCell(12).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(12).CellStyle = CellStyle_Head;
                                sheetData.SetColumnWidth(12, 3328);//1664x2

                                // Columns 13 to 20 each hold one caption merged over both header
                                // rows. No width is set for any of them.
                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 13, 13);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(13).SetCellValue("IS Border");
                                sheetData.GetRow(RightSideRow).GetCell(13).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(13).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 14, 14);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(14).SetCellValue("Status");
                                sheetData.GetRow(RightSideRow).GetCell(14).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(14).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 15, 15);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(15).SetCellValue("StDevP");
                                sheetData.GetRow(RightSideRow).GetCell(15).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(15).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 16, 16);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(16).SetCellValue("Pressure");
                                sheetData.GetRow(RightSideRow).GetCell(16).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(16).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 17, 17);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(17).SetCellValue("Tilt");
                                sheetData.GetRow(RightSideRow).GetCell(17).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(17).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 18, 18);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(18).SetCellValue("Azimuth");
                                sheetData.GetRow(RightSideRow).GetCell(18).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(18).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 19, 19);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(19).SetCellValue("Delta_T(ms)");
                                sheetData.GetRow(RightSideRow).GetCell(19).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(19).CellStyle = CellStyle_Head;

                                cellRegion = new CellRangeAddress(RightSideRow, RightSideRow + 1, 20, 20);
                                sheetData.AddMergedRegion(cellRegion);
                                sheetData.GetRow(RightSideRow).CreateCell(20).SetCellValue("FuncGen_Freq");
                                sheetData.GetRow(RightSideRow).GetCell(20).CellStyle = CellStyle_Head;
                                sheetData.GetRow(RightSideRow + 1).CreateCell(20).CellStyle = CellStyle_Head;

                                // Report records start right below the two-row header.
                                RightSideRow += 2;
                                // i walks the half-open range of this chunk, and RightSideRow
                                // moves down one row per record, so record StartIndex lands on the
                                // first row under the header.
                                for (int i = StartIndex; i < EndIndex; i++)
                                {
                                    // This stops the final, partial chunk. For example, with
                                    // 2,000,000 records the third sheet writes indices 1,800,000
                                    // to 1,999,999 and then breaks.
                                    if (i >= m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Count)
                                    {
                                        break;
                                    }
                                    // Records are taken by position, so the sheet keeps the list
                                    // order, including any iNumber values that failed the order
                                    // check above.
                                    LogFormate Data = m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i];
                                    sheetData.CreateRow(RightSideRow);
                                    // ID is written as text through ToString, so Excel stores it
                                    // as a string rather than a number.
                                    sheetData.GetRow(RightSideRow).CreateCell(0).SetCellValue(Data.iNumber.ToString());
                                    // A failed record is written as "FAIL", even though the header
                                    // caption reads PASS/NG.
                                    sheetData.GetRow(RightSideRow).CreateCell(1).SetCellValue((Data.isPass) ? "PASS" : "FAIL");
                                    // The Deviation column shows Tolerance under the tolerance
                                    // criterion, and the LSM value under any other criterion. An
                                    // LSM of -999 is written as the text "No_Judge" instead of a
                                    // number.
                                    if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria != Judgemant_Criteria.Tolerance)
                                    {
                                        if (Data.LSM != -999)
                                        {
                                            // Values are rounded to 3 decimals with midpoints
                                            // going to the even digit. For example, 0.0625 becomes
                                            // 0.062, not 0.063.
                                            sheetData.GetRow(RightSideRow).CreateCell(2).SetCellValue(Math.Round(Data.LSM, 3, MidpointRounding.ToEven));
                                        }
                                        else
                                        {
                                            sheetData.GetRow(RightSideRow).CreateCell(2).SetCellValue("No_Judge");
                                        }
                                    }
                                    else
                                    {
                                        sheetData.GetRow(RightSideRow).CreateCell(2).SetCellValue(Math.Round(Data.Tolerance, 3, MidpointRounding.ToEven));
                                    }
                                    // The golden start and end points and the mm coordinates are
                                    // rounded the same way as the deviation. The raw dot values in
                                    // columns 7 and 8 are written without rounding.
                                    sheetData.GetRow(RightSideRow).CreateCell(3).SetCellValue(Math.Round(Data.StartX_mm, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(4).SetCellValue(Math.Round(Data.StartY_mm, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(5).SetCellValue(Math.Round(Data.EndX_mm, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(6).SetCellValue(Math.Round(Data.EndY_mm, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(7).SetCellValue(Data.X_Raw);
                                    sheetData.GetRow(RightSideRow).CreateCell(8).SetCellValue(Data.Y_Raw);
                                    sheetData.GetRow(RightSideRow).CreateCell(9).SetCellValue(Math.Round(Data.X_mm, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(10).SetCellValue(Math.Round(Data.Y_mm, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(11).SetCellValue(Math.Round(Data.JitterMax_mm, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(12).SetCellValue(Math.Round(Data.PrecisionMax_mm, 3, MidpointRounding.ToEven));
                                    // A border record shows a check mark and any other record gets
                                    // an empty string. Either way the cell exists, so the styling
                                    // loop below can reach it.
                                    sheetData.GetRow(RightSideRow).CreateCell(13).SetCellValue((Data.isBorder) ? "✓" : "");
                                    sheetData.GetRow(RightSideRow).CreateCell(14).SetCellValue(Data.Status);
                                    sheetData.GetRow(RightSideRow).CreateCell(15).SetCellValue(Math.Round(Data.stdDevP, 3, MidpointRounding.ToEven));
                                    // Pressure, Delta_T and FrequencyRecord are written as they
                                    // are, with no rounding.
                                    sheetData.GetRow(RightSideRow).CreateCell(16).SetCellValue(Data.Pressure);
                                    sheetData.GetRow(RightSideRow).CreateCell(17).SetCellValue(Math.Round(Data.Tilt, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(18).SetCellValue(Math.Round(Data.Azimuth, 3, MidpointRounding.ToEven));
                                    sheetData.GetRow(RightSideRow).CreateCell(19).SetCellValue(Data.Delta_T);
                                    sheetData.GetRow(RightSideRow).CreateCell(20).SetCellValue(Data.FrequencyRecord);
                                    // All 21 cells (columns 0 to 20) were created just above, so
                                    // GetCell never returns null here. Failed records are written
                                    // in the red font and passed ones in black.
                                    if (Data.isPass)
                                    {
                                        for (int j = 0; j < 21; j++)
                                        {
                                            sheetData.GetRow(RightSideRow).GetCell(j).CellStyle = CellStyle_Black;
                                        }
                                    }
                                    else
                                    {
                                        for (int j = 0; j < 21; j++)
                                        {
                                            sheetData.GetRow(RightSideRow).GetCell(j).CellStyle = CellStyle_Red;
                                        }
                                    }
                                    // Each record takes one sheet row. In a full 900000-record
                                    // chunk, the last record lands 899999 rows below the first
                                    // record row.
                                    RightSideRow++;
                                }
                            }
                        }


                        // Both bitmap files must already exist under the log folder, named with
                        // the project, the pattern style and the same StartTime format as the log
                        // files. ReadAllBytes throws if either is missing. The exception then
                        // skips Write, so the log file is left empty and the finally block only
                        // closes it.
                        byte[] pngbytes = File.ReadAllBytes(sPath + _sFolderName + @"\" + sProjectName + "_" + Res.Key.PatternFormat.PatternStyle.ToString() + "_" + m_Panel_LocalVar.PanelTestTool_Var.StartTime.ToString("yyyy_MM_dd_HH_mm_ss") + "_Bitmap.png");
                        // AddPicture returns the index of the stored image, which CreatePicture
                        // below uses to link the shape to these bytes.
                        int idx = workbook.AddPicture(pngbytes, NPOI.SS.UserModel.PictureType.PNG);

                        // The sheet is named after the pattern style, for example Bitmap_Dot, and
                        // follows that pattern's data sheets in tab order.
                        ISheet sheetPic = workbook.CreateSheet("Bitmap_" + Res.Key.PatternFormat.PatternStyle.ToString());

                        var draw = sheetPic.CreateDrawingPatriarch();
                        // Only the top-left corner (column 2, row 2) is meaningful. Resize then
                        // sets the picture's extent from the image's own pixel size, so the zero
                        // end cell and column are not used as the bottom-right corner.
                        var anchor0 = new XSSFClientAnchor(0, 0, 0, 0, 2, 2, 0, 0);
                        var shape0 = (XSSFPicture)draw.CreatePicture(anchor0, idx);
                        shape0.Resize();

                        // The second file differs only by its _OriginalBitmap suffix and must
                        // exist under the same rule. Its image goes on a sheet such as
                        // Bitmap_Dot_Original.
                        byte[] pngbytesOriginal = File.ReadAllBytes(sPath + _sFolderName + @"\" + sProjectName + "_" + Res.Key.PatternFormat.PatternStyle.ToString() + "_" + m_Panel_LocalVar.PanelTestTool_Var.StartTime.ToString("yyyy_MM_dd_HH_mm_ss") + "_OriginalBitmap.png");
                        int idxOriginal = workbook.AddPicture(pngbytesOriginal, NPOI.SS.UserModel.PictureType.PNG);

                        ISheet sheetPicOriginal = workbook.CreateSheet("Bitmap_" + Res.Key.PatternFormat.PatternStyle.ToString() + "_Original");

                        var drawOriginal = sheetPicOriginal.CreateDrawingPatriarch();
                        // This repeats the anchor and Resize placement used for the first bitmap
                        // sheet.
                        var anchor0Original = new XSSFClientAnchor(0, 0, 0, 0, 2, 2, 0, 0);
                        var shape0Original = (XSSFPicture)drawOriginal.CreatePicture(anchor0Original, idxOriginal);
                        shape0Original.Resize();
                    }

                    #region CheckList
                    // The banner lines go from row 1 down, leaving row 0 empty. The CheckList
                    // header is fixed at row 7, so this layout relies on the banner being six
                    // lines or fewer.
                    for (int i = 0; i < Txt.Count; i++)
                    {
                        // Each banner line goes to column 0 of its own row, one row below its
                        // index in Txt.
                        sheet.CreateRow(i + 1);
                        sheet.GetRow(i + 1).CreateCell(0).SetCellValue(Txt[i]);
                    }


                    // The column header row sits at row 7, and checklist items follow from row 8.
                    sheet.CreateRow(7);
                    // The CheckList header merges Item over columns 0 and 1 and Value over columns
                    // 2 to 4, with Unit in column 5 and Note in column 6. Every checklist row
                    // below keeps that seven-column layout.
                    var cellregionx = new CellRangeAddress(7, 7, 0, 1);
                    sheet.AddMergedRegion(cellregionx);
                    sheet.GetRow(7).CreateCell(0).SetCellValue("Item");
                    sheet.GetRow(7).GetCell(0).CellStyle = CellStyle_Head;
                    // 4608 is 18 characters.
                    sheet.SetColumnWidth(0, 4608);//2304x2
                    sheet.GetRow(7).CreateCell(1).CellStyle = CellStyle_Head;
                    cellregionx = new CellRangeAddress(7, 7, 2, 4);
                    sheet.AddMergedRegion(cellregionx);
                    sheet.GetRow(7).CreateCell(2).SetCellValue("Value");
                    sheet.GetRow(7).GetCell(2).CellStyle = CellStyle_Head;
                    sheet.GetRow(7).CreateCell(3).CellStyle = CellStyle_Head;
                    sheet.GetRow(7).CreateCell(4).CellStyle = CellStyle_Head;
                    sheet.GetRow(7).CreateCell(5).SetCellValue("Unit");
                    sheet.GetRow(7).GetCell(5).CellStyle = CellStyle_Head;
                    sheet.GetRow(7).CreateCell(6).SetCellValue("Note");
                    sheet.GetRow(7).GetCell(6).CellStyle = CellStyle_Head;
                    ListFormat = new List<CheckList_Format>();
                    // Checklist item k is written to row 8 + k, directly under the header on row
                    // 7.
                    ListFormat = AddCheckListData();
                    for (int i = 0; i < ListFormat.Count; i++)
                    {
                        sheet.CreateRow(i + 8);
                        // Rows whose item name is one of these three section titles become a
                        // full-width merged heading across columns 0 to 6 instead of a data row.
                        if (ListFormat[i].sItemName == "General" || ListFormat[i].sItemName == "Dimensions" || ListFormat[i].sItemName == "Electrical")
                        {
                            cellregionx = new CellRangeAddress(i + 8, i + 8, 0, 6);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + 8).CreateCell(0).SetCellValue(ListFormat[i].sItemName);
                            sheet.GetRow(i + 8).GetCell(0).CellStyle = CellStyle_6;
                            sheet.GetRow(i + 8).CreateCell(1).CellStyle = CellStyle_6;
                            sheet.GetRow(i + 8).CreateCell(2).CellStyle = CellStyle_6;
                            sheet.GetRow(i + 8).CreateCell(3).CellStyle = CellStyle_6;
                            sheet.GetRow(i + 8).CreateCell(4).CellStyle = CellStyle_6;
                            sheet.GetRow(i + 8).CreateCell(5).CellStyle = CellStyle_6;
                            sheet.GetRow(i + 8).CreateCell(6).CellStyle = CellStyle_6;
                        }
                        else if (ListFormat[i].sSubItemName != null && ListFormat[i].sSubValue != null)
                        {
                            sheet.GetRow(i + 8).CreateCell(0).SetCellValue(ListFormat[i].sItemName);
                            sheet.GetRow(i + 8).CreateCell(1).SetCellValue(ListFormat[i].sSubItemName);
                            sheet.GetRow(i + 8).GetCell(0).CellStyle = CellStyle_1;
                            sheet.GetRow(i + 8).GetCell(1).CellStyle = CellStyle_1;
                            // Column 1 gets 3840, which is 15 characters, only when at least one
                            // row of this kind exists.
                            sheet.SetColumnWidth(1, 3840);//1920x2
                            sheet.GetRow(i + 8).CreateCell(2).SetCellValue(ListFormat[i].sValue);
                            sheet.GetRow(i + 8).GetCell(2).CellStyle = CellStyle_3;
                            cellregionx = new CellRangeAddress(i + 8, i + 8, 3, 4);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + 8).CreateCell(3).SetCellValue(ListFormat[i].sSubValue);
                            sheet.GetRow(i + 8).GetCell(3).CellStyle = CellStyle_3;
                            sheet.GetRow(i + 8).CreateCell(4).CellStyle = CellStyle_3;
                            sheet.GetRow(i + 8).CreateCell(5).SetCellValue(ListFormat[i].sUnit);
                            sheet.GetRow(i + 8).GetCell(5).CellStyle = CellStyle_4;
                            sheet.GetRow(i + 8).CreateCell(6).SetCellValue(ListFormat[i].sNote);
                            sheet.GetRow(i + 8).GetCell(6).CellStyle = CellStyle_7;
                        }
                        else
                        {
                            // Items that lack a sub-item or a sub-value merge the name over
                            // columns 0 and 1 and the value over columns 2 to 4, matching the
                            // header merges.
                            cellregionx = new CellRangeAddress(i + 8, i + 8, 0, 1);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + 8).CreateCell(0).SetCellValue(ListFormat[i].sItemName);
                            sheet.GetRow(i + 8).GetCell(0).CellStyle = CellStyle_1;
                            sheet.GetRow(i + 8).CreateCell(1).CellStyle = CellStyle_1;
                            cellregionx = new CellRangeAddress(i + 8, i + 8, 2, 4);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + 8).CreateCell(2).SetCellValue(ListFormat[i].sValue);
                            sheet.GetRow(i + 8).GetCell(2).CellStyle = CellStyle_3;
                            sheet.GetRow(i + 8).CreateCell(3).CellStyle = CellStyle_3;
                            sheet.GetRow(i + 8).CreateCell(4).CellStyle = CellStyle_3;
                            sheet.GetRow(i + 8).CreateCell(5).SetCellValue(ListFormat[i].sUnit);
                            sheet.GetRow(i + 8).GetCell(5).CellStyle = CellStyle_4;
                            sheet.GetRow(i + 8).CreateCell(6).SetCellValue(ListFormat[i].sNote);
                            sheet.GetRow(i + 8).GetCell(6).CellStyle = CellStyle_7;
                        }
                        sheet.AutoSizeColumn(i + 8);
                    }
                    // The verification block starts on the row right after the last checklist row.
                    // For example, 12 checklist items fill rows 8 to 19, so index is 20.
                    int index = 8 + ListFormat.Count;
                    ListFormat = new List<CheckList_Format>();
                    // The verification list follows the checklist directly, with no blank row. Its
                    // rows take one of three layouts, chosen by sItemName.
                    ListFormat = AddVerificationItem();
                    for (int i = 0; i < ListFormat.Count; i++)
                    {
                        // i + index is the row of this entry. index grows by one after each
                        // two-row item, so items never overlap.
                        sheet.CreateRow(i + index);
                        // The title row of the verification list spans columns 0 to 13, matching
                        // the widest item row below.
                        if (ListFormat[i].sItemName == "Verification Items List")
                        {
                            cellregionx = new CellRangeAddress(i + index, i + index, 0, 13);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(0).SetCellValue(ListFormat[i].sItemName);
                            sheet.GetRow(i + index).GetCell(0).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(1).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(2).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(3).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(4).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(5).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(6).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(7).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(8).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(9).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(10).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(11).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(12).CellStyle = CellStyle_6;
                            sheet.GetRow(i + index).CreateCell(13).CellStyle = CellStyle_6;
                        }
                        else if (ListFormat[i].sItemName == "Item")
                        {
                            cellregionx = new CellRangeAddress(i + index, i + index, 0, 1);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(0).SetCellValue(ListFormat[i].sItemName);
                            sheet.GetRow(i + index).GetCell(0).CellStyle = CellStyle_Head;
                            sheet.GetRow(i + index).CreateCell(1).CellStyle = CellStyle_Head;

                            sheet.GetRow(i + index).CreateCell(2).SetCellValue(ListFormat[i].sValue);
                            sheet.GetRow(i + index).GetCell(2).CellStyle = CellStyle_Head;

                            sheet.GetRow(i + index).CreateCell(3).SetCellValue(ListFormat[i].sUnit);
                            sheet.GetRow(i + index).GetCell(3).CellStyle = CellStyle_Head;

                            sheet.GetRow(i + index).CreateCell(4).SetCellValue(ListFormat[i].sBorderMax);
                            sheet.GetRow(i + index).GetCell(4).CellStyle = CellStyle_Head;
                            // These widths are in 1/256 of a character, so 2560 is 10 characters,
                            // 3840 is 15 and 5120 is 20.
                            sheet.SetColumnWidth(4, 2560);//1280x2

                            sheet.GetRow(i + index).CreateCell(5).SetCellValue(ListFormat[i].sBorderAverage);
                            sheet.GetRow(i + index).GetCell(5).CellStyle = CellStyle_Head;
                            sheet.SetColumnWidth(5, 3840);//1920x2

                            sheet.GetRow(i + index).CreateCell(6).SetCellValue(ListFormat[i].sBorderMin);
                            sheet.GetRow(i + index).GetCell(6).CellStyle = CellStyle_Head;
                            sheet.SetColumnWidth(6, 2560);//1280x2

                            sheet.GetRow(i + index).CreateCell(7).SetCellValue(ListFormat[i].sBorderPassRate);
                            sheet.GetRow(i + index).GetCell(7).CellStyle = CellStyle_Head;
                            sheet.SetColumnWidth(7, 5120);//2560x2

                            sheet.GetRow(i + index).CreateCell(8).SetCellValue(ListFormat[i].sNonBorderMax);
                            sheet.GetRow(i + index).GetCell(8).CellStyle = CellStyle_Head;
                            sheet.SetColumnWidth(8, 3840);//1920x2

                            sheet.GetRow(i + index).CreateCell(9).SetCellValue(ListFormat[i].sNonBorderAverage);
                            sheet.GetRow(i + index).GetCell(9).CellStyle = CellStyle_Head;
                            sheet.SetColumnWidth(9, 5120);//2560x2

                            sheet.GetRow(i + index).CreateCell(10).SetCellValue(ListFormat[i].sNonBorderMin);
                            sheet.GetRow(i + index).GetCell(10).CellStyle = CellStyle_Head;
                            sheet.SetColumnWidth(10, 3840);//1920x2

                            sheet.GetRow(i + index).CreateCell(11).SetCellValue(ListFormat[i].sNonBorderPassRate);
                            sheet.GetRow(i + index).GetCell(11).CellStyle = CellStyle_Head;
                            sheet.SetColumnWidth(11, 5120);//2560x2

                            sheet.GetRow(i + index).CreateCell(12).SetCellValue(ListFormat[i].sResult);
                            sheet.GetRow(i + index).GetCell(12).CellStyle = CellStyle_Head;

                            sheet.GetRow(i + index).CreateCell(13).SetCellValue(ListFormat[i].sNote);
                            sheet.GetRow(i + index).GetCell(13).CellStyle = CellStyle_Head;
                            sheet.SetColumnWidth(11, 6400);//3200x2
                        }
                        else
                        {
                            // Each verification item uses two rows: the first holds sSubItemName
                            // and sValue, the second sSubItemName_2 and sSubValue. The item name
                            // and every column from 4 onward are merged down over both rows.
                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 0, 0);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(0).SetCellValue(ListFormat[i].sItemName);
                            sheet.GetRow(i + index).GetCell(0).CellStyle = CellStyle_2;
                            // The item's second row is created here, and every write below that
                            // uses GetRow(i + index + 1) relies on it.
                            sheet.CreateRow(i + index + 1).CreateCell(0).CellStyle = CellStyle_2;

                            sheet.GetRow(i + index).CreateCell(1).SetCellValue(ListFormat[i].sSubItemName);
                            sheet.GetRow(i + index).GetCell(1).CellStyle = CellStyle_1;
                            sheet.GetRow(i + index + 1).CreateCell(1).SetCellValue(ListFormat[i].sSubItemName_2);
                            sheet.GetRow(i + index + 1).GetCell(1).CellStyle = CellStyle_1;

                            sheet.GetRow(i + index).CreateCell(2).SetCellValue(ListFormat[i].sValue);
                            sheet.GetRow(i + index).GetCell(2).CellStyle = CellStyle_3;
                            sheet.GetRow(i + index + 1).CreateCell(2).SetCellValue(ListFormat[i].sSubValue);
                            sheet.GetRow(i + index + 1).GetCell(2).CellStyle = CellStyle_3;

                            sheet.GetRow(i + index).CreateCell(3).SetCellValue(ListFormat[i].sUnit);
                            sheet.GetRow(i + index).GetCell(3).CellStyle = CellStyle_3;
                            // The unit is written on both rows, because each row carries its own
                            // value.
                            sheet.GetRow(i + index + 1).CreateCell(3).SetCellValue(ListFormat[i].sUnit);
                            sheet.GetRow(i + index + 1).GetCell(3).CellStyle = CellStyle_3;

                            // Columns 4 to 13 are each merged over both rows, with the lower cell
                            // styled so the border encloses the full height.
                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 4, 4);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(4).SetCellValue(ListFormat[i].sBorderMax);
                            sheet.GetRow(i + index).GetCell(4).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(4).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 5, 5);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(5).SetCellValue(ListFormat[i].sBorderAverage);
                            sheet.GetRow(i + index).GetCell(5).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(5).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 6, 6);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(6).SetCellValue(ListFormat[i].sBorderMin);
                            sheet.GetRow(i + index).GetCell(6).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(6).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 7, 7);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(7).SetCellValue(ListFormat[i].sBorderPassRate);
                            sheet.GetRow(i + index).GetCell(7).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(7).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 8, 8);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(8).SetCellValue(ListFormat[i].sNonBorderMax);
                            sheet.GetRow(i + index).GetCell(8).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(8).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 9, 9);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(9).SetCellValue(ListFormat[i].sNonBorderAverage);
                            sheet.GetRow(i + index).GetCell(9).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(9).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 10, 10);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(10).SetCellValue(ListFormat[i].sNonBorderMin);
                            sheet.GetRow(i + index).GetCell(10).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(10).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 11, 11);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(11).SetCellValue(ListFormat[i].sNonBorderPassRate);
                            sheet.GetRow(i + index).GetCell(11).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(11).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 12, 12);
                            sheet.AddMergedRegion(cellregionx);
                            sheet.GetRow(i + index).CreateCell(12).SetCellValue(ListFormat[i].sResult);
                            sheet.GetRow(i + index).GetCell(12).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(12).CellStyle = CellStyle_5;

                            cellregionx = new CellRangeAddress(i + index, i + index + 1, 13, 13);
                            sheet.AddMergedRegion(cellregionx);
                            // Excel caps a cell at 32,767 characters. A note longer than 30000 is
                            // replaced by a fixed marker instead of being written, which keeps the
                            // value under that cap with room to spare.
                            bool bShortenWrite = (ListFormat[i].sNote.Length > 30000) ? true : false;
                            if (!bShortenWrite)
                            {
                                sheet.GetRow(i + index).CreateCell(13).SetCellValue(ListFormat[i].sNote);
                            }
                            else
                            {
                                // The marker is written in place of the note, so none of the
                                // note's text appears in the sheet when it is longer than 30000
                                // characters.
                                sheet.GetRow(i + index).CreateCell(13).SetCellValue("Out Of Range");
                            }
                            sheet.GetRow(i + index).GetCell(13).CellStyle = CellStyle_5;
                            sheet.GetRow(i + index + 1).CreateCell(13).CellStyle = CellStyle_5;

                            // Bumping index accounts for the extra row this item used, so the next
                            // item starts two rows lower. For example, i=3 with index=20 fills
                            // rows 23 and 24, and then i=4 with index 21 starts at row 25.
                            index++;
                        }
                        sheet.AutoSizeColumn(i + index);
                    }
                    #endregion

                    // The scale and offset sheet is added only when scale calculation is enabled.
                    if (m_Panel_LocalVar.PanelTestTool_Var.SettingVar.isCalculateScale)
                    {
                        // The sheet holds four blocks: X scales, Y scales, then X offsets and Y
                        // offsets, each under its own caption row.
                        ISheet sheetScale = workbook.CreateSheet("Record Scale & Offset");
                        sheetScale.CreateRow(0);
                        // Row 0 is the caption row for the X scale records.
                        sheetScale.GetRow(0).CreateCell(0).SetCellValue("X");
                        sheetScale.GetRow(0).GetCell(0).CellStyle = CellStyle_1;
                        sheetScale.GetRow(0).CreateCell(1).SetCellValue("NEW_LCM_MIDDLE_SCALE");
                        sheetScale.GetRow(0).GetCell(1).CellStyle = CellStyle_1;
                        sheetScale.GetRow(0).CreateCell(2).SetCellValue("Max - Min");
                        sheetScale.GetRow(0).GetCell(2).CellStyle = CellStyle_1;

                        // X scale records start at row 1 under the X header at row 0. The Y header
                        // row follows directly after the last X record.
                        int ScaleIndex = 1;
                        foreach (ScaleElement Single2 in m_Panel_LocalVar.VarPanelTest_Multi.ListAllScaleRecordX)
                        {
                            sheetScale.CreateRow(ScaleIndex);
                            sheetScale.GetRow(ScaleIndex).CreateCell(0).SetCellValue("X");
                            // Values are written as text through ToString, so Excel treats them as
                            // strings. A double's decimal separator follows the current culture.
                            sheetScale.GetRow(ScaleIndex).CreateCell(1).SetCellValue(Single2.iScaleValue.ToString());
                            sheetScale.GetRow(ScaleIndex).CreateCell(2).SetCellValue(Single2.dOffsetMaxMinusMin.ToString());
                            ScaleIndex++;
                        }
                        // The Y scale caption row comes straight after the last X record, with no
                        // blank row. With no X records it sits on row 1.
                        sheetScale.CreateRow(ScaleIndex);
                        sheetScale.GetRow(ScaleIndex).CreateCell(0).SetCellValue("Y");
                        sheetScale.GetRow(ScaleIndex).GetCell(0).CellStyle = CellStyle_1;
                        sheetScale.GetRow(ScaleIndex).CreateCell(1).SetCellValue("NEW_LCM_MIDDLE_SCALE");
                        sheetScale.GetRow(ScaleIndex).GetCell(1).CellStyle = CellStyle_1;
                        sheetScale.GetRow(ScaleIndex).CreateCell(2).SetCellValue("Max - Min");
                        sheetScale.GetRow(ScaleIndex).GetCell(2).CellStyle = CellStyle_1;
                        ScaleIndex++;
                        foreach (ScaleElement Single2 in m_Panel_LocalVar.VarPanelTest_Multi.ListAllScaleRecordY)
                        {
                            sheetScale.CreateRow(ScaleIndex);
                            sheetScale.GetRow(ScaleIndex).CreateCell(0).SetCellValue("Y");
                            sheetScale.GetRow(ScaleIndex).CreateCell(1).SetCellValue(Single2.iScaleValue.ToString());
                            sheetScale.GetRow(ScaleIndex).CreateCell(2).SetCellValue(Single2.dOffsetMaxMinusMin.ToString());
                            ScaleIndex++;
                        }
                        // One row is left empty between the scale block and the offset block.
                        int RightSideRow = ScaleIndex + 1;
                        sheetScale.CreateRow(RightSideRow);
                        // The offset caption rows mirror the scale ones but label columns 1 and 2
                        // NEW_OFFSET and AVERAGE.
                        sheetScale.GetRow(RightSideRow).CreateCell(0).SetCellValue("X");
                        sheetScale.GetRow(RightSideRow).GetCell(0).CellStyle = CellStyle_1;
                        sheetScale.GetRow(RightSideRow).CreateCell(1).SetCellValue("NEW_OFFSET");
                        sheetScale.GetRow(RightSideRow).GetCell(1).CellStyle = CellStyle_1;
                        sheetScale.GetRow(RightSideRow).CreateCell(2).SetCellValue("AVERAGE");
                        sheetScale.GetRow(RightSideRow).GetCell(2).CellStyle = CellStyle_1;

                        // RightSideRow is advanced before each write, so the records land right
                        // under their header row. Empty lists leave just the header.
                        foreach (OffsetElement Single2 in m_Panel_LocalVar.VarPanelTest_Multi.ListAllOffsetRecordX)
                        {
                            RightSideRow++;
                            sheetScale.CreateRow(RightSideRow);
                            sheetScale.GetRow(RightSideRow).CreateCell(0).SetCellValue("X");
                            sheetScale.GetRow(RightSideRow).CreateCell(1).SetCellValue(Single2.iOffset.ToString());
                            sheetScale.GetRow(RightSideRow).CreateCell(2).SetCellValue(Single2.dOffsetAverage.ToString());
                        }
                        // The Y offset caption row is the row after the last X offset record, or
                        // directly after the X caption when that list is empty.
                        RightSideRow++;
                        sheetScale.CreateRow(RightSideRow);
                        sheetScale.GetRow(RightSideRow).CreateCell(0).SetCellValue("Y");
                        sheetScale.GetRow(RightSideRow).GetCell(0).CellStyle = CellStyle_1;
                        sheetScale.GetRow(RightSideRow).CreateCell(1).SetCellValue("NEW_OFFSET");
                        sheetScale.GetRow(RightSideRow).GetCell(1).CellStyle = CellStyle_1;
                        sheetScale.GetRow(RightSideRow).CreateCell(2).SetCellValue("AVERAGE");
                        sheetScale.GetRow(RightSideRow).GetCell(2).CellStyle = CellStyle_1;

                        foreach (OffsetElement Single2 in m_Panel_LocalVar.VarPanelTest_Multi.ListAllOffsetRecordY)
                        {
                            RightSideRow++;
                            sheetScale.CreateRow(RightSideRow);
                            sheetScale.GetRow(RightSideRow).CreateCell(0).SetCellValue("Y");
                            sheetScale.GetRow(RightSideRow).CreateCell(1).SetCellValue(Single2.iOffset.ToString());
                            sheetScale.GetRow(RightSideRow).CreateCell(2).SetCellValue(Single2.dOffsetAverage.ToString());
                        }


                    }

                    // The whole workbook is serialized into the stream opened earlier, in one go.
                    workbook.Write(fs);//向打开的这个xls文件中写入sheet表并保存。  
                    workbook.Close();//注意要用workbook.Close()来释放，不要用workbook.Dispose()，不然第二次连续导出时可能会提示“位置错”的错误，因为xlsx格式和xls格式不一样 
                    workbook = null;
                    sheet = null;
                    // ListFormat can be cleared and dropped here because the next pass assigns it
                    // a new list before any read.
                    ListFormat.Clear();
                    ListFormat = null;
                    // Disposing the stream releases the file handle once the workbook has been
                    // written to it.
                    fs.Dispose();
                    #endregion
                }
                finally
                {
                    // This runs on both success and exception, so the file handle is always
                    // released. Disposing again after the earlier Dispose has no further effect.
                    if (fs != null)
                        ((IDisposable)fs).Dispose();
                }
            }
        }
    }
}
