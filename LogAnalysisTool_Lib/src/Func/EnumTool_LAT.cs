/*
 * Reflection helpers that map enum members to and from the text of their DescriptionAttribute,
 * using the member name when a field has none. Forward lookups call GetField on value.ToString(),
 * so a value with no single matching field, such as a combined flags value, gets null there and
 * the next call throws. Several generic methods rebuild the value list by casting each value to
 * int and parsing it back, which limits them to int-based enums. Reverse lookups scan the enum's
 * public fields and return the first match, by substring or by exact text depending on the method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace LogAnalysisTool_Lib.Func
{
    public static class EnumTool_LAT
    {
        /// <summary>
        /// Returns the position of the value in Enum.GetValues, which is sorted by unsigned
        /// magnitude rather than declaration, e.g. for enum { A = 5, B = 1 } it returns 1 for A; an
        /// undefined value gives -1.
        /// </summary>
        public static int GetEnumIndex(Enum value)
        {
            Type type = value.GetType();
            Array values = Enum.GetValues(type);
            int index = Array.IndexOf(values, value);
            return index;
        }

        //將字串 00110010 轉換為二進位制數字
        public static int BitToInt(string input)
        {
            // Null or empty input is read as zero instead of throwing.
            if (string.IsNullOrEmpty(input))
            {
                input = "0";
            }

            input = input.ToUpper();

            // Removes a binary prefix after upper-casing, e.g. "0b101" becomes "0101" and parses
            // to 5; "00110010" gives 50.
            if (input.Contains("B")) { input = input.Replace("B", ""); }

            // Throws FormatException on any digit other than 0 or 1, and fails on more than 32
            // digits.
            return Convert.ToInt32(input, 2);
        }

        /// <summary>
        /// 從Attribute將列舉轉為字串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetEnumDescription(Enum value)
        {
            // Falls back to the member name when no DescriptionAttribute is present, so the result
            // is never empty for a defined member.
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attribute = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attribute.Length > 0)
            {
                return attribute[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// 從Attribute將列舉轉為字串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ReturnType"></param>
        /// <returns></returns>
        public static object GetEnumDescription_Bit(Enum value, object ReturnType)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attribute = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // ReturnType is used only for its runtime type: pass 0 to get an int, false to get a
            // bool, anything else to get the raw description string.
            if (ReturnType is int)
            {
                int result = 0;
                if (attribute.Length > 0)
                {
                    result = BitToInt(attribute[0].Description);
                }
                else { }

                return result;
            }
            else if (ReturnType is bool)
            {
                bool result = false;
                if (attribute.Length > 0)
                {
                    int int_temp = BitToInt(attribute[0].Description);
                    // True only when the binary text equals exactly 1, e.g. "1" or "001"; "11"
                    // parses to 3 and gives false.
                    result = int_temp == 1 ? true : false;
                }
                else { }

                return result;
            }

            //沒特別指定就以string回傳
            if (attribute.Length > 0)
            {
                // Unlike GetEnumDescription, a member without a description returns an empty
                // string here, not its name.
                return attribute[0].Description;
            }
            else
            {
                return "";
            }
        }

        // Flags列舉型別 ***聯集***
        public static IEnumerable<Enum> GetFlags(Enum input)
        {
            // Yields lazily every defined member whose bits are all set in input; a zero-valued
            // member is always included because HasFlag with zero is true.
            foreach (Enum value in Enum.GetValues(input.GetType()))
                if (input.HasFlag(value))
                    yield return value;
        }

        //列舉TO列表
        public static IEnumerable<T> EnumToList<T>()
        {
            Type enumType = typeof(T);

            // An enum type's BaseType is System.Enum, so any other T is rejected before the int
            // casts below.
            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");

            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);

            // Unboxes each value as int and parses its invariant text back into T, giving values
            // in GetValues order; enums with a non-int underlying type fail the cast.
            enumValList.AddRange(enumValArray.Cast<int>()
                                    .Select(val => (T)Enum.Parse(enumType, val.ToString(CultureInfo.InvariantCulture))));

            return enumValList;
        }

        /// <summary>
        /// 從Attribute將列舉轉為字串
        /// </summary>
        /// <param name="inIndex"></param>
        /// <returns></returns>
        public static string GetEnumDescription<T>(int inIndex)
        {
            Type enumType = typeof(T);

            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");

            Array enumValArray = Enum.GetValues(enumType);
            List<T> enumValList = new List<T>(enumValArray.Length);
            enumValList.AddRange(enumValArray.Cast<int>()
                                    .Select(val => (T)Enum.Parse(enumType, val.ToString(CultureInfo.InvariantCulture))));

            // inIndex counts in GetValues order, the same order GetEnumIndex reports, and throws
            // ArgumentOutOfRangeException outside 0..count-1.
            var value = enumValList[inIndex];
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attribute = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attribute.Length > 0)
            {
                return attribute[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }

        //給予一個字串，回傳對應之列舉值
        public static T ParseEnum<T>(string value)
        {
            // Case-insensitive, and Enum.Parse also accepts numeric text and comma-separated
            // names; unknown text throws ArgumentException.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// 從列舉型名稱下的各個列舉值之中，
        /// 取得該DescriptionAttribute的Description屬性值。
        /// </summary>
        public static IEnumerable<string> GetDescriptions(Type type)
        {
            List<string> descs = new List<string>();

            //列舉型名稱下的各個列舉值
            string[] names = Enum.GetNames(type);

            foreach (string name in names)
            {
                //列舉name的欄位描述Attribute
                FieldInfo field = type.GetField(name);
                // Members without a description add nothing, so the returned list can be shorter
                // than the member list and its positions need not line up with GetValues.
                var fds = field.GetCustomAttributes(typeof(DescriptionAttribute), true);
                foreach (DescriptionAttribute d in fds)
                    descs.Add(d.Description);
            }

            return descs;
        }

        /// <summary>
        /// 從列舉實體value
        /// 取得該DescriptionAttribute的Description屬性值。
        /// </summary>
        public static IEnumerable<string> GetDescriptions(Enum value)
        {
            List<string> descs = new List<string>();

            Type type = value.GetType();
            // Enum.GetName returns null for an undefined value, and GetField then throws.
            String name = Enum.GetName(type, value);

            //列舉value的欄位描述Attribute

            FieldInfo field = type.GetField(name);
            var fd = field.GetCustomAttributes(typeof(DescriptionAttribute), true);
            foreach (DescriptionAttribute d in fd)
                descs.Add(d.Description);

            // Holds the member's description, or is empty when it has none.
            return descs;
        }

        // 將列舉內各個元素轉為描述，放入字串列表
        public static List<string> GetDescriptions<T>()
        {
            Type enumType = typeof(T);

            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");

            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);
            // Round-trips through member names rather than int values, so unlike EnumToList this
            // works for any underlying type.
            enumValList.AddRange(enumValArray.Cast<object>().Select(val => (T)Enum.Parse(enumType, val.ToString())));

            List<string> str = new List<string>();

            foreach (T value in enumValList)
            {
                FieldInfo field = value.GetType().GetField(value.ToString());
                DescriptionAttribute[] attribute = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);

                // Gives one string per value, using the member name when no description exists, so
                // positions match GetValues order.
                str.Add(attribute.Length > 0 ? attribute[0].Description : value.ToString());
            }

            return str;
        }

        //從字串找相同列舉值(包含)-回傳TRUE或FALSE
        public static bool IsContainsDescription<T>(string description)
        {
            var _type = typeof(T);

            // IsEnum is checked here instead of BaseType, and a non-enum T throws
            // InvalidOperationException rather than ArgumentException.
            if (!_type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            foreach (var field in _type.GetFields())
            {
                DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    // Substring match: e.g. "Gold" matches a member described "Uniformity Golden",
                    // and an empty string matches the first described member reached.
                    if (attribute.Description.Contains(description))
                    {
                        return true;
                    }
                }
                else
                {
                    // Members with no description are matched on their exact, case-sensitive name
                    // instead.
                    if (field.Name == description)
                        return true;
                }
            }
            return false;
        }

        //字串找特定列舉型
        public static T GetValueFromDescription<T>(string description)
        {
            var _type = typeof(T);

            if (!_type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            foreach (var field in _type.GetFields())
            {
                DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    // The first field whose description contains the text wins, so a short search
                    // string can resolve to an earlier member than the one meant.
                    if (attribute.Description.Contains(description))
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            // No match raises ArgumentException whose message carries the searched text.
            throw new ArgumentException(string.Format("Not found.{0}", description));
        }

        public static T GetValueFromDescription_DrawingTestSetting<T>(string description)
        {
            Type _type = typeof(T);

            if (!_type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            foreach (var field in _type.GetFields())
            {
                DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    // Requires the whole description to be equal, case-sensitively, unlike the
                    // substring test in GetValueFromDescription.
                    if (attribute.Description.Equals(description))
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException(string.Format("Not found.{0}", description));
        }
    }
}
