/*
 * Turns the raw points logged for each numbered pattern into millimetre log records, appends them
 * to the shared TotalLog, and fills in accuracy figures for line or dot patterns. For a line
 * pattern, each point's offset from the target line is measured, a least-squares or TLS line is
 * fitted, and population standard deviations are computed separately for border and non-border
 * points. For a dot pattern, each stroke can be matched to the nearest target start, and jitter
 * and distance to the target are recorded. After all patterns, dot runs get per-point precision
 * against each pattern's centroid. Line runs get a direction check and, when enabled, Dx/Dy/Dt
 * failure, trace and rate counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyTools;

namespace FuncMethodCmd
{
    public partial class PanelTestTool
    {
        /// <summary>
        /// Processes patterns 1 through the number of the last PointLog entry. Results go into
        /// m_Panel_LocalVar.VarPanelTest_Multi.TotalLog and PanelTestTool_Var.StDevPValue, plus the
        /// Briveria counter fields. The running index addresses TotalLog from position 0, so the
        /// write-backs line up with the records appended here only when TotalLog starts out empty.
        /// </summary>
        private void CalculateLineAndDot(CommonExt.PatternSetting PatternData, List<CommonExt.MultiPanelTest_VAR.PointData> PointLog)
        {
            List<PointD> pointFs = new List<PointD>();
            List<bool> lstIsFilterData = new List<bool>();
            List<double> lstRasterDistance = new List<double>();
            List<double> lstLsmDistance = new List<double>();

            // The last entry's number is taken as the pattern count, so PointLog must be non-empty
            // and end with its highest pattern number. A last number of 0 still processes pattern
            // 1.
            int tmp_CoorNumber = PointLog[PointLog.Count - 1].number;
            if (tmp_CoorNumber == 0) tmp_CoorNumber = 1;

            CommonExt.MultiPanelTest_VAR.LogFormate _Logtmp = new CommonExt.MultiPanelTest_VAR.LogFormate();

            int index = 0;

            // These thresholds are 5% of the panel width and 2% of its height, rounded to 3
            // decimals with banker's rounding. For example, a width of 300 gives 15.000 and a
            // height of 200 gives 4.000. They are only used by the report section at the end.
            double dBriveria5MmDwidth = Math.Round(m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dWidth * 0.05, 3, MidpointRounding.ToEven);
            double dBriveria5MmDHeight = Math.Round(m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dHeight * 0.02, 3, MidpointRounding.ToEven);
            for (int pattnum = 1; pattnum <= tmp_CoorNumber; pattnum++)
            {
                // Pattern numbers start at 1 and the coordinate lists start at 0, so pattern n
                // uses entry n-1.
                PointD StartPoint = PatternData.PattenCoordinates_Start[pattnum - 1];
                PointD EndPoint = PatternData.PattenCoordinates_End[pattnum - 1];
                // These four lists are reused for each pattern and are cleared here so that no
                // values carry over from the previous pattern.
                pointFs.Clear();
                lstRasterDistance.Clear();
                lstLsmDistance.Clear();
                lstIsFilterData.Clear();
                CommonExt.MultiPanelTest_VAR.PointData[] tmp_LogPoints = PointLog.Where(x => x.number == pattnum).ToArray();
                // A pattern with two or fewer logged points is skipped completely. It adds no
                // records and does not move index.
                if (tmp_LogPoints.Length > 2)
                {
                    PointD s = PixeltoMillimeter(StartPoint);
                    PointD e = PixeltoMillimeter(EndPoint);
                    bool isUpPoint = false;
                    int iSize = tmp_LogPoints.Length;
                    // The record loop below stops before the last logged point, and loading a
                    // paint file drops one more point. For example, 10 logged points give 9
                    // records, or 8 when _isLoadPaintFile is set.
                    if (_isLoadPaintFile)
                    {
                        iSize--;
                    }
                    for (int i = 0; i < iSize - 1; i++)
                    {
                        PointD pD = new PointD(tmp_LogPoints[i].pointX, tmp_LogPoints[i].pointY);
                        PointD mmpD = PixeltoMillimeter(pD);
                        pointFs.Add(mmpD);
                        _Logtmp = new CommonExt.MultiPanelTest_VAR.LogFormate();
                        _Logtmp.X_Raw = tmp_LogPoints[i].pointX_Raw;
                        _Logtmp.Y_Raw = tmp_LogPoints[i].pointY_Raw;
                        _Logtmp.X = tmp_LogPoints[i].pointX;
                        _Logtmp.Y = tmp_LogPoints[i].pointY;
                        _Logtmp.X_mm = mmpD.X;
                        _Logtmp.Y_mm = mmpD.Y;
                        // A Tilt or Azimuth of 255 and a Pressure of -1 are stored as 0.
                        _Logtmp.Tilt = tmp_LogPoints[i].Tilt == 255 ? 0 : tmp_LogPoints[i].Tilt;
                        _Logtmp.Azimuth = tmp_LogPoints[i].Azimuth == 255 ? 0 : tmp_LogPoints[i].Azimuth;
                        _Logtmp.Pressure = tmp_LogPoints[i].Pressure == -1 ? 0 : tmp_LogPoints[i].Pressure;
                        _Logtmp.iNumber = pattnum;
                        _Logtmp.PatternStyle = PatternData.PatternFormat.PatternStyle;
                        _Logtmp.StartX = StartPoint.X;
                        _Logtmp.StartY = StartPoint.Y;
                        _Logtmp.EndX = EndPoint.X;
                        _Logtmp.EndY = EndPoint.Y;
                        _Logtmp.StartX_mm = s.X;
                        _Logtmp.StartY_mm = s.Y;
                        _Logtmp.EndX_mm = e.X;
                        _Logtmp.EndY_mm = e.Y;
                        _Logtmp.isRelease = tmp_LogPoints[i].isRelease;
                        _Logtmp.RawData = tmp_LogPoints[i].penRawData;
                        _Logtmp.FrequencyRecord = tmp_LogPoints[i].FrequencyRecord;
                        _Logtmp.Time = tmp_LogPoints[i].time.ToString();
                        _Logtmp.isCheckSumError = tmp_LogPoints[i].isCheckSumError;
                        _Logtmp.checkSum = tmp_LogPoints[i].checkSum;
                        // The first record of a pattern is always Down with a Delta_T of 0.
                        if (i == 0)
                        {
                            _Logtmp.Status = (short)StatusType.Down;
                            _Logtmp.Delta_T = 0;
                        }
                        else
                        {
                            // Delta_T is the gap to the next point's time, made absolute and
                            // rounded to 3 decimals. The next point i+1 always exists because the
                            // loop stops before the last logged point.
                            if (i != tmp_LogPoints.Length - 1)
                                _Logtmp.Delta_T = Math.Abs(Math.Round((double)tmp_LogPoints[i + 1].time - (double)tmp_LogPoints[i].time, 3, MidpointRounding.ToEven));
                            else
                                _Logtmp.Delta_T = 0;

                            // The packet kind byte decides the status. Touch or hover packets
                            // become Up and arm isUpPoint, so the next pen packet becomes Down and
                            // anything after that is Continue. For example, the kinds pen, touch,
                            // pen, pen give Down, Up, Down, Continue.
                            if (tmp_LogPoints[i].penRawData[(int)PktIndex.eKind] == (byte)EPenKind.PEN_KIND_Touch || tmp_LogPoints[i].penRawData[(int)PktIndex.eKind] == (byte)EPenKind.PEN_KIND_HOVER)
                            {
                                isUpPoint = true;
                                _Logtmp.Status = (short)StatusType.Up;
                            }
                            else
                            {
                                if (isUpPoint)
                                {
                                    _Logtmp.Status = (short)StatusType.Down;
                                    isUpPoint = false;
                                }
                                else
                                    _Logtmp.Status = (short)StatusType.Continue;
                            }
                        }

                        // For dot patterns, the border test uses the target start point, so every
                        // record of a dot gets the same flag. For line patterns, it uses each
                        // measured point. The comparisons are strict: with a width of 300 and a
                        // dBorderWidth of 10, X 5 and 295 are border, but X 10 and 290 are not.
                        if (PatternData.PatternFormat.PatternStyle == CommonExt.Pattern_Style.Dot)
                        {
                            if (_Logtmp.StartX_mm < m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderWidth || _Logtmp.StartX_mm > m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dWidth - m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderWidth)
                                _Logtmp.isBorder = true;
                            if (_Logtmp.StartY_mm < m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderHeight || _Logtmp.StartY_mm > m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dHeight - m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderHeight)
                                _Logtmp.isBorder = true;
                        }
                        else
                        {
                            if (_Logtmp.X_mm < m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderWidth || _Logtmp.X_mm > m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dWidth - m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderWidth)
                                _Logtmp.isBorder = true;
                            if (_Logtmp.Y_mm < m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderHeight || _Logtmp.Y_mm > m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dHeight - m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderHeight)
                                _Logtmp.isBorder = true;
                        }
                        // lstIsFilterData stays index-aligned with pointFs and with the records
                        // just added for this pattern.
                        lstIsFilterData.Add(_Logtmp.isBorder);
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Add(_Logtmp);
                    }

                    // For lines, lstRasterDistance gets a signed offset for each point from the
                    // target line through s and e. These values are only made absolute after the
                    // standard deviations below.
                    if (PatternData.PatternFormat.PatternStyle != CommonExt.Pattern_Style.Dot)
                    {
                        if (s.X == e.X)
                        {
                            foreach (var p in pointFs)//因為兩座標點的X值相同，代表此段直線為垂直線,故RasterDist=p.X-start_mm.X
                                lstRasterDistance.Add(p.X - s.X);
                        }
                        else if (s.Y == e.Y)
                        {
                            foreach (var p in pointFs)//因為兩座標點的Y值相同，代表此段直線為水平線,故RasterDist=p.Y-start_mm.Y
                                lstRasterDistance.Add(p.Y - s.Y);
                        }
                        else
                        {
                            LineEquation le = GetLineEquation(s, e);

                            foreach (PointD pfs in pointFs)
                                lstRasterDistance.Add(DotToLineDistance(pfs, le));//其為到光柵線與到表定位線之距離相同
                        }

                        double[] tmpXPoints = new double[pointFs.Count];
                        double[] tmpYPoints = new double[pointFs.Count];
                        // isAllBorder is true when every TotalLog record for this pattern is
                        // flagged as border.
                        bool isAllBorder = m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Where(log => log.iNumber == pattnum).ToList().Where(x => !x.isBorder).ToList().Count == 0;
                        // When some points are non-border, a fit criterion is set and border
                        // filtering is on, pointFs is rebuilt from the TotalLog records. Each
                        // border point is kept as a (-999, -999) placeholder so that pointFs stays
                        // aligned with the records, while the fit arrays drop those points. For
                        // example, X_mm [5, 50, 60] with the first point on the border gives fit X
                        // values [50, 60].
                        if (!isAllBorder && m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria != CommonExt.Judgemant_Criteria.None && _isFilterBorderData)
                        {
                            var tmpPatternLog = m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Where(log => log.iNumber == pattnum).ToList();

                            tmpXPoints = new double[tmpPatternLog.Count];
                            tmpYPoints = new double[tmpPatternLog.Count];
                            pointFs.Clear();
                            for (int i = 0; i < tmpPatternLog.Count; i++)
                            {
                                if (!tmpPatternLog[i].isBorder)
                                {
                                    tmpXPoints[i] = tmpPatternLog[i].X_mm;
                                    tmpYPoints[i] = tmpPatternLog[i].Y_mm;
                                    pointFs.Add(new PointD(tmpPatternLog[i].X_mm, tmpPatternLog[i].Y_mm));
                                }
                                else
                                {
                                    tmpXPoints[i] = -999;
                                    tmpYPoints[i] = -999;
                                    pointFs.Add(new PointD(-999, -999));
                                }
                            }
                            tmpXPoints = Array.FindAll(tmpXPoints, val => val != -999).ToArray();
                            tmpYPoints = Array.FindAll(tmpYPoints, val => val != -999).ToArray();
                        }
                        else
                        {
                            // Without filtering, every point of pointFs feeds the fit.
                            for (int i = 0; i < pointFs.Count; i++)
                            {
                                tmpXPoints[i] = pointFs[i].X;
                                tmpYPoints[i] = pointFs[i].Y;
                            }
                        }

                        bool isEqualX = false;
                        bool isEqualY = false;
                        // isEqualX stays true only if every X equals the first one. A single point
                        // gives true, and an empty array leaves it false. The Y loop works the
                        // same way.
                        for (int i = 0; i < tmpXPoints.Length; i++)
                        {
                            isEqualX = tmpXPoints[0] == tmpXPoints[i];
                            if (!isEqualX)
                                break;
                        }
                        for (int i = 0; i < tmpYPoints.Length; i++)
                        {
                            isEqualY = tmpYPoints[0] == tmpYPoints[i];
                            if (!isEqualY)
                                break;
                        }

                        LSM LsmRst = new LSM(tmpXPoints, tmpYPoints);
                        TLS TlsRst = new TLS(tmpXPoints, tmpYPoints);
                        // A set with all X equal or all Y equal has no usable slope/intercept
                        // line, and the None criterion does not fit a line. In these cases each
                        // point gets an LSM distance of 0, which keeps lstLsmDistance aligned with
                        // pointFs.
                        if (isEqualX || isEqualY || m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == CommonExt.Judgemant_Criteria.None)
                        {
                            foreach (PointD pD in pointFs)
                                lstLsmDistance.Add(0);
                        }
                        else
                        {
                            LineEquation lineEquation = new LineEquation();
                            // Only the selected criterion's slope and intercept are copied into
                            // the line used for the distances.
                            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == CommonExt.Judgemant_Criteria.LSM)
                            {
                                lineEquation.k = LsmRst.Slope;
                                lineEquation.b = LsmRst.YIntercept;
                            }
                            else if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == CommonExt.Judgemant_Criteria.TLS)
                            {
                                lineEquation.k = TlsRst.Slope;
                                lineEquation.b = TlsRst.YIntercept;
                            }
                            foreach (PointD pD in pointFs)
                            {
                                // Border placeholders keep -999 as their distance so that later
                                // steps can drop them.
                                if (pD.X == -999 && pD.Y == -999)
                                    lstLsmDistance.Add(-999);
                                else
                                    lstLsmDistance.Add(Math.Abs(DotToLineDistance(pD, lineEquation)));//其為到光柵線與到表定位線之距離相同
                            }
                        }
                        List<double> lstFilterData = new List<double>();
                        List<double> lstBorderData = new List<double>();
                        // With the None criterion the split uses the raster distances, otherwise
                        // the fit distances. The flag stored per point is isBorder, so points with
                        // isBorder true go to lstFilterData and all others go to lstBorderData.
                        for (int i = 0; i < lstIsFilterData.Count; i++)
                        {
                            if (m_Panel_LocalVar.PanelTestTool_Var.judgementCriteria == CommonExt.Judgemant_Criteria.None)
                            {
                                if (lstIsFilterData[i])
                                    lstFilterData.Add(lstRasterDistance[i]);
                                else
                                    lstBorderData.Add(lstRasterDistance[i]);
                            }
                            else
                            {
                                if (lstIsFilterData[i])
                                    lstFilterData.Add(lstLsmDistance[i]);
                                else
                                    lstBorderData.Add(lstLsmDistance[i]);
                            }
                        }
                        double StDevPFilterData = 0;
                        double StDevPBorderData = 0;
                        // The -999 placeholders all belong to border points, so only lstFilterData
                        // needs them removed. If nothing is left after removal, the deviation
                        // stays 0.
                        if (lstFilterData.Count > 0)
                        {
                            List<double> tmp_lstFilterData = lstFilterData.Where(x => x != -999).ToList();
                            if (tmp_lstFilterData.Count > 0)
                            {
                                // Each group is passed through TrimForStdDevP before
                                // CalculateStdDevP, and the returned list replaces the group for
                                // the absolute-value pass below.
                                lstFilterData = TrimForStdDevP(tmp_lstFilterData);
                                StDevPFilterData = CalculateStdDevP(lstFilterData);
                            }
                        }
                        if (lstBorderData.Count > 0)
                        {
                            lstBorderData = TrimForStdDevP(lstBorderData);
                            StDevPBorderData = CalculateStdDevP(lstBorderData);
                        }
                        // StDevPValue is overwritten for each line pattern, so after the loop it
                        // holds the non-border deviation of the last pattern that reached this
                        // point.
                        m_Panel_LocalVar.PanelTestTool_Var.StDevPValue = StDevPBorderData;

                        // The signed deviations are already computed. The lists are now made
                        // absolute so that a second deviation can be computed from magnitudes and
                        // stored as stdDevPWithAbs.
                        for (int i = 0; i < lstRasterDistance.Count; i++)
                            lstRasterDistance[i] = Math.Abs(lstRasterDistance[i]);

                        for (int i = 0; i < lstFilterData.Count; i++)
                            lstFilterData[i] = Math.Abs(lstFilterData[i]);

                        for (int i = 0; i < lstBorderData.Count; i++)
                            lstBorderData[i] = Math.Abs(lstBorderData[i]);

                        double _tmp_FilterData = 0;
                        double _tmp_BorderData = 0;
                        _tmp_FilterData = CalculateStdDevP(lstFilterData);
                        _tmp_BorderData = CalculateStdDevP(lstBorderData);
                        // The records for this pattern start at TotalLog[index]. Records with
                        // isBorder true get the figures from lstFilterData, and the others get
                        // those from lstBorderData, matching the split above.
                        for (int i = 0; i < lstRasterDistance.Count; i++)
                        {
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].Tolerance = lstRasterDistance[i];
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].LSM = lstLsmDistance[i];
                            if (m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].isBorder)
                            {
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].stdDevP = StDevPFilterData;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].stdDevPWithAbs = _tmp_FilterData;
                            }
                            else
                            {
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].stdDevP = StDevPBorderData;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].stdDevPWithAbs = _tmp_BorderData;
                            }
                        }
                        // Moves index past this pattern's records so the next pattern writes to
                        // its own slice of TotalLog.
                        index += lstRasterDistance.Count;
                    }
                    else
                    {
                        bool isNotInPosition = false;
                        // The array is sized by the number of start coordinates whose X and Y both
                        // differ from 65535, and the golden loop compares against the first that
                        // many start entries.
                        double[] JudgeIDFromGolenDiffs = new double[PatternData.PattenCoordinates_Start.FindAll(x => x.X != 65535 && x.Y != 65535).ToList().Count];
                        double Jitter_Maximum = 0.0;
                        int tmp_actual_iPatternIndex = 0;
                        int tmp_Mapping_iPatternIndex = 0;
                        int tmp_StringGroupCount = PatternData.PatternFormat.iRepeatCount;
                        // Each candidate start gets the largest distance from it to any measured
                        // point. The candidate with the smallest such distance is taken, and on
                        // ties the first one wins. For example, maxima [3.2, 0.4] pick index 1.
                        // pointFs holds at least one point here, so Max has values.
                        if (_isDotJudgeIDByGoleden)//確認Firmware回傳座標的ID是否正確
                        {
                            for (int i = 0; i < JudgeIDFromGolenDiffs.Length; i++)
                            {
                                s = PixeltoMillimeter(PatternData.PattenCoordinates_Start[i]);
                                foreach (PointD pFs in pointFs)
                                {
                                    lstRasterDistance.Add(Math.Abs(DotToDotDistance(s, pFs)));//其為到光柵線與到表定位線之距離相同
                                }
                                JudgeIDFromGolenDiffs[i] = lstRasterDistance.Max();
                                lstRasterDistance.Clear();
                            }
                            tmp_actual_iPatternIndex = Array.IndexOf(JudgeIDFromGolenDiffs, JudgeIDFromGolenDiffs.Min());
                            if (tmp_StringGroupCount > 1)
                            {
                                // With repeats, IDs are compared by group rather than by pattern.
                                // For example, with iRepeatCount 3 and pattnum 5, the real group
                                // is (4/3)+1 = 2, and an actual index of 4 maps to (4/3)+1 = 2, so
                                // the position matches.
                                int tmp_real_group_index = (((pattnum - 1) / tmp_StringGroupCount) + 1);
                                tmp_Mapping_iPatternIndex = (tmp_actual_iPatternIndex / tmp_StringGroupCount) + 1;
                                if (tmp_real_group_index != tmp_Mapping_iPatternIndex)
                                {
                                    isNotInPosition = true;
                                }
                            }
                            else
                            {
                                // Without repeats, the matched pattern number is the index plus 1.
                                // For example, with pattnum 1 and a matched index of 1, the mapped
                                // number is 2, so the dot is marked as not in position.
                                tmp_Mapping_iPatternIndex = tmp_actual_iPatternIndex + 1;
                                if (pattnum != tmp_Mapping_iPatternIndex)
                                {
                                    isNotInPosition = true;
                                }
                            }
                            // From here on, the distances and records use the matched pattern's
                            // target in place of pattnum's own.
                            s = PixeltoMillimeter(PatternData.PattenCoordinates_Start[tmp_actual_iPatternIndex]);
                            e = PixeltoMillimeter(PatternData.PattenCoordinates_End[tmp_actual_iPatternIndex]);
                        }

                        // Jitter is the largest distance between any two points of the stroke,
                        // taken over pairs j < i where the later record is not Up and its pressure
                        // minus the earlier one's is at most _iJitterPressure. The difference is
                        // signed, so a falling pressure always qualifies. For example, 80 after
                        // 100 gives -20, which passes a threshold of 5.
                        for (int i = 1; i < pointFs.Count; i++)
                        {
                            for (int j = 0; j < i; j++)
                            {
                                if (m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].Pressure - m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[j + index].Pressure <= _iJitterPressure &&
                                    m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].Status != (short)StatusType.Up)
                                {
                                    PointD p1 = pointFs[i];
                                    PointD p2 = pointFs[j];
                                    Jitter_Maximum = Math.Max(Jitter_Maximum, Math.Abs(DotToDotDistance(p1, p2)));
                                }
                            }
                            // The first pass adds distances for both point 0 and point 1, and each
                            // later pass adds one. A stroke of two or more points therefore gets
                            // one distance per point, while a single point gets none and no
                            // records are updated.
                            if (i == 1)
                            {
                                PointD pFs_1 = pointFs[i - 1];
                                lstRasterDistance.Add(Math.Abs(DotToDotDistance(s, pFs_1)));//光柵線位置差異(與光柵線的位置差異，再透過定位線校正後的差異)
                                PointD pFs_2 = pointFs[i];
                                lstRasterDistance.Add(Math.Abs(DotToDotDistance(s, pFs_2)));//光柵線位置差異(與光柵線的位置差異，再透過定位線校正後的差異)
                            }
                            else
                            {
                                PointD pFs_2 = pointFs[i];
                                lstRasterDistance.Add(Math.Abs(DotToDotDistance(s, pFs_2)));//光柵線位置差異(與光柵線的位置差異，再透過定位線校正後的差異)
                            }
                        }
                        // In golden mode, iNumber is replaced by the mapped number, which is a
                        // group number when repeats are used, and the start and end come from the
                        // matched pattern. Later per-number passes therefore group records by
                        // these rewritten numbers.
                        for (int i = 0; i < lstRasterDistance.Count; i++)
                        {
                            if (_isDotJudgeIDByGoleden)
                            {
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].iNumber = tmp_Mapping_iPatternIndex;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].StartX = PatternData.PattenCoordinates_Start[tmp_actual_iPatternIndex].X;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].StartY = PatternData.PattenCoordinates_Start[tmp_actual_iPatternIndex].Y;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].EndX = PatternData.PattenCoordinates_End[tmp_actual_iPatternIndex].X;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].EndY = PatternData.PattenCoordinates_End[tmp_actual_iPatternIndex].Y;
                            }
                            else
                            {
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].iNumber = pattnum;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].StartX = PatternData.PattenCoordinates_Start[pattnum - 1].X;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].StartY = PatternData.PattenCoordinates_Start[pattnum - 1].Y;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].EndX = PatternData.PattenCoordinates_End[pattnum - 1].X;
                                m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].EndY = PatternData.PattenCoordinates_End[pattnum - 1].Y;
                            }
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].StartX_mm = s.X;
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].StartY_mm = s.Y;
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].EndX_mm = e.X;
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].EndY_mm = e.Y;
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].Tolerance = lstRasterDistance[i];
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].isNotInPosition = isNotInPosition;
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].stdDevP = m_Panel_LocalVar.PanelTestTool_Var.StDevPValue;
                            m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + index].JitterMax_mm = Jitter_Maximum;
                        }
                        // Advances by the stroke's point count, which equals the number of records
                        // this pattern appended.
                        index += pointFs.Count;
                    }
                }
            }

            // The pattern style is the same for the whole call, so this post-pass runs only after
            // dot processing. It needs TotalLog to be non-empty. It visits the numbers from 1 up
            // to the last record's iNumber, so higher numbers earlier in the list are not visited.
            if (PatternData.PatternFormat.PatternStyle == CommonExt.Pattern_Style.Dot)
            {
                List<double> lstDataSet_Filter = new List<double>();
                List<double> lstDataSet_Border = new List<double>();
                for (int i = 1; i <= m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Count - 1].iNumber; i++)
                {
                    var tmp_PerPattern_LogMsg = (from log in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog
                                                 where log.iNumber == i
                                                 select log).ToList();
                    if (tmp_PerPattern_LogMsg.Count > 0)
                    {
                        // Precision is each point's distance from its pattern's centroid. For
                        // example, the points (0,0) and (2,0) have the centroid (1,0), so each
                        // gets 1.
                        double dAvgX = tmp_PerPattern_LogMsg.Average(x => x.X_mm);
                        double dAvgY = tmp_PerPattern_LogMsg.Average(x => x.Y_mm);
                        PointD centerPoint = new PointD(dAvgX, dAvgY);
                        for (int j = 0; j < tmp_PerPattern_LogMsg.Count; j++)
                        {
                            PointD logPoint = new PointD(tmp_PerPattern_LogMsg[j].X_mm, tmp_PerPattern_LogMsg[j].Y_mm);
                            double dDistance = Math.Abs(DotToDotDistance(logPoint, centerPoint));
                            tmp_PerPattern_LogMsg[j].PrecisionMax_mm = dDistance;
                        }
                    }
                }
                // Border and non-border records each get the deviation of their own group's
                // precision values, and StDevPValue is set to the non-border figure.
                var tmp_FilterData = (from log in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog where log.isBorder == false select log).ToList();
                var tmp_BoarderData = (from log in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog where log.isBorder == true select log).ToList();
                double StDevPFilterData = 0;
                double StDevPBorderData = 0;
                if (tmp_BoarderData.Count != 0)
                {
                    foreach (var item in tmp_BoarderData)
                        lstDataSet_Border.Add(item.PrecisionMax_mm);
                    StDevPBorderData = CalculateStdDevP(TrimForStdDevP(lstDataSet_Border));
                }
                if (tmp_FilterData.Count != 0)
                {
                    foreach (var item2 in tmp_FilterData)
                        lstDataSet_Filter.Add(item2.PrecisionMax_mm);
                    StDevPFilterData = CalculateStdDevP(TrimForStdDevP(lstDataSet_Filter));
                }
                m_Panel_LocalVar.PanelTestTool_Var.StDevPValue = StDevPFilterData;
                foreach (var item3 in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog)
                {
                    if (item3.isBorder)
                        item3.stdDevP = StDevPBorderData;
                    else
                        item3.stdDevP = StDevPFilterData;
                }
            }
            else
            {
                // The direction check runs only when _isJudgeDirection is set, and in that case it
                // visits each pattern number from 1 to the last record's iNumber.
                for (int i = 1; i <= m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Count - 1].iNumber; i++)
                {
                    if (!_isJudgeDirection)
                        break;
                    var tmp_PerPattern_LogMsg = (from log in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog
                                                 where log.iNumber == i
                                                 select log).ToList();
                    if (tmp_PerPattern_LogMsg.Count != 0)
                    {
                        bool isGoUp = false;
                        bool isGoLeft = false;
                        // The expected direction comes from the first record's target start and
                        // end pixel coordinates. A vertical target skips the X test, and a
                        // horizontal target skips the Y test.
                        bool IsXMatch = tmp_PerPattern_LogMsg[0].StartX == tmp_PerPattern_LogMsg[0].EndX;
                        bool IsYMatch = tmp_PerPattern_LogMsg[0].StartY == tmp_PerPattern_LogMsg[0].EndY;
                        if (tmp_PerPattern_LogMsg[0].StartX > tmp_PerPattern_LogMsg[0].EndX)
                            isGoLeft = true;

                        if (tmp_PerPattern_LogMsg[0].StartY > tmp_PerPattern_LogMsg[0].EndY)
                            isGoUp = true;

                        for (int j = 0; j < tmp_PerPattern_LogMsg.Count; j++)
                        {
                            // The last record has no successor to compare with.
                            if (j == (tmp_PerPattern_LogMsg.Count - 1))
                                break;

                            // Steps are compared on the pixel X and Y, not on millimetres. For
                            // example, with a target running from X 100 to X 500, a step from 300
                            // to 290 is flagged. A flagged step skips the Y test, so a record is
                            // tagged at most once per step. Setting isRelease also makes the
                            // report below count the trace as incomplete.
                            if (isGoLeft)
                            {
                                if (tmp_PerPattern_LogMsg[j + 1].X > tmp_PerPattern_LogMsg[j].X && !IsXMatch)
                                {
                                    tmp_PerPattern_LogMsg[j + 1].FrequencyRecord += "Wrong Direction ";
                                    tmp_PerPattern_LogMsg[j + 1].isRelease = true;
                                    continue;
                                }
                            }
                            else
                            {
                                if (tmp_PerPattern_LogMsg[j + 1].X < tmp_PerPattern_LogMsg[j].X && !IsXMatch)
                                {
                                    tmp_PerPattern_LogMsg[j + 1].FrequencyRecord += "Wrong Direction ";
                                    tmp_PerPattern_LogMsg[j + 1].isRelease = true;
                                    continue;
                                }
                            }

                            if (isGoUp)
                            {
                                if (tmp_PerPattern_LogMsg[j + 1].Y > tmp_PerPattern_LogMsg[j].Y && !IsYMatch)
                                {
                                    tmp_PerPattern_LogMsg[j + 1].FrequencyRecord += "Wrong Direction ";
                                    tmp_PerPattern_LogMsg[j + 1].isRelease = true;
                                }
                            }
                            else
                            {
                                if (tmp_PerPattern_LogMsg[j + 1].Y < tmp_PerPattern_LogMsg[j].Y && !IsYMatch)
                                {
                                    tmp_PerPattern_LogMsg[j + 1].FrequencyRecord += "Wrong Direction ";
                                    tmp_PerPattern_LogMsg[j + 1].isRelease = true;
                                }
                            }
                        }
                    }
                }

                // Counters and the rate are added onto the fields' current values and are not
                // reset here. Each number visited is counted in briveria_groupCount, including
                // numbers with no records.
                if (_isBriveria5mmReport)
                {
                    int briveria_groupCount = 0;
                    for (int i = 1; i <= m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Count - 1].iNumber; i++)
                    {
                        briveria_groupCount++;
                        var tmp_PerPattern_LogMsg = (from log in m_Panel_LocalVar.VarPanelTest_Multi.TotalLog
                                                     where log.iNumber == i
                                                     select log).ToList();
                        if (tmp_PerPattern_LogMsg.Count != 0)
                        {

                            for (int j = 0; j < tmp_PerPattern_LogMsg.Count; j++)
                            {
                                // Each step to the next record is checked, and any failure is
                                // tagged on the earlier record of the pair. Because of this, the
                                // last record of a pattern is never tagged or checked for Delta_T.
                                if (j != tmp_PerPattern_LogMsg.Count - 1)
                                {
                                    if (Math.Abs(tmp_PerPattern_LogMsg[j + 1].X_mm - tmp_PerPattern_LogMsg[j].X_mm) > dBriveria5MmDwidth)
                                    {
                                        tmp_PerPattern_LogMsg[j].FrequencyRecord += "Dx Fail! ";
                                        Briveria_Dx_Fail_Count++;
                                    }

                                    if (Math.Abs(tmp_PerPattern_LogMsg[j + 1].Y_mm - tmp_PerPattern_LogMsg[j].Y_mm) > dBriveria5MmDHeight)
                                    {
                                        tmp_PerPattern_LogMsg[j].FrequencyRecord += "Dy Fail! ";
                                        Briveria_Dy_Fail_Count++;
                                    }

                                    // Delta_T is in the units of the logged time values, and steps
                                    // longer than 35 of those units fail.
                                    if (Math.Abs(tmp_PerPattern_LogMsg[j].Delta_T) > 35)
                                    {
                                        tmp_PerPattern_LogMsg[j].FrequencyRecord += "Dt Fail! ";
                                        Briveria_Dt_Fail_Count++;
                                    }
                                }
                            }

                            // A pattern is counted as incomplete if any of its records has
                            // isRelease set, including records flagged by the direction check
                            // above.
                            if (tmp_PerPattern_LogMsg.Where(x => x.isRelease == true).ToList().Count > 0)
                            {
                                Briveria_Incomplete_Trace_Count++;
                            }
                            else
                            {
                                Briveria_Complete_Trace_Count++;
                            }
                            // The rate adds each pattern's average Delta_T. For example, numbers 1
                            // to 3 with number 2 empty and averages of 8 and 10 give (8 + 10) / 3
                            // = 6, starting from a rate of 0.
                            Briveria_Report_Rate = Briveria_Report_Rate + tmp_PerPattern_LogMsg.Average(x => x.Delta_T);

                        }
                    }
                    // briveria_groupCount is at least 1 whenever this is reached, because the loop
                    // runs from 1 to a positive last number. A last number of 0 would divide by
                    // zero.
                    Briveria_Report_Rate = Briveria_Report_Rate / briveria_groupCount;
                }
            }
        }
    }
}
