/*
 * Extension methods that cast any object to Enum and return its Description text from
 * EnumTool_LAT, either whole or split on a separator. StringValueAttribute holds one string, set
 * by its constructor.
 */
using System.Linq;

namespace LogAnalysisTool_Lib.Func
{
    using System;

    public class StringValueAttribute : Attribute
    {
        public string StringValue { get; protected set; }
        public StringValueAttribute(string value)
        {
            this.StringValue = value;
        }
    }
    public static class EnumExtensions_LAT
    {
        public static string Desc_LAT(this object value)
        {
            string enumResult = EnumTool_LAT.GetEnumDescription((Enum)value);
            return enumResult;
        }

        /// <summary>
        /// Splits the description and trims each piece, e.g. "A, B ,C" split on ',' gives "A", "B"
        /// and "C"; a non-enum value fails at the cast.
        /// </summary>
        public static string[] DescArr_LAT(this object value, char Keyword)
        {
            string[] split = EnumTool_LAT.GetEnumDescription((Enum)value).Split(Keyword);
            return split.Select(x => x.Trim()).ToArray();
        }
    }
}
