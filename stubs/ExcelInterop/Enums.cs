// Stand-in for the enums of the Excel COM interop (Microsoft.Office.Interop.Excel) that
// ExcelExportDLL uses; values as in Excel's type library.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlExcel8 = 56,
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
    }

    public enum XlConditionValueTypes
    {
        xlConditionValueLowestValue = 1,
        xlConditionValueHighestValue = 2,
        xlConditionValuePercentile = 5,
    }

    public enum XlLookAt
    {
        xlPart = 2,
    }

    public enum XlSearchOrder
    {
        xlByRows = 1,
    }
}
