/*
 * Extension helpers that read an enum's description through EnumTool, either whole or split on a
 * separator with each piece trimmed. StringValueAttribute only carries a string.
 */
using System;
using System.Linq;

namespace ThirdPartyTools
{
    //資料定義
    public class StringValueAttribute : Attribute
    {
        public string StringValue { get; protected set; }

        public StringValueAttribute(string value)
        {
            this.StringValue = value;
        }
    }

    public static class EnumExtensions
    {
        public static string Desc(this object value)
        {
            // A value that is not an enum throws InvalidCastException at this cast.
            return EnumTool.GetEnumDescription((Enum)value);
        }

        public static string[] DescArr(this object value, Char Keyword)
        {
            // For example, "A, B ,C" split on ',' gives "A", "B" and "C".
            var retVale = EnumTool.GetEnumDescription((Enum)value).Split(Keyword);

            return retVale.Select(x => x.Trim()).ToArray();

        }

        public static class AttributeExtension
        {
        }
    }
}
