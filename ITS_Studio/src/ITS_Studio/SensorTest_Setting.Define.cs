/*
 * Holds the fixed names and defaults for the sensor-test settings form. INI_CMD pairs each
 * painting-pattern setting with its key text and default in a Description attribute. The other
 * enums give positions or key names as plain integers starting at 0. IniResource fixes one
 * TestItemNameDefine value for the form to select after a rebuild.
 */
using System.ComponentModel;
using CommonExt;

namespace ITS_Studio
{
    /// <summary>
    /// Keys of the painting-pattern sections: each Description is "key in the section=default".
    /// </summary>
    public enum INI_CMD
    {
        /// <summary>
        /// The key that applies is the text before '=' in the Description, not the member name, so
        /// a member's name and its key can differ. For example, PaintCross_TimeInterval carries the
        /// key Retry.
        /// </summary>
        [Description("TimeOut(s)=30")]
        FreeDrawing_Common,
        [Description("Color_Background=FFFFFF")]
        FreeDrawing_BackGround,
        [Description("Color_Ellipse=00FF00")]
        FreeDrawing_Ellipse,
        [Description("ClickResultButton=False")]
        FreeDrawing_ClickDetect,
        [Description("TimeOut(s)=60")]
        PaintCross_TimeOut,
        [Description("Retry=0")]
        PaintCross_TimeInterval,
        /// <summary>
        /// PaintCross and PaintRectangle colours are written with a 0x prefix, such as 0xFFFFFF.
        /// FreeDrawing, PaintFingerDetect and PaintTrajectory colours are six bare hex digits, such
        /// as FFFFFF. Any parser of these defaults must accept both forms.
        /// </summary>
        [Description("Color-Background=0xFFFFFF")]
        PaintCross_Color_Background,
        [Description("Color-StartEllipse=0x00BFFF")]
        PaintCross_Color_Cross,
        [Description("Color-EndEllipse=0x0009B2")]
        PaintCross_Color_Point,
        [Description("Color-Direction=0x8080FF")]
        PaintCross_Color_Direction,
        [Description("Color-PassEllipse=0x008000")]
        PaintCross_Color_Pass,
        [Description("LineWidth_Percentage=5")]
        PaintCross_LineWidth_Percentage,
        /// <summary>
        /// The same key text, such as TimeOut(s), appears under several members. A key is therefore
        /// unique only together with the section its member belongs to.
        /// </summary>
        [Description("TimeOut(s)=60")]
        PaintRectangle_TimeOut,
        [Description("Retry=3")]
        PaintRectangle_TimeInterval,
        [Description("FingerNumber=1")]
        PaintRectangle_FingerNum,
        [Description("LineGap=1")]
        PaintRectangle_LineGap,
        [Description("RangeWidth=5")]
        PaintRectangle_RangeWidth,
        [Description("Color-Background=0xFFFFFF")]
        PaintRectangle_Color_Background,
        [Description("Color-Rectangle=0xFF00FF")]
        PaintRectangle_Color_Rectangle,
        [Description("Color-StartEllipse=0x00BFFF")]
        PaintRectangle_Color_StartPoint,
        [Description("Color-EndEllipse=0x0009B2")]
        PaintRectangle_Color_EndPoint,
        [Description("Color-Direction=0x8080FF")]
        PaintRectangle_Color_Direction,
        [Description("Color-PassEllipse=0x008000")]
        PaintRectangle_Color_Pass,
        [Description("TimeOut(s)=30")]
        PaintFingerDetect_TimeOut,
        [Description("FingerNum=1")]
        PaintFingerDetect_FingerNum,
        [Description("SwipeWaitTime=3")]
        PaintFingerDetect_SwipeWaitTime,
        [Description("Color_Background=FFFFFF")]
        PaintFingerDetect_Color_Background,
        [Description("Color_Pass=00FF00")]
        PaintFingerDetect_Color_Pass,
        [Description("TimeOut(s)=30")]
        PaintTrajectoryRectangle_TimeOut,
        [Description("TimeInterval=100")]
        PaintTrajectoryRectangle_TimeInterval,
        [Description("OverRange=5")]
        PaintTrajectoryRectangle_OverRange,
        [Description("Random=False")]
        PaintTrajectoryRectangle_Random,
        [Description("CornerRange=5")]
        PaintTrajectoryRectangle_CornerRange,
        [Description("CornerReliability=Exact")]
        PaintTrajectoryRectangle_CornerReliability,
        [Description("Color_Background=FFFFFF")]
        PaintTrajectoryRectangle_Color_Background,
        [Description("Color_Rectangle=000000")]
        PaintTrajectoryRectangle_Color_Rectangle,
        [Description("Color_Pass=00FF00")]
        PaintTrajectoryRectangle_Color_Pass,
        [Description("Color_Fail=FF0000")]
        PaintTrajectoryRectangle_Color_Fail,
        [Description("TimeOut(s)=30")]
        PaintTrajectoryCross_TimeOut,
        [Description("TimeInterval=100")]
        PaintTrajectoryCross_TimeInterval,
        [Description("OverRange=5")]
        PaintTrajectoryCross_OverRange,
        [Description("Random=False")]
        PaintTrajectoryCross_Random,
        [Description("Range=5")]
        PaintTrajectoryCross_Range,
    }

    /// <summary>
    /// Positions of the fixture messages in lsFPC_Warning (Fixture_Tip: PickUp, Put, Change).
    /// </summary>
    public enum FPC_WARNING
    {
        /// <summary>
        /// Only PICKUP has an explicit value; PUT and CHANGE take 1 and 2 by order. Inserting or
        /// reordering members shifts every later index.
        /// </summary>
        PICKUP = 0,
        PUT,
        CHANGE
    }

    /// <summary>
    /// Keys of the profile's [IC_Verify] section.
    /// </summary>
    public enum enIC_VERIFY
    {
        /// <summary>
        /// IC_Type is 0 and PID is 1 by declaration order.
        /// </summary>
        IC_Type,
        PID
    }

    /// <summary>
    /// Main sections of the profile.
    /// </summary>
    public enum enMainMethod
    {
        System,
        Panel_Info
    }

    /// <summary>
    /// The node selected after the profile was rebuilt from the device's panel info.
    /// </summary>
    public static class IniResource
    {
        /// <summary>
        /// The value is static readonly, so it is set once when the type initializes and cannot be
        /// reassigned.
        /// </summary>
        public static readonly TestItemNameDefine DataInfo = TestItemNameDefine.enPanel_Info;
    }
}
