/*
 * Builds the summary rows of a panel test report for one pattern style from the shared run log
 * `m_Panel_LocalVar.VarPanelTest_Multi.TotalLog`. Log entries are split into border and non-border
 * groups, and entries with LSM of -999 are dropped. The method then works out an overall
 * PASS/FAIL, the max/average/min of either Tolerance or LSM (chosen by the judgement criteria),
 * and pass rates by one of two methods. The resulting `StatisticsData` is appended to the shared
 * `ListStatisticData` on every call. The same figures, plus extras chosen by pattern style and
 * settings, are returned as `CheckList_Format` rows for the caller to show or save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using CyveNex;
using ThirdPartyTools;
using System.IO.Ports;
using System.Data.OleDb;
using CommonExt;
namespace FuncMethodCmd
{
    public partial class PanelTestTool
    {         
        /// <summary>
        /// Reads TotalLog, the judgement criteria, settings and the optional-report flags from
        /// instance state, so TotalLog must already hold this run's entries. Its one lasting side
        /// effect is appending a StatisticsData entry to ListStatisticData. Each call adds one more
        /// entry, so calling it twice for the same pattern records the statistics twice.
        /// </summary>
        private List<CheckList_Format> AddStatisticsData(Pattern_Style patternStyle)
        {
            // Rows returned to the caller. Their order here is the order they appear in the
            // report.
            var customizedValues = new List<CheckList_Format>();
            // Filled step by step below and stored in the shared statistics list before the report
            // rows are built from it.
            var Statistics = new StatisticsData();

            // The border and non-border lists are new lists, so filtering them below leaves
            // TotalLog itself unchanged.
            var nonBorders = m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Where(x => !x.isBorder).ToList();
            var borders = m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Where(x => x.isBorder).ToList();
            nonBorders = nonBorders.Where(x => x.LSM != -999).ToList(); // remove LSM  == -999 (表示無法量測的Pattern)
            borders = borders.Where(x => x.LSM != -999).ToList();       // remove LSM  == -999 (表示無法量測的Pattern)
            // Kept as double so the pass-rate division below is floating point, not integer
            // division.
            double pass = borders.Where(x => x.isPass).ToList().Count;
            double passNB = nonBorders.Where(x => x.isPass).ToList().Count;
            // Counted over the lists after the -999 filter, so a not-in-position entry whose LSM
            // is -999 does not affect the result.
            double NotInPositionCount = borders.Where(x => x.isNotInPosition).ToList().Count + nonBorders.Where(x => x.isNotInPosition).ToList().Count;
            // PASS needs every remaining border and non-border entry to pass and no entry to be
            // out of position. If both lists are empty, both counts equal 0 and the result is
            // PASS. Example: 9 of 10 border entries pass, so pass (9) differs from borders.Count
            // (10) and the result is FAIL.
            var totalResult = pass == borders.Count && passNB == nonBorders.Count && NotInPositionCount <= 0;

            Statistics.sPatternName = patternStyle.ToString();
            Statistics.sTotalResult = totalResult ? "PASS" : "FAIL";
            // Under the Tolerance criterion the six max/average/min figures use each entry's
            // Tolerance. Under every other criterion they use LSM. An empty group yields "N/A"
            // instead of calling Max/Average/Min on an empty list.
            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria== Judgemant_Criteria.Tolerance)
            {
                // The format "#0.000" always shows three decimals with at least one integer digit.
                // For example, 0.1234 becomes "0.123".
                Statistics.sBorderMax = borders.Count > 0 ? borders.Max(x => x.Tolerance).ToString("#0.000") : "N/A";
            }
            else
            {
                Statistics.sBorderMax = borders.Count > 0 ? borders.Max(x => x.LSM).ToString("#0.000") : "N/A";
            }
            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.Tolerance)
            {
                Statistics.sBorderAverage = borders.Count > 0 ? borders.Average(x => x.Tolerance).ToString("#0.000") : "N/A";
            }
            else
            {
                Statistics.sBorderAverage = borders.Count > 0 ? borders.Average(x => x.LSM).ToString("#0.000") : "N/A";
            }
            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.Tolerance)
            {
                Statistics.sBorderMin = borders.Count > 0 ? borders.Min(x => x.Tolerance).ToString("#0.000") : "N/A";
            }
            else
            {
                Statistics.sBorderMin = borders.Count > 0 ? borders.Min(x => x.LSM).ToString("#0.000") : "N/A";
            }
            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.Tolerance)
            {
                Statistics.sNonBorderMax = nonBorders.Count > 0 ? nonBorders.Max(x => x.Tolerance).ToString("#0.000") : "N/A";
            }
            else
            {
                Statistics.sNonBorderMax = nonBorders.Count > 0 ? nonBorders.Max(x => x.LSM).ToString("#0.000") : "N/A";
            }
            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.Tolerance)
            {
                Statistics.sNonBorderAverage = nonBorders.Count > 0 ? nonBorders.Average(x => x.Tolerance).ToString("#0.000") : "N/A";
            }
            else
            {
                Statistics.sNonBorderAverage = nonBorders.Count > 0 ? nonBorders.Average(x => x.LSM).ToString("#0.000") : "N/A";
            }
            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.Tolerance)
            {
                Statistics.sNonBorderMin = nonBorders.Count > 0 ? nonBorders.Min(x => x.Tolerance).ToString("#0.000") : "N/A";
            }
            else
            {
                Statistics.sNonBorderMin = nonBorders.Count > 0 ? nonBorders.Min(x => x.LSM).ToString("#0.000") : "N/A";
            }
            // There are two pass-rate methods. The total-report mode counts individual log entries
            // after the -999 filter. The other mode groups raw TotalLog entries by iNumber and
            // counts each group once.
            if (_isPassRateJudgeByTotalReport)
            {
                // This is the percentage of passing entries, rounded to three places with banker's
                // rounding. Example: 7 of 8 border entries pass, giving 87.5, shown as "87.500".
                // An empty group shows "N/A".
                Statistics.sBorderPassRate = borders.Count > 0 ? Math.Round(((pass / borders.Count) * 100), 3, MidpointRounding.ToEven).ToString("#0.000") : "N/A";
                Statistics.sNonBorderPassRate = nonBorders.Count > 0 ? Math.Round(((passNB / nonBorders.Count) * 100), 3, MidpointRounding.ToEven).ToString("#0.000") : "N/A";

                // These are the starting limits for the stepped search below. They are local
                // copies, so the loops raise them without changing the stored settings.
                double passRateLimitEdge = m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dEdgeLimit;
                double passRateLimitCenter = m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dCenterLimit;
                string sPassRateByEachState = string.Empty;

                // sNote stays an empty string unless the stepped breakdown runs. In the other
                // pass-rate mode it is never assigned here.
                Statistics.sNote = "";
                // For each group, this builds a text table of the pass rates at rising limits, one
                // line per step, formatted as "<limit,rate%".
                if (_isCalculatePassRateByEachGoldenValue)
                {
                    if (borders.Count > 0)
                    {
                        sPassRateByEachState += "Border : \r\n";
                        // Each pass counts the entries at or below the current limit, logs the
                        // rate and then raises the limit by 0.1 until at least 90% are covered.
                        // Example: 10 border entries with the limit at 0.5 and 8 entries within it
                        // gives "<0.500,80.000%". At 0.6 with 9 entries within it, the line is
                        // "<0.600,90.000%" and the loop stops. With finite values, the loop ends
                        // at the latest once the limit reaches the group's largest value, because
                        // the rate is then 100%.
                        while (true)
                        {
                            int count = 0;
                            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.Tolerance)
                            {
                                count = borders.Where(x => x.Tolerance <= passRateLimitEdge).ToList().Count;
                            }
                            else
                            {
                                count = borders.Where(x => x.LSM <= passRateLimitEdge).ToList().Count;
                            }
                            // The casts keep the division in floating point. The rate is rounded
                            // before the 90 comparison, so the stop test uses the same value that
                            // is printed.
                            double passRate = Math.Round((((double)count / (double)borders.Count) * 100), 3, MidpointRounding.ToEven);
                            sPassRateByEachState += $"<{passRateLimitEdge.ToString("#0.000")},{passRate.ToString("#0.000")}%\r\n";
                            if (passRate >= 90)
                            {
                                break;
                            }
                            // The limit grows by repeated addition of 0.1, so it can drift
                            // slightly in binary floating point. The "#0.000" format hides this in
                            // the text, but the drifted value is what the comparison uses.
                            passRateLimitEdge += 0.1;
                        }
                    }
                    // The non-border table has the same step logic as the border table but starts
                    // from the center limit and appears under its own heading.
                    if (nonBorders.Count > 0)
                    {
                        sPassRateByEachState += "AA : \r\n";
                        while (true)
                        {
                            int count = 0;
                            if(m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.Tolerance)
                            {
                                count = nonBorders.Where(x => x.Tolerance <= passRateLimitCenter).ToList().Count;
                            }
                            else
                            {
                                count = nonBorders.Where(x => x.LSM <= passRateLimitCenter).ToList().Count;
                            }
                            double passRate = Math.Round((((double)count / (double)nonBorders.Count) * 100), 3, MidpointRounding.ToEven);
                            sPassRateByEachState += $"<{passRateLimitCenter.ToString("#0.000")},{passRate.ToString("#0.000")}%\r\n";
                            if (passRate >= 90)
                            {
                                break;
                            }
                            passRateLimitCenter += 0.1;
                        }
                    }
                    // The combined table is stored only when the stepped breakdown is enabled.
                    // Border lines come first, then non-border lines.
                    Statistics.sNote = sPassRateByEachState;
                }
                
            }
            else
            {
                // In group mode, each iNumber counts once. Totals are counted per border kind, and
                // passes count only groups whose entries all passed.
                int passPatternCountBorder = 0; 
                int totPatternCountBorder = 0; 

                int passPatternCountNonBorder = 0; 
                int totPatternCountNonBorder = 0; 

                // The loop runs n from 0 up to the iNumber of the last TotalLog entry, so the
                // upper bound assumes the last entry carries the highest number. This reads the
                // unfiltered TotalLog, so entries with LSM of -999 take part here, unlike in the
                // total-report mode.
                for (int n = 0; n <= m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Count - 1].iNumber; ++n)
                {
                    bool isSingleNumberPass = false;
                    var IDMarker_i = m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Where(x => x.iNumber == n).ToList();
                    // Numbers with no entries are skipped and count toward neither total.
                    if (IDMarker_i.Count == 0) continue; 
                    // A group counts as border only when all of its entries are border. One
                    // non-border entry makes the whole group non-border.
                    bool isBorder = IDMarker_i.Where(x => !x.isBorder).ToList().Count > 0 ? false : true; 
                    if (isBorder) totPatternCountBorder++;
                    else totPatternCountNonBorder++;
                    // The flag turns true at the first failing entry, so a group is counted as
                    // passing only when every one of its entries passes.
                    foreach (var IDMarker_j in IDMarker_i)
                    {
                        if (!IDMarker_j.isPass)
                        {
                            isSingleNumberPass = true;
                            break;
                        }
                    }
                    if (!isSingleNumberPass)
                    {
                        if (isBorder) passPatternCountBorder++;
                        else passPatternCountNonBorder++;
                    }                    
                }
                // Group pass rate as a percentage, rounded and formatted like the total-report
                // mode. Example: 3 of 4 border groups pass, giving "75.000". This branch has no
                // "N/A" guard for a group kind with no groups.
                Statistics.sBorderPassRate = Math.Round(((double)passPatternCountBorder / (double)totPatternCountBorder * 100), 3, MidpointRounding.ToEven).ToString("#0.000");
                Statistics.sNonBorderPassRate = Math.Round(((double)passPatternCountNonBorder / (double)totPatternCountNonBorder * 100), 3, MidpointRounding.ToEven).ToString("#0.000");
            }
            // Appends to the shared run list, so earlier patterns' entries stay in it and this one
            // is added at the end.
            m_Panel_LocalVar.VarPanelTest_Multi.ListStatisticData.Add(Statistics);

            // 判断 判定方式
            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.LSM 
                || m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == Judgemant_Criteria.HASE)
            {
                // Under the LSM or HASE criterion, the six Statistics figures are reported with
                // "Regressive Deviation" names. All other criteria use the plain "Deviation" rows
                // in the else branch.
                customizedValues.Add(new CheckList_Format() { sItemName = "Non_Border_Regressive Deviation(Max)", sSubItemName = string.Empty, sValue = Statistics.sNonBorderMax, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Non_Border_Regressive Deviation(Average)", sSubItemName = string.Empty, sValue = Statistics.sNonBorderAverage, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Non_Border_Regressive Deviation(Min)", sSubItemName = string.Empty, sValue = Statistics.sNonBorderMin, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Border_Regressive Deviation(Max)", sSubItemName = string.Empty, sValue = Statistics.sBorderMax, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Border_Regressive Deviation(Average)", sSubItemName = string.Empty, sValue = Statistics.sBorderAverage, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Border_Regressive Deviation(Min)", sSubItemName = string.Empty, sValue = Statistics.sBorderMin, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                // The largest per-entry stdDevP in each group, taken from the filtered lists, with
                // "N/A" for an empty group.
                customizedValues.Add(new CheckList_Format() { sItemName = "Non Border StdDev(Max)", sSubItemName = string.Empty, sValue = nonBorders.Count > 0 ? nonBorders.Max(x => x.stdDevP).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Border StdDev(Max)", sSubItemName = string.Empty, sValue = borders.Count > 0 ? borders.Max(x => x.stdDevP).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                // Only Circle and Squre patterns get the stdDevPWithAbs rows. Their note text
                // differs between this branch and the else branch.
                if (patternStyle == Pattern_Style.Circle || patternStyle == Pattern_Style.Squre)
                {
                    customizedValues.Add(new CheckList_Format() { sItemName = "Non Border StdDev With ABS(Max)", sSubItemName = string.Empty, sValue = nonBorders.Count > 0 ? nonBorders.Max(x => x.stdDevPWithAbs).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = "LSM取絕對值", sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Border StdDev With ABS(Max)", sSubItemName = string.Empty, sValue = borders.Count > 0 ? borders.Max(x => x.stdDevPWithAbs).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = "LSM取絕對值", sResult = string.Empty });
                }
                // These scale and offset rows appear only when scale calculation is enabled. When
                // a stored value equals 65535, the row shows a fixed message instead of the
                // number.
                if (m_Panel_LocalVar.PanelTestTool_Var.SettingVar.isCalculateScale)
                {
                    customizedValues.Add(new CheckList_Format() { sItemName = "LCM_VA_X", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_X == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_X.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = string.Empty, sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "LCM_VA_Y", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_Y == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_Y.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = string.Empty, sResult = string.Empty });
                    // The note carries the configured default scale next to the measured value so
                    // the two can be compared in the report.
                    customizedValues.Add(new CheckList_Format() { sItemName = "LCM_SCALE_X", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_X == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_X.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = "LCM_SCALE_Default = " + m_Panel_LocalVar.PanelTestTool_Var.SettingVar.iLCM_SCALE_X_Default.ToString(), sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "LCM_SCALE_Y", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_Y == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_Y.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = "LCM_SCALE_Default = " + m_Panel_LocalVar.PanelTestTool_Var.SettingVar.iLCM_SCALE_Y_Default.ToString(), sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Offset_X", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iOffset_X == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iOffset_X.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = string.Empty, sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Offset_Y", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iOffset_Y == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iOffset_Y.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = string.Empty, sResult = string.Empty });

                }
                // The Dot-only row reports the precomputed StDevPValue with three decimals. This
                // branch chooses it by the patternStyle argument.
                if (patternStyle == Pattern_Style.Dot)
                {
                    customizedValues.Add(new CheckList_Format() { sItemName = "StdDev(標準差)", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.StDevPValue.ToString("#0.000"), sSubValue = string.Empty, sUnit = string.Empty, sNote = "將Deviation計算標準差  ", sResult = string.Empty });
                }
            }
            else
            {
                // The plain Deviation rows are filled from the same Statistics fields. For the
                // Tolerance criterion these hold Tolerance values, and for any other criterion
                // that reaches this branch they hold LSM values.
                customizedValues.Add(new CheckList_Format() { sItemName = "Non_Border_Deviation(Max)", sSubItemName = string.Empty, sValue = Statistics.sNonBorderMax, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Non_Border_Deviation(Average)", sSubItemName = string.Empty, sValue = Statistics.sNonBorderAverage, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Non_Border_Deviation(Min)", sSubItemName = string.Empty, sValue = Statistics.sNonBorderMin, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Border_Deviation(Max)", sSubItemName = string.Empty, sValue = Statistics.sBorderMax, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Border_Deviation(Average)", sSubItemName = string.Empty, sValue = Statistics.sBorderAverage, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Border_Deviation(Min)", sSubItemName = string.Empty, sValue = Statistics.sBorderMin, sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                // Only Line patterns get the Jitter and Precision rows, each the per-group maximum
                // from the filtered lists, with "N/A" when a group is empty.
                if (patternStyle == Pattern_Style.Line)
                {
                    customizedValues.Add(new CheckList_Format() { sItemName = "Non Border Jitter(Max)", sSubItemName = string.Empty, sValue = nonBorders.Count > 0 ? nonBorders.Max(x => x.JitterMax_mm).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Border Jitter(Max)", sSubItemName = string.Empty, sValue = borders.Count > 0 ? borders.Max(x => x.JitterMax_mm).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Non Border Precision(Max)", sSubItemName = string.Empty, sValue = nonBorders.Count > 0 ? nonBorders.Max(x => x.PrecisionMax_mm).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Border Precision(Max)", sSubItemName = string.Empty, sValue = borders.Count > 0 ? borders.Max(x => x.PrecisionMax_mm).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                }
                // The StdDev rows are the same as in the LSM/HASE branch, but in this branch they
                // follow the Line extras.
                customizedValues.Add(new CheckList_Format() { sItemName = "Non Border StdDev(Max)", sSubItemName = string.Empty, sValue = nonBorders.Count > 0 ? nonBorders.Max(x => x.stdDevP).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Border StdDev(Max)", sSubItemName = string.Empty, sValue = borders.Count > 0 ? borders.Max(x => x.stdDevP).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = string.Empty, sResult = string.Empty });
                if(patternStyle == Pattern_Style.Circle || patternStyle == Pattern_Style.Squre)
                {
                    customizedValues.Add(new CheckList_Format() { sItemName = "Non Border StdDev With ABS(Max)", sSubItemName = string.Empty, sValue = nonBorders.Count > 0 ? nonBorders.Max(x => x.stdDevPWithAbs).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = "Tolerance取絕對值", sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Border StdDev With ABS(Max)", sSubItemName = string.Empty, sValue = borders.Count > 0 ? borders.Max(x => x.stdDevPWithAbs).ToString("#0.000") : "N/A", sSubValue = string.Empty, sUnit = "mm", sNote = "Tolerance取絕對值", sResult = string.Empty });
                }
                // Same scale and offset rows and the same 65535 check as in the LSM/HASE branch.
                if (m_Panel_LocalVar.PanelTestTool_Var.SettingVar.isCalculateScale)
                {
                    customizedValues.Add(new CheckList_Format() { sItemName = "LCM_VA_X", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_X == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_X.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = string.Empty, sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "LCM_VA_Y", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_Y == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iLCM_VA_Y.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = string.Empty, sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "LCM_SCALE_X", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_X == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_X.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = "LCM_SCALE_Default = " + m_Panel_LocalVar.PanelTestTool_Var.SettingVar.iLCM_SCALE_X_Default.ToString(), sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "LCM_SCALE_Y", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_Y == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iLCM_SCALE_Y.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = "LCM_SCALE_Default = " + m_Panel_LocalVar.PanelTestTool_Var.SettingVar.iLCM_SCALE_Y_Default.ToString(), sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Offset_X", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iOffset_X == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iOffset_X.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = string.Empty, sResult = string.Empty });
                    customizedValues.Add(new CheckList_Format() { sItemName = "Offset_Y", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.iOffset_Y == 65535 ? "必須勾選所有ID才能計算" : m_Panel_LocalVar.PanelTestTool_Var.iOffset_Y.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = string.Empty, sResult = string.Empty });
                }
                // This branch decides the Dot row from the first TotalLog entry's PatternStyle,
                // not from the patternStyle argument. Its value uses the default ToString, not
                // "#0.000".
                if (m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[0].PatternStyle == Pattern_Style.Dot)
                {
                    customizedValues.Add(new CheckList_Format() { sItemName = "StdDev(標準差)", sSubItemName = string.Empty, sValue = m_Panel_LocalVar.PanelTestTool_Var.StDevPValue.ToString(), sSubValue = string.Empty, sUnit = string.Empty, sNote = "將Deviation計算標準差  ", sResult = string.Empty });
                }
            }
               
            // These extra rows depend only on the flag, not on criterion or pattern. Their values
            // come from counters and a report rate kept as instance fields of this class.
            if(_isBriveria5mmReport)
            {
                customizedValues.Add(new CheckList_Format() { sItemName = "Dx Fail Counts", sSubItemName = string.Empty, sValue = Briveria_Dx_Fail_Count.ToString(), sSubValue = string.Empty, sUnit = "", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Dy Fail Counts", sSubItemName = string.Empty, sValue = Briveria_Dy_Fail_Count.ToString(), sSubValue = string.Empty, sUnit = "", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Dt Fail Counts", sSubItemName = string.Empty, sValue = Briveria_Dt_Fail_Count.ToString(), sSubValue = string.Empty, sUnit = "", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Complete trace Counts", sSubItemName = string.Empty, sValue = Briveria_Complete_Trace_Count.ToString(), sSubValue = string.Empty, sUnit = "", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "InComplete trace Counts", sSubItemName = string.Empty, sValue = Briveria_Incomplete_Trace_Count.ToString(), sSubValue = string.Empty, sUnit = "", sNote = string.Empty, sResult = string.Empty });
                // The incomplete-trace share is incomplete divided by complete plus incomplete,
                // rounded to three places with banker's rounding. Whether the division is integer
                // or floating point depends on the counter field types.
                customizedValues.Add(new CheckList_Format() { sItemName = "InComplete / total", sSubItemName = string.Empty, sValue = Math.Round(Briveria_Incomplete_Trace_Count/(Briveria_Complete_Trace_Count + Briveria_Incomplete_Trace_Count), 3, MidpointRounding.ToEven).ToString(), sSubValue = string.Empty, sUnit = "", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Report Rate", sSubItemName = string.Empty, sValue = Math.Round(Briveria_Report_Rate, 3, MidpointRounding.ToEven).ToString(), sSubValue = string.Empty, sUnit = "", sNote = string.Empty, sResult = string.Empty });
                customizedValues.Add(new CheckList_Format() { sItemName = "Only One Finger", sSubItemName = string.Empty, sValue = Briveria_Is_Only_One_Finger.ToString(), sSubValue = string.Empty, sUnit = "", sNote = string.Empty, sResult = string.Empty });
            }

            // The row order depends on criterion, pattern style and flags, so callers cannot rely
            // on a fixed row position for any item.
            return customizedValues;
        }

    }
}
