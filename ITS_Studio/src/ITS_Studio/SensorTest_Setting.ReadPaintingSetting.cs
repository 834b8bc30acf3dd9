/*
 * Loads the painting-test settings for one test pattern into the paint-tool variables of the
 * selected device, and returns false when the pattern has no usable spec entry. For each setting,
 * the description of an INI_CMD member is split on '=' into a key and a default value. That pair
 * goes to ReturnDefaultValue with the pattern name as the section, and the returned text is parsed
 * as an int, bool, double, enum or color. Path lines come from m_PaintLineBuf, split on ';' into
 * lines and on ',' into fields. For the Rectangle3 and Cross patterns, that buffer only decides
 * whether lines are built: the lines are computed from the panel size instead and written back to
 * the profile INI. Some values go to static fields in CommonExt.StaticVar rather than to the
 * device, so they are shared by every device.
 */
using CommonExt;
using FuncMethodCmd;
using TalvaVan;
using ITS_Studio;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ThirdPartyTools;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        /// <summary>
        /// Returns false in two cases: when no spec entry of the painting test matches the pattern,
        /// or when the Rectangle3 range width does not fit the channel count. Otherwise it returns
        /// true, including for patterns that have no case in the switch. Settings written before a
        /// false return stay written.
        /// </summary>
        bool bReadValueSetting(CommonExt.enPaintTestPattern NowPattern)
        {
            // Reused for every setting. Index 0 is the INI key and index 1 is the default value,
            // both taken from an INI_CMD description of the form "key = default" after trimming.
            string[] ArrName;

            // int.TryParse sets this to 0 when parsing fails, so unreadable numbers end up stored
            // as 0 rather than raising an error.
            int readBuf;

            string value = string.Empty;

            //檢查設定裡面是否有對應到的INI檔案(畫框)
            var INI_SectorName = NowPattern.ToString();                         //要讀取INI區塊的名稱 
            // The device is picked by the form's m_iSelectedDev index. Every write below goes to
            // this one device, apart from the CommonExt.StaticVar fields.
            TalvaVan.CtrlILIDevice_Base nowDev = UI_GBV.mDev[m_iSelectedDev];

            // The match is a substring test on the spec name, and Find takes the first hit in list
            // order. A spec named "Paint_PaintRectangle3" also contains "Paint_PaintRectangle", so
            // the order of the SPEC list decides which entry is found for the shorter name.
            MultiSenTest_VAR._SPEC_ tmpSPEC = nowDev.m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine.enPaintingTest].SPEC.Find(x => x.Name.Contains(INI_SectorName));
            if (string.IsNullOrEmpty(tmpSPEC.Name))
            {
                // Leaves before any device state is touched, so a pattern missing from the spec
                // changes nothing.
                return false;
            }

            // Runs before the pattern is stored and before any setting is read, so every pattern
            // that passes the spec check gets this call, even one with no case below.
            nowDev.m_GBV._SensorTestTool_.Set_PanelInfo_Var(enReadFrom.INI);

            // Stored for every matching pattern, so code reading g_NowTestPattern sees the new
            // pattern even if the switch has no case for it.
            nowDev.LocalVariable.PaintTool_Var.g_NowTestPattern = NowPattern;

            // Patterns sharing a case share one UI and read the same keys. Only the section name,
            // INI_SectorName, differs between them.
            switch (NowPattern)
            {
                case enPaintTestPattern.Paint_FreeDrawing:
                case enPaintTestPattern.ResultPass:    //common UI              
                    {
                        // For example, a description "TimeOut = 30" becomes ["TimeOut", "30"].
                        // ArrName[1] serves as the fallback that ReturnDefaultValue is given when
                        // the key is read.
                        ArrName = INI_CMD.FreeDrawing_Common.DescArr('=').Select(x => x.Trim()).ToArray();
                        // A missing or non-numeric timeout ends up as 0 through TryParse.
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inTimeOut = readBuf;

                        ArrName = INI_CMD.FreeDrawing_BackGround.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        // TransformColor's result is cast to int and read by Color.FromArgb as
                        // 0xAARRGGBB. For example, 0xFF0000FF gives opaque blue, and a value with
                        // a zero top byte gives a fully transparent color.
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Background = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.FreeDrawing_Ellipse.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        // The ellipse color is kept in Color_Rectangle, the slot the drawing side
                        // reads for this pattern group.
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Rectangle = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.FreeDrawing_ClickDetect.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        // Convert.ToBoolean accepts only "True" or "False" (ignoring case and
                        // surrounding spaces) and throws FormatException on any other text.
                        nowDev.LocalVariable.PaintTool_Var.bClickResultButton = Convert.ToBoolean(value);
                    }
                    break;

                // The keep-line patterns reuse the PaintCross keys and fill the same
                // lsCrossLineSetting list as the cross patterns, but they take their lines from
                // the buffer as written.
                case enPaintTestPattern.FreeDrawing_KeepLine:
                case enPaintTestPattern.PenDrawing_KeepLine:    //common UI
                    {
                        ArrName = INI_CMD.PaintCross_TimeOut.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inTimeOut = readBuf;

                        ArrName = INI_CMD.PaintCross_TimeInterval.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        // Both the retry counter and its upper limit get the interval value, so
                        // the counter starts at its limit each time settings are loaded.
                        nowDev.LocalVariable.PaintTool_Var.inRetry = readBuf;
                        nowDev.LocalVariable.PaintTool_Var.inRetryUplimit = readBuf;

                        ArrName = INI_CMD.PaintCross_Color_Background.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Background = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_Color_Cross.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        // The cross color goes into the start-ellipse slot and the point color
                        // into the end-ellipse slot, which are the slots this group draws with.
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_StartEllipse = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_Color_Point.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_EndEllipse = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_Color_Direction.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Direction = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_Color_Pass.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Pass = Color.FromArgb((int)TransformColor(value));

                        #region 繪畫路徑
                        // m_PaintLineBuf holds the path text for the current pattern. It is read
                        // here rather than from the INI, so it must be filled before this method
                        // is called.
                        value = m_PaintLineBuf;

                        // Cleared before the empty check, so an empty buffer leaves no lines from
                        // a previously loaded pattern.
                        nowDev.LocalVariable.PaintTool_Var.lsCrossLineSetting.Clear();

                        if (String.IsNullOrEmpty(value))
                        {
                            // This break leaves the switch, not the loop, so the method still
                            // returns true, here with an empty line list.
                            break;
                        }
                        List<string> lsLineString = new List<string>();
                        // Each ';' separates one line. A trailing ';' would yield an empty last
                        // entry, which the loop below still turns into a LineSetting_Cross built
                        // from a single empty field.
                        lsLineString = value.Split(';').ToList();

                        foreach (string eachLine in lsLineString)
                        {
                            // The fields are passed as boxed strings in file order.
                            // LineSetting_Cross decides how many fields it needs and how to
                            // convert them.
                            nowDev.LocalVariable.PaintTool_Var.lsCrossLineSetting.Add(new LineSetting_Cross(eachLine.Split(',').Cast<Object>().ToList()));
                        }
                        #endregion
                    }
                    break;

                case enPaintTestPattern.Paint_PaintRectangle:
                case enPaintTestPattern.Paint_PenRectangle:   //common UI
                    {
                        ArrName = INI_CMD.PaintRectangle_TimeOut.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inTimeOut = readBuf;

                        ArrName = INI_CMD.PaintRectangle_FingerNum.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        // The finger count goes to a static field, so it applies to every device,
                        // not just nowDev.
                        CommonExt.StaticVar.iRectFingerNum = readBuf;

                        ArrName = INI_CMD.PaintRectangle_LineGap.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        // iLineGap is static and is also written by the Rectangle3 case, so
                        // whichever rectangle pattern loads last sets it.
                        CommonExt.StaticVar.iLineGap = readBuf;

                        ArrName = INI_CMD.PaintRectangle_TimeInterval.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inRetry = readBuf;
                        nowDev.LocalVariable.PaintTool_Var.inRetryUplimit = readBuf;

                        ArrName = INI_CMD.PaintRectangle_Color_Background.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Background = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_Rectangle.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Rectangle = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_StartPoint.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_StartEllipse = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_EndPoint.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_EndEllipse = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_Direction.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Direction = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_Pass.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Pass = Color.FromArgb((int)TransformColor(value));

                        #region 繪畫路徑
                        // Cleared before the empty check for the same reason as the cross list: to
                        // drop lines left from an earlier load.
                        nowDev.LocalVariable.PaintTool_Var.lsRectangleLineSetting.Clear();

                        value = m_PaintLineBuf;

                        if (String.IsNullOrEmpty(value))
                        {
                            break;
                        }
                        List<string> lslineString = value.Split(';').ToList();

                        foreach (string eachLine in lslineString)
                        {
                            // Each ';'-separated line becomes one LineSetting_Rectangle built from
                            // its comma fields.
                            nowDev.LocalVariable.PaintTool_Var.lsRectangleLineSetting.Add(new LineSetting_Rectangle(eachLine.Split(',').Cast<Object>().ToList()));
                        }

                        #endregion
                    }
                    break;

                // Rectangle3 reads the same PaintRectangle keys as the plain rectangle case, but
                // from its own section, and keeps its finger count in iRect3FingerNum. It also
                // reads a range width used to compute its four path lines.
                case enPaintTestPattern.Paint_PaintRectangle3:
                case enPaintTestPattern.Paint_PenRectangle3:  //common UI
                    {
                        ArrName = INI_CMD.PaintRectangle_TimeOut.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inTimeOut = readBuf;

                        ArrName = INI_CMD.PaintRectangle_LineGap.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        CommonExt.StaticVar.iLineGap = readBuf;

                        ArrName = INI_CMD.PaintRectangle_FingerNum.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        CommonExt.StaticVar.iRect3FingerNum = readBuf;

                        ArrName = INI_CMD.PaintRectangle_TimeInterval.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inRetry = readBuf;
                        nowDev.LocalVariable.PaintTool_Var.inRetryUplimit = readBuf;

                        ArrName = INI_CMD.PaintRectangle_Color_Background.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Background = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_Rectangle.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Rectangle = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_StartPoint.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_StartEllipse = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_EndPoint.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_EndEllipse = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_Color_Direction.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Direction = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintRectangle_RangeWidth.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        double dRangeWidth = Convert.ToDouble(value);

                        ArrName = INI_CMD.PaintRectangle_Color_Pass.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Pass = Color.FromArgb((int)TransformColor(value));

                        #region 繪畫路徑

                        // Cleared first, so both the empty-buffer exit and the range-width failure
                        // below leave this list empty.
                        nowDev.LocalVariable.PaintTool_Var.lsRectangle3LineSetting.Clear();

                        // Here the buffer acts only as a gate. Its content is never parsed,
                        // because the four lines are computed from the panel values below.
                        value = m_PaintLineBuf;

                        if (String.IsNullOrEmpty(value))
                        {
                            break;
                        }

                        // Opens the device's profile file so the computed lines can be written
                        // back into it.
                        var iniTool = new INI_Tool(nowDev.LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

                        List<string> lsLineString_Rect3 = new List<string>();

                        string strArea = "Panel_Info";
                        // Convert.ToInt32 throws when the stored value is not an integer. These
                        // two counts divide the panel size into per-channel steps below.
                        int TX = Convert.ToInt32(nowDev.m_GBV._SensorTestTool_.GetMainSetValue(strArea, enPanel_Info.ReportMaxCycle.ToString()));
                        int RX = Convert.ToInt32(nowDev.m_GBV._SensorTestTool_.GetMainSetValue(strArea, enPanel_Info.ReportMinCycle.ToString()));
                        double Panel_Width = Convert.ToDouble(nowDev.m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.DisX.ToString()));
                        double Panel_Height = Convert.ToDouble(nowDev.m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.DisY.ToString()));

                        // The panel size per channel is multiplied by the range width. For
                        // example, width 300 with TX 30 and range 2 gives 10 × 2 = 20. Math.Round
                        // with zero digits rounds halves to even, so 12.5 becomes 12. A TX of 0
                        // gives infinity rather than an exception, because the division is done in
                        // double.
                        var dWidth = Math.Round((Panel_Width / TX) * dRangeWidth, 0);
                        var dHeight = Math.Round((Panel_Height / RX) * dRangeWidth, 0);

                        // The smaller channel count bounds how many range-width bands fit across
                        // the panel.
                        int count = Math.Min(TX, RX);

                        // For example, with 3 fingers, range 2 and count 20, 6 ≤ 20 passes; with
                        // range 8, 24 > 20 fails. The test uses the finger count that was just
                        // stored above.
                        if (CommonExt.StaticVar.iRect3FingerNum * dRangeWidth > count)
                        {
                            MyUIPage.ShowErrorDialog(Application.ProductName, "Setting of Range Width Exceeds the Number of Channels.", UIStyle.Red, true);
                            // Returns after showing the error. Timeouts, colors and static values
                            // from this call stay set, and the Rect3 line list stays empty.
                            return false;
                        }
                        else
                        {
                            // Builds four lines, one per side, each ending in its direction. For a
                            // 300 × 200 panel with dWidth 20 and dHeight 10, the first line is
                            // "1,0,0,300,10,20,10,LeftToRight" and the third starts at y = 200 −
                            // 10 = 190.
                            lsLineString_Rect3.Add(string.Format("1,0,0,{0},{1},{2},{3},LeftToRight", Panel_Width, dHeight, dWidth, dHeight));
                            // Unlike the other three lines, this one ends with a comma, so its
                            // Split below yields one extra empty field.
                            lsLineString_Rect3.Add(string.Format("2,{0},0,{1},{2},{3},{4},TopToBottom,", Panel_Width - dWidth, dWidth, Panel_Height, dWidth, dHeight));
                            lsLineString_Rect3.Add(string.Format("3,0,{0},{1},{2},{3},{4},RightToLeft", Panel_Height - dHeight, Panel_Width, dHeight, dWidth, dHeight));
                            lsLineString_Rect3.Add(string.Format("4,0,0,{0},{1},{2},{3},BottomToTop", dWidth, Panel_Height, dWidth, dHeight));
                        }

                        // Joined with ';', the same separator the path buffer uses, so a later
                        // read of this INI value splits back into the same four lines.
                        string dup = string.Format("{0};{1};{2};{3}",
                                lsLineString_Rect3[0].ToString(),
                                lsLineString_Rect3[1].ToString(),
                                lsLineString_Rect3[2].ToString(),
                                lsLineString_Rect3[3].ToString());
                        // The same text is written under both Rectangle3 section names, so the
                        // finger and pen variants share one set of lines whichever of them was
                        // loaded.
                        iniTool.IniWriteValue("Paint_PaintRectangle3", "LineSetting_Rect3", dup);
                        iniTool.IniWriteValue("Paint_PenRectangle3", "LineSetting_Rect3", dup);

                        foreach (string x in lsLineString_Rect3)
                        {
                            // The computed strings, not the file contents, are what the device's
                            // list receives.
                            nowDev.LocalVariable.PaintTool_Var.lsRectangle3LineSetting.Add(new LineSetting_Rectangle3(x.Split(',').Cast<Object>().ToList()));
                        }
                        #endregion
                    }
                    break;

                // The cross patterns read the PaintCross keys from their own section, plus a
                // line-width percentage. They then build two diagonal lines from the panel size
                // and ignore the buffer's content.
                case enPaintTestPattern.Paint_PaintCross:
                case enPaintTestPattern.Paint_PenCross:       //common UI
                    {
                        ArrName = INI_CMD.PaintCross_TimeOut.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inTimeOut = readBuf;

                        ArrName = INI_CMD.PaintCross_TimeInterval.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inRetry = readBuf;
                        nowDev.LocalVariable.PaintTool_Var.inRetryUplimit = readBuf;

                        ArrName = INI_CMD.PaintCross_Color_Background.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Background = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_Color_Cross.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_StartEllipse = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_Color_Point.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_EndEllipse = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_Color_Direction.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Direction = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_Color_Pass.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Pass = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintCross_LineWidth_Percentage.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        double dWidth = Convert.ToDouble(value);

                        #region 繪畫路徑

                        value = m_PaintLineBuf;

                        // Cleared before the gate check, so an empty buffer leaves the cross list
                        // empty.
                        nowDev.LocalVariable.PaintTool_Var.lsCrossLineSetting.Clear();

                        if (String.IsNullOrEmpty(value))
                        {
                            break;
                        }
                        // Used only to write the computed lines back to the profile.
                        var iniTool = new INI_Tool(nowDev.LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                        List<string> lsLineString_Cross3 = new List<string>();

                        string strArea = "Panel_Info";
                        // TX and RX are read here but not used by the cross computation below;
                        // only the panel width and height are.
                        int TX = Convert.ToInt32(nowDev.m_GBV._SensorTestTool_.GetMainSetValue(strArea, enPanel_Info.ReportMaxCycle.ToString()));
                        int RX = Convert.ToInt32(nowDev.m_GBV._SensorTestTool_.GetMainSetValue(strArea, enPanel_Info.ReportMinCycle.ToString()));
                        double Panel_Width = Convert.ToDouble(nowDev.m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.DisX.ToString()));
                        double Panel_Height = Convert.ToDouble(nowDev.m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.DisY.ToString()));

                        // The corner (0, H) is measured against the line from (0, 0) to (W, H).
                        // The panel size is truncated to int for these Points.
                        var pt = new Point(0, (int)Panel_Height);
                        decimal Distance = (decimal)DistanceForPointToABLine(pt, new Point(0, 0), new Point((int)Panel_Width, (int)Panel_Height));
                        // The line width is that distance scaled by the percentage. For example, a
                        // distance of 120 with 10 gives 12.0, which rounds to 12.
                        var Width = Math.Round((double)Distance / 100 * dWidth, 0);

                        // Two corner-to-corner lines: LT_RB from (0, 0) to (W, H), and RT_LB from
                        // (W, 0) to (0, H). For 300 × 200 and width 12, these are
                        // "Line_1,0,0,300,200,12,LT_RB" and "Line_2,300,0,0,200,12,RT_LB".
                        lsLineString_Cross3.Add(string.Format("Line_1,0,0,{0},{1},{2},LT_RB", Panel_Width, Panel_Height, Width));
                        lsLineString_Cross3.Add(string.Format("Line_2,{0},0,0,{1},{2},RT_LB", Panel_Width, Panel_Height, Width));

                        string dup = string.Format("{0};{1}",
                            lsLineString_Cross3[0].ToString(),
                            lsLineString_Cross3[1].ToString());
                        // Written under the Cross3 section names, not under INI_SectorName, so the
                        // Paint_PaintCross and Paint_PenCross sections themselves are not changed.
                        iniTool.IniWriteValue("Paint_PenCross3", "LineSetting_Cross3", dup);
                        iniTool.IniWriteValue("Paint_PaintCross3", "LineSetting_Cross3", dup);

                        foreach (string x in lsLineString_Cross3)
                        {
                            // These go into the same lsCrossLineSetting list the keep-line
                            // patterns fill, replacing whatever that list held before the Clear
                            // above.
                            nowDev.LocalVariable.PaintTool_Var.lsCrossLineSetting.Add(new LineSetting_Cross(x.Split(',').Cast<Object>().ToList()));
                        }
                        #endregion
                    }
                    break;

                // Finger detection loads no path lines, so m_PaintLineBuf is not read for this
                // pattern.
                case enPaintTestPattern.Paint_FingerDetection:    //common UI
                    {
                        ArrName = INI_CMD.PaintFingerDetect_TimeOut.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inTimeOut = readBuf;

                        ArrName = INI_CMD.PaintFingerDetect_Color_Background.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Background = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintFingerDetect_Color_Pass.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        // The pass color is kept in the Color_Rectangle slot, which is what this
                        // pattern draws with.
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Rectangle = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintFingerDetect_FingerNum.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        // Static like the rectangle finger counts, so the count is shared across
                        // devices.
                        CommonExt.StaticVar.iDetect_FingerNum = readBuf;

                        // Gets the description directly and splits it; the resulting key/default
                        // pair has the same shape that DescArr gives elsewhere.
                        ArrName = ThirdPartyTools.EnumTool.GetEnumDescription(INI_CMD.PaintFingerDetect_SwipeWaitTime).Split('=').Select(x => x.Trim()).ToArray();

                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        // The swipe wait time goes into inCountDown and falls back to 0 when the
                        // value cannot be parsed.
                        nowDev.LocalVariable.PaintTool_Var.inCountDown = readBuf;
                    }
                    break;

                // The trajectory rectangle patterns keep detection flags, a corner range and a
                // reliability level in _TrajectoryRectangle. They also read a fail color that the
                // earlier cases do not set.
                case enPaintTestPattern.Paint_Trajectory_Rectangle:
                case enPaintTestPattern.PenDrawing_trajectory_Rectangle:    //common UI
                    {
                        ArrName = INI_CMD.PaintTrajectoryRectangle_TimeInterval.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        // Retry counter and limit both start at the interval value, as in the
                        // other cases.
                        nowDev.LocalVariable.PaintTool_Var.inRetry = readBuf;
                        nowDev.LocalVariable.PaintTool_Var.inRetryUplimit = readBuf;
                        ArrName = INI_CMD.PaintTrajectoryRectangle_TimeOut.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inTimeOut = readBuf;

                        ArrName = INI_CMD.PaintTrajectoryRectangle_OverRange.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        // bool.Parse throws on anything other than "True" or "False", ignoring
                        // case and surrounding spaces.
                        nowDev.LocalVariable.PaintTool_Var._TrajectoryRectangle.bDetectOverRange = bool.Parse(value);

                        ArrName = INI_CMD.PaintTrajectoryRectangle_Random.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._TrajectoryRectangle.bDetectRandomPoint = bool.Parse(value);

                        ArrName = INI_CMD.PaintTrajectoryRectangle_CornerRange.DescArr('=').Select(x => x.Trim()).ToArray();
                        // The percent sign is stripped so a value such as "15%" parses as 15.
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]).Replace("%", "");
                        // The parse writes straight into the field through out, so unparseable
                        // text sets RangeWidth to 0.
                        double.TryParse(value, out nowDev.LocalVariable.PaintTool_Var._TrajectoryRectangle.RangeWidth);

                        ArrName = INI_CMD.PaintTrajectoryRectangle_Color_Background.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Background = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintTrajectoryRectangle_Color_Rectangle.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Rectangle = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintTrajectoryRectangle_Color_Pass.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Pass = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintTrajectoryRectangle_Color_Fail.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Fail = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintTrajectoryRectangle_CornerReliability.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        // The stored text is converted to a TestReliability member by
                        // EnumTool.ParseEnum.
                        nowDev.LocalVariable.PaintTool_Var._TrajectoryRectangle.CornerReliability = EnumTool.ParseEnum<TestReliability>(value);
                    }
                    break;

                // The trajectory cross patterns read their own timing, detection and range keys.
                // Their four colors, however, come from the PaintTrajectoryRectangle keys, looked
                // up under the current cross section name.
                case enPaintTestPattern.Paint_Trajectory_Cross:
                case enPaintTestPattern.PenDrawing_trajectory_Cross:    //common UI
                    {
                        ArrName = INI_CMD.PaintTrajectoryCross_TimeInterval.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inRetry = readBuf;
                        nowDev.LocalVariable.PaintTool_Var.inRetryUplimit = readBuf;
                        ArrName = INI_CMD.PaintTrajectoryCross_TimeOut.DescArr('=').Select(x => x.Trim()).ToArray();
                        int.TryParse(ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]), out readBuf);
                        nowDev.LocalVariable.PaintTool_Var.inTimeOut = readBuf;

                        ArrName = INI_CMD.PaintTrajectoryCross_OverRange.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._TrajectoryCross.bDetectOverRange = bool.Parse(value);

                        ArrName = INI_CMD.PaintTrajectoryCross_Random.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._TrajectoryCross.bDetectRandomPoint = bool.Parse(value);

                        ArrName = INI_CMD.PaintTrajectoryCross_Range.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]).Replace("%", "");
                        // As with the rectangle range, the "%" is removed and a failed parse
                        // leaves the field at 0.
                        double.TryParse(value, out nowDev.LocalVariable.PaintTool_Var._TrajectoryCross.RangeWidth);

                        // The rectangle color key is looked up under the cross section, so a cross
                        // section needs entries under those key names, or ReturnDefaultValue falls
                        // back to the given defaults.
                        ArrName = INI_CMD.PaintTrajectoryRectangle_Color_Background.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Background = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintTrajectoryRectangle_Color_Rectangle.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Rectangle = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintTrajectoryRectangle_Color_Pass.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Pass = Color.FromArgb((int)TransformColor(value));

                        ArrName = INI_CMD.PaintTrajectoryRectangle_Color_Fail.DescArr('=').Select(x => x.Trim()).ToArray();
                        value = ReturnDefaultValue(TestItemNameDefine.enPaintingTest, INI_SectorName, ArrName[0], ArrName[1]);
                        nowDev.LocalVariable.PaintTool_Var._ComColor.Color_Fail = Color.FromArgb((int)TransformColor(value));
                    }
                    break;
            }

            // Reached for every pattern that has a spec entry and does not fail the Rectangle3
            // range check, including patterns without a case in the switch.
            return true;
        }
    }
}
