/*
 * Builds the settings entries for the painting test and prepares the shared colour buffers that
 * the painting tool reads later. vbLineTest_Init copies the enPaintingTest status out of
 * ArrTestResult and gives it one empty report slot. For each selected pattern it adds a common
 * on/off entry, then that pattern's own keys. Each key's item name and default value come from its
 * enum description, written as "name=default" and split on '='. AddPaintKeys handles the key
 * groups that share one format, and the other keys are added one call at a time with their own
 * ranges. Finally the method sizes the finger colour arrays in LocalVariable.PaintTool_Var from
 * _BasicColor_ and stores the status back into the array.
 */
#pragma warning disable 1570, 1574
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Data;


using ThirdPartyTools;

using CommonExt;

namespace FuncMethodCmd
{
    /// <summary>
    /// VB_Line
    /// 訊號類別 enPaintTestPattern
    /// </summary>
    public partial class SensorTestTool
    {
        #region VB_Line
        /// <summary>
        /// Registers the settings page's painting keys ("key=default" descriptions), editable, in
        /// the given format; Integer defaults are parsed.
        /// </summary>
        private void AddPaintKeys(ref List<MultiSenTest_VAR._SPEC_> SPEC, string itemDesp, enSPECFormat Format, params Enum[] Keys)
        {
            // Keys are registered in the order they are passed, so the params order is the order
            // the entries are added to SPEC.
            foreach (Enum key in Keys)
            {
                // Index 0 becomes the item name and index 1 the default, so the split must give at
                // least two parts. A description with no '=' makes strargs[1] throw
                // IndexOutOfRangeException. For a made-up description "A = 5", trimming gives
                // ["A", "5"].
                string[] strargs = EnumExtensions.DescArr(key, '=').Select(x => x.Trim()).ToArray();
                // Only the Integer format turns the default into an int, so "A = 5" registers the
                // boxed int 5. The _String and _Hex formats pass the trimmed text through as it
                // is. Int32.Parse throws FormatException on text that is not an integer, and that
                // exception leaves vbLineTest_Init before it writes the status back.
                object value = (Format == enSPECFormat.Integer) ? (object)Int32.Parse(strargs[1]) : strargs[1];
                // Every key added through this helper is an editable field visible in both places,
                // with no Max or Min limits.
                AddLineTestItemAttributes(ref SPEC, itemDesp, strargs[0], value, enSPECShowType.Edit, Format, enSPECVisible.Both);
            }
        }

        /// <summary>
        /// Registers the painting test entry for each selected pattern, and makes sure the
        /// finger colour buffers exist. An empty lsPattern registers no items, but the report
        /// arrays and colour buffers are still prepared. It always returns true. A default value
        /// that fails to parse throws instead of returning.
        /// </summary>
        public bool vbLineTest_Init(List<enPaintTestPattern> lsPattern)
        /// init測試項
        {
            // test item #getTestresult
            MultiSenTest_VAR.TestStatus tmpStatus =
                ArrTestResult[TestItemNameDefine.enPaintingTest];
            // tmpStatus is stored back into ArrTestResult[enPaintingTest] at the end of the method.
            // Every edit made here reaches the array only through that final assignment, so an
            // early return would drop all of them.
            tmpStatus.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enPaintingTest);

            // 測試結果可能會有多個,如 partial report 所需
            tmpStatus.iResultCnts = 1;
            // Every report array is sized by iResultCnts, so all of them line up index by index.
            // Here that means one slot each.
            tmpStatus.ReportPageName = new string[tmpStatus.iResultCnts];
            // Only the outer array is created, so each row-header entry stays null until some
            // other code fills it.
            tmpStatus.RowHeaderName = new string[tmpStatus.iResultCnts][];
            // The DataTable slots start out null, so the loop below fills each one with an empty
            // table.
            tmpStatus.DT_ReportArr = new DataTable[tmpStatus.iResultCnts];
            for (int i = 0; i < tmpStatus.iResultCnts; i++)
            {
                tmpStatus.DT_ReportArr[i] = new DataTable();
            }
            // One true flag per report slot marks every report as still empty at the start.
            tmpStatus.IsReportNull = Enumerable.Repeat(true, tmpStatus.iResultCnts).ToList();

