using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ThirdPartyTools;

namespace CommonExt
{
    /// <summary>
    /// One hardware key of the panel: its finger ID (1-based, 0 = no key), its position and size.
    /// </summary>
    public struct KEY_TEMPLATE
    {
        public byte _FingerID;
        public Point Start_Point;
        public int iWidth;
        public int iHeight;

        public KEY_TEMPLATE(byte FingerID, Point StartPoint, int Width, int Height)
        {
            _FingerID = FingerID;
            Start_Point = StartPoint;
            iWidth = Width;
            iHeight = Height;
        }
    }

    /// <summary>
    /// The pattern the panel test runs: the start and end coordinates of each line or dot and the
    /// pattern format read from the pattern file.
    /// </summary>
    public class PatternSetting
    {
        public List<PointD> PattenCoordinates_Start = new List<PointD>();
        public List<PointD> PattenCoordinates_End = new List<PointD>();
        public Pattern_Format PatternFormat;
    }

    /// <summary>
    /// Colours of the painting test screen.
    /// </summary>
    public class ComponentColor
    {
        public Color Color_Background = Color.White;
        public Color Color_FigLocation = Color.Gray;
        public Color Color_Rectangle = Color.Black;
        public Color Color_StartEllipse = Color.Green;
        public Color Color_EndEllipse = Color.Red;
        public Color Color_Direction = Color.Blue;
        public Color Color_Pass = Color.Lime;
        public Color Color_Fail = Color.Red;
        public Color Color_TestKey = Color.Yellow;
        public Color Color_TouchKey = Color.Orange;
        public Color Color_PassKey = Color.Lime;
    }

    /// <summary>
    /// Summary of one panel-test pattern, shown as one check-list row.
    /// </summary>
    public class StatisticsData
    {
        public string sPatternName = string.Empty;
        public string sTotalResult = string.Empty;
        public string sBorderMax = string.Empty;
        public string sBorderAverage = string.Empty;
        public string sBorderMin = string.Empty;
        public string sNonBorderMax = string.Empty;
        public string sNonBorderAverage = string.Empty;
        public string sNonBorderMin = string.Empty;
        public string sBorderPassRate = string.Empty;
        public string sNonBorderPassRate = string.Empty;
        public string sNote = string.Empty;
    }

    /// <summary>
    /// One line of a rectangle painting test, kept in the profile as comma-separated fields:
    /// NameID, group, direction, X, Y, width, height. ToString(true) puts the list position iID in
    /// front, which the constructor takes back when eight fields are given.
    /// </summary>
    public struct LineSetting_Rectangle
    {
        public int iID;
        public string NameID;
        public int iGroup;
        public enRectangleDirection DirectionRule;
        public int iXCoordinate;
        public int iYCoordinate;
        public int iWidth;
        public int iHeight;

        public LineSetting_Rectangle(List<object> Items)
        {
            List<string> ls = Items.Select(x => x.ToString().Trim()).ToList();
            int i = 0;
            iID = (ls.Count > 7) ? int.Parse(ls[i++]) : 0;
            NameID = ls[i++];
            iGroup = int.Parse(ls[i++]);
            DirectionRule = (enRectangleDirection)Enum.Parse(typeof(enRectangleDirection), ls[i++]);
            iXCoordinate = int.Parse(ls[i++]);
            iYCoordinate = int.Parse(ls[i++]);
            iWidth = int.Parse(ls[i++]);
            iHeight = int.Parse(ls[i++]);
        }

        public string ToString(bool bWithID)
        {
            string str = string.Format("{0},{1},{2},{3},{4},{5},{6}", NameID, iGroup, DirectionRule, iXCoordinate, iYCoordinate, iWidth, iHeight);
            return bWithID ? string.Format("{0},{1}", iID, str) : str;
        }
    }

    /// <summary>
    /// One rectangle of the three-finger rectangle test, in the same field order as
    /// LineSetting_Rectangle.
    /// </summary>
    public struct LineSetting_Rectangle3
    {
        public int iID;
        public string NameID;
        public int iGroup;
        public enRectangleDirection DirectionRule;
        public int iXCoordinate;
        public int iYCoordinate;
        public int iWidth;
        public int iHeight;

        public LineSetting_Rectangle3(List<object> Items)
        {
            LineSetting_Rectangle ls = new LineSetting_Rectangle(Items);
            iID = ls.iID;
            NameID = ls.NameID;
            iGroup = ls.iGroup;
            DirectionRule = ls.DirectionRule;
            iXCoordinate = ls.iXCoordinate;
            iYCoordinate = ls.iYCoordinate;
            iWidth = ls.iWidth;
            iHeight = ls.iHeight;
        }

        public string ToString(bool bWithID)
        {
            string str = string.Format("{0},{1},{2},{3},{4},{5},{6}", NameID, iGroup, DirectionRule, iXCoordinate, iYCoordinate, iWidth, iHeight);
            return bWithID ? string.Format("{0},{1}", iID, str) : str;
        }
    }

    /// <summary>
    /// One line of a cross painting test, kept as comma-separated fields: NameID, start X, start
    /// Y, end X, end Y, distance, direction, as INI_Name_PaintCross.LineSetting holds them
    /// (ToAttribute writes the same form).
    /// </summary>
    public struct LineSetting_Cross
    {
        public int iID;
        public string NameID;
        public Point StartPoint;
        public Point EndPoint;
        public enCrossDirection DirectionRule;
        public int iDistance;

        public LineSetting_Cross(List<object> Items)
        {
            List<string> ls = Items.Select(x => x.ToString().Trim()).ToList();
            NameID = ls[0];
            StartPoint = new Point(int.Parse(ls[1]), int.Parse(ls[2]));
            EndPoint = new Point(int.Parse(ls[3]), int.Parse(ls[4]));
            iDistance = int.Parse(ls[5]);
            DirectionRule = (enCrossDirection)Enum.Parse(typeof(enCrossDirection), ls[6]);
            iID = (ls.Count > 7) ? int.Parse(ls[7]) : 0;
        }

        public string ToAttribute()
        {
            return string.Format("{0},{1},{2},{3},{4},{5},{6}", NameID, StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y, iDistance, DirectionRule);
        }
    }
}
