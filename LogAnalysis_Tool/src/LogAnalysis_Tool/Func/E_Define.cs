/*
 * Gathers parsing states, parse and error result codes, and three small value structs for the log
 * tool. Error_Define and ChargeCurveValue carry readable Description text that
 * EnumTool.GetEnumDescription can return as a message. The other enums carry no Description, so
 * text lookups resolve them by member name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LogAnalysis_Tool.Func
{
    /// <summary>
    /// Each state has a distinct value from 0 to 10, and no member carries a Description, so text
    /// lookups must use the member names as written.
    /// </summary>
    public enum Enum_ParseStatus
    {
        ToGetSeciton = 0,
        ToSpecIdx = 1,
        ToSpecData = 2,
        ToDataIdx = 3,
        Goto_RawData = 4,
        RawData = 5,
        RawDataEnd = 6,
        ToFindSpec = 7,
        ToGet_SpecEnd = 8,
        Goto_ShortRawData = 9,
        Data_Error = 10,
    }

    /// <summary>
    /// 數值曲線列舉
    /// </summary>
    public enum ChargeCurveValue
    {
        [Description("OneShot_Sine MaxData")]
        Max = 0,
        [Description("OneShot_Sine AvgData")]
        Avg = 1
    }

    public enum Enum_Parse_Short_Ret
    {
        getdata_pass = 0,
        nextline_is_y = 1,
        getdata_error = 2,
        goto_nextSection = 3,
    }

    /// <summary>
    /// Pass is 0 and every nonzero member describes a failure; the Description holds the message
    /// text.
    /// </summary>
    public enum Error_Define
    {
        [Description("Pass")]
        Pass = 0,
        [Description("Failed to load a File.")]
        LoadFile = 1,
        [Description("Profile Version of Logs are not compatible")]
        ProfileVer = 2,
        [Description("IC type of Logs are not compatible")]
        ICType = 3,
        [Description("X channel of Logs are not compatible")]
        XSize = 4,
        [Description("Y channel of Logs are not compatible")]
        YSize = 5,
        [Description("Profile version didn't match")]
        ProfileVer_profile = 6,
        [Description("The IC type of profile and Logs do not match")]
        ICType_profile = 7,
        [Description("The X channel of profile and Logs do not match")]
        XSize_profile = 8,
        [Description("The y channel of profile and Logs do not match")]
        YSize_profile = 9,
        [Description("Short data is NG")]
        ShortNG = 10,
        [Description("Open data is NG")]
        OpenNG = 11,
        [Description("Log spec. format is not correct")]
        SpecFormatErr = 12,
        [Description("Failed to parse short data.")]
        ShortDataErr = 13,

        [Description("Failed to classfiy logs.")]
        ClassifyLogFail = 14,
        [Description("The matched log was not found.")]
        NotFoundMatchedFile = 15,
        [Description("The valid log was not found.")]
        NoValidFile = 16,
    }

    /// <summary>
    /// All three flags are false in a default instance.
    /// </summary>
    public struct GenData
    {
        public bool bGen_TxRxDiff;
        public bool bGen_Uni_Win;
        public bool bGen_MicroOpen_RxD_TxAvgD;
    }

    public struct LogList
    {
        public string full_fn;
        public int tp_idx;
        public double dVal;
    }

    /// <summary>
    /// A default instance leaves filename null, and copying the struct copies only the list
    /// reference, so both copies add to the same list.
    /// </summary>
    public struct strBarData
    {
        public int iTotalCnt;
        public List<string> filename;
    }
}