            // 起訖測試項 by PaintToolStatus
            string[] strargs = new string[0];
            // Repeated patterns are not filtered out, so a duplicate adds its entries again under
            // the same itemDesp. What that does depends on how the Add methods treat repeated
            // names.
            foreach (var p in lsPattern) // slot_SelectTestPattern #sn_tool
            {
                // 所有圖型需要的共同項
                string itemDesp = p.ToString();
                // The item name is the enum member's own name, so every entry for this pattern is
                // grouped under it. The common entry is a True/False combo shown only on the UI,
                // and its value argument is 1.
                AddTestItemAttributes(ref tmpStatus.SPEC, itemDesp, 1, "True;False", enSPECShowType.Combo, enSPECFormat.Condition, enSPECVisible.UI);

                // A pattern that matches no case reaches the default branch and gets only the
                // common entry above.
                switch (p) // 如果是有畫點的部分
                {
                    // The settings page's rectangle patterns: the keys of INI_Name_PaintRectangle.
                    case enPaintTestPattern.Paint_PaintRectangle:
                    // These four patterns share the same rectangle key set and differ only in
                    // itemDesp.
                    case enPaintTestPattern.Paint_PenRectangle:
                    case enPaintTestPattern.Finger_Rectangle_Logo:
                    case enPaintTestPattern.Pen_Rectangle_Logo:
                        // TimeOut is the only Integer key registered before LineSetting, so it
                        // comes first in the entry order.
                        AddPaintKeys(ref tmpStatus.SPEC, itemDesp, enSPECFormat.Integer, INI_Name_PaintRectangle.TimeOut);
                        AddPaintKeys(ref tmpStatus.SPEC, itemDesp, enSPECFormat._String, INI_Name_PaintRectangle.LineSetting);
                        // One call registers four Integer keys, in the order Retry, FingerNumber,
                        // LineGap, RangeWidth.
                        AddPaintKeys(ref tmpStatus.SPEC, itemDesp, enSPECFormat.Integer, INI_Name_PaintRectangle.Retry, INI_Name_PaintRectangle.FingerNumber,
                            INI_Name_PaintRectangle.LineGap, INI_Name_PaintRectangle.RangeWidth);
                        // The colours are "0xRRGGBB" texts.
                        AddPaintKeys(ref tmpStatus.SPEC, itemDesp, enSPECFormat._Hex, INI_Name_PaintRectangle.Rectangle, INI_Name_PaintRectangle.StartEllipse,
                            INI_Name_PaintRectangle.EndEllipse, INI_Name_PaintRectangle.Direction, INI_Name_PaintRectangle.PassEllipse, INI_Name_PaintRectangle.Background);
                        // Leaving the switch here means the rectangle patterns get none of the
                        // per-line keys below.
                        break;

                    // The settings page's cross patterns: the keys of INI_Name_PaintCross.
                    case enPaintTestPattern.Paint_PaintCross:
                    // The cross key set is like the rectangle one, without FingerNumber, LineGap
                    // and the Rectangle colour key.
                    case enPaintTestPattern.Paint_PenCross:
                    case enPaintTestPattern.Finger_Cross_Logo:
                    case enPaintTestPattern.Pen_Cross_Logo:
                        // The timeout is still parsed as an int, so a text default fails here just
                        // as it does in AddPaintKeys.
                        AddPaintKeys(ref tmpStatus.SPEC, itemDesp, enSPECFormat.Integer, INI_Name_PaintCross.TimeOut);
                        AddPaintKeys(ref tmpStatus.SPEC, itemDesp, enSPECFormat._String, INI_Name_PaintCross.LineSetting);
                        // Only Retry and RangeWidth are registered as Integer keys for the cross
                        // patterns.
                        AddPaintKeys(ref tmpStatus.SPEC, itemDesp, enSPECFormat.Integer, INI_Name_PaintCross.Retry, INI_Name_PaintCross.RangeWidth);
                        // These colour keys keep their defaults as text, because the _Hex format
                        // is not parsed by AddPaintKeys.
                        AddPaintKeys(ref tmpStatus.SPEC, itemDesp, enSPECFormat._Hex, INI_Name_PaintCross.StartEllipse, INI_Name_PaintCross.EndEllipse,
                            INI_Name_PaintCross.Direction, INI_Name_PaintCross.Background, INI_Name_PaintCross.PassEllipse);
                        // Ends the cross key set, so these patterns also get no per-line keys.
                        break;

                    // Paint Rectangle
                    case enPaintTestPattern.Paint_Rectangle:
                    // The four per-line rectangle patterns share the entries below, and two of
                    // them add TouchSpotSize at the end.
                    case enPaintTestPattern.Paint_TwoTap_Rectangle:
                    case enPaintTestPattern.Paint_3mms_Rectangle:
                    case enPaintTestPattern.Paint_2mms_Rectangle:
                        // Each key below reuses the same strargs variable, so each entry must be
                        // split again before it is read.
                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.PaintLines, '=').Select(x => x.Trim()).ToArray();
                        // PaintLines is limited to 1 to 9999, so at least one line is always
                        // required.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 9999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.Interval_X, '=').Select(x => x.Trim()).ToArray();
                        // Interval_X may be 0. Its upper limit of 999 is ten times smaller than
                        // the one for PaintLines.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 999, Min: 0);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.LineDirection, '=').Select(x => x.Trim()).ToArray();
                        // LineDirection is a combo that offers only "1" and "2". Its default is
                        // parsed to an int, so it must be one of those numbers written as an
                        // integer.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), "1;2", enSPECShowType.Combo, enSPECFormat.Select, enSPECVisible.Both);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.ReportLinesFlag, '=').Select(x => x.Trim()).ToArray();
                        // ReportLinesFlag is typed in rather than picked from a list, yet it uses
                        // the Select format, with a range of 0 to 999.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Select, enSPECVisible.Both, Max: 999, Min: 0);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.StdLayoutPath, '=').Select(x => x.Trim()).ToArray();
                        // File path entries keep their default as text and are given
                        // enSPECVisible.None.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.StdJsonPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.INI_StdReportPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.INI_HotkeyPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.RealReportPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.LayoutPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.Legend_Rectangle, '=').Select(x => x.Trim()).ToArray();
                        // Legend_Rectangle keeps its default as text and has both limits set to 0.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat.Select, enSPECVisible.None, Max: 0, Min: 0);


                        // 加圖片長度
                        if (p == enPaintTestPattern.Paint_TwoTap_Rectangle || p == enPaintTestPattern.Paint_2mms_Rectangle)
                        {
                            // Only the TwoTap and 2mms variants get a touch spot size, limited to
                            // 0 to 100. The other two rectangle variants skip it.
                            strargs = EnumExtensions.DescArr(INI_Name_PaintRectangle.TouchSpotSize, '=').Select(x => x.Trim()).ToArray();
                            AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 100, Min: 0);
                        }

