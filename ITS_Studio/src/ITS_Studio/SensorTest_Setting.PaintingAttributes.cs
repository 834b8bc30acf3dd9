/*
 * Keeps the painting-test line settings for the selected device in step across three places: the
 * string stored under each pattern's LineSetting spec entry, the lists m_lsCrossLinebuf and
 * m_lsRectangleLinebuf, and the Cross and Rectangle attribute editors. Switching the pattern tab
 * parses that spec string into the matching list, with one entry per ';' and fields split by ','.
 * The selected line is held as a single comma string in m_PaintLineBuf. The Reflash methods load
 * that string into the editors with change handlers detached. LineValueChange, raised by user
 * edits, writes the edited field back to the list, rejoins the list into the spec string and
 * resets the pattern, while GetSlope and DistanceForPointToABLine supply the geometry that bounds
 * a cross line's distance.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Collections.Generic;


using Sunny.UI;
using ThirdPartyTools;
using TalvaVan;
using CommonExt;

namespace ITS_Studio
{
    /// <summary>SensorTest_Setting - Painting Setting</summary>
    public partial class SensorTest_Setting : Form
    {
        /// <summary>PaintingAttributes_SelectedIndexChanged 参数修改后,重置GUI界面显示</summary>
        private void PaintingAttributes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picks the refresh by the attribute page now showing; both pages read the same
            // m_PaintLineBuf string, and any other page leaves the controls untouched.
            if (TestLineAttribute.SelectedTab == tpPainting_Cross)
            {
                ReflashCrossAttributes(m_PaintLineBuf);
            }
            else if (TestLineAttribute.SelectedTab == tpPainting_Rectangle)
            {
                ReflashRectangleAttributes(m_PaintLineBuf);
            }
        }

        /// <summary>ReflashCrossAttributes 参数修改后,重置GUI界面显示 - Cross</summary>
        private void ReflashCrossAttributes(string strLineSetting)
        {
            // An empty buffer means no line is selected. The editors are zeroed and emptied after
            // their LineValueChange handlers are removed, so the zeros are not written back into
            // the spec. This branch does not reattach the handlers and leaves cbCrossLineType as
            // it was.
            if (string.IsNullOrEmpty(strLineSetting))
            {
                nuCrossStartX.ValueChanged -= LineValueChange;
                nuCrossStartY.ValueChanged -= LineValueChange;
                nuCrossEndX.ValueChanged -= LineValueChange;
                nuCrossEndY.ValueChanged -= LineValueChange;
                nuCrossDistance.ValueChanged -= LineValueChange;
                cbCrossDirection.SelectedIndexChanged -= LineValueChange;
                nuCrossStartX.Value = 0;
                nuCrossStartY.Value = 0;
                nuCrossEndX.Value = 0;
                nuCrossEndY.Value = 0;
                nuCrossDistance.Value = 0;
                nuCross_Distance_Percent.ResetText();
                cbCrossDirection.Items.Clear();
            }
            else
            {
                // The comma fields become a list of objects for the LineSetting_Cross constructor;
                // wrapping it in a one-item list and taking element 0 yields that same instance.
                LineSetting_Cross ls = new List<LineSetting_Cross>() { new LineSetting_Cross(System.Linq.Enumerable.ToList(strLineSetting.Split(',').Cast<object>())) }[0];

                // Both combo handlers stay detached while the item lists are rebuilt and
                // selections set, since clearing and selecting would otherwise raise
                // SelectedIndexChanged into LineValueChange and write a half-built state back.
                cbCrossLineType.SelectedIndexChanged -= LineValueChange;
                cbCrossDirection.SelectedIndexChanged -= LineValueChange;
                cbCrossLineType.Items.Clear();
                cbCrossDirection.Items.Clear();

                cbCrossLineType.Items.AddRange(EnumTool.GetDescriptions<enCross>().ToArray());
                // The stored direction decides the line type and which pair of directions is
                // offered. Left or Right gives Horizontal with Left/Right, and Down or Up gives
                // Vertical with Down/Up. Any other value matches no case, so the direction list
                // stays empty.
                switch (ls.DirectionRule)
                {
                    case enCrossDirection.Left:
                    case enCrossDirection.Right:
                        // Enum.Parse of the member's number returns that member, and ToString then
                        // gives its name, so the value assigned is the member's name rather than
                        // its description.
                        cbCrossLineType.SelectedItem = Enum.Parse(typeof(enCross), ((int)enCross.Horizontal).ToString()).ToString();
                        cbCrossDirection.Items.Add(enCrossDirection.Left.Desc());
                        cbCrossDirection.Items.Add(enCrossDirection.Right.Desc());
                        break;
                    case enCrossDirection.Down:
                    case enCrossDirection.Up:
                        cbCrossLineType.SelectedItem = Enum.Parse(typeof(enCross), ((int)enCross.Vertical).ToString()).ToString();
                        cbCrossDirection.Items.Add(enCrossDirection.Down.Desc());
                        cbCrossDirection.Items.Add(enCrossDirection.Up.Desc());
                        break;
                }
                // The direction is matched by its description, the same text the items were filled
                // with.
                cbCrossDirection.SelectedItem = ls.DirectionRule.Desc();

                cbCrossLineType.SelectedIndexChanged += LineValueChange;
                cbCrossDirection.SelectedIndexChanged += LineValueChange;

                string strKey_Panel = "Panel_Info";

                int maxX = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAXmax.ToString()));
                int maxY = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAYmax.ToString()));
                int minX = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAXmin.ToString()));
                int minY = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAYmin.ToString()));

                // Each editor gets its range before its value, because WinForms NumericUpDown
                // throws ArgumentOutOfRangeException when Value falls outside Minimum..Maximum; a
                // stored point outside the panel's active area fails here. The handler is removed
                // around the assignment so loading does not count as an edit.
                nuCrossStartX.ValueChanged -= LineValueChange;
                nuCrossStartX.Maximum = maxX;
                nuCrossStartX.Minimum = minX;
                nuCrossStartX.Value = ls.StartPoint.X;
                nuCrossStartX.ValueChanged += LineValueChange;

                nuCrossStartY.ValueChanged -= LineValueChange;
                nuCrossStartY.Maximum = maxY;
                nuCrossStartY.Minimum = minY;
                nuCrossStartY.Value = ls.StartPoint.Y;
                nuCrossStartY.ValueChanged += LineValueChange;

                nuCrossEndX.ValueChanged -= LineValueChange;
                nuCrossEndX.Maximum = maxX;
                nuCrossEndX.Minimum = minX;
                nuCrossEndX.Value = ls.EndPoint.X;
                nuCrossEndX.ValueChanged += LineValueChange;

                nuCrossEndY.ValueChanged -= LineValueChange;
                nuCrossEndY.Maximum = maxY;
                nuCrossEndY.Minimum = minY;
                nuCrossEndY.Value = ls.EndPoint.Y;
                nuCrossEndY.ValueChanged += LineValueChange;

                nuCrossDistance.ValueChanged -= LineValueChange;

                // Picks the corner of the box spanned by the two endpoints that the distance is
                // measured from. Any slope above zero takes (Start.X, End.Y); this includes a
                // vertical line, where GetSlope returns infinity. A horizontal line or identical
                // endpoints (slope 0 or NaN) take (End.X, Start.Y). Example: start (20,10), end
                // (80,40) gives slope 0.5 and corner (20,40).
                bool isDown = GetSlope(ls.EndPoint, ls.StartPoint) > 0 ? true : false;
                int point_X = isDown ? ls.StartPoint.X : ls.EndPoint.X;
                int point_Y = isDown ? ls.EndPoint.Y : ls.StartPoint.Y;
                Point pt = new Point(point_X, point_Y);
                // Maximum is derived from the current endpoints. Example: start (0,0), end
                // (100,100), corner (0,100) gives about 70.71. A horizontal or vertical line's
                // corner lies on the line and gives 0, so the limit is never below the stored
                // iDistance that Value takes next.
                nuCrossDistance.Maximum = Math.Max((decimal)DistanceForPointToABLine(pt, ls.StartPoint, ls.EndPoint), ls.iDistance);
                nuCrossDistance.Minimum = 0;
                // Value is set only after Maximum, which already covers iDistance, so this
                // assignment stays in range as long as iDistance is not negative.
                nuCrossDistance.Value = ls.iDistance;
                nuCrossDistance.ValueChanged += LineValueChange;

                // Distance as a whole percent of its maximum. Example: 36 / 70.71 * 100 = 50.91,
                // shown as 51. Midpoints round away from zero. A zero maximum shows 0.
                decimal value_buf = nuCrossDistance.Maximum == 0 ? 0 : (decimal)ls.iDistance / (decimal)nuCrossDistance.Maximum * 100;
                nuCross_Distance_Percent.Text = Math.Round(value_buf, 0, MidpointRounding.AwayFromZero).ToString();
            }
        }

        /// <summary>GetSlope 斜率</summary>
        private double GetSlope(Point p1, Point p2)
        {
            // Returns the absolute rise over run in double arithmetic, so a zero X difference does
            // not throw. It yields positive infinity, or NaN when both differences are zero.
            // Example: (0,0) and (100,50) give 0.5.
            return Math.Abs((double)(p2.Y - p1.Y) / (p2.X - p1.X));
        }

        /// <summary>DistanceForPointToABLine 点point到直线ab的距离，在前端面板可以增加斜率滤波功能 - 取得斜线上点到割斜线的距离</summary>
        public float DistanceForPointToABLine(Point point, Point point_1, Point point_2)
        {
            // Measures to the segment between point_1 and point_2, not to the infinite line: c is
            // the dot product of AB with the vector from point_1 to point, and b is AB's squared
            // length.
            float space = 0;
            bool endkind = false;
            float a, b, c;
            c = (point_2.X - point_1.X) * (point.X - point_1.X)
                + (point_2.Y - point_1.Y) * (point.Y - point_1.Y);
            // c at or below zero means the point projects before point_1, so the nearest spot is
            // point_1 itself.
            if (c <= 0)
            {
                space = (float)Math.Sqrt((double)((point.X - point_1.X) * (point.X - point_1.X)
                    + (point.Y - point_1.Y) * (point.Y - point_1.Y)));
                endkind = true;
            }
            b = (point_2.X - point_1.X) * (point_2.X - point_1.X) + (point_2.Y - point_1.Y) * (point_2.Y - point_1.Y);
            // c at or above b means the projection lies at or past point_2. When both ends
            // coincide, b and c are both 0 and both end checks hit, giving the same distance and
            // avoiding a division by zero below.
            if (c >= b)
            {
                space = (float)Math.Sqrt((double)((point.X - point_2.X) * (point.X - point_2.X) + (point.Y - point_2.Y) * (point.Y - point_2.Y)));
                endkind = true;
            }
            // Otherwise a = c / b is the fraction along the segment where the perpendicular foot
            // lands, strictly between 0 and 1. Example: point (20,40) and segment (20,10)-(80,40)
            // give c = 900, b = 4500, a = 0.2, foot (32,16), distance sqrt(144 + 576) ≈ 26.83.
            if (endkind == false)
            {
                a = c / b;
                float x = 0, y = 0;
                x = point_1.X + (point_2.X - point_1.X) * a;
                y = point_1.Y + (point_2.Y - point_1.Y) * a;
                space = (float)Math.Sqrt((double)((point.X - x) * (point.X - x) + (y - point.Y) * (y - point.Y)));
            }
            return space;
        }

        /// <summary>ReflashRectangleAttributes 参数修改后,重置GUI界面显示 - Rectangle</summary>
        private void ReflashRectangleAttributes(string strLineSetting)
        {
            // No selected line: the handlers are removed before the editors are zeroed and emptied
            // so the reset is not written back to the spec, and they are not reattached in this
            // branch.
            if (string.IsNullOrEmpty(strLineSetting))
            {
                cbRectangleGroup.SelectedIndexChanged -= LineValueChange;
                nuPaintingItemX.ValueChanged -= LineValueChange;
                nuPaintingItemY.ValueChanged -= LineValueChange;
                nuPaintingItemWidth.ValueChanged -= LineValueChange;
                nuPaintingItemHeight.ValueChanged -= LineValueChange;
                cbRectangleDirection.SelectedIndexChanged -= LineValueChange;
                cbRectangleGroup.Items.Clear();
                nuPaintingItemX.Value = 0;
                nuPaintingItemY.Value = 0;
                nuPaintingItemWidth.Value = 0;
                nuPaintingItemHeight.Value = 0;
                nu_H_Percent.Value = 0;
                nu_W_Percent.Value = 0;
                cbRectangleDirection.Items.Clear();
            }
            else
            {
                // Parses the selected rectangle entry the same way the cross editor does.
                LineSetting_Rectangle ls = new List<LineSetting_Rectangle>() { new LineSetting_Rectangle(System.Linq.Enumerable.ToList(strLineSetting.Split(',').Cast<object>())) }[0];

                cbRectangleGroup.SelectedIndexChanged -= LineValueChange;
                cbRectangleGroup.Items.Clear();
                cbRectangleGroup.Items.AddRange(EnumTool.GetDescriptions<enRectangle>().ToArray());
                // Groups are stored 1-based and the combo is 0-based, so group 1 selects index 0.
                // An iGroup of 0 gives -1, which clears the selection, while a group past the item
                // count makes the setter throw ArgumentOutOfRangeException.
                cbRectangleGroup.SelectedIndex = (ls.iGroup - 1);
                cbRectangleGroup.SelectedIndexChanged += LineValueChange;

                string strKey_Panel = "Panel_Info";

                nuPaintingItemX.ValueChanged -= LineValueChange;
                nuPaintingItemX.Maximum = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAXmax.ToString()));
                nuPaintingItemX.Minimum = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAXmin.ToString()));
                nuPaintingItemX.Value = ls.iXCoordinate;
                nuPaintingItemX.ValueChanged += LineValueChange;

                nuPaintingItemY.ValueChanged -= LineValueChange;
                nuPaintingItemY.Maximum = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAYmax.ToString()));
                nuPaintingItemY.Minimum = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAYmin.ToString()));
                nuPaintingItemY.Value = ls.iYCoordinate;
                nuPaintingItemY.ValueChanged += LineValueChange;

                // Width shares the X limits and height the Y limits, read again from Panel_Info,
                // so a width is capped at AAXmax rather than at the space left after iXCoordinate.
                nuPaintingItemWidth.ValueChanged -= LineValueChange;
                nuPaintingItemWidth.Maximum = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAXmax.ToString()));
                nuPaintingItemWidth.Minimum = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAXmin.ToString()));
                nuPaintingItemWidth.Value = ls.iWidth;
                nuPaintingItemWidth.ValueChanged += LineValueChange;

                nuPaintingItemHeight.ValueChanged -= LineValueChange;
                nuPaintingItemHeight.Maximum = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAYmax.ToString()));
                nuPaintingItemHeight.Minimum = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(
                                strKey_Panel, enPanel_Info.AAYmin.ToString()));
                nuPaintingItemHeight.Value = ls.iHeight;
                nuPaintingItemHeight.ValueChanged += LineValueChange;

                // Width and height are shown as a whole percent of their editor's maximum, with
                // midpoints rounded away from zero. Example: width 540 with maximum 1080 gives 50,
                // and width 333 gives 30.83, shown as 31.
                decimal value_buf = nuPaintingItemWidth.Value / nuPaintingItemWidth.Maximum * 100;
                nu_W_Percent.Value = Math.Round(value_buf, 0, MidpointRounding.AwayFromZero);
                value_buf = nuPaintingItemHeight.Value / nuPaintingItemHeight.Maximum * 100;
                nu_H_Percent.Value = Math.Round(value_buf, 0, MidpointRounding.AwayFromZero);

                cbRectangleDirection.SelectedIndexChanged -= LineValueChange;
                cbRectangleDirection.Items.Clear();
                // The offered pair depends on the stored rule: LeftAndRight or TopAndDown offers
                // those two, and any other rule offers Left and Right.
                if (ls.DirectionRule == enRectangleDirection.LeftAndRight || ls.DirectionRule == enRectangleDirection.TopAndDown)
                {
                    cbRectangleDirection.Items.Add(enRectangleDirection.LeftAndRight.Desc());
                    cbRectangleDirection.Items.Add(enRectangleDirection.TopAndDown.Desc());
                }
                else
                {
                    cbRectangleDirection.Items.Add(enRectangleDirection.Left.Desc());
                    cbRectangleDirection.Items.Add(enRectangleDirection.Right.Desc());
                }
                cbRectangleDirection.SelectedItem = ls.DirectionRule.Desc();
                cbRectangleDirection.SelectedIndexChanged += LineValueChange;
            }
        }

        /// <summary>UpdateCrossSetting 参数修改后,与内存中的数值保持同步 - Cross</summary>
        private void UpdateCrossSetting(object sender)
        {
            // Rebuilds the selected line from m_PaintLineBuf, which must hold one cross entry,
            // then changes only the field tied to the sender; every other field keeps its parsed
            // value.
            LineSetting_Cross ls = new LineSetting_Cross(System.Linq.Enumerable.ToList(m_PaintLineBuf.Split(',').Cast<object>()));
            LineSetting_Cross tempCross = new LineSetting_Cross();

            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (cb == cbCrossLineType)
                {
                    tempCross = ls;
                    tempCross.NameID = cb.Text;
                    ls = tempCross;
                }
                else if (cb == cbCrossDirection)
                {
                    tempCross = ls;
                    // The selected text is a description, converted back to its member; Enum.Parse
                    // of that member's name returns the same member.
                    enCrossDirection enType = EnumTool.GetValueFromDescription<enCrossDirection>(cb.SelectedItem.ToString());
                    tempCross.DirectionRule = (enCrossDirection)Enum.Parse(typeof(enCrossDirection), enType.ToString());
                    ls = tempCross;
                }
            }
            else if (sender is NumericUpDown)
            {
                NumericUpDown nu = sender as NumericUpDown;
                // Only the distance editor refreshes its percent text. It uses the Maximum set by
                // the last ReflashCrossAttributes call, which this method does not recompute when
                // endpoints change. Example: 20 out of 50 shows 40.
                if (nu == nuCrossDistance)
                {
                    tempCross = ls;
                    tempCross.iDistance = (int)nu.Value;
                    ls = tempCross;

                    decimal value_buf = nu.Value / nu.Maximum * 100;
                    nuCross_Distance_Percent.Text = Convert.ToString(Math.Round(value_buf, 0, MidpointRounding.AwayFromZero));
                }
                else if (nu == nuCrossStartX)
                {
                    tempCross = ls;
                    tempCross.StartPoint.X = (int)nu.Value;
                    ls = tempCross;
                }
                else if (nu == nuCrossStartY)
                {
                    tempCross = ls;
                    tempCross.StartPoint.Y = (int)nu.Value;
                    ls = tempCross;
                }
                else if (nu == nuCrossEndX)
                {
                    tempCross = ls;
                    tempCross.EndPoint.X = (int)nu.Value;
                    ls = tempCross;
                }
                else if (nu == nuCrossEndY)
                {
                    tempCross = ls;
                    tempCross.EndPoint.Y = (int)nu.Value;
                    ls = tempCross;
                }
            }

            // Finds the edited entry by iID rather than by position; if no entry has that iID,
            // FindIndex returns -1 and the indexer throws ArgumentOutOfRangeException.
            // m_PaintLineBuf is then refreshed from the stored entry so the next edit starts from
            // it.
            int index = m_lsCrossLinebuf.FindIndex(c => c.iID == ls.iID);
            m_lsCrossLinebuf[index] = ls;
            m_PaintLineBuf = m_lsCrossLinebuf[index].ToAttribute();
        }

        /// <summary>UpdateRectangleSetting 参数修改后,与内存中的数值保持同步 - Rectangle</summary>
        private void UpdateRectangleSetting(object sender)
        {
            // Follows the same steps as UpdateCrossSetting for rectangle fields: the two combos
            // and the four editors each update one field.
            LineSetting_Rectangle ls = new LineSetting_Rectangle(System.Linq.Enumerable.ToList(m_PaintLineBuf.Split(',').Cast<object>()));
            LineSetting_Rectangle tempRectangle = new LineSetting_Rectangle();
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (cb == cbRectangleGroup)
                {
                    tempRectangle = ls;
                    tempRectangle.iGroup = cb.SelectedIndex + 1;        // 上GUI界面与实际储存不一样
                    ls = tempRectangle;
                }
                else if (cb == cbRectangleDirection)
                {
                    tempRectangle = ls;
                    enRectangleDirection enType = EnumTool.GetValueFromDescription<enRectangleDirection>(cb.SelectedItem.ToString());
                    tempRectangle.DirectionRule = (enRectangleDirection)Enum.Parse(typeof(enRectangleDirection), enType.ToString());
                    ls = tempRectangle;
                }
            }
            else if (sender is NumericUpDown)
            {
                NumericUpDown nu = sender as NumericUpDown;
                if (nu == nuPaintingItemX)
                {
                    tempRectangle = ls;
                    tempRectangle.iXCoordinate = (int)nu.Value;
                    ls = tempRectangle;
                }
                else if (nu == nuPaintingItemY)
                {
                    tempRectangle = ls;
                    tempRectangle.iYCoordinate = (int)nu.Value;
                    ls = tempRectangle;
                }
                else if (nu == nuPaintingItemWidth)
                {
                    tempRectangle = ls;
                    tempRectangle.iWidth = (int)nu.Value;
                    ls = tempRectangle;

                    // Percent of the editor's maximum, as in ReflashRectangleAttributes; only
                    // width and height have a percent display to refresh.
                    decimal value_buf = nu.Value / nu.Maximum * 100;
                    nu_W_Percent.Value = Math.Round(value_buf, 0, MidpointRounding.AwayFromZero);
                }
                else if (nu == nuPaintingItemHeight)
                {
                    tempRectangle = ls;
                    tempRectangle.iHeight = (int)nu.Value;
                    ls = tempRectangle;

                    decimal value_buf = nu.Value / nu.Maximum * 100;
                    nu_H_Percent.Value = Math.Round(value_buf, 0, MidpointRounding.AwayFromZero);
                }
            }

            // Here iID is used directly as the list position, so each rectangle's iID must equal
            // its index in m_lsRectangleLinebuf. The buffer keeps the ToString(true) form, while
            // LineValueChange writes the spec with ToString(false).
            int index = ls.iID;
            m_lsRectangleLinebuf[index] = ls;
            m_PaintLineBuf = m_lsRectangleLinebuf[index].ToString(true);
        }

        /// <summary>ChangecbRectangleItem 选择"Group"后，更换右侧的"Item"</summary>
        private void ChangecbRectangleItem(string strbuf)
        {
            // Rebuilds the rectangle tree from a joined LineSetting string: entries are split on
            // ';', and each gets its position appended as an extra comma field before parsing, as
            // in the tab-switch load.
            List<string> strLsbuf = new List<string>();
            List<LineSetting_Rectangle> lsRectbuf = new List<LineSetting_Rectangle>();
            strLsbuf = System.Linq.Enumerable.ToList((strbuf.Split(';')));    // sender.ToString 存在特定字符，暂使用另外方式实现

            PaintingTreeViewReset(enPaintTestPattern.Rectangle);    // 初始化
            for (int i = 0; i < strLsbuf.Count; i++)
            {
                strLsbuf[i] += string.Format(",{0}", i);
                lsRectbuf.Add(new LineSetting_Rectangle(System.Linq.Enumerable.ToList(strLsbuf[i].Split(',').Cast<object>())));
            }

            // Walks the enRectangle members in the order EnumTool.EnumToList returns them,
            // treating the n-th as group n+1 and giving it the entries with that iGroup, so
            // stuPaintingItemGp needs a slot for every member. FindAll runs at once, so the lambda
            // reads inGPCount before it is incremented. Example: entries in groups 1, 1, 2 give
            // slot 0 two children and slot 1 one.
            int inGPCount = 0;
            foreach (enRectangle eType in EnumTool.EnumToList<enRectangle>())
            {
                stuPaintingItemGp[inGPCount].lsRectLineSetting = new List<LineSetting_Rectangle>();
                stuPaintingItemGp[inGPCount].lsRectLineSetting = lsRectbuf.FindAll(c => c.iGroup == (inGPCount + 1));

                foreach (var item in stuPaintingItemGp[inGPCount].lsRectLineSetting)
                {
                    // Each child node is labelled with its entry's direction description, and
                    // FindAll keeps string order, so a group's children follow the entries' order.
                    stuPaintingItemGp[inGPCount].ItemTreeNode.Nodes.Add(EnumTool.GetEnumDescription<enRectangleDirection>((int)item.DirectionRule));
                }

                inGPCount++;
            }
            PaintingTreeView.ExpandAll();
        }
        //------------------------------------------------------------

        /// <summary>LineValueChange 参数修改，界面应相应变化 - 画对线</summary>
        private void LineValueChange(object sender, EventArgs e)
        {
            // Serializes edits through mutex_PaintingLineValueChange. A Mutex may be re-entered by
            // the thread that owns it, so a nested call on the UI thread does not block, and each
            // WaitOne needs a matching ReleaseMutex.
            mutex_PaintingLineValueChange.WaitOne();
            // Flags the selected device's settings as changed before anything is written.
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;
            // The pattern comes from the selected painting tab, and its name is passed as the
            // pattern for the spec write.
            enPaintTestPattern eType = SelectedPattern(tabControl_Painting.SelectedTab);
            string strPatternName = eType.ToString();

            string strLineSetting_buf = "";
            string strBuf = "";
            switch (eType)
            {
                case enPaintTestPattern.Rectangle:
                case enPaintTestPattern.GreyRectangle:
                    UpdateRectangleSetting(sender);
                    // Rejoins every rectangle entry in list order, with ';' between entries and
                    // none after the last; three entries give e0;e1;e2. The result replaces the
                    // whole LineSetting value.
                    for (int i = 0; i < m_lsRectangleLinebuf.Count; i++)
                    {
                        strLineSetting_buf += m_lsRectangleLinebuf[i].ToString(false);
                        if (i < m_lsRectangleLinebuf.Count - 1)
                        {
                            strLineSetting_buf += ";";
                        }
                    }
                    // If the spec write reports failure, an error notifier shows the pattern and
                    // the rejected string; the in-memory list keeps the edit either way.
                    if (!ChangePaintingTestSpecValue(strPatternName, "LineSetting", strLineSetting_buf))
                    {
                        strBuf = string.Format("[Setting Error]: [{0}] LineSetting = {1}", strPatternName, strLineSetting_buf);
                        MyUIPage.ShowErrorNotifier(strBuf, false);
                    }
                    // Only a group change moves an entry between tree groups, so only then is the
                    // tree rebuilt from the joined string.
                    if (sender is ComboBox && (ComboBox)sender == cbRectangleGroup)
                    {
                        ChangecbRectangleItem(strLineSetting_buf);
                    }
                    break;
                case enPaintTestPattern.Cross:
                case enPaintTestPattern.GreyCross:
                    UpdateCrossSetting(sender);
                    // Same join for cross entries, using ToAttribute for each one.
                    for (int i = 0; i < m_lsCrossLinebuf.Count; i++)
                    {
                        strLineSetting_buf += m_lsCrossLinebuf[i].ToAttribute();
                        if (i < m_lsCrossLinebuf.Count - 1)
                        {
                            strLineSetting_buf += ";";
                        }
                    }
                    if (!ChangePaintingTestSpecValue(strPatternName, "LineSetting", strLineSetting_buf))
                    {
                        strBuf = string.Format("[Setting Error]: [{0}] LineSetting = {1}", strPatternName, strLineSetting_buf);
                        MyUIPage.ShowErrorNotifier(strBuf, false);
                    }
                    break;
            }

            // Runs last, after the in-memory list and the spec value have both been updated.
            PatternReset(false, eType);

            if (mutex_PaintingLineValueChange != null)
            {
                mutex_PaintingLineValueChange.ReleaseMutex();
            }
        }

        /// <summary>TabControl_SelectedIndexChanged 切换测试模式 - From ITS_Studio</summary>
        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The sender is cast to UITabControlMenu, so this handler must only be wired to that
            // control type; a null SelectedTab returns at once.
            UITabControlMenu tab = (UITabControlMenu)sender;
            if (tab.SelectedTab == null)
            {
                return;
            }

            // The tab control is disabled while the lists and tree are rebuilt and enabled again
            // at the end, so the user cannot switch patterns mid-load. Clearing m_PaintLineBuf
            // leaves no line selected, so the attribute editors take their empty branch when next
            // refreshed.
            tab.Enabled = false;
            m_PaintLineBuf = "";
            enPaintTestPattern eType = SelectedPattern(tabControl_Painting.SelectedTab);
            // Records the new pattern as the device's current test pattern.
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.PaintTool_Var.g_NowTestPattern = eType;
            var single_spec = new MultiSenTest_VAR._SPEC_();
            // Finds the spec whose Name parses as the selected pattern. On failure Enum.TryParse
            // sets ePattern to the enum's default value, overwriting the Rectangle initializer, so
            // an unparsable name compares as that default. If no spec matches, single_spec stays a
            // newly constructed _SPEC_.
            foreach (var itemb in publicSPEC)
            {
                enPaintTestPattern ePattern = enPaintTestPattern.Rectangle;
                Enum.TryParse(itemb.Name, out ePattern);    // 直接转化枚举名称
                if (ePattern == eType)
                {
                    single_spec = itemb;
                    break;
                }
            }
            
            switch (eType)
            {
                case enPaintTestPattern.Rectangle:
                case enPaintTestPattern.GreyRectangle:
                    List<string> strLsbuf_2 = new List<string>();
                    // Reads the default value of the first drawing-spec entry whose name contains
                    // LineSetting; its entries are separated by ';'.
                    string strDefaultValue_2 = single_spec.lsDrawingSpec.Find(x => x.Name.Contains("LineSetting")).strDefaultValue;    // 2020_0424 - Read Function
                    strLsbuf_2.Clear();
                    strLsbuf_2 = System.Linq.Enumerable.ToList(strDefaultValue_2.Split(';'));

                    m_lsRectangleLinebuf.Clear();
                    // Empty entries, such as one left by a trailing ';', are skipped but still use
                    // up a position, so the appended index is the entry's place in the string, not
                    // in the list. Example: A;;B loads A with index 0 and B with index 2.
                    for (int i = 0; i < strLsbuf_2.Count; i++)
                    {
                        if (strLsbuf_2[i] != "")
                        {
                            strLsbuf_2[i] += string.Format(",{0}", i);
                            m_lsRectangleLinebuf.Add(new LineSetting_Rectangle(System.Linq.Enumerable.ToList(strLsbuf_2[i].Split(',').Cast<object>())));
                        }
                    }
                    break;
                case enPaintTestPattern.Cross:
                case enPaintTestPattern.GreyCross:
                    List<string> strLsbuf_3 = new List<string>();

                    string strDefaultValue_3 = single_spec.lsDrawingSpec.Find(x => x.Name.Contains("LineSetting")).strDefaultValue;    // 2020_0424 - Read Function
                    strLsbuf_3.Clear();
                    strLsbuf_3 = System.Linq.Enumerable.ToList(strDefaultValue_3.Split(';'));

                    m_lsCrossLinebuf.Clear();
                    // Same parse for cross entries into m_lsCrossLinebuf.
                    for (int i = 0; i < strLsbuf_3.Count; i++)
                    {
                        if (strLsbuf_3[i] != "")
                        {
                            strLsbuf_3[i] += string.Format(",{0}", i);
                            m_lsCrossLinebuf.Add(new LineSetting_Cross(System.Linq.Enumerable.ToList(strLsbuf_3[i].Split(',').Cast<object>())));
                        }
                    }
                    break;
            }
            //------------------------------------------------------------

            PaintingTreeViewReset(eType);

            // Redraws the painting panel for the new pattern after PaintingTreeViewReset has run
            // for the same pattern.
            Painting_PanelReflash(false, eType);

            // Collapses the tree's panel when the first root node has no children, then selects
            // that root; PaintingTreeView must have at least one root node here, or Nodes[0]
            // throws.
            splitContainer9.Panel1Collapsed = (PaintingTreeView.Nodes[0].Nodes.Count == 0) ? true : false;
            PaintingTreeView.SelectedNode = PaintingTreeView.Nodes[0];
            tab.Enabled = true;
        }
        //------------------------------------------------------------
    }
}
