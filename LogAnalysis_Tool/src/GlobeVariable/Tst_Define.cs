/*
 * Holds three enums that serve as text lookup tables through EnumTool: section names, noise data
 * kinds and result keys. Each member carries a Description, and for Enum_NoiseData and
 * Enum_KeyName that text differs from the member name, so searches by text must pass the
 * Description.
 */
using System;
using System.ComponentModel;

namespace GlobeVariable
{
    /// <summary>
    /// Enum Section Name
    /// </summary>
    public enum Enum_Section
    {
        [Description("Short_Test")]
        Short_Test = 0,
        [Description("Open_Test")]
        Open_Test = 1,
        [Description("Uniformity_Test")]
        Uniformity_Test = 2,
        [Description("MicroOpen_Test")]
        MicroOpen_Test = 3,
    }

    /// <summary>
    /// The Description includes the part after the colon, so an exact lookup needs "Maximum:1", not
    /// "Maximum".
    /// </summary>
    public enum Enum_NoiseData
    {
        [Description("Maximum:1")]
        _Max_ = 0,
        [Description("Average:2")]
        _Avg_ = 1,
        [Description("FrameCount:4")]
        _FCnt_ = 2,
    }


    /// <summary>
    /// Every member has a Description, so GetValueFromDescription never matches these by member
    /// name; a partial text such as "RawData" resolves to Uniformity_RawDataMax, the first field
    /// containing it.
    /// </summary>
    public enum Enum_KeyName
    {
        [Description("X_SLK")]
        Short_XSLK = 0,
        [Description("X_LK")]
        Short_XLK  = 1,
        [Description("X_DIFF")]
        Short_XDiff= 2,
        [Description("Y_SLK")]
        Short_YSLK = 3,
        [Description("Y_LK")]
        Short_YLK  = 4,
        [Description("Y_DIFF")]
        Short_YDiff= 5,
        [Description("Normal")]
        Open_Normal= 6,
        [Description("Avg")]
        Open_Avg   = 7,
        [Description("RawData_Max")]
        Uniformity_RawDataMax     = 8,
        [Description("RawData_Min")]
        Uniformity_RawDataMin  = 9,
        [Description("Win1_Max")]
        Uniformity_Win1 = 10,
        [Description("Win2_Max")]
        Uniformity_Win2 = 11,
        [Description("TxDiff_Max(%)")]
        Uniformity_TxDiff = 12,
        [Description("RxDiff_Max(%)")]
        Uniformity_RxDiff = 13,
        [Description("Uniformity_Golden")]
        Uniformity_Golden = 14,
        [Description("RX_Delta")]
        MicroOpen_RXDelta = 15,
        [Description("TX_Avg_Delta")]
        MicroOpen_TXAvgDelta = 16,
    }
}