                        break;

                    // Both free-drawing patterns share one key set.
                    case enPaintTestPattern.Paint_FreeDrawing:
                    case enPaintTestPattern.Paint_3mms_FreeDrawing:
                        strargs = EnumExtensions.DescArr(INI_Name_FreeDrawing.PaintToNumOfTimes, '=').Select(x => x.Trim()).ToArray();
                        // PaintToNumOfTimes uses the same 1 to 9999 range as PaintLines.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 9999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_FreeDrawing.StdLayoutPath, '=').Select(x => x.Trim()).ToArray();
                        // These two paths are hidden text entries, like the rectangle paths above.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_FreeDrawing.INI_StdReportPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_FreeDrawing.Report_FreeDraw_Check, '=').Select(x => x.Trim()).ToArray();
                        // Boolean.Parse accepts only "True" or "False", ignoring case, and throws
                        // FormatException on anything else. The combo offers the same two choices.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Boolean.Parse(strargs[1]), "True;False", enSPECShowType.Combo, enSPECFormat.Condition, enSPECVisible.Both);

                        break;

                    case enPaintTestPattern.Paint_FingerDetection:
                        // Finger detection is the only pattern with a tap-count entry, limited to
                        // 1 to 9999.
                        strargs = EnumExtensions.DescArr(INI_Name_FingerDetection.TapNth, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 9999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_FingerDetection.INI_Interval, '=').Select(x => x.Trim()).ToArray();
                        // INI_Interval has the tightest range in this method, from 0 to 10.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 10, Min: 0);

