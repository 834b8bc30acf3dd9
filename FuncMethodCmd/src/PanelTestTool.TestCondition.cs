/*
 * Turns a pattern given as grid indices into two things: a preview bitmap with a dashed blue grid
 * and red markers, and paired start and end coordinate lists in IC resolution units kept under
 * m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar. InitialTestCondition maps the indices onto
 * the IC range and then moves them by the panel border according to MachineName, PatternStyle and
 * bIsNewSunUpIndentation. InitialTestConditionFromDPSFile instead maps raw coordinates linearly
 * through the _dLeftTopX, _dRightTopX, _dLeftTopY and _dRightDownY fields. Both clear the two
 * lists, recompute the shared border and active-area fields, append one pair per pattern entry and
 * then pad the lists with 65535 pairs. GenDPSFIle stands apart and serializes a list of points to
 * a sectioned text file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.IO;
using ThirdPartyTools;

namespace FuncMethodCmd
{
    /// <summary>
    /// PanelTestTool
    /// </summary>
    public partial class PanelTestTool
    {
        #region function area
        #region 取得背景影像(BackGroundImage)
        /// <summary>
        /// 取得背景影像
        /// </summary>
        /// <param name="patternData"></param>
        /// <returns></returns>
        public Bitmap GetBackGroundImage(CommonExt.Pattern_Format patternData)
        {
            #region 設定變數參數
            // iMax_X[0] and iMax_Y[0] hold the largest grid index, so adding 1 gives the number of
            // grid lines. For example, an iMax_X[0] of 2 gives 3 vertical lines. Only element 0 is
            // read. The spacing divisions below use (count - 1), so they need an iMax value of at
            // least 1; a value of 0 makes the float divisor zero.
            int iMaxPatternX = patternData.iMax_X[0] + 1;
            int iMaxPatternY = patternData.iMax_Y[0] + 1;
            // The grid starts at the bitmap's top-left corner (0,0). The first vertical and first
            // horizontal line are drawn exactly on the left and top edges.
            int headerX = 0; //new position header X 
            int headerY = 0; //begin position header Y
            #endregion

            #region 創建背景影像(Bitmap)
            //New A Bitmap
            Bitmap DrawBackGroundImage = new Bitmap(szDrawPanelSize.Width, szDrawPanelSize.Height);
            // The using block disposes only the Graphics. The bitmap itself is returned
            // undisposed, so the caller owns it and must release it.
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(DrawBackGroundImage))
            {
                // A new Bitmap starts fully transparent. Clearing to white gives the grid and
                // markers an opaque background.
                g.Clear(Color.White);
                #region 繪製藍色格狀線
                #region 設定畫筆顏色
                //設定起始為header X , header Y
                PointF penStartPoint = new PointF(headerX, headerY);
                //設定結束為header X , header Y + panelImageSize.Height
                PointF penEndPoint = new PointF(headerX, headerY + szDrawPanelSize.Height);
                //Get A Pen Type
                Pen pen = new Pen(Color.Blue, 2);
                // GDI+ scales custom dash lengths by the pen width, so {1,1} with a width-2 pen
                // gives 2-pixel dashes separated by 2-pixel gaps.
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                pen.DashPattern = new float[] { 1f, 1f };
                #endregion

                #region 畫直線
                //畫直線：X軸需要切分幾等分
                for (int iCount = 0; iCount < System.Convert.ToInt32(iMaxPatternX); iCount++)
                {
                    //Draw panel image size's Pen point  
                    g.DrawLine(pen, penStartPoint, penEndPoint);
                    //下一條格狀線 = 目前格狀線 + (顯示圖片的寬度 -1 )/(用Pattern圖切分後的X軸總份數 -1)                  
                    penStartPoint.X = penStartPoint.X + (((float)szDrawPanelSize.Width) - 1) / ((float)System.Convert.ToInt32(iMaxPatternX) - 1);
                    // The start and end X move by the same step, so every line stays vertical and
                    // spans the full bitmap height. ToUInt32 gives the same value as ToInt32 for
                    // any positive count.
                    penEndPoint.X = penEndPoint.X + (((float)szDrawPanelSize.Width) - 1) / ((float)System.Convert.ToUInt32(iMaxPatternX) - 1);
                }
                #endregion

                #region 畫橫線
                //從左上方畫橫線
                penStartPoint = new PointF(headerX, headerY);
                // Restarts at the top-left for horizontal lines. Each line spans the full width
                // and moves down by (Height - 1) / (count - 1) per pass.
                penEndPoint = new PointF(headerX + szDrawPanelSize.Width, headerY);
                //畫橫線：Y軸需要切分幾等分
                for (int iCount = 0; iCount < System.Convert.ToInt32(iMaxPatternY); iCount++)
                {
                    //Draw panel image size's Pen point  
                    g.DrawLine(pen, penStartPoint, penEndPoint);
                    //下一條格狀線 = 目前格狀線 + (顯示圖片的高度 -1 ) / (用Pattern圖切分後的Y軸總份數 -1)
                    penStartPoint.Y = penStartPoint.Y + (((float)szDrawPanelSize.Height) - 1) / ((float)System.Convert.ToInt32(iMaxPatternY) - 1);
                    // Example: Height 401 with iMaxPatternY 5 gives a step of 100, so rows are
                    // drawn at y = 0, 100, 200, 300 and 400.
                    penEndPoint.Y = penEndPoint.Y + (((float)szDrawPanelSize.Height) - 1) / ((float)System.Convert.ToInt32(iMaxPatternY) - 1);
                }
                #endregion
                #endregion

                #region 進行繪圖(這裡是畫出紅色圈圈)
                #region Pattern為九點/兩點/八字型時進行
                //確認Pattern的型態不等於Mutual時
                if (patternData.PatternStyle != CommonExt.Pattern_Style.stMutual)
                {
                    #region 設定red pen
                    // Applies to every style except Mutual. Each entry's grid index is mapped to
                    // pixels as index / (count - 1) * size. This uses the full width rather than
                    // the Width - 1 that the grid lines use, so the last index maps to x = Width.
                    pen = new Pen(Color.Red, 2);
                    #endregion         

                    //從Pattern的總數量開始做規則繪圖
                    for (int iCount = 0; iCount < patternData.iNumber.Count; iCount++)
                    {
                        // isDrawingCircle is one flag for the whole pattern. It switches every
                        // entry between circle mode and line-with-label mode.
                        if (patternData.isDrawingCircle)
                        {
                            //Get start point circle type For 2pt/8shape/9pt
                            penStartPoint = new PointF((float)patternData.StartX[iCount] / (iMaxPatternX - 1) * szDrawPanelSize.Width,
                                 (float)patternData.StartY[iCount] / (iMaxPatternY - 1) * szDrawPanelSize.Height);

                            // The end point is only used to size the circle. Only its distance
                            // from the start matters here, not its position.
                            penEndPoint = new PointF((float)patternData.EndX[iCount] / (iMaxPatternX - 1) * szDrawPanelSize.Width,
                                 (float)patternData.EndY[iCount] / (iMaxPatternY - 1) * szDrawPanelSize.Height);

                            // Example: start (100,100) and end (300,100) give a diameter of 200 on
                            // X and 0 on Y. X becomes 200 and Y becomes 100, so the circle's
                            // bounding box starts at (100,0) with size 200x200. That places the
                            // start and end at the two ends of a horizontal diameter.
                            float circleDiameterX = Math.Abs(penStartPoint.X - penEndPoint.X);
                            float circleDiameterY = Math.Abs(penStartPoint.Y - penEndPoint.Y);
                            float X = (int)penStartPoint.X + circleDiameterX / 2;
                            float Y = (int)penStartPoint.Y + circleDiameterY / 2;

                            // Both the width and height of the ellipse come from circleDiameterX,
                            // so the shape is always a circle. Its left edge sits at the start
                            // point's truncated X, regardless of which side the end point is on.
                            g.DrawEllipse(pen, (float)(X - circleDiameterX / 2), (float)(Y - circleDiameterX / 2), circleDiameterX, circleDiameterX);
                        }
                        else
                        {
                            #region Get start point coordinate type For 2pt/8shape/9pt
                            // Line mode uses the same index-to-pixel mapping as circle mode, but
                            // draws a segment and then writes the entry's number near its start.
                            penStartPoint = new PointF((float)patternData.StartX[iCount] / (iMaxPatternX - 1) * szDrawPanelSize.Width,
                                 (float)patternData.StartY[iCount] / (iMaxPatternY - 1) * szDrawPanelSize.Height);

                            penEndPoint = new PointF((float)patternData.EndX[iCount] / (iMaxPatternX - 1) * szDrawPanelSize.Width,
                                 (float)patternData.EndY[iCount] / (iMaxPatternY - 1) * szDrawPanelSize.Height);
                            #endregion

                            // The label position is derived from penStartPoint after the line is
                            // drawn, so changing penStartPoint here only moves the text.
                            g.DrawLine(pen, penStartPoint, penEndPoint);
                            // Moves the label 10 pixels right of the start point. If that would
                            // pass the right edge, it moves the label 25 pixels left instead,
                            // keeping the 20-point text on the bitmap. Example: Width 600 and
                            // start X 595 give 605 > 600, so the label goes to x = 570.
                            if (penStartPoint.X + 10 > szDrawPanelSize.Width)
                            {
                                penStartPoint.X = penStartPoint.X - 25;
                            }
                            else
                            {
                                penStartPoint.X = penStartPoint.X + 10;
                            }

                            // Same rule on Y. A start point at the bottom row, where Y equals
                            // Height, moves up by 25, and any point higher up moves down by 10.
                            if (penStartPoint.Y + 10 > szDrawPanelSize.Height)
                            {
                                penStartPoint.Y = penStartPoint.Y - 25;
                            }
                            else
                            {
                                penStartPoint.Y = penStartPoint.Y + 10;
                            }
                            //繪製文字
                            g.DrawString(patternData.iNumber[iCount].ToString(), new System.Drawing.Font("Tahoma", 20), Brushes.Red, penStartPoint.X,
                                 penStartPoint.Y);
                        }
                    }
                }
                #endregion
                #region Pattern為mutual時進行
                else
                {
                    //設定畫筆為red pen
                    pen = new Pen(Color.Red, 2);

                    //從Pattern Mutual的總數量開始做規則繪圖
                    for (int iCount = 0; iCount < patternData.iNumber.Count; iCount++)
                    {
                        #region 已從pattern圖中取得Start座標
                        // Mutual patterns use only the start point of each entry. It is mapped to
                        // pixels with the same index / (count - 1) * size formula.
                        penStartPoint = new PointF((float)patternData.StartX[iCount] / (iMaxPatternX - 1) * szDrawPanelSize.Width, (float)patternData.StartY[iCount] / (iMaxPatternY - 1)
                              * szDrawPanelSize.Height);

                        float circleX = 30;
                        float circleY = 30;
                        // Draws a filled red dot 30 pixels across, centred on the start point by
                        // offsetting half the size on each axis.
                        g.FillEllipse(Brushes.Red, penStartPoint.X - circleX / 2, penStartPoint.Y - circleY / 2, circleX, circleY);
                        #endregion                   

                        // Uses >= where the non-Mutual branch uses >. A point whose label would
                        // land exactly on the edge is therefore moved left here but not there.
                        if (penStartPoint.X + 10 >= szDrawPanelSize.Width)
                        {
                            penStartPoint.X = penStartPoint.X - 25;
                        }
                        else
                        {
                            penStartPoint.X = penStartPoint.X + 10;
                        }

                        if (penStartPoint.Y + 10 >= szDrawPanelSize.Height)
                        {
                            penStartPoint.Y = penStartPoint.Y - 25;
                        }
                        else
                        {
                            penStartPoint.Y = penStartPoint.Y + 10;
                        }
                        //繪製文字
                        g.DrawString(patternData.iNumber[iCount].ToString(), new System.Drawing.Font("Tahoma", 20), Brushes.Red, penStartPoint.X,
                              penStartPoint.Y);
                    }
                }

                #endregion
                #endregion
            }

            #endregion
            //回傳背景影像(Bitmap檔)
            return DrawBackGroundImage;
        }
        #endregion

        #region 取得Panel座標值
        /// <summary>
        /// 取得Panel座標值
        /// </summary>
        /// <param name="patternData"></param>
        public void InitialTestCondition(CommonExt.Pattern_Format patternData)
        {
            // Clearing both lists first keeps repeated calls from accumulating. The two lists are
            // appended in lockstep, so index i in Start always pairs with index i in End.
            m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start.Clear();
            m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_End.Clear();

            //計算Panel border距離
            m_Panel_LocalVar.PanelTestTool_Var.dBorderX = ((dICResX - 1) / dPanelWidth) * (double)deBorderWidth;
            // The border is converted from panel units to IC units with the scale (res - 1) /
            // panel size. Example: dICResX 1501, dPanelWidth 300 and deBorderWidth 5 give 1500 /
            // 300 = 5 units per panel unit, so dBorderX is 25.
            m_Panel_LocalVar.PanelTestTool_Var.dBorderY = ((dICResY - 1) / dPanelHeight) * (double)deBorderHeight;

            //計算App Area(畫圖範圍)
            m_Panel_LocalVar.PanelTestTool_Var.dAA_Width = ((dICResX - 1) / dPanelWidth) * (dPanelWidth - 2 * (double)deBorderWidth);
            // The active area is the panel minus a border on both sides, in the same units. With
            // the numbers above, 5 * (300 - 10) = 1450, and 25 + 1450 + 25 = 1500 = dICResX - 1.
            m_Panel_LocalVar.PanelTestTool_Var.dAA_Height = ((dICResY - 1) / dPanelHeight) * (dPanelHeight - 2 * (double)deBorderHeight);

            int iMaxPatternX = patternData.iMax_X[0] + 1;
            int iMaxPatternY = patternData.iMax_Y[0] + 1;

            //M901：座標軸0,0 = MCU(0,0)
            m_Panel_LocalVar.PanelTestTool_Var.dAA_X = m_Panel_LocalVar.PanelTestTool_Var.dAA_Width / ((double)iMaxPatternX - 1);
            // dAA_X and dAA_Y are the spacing between grid lines inside the active area. Example:
            // 1450 / (3 - 1) = 725. The novatek branches below place interior points at dAA *
            // index + border, so index 1 lands at 750.
            m_Panel_LocalVar.PanelTestTool_Var.dAA_Y = m_Panel_LocalVar.PanelTestTool_Var.dAA_Height / ((double)iMaxPatternY - 1);

            #region 繪製大致上的座標軸
            // Each pattern entry produces exactly one start point and one end point, whichever
            // branch below it takes.
            for (int iCount = 0; iCount < patternData.iNumber.Count; iCount++)
            {
                #region 取得patternData資訊
                //以目前Pattern格狀線尋找到interrupt座標如果ICResX大小為1500 pattern格狀線為3X3 
                //則根據順序排列找到的StartX為0(左上方PointX座標) , StartY為0(左上方PointY座標)   1500/(3-1) * 0 應該為起始點
                double StartX = patternData.StartX[iCount] / (iMaxPatternX - 1) * (dICResX - 1);
                // First maps indices over the full IC range with no border, so index 0 gives 0 and
                // index count - 1 gives res - 1, for example 1500. The branches below either keep,
                // shift or replace these values.
                double StartY = patternData.StartY[iCount] / (iMaxPatternY - 1) * (dICResY - 1);
                double EndX = patternData.EndX[iCount] / (iMaxPatternX - 1) * (dICResX - 1);
                double EndY = patternData.EndY[iCount] / (iMaxPatternY - 1) * (dICResY - 1);
                #endregion

                #region Machine為NovaTek時進行
                // Only the novatek machine value takes this branch. Every other MachineName value
                // takes the else branch below.
                if (MachineName == CommonExt.Machine.novatek)
                {
                    #region 如果座標軸繪圖的中心位置不為0進行
                    // When both border sizes are zero, no adjustment runs on novatek and the
                    // full-range mapping from above is stored as it is. This includes Octagon
                    // patterns, which then skip their own remapping.
                    if (m_Panel_LocalVar.PanelTestTool_Var.dBorderX != 0 || m_Panel_LocalVar.PanelTestTool_Var.dBorderY != 0)
                    {
                        //如果Pattern Style不等於Mutual進行
                        if (patternData.PatternStyle != CommonExt.Pattern_Style.stMutual)
                        {
                            //如果Pattern Style不等於八型進行
                            if (patternData.PatternStyle != CommonExt.Pattern_Style.stOctagon)
                            {
                                #region 計算X軸
                                // The X block runs only when StartX falls inside the left or right
                                // border band. The right-hand test compares against dICResX -
                                // dBorderX, not dICResX - 1 - dBorderX.
                                if (StartX < m_Panel_LocalVar.PanelTestTool_Var.dBorderX || StartX > dICResX - m_Panel_LocalVar.PanelTestTool_Var.dBorderX)
                                {
                                    // isBorder is a single flag on the whole pattern, not on each
                                    // entry. Once any entry sets it to true in the novatek
                                    // branches, it stays true for the rest of the loop.
                                    if (patternData.StartY[iCount] == 0 || patternData.StartY[iCount] == iMaxPatternY - 1)
                                    {
                                        patternData.isBorder = true;
                                        // When StartY equals EndY, the two strict comparisons
                                        // below cannot hold. A segment on row 0 therefore moves
                                        // down by half of dBorderY, and one on any other row moves
                                        // up by half. Example: with dBorderY 25, Y 0 becomes 12.5
                                        // and Y 1500 becomes 1487.5.
                                        if (StartY == EndY)//it means line is in Y axis.
                                        {
                                            if (StartY > EndY)
                                            {
                                                StartY = StartY - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                EndY = EndY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                            }
                                            else if (StartY < EndY)
                                            {
                                                StartY = StartY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                EndY = EndY - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                            }
                                            else if (StartY == EndY && StartY == 0)
                                            {
                                                StartY = StartY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                EndY = EndY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                            }
                                            else
                                            {
                                                StartY = StartY - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                                EndY = EndY - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                            }
                                        }
                                        else
                                        {
                                            // For a segment that is not horizontal, both X ends
                                            // are pulled toward each other by a full dBorderX.
                                            // When StartX equals EndX, neither branch matches and
                                            // X is left unchanged.
                                            if (StartX > EndX)
                                            {
                                                StartX = StartX - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                                EndX = EndX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                            }
                                            else if (StartX < EndX)
                                            {
                                                StartX = StartX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                                EndX = EndX - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                            }
                                        }
                                    }
                                    else if (StartY == EndY)
                                    {
                                        // This case covers a horizontal segment that starts in the
                                        // X border band but not on the top or bottom grid row. Its
                                        // X ends are pulled inward by dBorderX.
                                        if (StartX > EndX)
                                        {
                                            StartX = StartX - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                            EndX = EndX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                        }
                                        else if (StartX < EndX)
                                        {
                                            StartX = StartX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                            EndX = EndX - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX;
                                        }
                                        // Adding StartY and then subtracting it reduces this to
                                        // dAA_Y * index + dBorderY, measured from the start of the
                                        // active area. Example: index 1 with dAA_Y 725 and
                                        // dBorderY 25 gives 750. EndY uses the end's own index.
                                        StartY = StartY + (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_Y * (float)patternData.StartY[iCount] + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY - StartY;
                                        EndY = EndY + (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_Y * (float)patternData.EndY[iCount] + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY - EndY;
                                    }
                                }
                                #endregion
                                #region 計算Y軸
                                // The Y block runs after the X block and reads StartX and StartY
                                // as the X block left them. Reordering the two blocks would change
                                // which entries qualify and how far they move.
                                if (StartY < m_Panel_LocalVar.PanelTestTool_Var.dBorderY || StartY > dICResY - m_Panel_LocalVar.PanelTestTool_Var.dBorderY)
                                {
                                    // This mirrors the X block with the axes swapped. A start on
                                    // the left or right grid column marks isBorder, and a vertical
                                    // segment (StartX equal to EndX) is shifted by half of
                                    // dBorderX.
                                    if (patternData.StartX[iCount] == 0 || patternData.StartX[iCount] == iMaxPatternX - 1)
                                    {
                                        patternData.isBorder = true;
                                        // As in the X block, StartX equals EndX here, so only the
                                        // last two branches can apply. A segment in column 0 moves
                                        // right by half of dBorderX, and one in any other column
                                        // moves left by half.
                                        if (StartX == EndX)
                                        {
                                            if (StartX > EndX)
                                            {
                                                StartX = StartX - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                EndX = EndX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                            }
                                            else if (StartX < EndX)
                                            {
                                                StartX = StartX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                EndX = EndX - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                            }
                                            else if (StartX == EndX && StartX == 0)
                                            {
                                                StartX = StartX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                EndX = EndX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                            }
                                            else
                                            {
                                                StartX = StartX - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                                EndX = EndX - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                            }

                                        }
                                        else
                                        {
                                            // For a segment that is not vertical, both Y ends are
                                            // pulled toward each other by a full dBorderY.
                                            if (StartY > EndY)
                                            {
                                                StartY = StartY - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                                EndY = EndY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                            }
                                            else if (StartY < EndY)
                                            {
                                                StartY = StartY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                                EndY = EndY - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                            }
                                        }
                                    }
                                    else if (StartX == EndX)
                                    {
                                        // This case covers a vertical segment that starts in the Y
                                        // border band but not on an outer grid column. Y is pulled
                                        // inward, then X is replaced by its active-area position.
                                        if (StartY > EndY)
                                        {
                                            StartY = StartY - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                            EndY = EndY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                        }
                                        else if (StartY < EndY)
                                        {
                                            StartY = StartY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                            EndY = EndY - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY;
                                        }
                                        // This reduces to dAA_X * index + dBorderX for each end,
                                        // using that end's own X index.
                                        StartX = StartX + (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_X * (float)patternData.StartX[iCount] + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX - StartX;
                                        EndX = EndX + (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_X * (float)patternData.EndX[iCount] + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX - EndX;
                                    }
                                }
                                #endregion
                            }
                            #region Machine type是八字型Octagon時進行
                            else
                            {
                                #region 重新獲取 StartX、StartY和EndX、EndY值
                                // Octagon patterns replace the mapping with (2i - 1) / ((count -
                                // 2) * 2) * (res - 1), which puts points midway between grid
                                // lines. Example: count 4 (iMax 3) and res 1501 give index 1 → 375
                                // and index 2 → 1125. Index 0 gives a negative value. This formula
                                // needs a count greater than 2. isBorder is not touched here.
                                StartX = ((2 * (double)patternData.StartX[iCount] - 1) / ((iMaxPatternX - 2) * 2)) * (dICResX - 1);
                                StartY = ((2 * (double)patternData.StartY[iCount] - 1) / ((iMaxPatternY - 2) * 2)) * (dICResY - 1);
                                EndX = ((2 * (double)patternData.EndX[iCount] - 1) / ((iMaxPatternX - 2) * 2)) * (dICResX - 1);
                                EndY = ((2 * (double)patternData.EndY[iCount] - 1) / ((iMaxPatternY - 2) * 2)) * (dICResY - 1);
                                #endregion
                            }
                            #endregion
                        }
                        #region Machine type是Mutual型時進行
                        else
                        {
                            #region 處理四個角落的border情況
                            // For Mutual patterns, a start on any outer row or column sets the
                            // shared isBorder flag.
                            if (patternData.StartX[iCount] == 0 || patternData.StartX[iCount] == iMaxPatternX - 1
                                || patternData.StartY[iCount] == 0 || patternData.StartY[iCount] == iMaxPatternY - 1)
                            {
                                patternData.isBorder = true;
                            }
                            // Each of the four corners moves both the start and end inward by half
                            // the border on both axes. Example: with borders of 25, the corner
                            // (0,0) becomes (12.5,12.5), and (1500,1500) becomes (1487.5,1487.5).
                            if (patternData.StartX[iCount] == 0 && patternData.StartY[iCount] == 0)
                            {
                                StartX = StartX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                StartY = StartY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                EndX = EndX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                EndY = EndY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                            }
                            else if (patternData.StartX[iCount] == 0 && patternData.StartY[iCount] == iMaxPatternY - 1)
                            {
                                StartX = StartX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                StartY = StartY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                EndX = EndX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                EndY = EndY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                            }
                            else if (patternData.StartX[iCount] == iMaxPatternX - 1 && patternData.StartY[iCount] == 0)
                            {
                                StartX = StartX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                StartY = StartY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                EndX = EndX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                EndY = EndY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                            }
                            else if (patternData.StartX[iCount] == iMaxPatternX - 1 && patternData.StartY[iCount] == iMaxPatternY - 1)
                            {
                                StartX = StartX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                StartY = StartY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                EndX = EndX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                EndY = EndY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                            }
                            else
                            {
                                // An edge that is not a corner is shifted inward by half the
                                // border only on the axis where it touches the edge. The checks
                                // are independent, so an entry can satisfy more than one of them.
                                if (patternData.StartX[iCount] == 0)
                                {
                                    StartX = StartX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                    EndX = EndX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                }
                                if (patternData.StartX[iCount] == iMaxPatternX - 1)
                                {
                                    StartX = StartX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                    EndX = EndX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                }
                                if (patternData.StartY[iCount] == 0)
                                {
                                    StartY = StartY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                    EndY = EndY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                }
                                if (patternData.StartY[iCount] == iMaxPatternY - 1)
                                {
                                    StartY = StartY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                    EndY = EndY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                }
                            }
                            #endregion
                            #region 處理點數在範圍內的情況
                            // Interior rows and columns are replaced by dAA * index + border for
                            // start and end, using their own indices. Only an axis that is not on
                            // the edge gets this step, so corners and edges keep the half-border
                            // shift from above.
                            if ((((patternData.StartY[iCount] > 0) && (patternData.StartY[iCount] < iMaxPatternY - 1))))
                            {
                                StartY = StartY + (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_Y * (float)patternData.StartY[iCount] + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY - StartY;
                                EndY = EndY + (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_Y * (float)patternData.EndY[iCount] + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY - EndY;
                            }
                            if ((((patternData.StartX[iCount] > 0) && (patternData.StartX[iCount] < iMaxPatternX - 1))))
                            {
                                StartX = StartX + (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_X * (float)patternData.StartX[iCount] + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX - StartX;
                                EndX = EndX + (float)m_Panel_LocalVar.PanelTestTool_Var.dAA_X * (float)patternData.EndX[iCount] + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX - EndX;
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
                #region Machine type是SunUp時進行
                else
                {
                    #region 判斷StartX和StartY是否為末端點
                    // In the non-novatek branch, isBorder is set only by entries that touch an
                    // edge. A full-panel diagonal, from corner to opposite corner in either
                    // direction, sets it to false, and any other edge entry sets it to true. The
                    // last such entry in the loop decides the final value.
                    if (patternData.StartX[iCount] == 0 || patternData.StartX[iCount] == iMaxPatternX - 1 || patternData.StartY[iCount] == 0 || patternData.StartY[iCount] == iMaxPatternY - 1)
                    {
                        if (patternData.StartX[iCount] == 0 && patternData.StartY[iCount] == 0 && patternData.EndX[iCount] == iMaxPatternX - 1 && patternData.EndY[iCount] == iMaxPatternY - 1)
                        {
                            patternData.isBorder = false;
                        }
                        else if (patternData.StartX[iCount] == iMaxPatternX - 1 && patternData.StartY[iCount] == 0 && patternData.EndX[iCount] == 0 && patternData.EndY[iCount] == iMaxPatternY - 1)
                        {
                            patternData.isBorder = false;
                        }
                        else
                        {
                            patternData.isBorder = true;
                        }
                    }
                    #endregion
                    #region X800座標系上符合PC端的reprot座標
                    // When bIsNewSunUpIndentation is false, this branch makes no coordinate
                    // adjustment and the full-range mapping is stored.
                    if (bIsNewSunUpIndentation)
                    {
                        #region patternData.PatternStyle不等於Mutual時進行，計算座標值
                        if (patternData.PatternStyle != CommonExt.Pattern_Style.stMutual)
                        {
                            //Draw raw event indentiation
                            //Calculate X
                            if (!patternData.isDrawingCircle)
                            {
                                if (patternData.StartX[iCount] == 0)
                                {
                                    StartX = StartX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                }
                                if (patternData.StartX[iCount] == iMaxPatternX - 1)
                                {
                                    StartX = StartX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                }
                                //Calculate Y
                                if (patternData.StartY[iCount] == 0)
                                {
                                    StartY = StartY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                }
                                if (patternData.StartY[iCount] == iMaxPatternY - 1)
                                {
                                    StartY = StartY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                }
                                if ((((patternData.StartY[iCount] > 0) && (patternData.StartY[iCount] < iMaxPatternY - 1))))
                                {
                                    // Interior indices are spread over the range minus one border
                                    // and then offset by half a border. Example: res 1501,
                                    // dBorderY 25, count 3 and index 1 give 0.5 * 1475 + 12.5 =
                                    // 750. Edge indices give 12.5 and 1487.5, so all points run
                                    // evenly from border/2 to res - 1 - border/2.
                                    StartY = StartY + ((float)patternData.StartY[iCount] / (iMaxPatternY - 1) * ((float)dICResY - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY)) - StartY;
                                    StartY = StartY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }
                                if ((((patternData.StartX[iCount] > 0) && (patternData.StartX[iCount] < iMaxPatternX - 1))))
                                {
                                    StartX = StartX + ((float)patternData.StartX[iCount] / (iMaxPatternX - 1) * ((float)dICResX - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX)) - StartX;
                                    StartX = StartX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                }
                                //End point
                                if (patternData.EndX[iCount] == 0)
                                {
                                    // The end point repeats the start point's steps, but reads
                                    // EndX and EndY indices. A segment can therefore start on an
                                    // edge and end in the interior.
                                    EndX = EndX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                }
                                if (patternData.EndX[iCount] == iMaxPatternX - 1)
                                {
                                    EndX = EndX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                }
                                if (patternData.EndY[iCount] == 0)
                                {
                                    EndY = EndY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                }
                                if (patternData.EndY[iCount] == iMaxPatternY - 1)
                                {
                                    EndY = EndY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                }
                                if ((((patternData.EndY[iCount] > 0) && (patternData.EndY[iCount] < iMaxPatternY - 1))))
                                {
                                    EndY = EndY + ((float)patternData.EndY[iCount] / (iMaxPatternY - 1) * ((float)dICResY - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY)) - EndY;
                                    EndY = EndY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;
                                }
                                if ((((patternData.EndX[iCount] > 0) && (patternData.EndX[iCount] < iMaxPatternX - 1))))
                                {
                                    EndX = EndX + ((float)patternData.EndX[iCount] / (iMaxPatternX - 1) * ((float)dICResX - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX)) - EndX;
                                    EndX = EndX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                                }
                            }
                        }
                        #endregion
                        #region 計算座標值
                        else
                        {
                            #region 判斷StartX、StartY是否為末端點
                            // Mutual patterns on this path shift the start and end together,
                            // choosing the adjustment from the start's index alone.
                            if (patternData.StartX[iCount] == 0)
                            {
                                StartX = StartX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                EndX = EndX + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                            }
                            if (patternData.StartX[iCount] == iMaxPatternX - 1)
                            {
                                StartX = StartX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                                EndX = EndX - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2);
                            }
                            if (patternData.StartY[iCount] == 0)
                            {
                                StartY = StartY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                EndY = EndY + ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                            }
                            if (patternData.StartY[iCount] == iMaxPatternY - 1)
                            {
                                StartY = StartY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                                EndY = EndY - ((float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2);
                            }
                            #endregion
                            #region 確認StartX、StartY和EndX、EndY點數都是有效的
                            if ((((patternData.StartY[iCount] > 0) && (patternData.StartY[iCount] < iMaxPatternY - 1))))
                            {
                                StartY = StartY + ((float)patternData.StartY[iCount] / (iMaxPatternY - 1) * ((float)dICResY - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY)) - StartY;
                                StartY = StartY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;

                                // EndY is computed from the start's index, not the end's. On an
                                // interior row, the end therefore takes exactly the start's Y.
                                EndY = EndY + ((float)patternData.StartY[iCount] / (iMaxPatternY - 1) * ((float)dICResY - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY)) - EndY;
                                EndY = EndY + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderY / 2;

                            }
                            if ((((patternData.StartX[iCount] > 0) && (patternData.StartX[iCount] < iMaxPatternX - 1))))
                            {
                                StartX = StartX + ((float)patternData.StartX[iCount] / (iMaxPatternX - 1) * ((float)dICResX - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX)) - StartX;
                                StartX = StartX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;

                                // The same applies on X: for an interior column, EndX is set from
                                // StartX's index and ends up equal to StartX.
                                EndX = EndX + ((float)patternData.StartX[iCount] / (iMaxPatternX - 1) * ((float)dICResX - 1 - (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX)) - EndX;
                                EndX = EndX + (float)m_Panel_LocalVar.PanelTestTool_Var.dBorderX / 2;
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion

                #region 各種情況下的座標調整
                // Stores the result as a PointD pair. This pair is the only output of the entry;
                // none of the intermediate values are kept.
                m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start.Add(new PointD(StartX, StartY));
                m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_End.Add(new PointD(EndX, EndY));
                #endregion
            }

            // iCounts1 captures the list size before padding starts, so the growing list does not
            // extend the loop. Fifty sentinel pairs of (65535,65535) are appended per real entry.
            // Example: 9 entries give 450 padding pairs, for 459 pairs in each list.
            for (int iCounts1 = m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start.Count, iCount = 0; iCount < iCounts1 * (50); iCount++)
            {
                m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start.Add(new PointD(65535, 65535));
                m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_End.Add(new PointD(65535, 65535));
            }
            #endregion

        }
        #endregion

        #region 從DPS File取得Panel座標
        /// <summary>
        /// 從DPS File取得Panel座標
        /// </summary>
        /// <param name="patternData"></param>
        public void InitialTestConditionFromDPSFile(CommonExt.Pattern_Format patternData)
        {
            // Same reset as InitialTestCondition. Both methods write to the same two lists, so
            // whichever runs last decides their contents.
            m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start.Clear();
            m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_End.Clear();

            //計算Panel border距離
            m_Panel_LocalVar.PanelTestTool_Var.dBorderX = ((dICResX - 1) / dPanelWidth) * (double)deBorderWidth;
            m_Panel_LocalVar.PanelTestTool_Var.dBorderY = ((dICResY - 1) / dPanelHeight) * (double)deBorderHeight;

            //計算App Area(畫圖範圍)
            m_Panel_LocalVar.PanelTestTool_Var.dAA_Width = ((dICResX - 1) / dPanelWidth) * (dPanelWidth - 2 * (double)deBorderWidth);
            // Recomputes the same border and active-area fields as InitialTestCondition, so those
            // shared fields match the current panel settings after either method.
            m_Panel_LocalVar.PanelTestTool_Var.dAA_Height = ((dICResY - 1) / dPanelHeight) * (dPanelHeight - 2 * (double)deBorderHeight);

            //55x27 : (_dRightTopX - _dLeftTopX) = (55 - 0)
            //55x27 : (_dRightDownY - _dRightTopY) = (27 - 0)
            int iMaxPatternX = patternData.iMax_X[0] + 1;
            int iMaxPatternY = patternData.iMax_Y[0] + 1;

            //M901：座標軸0,0 = MCU(0,0)
            m_Panel_LocalVar.PanelTestTool_Var.dAA_X = m_Panel_LocalVar.PanelTestTool_Var.dAA_Width / ((double)iMaxPatternX - 1);
            m_Panel_LocalVar.PanelTestTool_Var.dAA_Y = m_Panel_LocalVar.PanelTestTool_Var.dAA_Height / ((double)iMaxPatternY - 1);

            #region Get ratio
            // Maps the region from _dLeftTopX to _dRightTopX onto 0 .. _dICResX - 1. Example: a
            // span of 55 and an _dICResX of 1501 give 1500 / 55 ≈ 27.27, so a raw X of 11 maps to
            // 300. A zero span makes the divisor zero.
            double ratioX = (_dICResX - 1) / (_dRightTopX - _dLeftTopX);
            // The Y scale takes its span from _dRightTopY to _dRightDownY, while the offset below
            // subtracts _dLeftTopY.
            double ratioY = (_dICResY - 1) / (_dRightDownY - _dRightTopY);
            #endregion

            #region 繪製大致上的座標軸
            for (int iCount = 0; iCount < patternData.iNumber.Count; iCount++)
            {
                #region 取得patternData資訊
                // The four values are reset for every entry, so nothing carries over from the
                // previous pattern point.
                double StartX = 0;
                double StartY = 0;
                double EndX = 0;
                double EndY = 0;

                #region Calculate start coordinate
                // The entries are treated as raw coordinates rather than grid indices. The mapping
                // is purely linear, with no border shift and no branching on machine or pattern
                // style.
                StartX = (patternData.StartX[iCount] - _dLeftTopX) * ratioX;
                StartY = (patternData.StartY[iCount] - _dLeftTopY) * ratioY;
                EndX = (patternData.EndX[iCount] - _dLeftTopX) * ratioX;
                EndY = (patternData.EndY[iCount] - _dLeftTopY) * ratioY;
                #endregion
                #endregion

                #region 各種情況下的座標調整
                m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start.Add(new PointD(StartX, StartY));
                m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_End.Add(new PointD(EndX, EndY));
                #endregion
            }

            // Pads the lists exactly as InitialTestCondition does, with 50 pairs of (65535,65535)
            // per real entry.
            for (int iCounts1 = m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start.Count, iCount = 0; iCount < iCounts1 * (50); iCount++)
            {
                m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start.Add(new PointD(65535, 65535));
                m_Panel_LocalVar.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_End.Add(new PointD(65535, 65535));
            }
            #endregion
        }
        #endregion

        #region 產生.dps檔
        /// <summary>
        /// 產生.dps檔
        /// </summary>
        /// <param name="DicPointData">點數資料格式</param>
        /// <param name="sFileName">檔名</param>
        public bool GenDPSFIle(List<CommonExt.DataFormat> DicPointData, string sFileName) 
        {
            // Count numbers the sections from 1, and the same value is written as each section's
            // Count key.
            int Count = 1;

            // The whole file text is built in memory and written once at the end, so no partial
            // file is produced while the points are being formatted.
            string DpsData = string.Empty;

            #region 計算座標幾等分，產生dps檔案
            // The text is INI-style: a [ListCountSec] header with the number of points, then one
            // [ActivePenParaN] section per point in list order. An empty list writes only the
            // header with ListCount=0.
            DpsData += string.Format("[ListCountSec]\r\n");
            DpsData += string.Format("ListCount={0}\r\n", DicPointData.Count);            

            foreach (CommonExt.DataFormat item in DicPointData)
            {
                DpsData += string.Format("[ActivePenPara{0}]\r\n", Count);
                // "#0.000" always gives three decimals and at least one integer digit; for
                // example, 12.5 becomes "12.500". ToString uses the current culture, so the
                // decimal separator follows the machine's settings.
                DpsData += string.Format("X={0}\r\n", item.location.X.ToString("#0.000"));
                DpsData += string.Format("Y={0}\r\n", item.location.Y.ToString("#0.000"));
                DpsData += string.Format("Z=0\r\n");
                DpsData += string.Format("V=0\r\n");
                DpsData += string.Format("R=0\r\n");
                DpsData += string.Format("Count={0}\r\n", Count);
                // pointType is written as its numeric enum value, not its name.
                DpsData += string.Format("PointType={0}\r\n", (int)item.pointType);
                // Machinelocation is written as the column and row indices, with no formatting
                // applied.
                DpsData += string.Format("RobotCol={0}\r\n", item.Machinelocation.X);
                DpsData += string.Format("RobotRow={0}\r\n", item.Machinelocation.Y);
                // iMaxX and iMaxY are largest indices, so adding 1 turns them into counts, the
                // same convention the other methods use for iMax_X[0].
                DpsData += string.Format("RobotColCount={0}\r\n", item.iMaxX + 1);
                DpsData += string.Format("RobotRowCount={0}\r\n", item.iMaxY + 1);
                // These keys are written as fixed values for every point, as are Z, V and R above
                // and WaitTime below.
                DpsData += string.Format("PanelCoordX1=0\r\n");
                DpsData += string.Format("PanelCoordY1=0\r\n");
                DpsData += string.Format("PanelCoordX2=0\r\n");
                DpsData += string.Format("PanelCoordY2=0\r\n");
                DpsData += string.Format("WaitTime=10\r\n");
                Count++;
            }

            // The file is placed in the process's current working directory as sFileName plus
            // ".dps". File.WriteAllText replaces any existing file with that name.
            File.WriteAllText(Path.Combine(Directory.GetCurrentDirectory(), sFileName + ".dps"), DpsData);
            #endregion

            // The method returns true whenever it gets here. A failed write throws from
            // File.WriteAllText before this line, so callers see that failure as an exception
            // rather than a false result.
            return true;
        }
        #endregion
        #endregion
    }
}
