// Stand-in for Excel.Range, FormatConditions and the colour-scale objects (ColorScale,
// ColorScaleCriteria, ColorScaleCriterion, FormatColor) of the Excel COM interop
// (Microsoft.Office.Interop.Excel), over NPOI cells and HSSF conditional formatting.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Worksheet ws;
        private readonly int iFirstRow, iFirstCol, iLastRow, iLastCol;

        internal Range(Worksheet ws, int iFirstRow, int iFirstCol, int iLastRow, int iLastCol)
        {
            this.ws = ws;
            this.iFirstRow = iFirstRow;
            this.iFirstCol = iFirstCol;
            this.iLastRow = iLastRow;
            this.iLastCol = iLastCol;
        }

        public FormatConditions FormatConditions
        {
            get { return new FormatConditions(ws, new CellRangeAddress(iFirstRow, iLastRow, iFirstCol, iLastCol)); }
        }

        /// <summary>
        /// Copies values and cell styles to the cells starting at the destination's top-left cell.
        /// </summary>
        public object Copy(object Destination)
        {
            Range to = (Range)Destination;
            for (int r = iFirstRow; r <= iLastRow; r++)
            {
                IRow rowFrom = ws.sheet.GetRow(r);
                int rTo = to.iFirstRow + r - iFirstRow;
                IRow rowTo = to.ws.sheet.GetRow(rTo);
                for (int c = iFirstCol; c <= iLastCol; c++)
                {
                    ICell from = rowFrom == null ? null : rowFrom.GetCell(c);
                    int cTo = to.iFirstCol + c - iFirstCol;
                    if (from == null)
                    {
                        ICell old = rowTo == null ? null : rowTo.GetCell(cTo);
                        if (old != null)
                            rowTo.RemoveCell(old);
                        continue;
                    }
                    if (rowTo == null)
                        rowTo = to.ws.sheet.CreateRow(rTo);
                    ICell cell = rowTo.GetCell(cTo) ?? rowTo.CreateCell(cTo);
                    switch (from.CellType)
                    {
                        case CellType.Numeric: cell.SetCellValue(from.NumericCellValue); break;
                        case CellType.String: cell.SetCellValue(from.StringCellValue); break;
                        case CellType.Boolean: cell.SetCellValue(from.BooleanCellValue); break;
                        // The formula text is copied unchanged in this stub, whereas Excel shifts
                        // the formula's relative references by the offset between the source and
                        // destination cells.
                        case CellType.Formula: cell.SetCellFormula(from.CellFormula); break;
                        case CellType.Error: cell.SetCellErrorValue(from.ErrorCellValue); break;
                        default: cell.SetBlank(); break;
                    }
                    cell.CellStyle = from.CellStyle;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces What in the text cells of the range; "*" and "?" are wildcards, "~" makes the
        /// next character literal. As when typed into Excel, a result that is a number becomes a
        /// number and an empty result empties the cell.
        /// </summary>
        public bool Replace(object What, object Replacement, object LookAt, object SearchOrder, object MatchCase,
            object MatchByte, object SearchFormat, object ReplaceFormat)
        {
            // SearchOrder, MatchByte, SearchFormat and ReplaceFormat are ignored in this stub,
            // where Excel applies them. A LookAt that is not an XlLookAt matches whole cells, and
            // a MatchCase that is not a bool ignores case.
            string strWhat = (string)What;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < strWhat.Length; i++)
            {
                if (strWhat[i] == '~' && i + 1 < strWhat.Length)
                    sb.Append(Regex.Escape(strWhat[++i].ToString()));
                else if (strWhat[i] == '*')
                    sb.Append(".*");
                else if (strWhat[i] == '?')
                    sb.Append('.');
                else
                    sb.Append(Regex.Escape(strWhat[i].ToString()));
            }
            string strPattern = LookAt is XlLookAt && (XlLookAt)LookAt == XlLookAt.xlPart ? sb.ToString() : "^" + sb + "$";
            Regex r = new Regex(strPattern, MatchCase is bool && (bool)MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            string strReplacement = ((string)Replacement).Replace("$", "$$");
            for (int iRow = iFirstRow; iRow <= Math.Min(iLastRow, ws.sheet.LastRowNum); iRow++)
            {
                IRow row = ws.sheet.GetRow(iRow);
                if (row == null)
                    continue;
                for (int iCol = iFirstCol; iCol <= Math.Min(iLastCol, row.LastCellNum - 1); iCol++)
                {
                    ICell cell = row.GetCell(iCol);
                    // Only text cells are searched in this stub; Excel's Replace also changes
                    // numbers and the text of formulas.
                    if (cell == null || cell.CellType != CellType.String || !r.IsMatch(cell.StringCellValue))
                        continue;
                    string strNew = r.Replace(cell.StringCellValue, strReplacement);
                    if (strNew.Length == 0)
                        row.RemoveCell(cell);
                    else
                        SetTypedValue(cell, strNew);
                }
            }
            return true;
        }

        internal static void SetTypedValue(ICell cell, string strValue)
        {
            double d;
            if (double.TryParse(strValue, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                cell.SetCellValue(d);
            else
                cell.SetCellValue(strValue);
        }

        /// <summary>
        /// "B3" or "B3:D9" to zero-based first row, first column, last row, last column.
        /// </summary>
        internal static int[] ParseAddress(string strAddress)
        {
            string[] parts = strAddress.Split(':');
            int[] a = ParseCell(parts[0]);
            int[] b = parts.Length > 1 ? ParseCell(parts[1]) : a;
            return new int[] { Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[0], b[0]), Math.Max(a[1], b[1]) };
        }

        private static int[] ParseCell(string strCell)
        {
            Match m = Regex.Match(strCell.Trim(), @"^\$?([A-Za-z]{1,3})\$?([0-9]+)$");
            int iRow = m.Success ? int.Parse(m.Groups[2].Value) : 0;
            if (iRow < 1 || iRow > 65536)
                throw new ArgumentException("Not a cell address: " + strCell);
            int iCol = 0;
            foreach (char c in m.Groups[1].Value.ToUpperInvariant())
                iCol = iCol * 26 + (c - 'A' + 1);
            if (iCol > 256)
                throw new ArgumentException("Not a cell address: " + strCell);
            return new int[] { iRow - 1, iCol - 1 };
        }
    }

    public class FormatConditions
    {
        private readonly Worksheet ws;
        private readonly CellRangeAddress region;

        internal FormatConditions(Worksheet ws, CellRangeAddress region)
        {
            this.ws = ws;
            this.region = region;
        }

        /// <summary>
        /// Adds a 2- or 3-colour scale over the range and returns it as a ColorScale.
        /// </summary>
        public object AddColorScale(int ColorScaleType)
        {
            ISheetConditionalFormatting cf = ws.sheet.SheetConditionalFormatting;
            IConditionalFormattingRule rule = cf.CreateConditionalFormattingColorScaleRule();
            rule.ColorScaleFormatting.NumControlPoints = ColorScaleType;
            cf.AddConditionalFormatting(new CellRangeAddress[] { region }, rule);
            return new ColorScale(rule.ColorScaleFormatting);
        }
    }

    public class ColorScale
    {
        internal ColorScale(IColorScaleFormatting csf)
        {
            ColorScaleCriteria = new ColorScaleCriteria(csf);
        }

        public ColorScaleCriteria ColorScaleCriteria { get; private set; }
    }

    public class ColorScaleCriteria
    {
        private readonly IColorScaleFormatting csf;

        internal ColorScaleCriteria(IColorScaleFormatting csf)
        {
            this.csf = csf;
        }

        /// <summary>
        /// Criteria are numbered from 1.
        /// </summary>
        public ColorScaleCriterion this[object Index]
        {
            get { return new ColorScaleCriterion(csf, Convert.ToInt32(Index) - 1); }
        }
    }

    public class ColorScaleCriterion
    {
        private readonly IColorScaleFormatting csf;
        private readonly int i;

        internal ColorScaleCriterion(IColorScaleFormatting csf, int i)
        {
            this.csf = csf;
            this.i = i;
            FormatColor = new FormatColor((HSSFExtendedColor)csf.Colors[i]);
        }

        public XlConditionValueTypes Type
        {
            get
            {
                RangeType t = csf.Thresholds[i].RangeType;
                return t == RangeType.MIN ? XlConditionValueTypes.xlConditionValueLowestValue
                    : t == RangeType.MAX ? XlConditionValueTypes.xlConditionValueHighestValue
                    : XlConditionValueTypes.xlConditionValuePercentile;
            }
            set
            {
                // Any type other than lowest or highest value becomes a percentile in this stub,
                // so xlConditionValueNumber, xlConditionValuePercent and xlConditionValueFormula
                // are not kept as Excel keeps them.
                csf.Thresholds[i].RangeType = value == XlConditionValueTypes.xlConditionValueLowestValue ? RangeType.MIN
                    : value == XlConditionValueTypes.xlConditionValueHighestValue ? RangeType.MAX
                    : RangeType.PERCENTILE;
            }
        }

        public object Value
        {
            get { return csf.Thresholds[i].Value; }
            // The value must convert to a number in this stub, where Excel also takes a formula.
            set { csf.Thresholds[i].Value = Convert.ToDouble(value); }
        }

        public FormatColor FormatColor { get; private set; }
    }

    public class FormatColor
    {
        private readonly HSSFExtendedColor color;

        internal FormatColor(HSSFExtendedColor color)
        {
            this.color = color;
        }

        /// <summary>
        /// As in Excel, the low byte is red, then green, then blue.
        /// </summary>
        public object Color
        {
            get
            {
                byte[] rgb = color.RGB;
                return rgb[0] | rgb[1] << 8 | rgb[2] << 16;
            }
            set
            {
                // Set on the record: HSSFExtendedColor.RGB's setter leaves the colour unset in NPOI 2.7.2.
                int c = Convert.ToInt32(value);
                color.ExtendedColor.RGBA = new byte[] { (byte)(c & 0xFF), (byte)(c >> 8 & 0xFF), (byte)(c >> 16 & 0xFF), 0xFF };
                color.ExtendedColor.Type = NPOI.HSSF.Record.Common.ExtendedColor.TYPE_RGB;
            }
        }
    }
}