                        strargs = EnumExtensions.DescArr(INI_Name_FingerDetection.INI_LegendPath, '=').Select(x => x.Trim()).ToArray();
                        // The legend and standard report paths are hidden text entries.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_FingerDetection.INI_StdReportPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        // This key is read through EnumTool.GetEnumDescription and string.Split
                        // rather than DescArr. With Split, a description holding more than one '='
                        // gives extra parts, but only the first two are read.
                        strargs = EnumTool.GetEnumDescription(INI_Name_FingerDetection.INI_SpotSize).Split('=').Select(x => x.Trim()).ToArray();
                        // The spot size default must be an integer and may range from 0 to 999.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 999, Min: 0);
                        break;

                    // Paint_Rootkey has its own key set with two counters and four hidden paths.
                    case enPaintTestPattern.Paint_Rootkey:
                        strargs = EnumExtensions.DescArr(INI_Name_PaintKey.PaintTime, '=').Select(x => x.Trim()).ToArray();
                        // PaintTime and KeyTouchTimes below share the range 1 to 9999.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 9999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintKey.KeyTouchTimes, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 9999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintKey.INI_HotkeyPath, '=').Select(x => x.Trim()).ToArray();
                        // The four path entries below keep their defaults as hidden text.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintKey.INI_StdReportPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintKey.INI_StdJsonPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintKey.INI_LegendPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);
                        // End of the Rootkey set. The cross patterns follow.
                        break;
                    // cross
                    case enPaintTestPattern.Paint_Cross:
                    // The four per-line cross patterns match the per-line rectangle group, and
                    // their TouchSpotSize rule is the same.
                    case enPaintTestPattern.Paint_TwoTap_Cross:
                    case enPaintTestPattern.Paint_3mms_Cross:
                    case enPaintTestPattern.Paint_2mms_Cross:
                        strargs = EnumExtensions.DescArr(INI_Name_PaintCross.PaintLines, '=').Select(x => x.Trim()).ToArray();
                        // PaintLines for the cross patterns has the same range, 1 to 9999, as for
                        // the rectangles.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 9999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintCross.Legend_Cross, '=').Select(x => x.Trim()).ToArray();
                        // Legend_Cross matches Legend_Rectangle: its default stays text and both
                        // limits are 0.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat.Select, enSPECVisible.None, Max: 0, Min: 0);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintCross.ReportLinesFlag, '=').Select(x => x.Trim()).ToArray();
                        // Here ReportLinesFlag is parsed to an int but has no Max or Min, unlike
                        // the rectangle version.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Select, enSPECVisible.Both);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintCross.StdReportPath, '=').Select(x => x.Trim()).ToArray();
                        // The five path entries below are hidden text entries.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintCross.Hotkeypath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintCross.JsonPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintCross.LayoutPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_PaintCross.StdJsonPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        // Again only the TwoTap and 2mms variants add TouchSpotSize, limited to 0
                        // to 100.
                        if (p == enPaintTestPattern.Paint_TwoTap_Cross || p == enPaintTestPattern.Paint_2mms_Cross)
                        {
                            strargs = EnumExtensions.DescArr(INI_Name_PaintCross.TouchSpotSize, '=').Select(x => x.Trim()).ToArray();
                            AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 100, Min: 0);
                        }
                        break;

