/*
 * Assigns logged pen points to pattern lines and measures how evenly each labelled group lies
 * around its centre. SortForContinuoulsyDrawing writes a 1-based line label into each point's
 * number field. It does this first by nearest line, then by the times at which the drawing passed
 * from one line to the next. CalculateCircle groups points by that same number field and appends
 * one entry per point to the shared TotalLog. It then goes back over each group's entries to fill
 * in the per-point deviation, the group centre and the spread value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FuncMethodCmd
{
    public partial class PanelTestTool
    {
        private void CalculateCircle(CommonExt.PatternSetting PatternData, List<CommonExt.MultiPanelTest_VAR.PointData> PointLog)
        {
            List<ThirdPartyTools.PointD> buffer = new List<ThirdPartyTools.PointD>();
            List<ThirdPartyTools.PointD> mms = new List<ThirdPartyTools.PointD>();
            List<double> circles = new List<double>();

            // Groups run from 1 to the number on the last PointLog entry, so an empty PointLog
            // throws here. A last number of 0 is raised to 1 so pattern 1 is still processed.
            int iNumberMax = PointLog[PointLog.Count - 1].number;
            if (iNumberMax == 0) iNumberMax = 1;
            CommonExt.MultiPanelTest_VAR.LogFormate LogBuffer = new CommonExt.MultiPanelTest_VAR.LogFormate();
            int Count = 0;

            for (int PatternIndex = 1; PatternIndex <= iNumberMax; PatternIndex++)
            {
                // Pattern coordinates are indexed by number minus one, so both coordinate lists
                // need at least iNumberMax entries.
                ThirdPartyTools.PointD StartBuf = PatternData.PattenCoordinates_Start[PatternIndex - 1];
                ThirdPartyTools.PointD EndBuf = PatternData.PattenCoordinates_End[PatternIndex - 1];

                buffer.Clear();
                mms.Clear();
                circles.Clear();

                // A number with no points is skipped and adds nothing to TotalLog or Count.
                CommonExt.MultiPanelTest_VAR.PointData[] Points = PointLog.Where(x => x.number == PatternIndex).ToArray();

                if (Points.Length != 0)
                {
                    foreach (CommonExt.MultiPanelTest_VAR.PointData x in Points)
                    {
                        buffer.Add(new ThirdPartyTools.PointD(x.pointX, x.pointY));
                        ThirdPartyTools.PointD szStartBuf = PixeltoMillimeter(StartBuf);
                        ThirdPartyTools.PointD szEndBuf = PixeltoMillimeter(EndBuf);
                        ThirdPartyTools.PointD szpointBuf = PixeltoMillimeter(new ThirdPartyTools.PointD(x.pointX, x.pointY));

                        // A fresh object per point keeps each TotalLog entry separate, since the
                        // second pass edits entries by index.
                        LogBuffer = new CommonExt.MultiPanelTest_VAR.LogFormate();
                        LogBuffer.X_Raw = x.pointX_Raw;
                        LogBuffer.Y_Raw = x.pointY_Raw;
                        LogBuffer.X = x.pointX;
                        LogBuffer.Y = x.pointY;
                        LogBuffer.X_mm = szpointBuf.X;
                        LogBuffer.Y_mm = szpointBuf.Y;

                        LogBuffer.iNumber = PatternIndex;
                        LogBuffer.PatternStyle = PatternData.PatternFormat.PatternStyle;
                        LogBuffer.StartX = StartBuf.X;
                        LogBuffer.StartY = StartBuf.Y;
                        LogBuffer.EndX = EndBuf.X;
                        LogBuffer.EndY = EndBuf.Y;
                        LogBuffer.StartX_mm = szStartBuf.X;
                        LogBuffer.StartY_mm = szStartBuf.Y;
                        LogBuffer.EndX_mm = szEndBuf.X;
                        LogBuffer.EndY_mm = szEndBuf.Y;
                        LogBuffer.isRelease = x.isRelease;
                        LogBuffer.RawData = x.penRawData;
                        LogBuffer.isCheckSumError = x.isCheckSumError;
                        LogBuffer.checkSum = x.checkSum;

                        // A point is a border point when its mm position falls outside the inner
                        // area. For example, with dWidth 100 and dBorderWidth 5, any X_mm below 5
                        // or above 95 sets isBorder; Y uses dHeight and dBorderHeight the same
                        // way.
                        if (LogBuffer.X_mm < m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderWidth || LogBuffer.X_mm > (m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dWidth - m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderWidth)) //Border
                        {
                            LogBuffer.isBorder = true;
                        }
                        if (LogBuffer.Y_mm < m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderHeight || LogBuffer.Y_mm > (m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dHeight - m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dBorderHeight))
                        {
                            LogBuffer.isBorder = true;
                        }

                        // Entries are appended in the order of Points, which is the order the
                        // tolerance loop below walks circles.
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog.Add(LogBuffer);
                    }

                    StartBuf = PixeltoMillimeter(StartBuf);
                    EndBuf = PixeltoMillimeter(EndBuf);


                    #region stdevP
                    foreach (ThirdPartyTools.PointD szMax in buffer)
                    {
                        mms.Add(PixeltoMillimeter(szMax));
                    }

                    //center x,y
                    double X_Max = 0, X_Min = 0, X_Centre = 0,
                   Y_Max = 0, Y_Min = 0, Y_Centre = 0,
                       CX_Max = 0, CX_Min = 0, CX_Centre = 0,
                   CY_Max = 0, CY_Min = 0, CY_Centre = 0;
                    double DuoAVG_Min = 0;
                    // The centre is the middle of the bounding box, worked out once in millimetres
                    // from mms and once in pixels from buffer.
                    X_Max = mms.Max(x => x.X);
                    X_Min = mms.Min(x => x.X);
                    Y_Max = mms.Max(x => x.Y);
                    Y_Min = mms.Min(x => x.Y);

                    CX_Max = buffer.Max(x => x.X);
                    CX_Min = buffer.Min(x => x.X);
                    CY_Max = buffer.Max(x => x.Y);
                    CY_Min = buffer.Min(x => x.Y);

                    X_Centre = (X_Max + X_Min) / 2;
                    Y_Centre = (Y_Max + Y_Min) / 2;
                    CX_Centre = (CX_Max + CX_Min) / 2;
                    CY_Centre = (CY_Max + CY_Min) / 2;

                    ThirdPartyTools.PointD DuoAVG_new = new ThirdPartyTools.PointD(X_Centre, Y_Centre);
                    List<double> DuoAVG_MMMM = new List<double>();
                    foreach (ThirdPartyTools.PointD x in mms)
                    {
                        DuoAVG_MMMM.Add(System.Math.Abs(DotToDotDistance(DuoAVG_new, x)));
                    }
                    // DuoAVG_Min holds the mean of the distances from the mm centre, not their
                    // minimum.
                    DuoAVG_Min = DuoAVG_MMMM.Average();

                    foreach (double x in DuoAVG_MMMM)
                    {
                        double DuoAVG_M = x;
                        // Each tolerance is a point's distance minus the mean distance. For
                        // example, distances 1.9, 2.0 and 2.1 give a mean of 2.0 and tolerances
                        // -0.1, 0 and 0.1, so a group lying evenly around its centre gives values
                        // near zero.
                        circles.Add(DuoAVG_M - DuoAVG_Min);
                    }


                    // The shared StDevPValue is overwritten for every group, so after the loop it
                    // holds the last group's value. Each entry keeps its own group's copy in
                    // stdDevP.
                    m_Panel_LocalVar.PanelTestTool_Var.StDevPValue = CalculateStdDevP(circles);
                    for (int i = 0; i < circles.Count; i++)
                    {
                        // Count is the number of entries earlier groups appended, so TotalLog[i +
                        // Count] is the entry for this group's i-th point, provided TotalLog held
                        // nothing when the call began.
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].Tolerance = circles[i];

                        // The pattern start and end written in the first pass are replaced by the
                        // group centre, in pixels and in millimetres.
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].StartX = CX_Centre;
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].StartY = CY_Centre;
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].EndX = CX_Centre;
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].EndY = CY_Centre;
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].StartX_mm = X_Centre;
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].StartY_mm = Y_Centre;
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].EndX_mm = X_Centre;
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].EndY_mm = Y_Centre;
                        m_Panel_LocalVar.VarPanelTest_Multi.TotalLog[i + Count].stdDevP = m_Panel_LocalVar.PanelTestTool_Var.StDevPValue;
                    }
                    Count += circles.Count;
                    #endregion stdevP
                }
            }
        }
        private void SortForContinuoulsyDrawing(CommonExt.PatternSetting PatternData, ref List<CommonExt.MultiPanelTest_VAR.PointData> PointLog)
        {
            double[] ey = new double[PatternData.PattenCoordinates_Start.Count];

            List<ThirdPartyTools.PointD> buffer = new List<ThirdPartyTools.PointD>();
            List<ThirdPartyTools.PointD> mms = new List<ThirdPartyTools.PointD>();
            List<double> circles = new List<double>();

            // imark counts start coordinates whose X and Y both differ from 65535, and is used as
            // the number of lines for the timing pass. A count of 0 is raised to 1.
            int imark = PatternData.PattenCoordinates_Start.Where(x => x.X != 65535 && x.Y != 65535).ToArray().Length;
            if (imark == 0) imark = 1;

            foreach (CommonExt.MultiPanelTest_VAR.PointData x in PointLog)
            {
                ThirdPartyTools.PointD Current = new ThirdPartyTools.PointD(x.pointX, x.pointY);

                for (int i = 0; i < PatternData.PattenCoordinates_Start.Count; i++)
                {
                    ThirdPartyTools.PointD StartBuf = PatternData.PattenCoordinates_Start[i];
                    ThirdPartyTools.PointD EndBuf = PatternData.PattenCoordinates_End[i];

                    // Vertical lines use the horizontal offset from the line and ignore its ends.
                    if (StartBuf.X == EndBuf.X)
                    {// vertical
                        circles.Add(System.Math.Abs(Current.X - StartBuf.X));
                    }
                    else if ((StartBuf.Y == EndBuf.Y) && ((Current.X > StartBuf.X) && (Current.X < EndBuf.X)))
                    {// normal
                        // Only reached for a horizontal line when the point lies strictly between
                        // the start and end X, which needs StartX below EndX. Points past the
                        // ends, or right-to-left lines, fall to the general line distance.
                        circles.Add(System.Math.Abs(Current.Y - StartBuf.Y));
                    }
                    else
                    {
                        LineEquation Line = GetLineEquation(StartBuf, EndBuf);
                        circles.Add(System.Math.Abs(DotToLineDistance(Current, Line)));
                    }
                    // circles holds exactly one distance at this point, so Max simply takes it.
                    // Clearing afterwards keeps the next line's value separate.
                    ey[i] = circles.Max();
                    circles.Clear();
                }

                // Array.IndexOf returns the first minimum, so a point equally close to two lines
                // goes to the lower index. The stored label is that index plus one.
                int FetData = System.Array.IndexOf(ey, ey.Min());
                ey = new double[PatternData.PattenCoordinates_Start.Count];
                x.number = FetData + 1;
            }

            List<long> LineTimeRecord = new List<long>();
            LineTimeRecord.Clear();
            long DataBuffer = 0;
            {
                // For each line from 2 to imark, the recorded time is that of the last point that
                // directly follows a point labelled one lower. That is when the drawing moved on
                // to this line.
                for (int i = 2; i <= imark; i++)
                {// start data from 2, first data is mark line
                    for (int j = 1; j < PointLog.Count; j++)
                    {
                        if (PointLog[j - 1].number == (i - 1) && PointLog[j].number == i)
                        {
                            DataBuffer = PointLog[j].time;
                        }
                    }

                    // If no such transition is found, 0 is recorded for that line.
                    LineTimeRecord.Add(DataBuffer);
                    DataBuffer = 0;
                }

                // The boundaries split PointLog by time. For example, records [100, 250] label
                // time 50 as 1, time 180 as 2 and time 300 as 3. With no records, nearest-line
                // labels stay unchanged.
                for (int i = 0; LineTimeRecord.Count > 0 && i < LineTimeRecord.Count + 1; i++)
                {//i==0 : first line, i< linetimecount: the other line, i == totalcount : last line

                    if (i == 0)
                    {// first line
                        foreach (CommonExt.MultiPanelTest_VAR.PointData x in PointLog)
                        {
                            if (x.time < LineTimeRecord[i])
                            {
                                x.number = i + 1;
                            }
                        }
                    }
                    else if (i == LineTimeRecord.Count)
                    {// last line
                        foreach (CommonExt.MultiPanelTest_VAR.PointData x in PointLog)
                        {
                            if (x.time > LineTimeRecord[i - 1])
                            {
                                x.number = i + 1;
                            }
                        }
                    }
                    else
                    {// the other line
                        foreach (CommonExt.MultiPanelTest_VAR.PointData x in PointLog)
                        {
                            // Comparisons are strict, so a point whose time equals a boundary
                            // keeps its nearest-line label.
                            if (x.time > LineTimeRecord[i - 1] && x.time < LineTimeRecord[i])
                            {
                                x.number = i + 1;
                            }
                        }
                    }
                }
            }
        }
    }
}
