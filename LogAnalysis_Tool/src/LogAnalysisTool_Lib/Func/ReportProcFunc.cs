/*
 * Builds an Excel workbook report with NPOI's XSSF model from the statistics in a StatisticsFunc
 * and the block layouts in a BlockProcFunc. Get_PieCharts_Resource must run first: it fills
 * m_result with short and open bin tables and m_uniformity_result with per-block uniformity bins,
 * each as a pair in which index 0 feeds the "without Outlier" columns and index 1 the "with
 * Outlier" columns. WriteToExcel then creates the shared cell styles, reads header fields from the
 * log files and calls page writers that place 34-row pages on a "Report" and a "Simple Report"
 * sheet, followed by two sheets that list rejected files. Both phases choose their statistics
 * tables from the averaging settings in GBV, so the tables built in the first phase match the ones
 * the writers label only while those settings stay the same between the two calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using NPOI.HSSF.Util;   
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

using NPOI.XSSF.UserModel;

using LogAnalysisTool_Lib.Forms;

namespace LogAnalysisTool_Lib.Func
{
    /// <summary>
    /// One instance serves one report. The builders add their keys with Dictionary.Add, so calling
    /// Get_PieCharts_Resource a second time on the same instance throws as soon as any item has
    /// data, and a fresh instance is needed for each run.
    /// </summary>
    public class ReportProcFunc
    {       
        #region fmt
        /// <summary>
        /// The member names are turned into font family strings through ToString() in SettingFmt0
        /// and SettingFmt1, so renaming a member changes the font written into the workbook.
        /// </summary>
        public enum ExcelFontStyle
        {
            Arial,
            Calibri
        }
        /// <summary>
        /// Rounded mean of every open sample from logs that passed before outlier removal.
        /// Open_Proc sets it, and Write_Open_Result reads it for the "All Nodes Average" cell and
        /// for the "without Outlier" threshold. It stays 0 when Open_Proc returns before the sum is
        /// taken.
        /// </summary>
        private double m_before_open_avg = 0;
        /// <summary>
        /// Number of logs with Pass_BeforeOutlier set. Gen_Report_Header recounts it, and Page1
        /// subtracts the uniformity valid count from it to get the uniformity exclusion count.
        /// </summary>
        private int Pass_BeforeOutlier_cnt = 0;
        /// <summary>
        /// Number of logs marked isValidFile. Gen_Report_Header recounts it. It feeds the "Number
        /// of Deleted Logs" header value and line b of the conclusion.
        /// </summary>
        private int m_valid_cnt = 0;
        /// <summary>
        /// The cell style fields below are null until SettingFmt0 and SettingFmt1 run. WriteToExcel
        /// calls both before any sheet is written, and every writer assigns these fields to cells.
        /// </summary>
        private XSSFCellStyle mReport_Header_Style;
        private XSSFCellStyle mReport_Header_Style_Center;
        private XSSFCellStyle mReport_Header_Style_with_Outlier;
        private XSSFCellStyle mReport_Header_Style_without_Outlier;
        private XSSFCellStyle mReport_Header_Style_Bold;
        private XSSFCellStyle mReport_Header_Style_Bold_with_Outlier;
        private XSSFCellStyle mReport_Header_Style_Bold_without_Outlier;
        /// <summary>
        /// Bold header with a yellow fill. Only the golden comparison title in
        /// Write_Uniformity_Bias_Result uses it.
        /// </summary>
        private XSSFCellStyle mReport_Header_Style_Bold_Golden;
        private XSSFCellStyle mReport_Value_Style;
        private XSSFCellStyle mReport_Value_Style_Center;
        /// <summary>
        /// The red and green value styles mark data outside and inside its spec: the open top short
        /// bin, open bins at or below the block open threshold, and biases or uniformity bins above
        /// their spec limits.
        /// </summary>
        private XSSFCellStyle mReport_Value_Style_Red;
        private XSSFCellStyle mReport_Value_Style_Green;
        #endregion
        /// <summary>
        /// Source of every log, statistics table, threshold count and block layout the report
        /// reads. The constructor stores it and nothing here replaces it.
        /// </summary>
        StatisticsFunc m_st = null;
        /// <summary>
        /// Block partitions used by Uniformity_Proc to size and walk the per-block arrays.
        /// Gen_dis_result and the writers read the layout through m_st.m_Bkfunc instead, and block
        /// indexes taken from one are used on the other, so both must describe the same partitions.
        /// </summary>
        BlockProcFunc m_blk = null;
        /// <summary>
        /// Label and value pairs for the cover page table. Page0 writes them in the dictionary's
        /// enumeration order, one row each, and shows only Value0.
        /// </summary>
        Dictionary<string, _Value> m_ReportHeader = new Dictionary<string, _Value>();
        /// <summary>
        /// The Short and Open Enable/Disable rows that Page0 writes into the filter table on rows 6
        /// and 7.
        /// </summary>
        Dictionary<string, _Value> m_FilterLogHeader = new Dictionary<string, _Value>();
        /// <summary>
        /// The five short parameter rows that Gen_Short_Detail fills and Write_Short_Result prints
        /// above the short specification.
        /// </summary>
        Dictionary<string, _Value> m_ShortParams = new Dictionary<string, _Value>();
        /// <summary>
        /// These five fields are set by GetLog_Thr_Default from the first valid log.
        /// Write_Open_Result declares a local Frequency of its own, which hides this field inside
        /// that method.
        /// </summary>
        string Frequency = "";
        string Gain = "";
        string GainRFB = "";
        string AFE_RES_SEL = "";
        string MC_FSEL = "";

        /// <summary>
        /// Short and open bin tables keyed by test item. Element 0 holds the before-outlier sample
        /// set and element 1 the valid-log set. For each key both lists receive the same bins in
        /// the same order, so row i means the same range in each, and the writers rely on that.
        /// </summary>
        Dictionary<Enum_KeyName, List<distribute>>[] m_result = new Dictionary<Enum_KeyName, List<distribute>>[2];
        /// <summary>
        /// Uniformity bins per item: each value is an array indexed by block _idx, and each array
        /// entry is the bin list that Gen_dis_dic creates and Gen_dis_result counts for that block.
        /// </summary>
        Dictionary<Enum_KeyName, List<distribute>[]>[] m_uniformity_result = new Dictionary<Enum_KeyName, List<distribute>[]>[2];
        List<double>[] m_blk_max_th = new List<double>[2];
        List<double>[] m_blk_min_th = new List<double>[2];

        /// <summary>
        /// Keeps references to the shared statistics and block objects. Nothing is computed here;
        /// the tables stay empty until Get_PieCharts_Resource runs.
        /// </summary>
        public ReportProcFunc(StatisticsFunc st, BlockProcFunc blk_func)
        {
            // Requests a full garbage collection before this instance starts holding report data.
            GC.Collect();
            m_st = st;
            m_blk = blk_func;

            // The arrays are sized 2 at their declarations. Filling both slots here lets the
            // builders call Add on them without null checks, with slot 0 for before-outlier data
            // and slot 1 for after.
            for (int i = 0; i < 2; i++)
            {
                m_blk_max_th[i] = new List<double>();
                m_blk_min_th[i] = new List<double>();
                m_result[i] = new Dictionary<Enum_KeyName, List<distribute>>();
                m_uniformity_result[i] = new Dictionary<Enum_KeyName, List<distribute>[]>();

            }
        }
        /// <summary>
        /// Builds every distribution table the report later reads. It must run before WriteToExcel,
        /// because the writers index m_result and m_uniformity_result by type and would find no
        /// entry otherwise.
        /// </summary>
        public void Get_PieCharts_Resource()
        {
            // Chosen from the primary averaging type. It is only used to test whether the
            // uniformity items have data; the builders pick their own tables.
            Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Res_byNode;

            if (GBV.m_avgtype == AvgType.ByBlock)
                Res_byNode = m_st.m_Res_byBlock;
            else if (GBV.m_avgtype == AvgType.ByNode)
                Res_byNode = m_st.m_Res_byNode;
            else if (GBV.m_avgtype == AvgType.ByProfile)
                Res_byNode = m_st.m_Res_byProfile;
            else
                Res_byNode = m_st.m_Res_byLog;

            // Only one short family is processed: the Ver3 keys when GBV.m_is_v3 is set, the plain
            // keys otherwise. Write_Short_Result picks the same family by the same flag.
            foreach (Enum_KeyName type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                if (type == Enum_KeyName.Short_XSLK || type == Enum_KeyName.Short_YSLK)
                {
                    if (!GBV.m_is_v3)
                        Short_Proc(type);
                }
                else if (type == Enum_KeyName.Short_XDiff || type == Enum_KeyName.Short_YDiff)
                {
                    if (GBV.m_is_v3)
                        Short_Proc(type);
                }
                else if (type == Enum_KeyName.Open_Normal)
                {
                    // Open_Proc picks its own statistics table and returns early when it is empty,
                    // so it is called here without a check.
                    Open_Proc();
                }
                else if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
                {
                    // Indexing the chosen table throws KeyNotFoundException if it has no entry for
                    // the type, so each statistics table must hold a key for every uniformity
                    // item, even when that entry is empty.
                    if (Res_byNode[type].Count != 0)
                        Uniformity_Proc(type);
                }
                else if (type == Enum_KeyName.Uniformity_RawDataMax)
                {
                    // In Log averaging, Raw_Data takes its statistics from the second average type
                    // (Node or Profile), not from the per-log results.
                    if (GBV.m_avgtype == AvgType.ByLog)
                    {
                        // This reassignment persists for the rest of the enum loop, so any
                        // uniformity item visited after Raw_Data is tested against the replaced
                        // table.
                        if (GBV.m_avgtype_second == AvgType.ByNode)
                            Res_byNode = m_st.m_Res_byNode;
                        else
                            Res_byNode = m_st.m_Res_byProfile;
                    }
                    if (Res_byNode[type].Count != 0)
                        Uniformity_Proc(type);
                }
            }
        }
        /// <summary>
        /// Fills two parallel short distributions. Index 0 holds every sample from logs that passed
        /// before outlier removal. Index 1 holds only samples from logs still marked valid. Both
        /// share the same bins, so the report can show them side by side.
        /// </summary>
        private void Short_Proc(Enum_KeyName type)
        {
            // The node table is tested whatever the averaging type. Its entry with key 0 also
            // supplies dmax for the bin width below, so that entry must exist whenever the table
            // is non-empty.
            if (m_st.m_Res_byNode[type].Count == 0)
                return;

            // Add throws if the type is already present, so this method must run at most once per
            // instance for each type.
            m_result[0].Add(type, new List<distribute>());
            m_result[1].Add(type, new List<distribute>());

            // list_data[0] collects samples from every log that passed before outlier removal, and
            // list_data[1] only those from logs still marked valid, so set 1 is a subset of set 0.
            List<double>[] list_data = new List<double>[2];
            list_data[0] = new List<double>();
            list_data[1] = new List<double>();

            foreach (KeyValuePair<string, LogContent> fton in m_st.m_AllLogs)
            {
                // A log that failed before outlier removal, or that has no rows for this item,
                // adds nothing to either set.
                if (fton.Value.RawData_Set[type].Count != 0 && fton.Value.Pass_BeforeOutlier)
                {
                    // X is the row count and Y the length of row 0. Every row is read for Y
                    // entries, so a row shorter than row 0 throws ArgumentOutOfRangeException.
                    int X = fton.Value.RawData_Set[type].Count;
                    int Y = fton.Value.RawData_Set[type][0].Count;

                    for (int i = 0; i < X; i++)
                    {
                        List<double> list = new List<double>();
                        for (int j = 0; j < Y; j++)
                        {
                            list_data[0].Add(fton.Value.RawData_Set[type][i][j]);
                            if (fton.Value.isValidFile)
                                list_data[1].Add(fton.Value.RawData_Set[type][i][j]);
                        }
                    }

                    list_data[0].Sort();
                    list_data[1].Sort();
                }
            }
            // result is the bin width, and dis is the number of equal parts that dmax is split
            // into when the width is not 1.
            int result = 0;
            int dis = 6;

                // The bin width comes from the largest value. When dmax is 10 or less, the width
                // is 1.
                if (m_st.m_Res_byNode[type][0].dmax <= 10)
                {
                    result = 1;
                }
                else
                {
                    dis = 6;
                    // Otherwise the width is dmax/6, truncated to whole tens when it is ten or
                    // more. For example, dmax 250 gives 250/6 = 41, which becomes 40; dmax 30
                    // gives 5, which stays 5.
                    result = (int)m_st.m_Res_byNode[type][0].dmax / dis;
                    int rrr = result % 10;
                    int kkk = result / 10;
                    if (kkk != 0)
                        result = kkk * 10;
                }

                // Adds equal bins until the next one would pass dmax, then a partial bin up to
                // dmax and an open bin above it. With width 40 and dmax 250 the bins are 0~40,
                // 41~80, ..., 201~240, 241~250 and 251~1000000.
                for (int i = 1; ; i++)
                {
                    // Each bin is created twice, once for each set. distribute is a class, since
                    // its mount field is incremented through the list indexer, so separate objects
                    // keep the two sets' counts apart.
                    distribute data = new distribute();
                    distribute data_ = new distribute();
                    // The first bin starts at 0 and each later one at the previous end plus 1.
                    // With width 40, i = 2 gives 41~80 and i = 3 gives 81~120.
                    if (i == 1)
                        data.start = 0;
                    else
                        data.start = result * (i - 1) + 1;
                    data.end = result * i;

                    data_.start = data.start;
                    data_.end = data.end;

                    m_result[0][type].Add(data);
                    m_result[1][type].Add(data_);
                    // The end value 1000000 marks the open top bin. Write_Short_Result looks for
                    // it to print ">=" and to colour the cell red.
                    if (result * (i + 1) > m_st.m_Res_byNode[type][0].dmax)
                    {
                        // The partial bin is skipped when dmax falls exactly on a bin edge, so no
                        // empty range is emitted.
                        if (result * i != m_st.m_Res_byNode[type][0].dmax)
                        {
                            distribute d = new distribute();
                            distribute d_ = new distribute();
                            d.start = result * i + 1;
                            d.end = m_st.m_Res_byNode[type][0].dmax;

                            d_.start = d.start;
                            d_.end = d.end;
                            m_result[0][type].Add(d);
                            m_result[1][type].Add(d_);
                        }
                        distribute d1 = new distribute();
                        distribute d1_ = new distribute();
                        d1.start = m_st.m_Res_byNode[type][0].dmax + 1;
                        d1.end = 1000000;

                        d1_.start = d1.start;
                        d1_.end = d1.end;
                        m_result[0][type].Add(d1);
                        m_result[1][type].Add(d1_);
                        break;
                    }

                }

                // Both lists hold the same bins, so this count is read from set 0 here and again
                // from set 1 below.
                int R_cnt = m_result[0][type].Count;
                for (int i = 0; i < R_cnt; i++)
                {
                    // Each sample is tested against each bin in turn, so the cost is bins times
                    // samples for each set.
                    foreach(double data in list_data[0])
                    {
                        double value = (double)data;
                        if (value >= m_result[0][type][i].start && value <= m_result[0][type][i].end)
                            m_result[0][type][i].mount++;
                    }

                    // A zero count skips the division. This also covers an empty set: with no
                    // valid logs every bin of set 1 gets 0 instead of dividing by a count of 0.
                    if (m_result[0][type][i].mount == 0)
                        m_result[0][type][i].proportion = 0;
                    else
                    {
                        // The proportion is a percentage of all samples in the set. A nonzero
                        // count that rounds to 0 is raised to 0.001, so a bin that has samples
                        // never shows as 0%.
                        m_result[0][type][i].proportion = GBV.MathRound2((double)m_result[0][type][i].mount / list_data[0].Count * 100);
                        if (m_result[0][type][i].proportion == 0 && m_result[0][type][i].mount != 0)
                            m_result[0][type][i].proportion = 0.001;
                    }
                }
                // The same counting and proportion steps run on the valid-log set, against its own
                // sample count.
                R_cnt = m_result[1][type].Count;
                for (int i = 0; i < R_cnt; i++)
                {
                    foreach(double data in list_data[1])
                    {
                        double value = (double)data;
                        if (value >= m_result[1][type][i].start && value <= m_result[1][type][i].end)
                            m_result[1][type][i].mount++;
                    }

                    if (m_result[1][type][i].mount == 0)
                        m_result[1][type][i].proportion = 0;
                    else
                    {
                        m_result[1][type][i].proportion = GBV.MathRound2((double)m_result[1][type][i].mount / list_data[1].Count * 100);
                        if (m_result[1][type][i].proportion == 0 && m_result[1][type][i].mount != 0)
                            m_result[1][type][i].proportion = 0.001;
                    }
                }
        }
        /// <summary>
        /// Builds the open distributions as a percentage of an average. Index 0 uses the average of
        /// all samples from logs that passed before outlier removal, or the profile average when a
        /// Profile type is selected. Index 1 uses the average from the chosen statistics table.
        /// </summary>
        private void Open_Proc()
        {
            // ByLog and ByBlock defer to the second averaging type, ByNode uses the node table,
            // and any other type uses the profile table. Set 1 later divides by entry 0 of this
            // table.
            Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Res_byNode = m_st.m_Res_byNode;
            if (GBV.m_avgtype == AvgType.ByLog || GBV.m_avgtype == AvgType.ByBlock)
            {
                if (GBV.m_avgtype_second == AvgType.ByNode)
                    Res_byNode = m_st.m_Res_byNode;
                else
                    Res_byNode = m_st.m_Res_byProfile;
            }
            else if (GBV.m_avgtype == AvgType.ByNode)
                Res_byNode = m_st.m_Res_byNode;
            else
                Res_byNode = m_st.m_Res_byProfile;


            // A later Add of the same key would throw, so this return must come before the
            // dictionaries are touched.
            if (Res_byNode[Enum_KeyName.Open_Normal].Count == 0)
                return;

            m_result[0].Add(Enum_KeyName.Open_Normal, new List<distribute>());
            m_result[1].Add(Enum_KeyName.Open_Normal, new List<distribute>());
            List<double>[] list_data = new List<double>[2];
            list_data[0] = new List<double>();
            list_data[1] = new List<double>();
            // Reset before summing, so an earlier call cannot leave a value in this sum.
            m_before_open_avg = 0;
            foreach (KeyValuePair<string, LogContent> fton in m_st.m_AllLogs)
            {
                // The same filter as in Short_Proc: logs that failed before outlier removal, or
                // have no open data, add nothing to either set.
                if (fton.Value.RawData_Set[Enum_KeyName.Open_Normal].Count != 0 && fton.Value.Pass_BeforeOutlier)
                {
                    // The open data is read over the channel count in the thresholds, not over the
                    // size of the data. Each log's Open_Raw grid must be at least iChannelY by
                    // iChannelX.
                    int X = GBV.m_UsedThr.iChannelY;
                    int Y = GBV.m_UsedThr.iChannelX;

                    for (int i = 0; i < X; i++)
                    {
                        List<double> list = new List<double>();
                        for (int j = 0; j < Y; j++)
                        {
                            // Every sample added to list_data[0] is also added to this sum, so
                            // dividing by that list's count below gives their mean. For example,
                            // samples 480, 500 and 520 give 1500 / 3 = 500.
                            list_data[0].Add(fton.Value.RawData_Set[Enum_KeyName.Open_Normal][i][j]);
                            m_before_open_avg += fton.Value.RawData_Set[Enum_KeyName.Open_Normal][i][j];
                            if (fton.Value.isValidFile)
                                list_data[1].Add(fton.Value.RawData_Set[Enum_KeyName.Open_Normal][i][j]);
                        }
                    }

                    list_data[0].Sort();
                    list_data[1].Sort();
                }
            }
            // Dividing by the sample count gives NaN when no log contributed samples. The "All
            // Nodes Average" cell in Write_Open_Result shows this value.
            m_before_open_avg = GBV.MathRound0(m_before_open_avg / list_data[0].Count);
            // The open threshold is stored as text such as "35%". The "%" is stripped before
            // parsing. short.Parse throws on any other non-numeric text.
            int min = short.Parse(GBV.m_UsedThr.strOpenMinThr.Replace("%", ""));
            // Bins are <=0, 1~10, 11~20, ..., 91~100 and 101 up. The first bin has start -1000000
            // and the last has end 1000000; Write_Open_Result labels them by start -1000000 and 101.
            for (int i = -1; i < 11; i++)
            {
                // A separate distribute object per set keeps the two sets' counts apart. A
                // threshold that falls on an edge, such as 30, splits nothing, because both
                // comparisons are strict.
                for (int j = 0; j < 2; j++)
                {
                    distribute data = new distribute();
                    if (i == -1)
                        data.start = -1000000;
                    else
                        data.start = i * 10 + 1;

                    if (i == 10)
                        data.end = 1000000;
                    else
                        data.end = (i + 1) * 10;

                    // A bin that straddles the threshold is split at it, so the threshold is
                    // always a bin edge. For example, min 35 splits 31~40 into 31~35 and 36~40.
                    if (data.start < min && data.end > min)
                    {
                        distribute d = new distribute();
                        d.end = data.end;

                        data.end = min;
                        m_result[j][Enum_KeyName.Open_Normal].Add(data);

                        d.start = min + 1;
                        m_result[j][Enum_KeyName.Open_Normal].Add(d);
                    }
                    else
                        m_result[j][Enum_KeyName.Open_Normal].Add(data);
                }
            }

            // The bin count is read from set 0. Both sets received the same bins and the same
            // split, so index i means the same range in each.
            int H_cnt = m_result[0][Enum_KeyName.Open_Normal].Count;
            for (int i = 0; i < H_cnt; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    foreach(double data in list_data[j])
                    {
                        double value = (double)data;
                        double res = 0;
                        if (j == 0)
                        {
                            // Set 0 divides by the profile average when either averaging type is
                            // ByProfile, and otherwise by the all-sample mean computed above. Set
                            // 1 always divides by entry 0 of the chosen table. For example, 175
                            // against an average of 500 gives 35%, which lands in 31~35 when the
                            // threshold is 35.
                            if (GBV.m_avgtype == AvgType.ByProfile || GBV.m_avgtype_second == AvgType.ByProfile)
                                res = GBV.MathRound2(value / Res_byNode[Enum_KeyName.Open_Normal][0].davg * 100);
                            else
                                res = GBV.MathRound2(value / m_before_open_avg * 100);
                        }   
                        else
                            res = GBV.MathRound2(value / Res_byNode[Enum_KeyName.Open_Normal][0].davg * 100);

                        // The percentage is rounded up before binning so it lands on an integer
                        // edge. For example, 452 against an average of 500 gives 90.4, which
                        // becomes 91 and falls in 91~100.
                        res = Math.Ceiling(res);
                        // Bins are tested with inclusive bounds. Each sample is rescaled once per
                        // bin, since the loop over samples sits inside the loop over bins.
                        if (res >= m_result[j][Enum_KeyName.Open_Normal][i].start && res <= m_result[j][Enum_KeyName.Open_Normal][i].end)
                            m_result[j][Enum_KeyName.Open_Normal][i].mount++;
                    }
                    // An empty sample set leaves every count at 0, so this branch also stops a
                    // division by zero when no valid log has open data.
                    if (m_result[j][Enum_KeyName.Open_Normal][i].mount == 0)
                        m_result[j][Enum_KeyName.Open_Normal][i].proportion = 0;
                    else
                    {
                        m_result[j][Enum_KeyName.Open_Normal][i].proportion = GBV.MathRound2((double)m_result[j][Enum_KeyName.Open_Normal][i].mount / list_data[j].Count * 100);
                        if (m_result[j][Enum_KeyName.Open_Normal][i].proportion == 0 && m_result[j][Enum_KeyName.Open_Normal][i].mount != 0)
                            m_result[j][Enum_KeyName.Open_Normal][i].proportion = 0.001;
                    }
                }
            }
        }
        /// <summary>
        /// Builds one uniformity distribution per block for Raw_Data, TXDiff or RXDiff. Index 0 is
        /// before outlier removal and index 1 is after, each measured against the average that
        /// matches the selected averaging type.
        /// </summary>
        private void Uniformity_Proc(Enum_KeyName type)
        {
            // First table choice. For Raw_Data it follows the same primary-then-second rule as
            // Open_Proc. For the diff types it follows only the second averaging type.
            Dictionary<int, NodeDesc> nd = m_st.m_Res_byNode[type];

            if (type == Enum_KeyName.Uniformity_RawDataMax)
            {
                if (GBV.m_avgtype == AvgType.ByLog || GBV.m_avgtype == AvgType.ByBlock)
                {
                    if (GBV.m_avgtype_second == AvgType.ByNode)
                        nd = m_st.m_Res_byNode[type];
                    else
                        nd = m_st.m_Res_byProfile[type];
                }
                else if (GBV.m_avgtype == AvgType.ByNode)
                    nd = m_st.m_Res_byNode[type];
                else
                    nd = m_st.m_Res_byProfile[type];
            }
            else
            {
                if (GBV.m_avgtype_second == AvgType.ByNode)
                    nd = m_st.m_Res_byNode[type];
                else if (GBV.m_avgtype_second == AvgType.ByBlock)
                    nd = m_st.m_Res_byBlock[type];
                else if (GBV.m_avgtype_second == AvgType.ByNode)
                    nd = m_st.m_Res_byNode[type];
                else
                    nd = m_st.m_Res_byProfile[type];
            }

            // The selection above only decides whether the type has data. The averages used for
            // binning are chosen again below.
            if (nd.Count == 0)
                return;

            // The arrays are sized by partition count and indexed by blk._idx, so _idx must run
            // from 0 to Count-1.
            int Cnt = m_blk.m_BlockInfo[type].Partition.Count();
            m_uniformity_result[0].Add(type, new List<distribute>[Cnt]);
            m_uniformity_result[1].Add(type, new List<distribute>[Cnt]);

            // The before and after tables follow the primary averaging type. ByLog splits further
            // by item, because in log averaging Raw_Data takes its statistics from the second type
            // while the diff types use the per-log tables.
            Dictionary<int, NodeDesc> node_beforeOutlier, node_afterOutlier;
            if (GBV.m_avgtype == AvgType.ByNode)
            {
                node_beforeOutlier = m_st.m_Res_byNode_beforeOutlier[type];
                node_afterOutlier = m_st.m_Res_byNode[type];
            }
            else if (GBV.m_avgtype == AvgType.ByBlock)
            {
                node_beforeOutlier = m_st.m_Res_byBlock_beforeOutlier[type];
                node_afterOutlier = m_st.m_Res_byBlock[type];
            }
            else if (GBV.m_avgtype == AvgType.ByProfile)
            {
                node_beforeOutlier = m_st.m_Res_byProfile_beforeOutlier[type];
                node_afterOutlier = m_st.m_Res_byProfile[type];
            }
            else if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
            {
                node_beforeOutlier = m_st.m_Res_byLog_beforeOutlier[type];
                node_afterOutlier = m_st.m_Res_byLog[type];
            }
            else if (type == Enum_KeyName.Uniformity_RawDataMax)
            {
                if (GBV.m_avgtype_second == AvgType.ByNode)
                {
                    node_beforeOutlier = m_st.m_Res_byNode_beforeOutlier[type];
                    node_afterOutlier = m_st.m_Res_byNode[type];
                }
                else
                {
                    node_beforeOutlier = m_st.m_Res_byProfile_beforeOutlier[type];
                    node_afterOutlier = m_st.m_Res_byProfile[type];
                }
            }
            else
            {
                node_beforeOutlier = m_st.m_Res_byNode_beforeOutlier[type];
                node_afterOutlier = m_st.m_Res_byNode[type];
            }

            // For each block, Gen_dis_dic first creates empty bins in both slots, then
            // Gen_dis_result counts into them. The creation must come first, because
            // Gen_dis_result reads the bin list at that block index.
            foreach (Block_Detail blk in m_blk.m_BlockInfo[type].Partition)
            {
                Gen_dis_dic(type, blk._idx, ref m_uniformity_result[0]);
                Gen_dis_dic(type, blk._idx, ref m_uniformity_result[1]);
                if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
                {
                    // Under log averaging the diff types read the plain node info. Other averaging
                    // types read the diff node info stored per averaging type, indexed by the
                    // enum's integer value.
                    if (GBV.m_avgtype == AvgType.ByLog)
                    {
                        Gen_dis_result(type, blk._idx, ref m_uniformity_result[0], m_st.m_Res_NodeInfo_beforeOutlier[type], node_beforeOutlier);
                        Gen_dis_result(type, blk._idx, ref m_uniformity_result[1], m_st.m_Res_NodeInfo[type], node_afterOutlier);
                    }
                    else
                    {
                        Gen_dis_result(type, blk._idx, ref m_uniformity_result[0], m_st.m_Res_NodeInfo_Diff_beforeOutlier[(int)GBV.m_avgtype][type], node_beforeOutlier);
                        Gen_dis_result(type, blk._idx, ref m_uniformity_result[1], m_st.m_Res_NodeInfo_Diff[(int)GBV.m_avgtype][type], node_afterOutlier);
                    }
                }
                else
                {
                    // Raw_Data always reads the plain node info, before and after outlier removal,
                    // paired with the averages chosen above.
                    Gen_dis_result(type, blk._idx, ref m_uniformity_result[0], m_st.m_Res_NodeInfo_beforeOutlier[type], node_beforeOutlier);
                    Gen_dis_result(type, blk._idx, ref m_uniformity_result[1], m_st.m_Res_NodeInfo[type], node_afterOutlier);
                }
            }
        }
        /// <summary>
        /// Creates a block's bins in the order the report prints them: &gt;30, 26~30, 21~25, ...,
        /// 0~5. For Raw_Data this is followed by -1~-5, ..., -26~-30 and &lt;-30.
        /// </summary>
        private void Gen_dis_dic(Enum_KeyName type, int blk_idx, ref Dictionary<Enum_KeyName, List<distribute>[]> result)
        {
            // Any list already stored at this block index is replaced by an empty one.
            result[type][blk_idx] = new List<distribute>();
            distribute para;
            // The bins are 5 wide, with percentage units for Raw_Data and raw value units for the
            // diff types.
            int dis = 5;
            para = new distribute();
            para.start = 30;
            para.end = 1000000;
            result[type][blk_idx].Add(para);
            // i runs from 6 down to 1, adding 26~30, 21~25, 16~20, 11~15, 6~10 and 0~5 in that
            // order after the top bin.
            for (int i = 6; i >= 1; i--)
            {
                para = new distribute();
                if (i == 1)
                    para.start = 0;
                else
                    para.start = dis * (i - 1) + 1;

                para.end = dis * i;

                result[type][blk_idx].Add(para);
            }


            // Only Raw_Data is binned as a signed deviation, so only it gets negative bins. The
            // diff types end up with 7 bins and Raw_Data with 14.
            if (type == Enum_KeyName.Uniformity_RawDataMax)
            {
                // i = 1 gives -1~-5, and i = 6 gives start -26 and end -30.
                for (int i = 1; i <= 6; i++)
                {
                    para = new distribute();
                    if (i == 1)
                        para.start = -1;
                    else
                        para.start = (dis * (i - 1) + 1) * -1;

                    para.end = dis * i * -1;


                    result[type][blk_idx].Add(para);
                }
                // The negative bins store start as the value nearer zero and end as the farther
                // one, so start is greater than end. Gen_dis_result reverses its comparison for
                // negative values to match.
                para = new distribute();
                para.start = -30;
                para.end = -1000000;
                result[type][blk_idx].Add(para);
            }
        }
        /// <summary>
        /// Counts each node sample of one block into the bins. Raw_Data is binned as a percentage
        /// deviation from that node's average. The diff types are binned by their raw value.
        /// </summary>
        private void Gen_dis_result(Enum_KeyName type, int blk_idx, ref Dictionary<Enum_KeyName, List<distribute>[]> result, Dictionary<int, OneNodeInfo> rawdata, Dictionary<int, NodeDesc> avg)
        {
            // This partition list supplies the inclusive, 1-based bounds sx to ex and sy to ey of
            // block blk_idx.
            List<Block_Detail> Partition = m_st.m_Bkfunc.m_BlockInfo[type].Partition;
            // The bin count is fixed by Gen_dis_dic: 7 for the diff types and 14 for Raw_Data.
            int Cnt = result[type][blk_idx].Count();
            // TotalCnt counts every sample of every node inside the block. It is the single
            // denominator for all of the block's bins.
            int TotalCnt = 0;
            // Every node in rawdata is visited once for each block, so the caller's loop over
            // blocks scans all nodes once per block.
            foreach (KeyValuePair<int, OneNodeInfo> n_t_o in rawdata)
            {
                // The node key is row-major and 0-based, and block bounds are 1-based. For
                // example, with Xch 20 the key 45 gives x 6 and y 3.
                int nodex = n_t_o.Key % m_st.m_Bkfunc.m_BlockInfo[type].Xch + 1;
                int nodey = n_t_o.Key / m_st.m_Bkfunc.m_BlockInfo[type].Xch + 1;

                // The bounds are inclusive on both ends. A node outside the block is skipped and
                // adds nothing to TotalCnt.
                if (nodex < Partition[blk_idx].sx || nodey < Partition[blk_idx].sy || nodex > Partition[blk_idx].ex || nodey > Partition[blk_idx].ey)
                    continue;

                // Each entry in the node's _list is one sample, so a node adds as many samples to
                // the block as it has entries.
                foreach (LogList lst in n_t_o.Value._list)
                {
                    double tmp = 0;
                    if (type == Enum_KeyName.Uniformity_RawDataMax)
                    {
                        // Example: a value of 460 against a node average of 500 gives -8%. This
                        // throws if the key is missing from avg, and gives a non-finite value when
                        // the average is 0.
                        tmp = GBV.MathRound2(((double)lst.dVal - avg[n_t_o.Key].davg) / avg[n_t_o.Key].davg * 100);
                    }
                    else
                        tmp = lst.dVal;

                    // Values are rounded away from zero, so -0.3 becomes -1 and falls in -1~-5,
                    // while exactly 0 stays in 0~5.
                    if (tmp < 0)
                        tmp = Math.Floor(tmp);
                    else
                        tmp = Math.Ceiling(tmp);

                    // The first matching bin wins. Because >30 is listed first, a value of 31 is
                    // never counted in a lower bin.
                    for (int i = 0; i < Cnt; i++)
                    {
                        // Non-negative values match bins with start less than or equal to end.
                        // Negative values use the reversed test, which fits the negative bins'
                        // start-above-end order.
                        if (tmp >= 0)
                        {
                            if (tmp >= result[type][blk_idx][i].start && tmp <= result[type][blk_idx][i].end)
                            {
                                result[type][blk_idx][i].mount++;
                                break;
                            }
                        }
                        else
                        {
                            if (tmp <= result[type][blk_idx][i].start && tmp >= result[type][blk_idx][i].end)
                            {
                                result[type][blk_idx][i].mount++;
                                break;
                            }
                        }
                    }//for
                    // Samples that match no bin still count in the total, so the proportions of a
                    // block can add up to less than 100%.
                    TotalCnt++;
                }//lst
            }//n_t_o
            for (int i = 0; i < Cnt; i++)
            {
                // An empty rawdata gives 0 for every bin without dividing.
                if (rawdata.Count == 0)
                    result[type][blk_idx][i].proportion = 0;
                else
                {
                    // For example, 12 of 400 samples in a block give 3%.
                    result[type][blk_idx][i].proportion = GBV.MathRound2((double)result[type][blk_idx][i].mount / TotalCnt * 100);
                    if (result[type][blk_idx][i].proportion == 0 && result[type][blk_idx][i].mount != 0)
                        result[type][blk_idx][i].proportion = 0.001;
                }
            }
        }

        /// <summary>
        /// Draws a double border on the top or the bottom of a two-row band from firstCol to
        /// lastCol. Page0 uses it to rule rows 4 and 28.
        /// </summary>
        private void SetLine(int firstRow, int firstCol, int lastCol, ISheet sh, bool is_top)
        {
            // 起訖列號 起訖欄號 
            CellRangeAddress range_for_the_border = new CellRangeAddress(firstRow, firstRow + 1, firstCol, lastCol);
            if (is_top)
                RegionUtil.SetBorderTop((int)NPOI.SS.UserModel.BorderStyle.Double, range_for_the_border, sh);
            else
                RegionUtil.SetBorderBottom((int)NPOI.SS.UserModel.BorderStyle.Double, range_for_the_border, sh);

            RegionUtil.SetTopBorderColor(NPOI.SS.UserModel.IndexedColors.Violet.Index,
                range_for_the_border, sh);
        }
        /// <summary>
        /// Creates the title rows, writes str into column 3 of the first row and merges columns 3
        /// to 14. With Page0's arguments 0 and 3 it creates rows 0 to 2 and merges rows 0 to 3.
        /// </summary>
        private void SetReportTitel(int row_idx, int row_cnts, IWorkbook wb, ISheet sh, string str)
        {
            int row_first = row_idx;
            CellRangeAddress range_for_the_Titel = new CellRangeAddress(row_first, row_first + row_cnts, 3, 14); //合併
            //建立了幾行
            for (int i = row_first; i < row_first + row_cnts; i++)
            {
                sh.CreateRow(i);
            }

            //字串塞入第一行的儲存格
            sh.GetRow(row_first).CreateCell(3).SetCellValue(str);//3: start col
            //合併儲存格
            sh.AddMergedRegion(range_for_the_Titel);

            //樣式
            ICellStyle TitelStyle = wb.CreateCellStyle();
            IFont titelfont = wb.CreateFont();
            titelfont.FontName = "Arial";
            titelfont.IsItalic = false;
            titelfont.FontHeightInPoints = 28;
            titelfont.IsBold = true;
            TitelStyle.SetFont(titelfont);
            TitelStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            TitelStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            // Only the top-left cell gets the 28-point bold centered style. A merged region shows
            // that cell's value and style.
            sh.GetRow(row_first).GetCell(3).CellStyle = TitelStyle;
        }
        /// <summary>
        /// Converts an embedded image resource to bytes, adds them to the workbook as a PNG picture
        /// and anchors it with its top-left corner at column col1, row row1.
        /// </summary>
        private void SetLogo_Pic(IWorkbook wb, ISheet sh, int col1, int row1)
        {
            byte[] bytes;
            ImageConverter convert = new ImageConverter();

            bytes = (byte[])convert.ConvertTo(LogAnalysis_Tool.Properties.Resources.Welrovik, typeof(byte[]));

            int pictureIdx = wb.AddPicture(bytes, NPOI.SS.UserModel.PictureType.PNG);

            // 加圖片 
            // anchor主要用於設置圖片的屬性
            IDrawing patriarch = sh.CreateDrawingPatriarch();
            // Only the starting cell matters here. Resize() below sets the picture to its own
            // size.
            NPOI.XSSF.UserModel.XSSFClientAnchor anchor = new NPOI.XSSF.UserModel.XSSFClientAnchor(0, 0, 0, 0, col1, row1, 0, 0);

            // 插入圖片
            XSSFPicture picture = (XSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);

            picture.Resize();
        }
        /// <summary>
        /// Writes four footer text lines, one per row from row_idx, each in column 7 and merged to
        /// a different width, in 8-point Arial.
        /// </summary>
        private void Set_PageTail(IWorkbook wb, ISheet sh, int row_idx)
        {
            string[] data = { "Example Sensor Devices Inc.", "1 Sample Road, Example City 00000", "Tel.000-0-0000000; Fax.000-0-0000001", "http://www.sensor-vendor.example" };
            ICellStyle tailstyle = wb.CreateCellStyle();
            IFont tailfont = wb.CreateFont();
            tailfont.FontName = "Arial";
            tailfont.IsItalic = false;
            tailfont.FontHeightInPoints = 8;
            tailfont.IsBold = false;
            tailstyle.SetFont(tailfont);
            tailstyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;

            int row_idx_temp = row_idx;


            int cnt_ff = 0;
            for (int i = 0; i < 4; i++)
            {
                if (i == 0)
                    cnt_ff = 3; // 起訖格子
                else if (i == 1)
                    cnt_ff = 8; // 起訖格子
                else if (i == 2)
                    cnt_ff = 4; // 起訖格子
                else if (i == 3)
                    cnt_ff = 2; // 起訖格子

                CellRangeAddress range_for_the_Titel = new CellRangeAddress(row_idx_temp + i, row_idx_temp + i, 7, 7 + cnt_ff);

                sh.CreateRow(row_idx_temp + i);
                sh.GetRow(row_idx_temp + i).CreateCell(7).SetCellValue(data[i]);
                for (int j = 8; j < cnt_ff; j++)
                {
                    sh.GetRow(row_idx_temp + i).CreateCell(j).CellStyle = tailstyle;
                }
                sh.AddMergedRegion(range_for_the_Titel);
                sh.GetRow(row_idx).GetCell(7).CellStyle = tailstyle;
            }
        }
        /// <summary>
        /// Writes a one-row title merged from col_start to col_end inclusive. Every cell in the
        /// range gets the style before the merge, so the fill and borders cover the whole merged
        /// area.
        /// </summary>
        private void SetTableTitel(ISheet sh_Report, XSSFCellStyle style, int row_start, int col_start, int col_end, string str)
        {
            int idx = row_start;

            // An existing row is reused, so a title can share a row with other tables, as Page0
            // does with its two titles on row 5.
            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            CellRangeAddress range_for_the_title = new CellRangeAddress(idx, idx, col_start, col_end); //合併
            for (int i = col_start; i <= col_end; i++)
            {
                sh_Report.GetRow(idx).CreateCell(i).CellStyle = style;//標題列顏色
            }
            sh_Report.AddMergedRegion(range_for_the_title);
            sh_Report.GetRow(idx).GetCell(col_start).SetCellValue(str);
        }
        /// <summary>
        /// Writes four rows: a title, then Area with block names A0, A1 and so on, Start with
        /// (sx,sy) and End with (ex,ey). The labels sit in merged columns 1 and 2, and block j goes
        /// in column j + 3.
        /// </summary>
        private void SetBlockLayoutInformationTable(IWorkbook wb, ISheet sh_Report, int row_start, int col_start, Enum_KeyName type)
        {
            int idx = row_start;
            BlockInfo m_one = m_st.m_Bkfunc.m_BlockInfo[type];
            int cnt = m_one.Partition.Count();
            // The title ends at column cnt + 2, the column of the last block. With 4 blocks it is
            // merged over columns 1 to 6.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, col_start, cnt + 2, "Block Layout Information"); 
            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            // The labels use fixed columns 1 and 2, which match the col_start of 1 that the only
            // caller passes.
            CellRangeAddress range_for_the_title = new CellRangeAddress(idx, idx, 1, 2); //合併
            sh_Report.GetRow(idx).CreateCell(1).SetCellValue("Area");
            sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style_Center;
            sh_Report.AddMergedRegion(range_for_the_title);


            sh_Report.CreateRow(idx + 1);
            range_for_the_title = new CellRangeAddress(idx + 1, idx + 1, 1, 2); //合併
            sh_Report.GetRow(idx + 1).CreateCell(1).SetCellValue("Start");
            sh_Report.GetRow(idx + 1).GetCell(1).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(idx + 1).CreateCell(2).CellStyle = mReport_Header_Style_Center;
            sh_Report.AddMergedRegion(range_for_the_title);

            sh_Report.CreateRow(idx + 2);
            range_for_the_title = new CellRangeAddress(idx + 2, idx + 2, 1, 2); //合併
            sh_Report.GetRow(idx + 2).CreateCell(1).SetCellValue("End");
            sh_Report.GetRow(idx + 2).GetCell(1).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(idx + 2).CreateCell(2).CellStyle = mReport_Header_Style_Center;
            sh_Report.AddMergedRegion(range_for_the_title);

            // Block names follow partition order, so "A0" is Partition[0]. The other tables in
            // Write_Uniformity_Result use the same numbering.
            for (int j = 0; j < cnt; j++)
            {
                sh_Report.GetRow(idx).CreateCell(j + 3).SetCellValue(string.Format("A{0}", j));
                sh_Report.GetRow(idx).GetCell(j + 3).CellStyle = mReport_Header_Style_Center;

                sh_Report.GetRow(idx + 1).CreateCell(j + 3).SetCellValue(string.Format("({0},{1})", m_st.m_Bkfunc.m_BlockInfo[type].Partition[j].sx, m_st.m_Bkfunc.m_BlockInfo[type].Partition[j].sy));
                sh_Report.GetRow(idx + 1).GetCell(j + 3).CellStyle = mReport_Value_Style_Center;

                sh_Report.GetRow(idx + 2).CreateCell(j + 3).SetCellValue(string.Format("({0},{1})", m_st.m_Bkfunc.m_BlockInfo[type].Partition[j].ex, m_st.m_Bkfunc.m_BlockInfo[type].Partition[j].ey));
                sh_Report.GetRow(idx + 2).GetCell(j + 3).CellStyle = mReport_Value_Style_Center;
            }
        }

        /// <summary>
        /// Builds the eight header styles. Each gets its own font; the first settings on each font
        /// (10 point) are overwritten to 12 point before use. The result is 12-point Arial, bold
        /// only in the Bold variants, with thin borders on every side.
        /// </summary>
        private void SettingFmt0(IWorkbook wb)
        {
            XSSFFont cFont = (XSSFFont)wb.CreateFont();
            cFont.FontName = ExcelFontStyle.Arial.ToString();
            cFont.FontHeightInPoints = 10;
            cFont.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            cFont.IsBold = true;

            // label樣式
            cFont.FontName = "Arial";
            cFont.IsItalic = false;
            cFont.FontHeightInPoints = 12;
            cFont.IsBold = true;
            // Grey, bold and centered. SetTableTitel uses it for most table titles.
            mReport_Header_Style_Bold = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Header_Style_Bold.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_Bold.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            // label背景樣式
            mReport_Header_Style_Bold.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.Grey25Percent.Index;
            mReport_Header_Style_Bold.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            mReport_Header_Style_Bold.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;

            mReport_Header_Style_Bold.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_Bold.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            mReport_Header_Style_Bold.SetFont(cFont);//背景顏色都由此開始套用，而非label

            cFont = (XSSFFont)wb.CreateFont();
            cFont.FontName = ExcelFontStyle.Arial.ToString();
            cFont.FontHeightInPoints = 10;
            cFont.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            cFont.IsBold = true;

            // label樣式
            cFont.FontName = "Arial";
            cFont.IsItalic = false;
            cFont.FontHeightInPoints = 12;
            cFont.IsBold = true;
            // Same as the bold style but with a yellow fill. It is used only for the golden
            // comparison title.
            mReport_Header_Style_Bold_Golden = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Header_Style_Bold_Golden.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_Bold_Golden.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            // label背景樣式
            mReport_Header_Style_Bold_Golden.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.Yellow.Index;
            mReport_Header_Style_Bold_Golden.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            mReport_Header_Style_Bold_Golden.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_Golden.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_Golden.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_Golden.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;

            mReport_Header_Style_Bold_Golden.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_Bold_Golden.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            mReport_Header_Style_Bold_Golden.SetFont(cFont);//背景顏色都由此開始套用，而非label
            

            cFont = (XSSFFont)wb.CreateFont();
            cFont.FontName = ExcelFontStyle.Arial.ToString();
            cFont.FontHeightInPoints = 10;
            cFont.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            cFont.IsBold = true;

            // label樣式
            cFont.FontName = "Arial";
            cFont.IsItalic = false;
            cFont.FontHeightInPoints = 12;
            cFont.IsBold = false;
            // Grey, left-aligned and not bold. This is the label style for row headings.
            mReport_Header_Style = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Header_Style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            mReport_Header_Style.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            // label背景樣式
            mReport_Header_Style.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.Grey25Percent.Index;
            mReport_Header_Style.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            mReport_Header_Style.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style.SetFont(cFont);//背景顏色都由此開始套用，而非label
            

            cFont = (XSSFFont)wb.CreateFont();
            cFont.FontName = ExcelFontStyle.Arial.ToString();
            cFont.FontHeightInPoints = 10;
            cFont.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            cFont.IsBold = true;

            // label樣式
            cFont.FontName = "Arial";
            cFont.IsItalic = false;
            cFont.FontHeightInPoints = 12;
            cFont.IsBold = false;
            // Gold fill marks the "without Outlier" headers over the before-outlier data.
            mReport_Header_Style_without_Outlier = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Header_Style_without_Outlier.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_without_Outlier.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            // label背景樣式
            mReport_Header_Style_without_Outlier.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.Gold.Index;
            mReport_Header_Style_without_Outlier.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            mReport_Header_Style_without_Outlier.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_without_Outlier.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_without_Outlier.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_without_Outlier.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_without_Outlier.SetFont(cFont);//背景顏色都由此開始套用，而非label
            

            cFont = (XSSFFont)wb.CreateFont();
            cFont.FontName = ExcelFontStyle.Arial.ToString();
            cFont.FontHeightInPoints = 10;
            cFont.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            cFont.IsBold = true;

            // label樣式
            cFont.FontName = "Arial";
            cFont.IsItalic = false;
            cFont.FontHeightInPoints = 12;
            cFont.IsBold = false;
            // Pale blue fill marks the "with Outlier" headers over the after-outlier data.
            mReport_Header_Style_with_Outlier = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Header_Style_with_Outlier.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_with_Outlier.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            // label背景樣式
            mReport_Header_Style_with_Outlier.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.PaleBlue.Index;
            mReport_Header_Style_with_Outlier.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            mReport_Header_Style_with_Outlier.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_with_Outlier.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_with_Outlier.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_with_Outlier.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_with_Outlier.SetFont(cFont);//背景顏色都由此開始套用，而非label
            

            cFont = (XSSFFont)wb.CreateFont();
            cFont.FontName = ExcelFontStyle.Arial.ToString();
            cFont.FontHeightInPoints = 10;
            cFont.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            cFont.IsBold = true;

            // label樣式
            cFont.FontName = "Arial";
            cFont.IsItalic = false;
            cFont.FontHeightInPoints = 12;
            cFont.IsBold = true;
            // The Left alignment here is overwritten by Center a few lines below. The with and
            // without variants colour the titles of the uniformity pages.
            mReport_Header_Style_Bold_with_Outlier = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Header_Style_Bold_with_Outlier.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            mReport_Header_Style_Bold_with_Outlier.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            // label背景樣式
            mReport_Header_Style_Bold_with_Outlier.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.PaleBlue.Index;
            mReport_Header_Style_Bold_with_Outlier.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            mReport_Header_Style_Bold_with_Outlier.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_with_Outlier.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_with_Outlier.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_with_Outlier.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;

            mReport_Header_Style_Bold_with_Outlier.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_Bold_with_Outlier.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            mReport_Header_Style_Bold_with_Outlier.SetFont(cFont);//背景顏色都由此開始套用，而非label
            

            cFont = (XSSFFont)wb.CreateFont();
            cFont.FontName = ExcelFontStyle.Arial.ToString();
            cFont.FontHeightInPoints = 10;
            cFont.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            cFont.IsBold = true;

            // label樣式
            cFont.FontName = "Arial";
            cFont.IsItalic = false;
            cFont.FontHeightInPoints = 12;
            cFont.IsBold = true;
            mReport_Header_Style_Bold_without_Outlier = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Header_Style_Bold_without_Outlier.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            mReport_Header_Style_Bold_without_Outlier.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            // label背景樣式
            mReport_Header_Style_Bold_without_Outlier.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.Gold.Index;
            mReport_Header_Style_Bold_without_Outlier.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            mReport_Header_Style_Bold_without_Outlier.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_without_Outlier.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_without_Outlier.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Bold_without_Outlier.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;

            mReport_Header_Style_Bold_without_Outlier.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_Bold_without_Outlier.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            mReport_Header_Style_Bold_without_Outlier.SetFont(cFont);//背景顏色都由此開始套用，而非label

            cFont = (XSSFFont)wb.CreateFont();
            cFont.FontName = ExcelFontStyle.Arial.ToString();
            cFont.FontHeightInPoints = 10;
            cFont.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            cFont.IsBold = true;

            // label樣式
            cFont.FontName = "Arial";
            cFont.IsItalic = false;
            cFont.FontHeightInPoints = 12;
            cFont.IsBold = false;
            // Grey, centered and not bold. It is used for block names, spec labels and other
            // centered headings.
            mReport_Header_Style_Center = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Header_Style_Center.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Header_Style_Center.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            // label背景樣式
            mReport_Header_Style_Center.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.Grey25Percent.Index;
            mReport_Header_Style_Center.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            mReport_Header_Style_Center.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Center.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Center.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Header_Style_Center.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;

            mReport_Header_Style_Center.SetFont(cFont);//背景顏色都由此開始套用，而非label
            
        }
        /// <summary>
        /// Builds four value styles with thin borders and 12-point Arial: left-aligned black,
        /// centered black, centered red and centered green.
        /// </summary>
        private void SettingFmt1(IWorkbook wb)
        {
            XSSFFont fontB = (XSSFFont)wb.CreateFont();
            fontB.FontName = ExcelFontStyle.Arial.ToString();
            fontB.FontHeightInPoints = 12;
            fontB.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;

            // Left-aligned. The conclusion lines and the rows of the file lists use it.
            mReport_Value_Style = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Value_Style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            mReport_Value_Style.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            mReport_Value_Style.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style.SetFont(fontB);

            XSSFFont fontC = (XSSFFont)wb.CreateFont();
            fontC.FontName = ExcelFontStyle.Arial.ToString();
            fontC.FontHeightInPoints = 12;
            fontC.Color = NPOI.HSSF.Util.HSSFColor.Black.Index;
            mReport_Value_Style_Center = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Value_Style_Center.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Value_Style_Center.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            mReport_Value_Style_Center.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Center.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Center.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Center.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Center.SetFont(fontC);
          
            XSSFFont fontD = (XSSFFont)wb.CreateFont();
            fontD.FontName = ExcelFontStyle.Arial.ToString();
            fontD.FontHeightInPoints = 12;
            fontD.Color = NPOI.HSSF.Util.HSSFColor.Red.Index;
            mReport_Value_Style_Red = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Value_Style_Red.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Value_Style_Red.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            mReport_Value_Style_Red.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Red.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Red.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Red.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Red.SetFont(fontD);

            XSSFFont fontE = (XSSFFont)wb.CreateFont();
            fontE.FontName = ExcelFontStyle.Arial.ToString();
            fontE.FontHeightInPoints = 12;
            fontE.Color = NPOI.HSSF.Util.HSSFColor.Green.Index;
            mReport_Value_Style_Green = (XSSFCellStyle)wb.CreateCellStyle();
            mReport_Value_Style_Green.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            mReport_Value_Style_Green.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            mReport_Value_Style_Green.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Green.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Green.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Green.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            mReport_Value_Style_Green.SetFont(fontE);
        }

        /// <summary>
        /// Counts valid logs and logs that passed before outlier removal. The header fields are
        /// taken from the last valid log in enumeration order. It returns false when no log is
        /// valid.
        /// </summary>
        private bool Gen_Report_Header()
        {
            // ffn ends up as the key of the last valid log, which is also passed as the file path
            // to read.
            string ffn = "";
            // Both counters are reset first, so a repeat call recounts instead of adding to the
            // old totals.
            Pass_BeforeOutlier_cnt = 0;
            m_valid_cnt = 0;
            foreach (KeyValuePair<string, LogContent> fton in m_st.m_AllLogs)
            {
                if (fton.Value.isValidFile)
                {
                    m_valid_cnt++;
                    ffn = fton.Key;
                }

                if (fton.Value.Pass_BeforeOutlier)
                    Pass_BeforeOutlier_cnt++;
            }

            if (ffn == "")
                return false;

            string module = "";
            string log_version = "";
            string station = "";
            string station_num = "";


            List<string> rst = new List<string>();

            m_st.ReadAllLines(ffn, out rst);
            // Each matching line overwrites its value, so the last matching line in the file wins.
            // A line that contains a key name anywhere, not only at its start, also matches.
            foreach (string buf in rst)
            {
                // Each header line is "name, value". Spaces are removed before splitting, so
                // values come out without spaces. A line with no comma throws IndexOutOfRange.
                if (buf.Contains("IC Module Name"))
                {
                    module = buf.Replace(" ", "").Split(',')[1].ToString();
                    continue;
                }
                // The if chain uses continue, so a line that matches an earlier key is not tested
                // against later ones.
                if (buf.Contains("Report_Format_Version"))
                {
                    log_version = buf.Replace(" ", "").Split(',')[1].ToString();
                    continue;
                }
                if (buf.Contains("Tool_Station"))
                {
                    station = buf.Replace(" ", "").Split(',')[1].ToString();
                    continue;
                }
                // Both station keys write the same field. Whichever line comes later in the file
                // wins.
                if (buf.Contains("Test_Station"))
                {
                    station = buf.Replace(" ", "").Split(',')[1].ToString();
                    continue;
                }
                if (buf.Contains("MP Station Number"))
                {
                    station_num = buf.Replace(" ", "").Split(',')[1].ToString();
                    continue;
                }
            }
            // Cleared so the Add calls below cannot throw on keys left from an earlier call.
            m_ReportHeader.Clear();
            DateTime today = DateTime.Now;
            // The profile version is read from the output profile file path held in m_st.
            INI_Tool_LAT m_iniSOR = new INI_Tool_LAT(m_st.m_strSORHexFilePath);
            string sor_v = m_iniSOR.IniReadValue("System", "ProfileVersion", "0.0.0.0");
            // The date is written as MM/dd/yyyy, the order the label names, using the current
            // time.
            m_ReportHeader.Add("Report Date(mm/dd/yyyy)", new _Value() { Value0 = today.ToString("MM/dd/yyyy"), Value1 = "" });
            m_ReportHeader.Add("Tool Station", new _Value() { Value0 = station, Value1 = "" });
            m_ReportHeader.Add("MP Station", new _Value() { Value0 = station_num, Value1 = "" });
            // IC type and channel counts come from the log info entry selected by m_loginfo_db_id,
            // not from the log file.
            m_ReportHeader.Add("IC Type", new _Value() { Value0 = m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type, Value1 = "" });
            m_ReportHeader.Add("Module Name", new _Value() { Value0 = module, Value1 = "" });
            m_ReportHeader.Add("IC Channel", new _Value() { Value0 = string.Format("X:{0}, Y:{1}", m_st.m_loginfo_db[m_st.m_loginfo_db_id].iChannelX, m_st.m_loginfo_db[m_st.m_loginfo_db_id].iChannelY), Value1 = "" });
            // USB_BRIDGE is reported as I2C; any other interface string is shown as-is.
            m_ReportHeader.Add("Interface", new _Value() { Value0 = m_st.m_AllLogs[ffn].Interface == "USB_BRIDGE" ? "I2C" : m_st.m_AllLogs[ffn].Interface, Value1 = "" });
            // Only the file name is shown, with the directory part removed.
            m_ReportHeader.Add("Reference Profile", new _Value() { Value0 = Path.GetFileName(GBV.m_PF_Thr.file), Value1 = "" });
            m_ReportHeader.Add("EDID", new _Value() { Value0 = m_st.m_AllLogs[ffn].EDID, Value1 = "" });
            m_ReportHeader.Add("Sensor ID", new _Value() { Value0 = m_st.m_AllLogs[ffn].SensorID, Value1 = "" });
            m_ReportHeader.Add("PID", new _Value() { Value0 = m_st.m_AllLogs[ffn].PID, Value1 = "" });
            m_ReportHeader.Add("FWID", new _Value() { Value0 = m_st.m_AllLogs[ffn].FWID, Value1 = "" });
            // The tool version is the running application's product version with a "v" prefix.
            m_ReportHeader.Add("Analysis Tool Version", new _Value() { Value0 = "v" + Application.ProductVersion, Value1 = "" });
            // The log folder's own name is shown, not its full path.
            m_ReportHeader.Add("Import Log Name", new _Value() { Value0 = new DirectoryInfo(m_st.m_LogPath).Name, Value1 = "" });
            m_ReportHeader.Add("Import Log Version", new _Value() { Value0 = log_version, Value1 = "" });
            m_ReportHeader.Add("Import Log Quantity", new _Value() { Value0 = m_st.m_AllLogs.Count.ToString(), Value1 = "" });
            // Deleted logs are all logs not marked valid, including those with bad format. For
            // example, 50 imported and 46 valid gives 4.
            m_ReportHeader.Add("Number of Deleted Logs", new _Value() { Value0 = (m_st.m_AllLogs.Count - m_valid_cnt).ToString(), Value1 = "" });
            // The second type is added only for ByLog and ByBlock, the two types that defer to it.
            // Other types get the first name followed by a trailing space.
            m_ReportHeader.Add("Log Data Average Type", new _Value() { Value0 = string.Format("{0} {1}", GBV.m_avgtype.ToString(), GBV.m_avgtype == AvgType.ByLog || GBV.m_avgtype == AvgType.ByBlock ? GBV.m_avgtype_second.ToString() : ""), Value1 = "" });
            m_ReportHeader.Add("Recursive", new _Value() { Value0 = GBV.chk_recursive.ToString(), Value1 = "" });
            m_ReportHeader.Add("Output Profile Name", new _Value() { Value0 = Path.GetFileName(m_st.m_strSORHexFilePath), Value1 = "" });
            m_ReportHeader.Add("Output Profile Version", new _Value() { Value0 = sor_v, Value1 = "" });

            return true;
        }
        /// <summary>
        /// Builds the two Enable/Disable rows for the filter table on the cover page from the short
        /// and open pass-filter flags.
        /// </summary>
        private void Gen_FilterLog_Header()
        {
            m_FilterLogHeader.Clear();
            DateTime today = DateTime.Now;

            string sh = "Disable";
            string sp = "Disable";

            if (m_st.m_bPassFilter_short)
                sh = "Enable";
            if (m_st.m_bPassFilter_open)
                sp = "Enable";

            m_FilterLogHeader.Add("Short", new _Value() { Value0 = sh, Value1 = "" });
            m_FilterLogHeader.Add("Open", new _Value() { Value0 = sp, Value1 = "" });
        }

        /// <summary>
        /// Short parameters are read from the first valid log. Dump1 and Dump2 keep their first
        /// occurrence, while the later keys keep their last.
        /// </summary>
        private void Gen_Short_Detail()
        {
            // Takes the first valid log in enumeration order, while Gen_Report_Header takes the
            // last.
            string ffn = "";
            foreach (KeyValuePair<string, LogContent> fton in m_st.m_AllLogs)
            {
                if (fton.Value.isValidFile)
                {
                    ffn = fton.Key;
                    break;
                }
            }

            // When no log is valid, m_ShortParams keeps its earlier content, which is empty on the
            // first run, so Write_Short_Result writes no parameter rows.
            if (ffn == "")
                return;

            string dump1 = "";
            string dump2 = "";

            string VRefL = "";
            string postidle = "";
            string postidle_h = "";

            List<string> rst = new List<string>();
            m_st.ReadAllLines(ffn, out rst);
            foreach (string buf in rst)
            {
                // The test is made on the space-free line with a trailing comma, so "Dump1,"
                // matches but a line with "Dump10," does not.
                if (buf.Trim().Replace(" ", "").Contains("Dump1,") && dump1 == "")
                {
                    dump1 = buf.Replace(" ", "").Split(',')[1].ToString();
                    // Decimal values are turned into hex so the report always shows "0x" form. For
                    // example, "26" becomes "0x1A". short.Parse throws on non-numeric text or on
                    // values above 32767.
                    if (!dump1.Contains("0x") && !dump1.Contains("0X"))
                        dump1 = "0x" + short.Parse(dump1).ToString("X");

                }
                else if (buf.Trim().Replace(" ", "").Contains("Dump2,") && dump2 == "")
                {
                    dump2 = buf.Replace(" ", "").Split(',')[1].ToString();
                    if (!dump2.Contains("0x") && !dump2.Contains("0X"))
                        dump2 = "0x" + short.Parse(dump2).ToString("X");
                }
                else if (buf.Contains("VrefL"))
                {
                    // VrefL is kept as its text, without the hex conversion the other fields get.
                    VRefL = buf.Replace(" ", "").Split(',')[1].ToString();
                }
                else if (buf.Contains("Short_PostIdle_L"))
                {
                    postidle = buf.Replace(" ", "").Split(',')[1].ToString();
                    if (!postidle.Contains("0x") && !postidle.Contains("0X"))
                        postidle = "0x" + short.Parse(postidle).ToString("X");
                }
                else if (buf.Contains("Short_PostIdle_H"))
                {
                    postidle_h = buf.Replace(" ", "").Split(',')[1].ToString();
                    if (!postidle_h.Contains("0x") && !postidle_h.Contains("0X"))
                        postidle_h = "0x" + short.Parse(postidle_h).ToString("X");
                }
            }

            // Cleared before adding, so calling the method again cannot throw on duplicate keys.
            m_ShortParams.Clear();
            m_ShortParams.Add("Dump1", new _Value() { Value0 = dump1, Value1 = "" });
            m_ShortParams.Add("Dump2", new _Value() { Value0 = dump2, Value1 = "" });
            m_ShortParams.Add("VrefL", new _Value() { Value0 = VRefL, Value1 = "" });
            m_ShortParams.Add("PostIdle_L", new _Value() { Value0 = postidle, Value1 = "" });
            m_ShortParams.Add("PostIdle_H", new _Value() { Value0 = postidle_h, Value1 = "" });
        }

        /// <summary>
        /// Sets the Frequency, Gain and related fields from "name,value" lines. The last occurrence
        /// wins. Frequency is taken only from lines with exactly two fields, so a value followed by
        /// extra columns is ignored.
        /// </summary>
        public void GetLog_Thr_Default(List<string> content)
        {
            // count stays 0 until the range below has been taken, so the whole list is scanned.
            // Incrementing it inside the loop has no effect on that range.
            List<string> list = content;
            int count = 0;

            // GetRange(0, Count) copies the full list and the loop reads the copy.
            foreach (string buf in list.GetRange(count, list.Count - count))
            {
                // A trailing comma is trimmed first, so "Gain,3," still splits into two fields.
                string c = buf.TrimEnd(',').Replace(" ", "");
                // Spaces are removed before splitting, so "Gain, 3" and "Gain,3" give the same
                // fields.
                string[] makerList = c.Split(',');

                // Only Frequency checks the field count. A line holding only "Gain" with no value
                // makes makerList[1] throw IndexOutOfRangeException.
                if (makerList[0] == "Frequency" && makerList.Count() == 2)
                {
                    Frequency = makerList[1];
                }
                else if (makerList[0] == "Gain")
                {
                    Gain = makerList[1];
                }
                else if (makerList[0] == "GainRFB")
                {
                    GainRFB = makerList[1];
                }
                else if (makerList[0] == "AFE_RES_SEL")
                {
                    AFE_RES_SEL = makerList[1];
                }
                else if (makerList[0] == "MC_FSEL")
                {
                    MC_FSEL = makerList[1];
                }
                count++;
            }
        }

        /// <summary>
        /// Writes the short tables into columns 1 to 6. Write_Open_Result fills columns 8 to 14 of
        /// the same rows, so the two must not overlap.
        /// </summary>
        private void Write_Short_Result(int start_row, ISheet sh_Report)
        {
            // The title names the type whose statistics are used: the second averaging type for
            // ByLog and ByBlock, and the primary type otherwise.
            if (GBV.m_avgtype == AvgType.ByLog || GBV.m_avgtype == AvgType.ByBlock)
                SetTableTitel(sh_Report, mReport_Header_Style_Bold, start_row, 1, 6, string.Format("Short Parameters({0})", GBV.m_avgtype_second));
            else
                SetTableTitel(sh_Report, mReport_Header_Style_Bold, start_row, 1, 6, string.Format("Short Parameters({0})", GBV.m_avgtype));

            // The title is always written, so the page keeps its layout even when there is no
            // short data.
            if (m_st.m_Res_byNode[Enum_KeyName.Short_XSLK].Count == 0)
                return;

            int idx = start_row + 1;

            // One row per short parameter, with the label merged over columns 1 and 2 and the
            // value merged over columns 3 to 6.
            foreach (KeyValuePair<string, _Value> fton in m_ShortParams)
            {
                if (sh_Report.GetRow(idx) == null)
                    sh_Report.CreateRow(idx);


                CellRangeAddress range_left = new CellRangeAddress(idx, idx, 1, 2);        //合併

                sh_Report.GetRow(idx).CreateCell(1).SetCellValue(fton.Key);
                sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style;
                sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style;

                sh_Report.AddMergedRegion(range_left);

                range_left = new CellRangeAddress(idx, idx, 3, 6);
                sh_Report.AddMergedRegion(range_left);

                sh_Report.GetRow(idx).CreateCell(3).SetCellValue(fton.Value.Value0);
                sh_Report.GetRow(idx).GetCell(3).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(idx).CreateCell(4).CellStyle = mReport_Header_Style;


                sh_Report.GetRow(idx).CreateCell(5).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(idx).CreateCell(6).CellStyle = mReport_Value_Style_Center;

                idx++;
            }


            // idx++ passes the current row to the title and moves past it, so the threshold row
            // lands just below.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 1, 6, "Short Data Specification");

            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            CellRangeAddress range_range = new CellRangeAddress(idx, idx, 1, 2);        //合併

            sh_Report.GetRow(idx).CreateCell(1).SetCellValue("Short Threshold");
            sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style;

            sh_Report.AddMergedRegion(range_range);


            range_range = new CellRangeAddress(idx, idx, 3, 6);
            sh_Report.AddMergedRegion(range_range);

            sh_Report.GetRow(idx).CreateCell(3).SetCellValue(GBV.m_UsedThr.ShortMaxThr);
            sh_Report.GetRow(idx).GetCell(3).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(4).CellStyle = mReport_Value_Style_Center;

            sh_Report.GetRow(idx).CreateCell(5).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(6).CellStyle = mReport_Value_Style_Center;

            idx++;

            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 1, 6, "Data Distribution");

            // Two header rows: "Value" merged down both rows in columns 1 and 2, the group titles
            // on the first row, and Tx and Rx under each group on the second.
            sh_Report.CreateRow(idx);
            sh_Report.CreateRow(idx + 1);
            range_range = new CellRangeAddress(idx, idx + 1, 1, 2);        //合併

            sh_Report.GetRow(idx).CreateCell(1).SetCellValue("Value");
            sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx + 1).CreateCell(1).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx + 1).CreateCell(2).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_range);


            range_range = new CellRangeAddress(idx, idx, 3, 4);        //合併
            sh_Report.GetRow(idx).CreateCell(3).SetCellValue("without Outlier");
            sh_Report.GetRow(idx).GetCell(3).CellStyle = mReport_Header_Style_without_Outlier;
            sh_Report.GetRow(idx).CreateCell(4).CellStyle = mReport_Header_Style_without_Outlier;
            sh_Report.AddMergedRegion(range_range);

            sh_Report.GetRow(idx + 1).CreateCell(3).SetCellValue("Tx");
            sh_Report.GetRow(idx + 1).GetCell(3).CellStyle = mReport_Header_Style_without_Outlier;
            sh_Report.GetRow(idx + 1).CreateCell(4).SetCellValue("Rx");
            sh_Report.GetRow(idx + 1).GetCell(4).CellStyle = mReport_Header_Style_without_Outlier;

            range_range = new CellRangeAddress(idx, idx, 5, 6);        //合併
            sh_Report.GetRow(idx + 0).CreateCell(5).SetCellValue("with Outlier ");
            sh_Report.GetRow(idx).GetCell(5).CellStyle = mReport_Header_Style_with_Outlier;
            sh_Report.GetRow(idx + 0).CreateCell(6).CellStyle = mReport_Header_Style_with_Outlier;
            sh_Report.AddMergedRegion(range_range);

            sh_Report.GetRow(idx + 1).CreateCell(5).SetCellValue("Tx");
            sh_Report.GetRow(idx + 1).GetCell(5).CellStyle = mReport_Header_Style_with_Outlier;
            sh_Report.GetRow(idx + 1).CreateCell(6).SetCellValue("Rx");
            sh_Report.GetRow(idx + 1).GetCell(6).CellStyle = mReport_Header_Style_with_Outlier;

            // Data rows start below the two header rows.
            idx = idx + 2;

            // The same flag that chose the short family in Get_PieCharts_Resource picks the Tx key
            // here, so the writer reads the keys the builder added.
            Enum_KeyName type = Enum_KeyName.Short_XSLK;

            if (GBV.m_is_v3)
                type = Enum_KeyName.Short_XDiff;
            Enum_KeyName tx = type;

            // Tx and Rx share one row per bin. Index i is used on both the Tx and Rx lists, which
            // assumes Short_Proc produced the same number of bins for both.
            for (int i = 0; i < m_result[0][type].Count; i++)
            {
                if (sh_Report.GetRow(idx) == null)
                    sh_Report.CreateRow(idx);

                range_range = new CellRangeAddress(idx, idx, 1, 2);
                // The open top bin prints as ">= start", for example ">= 251" when dmax is 250.
                // Every other bin prints as "start ~ end".
                if (m_result[0][type][i].end == 1000000)
                    sh_Report.GetRow(idx).CreateCell(1).SetCellValue(">= " + m_result[0][type][i].start);
                else
                    sh_Report.GetRow(idx).CreateCell(1).SetCellValue(m_result[0][type][i].start + " ~ " + m_result[0][type][i].end);
                sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style;
                sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style;
                sh_Report.AddMergedRegion(range_range);

                sh_Report.GetRow(idx).CreateCell(3).SetCellValue(m_result[0][type][i].proportion + "%");
                // A non-empty open top bin is red and any other non-empty bin green. Empty bins
                // keep the neutral style, so only ranges that hold samples are coloured.
                if (m_result[0][type][i].proportion != 0)
                {
                    if (m_result[0][type][i].end == 1000000)
                        sh_Report.GetRow(idx).GetCell(3).CellStyle = mReport_Value_Style_Red;
                    else
                        sh_Report.GetRow(idx).GetCell(3).CellStyle = mReport_Value_Style_Green;
                }
                else
                    sh_Report.GetRow(idx).GetCell(3).CellStyle = mReport_Value_Style_Center;


                // From here on, type holds the Rx key until the end of the row, where it is set
                // back to tx. Column 5 reads the Tx "with Outlier" values through tx.
                type = Enum_KeyName.Short_YSLK;

                if (GBV.m_is_v3)
                    type = Enum_KeyName.Short_YDiff;

                sh_Report.GetRow(idx).CreateCell(4).SetCellValue(m_result[0][type][i].proportion + "%");
                if (m_result[0][type][i].proportion != 0)
                {
                    if (m_result[0][type][i].end == 1000000)
                        sh_Report.GetRow(idx).GetCell(4).CellStyle = mReport_Value_Style_Red;
                    else
                        sh_Report.GetRow(idx).GetCell(4).CellStyle = mReport_Value_Style_Green;
                }
                else
                    sh_Report.GetRow(idx).GetCell(4).CellStyle = mReport_Value_Style_Center;

                sh_Report.GetRow(idx).CreateCell(5).SetCellValue(m_result[1][tx][i].proportion + "%");
                if (m_result[1][tx][i].proportion != 0)
                {
                    if (m_result[1][tx][i].end == 1000000)
                        sh_Report.GetRow(idx).GetCell(5).CellStyle = mReport_Value_Style_Red;
                    else
                        sh_Report.GetRow(idx).GetCell(5).CellStyle = mReport_Value_Style_Green;
                }
                else
                    sh_Report.GetRow(idx).GetCell(5).CellStyle = mReport_Value_Style_Center;

                sh_Report.GetRow(idx).CreateCell(6).SetCellValue(m_result[1][type][i].proportion + "%");
                if (m_result[1][type][i].proportion != 0)
                {
                    if (m_result[1][type][i].end == 1000000)
                        sh_Report.GetRow(idx).GetCell(6).CellStyle = mReport_Value_Style_Red;
                    else
                        sh_Report.GetRow(idx).GetCell(6).CellStyle = mReport_Value_Style_Green;
                }
                else
                    sh_Report.GetRow(idx).GetCell(6).CellStyle = mReport_Value_Style_Center;
                idx++;
                type = tx;
            }
        }
        private void Write_Open_Result(int start_row, ISheet sh_Report)
        {
            // Reads Frequency from the first valid log's file itself, instead of the field that
            // GetLog_Thr_Default set.
            string ffn = "";
            foreach (KeyValuePair<string, LogContent> fton in m_st.m_AllLogs)
            {
                if (fton.Value.isValidFile)
                {
                    ffn = fton.Key;
                    break;
                }
            }
            if (ffn == "")
                return;

            string Frequency = "";
            List<string> rst = new List<string>();
            m_st.ReadAllLines(ffn, out rst);
            // The value is the second comma-separated field with spaces removed. A matching line
            // with no comma throws IndexOutOfRangeException.
            foreach (string buf in rst)
            {
                // Every line containing "Frequency" overwrites the value, so the last such line is
                // shown.
                if (buf.Contains("Frequency"))
                {
                    Frequency = buf.Replace(" ", "").Split(',')[1].ToString();
                }
            }

            // The title is written before the data check, the same way as on the short side, so
            // the page layout stays in place.
            if (GBV.m_avgtype == AvgType.ByLog || GBV.m_avgtype == AvgType.ByBlock)
                SetTableTitel(sh_Report, mReport_Header_Style_Bold, start_row, 8, 14, string.Format("Open Parameters({0})", GBV.m_avgtype_second));
            else
                SetTableTitel(sh_Report, mReport_Header_Style_Bold, start_row, 8, 14, string.Format("Open Parameters({0})", GBV.m_avgtype));

            if (m_st.m_Res_byNode[Enum_KeyName.Open_Normal].Count == 0)
                return;

            // The open tables run down columns 8 to 14 from the row below the title, beside the
            // short tables on the same rows.
            int idx = start_row + 1;

            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);


            // Label merged over columns 8 to 10 and value merged over 11 to 14, the same split
            // used by the rows below.
            CellRangeAddress range_left = new CellRangeAddress(idx, idx, 8, 10);        //合併

            sh_Report.GetRow(idx).CreateCell(8).SetCellValue("TX Frequency");
            sh_Report.GetRow(idx).GetCell(8).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(9).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(10).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_left);


            range_left = new CellRangeAddress(idx, idx, 11, 14);
            sh_Report.AddMergedRegion(range_left);

            sh_Report.GetRow(idx).CreateCell(11).SetCellValue(Frequency);
            sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Header_Style;


            sh_Report.GetRow(idx).CreateCell(13).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Value_Style_Center;

            idx++;
            // idx++ hands this row to the title and moves to the header row below it.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 8, 14, "Open Data Analysis");

            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            range_left = new CellRangeAddress(idx, idx, 8, 10);        //合併

            sh_Report.GetRow(idx).CreateCell(8).SetCellValue("");
            sh_Report.GetRow(idx).GetCell(8).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(9).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(10).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_left);


            range_left = new CellRangeAddress(idx, idx, 11, 12);
            sh_Report.AddMergedRegion(range_left);
            sh_Report.GetRow(idx).CreateCell(11).SetCellValue("without Outlier");
            sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Header_Style_without_Outlier;
            sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Header_Style_without_Outlier;


            range_left = new CellRangeAddress(idx, idx, 13, 14);
            sh_Report.AddMergedRegion(range_left);

            sh_Report.GetRow(idx).CreateCell(13).SetCellValue("with Outlier");
            sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Header_Style_with_Outlier;
            sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Header_Style_with_Outlier;

            idx++;

            // The average row puts the before-outlier average in columns 11 to 12 and the
            // after-outlier average in 13 to 14.
            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            range_left = new CellRangeAddress(idx, idx, 8, 10);        //合併

            sh_Report.GetRow(idx).CreateCell(8).SetCellValue("All Nodes Average");
            sh_Report.GetRow(idx).GetCell(8).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(9).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(10).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_left);

            range_left = new CellRangeAddress(idx, idx, 11, 12);
            sh_Report.AddMergedRegion(range_left);
            // The left column shows the profile's average when either averaging type is ByProfile,
            // and otherwise m_before_open_avg. This is the same divisor Open_Proc used for set 0.
            if (GBV.m_avgtype == AvgType.ByProfile || GBV.m_avgtype_second == AvgType.ByProfile)
                sh_Report.GetRow(idx).CreateCell(11).SetCellValue(m_st.m_Res_byProfile[Enum_KeyName.Open_Normal][0].davg);
            else
                sh_Report.GetRow(idx).CreateCell(11).SetCellValue(m_before_open_avg);
            sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Value_Style_Center;


            range_left = new CellRangeAddress(idx, idx, 13, 14);
            sh_Report.AddMergedRegion(range_left);

            // The right column follows Open_Proc's table choice for set 1, except that pure
            // profile averaging shows the profile threshold's OpenAvg.
            if (GBV.m_avgtype == AvgType.ByBlock || GBV.m_avgtype == AvgType.ByLog)
            {
                if (GBV.m_avgtype_second == AvgType.ByNode)
                    sh_Report.GetRow(idx).CreateCell(13).SetCellValue(m_st.m_Res_byNode[Enum_KeyName.Open_Normal][0].davg);
                else
                    sh_Report.GetRow(idx).CreateCell(13).SetCellValue(m_st.m_Res_byProfile[Enum_KeyName.Open_Normal][0].davg);
            }
            else if (GBV.m_avgtype == AvgType.ByNode)
                sh_Report.GetRow(idx).CreateCell(13).SetCellValue(m_st.m_Res_byNode[Enum_KeyName.Open_Normal][0].davg);
            else
                sh_Report.GetRow(idx).CreateCell(13).SetCellValue(GBV.m_PF_Thr.OpenAvg);

            sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Value_Style_Center;

            idx++;

            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            range_left = new CellRangeAddress(idx, idx, 8, 10);        //合併

            // Both columns show the raw threshold text, such as "35%".
            sh_Report.GetRow(idx).CreateCell(8).SetCellValue("Open Threshold(%)");
            sh_Report.GetRow(idx).GetCell(8).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(9).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(10).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_left);

            range_left = new CellRangeAddress(idx, idx, 11, 12);
            sh_Report.AddMergedRegion(range_left);
            // The text is written as it is stored, with its "%" sign.
            sh_Report.GetRow(idx).CreateCell(11).SetCellValue(GBV.m_UsedThr.strOpenMinThr);
            sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Value_Style_Center;

            range_left = new CellRangeAddress(idx, idx, 13, 14);
            sh_Report.AddMergedRegion(range_left);
            sh_Report.GetRow(idx).CreateCell(13).SetCellValue(GBV.m_UsedThr.strOpenMinThr);
            sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Value_Style_Center;

            idx++;

            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 8, 14, "Open Data Specification");

            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            range_left = new CellRangeAddress(idx, idx, 8, 10);        //合併

            sh_Report.GetRow(idx).CreateCell(8).SetCellValue("");
            sh_Report.GetRow(idx).GetCell(8).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(9).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(10).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_left);

            range_left = new CellRangeAddress(idx, idx, 11, 12);
            sh_Report.AddMergedRegion(range_left);
            sh_Report.GetRow(idx).CreateCell(11).SetCellValue("without Outlier");
            sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Header_Style_without_Outlier;
            sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Header_Style_without_Outlier;

            range_left = new CellRangeAddress(idx, idx, 13, 14);
            sh_Report.AddMergedRegion(range_left);
            sh_Report.GetRow(idx).CreateCell(13).SetCellValue("with Outlier");
            sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Header_Style_with_Outlier;
            sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Header_Style_with_Outlier;

            idx++;

            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            range_left = new CellRangeAddress(idx, idx, 8, 10);        //合併

            sh_Report.GetRow(idx).CreateCell(8).SetCellValue("Open Threshold");
            sh_Report.GetRow(idx).GetCell(8).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(9).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(10).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_left);

            range_left = new CellRangeAddress(idx, idx, 11, 12);
            sh_Report.AddMergedRegion(range_left);
            // open_thr is reused: first for the left column, then recomputed for the right column.
            double open_thr = 0;

            // The "without Outlier" threshold is the percentage of the all-sample open average.
            // For example, 35% of an average of 500 gives 175. Profile types take the threshold
            // from the profile instead.
            if (GBV.m_avgtype == AvgType.ByProfile || GBV.m_avgtype_second == AvgType.ByProfile)
                open_thr = GBV.m_PF_Thr.OpenMinThr;
            else
                open_thr = (short.Parse(GBV.m_UsedThr.strOpenMinThr.Replace("%", "")) / 100.0) * m_before_open_avg;

            sh_Report.GetRow(idx).CreateCell(11).SetCellValue(GBV.MathRound0(open_thr));
            sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Value_Style_Center;


            range_left = new CellRangeAddress(idx, idx, 13, 14);
            sh_Report.AddMergedRegion(range_left);

            // For example, "35%" with a node average of 480 gives 0.35 * 480 = 168. Pure profile
            // averaging shows the profile's own OpenMinThr instead.
            if (GBV.m_avgtype == AvgType.ByBlock || GBV.m_avgtype == AvgType.ByLog)
            {
                if (GBV.m_avgtype_second == AvgType.ByNode)
                {
                    open_thr = (short.Parse(GBV.m_UsedThr.strOpenMinThr.Replace("%", "")) / 100.0) * m_st.m_Res_byNode[Enum_KeyName.Open_Normal][0].davg;
                    sh_Report.GetRow(idx).CreateCell(13).SetCellValue(GBV.MathRound0(open_thr));
                }
                else
                {
                    open_thr = (short.Parse(GBV.m_UsedThr.strOpenMinThr.Replace("%", "")) / 100.0) * m_st.m_Res_byProfile[Enum_KeyName.Open_Normal][0].davg;
                    sh_Report.GetRow(idx).CreateCell(13).SetCellValue(GBV.MathRound0(open_thr));
                }
            }
            else if (GBV.m_avgtype == AvgType.ByNode)
            {
                open_thr = (short.Parse(GBV.m_UsedThr.strOpenMinThr.Replace("%", "")) / 100.0) * m_st.m_Res_byNode[Enum_KeyName.Open_Normal][0].davg;
                sh_Report.GetRow(idx).CreateCell(13).SetCellValue(GBV.MathRound0(open_thr));
            }
            else
            {
                open_thr = GBV.m_PF_Thr.OpenMinThr;
                sh_Report.GetRow(idx).CreateCell(13).SetCellValue(GBV.MathRound0(open_thr));
            }

            sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Value_Style_Center;

            idx++;

            // idx++ gives the title this row and moves to the header row.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 8, 14, "Node Data Distribution");

            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            range_left = new CellRangeAddress(idx, idx, 8, 10);        //合併

            sh_Report.GetRow(idx).CreateCell(8).SetCellValue("Value");
            sh_Report.GetRow(idx).GetCell(8).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(9).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(10).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_left);


            range_left = new CellRangeAddress(idx, idx, 11, 12);        //合併
            sh_Report.AddMergedRegion(range_left);

            sh_Report.GetRow(idx).CreateCell(11).SetCellValue("without Outlier");
            sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Header_Style_without_Outlier;
            sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Header_Style_without_Outlier;


            range_left = new CellRangeAddress(idx, idx, 13, 14);        //合併
            sh_Report.AddMergedRegion(range_left);
            sh_Report.GetRow(idx).CreateCell(13).SetCellValue("with Outlier");
            sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Header_Style_with_Outlier;
            sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Header_Style_with_Outlier;
            idx = idx + 1;

            // One row per open bin. The loop bound comes from set 0, and set 1 is indexed the same
            // way, which holds because Open_Proc builds both with the same bins.
            for (int i = 0; i < m_result[0][Enum_KeyName.Open_Normal].Count; i++)
            {
                if (sh_Report.GetRow(idx) == null)
                    sh_Report.CreateRow(idx);

                range_left = new CellRangeAddress(idx, idx, 8, 10);
                // The first bin prints as "<=0%". A bin starting at 101 prints as ">=101%"; every
                // other bin prints as "start%~end%".
                if (m_result[0][Enum_KeyName.Open_Normal][i].start == -1000000)
                    sh_Report.GetRow(idx).CreateCell(8).SetCellValue("<=0%");
                else if (m_result[0][Enum_KeyName.Open_Normal][i].start == 101)
                    sh_Report.GetRow(idx).CreateCell(8).SetCellValue(">=101%");
                else
                    sh_Report.GetRow(idx).CreateCell(8).SetCellValue(string.Format("{0}%~{1}%", m_result[0][Enum_KeyName.Open_Normal][i].start, m_result[0][Enum_KeyName.Open_Normal][i].end));
                sh_Report.GetRow(idx).GetCell(8).CellStyle = mReport_Header_Style;
                sh_Report.GetRow(idx).CreateCell(9).CellStyle = mReport_Header_Style;
                sh_Report.GetRow(idx).CreateCell(10).CellStyle = mReport_Header_Style;
                sh_Report.AddMergedRegion(range_left);

                range_left = new CellRangeAddress(idx, idx, 11, 12);
                sh_Report.AddMergedRegion(range_left);
                // Proportions are written as text with a "%" suffix, not as numbers.
                sh_Report.GetRow(idx).CreateCell(11).SetCellValue(m_result[0][Enum_KeyName.Open_Normal][i].proportion + "%");
                if (m_result[0][Enum_KeyName.Open_Normal][i].proportion != 0)
                {
                    // Bins whose start is above the block open threshold are shown green, and
                    // those at or below it red, but only when they hold samples.
                    if (m_result[0][Enum_KeyName.Open_Normal][i].start > short.Parse(GBV.m_blk_thr_def.open.Replace("%", "")))
                    {
                        sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Value_Style_Green;
                        sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Value_Style_Green;
                    }
                    else
                    {
                        sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Value_Style_Red;
                        sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Value_Style_Red;
                    }
                }
                else
                {
                    sh_Report.GetRow(idx).GetCell(11).CellStyle = mReport_Value_Style_Center;
                    sh_Report.GetRow(idx).CreateCell(12).CellStyle = mReport_Value_Style_Center;
                }

                range_left = new CellRangeAddress(idx, idx, 13, 14);
                sh_Report.AddMergedRegion(range_left);
                // The right pair of columns holds set 1 of the same bin and uses the same colour
                // rule. For example, with a block open spec of 35, the bins from 36~40 up are
                // green and those from 31~35 down are red, when they hold samples.
                sh_Report.GetRow(idx).CreateCell(13).SetCellValue(m_result[1][Enum_KeyName.Open_Normal][i].proportion + "%");
                if (m_result[1][Enum_KeyName.Open_Normal][i].proportion != 0)
                {
                    if (m_result[1][Enum_KeyName.Open_Normal][i].start > short.Parse(GBV.m_blk_thr_def.open.Replace("%", "")))
                    {
                        sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Value_Style_Green;
                        sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Value_Style_Green;
                    }
                    else
                    {
                        sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Value_Style_Red;
                        sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Value_Style_Red;
                    }
                }
                else
                {
                    sh_Report.GetRow(idx).GetCell(13).CellStyle = mReport_Value_Style_Center;
                    sh_Report.GetRow(idx).CreateCell(14).CellStyle = mReport_Value_Style_Center;
                }
                idx++;
            }
        }
        /// <summary>
        /// Writes one uniformity page: title, block layout, spec row(s), bias row(s) and, unless
        /// simple is set, the per-block distribution. return_row_idx gives the next free row. When
        /// the type has no result, it returns before assigning anything, so the caller's idx stays
        /// unchanged.
        /// </summary>
        private void Write_Uniformity_Result(bool simple, int start_row, ISheet sh_Report, IWorkbook wb, int outlier_idx, string tital,
                                            Enum_KeyName type, Dictionary<Enum_KeyName, BlockInfo> BlockInfo, ref int return_row_idx)
        {
            // Only the requested slot is checked, but Uniformity_Proc always adds both slots
            // together for an item.
            if (!m_uniformity_result[outlier_idx].ContainsKey(type))
                return;

            int idx = start_row;

            // cnt comes from the layout passed in. The distribution table below indexes
            // m_uniformity_result by the same block numbers, so that layout and the one
            // Uniformity_Proc used must have the same partition count.
            int cnt = BlockInfo[type].Partition.Count;
            // idx++ gives the title this row. Gold marks the before-outlier page and pale blue the
            // after-outlier page.
            if (outlier_idx == 0)
                SetTableTitel(sh_Report, mReport_Header_Style_Bold_without_Outlier, idx++, 1, cnt + 2, tital);
            else
                SetTableTitel(sh_Report, mReport_Header_Style_Bold_with_Outlier, idx++, 1, cnt + 2, tital);


            // The layout table reads block coordinates from m_st.m_Bkfunc.m_BlockInfo, not from
            // the BlockInfo argument.
            SetBlockLayoutInformationTable(wb, sh_Report, idx, 1, type);
            #region Threshold
            // The block layout table takes the next 4 rows: a title, then Area, Start and End.
            idx = idx + 4;

            // Spec row. Raw_Data also gets a Spec. Min row just below, because it has both an
            // upper and a lower limit.
            sh_Report.CreateRow(idx);
            CellRangeAddress range_top = new CellRangeAddress(idx, idx, 1, 2);
            if (type == Enum_KeyName.Uniformity_RawDataMax)
                sh_Report.GetRow(idx).CreateCell(1).SetCellValue("Spec. Max");
            else
                sh_Report.GetRow(idx).CreateCell(1).SetCellValue("Spec.");
            sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style_Center;
            sh_Report.AddMergedRegion(range_top);
            if (type == Enum_KeyName.Uniformity_RawDataMax)
            {
                sh_Report.CreateRow(idx + 1);
                range_top = new CellRangeAddress(idx + 1, idx + 1, 1, 2);
                sh_Report.GetRow(idx + 1).CreateCell(1).SetCellValue("Spec. Min");
                sh_Report.GetRow(idx + 1).GetCell(1).CellStyle = mReport_Header_Style_Center;
                sh_Report.GetRow(idx + 1).CreateCell(2).CellStyle = mReport_Header_Style_Center;
                sh_Report.AddMergedRegion(range_top);
            }

            // Spec values are written as their stored text, such as "20%", one per block column
            // from column 3.
            for (int i = 0; i < cnt; i++)
            {
                sh_Report.GetRow(idx).CreateCell(i + 3).SetCellValue(BlockInfo[type].Partition[i].thr.max_th);
                sh_Report.GetRow(idx).GetCell(i + 3).CellStyle = mReport_Value_Style_Center;

                if (type == Enum_KeyName.Uniformity_RawDataMax)
                {
                    sh_Report.GetRow(idx + 1).CreateCell(i + 3).SetCellValue(BlockInfo[type].Partition[i].thr.min_th);
                    sh_Report.GetRow(idx + 1).GetCell(i + 3).CellStyle = mReport_Value_Style_Center;
                }
            }
            #endregion

            // Moves past the spec rows: two for Raw_Data and one for the diff types.
            if (type == Enum_KeyName.Uniformity_RawDataMax)
                idx += 2;
            else
                idx += 1;

            #region Bias
            // The bias table has a title, a row of block names and then one bias row, or two for
            // Raw_Data.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 1, cnt + 2, "Block Bias");
            sh_Report.CreateRow(idx);

            // Blank merged label cell above the bias labels, level with the block names.
            range_top = new CellRangeAddress(idx, idx, 1, 2);
            sh_Report.GetRow(idx).CreateCell(1).SetCellValue("");
            sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_top);

            sh_Report.CreateRow(idx + 1);
            range_top = new CellRangeAddress(idx + 1, idx + 1, 1, 2);
            if (type == Enum_KeyName.Uniformity_RawDataMax)
                sh_Report.GetRow(idx + 1).CreateCell(1).SetCellValue("Bias Max");
            else
                sh_Report.GetRow(idx + 1).CreateCell(1).SetCellValue("Bias");
            sh_Report.GetRow(idx + 1).GetCell(1).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(idx + 1).CreateCell(2).CellStyle = mReport_Header_Style_Center;
            sh_Report.AddMergedRegion(range_top);

            if (type == Enum_KeyName.Uniformity_RawDataMax)
            {
                sh_Report.CreateRow(idx + 2);
                range_top = new CellRangeAddress(idx + 2, idx + 2, 1, 2);
                sh_Report.GetRow(idx + 2).CreateCell(1).SetCellValue("Bias Min");
                sh_Report.GetRow(idx + 2).GetCell(1).CellStyle = mReport_Header_Style_Center;
                sh_Report.GetRow(idx + 2).CreateCell(2).CellStyle = mReport_Header_Style_Center;
                sh_Report.AddMergedRegion(range_top);
            }

            for (int i = 0; i < cnt; i++)
            {
                sh_Report.GetRow(idx).CreateCell(i + 3).SetCellValue(string.Format("A{0}", i));
                sh_Report.GetRow(idx).GetCell(i + 3).CellStyle = mReport_Header_Style_Center;
                // Raw_Data under log averaging reads the limit stored at the second type's index.
                // Every other case uses the primary type's index, so limit_max_th must hold an
                // entry for each averaging type used.
                double Bias_max = 0;
                if (type == Enum_KeyName.Uniformity_RawDataMax)
                {
                    if (GBV.m_avgtype == AvgType.ByLog)
                        Bias_max = BlockInfo[type].Partition[i].thr.limit_max_th[(int)GBV.m_avgtype_second];
                    else
                        Bias_max = BlockInfo[type].Partition[i].thr.limit_max_th[(int)GBV.m_avgtype];
                }
                else
                    Bias_max = BlockInfo[type].Partition[i].thr.limit_max_th[(int)GBV.m_avgtype];

                // Written as text with "%". For example, a bias of 18 against the spec "20%" is
                // green, and 22 is red.
                sh_Report.GetRow(idx + 1).CreateCell(i + 3).SetCellValue(Bias_max + "%");
                // Spec text such as "20%" is parsed after the "%" is stripped. A bias above the
                // spec is red, and one at or below it is green.
                if (Bias_max > short.Parse(BlockInfo[type].Partition[i].thr.max_th.Replace("%", "")))
                {
                    sh_Report.GetRow(idx + 1).GetCell(i + 3).CellStyle = mReport_Value_Style_Red;
                }
                else if (Bias_max <= short.Parse(BlockInfo[type].Partition[i].thr.max_th.Replace("%", "")))
                {
                    sh_Report.GetRow(idx + 1).GetCell(i + 3).CellStyle = mReport_Value_Style_Green;
                }
                else
                {
                    sh_Report.GetRow(idx + 1).GetCell(i + 3).CellStyle = mReport_Value_Style_Center;
                }

                // Raw_Data adds a Bias Min row, read by the same index rule as Bias_max.
                if (type == Enum_KeyName.Uniformity_RawDataMax)
                {
                    double Bias_min = 0;
                    
                        if (GBV.m_avgtype == AvgType.ByLog)
                            Bias_min = BlockInfo[type].Partition[i].thr.limit_min_th[(int)GBV.m_avgtype_second];
                        else
                            Bias_min = BlockInfo[type].Partition[i].thr.limit_min_th[(int)GBV.m_avgtype];

                    sh_Report.GetRow(idx + 2).CreateCell(i + 3).SetCellValue(Bias_min + "%");
                    // "N/A" means there is no lower spec, so the cell keeps the neutral style
                    // instead of being parsed.
                    if (BlockInfo[type].Partition[i].thr.min_th != "N/A")
                    {
                        if (Bias_min > short.Parse(BlockInfo[type].Partition[i].thr.min_th.Replace("%", "")))
                        {
                            sh_Report.GetRow(idx + 2).GetCell(i + 3).CellStyle = mReport_Value_Style_Red;
                        }
                        else if (Bias_min <= short.Parse(BlockInfo[type].Partition[i].thr.min_th.Replace("%", "")))
                        {
                            sh_Report.GetRow(idx + 2).GetCell(i + 3).CellStyle = mReport_Value_Style_Green;
                        }
                        else
                        {
                            sh_Report.GetRow(idx + 2).GetCell(i + 3).CellStyle = mReport_Value_Style_Center;
                        }
                    }
                    else
                        sh_Report.GetRow(idx + 2).GetCell(i + 3).CellStyle = mReport_Value_Style_Center;
                }
            }

            // Moves past the block name row and the bias rows. The title row was already passed by
            // idx++.
            if (type == Enum_KeyName.Uniformity_RawDataMax)
                idx += 3;
            else
                idx += 2;
            #endregion
            // The simple report stops after the bias table and skips the node distribution.
            // return_row_idx then points to the row just below the bias rows.
            if (simple)
            {
                return_row_idx = idx;
                return;
            }
            #region Percentage
            // Distribution table: a header row of block names, then one row per bin, with the
            // labels in columns 1 and 2.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 1, cnt + 2, "Node Data Distribution");
            sh_Report.CreateRow(idx);

            range_top = new CellRangeAddress(idx, idx, 1, 2);
            sh_Report.GetRow(idx).CreateCell(1).SetCellValue("");
            sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style;
            sh_Report.AddMergedRegion(range_top);

            // Row creation is checked on each pass, because block 0 has already created the bin
            // rows that later blocks fill.
            for (int j = 0; j < cnt; j++)
            {
                if (sh_Report.GetRow(idx) == null)
                    sh_Report.CreateRow(idx);

                //Block
                sh_Report.GetRow(idx).CreateCell(j + 3).SetCellValue(string.Format("A{0}", j));
                sh_Report.GetRow(idx).GetCell(j + 3).CellStyle = mReport_Header_Style_Center;

                // Bin i of a block goes on row idx + i + 1, so the bin order from Gen_dis_dic is
                // the printed order, top bin first.
                for (int i = 0; i < m_uniformity_result[outlier_idx][type][j].Count(); i++)
                {
                    // value is the bin's start. The colour test below compares it with the block's
                    // spec, so each bin is judged by its lower-magnitude edge.
                    double value = m_uniformity_result[outlier_idx][type][j][i].start;
                    double valuh = m_uniformity_result[outlier_idx][type][j][i].end;


                    //column
                    if (j == 0)
                    {
                        if (sh_Report.GetRow(idx + i + 1) == null)
                            sh_Report.CreateRow(idx + i + 1);

                        range_top = new CellRangeAddress(idx + i + 1, idx + i + 1, 1, 2);
                        sh_Report.AddMergedRegion(range_top);
                        // Only the open bins are labelled with "<" or ">". The 30 and -30 start
                        // values identify them.
                        if (value == 30)
                            sh_Report.GetRow(idx + i + 1).CreateCell(1).SetCellValue("> " + value + "%");
                        else if (value == -30)
                            sh_Report.GetRow(idx + i + 1).CreateCell(1).SetCellValue("< " + value + "%");
                        else
                            sh_Report.GetRow(idx + i + 1).CreateCell(1).SetCellValue(value + "%" + "~" + valuh + "%");
                        sh_Report.GetRow(idx + i + 1).GetCell(1).CellStyle = mReport_Header_Style_Center;
                        sh_Report.GetRow(idx + i + 1).CreateCell(2).CellStyle = mReport_Header_Style_Center;
                    }

                    // Proportions come from the requested slot, so the same layout serves both the
                    // before-outlier and after-outlier pages.
                    double cnt_v = m_uniformity_result[outlier_idx][type][j][i].proportion;

                    if (sh_Report.GetRow(idx + i + 1) == null)
                        sh_Report.CreateRow(idx + i + 1);

                    sh_Report.GetRow(idx + i + 1).CreateCell(j + 3).SetCellValue(cnt_v + "%");
                    // Empty bins stay neutral. Otherwise a bin whose start exceeds the max spec is
                    // red; with spec "20%", the bins 21~25, 26~30 and >30 turn red. Below that,
                    // when a min spec exists, a bin whose start has a magnitude above it is red
                    // and the rest green. With min "15%", -16~-20 is red and -11~-15 green.
                    if (cnt_v == 0)
                        sh_Report.GetRow(idx + i + 1).GetCell(j + 3).CellStyle = mReport_Value_Style_Center;
                    else if (value > short.Parse(BlockInfo[type].Partition[j].thr.max_th.Replace("%", "")))
                    {
                        sh_Report.GetRow(idx + i + 1).GetCell(j + 3).CellStyle = mReport_Value_Style_Red;
                    }
                    else if (BlockInfo[type].Partition[j].thr.min_th != "N/A")
                    {
                        if (Math.Abs(value) > short.Parse(BlockInfo[type].Partition[j].thr.min_th.Replace("%", "")))
                            sh_Report.GetRow(idx + i + 1).GetCell(j + 3).CellStyle = mReport_Value_Style_Red;
                        else
                            sh_Report.GetRow(idx + i + 1).GetCell(j + 3).CellStyle = mReport_Value_Style_Green;

                    }
                    else
                        sh_Report.GetRow(idx + i + 1).GetCell(j + 3).CellStyle = mReport_Value_Style_Green;
                }
            }
            #endregion
            // Every block has the same bin count from Gen_dis_dic, so the count of block 0 sets
            // the table height.
            return_row_idx = idx + m_uniformity_result[outlier_idx][type][0].Count() + 1;
        }

        /// <summary>
        /// Writes the golden comparison table: block names, each block's bias from
        /// GoldenComparisonFm, and one average bias value merged across all block columns.
        /// </summary>
        private void Write_Uniformity_Bias_Result(int start_row, ISheet sh_Report, IWorkbook wb,
                                          string tital, Enum_KeyName type, AvgType _avgtype)
        {
            // Golden comparison only applies when a profile was assigned and the averaging is not
            // itself by profile.
            if (!GBV.m_AssignProfile || GBV.m_avgtype == AvgType.ByProfile)
                return;

            // A new comparison form is set up with the item and averaging type before GetBias is
            // called. The bias list must have at least block_cnt entries, since it is indexed by
            // block below.
            GoldenComparisonFm gold = new GoldenComparisonFm(m_st, m_blk, false);

            gold.Set_RadioIdx(type);
            gold.Set_AvgType(_avgtype);
            // bias[i] is read in block order, so entry i must belong to block Ai.
            List<double> bias = gold.GetBias();
            int idx = start_row;
            int block_cnt = m_st.m_Bkfunc.m_BlockInfo[type].Partition.Count;
            // The title names the averaging type used for the comparison, for example "Compare
            // with Golden Data(ByNode)".
            SetTableTitel(sh_Report, mReport_Header_Style_Bold_Golden, idx++, 1, block_cnt + 2,
                string.Format("{0}({1})", tital, _avgtype.ToString()));

            sh_Report.CreateRow(idx);
            CellRangeAddress range_top = new CellRangeAddress(idx, idx, 1, 2);
            sh_Report.AddMergedRegion(range_top);
            sh_Report.GetRow(idx).CreateCell(1).SetCellValue("");
            sh_Report.GetRow(idx).GetCell(1).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(idx).CreateCell(2).CellStyle = mReport_Header_Style;

            sh_Report.CreateRow(idx + 1);
            range_top = new CellRangeAddress(idx + 1, idx + 1, 1, 2);
            sh_Report.AddMergedRegion(range_top);
            sh_Report.GetRow(idx + 1).CreateCell(1).SetCellValue("Bias (%)");
            sh_Report.GetRow(idx + 1).GetCell(1).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(idx + 1).CreateCell(2).CellStyle = mReport_Header_Style_Center;

            sh_Report.CreateRow(idx + 2);
            range_top = new CellRangeAddress(idx + 2, idx + 2, 1, 2);
            sh_Report.AddMergedRegion(range_top);
            sh_Report.GetRow(idx + 2).CreateCell(1).SetCellValue("Average Bias");
            sh_Report.GetRow(idx + 2).GetCell(1).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(idx + 2).CreateCell(2).CellStyle = mReport_Header_Style_Center;

            for (int i = 0; i < block_cnt; i++)
            {
                sh_Report.GetRow(idx).CreateCell(i + 3).SetCellValue(string.Format("A{0}", i));
                sh_Report.GetRow(idx).GetCell(i + 3).CellStyle = mReport_Header_Style_Center;

                sh_Report.GetRow(idx + 1).CreateCell(i + 3).SetCellValue(string.Format("{0}%", bias[i]));
                sh_Report.GetRow(idx + 1).GetCell(i + 3).CellStyle = mReport_Value_Style_Center;

                // Only the first block column holds the average. The others are left blank, so the
                // merged cell below shows a single value.
                if (i == 0)
                    sh_Report.GetRow(idx + 2).CreateCell(i + 3).SetCellValue(gold.m_avg_bias + "%");
                else
                    sh_Report.GetRow(idx + 2).CreateCell(i + 3).SetCellValue("");

                sh_Report.GetRow(idx + 2).GetCell(i + 3).CellStyle = mReport_Value_Style_Center;
            }

            // The average bias is a single value, so it is merged across every block column of its
            // row.
            range_top = new CellRangeAddress(idx + 2, idx + 2, 3, (2 + block_cnt));
            sh_Report.AddMergedRegion(range_top);
        }

        /// <summary>
        /// Cover page: logo, title in rows 0 to 3, a rule at row 4, and three tables starting at
        /// row 5. The header table runs down from row 6 in columns 1 to 8. The filter table starts
        /// at row 6 in columns 10 to 15. The outlier settings table starts at row 9 in the same
        /// columns, so the filter table must stay within rows 6 to 8.
        /// </summary>
        private void Page0(ISheet sh_Report, IWorkbook wb)
        {
            // The logo is anchored at the top-left cell, in the same rows as the title.
            SetLogo_Pic(wb, sh_Report, 0, 0);
            // A double rule on rows 4 and 5 across columns 0 to 15 separates the title from the
            // tables.
            SetLine(4, 0, 15, sh_Report, true);
            int row_idx = 0;
            int row_cnt = 3;
            string reportname = "Sensor Test Log Analysis Report";
            SetReportTitel(row_idx, row_cnt, wb, sh_Report, reportname);
            // All three table titles are written first, at fixed rows, before any of their bodies.
            row_idx = 5;
            // Both titles on row 5 share the row. The second SetTableTitel finds the row already
            // there and reuses it.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, 5, 1, 8, "Log Data Information");
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, 5, 10, 15, "Filter out the NG log");
            // The outlier settings title is placed at row 9, which leaves rows 6 to 8 for the
            // filter table.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, 9, 10, 15, "Uniformity Outlier Setting");
            row_idx += 1;

            // The header table runs from row 6, one row per entry. With the 21 entries
            // Gen_Report_Header adds, it ends on row 26, above the closing rule on row 28.
            foreach (KeyValuePair<string, _Value> fton in m_ReportHeader)
            {
                if (sh_Report.GetRow(row_idx) == null)
                    sh_Report.CreateRow(row_idx);

                // Label merged over columns 1 to 3 and value merged over 4 to 8. Every cell of
                // each range is styled so borders show across the merge.
                CellRangeAddress range_left = new CellRangeAddress(row_idx, row_idx, 1, 3);
                sh_Report.GetRow(row_idx).CreateCell(1).SetCellValue(fton.Key);
                sh_Report.GetRow(row_idx).GetCell(1).CellStyle = mReport_Header_Style;
                sh_Report.GetRow(row_idx).CreateCell(2).CellStyle = mReport_Header_Style;
                sh_Report.GetRow(row_idx).CreateCell(3).CellStyle = mReport_Header_Style;
                sh_Report.AddMergedRegion(range_left);

                range_left = new CellRangeAddress(row_idx, row_idx, 4, 8);
                sh_Report.AddMergedRegion(range_left);
                sh_Report.GetRow(row_idx).CreateCell(4).SetCellValue(fton.Value.Value0);
                sh_Report.GetRow(row_idx).GetCell(4).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(row_idx).CreateCell(5).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(row_idx).CreateCell(6).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(row_idx).CreateCell(7).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(row_idx).CreateCell(8).CellStyle = mReport_Value_Style_Center;

                row_idx++;

            }
            // Reset to 6, so the filter rows share rows 6 and 7 with the header table, in columns
            // 10 to 15.
            row_idx = 6;
            foreach (KeyValuePair<string, _Value> fton in m_FilterLogHeader)
            {
                if (sh_Report.GetRow(row_idx) == null)
                    sh_Report.CreateRow(row_idx);

                CellRangeAddress range_left = new CellRangeAddress(row_idx, row_idx, 10, 11);
                sh_Report.GetRow(row_idx).CreateCell(10).SetCellValue(fton.Key);
                sh_Report.GetRow(row_idx).GetCell(10).CellStyle = mReport_Header_Style;
                sh_Report.GetRow(row_idx).CreateCell(11).CellStyle = mReport_Header_Style;
                sh_Report.AddMergedRegion(range_left);


                range_left = new CellRangeAddress(row_idx, row_idx, 12, 15);
                sh_Report.AddMergedRegion(range_left);
                sh_Report.GetRow(row_idx).CreateCell(12).SetCellValue(fton.Value.Value0);
                sh_Report.GetRow(row_idx).GetCell(12).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(row_idx).CreateCell(13).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(row_idx).CreateCell(14).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(row_idx).CreateCell(15).CellStyle = mReport_Value_Style_Center;

                row_idx++;

            }


            // Column headings for the outlier settings on row 10, below the title on row 9: a
            // blank label, RawData merged over columns 12 and 13, then TxDiff and RxDiff.
            row_idx = 10;
            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);

            CellRangeAddress range_top = new CellRangeAddress(row_idx, row_idx, 10, 11);
            sh_Report.GetRow(row_idx).CreateCell(10).SetCellValue("");
            sh_Report.AddMergedRegion(range_top);
            sh_Report.GetRow(row_idx).GetCell(10).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(row_idx).CreateCell(11).CellStyle = mReport_Header_Style;
            range_top = new CellRangeAddress(row_idx, row_idx, 12, 13);
            sh_Report.GetRow(row_idx).CreateCell(12).SetCellValue("RawData");
            sh_Report.GetRow(row_idx).GetCell(12).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(row_idx).CreateCell(13).CellStyle = mReport_Header_Style_Center;
            sh_Report.AddMergedRegion(range_top);
            sh_Report.GetRow(row_idx).CreateCell(14).SetCellValue("TxDiff");
            sh_Report.GetRow(row_idx).GetCell(14).CellStyle = mReport_Header_Style_Center;
            sh_Report.GetRow(row_idx).CreateCell(15).SetCellValue("RxDiff");
            sh_Report.GetRow(row_idx).GetCell(15).CellStyle = mReport_Header_Style_Center;
            // The status row follows on row 11 and shows each item's Enable flag.
            row_idx = row_idx + 1;

            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);


            // The label takes merged columns 10 and 11, matching the headings above.
            range_top = new CellRangeAddress(row_idx, row_idx, 10, 11);
            sh_Report.GetRow(row_idx).CreateCell(10).SetCellValue("Status");
            sh_Report.AddMergedRegion(range_top);
            sh_Report.GetRow(row_idx).GetCell(10).CellStyle = mReport_Header_Style;
            sh_Report.GetRow(row_idx).CreateCell(11).CellStyle = mReport_Header_Style;
            range_top = new CellRangeAddress(row_idx, row_idx, 12, 13);
            // Each item's status comes from its own outlier setting, keyed by item.
            if (GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Enable)
                sh_Report.GetRow(row_idx).CreateCell(12).SetCellValue("Enable");
            else
                sh_Report.GetRow(row_idx).CreateCell(12).SetCellValue("Disable");
            sh_Report.GetRow(row_idx).GetCell(12).CellStyle = mReport_Value_Style_Center;
            sh_Report.GetRow(row_idx).CreateCell(13).CellStyle = mReport_Value_Style_Center;
            sh_Report.AddMergedRegion(range_top);
            if (GBV.m_OutlierSetting[Enum_KeyName.Uniformity_TxDiff].Enable)
                sh_Report.GetRow(row_idx).CreateCell(14).SetCellValue("Enable");
            else
                sh_Report.GetRow(row_idx).CreateCell(14).SetCellValue("Disable");
            sh_Report.GetRow(row_idx).GetCell(14).CellStyle = mReport_Value_Style_Center;
            if (GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RxDiff].Enable)
                sh_Report.GetRow(row_idx).CreateCell(15).SetCellValue("Enable");
            else
                sh_Report.GetRow(row_idx).CreateCell(15).SetCellValue("Disable");
            sh_Report.GetRow(row_idx).GetCell(15).CellStyle = mReport_Value_Style_Center;

            // Fence rows start on row 12, the row right after the status row.
            row_idx = row_idx + 1;

            // Each fence row shows the enum's description as its label and, for each of the three
            // items, the Fence_Limit entry at the enum's integer value with a "%" sign.
            foreach (Fence_Define fd in Enum.GetValues(typeof(Fence_Define)))
            {
                // Each fence row is offset from the status row by the enum's integer value.
                // Fence_Define values must therefore be small and consecutive from 0.
                int rrr = row_idx + (int)fd;
                if (sh_Report.GetRow(rrr) == null)
                    sh_Report.CreateRow(rrr);

                range_top = new CellRangeAddress(rrr, rrr, 10, 11);
                sh_Report.GetRow(rrr).CreateCell(10).SetCellValue(Utility.GetDescriptionFromEnumValue(((Enum)fd)));
                sh_Report.GetRow(rrr).GetCell(10).CellStyle = mReport_Header_Style;
                sh_Report.GetRow(rrr).CreateCell(11).CellStyle = mReport_Header_Style;
                sh_Report.AddMergedRegion(range_top);

                range_top = new CellRangeAddress(rrr, rrr, 12, 13);
                sh_Report.GetRow(rrr).CreateCell(12).SetCellValue(GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Fence_Limit[(int)fd] + "%");
                sh_Report.GetRow(rrr).GetCell(12).CellStyle = mReport_Value_Style_Center;
                sh_Report.GetRow(rrr).CreateCell(13).CellStyle = mReport_Value_Style_Center;
                sh_Report.AddMergedRegion(range_top);

                sh_Report.GetRow(rrr).CreateCell(14).SetCellValue(GBV.m_OutlierSetting[Enum_KeyName.Uniformity_TxDiff].Fence_Limit[(int)fd] + "%");
                sh_Report.GetRow(rrr).GetCell(14).CellStyle = mReport_Value_Style_Center;

                sh_Report.GetRow(rrr).CreateCell(15).SetCellValue(GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RxDiff].Fence_Limit[(int)fd] + "%");
                sh_Report.GetRow(rrr).GetCell(15).CellStyle = mReport_Value_Style_Center;
            }

            // The second rule, on rows 28 and 29, closes the cover page.
            SetLine(28, 0, 15, sh_Report, true);

            // The footer lines start on row 29, inside the first 34-row block.
            Set_PageTail(wb, sh_Report, 29);
        }
        /// <summary>
        /// The conclusion block fills rows 35 to 43. Each row is merged across columns 1 to 16 and
        /// holds one rich-text line.
        /// </summary>
        private void Page1(ISheet sh_Report, IWorkbook wb, bool simple)
        {
            // Both values are set again just below.
            int row_idx = 0;
            int row_cnt = 0;
            // The conclusion title is on row 34, the first row of the second 34-row block.
            row_idx = 34;
            row_cnt = 8;
            // After the title, row_idx points to row 35, the first conclusion line.
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, row_idx++, 1, 3, "Conclusion");

            for (int i = 0; i <= row_cnt; i++)
            {
                if (sh_Report.GetRow(row_idx + i) == null)
                    sh_Report.CreateRow(row_idx + i);
            }
            // Every cell in columns 1 to 16 is created and styled before the merge. That is why
            // GetCell(1) below always finds a cell.
            for (int i = 0; i <= row_cnt; i++)
            {
                CellRangeAddress range_top = new CellRangeAddress(row_idx + i, row_idx + i, 1, 16);
                for (int j = 1; j <= 16; j++)
                {
                    sh_Report.GetRow(row_idx + i).CreateCell(j).CellStyle = mReport_Value_Style;
                }
                sh_Report.AddMergedRegion(range_top);
            }

            string content = string.Format("1. There are {0} logs in the batch.", m_st.m_AllLogs.Count.ToString());

            // Each count stays 0 when its filter or outlier setting is off, so the line then
            // reports 0.
            int dpass_short = 0;
            int dpasss_open = 0;
            int dpass_before = 0;

            // Each count is the format-valid total minus that item's valid count. For example, 48
            // format-valid logs with 45 passing short gives 3.
            if (m_st.m_bPassFilter_short)
                dpass_short = m_st.m_DataFmtVaild_Cnt - GBV.m_TestItemInfo[Enum_KeyName.Short_XSLK].ValidDataCnt;
            if (m_st.m_bPassFilter_open)
                dpasss_open = m_st.m_DataFmtVaild_Cnt - GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].ValidDataCnt;
            // The uniformity count subtracts from the logs that passed before outlier removal, not
            // from the format-valid total.
            if (GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Enable)
                dpass_before = Pass_BeforeOutlier_cnt - GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt;

            // Logs with bad format, then logs failing the other conditions: total minus
            // format-valid, and format-valid minus finally valid.
            int ilix = m_st.m_AllLogs.Count - m_st.m_DataFmtVaild_Cnt;
            int ilix_ = m_st.m_DataFmtVaild_Cnt - m_valid_cnt;
            // For example, 50 logs with 48 format-valid and 45 valid give 2 in line a and 3 in
            // line b.
            string content_a = string.Format("  a. {0} logs excluded due to incorrect formatting.", ilix);
            string content_b = string.Format("  b. {0} logs excluded due to the conditions are not met.", ilix_);
            string content_c = string.Format("  c. {0} logs excluded due to Short abnormal.", dpass_short);
            string content_d = string.Format("  d. {0} logs excluded due to Open abnormal.", dpasss_open);
            string content_e = string.Format("  e. {0} logs excluded due to Uniformity abnormal.", dpass_before);

            // Both maxima start at 0, so a block limit of 0 or less never replaces them.
            double Outlier_Max_bias = 0;
            double Outlier_Min_bias = 0;

            // Log averaging stores its bias limits under the second type's index.
            int avgType = (int)GBV.m_avgtype;
            // Same index rule as Write_Uniformity_Result, so the conclusion matches the Bias Max
            // and Bias Min rows.
            if (avgType == (int)AvgType.ByLog)
                avgType = (int)GBV.m_avgtype_second;

            foreach (Block_Detail blk in m_st.m_Bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition)
            {
                if (blk.thr.limit_max_th[avgType] > Outlier_Max_bias)
                    Outlier_Max_bias = blk.thr.limit_max_th[avgType];
                // Both maxima are compared against 0. This assumes the lower limit is stored as a
                // positive magnitude, which the text prints as "-{1}%".
                if (blk.thr.limit_min_th[avgType] > Outlier_Min_bias)
                    Outlier_Min_bias = blk.thr.limit_min_th[avgType];
            }

            // The page number in the text differs by report: P5 for the full report and P4 for the
            // simple one.
            string Outlier_content = "";
            if (simple)
                Outlier_content = string.Format("2.  The overall bias of Unitformity Raw Data Test are within +{0}% ~ -{1}% and the spec of Unitformity Raw Data Test are described in P4\r\n", Outlier_Max_bias, Outlier_Min_bias);
            else
                Outlier_content = string.Format("2.  The overall bias of Unitformity Raw Data Test are within +{0}% ~ -{1}% and the spec of Unitformity Raw Data Test are described in P5\r\n", Outlier_Max_bias, Outlier_Min_bias);
            // These stay empty and 0 unless golden comparison applies, and then they are not
            // written.
            string golden_content = "";
            string Addup_ = "";
            int locate_b = 0;
            int count_b = 0;
            // The golden line is added only when a profile was assigned and neither averaging type
            // is ByProfile. The same condition is tested again before writing.
            if (GBV.m_AssignProfile && GBV.m_avgtype != AvgType.ByProfile && GBV.m_avgtype_second != AvgType.ByProfile)
            {
                GoldenComparisonFm gold = new GoldenComparisonFm(m_st, m_blk, false);
                gold.Set_RadioIdx(Enum_KeyName.Uniformity_RawDataMax);

                // For log averaging the comparison uses the second type. Other types leave the
                // form's averaging type as it was set by its constructor.
                if (GBV.m_avgtype == AvgType.ByLog)
                    gold.Set_AvgType(GBV.m_avgtype_second);

                List<double> bias = gold.GetBias();
                // The bias list is sorted so that its first and last entries give the range
                // printed in line 3. An empty list would throw here.
                bias.Sort();

                golden_content = string.Format("3.  The bias which is the golden comparison between specified profile and logs are within {0}% ~ {1}%.", bias[0], bias[bias.Count - 1]);
                locate_b = bias[0].ToString().Length + bias[bias.Count - 1].ToString().Length;
                if (simple)
                    Addup_ = string.Format("     - Average bias is {0}% and details is described in P4\r\n", gold.m_avg_bias);
                else
                    Addup_ = string.Format("     - Average bias is {0}% and details is described in P5\r\n", gold.m_avg_bias);
                // Length of the printed average, used to size its red run.
                count_b = gold.m_avg_bias.ToString().Length;
            }

            // locate holds the length of the number to colour red. It is recomputed before each
            // line.
            int locate = m_st.m_AllLogs.Count.ToString().Length;
            // Two fonts, red and black, both 12-point Arial, are shared by all the rich-text
            // lines.
            IFont font_red = wb.CreateFont();
            font_red.Color = HSSFColor.Red.Index;
            font_red.FontName = "Arial";
            font_red.FontHeightInPoints = 12;
            IFont font_black = wb.CreateFont();
            font_black.Color = HSSFColor.Black.Index;
            font_black.FontName = "Arial";
            font_black.FontHeightInPoints = 12;

            // create a rich text object
            IRichTextString richString = new XSSFRichTextString(content);

            // apply formatting to a couple of sections, leaving the rest with the default formatting
            richString.ApplyFont(12, 12 + locate + 1, font_red);
            // Index 12 is the space just before the count in "1. There are ". The red run covers
            // that space and the count's digits, because ApplyFont's end index is exclusive, and
            // the black run starts after the space that follows.
            richString.ApplyFont(12 + locate + 2, content.Length - 1, font_black);

            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);
            sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);

            // For example, ilix 12 gives locate 2.
            locate = ilix.ToString().Length;
            // create a rich text object
            richString = new XSSFRichTextString(content_a);

            // apply formatting to a couple of sections, leaving the rest with the default formatting
            richString.ApplyFont(5, 5 + locate, font_red);
            // The count begins at index 5, after "  a. ". With ilix 12 the red run covers indices
            // 5 and 6, the digits "12", and the black run starts at index 8, after the following
            // space.
            richString.ApplyFont(5 + locate + 1, content_a.Length - 1, font_black);

            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);
            sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);

            // Line b uses the same offsets as line a, sized by the digits of ilix_.
            locate = ilix_.ToString().Length;
            // create a rich text object
            richString = new XSSFRichTextString(content_b);

            // apply formatting to a couple of sections, leaving the rest with the default formatting
            richString.ApplyFont(5, 5 + locate, font_red);
            richString.ApplyFont(5 + locate + 1, content_b.Length - 1, font_black);

            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);
            sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);

            // Line c follows the same pattern, with dpass_short as the count.
            locate = dpass_short.ToString().Length;
            // create a rich text object
            richString = new XSSFRichTextString(content_c);

            // apply formatting to a couple of sections, leaving the rest with the default formatting
            richString.ApplyFont(5, 5 + locate, font_red);
            richString.ApplyFont(5 + locate + 1, content_c.Length - 1, font_black);

            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);
            sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);

            // Line d follows the same pattern, with dpasss_open as the count.
            locate = dpasss_open.ToString().Length;
            // create a rich text object
            richString = new XSSFRichTextString(content_d);

            // apply formatting to a couple of sections, leaving the rest with the default formatting
            richString.ApplyFont(5, 5 + locate, font_red);
            // 6 + locate is the same start as the 5 + locate + 1 used on the lines above.
            richString.ApplyFont(6 + locate, content_d.Length - 1, font_black);

            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);
            sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);

            // Line e follows the same pattern, with dpass_before as the count.
            locate = dpass_before.ToString().Length;
            // create a rich text object
            richString = new XSSFRichTextString(content_e);

            // apply formatting to a couple of sections, leaving the rest with the default formatting
            richString.ApplyFont(5, 5 + locate, font_red);
            // The black run starts after the space that follows the count, as on the lines above.
            richString.ApplyFont(6 + locate, content_e.Length - 1, font_black);

            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);
            sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);

            // Combined length of both printed limits, for example 4 for 20 and 15.
            locate = Outlier_Max_bias.ToString().Length + Outlier_Min_bias.ToString().Length;
            // create a rich text object
            richString = new XSSFRichTextString(Outlier_content);

            // apply formatting to a couple of sections, leaving the rest with the default formatting
            richString.ApplyFont(61, 61 + locate + 7, font_red);
            // Index 61 is the "+" after "within ". The red run spans locate + 7 characters, the
            // length of "+{0}% ~ -{1}%"; with 20 and 15 it colours "+20% ~ -15%", which is 11
            // characters.
            richString.ApplyFont(61 + locate + 8, Outlier_content.Length - 1, font_black);

            if (sh_Report.GetRow(row_idx) == null)
                sh_Report.CreateRow(row_idx);
            sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);

            // Same condition as when golden_content was built, so the two extra lines are written
            // only when their text exists.
            if (GBV.m_AssignProfile && GBV.m_avgtype != AvgType.ByProfile && GBV.m_avgtype_second != AvgType.ByProfile)
            {
                locate = locate_b;
                // create a rich text object
                richString = new XSSFRichTextString(golden_content);

                // apply formatting to a couple of sections, leaving the rest with the default formatting
                richString.ApplyFont(89, 89 + locate + 7, font_red);

                if (sh_Report.GetRow(row_idx) == null)
                    sh_Report.CreateRow(row_idx);
                sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);
                locate = Outlier_Max_bias.ToString().Length + Outlier_Min_bias.ToString().Length;

                // Only the average's length sizes the red run on the last line.
                locate = count_b;
                // create a rich text object
                richString = new XSSFRichTextString(Addup_);

                // apply formatting to a couple of sections, leaving the rest with the default formatting
                richString.ApplyFont(22, 22 + locate + 2, font_red);
                // Index 22 is the space before the average in "     - Average bias is ". The red
                // run covers that space, the digits and the "%".
                richString.ApplyFont(22 + locate + 3, Addup_.Length - 1, font_black);

                if (sh_Report.GetRow(row_idx) == null)
                    sh_Report.CreateRow(row_idx);
                sh_Report.GetRow(row_idx++).GetCell(1).SetCellValue(richString);
            }
        }
        /// <summary>
        /// Short and open results go side by side on page 2. Both writers place their titles on the
        /// same start row, in separate column ranges.
        /// </summary>
        private void Page2(ISheet sh_Report, IWorkbook wb)
        {
            // Short and open share page 2 (rows 68 and on): short in columns 1 to 6 and open in
            // columns 8 to 14.
            int idx = 34 * 2;

            // Each writer returns early when its data is missing, after writing its title, so the
            // other side's layout is unaffected.
            Write_Short_Result(idx, sh_Report);
            Write_Open_Result(idx, sh_Report);
        }

        /// <summary>
        /// Writes the Raw_Data before-outlier page at the page's first row, page_idx * 34.
        /// </summary>
        private void Page3(int page_idx, ISheet sh_Report, IWorkbook wb, bool simple)
        {
            // For example, page_idx 3 starts at row 102.
            int idx = page_idx * 34;

            // Log averaging shows the second type in the title, because Raw_Data takes its
            // statistics from that type.
            if (GBV.m_avgtype == AvgType.ByLog)
            {
                Write_Uniformity_Result(simple, idx, sh_Report, wb, 0, string.Format("Uniformity Rawdata Specification - without Outlier Function({0})", GBV.m_avgtype_second),
                    Enum_KeyName.Uniformity_RawDataMax, m_st.m_Bkfunc.m_BlockInfo_BeforOutlier, ref idx);
            }
            else
            {
                Write_Uniformity_Result(simple, idx, sh_Report, wb, 0, string.Format("Uniformity Rawdata Specification - without Outlier Function({0})", GBV.m_avgtype),
                Enum_KeyName.Uniformity_RawDataMax, m_st.m_Bkfunc.m_BlockInfo_BeforOutlier, ref idx);
            }
        }
        /// <summary>
        /// Writes the Raw_Data after-outlier page, then the golden comparison table below it.
        /// </summary>
        private void Page4(int page_idx, ISheet sh_Report, IWorkbook wb, bool simple)
        {
            int idx = page_idx * 34;
            // ByLog reports under the second type, both in the title and for the golden
            // comparison.
            AvgType _avgtype = GBV.m_avgtype;
            if (GBV.m_avgtype == AvgType.ByLog)
                _avgtype = GBV.m_avgtype_second;
            Write_Uniformity_Result(simple, idx, sh_Report, wb, 1, string.Format("Uniformity Rawdata Specification - with Outlier Function({0})", _avgtype),
                Enum_KeyName.Uniformity_RawDataMax, m_st.m_Bkfunc.m_BlockInfo, ref idx);

            // The golden table starts at the row that Write_Uniformity_Result returned through
            // idx, right below the table. Write_Uniformity_Bias_Result also returns by itself when
            // no profile was assigned.
            if (_avgtype != AvgType.ByProfile)
                Write_Uniformity_Bias_Result(idx, sh_Report, wb, "Compare with Golden Data",
                                        Enum_KeyName.Uniformity_RawDataMax, _avgtype);
        }
        /// <summary>
        /// TxDiff before-outlier page. In v3 mode the method writes nothing, and the same holds for
        /// the other diff pages.
        /// </summary>
        private void Page5(int page_idx, ISheet sh_Report, IWorkbook wb, bool simple)
        {
            // The diff pages are not written in v3 mode.
            if (GBV.m_is_v3)
                return;

            int idx = page_idx * 34;
            Write_Uniformity_Result(simple, idx, sh_Report, wb, 0, string.Format("TxDiff Specification - without Outlier Function({0})", GBV.m_avgtype),
                Enum_KeyName.Uniformity_TxDiff, m_st.m_Bkfunc.m_BlockInfo_BeforOutlier, ref idx);
        }
        /// <summary>
        /// TxDiff after-outlier page, followed by its golden comparison when a table was written.
        /// </summary>
        private void Page6(int page_idx, ISheet sh_Report, IWorkbook wb, bool simple)
        {
            if (GBV.m_is_v3)
                return;

            int idx = page_idx * 34;
            Write_Uniformity_Result(simple, idx, sh_Report, wb, 1, string.Format("TxDiff Specification - with Outlier Function({0})", GBV.m_avgtype),
                Enum_KeyName.Uniformity_TxDiff, m_st.m_Bkfunc.m_BlockInfo, ref idx);

            // idx still equal to the page start means no uniformity table was written for this
            // type. The golden comparison is then skipped, so it is not written without a table
            // above it.
            if (idx != (page_idx * 34) && GBV.m_avgtype != AvgType.ByProfile)
                Write_Uniformity_Bias_Result(idx, sh_Report, wb, "Compare with Golden Data",
                                Enum_KeyName.Uniformity_TxDiff, GBV.m_avgtype);
        }
        /// <summary>
        /// RxDiff before-outlier page. It uses the before-outlier layout for specs and biases.
        /// </summary>
        private void Page7(int page_idx, ISheet sh_Report, IWorkbook wb, bool simple)
        {
            if (GBV.m_is_v3)
                return;

            int idx = page_idx * 34;
            Write_Uniformity_Result(simple, idx, sh_Report, wb, 0, string.Format("RxDiff Specification - without Outlier Function({0})", GBV.m_avgtype),
                Enum_KeyName.Uniformity_RxDiff, m_st.m_Bkfunc.m_BlockInfo_BeforOutlier, ref idx);
        }
        /// <summary>
        /// RxDiff after-outlier page, followed by its golden comparison under the same check as
        /// Page6.
        /// </summary>
        private void Page8(int page_idx, ISheet sh_Report, IWorkbook wb, bool simple)
        {
            if (GBV.m_is_v3)
                return;

            int idx = page_idx * 34;
            Write_Uniformity_Result(simple, idx, sh_Report, wb, 1, string.Format("RxDiff Specification - with Outlier Function({0})", GBV.m_avgtype),
                Enum_KeyName.Uniformity_RxDiff, m_st.m_Bkfunc.m_BlockInfo, ref idx);

            // The same check as in Page6: an unchanged idx means no RxDiff table was written, so
            // no golden table is placed on an empty page.
            if (idx != (page_idx * 34) && GBV.m_avgtype != AvgType.ByProfile)
                Write_Uniformity_Bias_Result(idx, sh_Report, wb, "Compare with Golden Data",
                Enum_KeyName.Uniformity_RxDiff, GBV.m_avgtype);
        }

        /// <summary>
        /// Lays out the full report on one sheet. Each page is a block of 34 rows, so page N starts
        /// at row N*34. Page0 and Page1 use fixed rows inside the first two blocks.
        /// </summary>
        private void Report_Sheet(ISheet sh_Report, IWorkbook wb)
        {
            // Pages 0 to 8 in order. The index given to Page3 to Page8 sets each page's first row,
            // so page 8 starts at row 272.
            Page0(sh_Report, wb);
            Page1(sh_Report, wb, false);
            Page2(sh_Report, wb);
            Page3(3, sh_Report, wb, false);
            Page4(4, sh_Report, wb, false);
            Page5(5, sh_Report, wb, false);
            Page6(6, sh_Report, wb, false);
            Page7(7, sh_Report, wb, false);
            Page8(8, sh_Report, wb, false);
        }
        /// <summary>
        /// Lays out the short report. It reuses the same page writers with lower page indexes and
        /// simple=true, so the uniformity pages leave out the node distribution table and pack into
        /// fewer 34-row blocks.
        /// </summary>
        private void Simple_Report_Sheet(ISheet sh_Report, IWorkbook wb)
        {
            // The cover, conclusion and short/open pages are the same as in the full report. Only
            // the conclusion's page references change, through simple.
            Page0(sh_Report, wb);
            Page1(sh_Report, wb, true);
            Page2(sh_Report, wb);
            // Only the after-outlier uniformity pages are used, at page indexes 3 to 5. This
            // matches the P4 reference that Page1 prints when simple is set.
            Page4(3, sh_Report, wb, true);
            Page6(4, sh_Report, wb, true);
            Page8(5, sh_Report, wb, true);
        }
        /// <summary>
        /// Lists logs that passed before outlier removal but ended up invalid, meaning they were
        /// dropped by the outlier step. Paths are shown relative to the log folder.
        /// </summary>
        private void Outlier_FailFiles_Sheet(ISheet sh_Report, IWorkbook wb)
        {
            // Collects logs that passed before outlier removal but are no longer valid, so they
            // were dropped later.
            List<string> pass_but_fail = new List<string>();

            // The list follows the enumeration order of m_AllLogs.
            foreach (KeyValuePair<string, LogContent> fton in m_st.m_AllLogs)
            {
                if (!fton.Value.isValidFile && fton.Value.Pass_BeforeOutlier)
                {
                    pass_but_fail.Add(fton.Key);
                }
            }

            // Row 0 holds the title, row 1 the folder path merged over columns 0 to 15, row 2 the
            // list title, and then one row per file.
            int idx = 0;
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 0, 15, "Folder Path");
            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            // Every cell in columns 0 to 15 is styled so that the merged row shows a full border.
            CellRangeAddress range_top = new CellRangeAddress(idx, idx, 0, 15);
            sh_Report.GetRow(idx).CreateCell(0).SetCellValue(m_st.m_LogPath);
            sh_Report.GetRow(idx).GetCell(0).CellStyle = mReport_Value_Style;
            for (int j = 1; j <= 15; j++)
            {

                sh_Report.GetRow(idx).CreateCell(j).CellStyle = mReport_Value_Style;
            }

            sh_Report.AddMergedRegion(range_top);
            idx += 1;

            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 0, 15, "List of Failed Files");
            foreach (string buf in pass_but_fail)
            {
                if (sh_Report.GetRow(idx) == null)
                    sh_Report.CreateRow(idx);

                range_top = new CellRangeAddress(idx, idx, 0, 15);
                // Replace removes the folder path wherever it occurs, leaving the part below the
                // folder. A file from outside that folder is shown in full.
                string file_path = buf.Replace(m_st.m_LogPath, "");
                sh_Report.GetRow(idx).CreateCell(0).SetCellValue(file_path);
                sh_Report.GetRow(idx).GetCell(0).CellStyle = mReport_Value_Style;
                for (int j = 1; j <= 15; j++)
                {

                    sh_Report.GetRow(idx).CreateCell(j).CellStyle = mReport_Value_Style;
                }
                idx = idx + 1;
                sh_Report.AddMergedRegion(range_top);
            }
        }
        /// <summary>
        /// Lists rejected files per test item, in enum order, with one blank row between groups.
        /// Items with no entry in m_FailedFiles are skipped entirely.
        /// </summary>
        private void TestItem_FailFiles_Sheet(ISheet sh_Report, IWorkbook wb)
        {
            // Starts with the same folder path header as the outlier list.
            List<string> pass_but_fail = new List<string>();

            foreach (KeyValuePair<string, LogContent> fton in m_st.m_AllLogs)
            {
                if (!fton.Value.isValidFile && fton.Value.Pass_BeforeOutlier)
                {
                    pass_but_fail.Add(fton.Key);
                }
            }

            // Row 0 holds the title and row 1 the folder path, as on the outlier sheet.
            int idx = 0;
            SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 0, 15, "Folder Path");

            if (sh_Report.GetRow(idx) == null)
                sh_Report.CreateRow(idx);

            CellRangeAddress range_top = new CellRangeAddress(idx, idx, 0, 15);
            sh_Report.GetRow(idx).CreateCell(0).SetCellValue(m_st.m_LogPath);
            sh_Report.GetRow(idx).GetCell(0).CellStyle = mReport_Value_Style;
            for (int j = 1; j <= 15; j++)
            {
                sh_Report.GetRow(idx).CreateCell(j).CellStyle = mReport_Value_Style;
            }
            sh_Report.AddMergedRegion(range_top);
            // Skips row 2, leaving a blank row between the folder path and the first group.
            idx = idx + 2;

            // Groups follow the order of Enum_KeyName, not the order in which failures were
            // recorded.
            foreach (Enum_KeyName type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                // Only items with an entry in m_FailedFiles get a group. An item whose entry holds
                // an empty list still gets a title and a blank row.
                if (m_st.m_FailedFiles.ContainsKey(type))
                {
                    // Raw_Data gets a shorter title. Every other item is titled with its enum
                    // name.
                    if (type == Enum_KeyName.Uniformity_RawDataMax)
                        SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 0, 15, "List of Failed Files - Uniformity_RawData");
                    else
                        SetTableTitel(sh_Report, mReport_Header_Style_Bold, idx++, 0, 15, "List of Failed Files - " + type.ToString());

                    foreach (string buf in m_st.m_FailedFiles[type])
                    {
                        if (sh_Report.GetRow(idx) == null)
                            sh_Report.CreateRow(idx);

                        range_top = new CellRangeAddress(idx, idx, 0, 15);
                        // Same relative path rule as in the outlier list.
                        string file_path = buf.Replace(m_st.m_LogPath, "");
                        sh_Report.GetRow(idx).CreateCell(0).SetCellValue(file_path);
                        sh_Report.GetRow(idx).GetCell(0).CellStyle = mReport_Value_Style;
                        for (int j = 1; j <= 15; j++)
                        {
                            sh_Report.GetRow(idx).CreateCell(j).CellStyle = mReport_Value_Style;
                        }
                        idx = idx + 1;
                        sh_Report.AddMergedRegion(range_top);
                    }
                    idx++;
                }
            }
        }
        /// <summary>
        /// Creates four sheets in a fixed order. Each writer numbers its rows from 0 on its own
        /// sheet.
        /// </summary>
        private void Write_Report_Sheet(IWorkbook wb)
        {
            // Sheet names must be unique within a workbook, so this method runs once per workbook.
            ISheet sh_Report = wb.CreateSheet("Report");
            Report_Sheet(sh_Report, wb);

            sh_Report = wb.CreateSheet("Simple Report");
            Simple_Report_Sheet(sh_Report, wb);

            // The outlier list comes third and the per-item list fourth.
            sh_Report = wb.CreateSheet("List of Failed Files of Outlier");
            Outlier_FailFiles_Sheet(sh_Report, wb);

            sh_Report = wb.CreateSheet("List of Failed Files of Test");
            TestItem_FailFiles_Sheet(sh_Report, wb);
        }
        /// <summary>
        /// The style fields must be built before any sheet is written, because every writer below
        /// reads them. The thresholds are read from the first valid log, and the header
        /// dictionaries are filled before Write_Report_Sheet uses them.
        /// </summary>
        public void WriteToExcel(string filePath)
        {
            // The whole report is built in an in-memory XSSF workbook and saved as .xlsx at the
            // end.
            IWorkbook wb = new XSSFWorkbook();
            // The styles must exist before any writer runs, because every writer assigns them to
            // cells.
            SettingFmt0(wb);
            SettingFmt1(wb);

            // GetLog_Thr_Default gets the full_fn path of the first valid log. With no valid log,
            // the Frequency and Gain fields keep their earlier values.
            foreach (KeyValuePair<string, LogContent> fton in m_st.m_AllLogs)
            {
                if (fton.Value.isValidFile)
                {
                    List<string> rst = new List<string>();
                    m_st.ReadAllLines(fton.Value.full_fn, out rst);
                    GetLog_Thr_Default(rst);
                    break;
                }
            }
            // The return value is ignored. If no log is valid, m_ReportHeader is left empty and
            // Page0 writes no header rows.
            Gen_Report_Header();
            // Filter and short headers are filled here, after the report header and before the
            // sheets are written.
            Gen_FilterLog_Header();
            Gen_Short_Detail();
            // All sheets are written before the file is opened, so a failure while writing leaves
            // any existing file at filePath untouched.
            Write_Report_Sheet(wb);

            // FileMode.Create overwrites any existing report at this path.
            FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            // The workbook is written to the stream and then closed.
            wb.Write(file);
            wb.Close();
        }

    }
}
