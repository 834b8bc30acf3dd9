/*
 * Renders a touch-panel test pattern into a new bitmap of szDrawPanelSize and returns it to the
 * caller. First it turns the panel's physical sizes (dPanelWidth, dPanelHeight, border, edge and
 * centre limits) into pixel scales, and stores the border and active-area sizes in
 * m_Panel_LocalVar.PanelTestTool_Var. Next it draws the grid: either a dashed grid over the whole
 * bitmap, or gray border bands with the grid inside them, chosen by bIsNewSunUpIndentation and
 * MachineName. Last it overlays the pattern's segments, or its points for CATNotify, in light
 * blue, with one mapping for MultiDisplay machines and another for all other machines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ThirdPartyTools;
using CommonExt;

namespace FuncMethodCmd
{
    public partial class PanelTestTool
    {
        /// <summary>
        /// The pattern is read as parallel lists StartX, StartY, EndX and EndY, indexed from 0 to
        /// iNumber.Count - 1, so each list must hold at least that many entries or the indexing
        /// throws. The grid size comes from iMax_X[0] and iMax_Y[0]. Every call writes fresh border
        /// and active-area values into m_Panel_LocalVar.PanelTestTool_Var before any drawing
        /// starts.
        /// </summary>
        public Bitmap GetPanelBitmap(Pattern_Format patternData)
        {
            // A new bitmap is made on every call, and the caller owns it once it is returned. Most
            // coordinate maps below scale by Width - 1 and Height - 1, so that the largest grid
            // index lands on the last pixel column or row and not one pixel past it.
            Bitmap myImage = new Bitmap(szDrawPanelSize.Width, szDrawPanelSize.Height);

            // Grid indices run from 0 to iMax, so each axis has iMax + 1 lines or points. For
            // example, iMax_X[0] = 10 gives 11 vertical lines, and index 10 maps to the right
            // edge. iMax_X[0] and iMax_Y[0] must be at least 1, because at 0 every division by
            // iTouch_Edge - 1 divides by zero, which in float math gives infinity or NaN and does
            // not throw.
            int iTouch_Edge_X = patternData.iMax_X[0] + 1;
            int iTouch_Edge_Y = patternData.iMax_Y[0] + 1;

            Graphics g;
            Pen pen;
            PointF StartPoint, EndPoint;
            // The Graphics is created before the try, so the finally block always has an instance
            // to dispose. Every draw call below writes into myImage through this object.
            g = Graphics.FromImage(myImage);
            try
            {
                StartPoint = new PointF(0, 0);
                EndPoint = new PointF(0, szDrawPanelSize.Height);

                // The dashed 2-px blue pen is used only for the grid lines. The overlay branches
                // replace it with light blue pens, and any segment whose branch picks no pen is
                // drawn with whichever pen was assigned last.
                pen = new Pen(Color.Blue, 2);//框框
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;//虛線
                pen.DashPattern = new float[] { 1.0F, 1.0F };

                // Pixels per panel unit times dEdgeLimit. For example, Height = 601, dPanelHeight
                // = 300 and dEdgeLimit = 3 give 600 / 300 × 3 = 6 px before doubling. The width
                // version uses the horizontal scale, so the two differ whenever the bitmap's
                // aspect ratio differs from the panel's.
                float dEdgePointHeightSize = (float)((szDrawPanelSize.Height - 1) / dPanelHeight * dEdgeLimit);
                float dEdgePointWidthSize = (float)((szDrawPanelSize.Width - 1) / dPanelWidth * dEdgeLimit);

                // The same scaling applied to dCenterLimit gives the marker size for interior
                // points and lines, while the dEdge sizes above are used for points and lines on
                // the outermost rows and columns.
                float dCenterPointHeightSize = (float)((szDrawPanelSize.Height - 1) / dPanelHeight * dCenterLimit);
                float dCenterPointWidthSize = (float)((szDrawPanelSize.Width - 1) / dPanelWidth * dCenterLimit);

                //繪製圓圈///////////////////////////////////////////////////////////////
                dEdgePointHeightSize *= 2;
                // Each size is doubled so it spans 2 × limit. These values are used as ellipse
                // diameters and as pen widths, and a pen straddles its line by half its width on
                // each side, so the drawn band reaches exactly one limit away from the centre
                // line. In the example above, 6 px becomes 12 px.
                dEdgePointWidthSize *= 2;

                dCenterPointHeightSize *= 2;
                dCenterPointWidthSize *= 2;

                /////////////////////////////////////
                double dDistance = Math.Sqrt(Math.Pow(dPanelWidth, 2) + Math.Pow(dPanelHeight, 2));

                // dRate is 2 × dCenterLimit as a fraction of the panel diagonal. For example, a
                // 300 × 400 panel has a diagonal of 500, so dCenterLimit = 5 gives dRate = 0.02.
                double dRate = dCenterLimit * 2 / dDistance;

                float dSameWidth = 0;

                // The bitmap's diagonal scaled by dRate gives the pen width for segments that are
                // neither horizontal nor vertical, so diagonal lines get a band of 2 ×
                // dCenterLimit measured along the diagonal. With a 601 × 801 bitmap the diagonal
                // is sqrt(600² + 800²) = 1000, and 1000 × 0.02 = 20 px.
                dSameWidth = (float)Math.Sqrt(Math.Pow(((szDrawPanelSize.Height - 1) * dRate), 2)
                          + Math.Pow(((szDrawPanelSize.Width - 1) * dRate), 2));
                /////////////////////////////////////////////////////////////////////////

                //掌上型//add 掌上形測試線段
                {
                    // The border thickness is converted to pixels and stored in m_Panel_LocalVar,
                    // so the value persists after the call. For example, Width = 801, dPanelWidth
                    // = 400 and deBorderWidth = 10 give dBorderX = 800 / 400 × 10 = 20 px.
                    m_Panel_LocalVar.PanelTestTool_Var.dBorderX = (szDrawPanelSize.Width - 1) / dPanelWidth
                * (double)deBorderWidth;

                    m_Panel_LocalVar.PanelTestTool_Var.dBorderY = (szDrawPanelSize.Height - 1) / dPanelHeight
                        * (double)deBorderHeight;

                    // The active-area width in pixels works out to Width - 1 - 2 × dBorderX. With
                    // the numbers above that is 2 × (400 - 20) = 760 px.
                    m_Panel_LocalVar.PanelTestTool_Var.dAA_Width = (szDrawPanelSize.Width - 1) / dPanelWidth
                         * (dPanelWidth - 2 * (double)deBorderWidth);

                    m_Panel_LocalVar.PanelTestTool_Var.dAA_Height = (szDrawPanelSize.Height - 1) / dPanelHeight
                        * (dPanelHeight - 2 * (double)deBorderHeight);

                    // Pixel spacing between adjacent grid indices inside the active area. For
                    // example, 760 px over iTouch_Edge_X - 1 = 10 steps gives dAA_X = 76 px. These
                    // spacings are used below to put interior rows and columns back onto the inner
                    // grid.
                    m_Panel_LocalVar.PanelTestTool_Var.dAA_X = (m_Panel_LocalVar.PanelTestTool_Var.dAA_Width)
                        / (double)(iTouch_Edge_X - 1);

                    m_Panel_LocalVar.PanelTestTool_Var.dAA_Y = (m_Panel_LocalVar.PanelTestTool_Var.dAA_Height)
                        / (double)(iTouch_Edge_Y - 1);

                    // A handheld machine without bIsNewSunUpIndentation gets a grid that spans the
                    // whole bitmap. Every other case, including any machine with
                    // bIsNewSunUpIndentation set, gets gray border bands with the grid drawn only
                    // inside them.
                    if (bIsNewSunUpIndentation == false && MachineName == Machine.Handheld)
                    {
                        #region
                        StartPoint = new PointF(0, 0);
                        EndPoint = new PointF(0, szDrawPanelSize.Height);

                        // The loop draws iTouch_Edge_X vertical lines. The X positions still
                        // advance while lines are suppressed, so the spacing does not depend on
                        // bIsTesting.
                        for (int i = 0; i < (int)iTouch_Edge_X; i++)
                        {
                            // While PanelTestTool_Var.bIsTesting is set, no grid lines are drawn,
                            // and only the pattern overlay later in the method appears on the
                            // bitmap.
                            if (!m_Panel_LocalVar.PanelTestTool_Var.bIsTesting)
                            {
                                g.DrawLine(pen, StartPoint, EndPoint);
                            }

                            // The spacing is (Width - 1) / (iTouch_Edge_X - 1), so the first line
                            // sits at X = 0 and the last at Width - 1. With Width = 801 and 11
                            // lines, the lines fall at 0, 80, 160 and so on up to 800.
                            StartPoint.X += (szDrawPanelSize.Width - 1f) / (iTouch_Edge_X - 1f);
                            EndPoint.X += (szDrawPanelSize.Width - 1f) / (iTouch_Edge_X - 1f);
                        }

                        // Horizontal lines restart at the top and span the full width, with
                        // vertical spacing (Height - 1) / (iTouch_Edge_Y - 1).
                        StartPoint = new PointF(0, 0);
                        EndPoint = new PointF(szDrawPanelSize.Width, 0);

                        for (int j = 0; j < (int)iTouch_Edge_Y; j++)
                        {
                            if (!m_Panel_LocalVar.PanelTestTool_Var.bIsTesting)
                            {
                                g.DrawLine(pen, StartPoint, EndPoint);
                            }

                            StartPoint.Y += (szDrawPanelSize.Height - 1f) / (iTouch_Edge_Y - 1f);
                            EndPoint.Y += (szDrawPanelSize.Height - 1f) / (iTouch_Edge_Y - 1f);
                        }
                        #endregion
                    }
                    else
                    {
                        #region 主動式
                        // The border bands are painted before the grid, so the dashed lines drawn
                        // afterwards lie on top of the gray.
                        SolidBrush myBrush = new SolidBrush(Color.Gray);

                        // Four bands are painted in order: left, right, top and bottom. Each is
                        // dBorderX or dBorderY thick, and the corner squares are covered by both a
                        // side band and a top or bottom band.
                        g.FillRectangle(myBrush, 0,
                        0, (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX, szDrawPanelSize.Height);

                        g.FillRectangle(myBrush, szDrawPanelSize.Width -
                        (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX,
                        0, (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX, szDrawPanelSize.Height);

                        g.FillRectangle(myBrush, 0, 0, szDrawPanelSize.Width,
                            (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY);

                        g.FillRectangle(myBrush, 0,
                            szDrawPanelSize.Height - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY,
                        szDrawPanelSize.Width, (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY);

                        // The inner grid starts at the inner corner of the border (dBorderX,
                        // dBorderY), and each vertical line runs from the top band's inner edge to
                        // the bottom band's inner edge.
                        StartPoint = new PointF((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX,
                            (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY);

                        EndPoint = new PointF((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX,
                        szDrawPanelSize.Height - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY);

                        for (int i = 0; i < (int)iTouch_Edge_X; i++)
                        {

                            if (!m_Panel_LocalVar.PanelTestTool_Var.bIsTesting)
                            {
                                g.DrawLine(pen, StartPoint, EndPoint);
                            }

                            // The step is (Width - 1 - 2 × dBorderX) / (iTouch_Edge_X - 1), which
                            // is dAA_X in float. With the earlier numbers the step is 760 / 10 =
                            // 76, so the lines run from X = 20 to X = 780, which is Width - 1 -
                            // dBorderX.
                            StartPoint.X += (szDrawPanelSize.Width - 1 - (float)
                            m_Panel_LocalVar.PanelTestTool_Var.dBorderX * 2) / (iTouch_Edge_X - 1);

                            EndPoint.X += (szDrawPanelSize.Width - 1 - (float)
                            m_Panel_LocalVar.PanelTestTool_Var.dBorderX * 2) / (iTouch_Edge_X - 1);
                        }

                        // Horizontal inner lines span from the left band's inner edge to the right
                        // band's inner edge and step by the active-area height divided by
                        // iTouch_Edge_Y - 1.
                        StartPoint = new PointF((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX,
                            (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY);

                        EndPoint = new PointF(szDrawPanelSize.Width - (float)
                        m_Panel_LocalVar.PanelTestTool_Var.dBorderX, (float)
                        m_Panel_LocalVar.PanelTestTool_Var.dBorderY);

                        for (int j = 0; j < (int)iTouch_Edge_Y; j++)
                        {
                            if (!m_Panel_LocalVar.PanelTestTool_Var.bIsTesting)
                            {
                                g.DrawLine(pen, StartPoint, EndPoint);
                            }

                            StartPoint.Y += (szDrawPanelSize.Height - 1 - (float)
                            m_Panel_LocalVar.PanelTestTool_Var.dBorderY * 2) / (iTouch_Edge_Y - 1);

                            EndPoint.Y += (szDrawPanelSize.Height - 1 - (float)
                            m_Panel_LocalVar.PanelTestTool_Var.dBorderY * 2) / (iTouch_Edge_Y - 1);
                        }
                        #endregion
                    }

                    // On MultiDisplay the overlay is fitted to the border. Segment ends that fall
                    // inside a border band are moved into the middle of that band or pulled back
                    // to the active area, and interior rows and columns are placed on the inner
                    // grid. The border and dAA values computed above are used only on this path.
                    if (MachineName == Machine.MultiDisplay)//繪製接觸線段
                    {
                        if ((patternData.PatternStyle != Pattern_Style.CATNotify))
                        {
                            // This 8-px pen is the starting pen for the segment loop and the only
                            // pen the EN_Pattern loop ever uses.
                            pen = new Pen(Color.LightBlue, 8);

                            if (patternData.PatternStyle != Pattern_Style.EN_Pattern)
                            {
                                // The pen is declared outside the loop, so a segment whose
                                // adjustments assign no pen is drawn with the pen left by the
                                // previous segment, or with the 8-px pen if it is the first.
                                for (int i = 0; i < patternData.iNumber.Count; i++)
                                {
                                    // Grid indices map linearly onto the full bitmap: pixel =
                                    // index / (iTouch_Edge - 1) × (size - 1). For example, StartX
                                    // = 5 with 11 columns and Width = 801 gives 5 / 10 × 800 =
                                    // 400.
                                    StartPoint = new PointF(
                                    (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f)) * (szDrawPanelSize.Width - 1),
                                    (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f)) * (szDrawPanelSize.Height - 1));

                                    EndPoint = new PointF(
                                    (float)((float)patternData.EndX[i] / (iTouch_Edge_X - 1f)) * (szDrawPanelSize.Width - 1),
                                    (float)((float)patternData.EndY[i] / (iTouch_Edge_Y - 1f)) * (szDrawPanelSize.Height - 1));

                                    // This block handles a start point that falls inside the left
                                    // or right border band. Only index 0 or the last index can map
                                    // into the band, because any other index maps at least one
                                    // full grid step from the edge.
                                    if ((StartPoint.X < m_Panel_LocalVar.PanelTestTool_Var.dBorderX) ||
                                    (StartPoint.X > (szDrawPanelSize.Width - m_Panel_LocalVar.PanelTestTool_Var.dBorderX)))
                                    {
                                        // A start point that is also on the top or bottom row lies
                                        // in a corner region of the border.
                                        if ((patternData.StartY[i] == 0) || (patternData.StartY[i] == iTouch_Edge_Y - 1))
                                        {
                                            // A horizontal segment along an outer row is moved
                                            // vertically into the middle of the top or bottom band
                                            // and drawn with the edge-sized pen.
                                            if (StartPoint.Y == EndPoint.Y)
                                            {
                                                if (StartPoint.Y > EndPoint.Y)
                                                {
                                                    StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                    EndPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                }
                                                else if (StartPoint.Y < EndPoint.Y)
                                                {
                                                    StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                    EndPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                }
                                                else if (StartPoint.Y == EndPoint.Y && StartPoint.Y == 0)
                                                {
                                                    StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                    EndPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                }
                                                else
                                                {
                                                    StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                    EndPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                }

                                                pen = new Pen(Color.LightBlue, dEdgePointHeightSize);
                                            }
                                            else
                                            {
                                                // If the start is right of the end, the start moves
                                                // left and the end moves right. Either way both ends
                                                // move toward each other, which shortens the segment
                                                // by dBorderX at each end.
                                                if (StartPoint.X > EndPoint.X)
                                                {
                                                    StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                                    EndPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                                }
                                                else if (StartPoint.X < EndPoint.X)
                                                {
                                                    StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                                    EndPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                                }

                                                pen = new Pen(Color.LightBlue, dSameWidth);
                                            }
                                        }
                                        else if (StartPoint.Y == EndPoint.Y)
                                        {
                                            if (StartPoint.X > EndPoint.X)
                                            {
                                                StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                                EndPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                            }
                                            else if (StartPoint.X < EndPoint.X)
                                            {
                                                StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                                EndPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                            }

                                            // The += expression subtracts the current Y, so it
                                            // works as a plain assignment: Y = dBorderY + dAA_Y ×
                                            // row index. For example, row 3 with dBorderY = 20 and
                                            // dAA_Y = 56 gives Y = 20 + 168 = 188.
                                            StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_Y * (float)patternData.StartY[i]
                                            + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY - StartPoint.Y;

                                            EndPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_Y * (float)patternData.EndY[i]
                                            + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY - EndPoint.Y;

                                            // Interior horizontal lines use the centre-limit
                                            // height as their pen width.
                                            pen = new Pen(Color.LightBlue, dCenterPointHeightSize);
                                        }
                                    }

                                    // This is the same logic with the axes swapped, for the top
                                    // and bottom bands. It tests the StartPoint already changed by
                                    // the block above, so a corner start that was moved there may
                                    // or may not still fall in a band here, and any pen set here
                                    // replaces the one chosen above.
                                    if ((StartPoint.Y < m_Panel_LocalVar.PanelTestTool_Var.dBorderY) ||
                                        (StartPoint.Y > (szDrawPanelSize.Height - m_Panel_LocalVar.PanelTestTool_Var.dBorderY)))
                                    {
                                        if ((patternData.StartX[i] == 0) || (patternData.StartX[i] == iTouch_Edge_X - 1))
                                        {
                                            // A vertical segment along the first or last column is
                                            // moved horizontally into the middle of the left or
                                            // right band and drawn with the edge-sized pen.
                                            if (StartPoint.X == EndPoint.X)
                                            {
                                                if (StartPoint.X > EndPoint.X)
                                                {
                                                    StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                    EndPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                }
                                                else if (StartPoint.X < EndPoint.X)
                                                {
                                                    StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                    EndPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                }
                                                else if (StartPoint.X == EndPoint.X && StartPoint.X == 0)
                                                {
                                                    StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                    EndPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                }
                                                else
                                                {
                                                    StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                    EndPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                }

                                                pen = new Pen(Color.LightBlue, dEdgePointWidthSize);
                                            }
                                            else
                                            {
                                                if (StartPoint.Y > EndPoint.Y)
                                                {
                                                    StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                                    EndPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                                }
                                                else if (StartPoint.Y < EndPoint.Y)
                                                {
                                                    StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                                    EndPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                                }
                                            }
                                        }
                                        else if (StartPoint.X == EndPoint.X)
                                        {
                                            if (StartPoint.Y > EndPoint.Y)
                                            {
                                                StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                                EndPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                            }
                                            else if (StartPoint.Y < EndPoint.Y)
                                            {
                                                StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                                EndPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                            }

                                            // This works as an assignment: X = dBorderX + dAA_X ×
                                            // column index. For example, column 5 with dBorderX =
                                            // 20 and dAA_X = 76 gives X = 400.
                                            StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_X * (float)patternData.StartX[i]
                                            + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX - StartPoint.X;

                                            EndPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_X * (float)patternData.EndX[i]
                                            + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX - EndPoint.X;

                                            pen = new Pen(Color.LightBlue, dCenterPointWidthSize);
                                        }
                                    }

                                    // The segment is drawn whether or not any adjustment above
                                    // applied, and segments entirely inside the active area keep
                                    // their plain grid mapping.
                                    g.DrawLine(pen, StartPoint, EndPoint);
                                }
                            }
                            else//繪製EN_The_Pattern
                            {
                                // EN_Pattern indices address cells rather than grid lines. There
                                // are iTouch_Edge - 2 cells per axis, and index k maps to the
                                // centre of cell k (counting from 1): (2k - 1) / (2 × cells) ×
                                // (size - 1). With 10 cells, k = 1 maps to 0.05 of the size and k
                                // = 10 to 0.95.
                                for (int i = 0; i < patternData.iNumber.Count; i++)
                                {
                                    StartPoint = new PointF(
                                        (float)(((2 * patternData.StartX[i] - 1) / ((float)(iTouch_Edge_X - 2) * 2)))
                                        * (szDrawPanelSize.Width - 1),
                                        (float)(((2 * patternData.StartY[i] - 1) / ((float)(iTouch_Edge_Y - 2) * 2)))
                                        * (szDrawPanelSize.Height - 1));

                                    EndPoint = new PointF(
                                        (float)(((2 * patternData.EndX[i] - 1) / ((float)(iTouch_Edge_X - 2) * 2)))
                                        * (szDrawPanelSize.Width - 1),
                                        (float)(((2 * patternData.EndY[i] - 1) / ((float)(iTouch_Edge_Y - 2) * 2)))
                                        * (szDrawPanelSize.Height - 1));

                                    g.DrawLine(pen, StartPoint, EndPoint);
                                }
                            }
                        }
                        else//CATNotify
                        {
                            // For CATNotify only start points are drawn, each as a filled circle,
                            // and EndX and EndY are not read on this path.
                            for (int i = 0; i < patternData.iNumber.Count; i++)
                            {
                                StartPoint = new PointF(
                                   (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f)) * (szDrawPanelSize.Width - 1),
                                   (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f)) * (szDrawPanelSize.Height - 1));

                                // A start point in one of the four corners is moved diagonally by
                                // half the border on each axis, so it sits at the centre of that
                                // corner square, e.g. (10, 10) for 20-px borders.
                                if (patternData.StartX[i] == 0 && patternData.StartY[i] == 0)
                                {
                                    StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }
                                else if (patternData.StartX[i] == 0 && patternData.StartY[i] == (iTouch_Edge_Y - 1))
                                {
                                    StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }
                                else if (patternData.StartX[i] == (iTouch_Edge_X - 1) && patternData.StartY[i] == 0)
                                {
                                    StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }
                                else if (patternData.StartX[i] == (iTouch_Edge_X - 1) && patternData.StartY[i] == (iTouch_Edge_Y - 1))
                                {
                                    StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }
                                else
                                {
                                    // A point on one outer edge but not a corner is moved half a
                                    // border inward on that edge's axis only, which centres it in
                                    // the band across the band's thickness.
                                    if (patternData.StartX[i] == 0)
                                    {
                                        StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    }

                                    if (patternData.StartX[i] == (iTouch_Edge_X - 1))
                                    {
                                        StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    }

                                    if (patternData.StartY[i] == 0)
                                    {
                                        StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                    }

                                    if (patternData.StartY[i] == (iTouch_Edge_Y - 1))
                                    {
                                        StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                    }
                                }

                                // Interior rows are placed on the inner grid with Y = dBorderY +
                                // dAA_Y × StartY. The expression works as an assignment, so it
                                // replaces any earlier Y value.
                                if (patternData.StartY[i] > 0 && patternData.StartY[i] < (iTouch_Edge_Y - 1))
                                {
                                    StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_Y * (float)patternData.StartY[i]
                                    + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY - StartPoint.Y;
                                }

                                // Interior columns are placed the same way: X = dBorderX + dAA_X ×
                                // StartX.
                                if (patternData.StartX[i] > 0 && patternData.StartX[i] < (iTouch_Edge_X - 1))
                                {
                                    StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_X * (float)patternData.StartX[i]
                                    + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX - StartPoint.X;
                                }

                                // Points on any outer row or column use the edge-limit diameters,
                                // and all others use the centre-limit diameters. The ellipse box
                                // is offset by half its size, so the circle is centred on
                                // StartPoint.
                                if ((patternData.StartX[i] == 0) || (patternData.StartX[i] == (iTouch_Edge_X - 1)) ||
                                (patternData.StartY[i] == 0) || (patternData.StartY[i] == (iTouch_Edge_Y - 1)))
                                {
                                    g.FillEllipse(Brushes.LightBlue, StartPoint.X - dEdgePointWidthSize / 2,
                                    StartPoint.Y - dEdgePointHeightSize / 2, dEdgePointWidthSize, dEdgePointHeightSize);
                                }
                                else
                                {
                                    g.FillEllipse(Brushes.LightBlue, StartPoint.X - dCenterPointWidthSize / 2,
                                    StartPoint.Y - dCenterPointHeightSize / 2, dCenterPointWidthSize, dCenterPointHeightSize);
                                }
                            }
                        }
                    }
                    else
                    {
                        // From here on (every machine except MultiDisplay) the overlay uses either
                        // the plain grid mapping or, when _isLoadDPSGolden is set, the linear map
                        // built from the _dLeftTopX and _dRightTopX range and the _dRightTopY and
                        // _dRightDownY range.
                        CommonExt.PanelTest_Var panelTest_Var = m_Panel_LocalVar.PanelTestTool_Var;

                        // In this branch the border pixels are scaled by the full Width and Height
                        // rather than Width - 1. For example, 801 / 400 × 10 gives 20.025, not 20.
                        panelTest_Var.dBorderX = szDrawPanelSize.Width / (double)dPanelWidth
                        * (double)deBorderWidth;

                        panelTest_Var.dBorderY = szDrawPanelSize.Height / (double)dPanelHeight
                            * (double)deBorderHeight;

                        //找出比例
                        double dWith = (double)(szDrawPanelSize.Width - 1) / (double)(_dRightTopX - _dLeftTopX);
                        // dWith and dHeight are pixels per unit of the range from the left-top to
                        // the right-top X and from the right-top to the right-down Y. For example,
                        // a span of 400 units across Width = 801 gives 2 px per unit.
                        double dHeight = (double)(szDrawPanelSize.Height - 1) / (double)(_dRightDownY - _dRightTopY);

                        if ((patternData.PatternStyle != Pattern_Style.CATNotify))
                        {
                            // This 8-px pen is the starting pen for the loop. The circle and line
                            // branches below set their own pen before every draw.
                            pen = new Pen(Color.LightBlue, 8);

                            for (int i = 0; i < patternData.iNumber.Count; i++)
                            {

                                // When isDrawingCircle is set, each start and end pair defines an
                                // ellipse drawn with a thin 3-px outline instead of a line.
                                if (patternData.isDrawingCircle)//add 渲染畫圓要特別
                                {
                                    pen = new Pen(Color.LightBlue, 3);

                                    // This mapping scales by the full Width and Height, and the Y
                                    // value is shifted up one pixel after scaling. It is not the
                                    // Width - 1 mapping used elsewhere.
                                    StartPoint = new PointF(
                                 (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f)) * szDrawPanelSize.Width,
                                 (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f)) * szDrawPanelSize.Height - 1);

                                    EndPoint = new PointF(
                                (float)((float)patternData.EndX[i] / (iTouch_Edge_X - 1f)) * szDrawPanelSize.Width,
                                (float)((float)patternData.EndY[i] / (iTouch_Edge_Y - 1f)) * szDrawPanelSize.Height - 1);

                                    // dw and dh are the absolute spans between the two mapped
                                    // points, so the order of start and end does not affect the
                                    // ellipse's size.
                                    float dw = Math.Abs(StartPoint.X - EndPoint.X);
                                    float dh = Math.Abs(StartPoint.Y - EndPoint.Y);

                                    // X and Y are truncated to whole pixels before half the span
                                    // is added. The ellipse box's left edge becomes
                                    // (int)StartPoint.X, so the box extends rightward from the
                                    // start point.
                                    float px = (int)(StartPoint.X) + dw / 2;
                                    float py = (int)(StartPoint.Y) + dh / 2;

                                    double dRadiusW, dRadiusH;

                                    // SettingVar.dWidth / Width × dw converts the pixel span into
                                    // the setting's units, giving dRadiusW.
                                    dRadiusW = m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dWidth / szDrawPanelSize.Width * dw;

                                    // Converting back through Height and SettingVar.dHeight gives
                                    // the height in pixels. For example, SettingVar 400 × 300,
                                    // bitmap 800 × 600 and dw = 200 give dRadiusW = 100 and
                                    // dRadiusH = 100 × 600 / 300 = 200, which matches dw, so the
                                    // result is a circle.
                                    dRadiusH = dRadiusW * szDrawPanelSize.Height / m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dHeight;

                                    // The ellipse is dw wide and dRadiusH tall. Its vertical
                                    // centre is py, which is truncated StartPoint.Y plus half of
                                    // dh.
                                    g.DrawEllipse(pen, px - dw / 2, py - (float)dRadiusH / 2, dw, (float)dRadiusH);
                                }
                                else if (bIsNewSunUpIndentation == false)
                                {
                                    // The pen width follows the segment's direction. Vertical
                                    // lines use the width-based limits and horizontal lines use
                                    // the height-based ones, with the edge size on outer columns
                                    // or rows and the centre size elsewhere.
                                    if (patternData.StartX[i] == patternData.EndX[i])
                                    {
                                        if ((patternData.StartX[i] == 0) || (patternData.StartX[i] == (iTouch_Edge_X - 1)))
                                        {
                                            pen = new Pen(Color.LightBlue, dEdgePointWidthSize);
                                        }
                                        else
                                        {
                                            pen = new Pen(Color.LightBlue, dCenterPointWidthSize);
                                        }
                                    }
                                    else if (patternData.StartY[i] == patternData.EndY[i])
                                    {
                                        if ((patternData.StartY[i] == 0) || (patternData.StartY[i] == (iTouch_Edge_Y - 1)))
                                        {
                                            pen = new Pen(Color.LightBlue, dEdgePointHeightSize);
                                        }
                                        else
                                        {
                                            pen = new Pen(Color.LightBlue, dCenterPointHeightSize);
                                        }
                                    }
                                    else
                                    {
                                        // A segment that is neither vertical nor horizontal uses
                                        // the diagonal width dSameWidth.
                                        pen = new Pen(Color.LightBlue, dSameWidth);

                                        // Round caps and joins make the ends of these thick
                                        // diagonal strokes rounded rather than square.
                                        pen.SetLineCap(System.Drawing.Drawing2D.LineCap.Round,
                                        System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.DashCap.Flat);

                                        pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                                    }

                                    // Without golden data the plain grid mapping is used, so index
                                    // 0 maps to 0 and the last index maps to Width - 1.
                                    if (!_isLoadDPSGolden)
                                    {
                                        StartPoint = new PointF(
                                                (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f))
                                        * (szDrawPanelSize.Width - 1),
                                                (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f))
                                        * (szDrawPanelSize.Height - 1));

                                        EndPoint = new PointF(
                                                (float)((float)patternData.EndX[i] / (iTouch_Edge_X - 1f))
                                        * (szDrawPanelSize.Width - 1),
                                                (float)((float)patternData.EndY[i] / (iTouch_Edge_Y - 1f))
                                        * (szDrawPanelSize.Height - 1));
                                    }
                                    else
                                    {
                                        // With golden data the raw StartX and StartY values are
                                        // treated as coordinates in the golden range, offset by
                                        // dLeftTopX and dLeftTopY and then scaled. For example, a
                                        // value of 150 with a left-top of 50 and dWith = 2 maps to
                                        // 200 px.
                                        StartPoint = new PointF(
                                                ((float)patternData.StartX[i] - (float)dLeftTopX)
                                        * (float)dWith,
                                                ((float)patternData.StartY[i] - (float)dLeftTopY)
                                        * (float)dHeight);

                                        EndPoint = new PointF(
                                                ((float)patternData.EndX[i] - (float)dLeftTopX)
                                        * (float)dWith,
                                                ((float)patternData.EndY[i] - (float)dLeftTopY)
                                        * (float)dHeight);
                                    }
                                    g.DrawLine(pen, StartPoint, EndPoint);
                                }
                                else
                                {
                                    // When bIsNewSunUpIndentation is set, the points are mapped
                                    // first and the pen is chosen afterwards. Each end is then
                                    // fitted into a band that leaves half a border at each side of
                                    // the bitmap.
                                    if (!_isLoadDPSGolden)
                                    {
                                        StartPoint = new PointF(
                                                (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f))
                                        * (szDrawPanelSize.Width - 1),
                                                (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f))
                                        * (szDrawPanelSize.Height - 1));

                                        EndPoint = new PointF(
                                                (float)((float)patternData.EndX[i] / (iTouch_Edge_X - 1f))
                                        * (szDrawPanelSize.Width - 1),
                                                (float)((float)patternData.EndY[i] / (iTouch_Edge_Y - 1f))
                                        * (szDrawPanelSize.Height - 1));
                                    }
                                    else
                                    {
                                        StartPoint = new PointF(
                                                ((float)patternData.StartX[i] - (float)dLeftTopX)
                                        * (float)dWith,
                                                ((float)patternData.StartY[i] - (float)dLeftTopY)
                                        * (float)dHeight);

                                        EndPoint = new PointF(
                                                ((float)patternData.EndX[i] - (float)dLeftTopX)
                                        * (float)dWith,
                                                ((float)patternData.EndY[i] - (float)dLeftTopY)
                                        * (float)dHeight);
                                    }

                                    // The pen is chosen by the same rules as the branch above.
                                    if (patternData.StartX[i] == patternData.EndX[i])
                                    {
                                        if ((patternData.StartX[i] == 0) || (patternData.StartX[i] == (iTouch_Edge_X - 1)))
                                        {
                                            pen = new Pen(Color.LightBlue, dEdgePointWidthSize);
                                        }
                                        else
                                        {
                                            pen = new Pen(Color.LightBlue, dCenterPointWidthSize);
                                        }
                                    }
                                    else if (patternData.StartY[i] == patternData.EndY[i])
                                    {
                                        if ((patternData.StartY[i] == 0) || (patternData.StartY[i] == (iTouch_Edge_Y - 1)))
                                        {
                                            pen = new Pen(Color.LightBlue, dEdgePointHeightSize);
                                        }
                                        else
                                        {
                                            pen = new Pen(Color.LightBlue, dCenterPointHeightSize);
                                        }
                                    }
                                    else
                                    {
                                        pen = new Pen(Color.LightBlue, dSameWidth);

                                        pen.SetLineCap(System.Drawing.Drawing2D.LineCap.Round,
                                        System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.DashCap.Flat);

                                        pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                                    }

                                    // Ends on an outer index move half a border inward, so with
                                    // Width = 801 and dBorderX = 20, column 0 lands at X = 10 and
                                    // the last column at 790.
                                    if (patternData.StartX[i] == 0)
                                    {
                                        StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    }

                                    if (patternData.StartX[i] == (iTouch_Edge_X - 1))
                                    {
                                        StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    }

                                    if (patternData.StartY[i] == 0)
                                    {
                                        StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                    }

                                    if (patternData.StartY[i] == (iTouch_Edge_Y - 1))
                                    {
                                        StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                    }

                                    // Interior indices are rescaled over (size - 1 - border) and
                                    // shifted by half a border. The expression works as an
                                    // assignment, so it replaces the golden or grid mapping
                                    // computed above. For example, StartX = 5 of 10 gives 5 / 10 ×
                                    // 780 + 10 = 400, and the columns are spaced evenly 78 px
                                    // apart from 10 to 790.
                                    if (patternData.StartY[i] > 0 && patternData.StartY[i] < (iTouch_Edge_Y - 1))
                                    {
                                        StartPoint.Y += (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f))
                                     * (szDrawPanelSize.Height - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY)
                                     - StartPoint.Y;

                                        StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                    }

                                    if (patternData.StartX[i] > 0 && patternData.StartX[i] < (iTouch_Edge_X - 1))
                                    {
                                        StartPoint.X += (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f))
                                    * (szDrawPanelSize.Width - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX)
                                    - StartPoint.X;

                                        StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    }

                                    // End points are fitted with the same edge shifts and interior
                                    // rescaling as start points, so both ends of a segment use the
                                    // same inset layout.
                                    if (patternData.EndX[i] == 0)
                                    {
                                        EndPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    }

                                    if (patternData.EndX[i] == (iTouch_Edge_X - 1))
                                    {
                                        EndPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    }

                                    if (patternData.EndY[i] == 0)
                                    {
                                        EndPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                    }

                                    if (patternData.EndY[i] == (iTouch_Edge_Y - 1))
                                    {
                                        EndPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                    }

                                    if (patternData.EndY[i] > 0 && patternData.EndY[i] < (iTouch_Edge_Y - 1))
                                    {
                                        EndPoint.Y += (float)((float)patternData.EndY[i] / (iTouch_Edge_Y - 1f))
                                     * (szDrawPanelSize.Height - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY)
                                     - EndPoint.Y;

                                        EndPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                    }

                                    if (patternData.EndX[i] > 0 && patternData.EndX[i] < (iTouch_Edge_X - 1))
                                    {
                                        EndPoint.X += (float)((float)patternData.EndX[i] / (iTouch_Edge_X - 1f))
                                        * (szDrawPanelSize.Width - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX)
                                        - EndPoint.X;

                                        EndPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                    }
                                    // Every segment in this branch is drawn, whichever of the edge
                                    // or interior rules applied to its ends.
                                    g.DrawLine(pen, StartPoint, EndPoint);
                                }
                            }
                        }
                        else if (bIsNewSunUpIndentation == false)
                        {
                            float cx = 10;
                            float cy = 10;
                            cx = (float)((decimal)dCenterLimit * (szDrawPanelSize.Width / Convert.ToDecimal(_dPanelWidth)));
                            cy = (float)((decimal)dCenterLimit * (szDrawPanelSize.Height / Convert.ToDecimal(_dPanelHeight)));

                            cx *= 2;
                            cy *= 2;

                            pen = new Pen(Color.LightBlue, 8);

                            // Without bIsNewSunUpIndentation each start point is drawn as a circle
                            // at its mapped position, without any border inset.
                            for (int i = 0; i < patternData.iNumber.Count; i++)
                            {
                                if (!_isLoadDPSGolden)
                                {
                                    StartPoint = new PointF(
                                            (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f))
                                    * (szDrawPanelSize.Width - 1),
                                            (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f))
                                    * (szDrawPanelSize.Height - 1));
                                }
                                else
                                {
                                    // The golden mapping here reads _dLeftTopX and _dLeftTopY,
                                    // offsetting the raw value before scaling by dWith and
                                    // dHeight.
                                    StartPoint = new PointF(
                                            ((float)patternData.StartX[i] - (float)_dLeftTopX)
                                    * (float)dWith,
                                            ((float)patternData.StartY[i] - (float)_dLeftTopY)
                                    * (float)dHeight);
                                }

                                // Points on an outer row or column use the edge-limit diameters,
                                // and all others use the centre-limit diameters, with each circle
                                // centred on StartPoint.
                                if ((patternData.StartX[i] == 0) || (patternData.StartX[i] == (iTouch_Edge_X - 1)) ||
                                (patternData.StartY[i] == 0) || (patternData.StartY[i] == (iTouch_Edge_Y - 1)))
                                {
                                    g.FillEllipse(Brushes.LightBlue, StartPoint.X - dEdgePointWidthSize / 2,
                                    StartPoint.Y - dEdgePointHeightSize / 2, dEdgePointWidthSize, dEdgePointHeightSize);
                                }
                                else
                                {
                                    g.FillEllipse(Brushes.LightBlue, StartPoint.X - dCenterPointWidthSize / 2,
                                    StartPoint.Y - dCenterPointHeightSize / 2, dCenterPointWidthSize, dCenterPointHeightSize);
                                }
                            }
                        }
                        else
                        {
                            // When bIsNewSunUpIndentation is set, each start point is fitted into
                            // the inset layout before it is drawn, so outer points sit half a
                            // border from the edge and interior points are spaced evenly between
                            // them.
                            for (int i = 0; i < patternData.iNumber.Count; i++)
                            {
                                if (!_isLoadDPSGolden)
                                {
                                    StartPoint = new PointF(
                                            (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f))
                                    * (szDrawPanelSize.Width - 1),
                                            (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f))
                                    * (szDrawPanelSize.Height - 1));
                                }
                                else
                                {
                                    StartPoint = new PointF(
                                            ((float)patternData.StartX[i] - (float)_dLeftTopX)
                                    * (float)dWith,
                                            ((float)patternData.StartY[i] - (float)_dLeftTopY)
                                    * (float)dHeight);
                                }

                                // Outer indices shift half a border inward on their own axis, and
                                // a corner index shifts on both axes.
                                if (patternData.StartX[i] == 0)
                                {
                                    StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                }

                                if (patternData.StartX[i] == (iTouch_Edge_X - 1))
                                {
                                    StartPoint.X -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                }

                                if (patternData.StartY[i] == 0)
                                {
                                    StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }

                                if (patternData.StartY[i] == (iTouch_Edge_Y - 1))
                                {
                                    StartPoint.Y -= (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }

                                // Interior rows are rescaled over (Height - 1 - dBorderY) plus
                                // half a border. The expression works as an assignment, so it
                                // replaces the grid or golden mapping.
                                if (patternData.StartY[i] > 0 && patternData.StartY[i] < (iTouch_Edge_Y - 1))
                                {
                                    StartPoint.Y += (float)((float)patternData.StartY[i] / (iTouch_Edge_Y - 1f))
                                 * (szDrawPanelSize.Height - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY)
                                 - StartPoint.Y;

                                    StartPoint.Y += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }

                                if (patternData.StartX[i] > 0 && patternData.StartX[i] < (iTouch_Edge_X - 1))
                                {
                                    StartPoint.X += (float)((float)patternData.StartX[i] / (iTouch_Edge_X - 1f))
                                * (szDrawPanelSize.Width - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX)
                                - StartPoint.X;

                                    StartPoint.X += (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                }

                                // The choice between edge and centre size depends only on the grid
                                // index, not on the position after adjustment.
                                if ((patternData.StartX[i] == 0) || (patternData.StartX[i] == (iTouch_Edge_X - 1)) ||
                                (patternData.StartY[i] == 0) || (patternData.StartY[i] == (iTouch_Edge_Y - 1)))
                                {
                                    g.FillEllipse(Brushes.LightBlue, StartPoint.X - dEdgePointWidthSize / 2,
                                    StartPoint.Y - dEdgePointHeightSize / 2, dEdgePointWidthSize, dEdgePointHeightSize);
                                }
                                else
                                {
                                    g.FillEllipse(Brushes.LightBlue, StartPoint.X - dCenterPointWidthSize / 2,
                                    StartPoint.Y - dCenterPointHeightSize / 2, dCenterPointWidthSize, dCenterPointHeightSize);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The Graphics is disposed even if drawing throws. Once it is disposed, myImage
                // holds everything drawn so far.
                g.Dispose();
            }

            // The Bitmap is not disposed here, so the caller must dispose it once it is no longer
            // needed.
            return myImage;
        }
    }
}
