/*
 * Gives byte offsets and sizes inside a station record of the MP result. MPResult_Shift uses start
 * and end pairs marked _S and _E and has both a V3 and a V6 size. MPResult_Shift_New keeps the
 * first 32 offsets, adds a tool version field, and moves the barcode to 40 through 174. The Chrome
 * IDs follow, then the station number at 179, one below StationV6_Sz of 180. Several members share
 * a value, such as Reserved_S and StationV3_Sz at 60, so converting such a value back to a name
 * can give either member.
 */
namespace FuncMethodCmd.Tools
{
    internal enum MPResult_Shift
    {
        WeekofYear          = 0,
        Year                = 1,
        FWVer_S             = 2,
        FWVer_E             = 9,
        ModelName_S         = 10,
        ModelName_E         = 28,
        SensorRet_0         = 29,
        SensorRet_1         = 30,
        SensorRet_2         = 31,
        BarCode_S           = 32,
        BarCode_E           = 94,
        Reserved_S          = 60,
        Reserved_E          = 98,
        Station_Num         = 99,
        StationV3_Sz        = 60,
        StationV6_Sz        = 100,
    }

    /// <summary>
    /// MPResult.json general, Chrome ID, FW ID reorganize V2.0
    /// </summary>
    internal enum MPResult_Shift_New
    {
        WeekofYear          = 0,
        Year                = 1,
        FWVer_S             = 2,
        FWVer_E             = 9,
        ModelName_S         = 10,
        ModelName_E         = 28,
        SensorRet_0         = 29,
        SensorRet_1         = 30,
        SensorRet_2         = 31,
        ToolVer_S           = 32,
        ToolVer_E           = 39,
        BarCode_S           = 40,
        BarCode_E           = 174,
        Chrome_Customer_ID_L= 175,
        Chrome_Customer_ID_H= 176,
        Chrome_FW_ID_L      = 177,
        Chrome_FW_ID_H      = 178,
        Station_Num         = 179,
        Reserved_L          = 900,
        Reserved_H          = 990,
        MPResult_Ver_S      = 991,
        MPResult_Ver_E      = 994,
        Chrome_Customer_ID_L_900= 995,
        Chrome_Customer_ID_H_900= 996,
        Chrome_FW_ID_L_900  = 997,
        Chrome_FW_ID_H_900  = 998,
        Reserved            = 999,
        StationV3_Sz        = 60,
        StationV6_Sz        = 180,
    }
}