                    // trajectory rectangle
                    case enPaintTestPattern.Paint_Trajectory_Rectangle:
                    case enPaintTestPattern.Paint_Trajectory_Rectangle_RL:
                        // AnalysisFrames is limited to 1 to 9999, so at least one frame is
                        // analysed.
                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.AnalysisFrames, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 9999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.PlotDirection, '=').Select(x => x.Trim()).ToArray();
                        // Both plot switches below are True/False combos, and each default goes
                        // through Boolean.Parse.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Boolean.Parse(strargs[1]), "True;False", enSPECShowType.Combo, enSPECFormat.Condition, enSPECVisible.Both);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.PlotHooverDv, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Boolean.Parse(strargs[1]), "True;False", enSPECShowType.Combo, enSPECFormat.Condition, enSPECVisible.Both);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.ReportLinesFlag, '=').Select(x => x.Trim()).ToArray();
                        // The trajectory ReportLinesFlag starts at 1, unlike the rectangle
                        // version, which allows 0.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.StdLayoutPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.INI_StdReportPath, '=').Select(x => x.Trim()).ToArray();
                        // The four paths below are hidden text entries.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.INI_HotkeyPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.LayoutPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.INI_StdJsonPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryRectangle.CornerReliability, '=').Select(x => x.Trim()).ToArray();
                        // The default text is turned into a TestReliability value. The combo
                        // choices are every listed TestReliability name, joined with ';'.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], EnumTool.ParseEnum<TestReliability>(strargs[1]), string.Join(";", EnumTool.EnumToList<TestReliability>()), enSPECShowType.Combo, enSPECFormat.Select, enSPECVisible.Both);
                        // The trajectory cross set below mirrors this one, without
                        // CornerReliability.
                        break;

                    // trajectory cross
                    case enPaintTestPattern.Paint_Trajectory_Cross:
                    case enPaintTestPattern.Paint_Trajectory_Cross_RL:
                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.AnalysisFrames, '=').Select(x => x.Trim()).ToArray();
                        // AnalysisFrames for the cross trajectory has the same range, 1 to 9999.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 9999, Min: 1);


                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.PlotDirection, '=').Select(x => x.Trim()).ToArray();
                        // Both plot switches below are True/False combos, and each default goes
                        // through Boolean.Parse.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Boolean.Parse(strargs[1]), "True;False", enSPECShowType.Combo, enSPECFormat.Condition, enSPECVisible.Both);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.PlotHooverDv, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Boolean.Parse(strargs[1]), "True;False", enSPECShowType.Combo, enSPECFormat.Condition, enSPECVisible.Both);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.ReportLinesFlag, '=').Select(x => x.Trim()).ToArray();
                        // ReportLinesFlag has the range 1 to 999, as it does for the trajectory
                        // rectangle.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], Int32.Parse(strargs[1]), enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both, Max: 999, Min: 1);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.StdLayoutPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat.Integer, enSPECVisible.Both);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.INI_StdReportPath, '=').Select(x => x.Trim()).ToArray();
                        // The four paths below are hidden text entries.
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.INI_HotkeyPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.LayoutPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);

                        strargs = EnumExtensions.DescArr(INI_Name_TrajectoryCross.INI_StdJsonPath, '=').Select(x => x.Trim()).ToArray();
                        AddLineTestItemAttributes(ref tmpStatus.SPEC, itemDesp, strargs[0], strargs[1], enSPECShowType.Edit, enSPECFormat._String, enSPECVisible.None);
                        break;
                    // Unlisted patterns add nothing more.
                    default:
                        break;
                }
            }

            // 需在此初始化, 否則之後取值會有異常
            if (LocalVariable.PaintTool_Var._ColorPen == null || LocalVariable.PaintTool_Var.inFingerColorRBG == null)
            {
                // All three buffers take their length from _BasicColor_. They are only created
                // when _ColorPen or inFingerColorRBG is null, so once both exist, later calls keep
                // the old arrays even if the _BasicColor_ count has changed.
                int iTmpLen = LocalVariable.PaintTool_Var._BasicColor_.Count();
                // coFingerColor is replaced together with the other two, so whatever it held
                // before is dropped, even though the check above does not test it.
                LocalVariable.PaintTool_Var.coFingerColor = new Color[iTmpLen];
                LocalVariable.PaintTool_Var.inFingerColorRBG = new Color[iTmpLen];
                // _ColorPen gets one IntPtr per basic colour. Each one starts as IntPtr.Zero until
                // other code assigns it.
                LocalVariable.PaintTool_Var._ColorPen = new IntPtr[iTmpLen];
            }

            // 賦值回去,超怪的不能直接做值
            ArrTestResult[TestItemNameDefine.enPaintingTest] = tmpStatus;
            // The method returns true on every path that gets this far. Failures show up only as
            // exceptions thrown by the parse calls.
            return true;
        }
        #endregion

    }
}
