/*
 * Reflection helpers that convert between enum members, their positions, their names and the text
 * of their DescriptionAttribute. Position-based methods follow the order of Enum.GetValues, which
 * is sorted by value, while the text lookups scan the public fields of the enum type. Methods that
 * search by text try the Description first and use member names only for fields without one. The
 * bit helpers read a Description as a binary number through BitToInt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace ThirdPartyTools
{
    public static class EnumTool
    {
        /// <summary>
        /// Returns the member's position in Enum.GetValues, which is sorted by value;
        /// Enum_KeyName.Open_Avg gives 7, and a value with no named member gives -1.
        /// </summary>
        public static int GetEnumIndex(Enum value)
        {
            return Array.IndexOf(Enum.GetValues(value.GetType()), value);
        }

        /// <summary>
        /// string 轉成 Bit
        /// </summary>
        public static int BitToInt(string input)
        {
            // Null or empty input parses as zero; otherwise every B is stripped after uppercasing,
            // so "0b101" becomes "0101" and returns 5.
            if (string.IsNullOrEmpty(input)) input = "0";
            input = input.ToUpper();
            if (input.Contains("B")) input = input.Replace("B", "");

            // Any remaining character other than 0 or 1 throws FormatException; 32 digits with the
            // top bit set give a negative number, and more than 32 digits overflow.
            return Convert.ToInt32(input, 2);
        }

        /// <summary>
        /// Finds the member's field by name; a value matching no single named member yields no
        /// field, so the attribute read throws, and a member without a Description returns its
        /// name.
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Bit取得
        /// </summary>
        public static object GetEnumDescription_Bit(this Enum value, object ReturnType)
        {
            // ReturnType only selects the result by its runtime type: an int gets the Description
            // parsed by BitToInt, a bool gets true only when that parse equals 1 (so "10" reads
            // false), and anything else gets the raw text.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (ReturnType is int)
            {
                int iBit = 0;
                if (attributes.Length > 0)
                {
                    iBit = BitToInt(attributes[0].Description);
                }
                return iBit;
            }

            if (ReturnType is bool)
            {
                bool bBit = false;
                if (attributes.Length > 0)
                {
                    bBit = BitToInt(attributes[0].Description) == 1 ? true : false;
                }
                return bBit;
            }

            // With no Description this falls back to an empty string, whereas GetEnumDescription
            // returns the member name.
            return attributes.Length > 0 ? attributes[0].Description : "";
        }

        /// <summary>
        /// Yields each defined member whose bits are all set in input, in value order; a zero
        /// member always qualifies, so AvgType.ByProfile yields ByNode and ByProfile.
        /// </summary>
        public static IEnumerable<Enum> GetFlags(Enum input)
        {
            foreach (Enum value in Enum.GetValues(input.GetType()))
                if (input.HasFlag(value))
                    yield return value;
        }


        /// <summary>
        /// Unboxes each value as int, so T must be an int-backed enum; each value is printed and
        /// parsed back into T, giving members in value order.
        /// </summary>
        public static IEnumerable<T> EnumToList<T>()
        {
            Type enumType = typeof(T);

            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");

            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);

            enumValList.AddRange(enumValArray.Cast<int>().Select(val => (T)Enum.Parse(enumType, val.ToString(System.Globalization.CultureInfo.InvariantCulture))));

            return enumValList;
        }

        /// <summary>
        /// inIndex is a position in value order, not the numeric value, and an out-of-range
        /// position throws; for Enum_NoiseData, index 2 gives "FrameCount:4".
        /// </summary>
        public static string GetEnumDescription<T>(int inIndex)
        {
            Type enumType = typeof(T);

            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");

            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);

            enumValList.AddRange(enumValArray.Cast<int>().Select(val => (T)Enum.Parse(enumType, val.ToString(System.Globalization.CultureInfo.InvariantCulture))));

            T item = enumValList[inIndex];

            FieldInfo fi = item.GetType().GetField(item.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length > 0 ? attributes[0].Description : item.ToString();
        }

        /// <summary>
        /// Case-insensitive parse that accepts names, numeric strings and comma-joined names; a
        /// number with no member still returns a value, and an unknown name throws.
        /// </summary>
        public static T ParseEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Unlike ParseEnum, this check is case-sensitive and matches names only, so "ok" and "0"
        /// are both false for TestStatus.
        /// </summary>
        public static bool IsEnumDefined<T>(string value)
        {
            return !string.IsNullOrEmpty(value) && Enum.IsDefined(typeof(T), value);
        }

        /// <summary>
        /// Same parse as ParseEnum, called without extension syntax.
        /// </summary>
        public static T ToEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// 찾은 Enum값을 가진 모든 Desription List 리턴하기(인덱스 순서 보장됨)
        /// </summary>
        public static IEnumerable<string> GetDescriptions(Type type)
        {
            // Walks names in value order and adds only members that carry a Description, so for a
            // partly described enum the list positions stop matching member positions.
            List<string> descriptions = new List<string>();
            var names = Enum.GetNames(type);

            foreach (var name in names)
            {
                var field = type.GetField(name);

                var fds = field.GetCustomAttributes(typeof(DescriptionAttribute), true);

                foreach (DescriptionAttribute fd in fds)
                {
                    descriptions.Add(fd.Description);
                }
            }
            return descriptions;
        }

        /// <summary>
        /// Returns at most one description; a value with no named member makes Enum.GetName return
        /// null, and GetField then throws.
        /// </summary>
        public static IEnumerable<string> GetDescriptions(Enum value)
        {
            List<string> descriptions = new List<string>();
            var type = value.GetType();
            var name = Enum.GetName(type, value);

            var field = type.GetField(name);

            var fds = field.GetCustomAttributes(typeof(DescriptionAttribute), true);

            foreach (DescriptionAttribute fd in fds)
            {
                descriptions.Add(fd.Description);
            }

            return descriptions;
        }

        /// <summary>
        /// Enum형식으로 등록된 모든 Desription List 리턴하기 (인덱스 순서 보장 됨)
        /// </summary>
        public static List<String> GetDescriptions<T>()
        {
            // Unlike GetDescriptions(Type), members without a Description contribute their name,
            // giving one entry per value; parsing through ToString avoids the int-only cast used
            // by EnumToList.
            Type enumType = typeof(T);

            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");

            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);

            enumValList.AddRange(enumValArray.Cast<object>().Select(val => (T)Enum.Parse(enumType, val.ToString())));

            List<string> descriptions = new List<string>();

            foreach (T item in enumValList)
            {
                FieldInfo fi = item.GetType().GetField(item.ToString());

                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                descriptions.Add(attributes.Length > 0 ? attributes[0].Description : item.ToString());
            }

            return descriptions;
        }

        /// <summary>
        /// Eum안에 설명 DesCription이 포함 되어 있는지 유무 확인하기
        /// </summary>
        public static bool IsContainsDescription<T>(string description)
        {
            // Matches a substring of any Description, or the exact name of a field without one;
            // for Enum_KeyName, "LK" is true through "X_SLK".
            if (!typeof(T).IsEnum)
                throw new System.InvalidOperationException();

            foreach (var field in typeof(T).GetFields())
            {
                System.ComponentModel.DescriptionAttribute attribute;

                attribute = System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute))
                    as System.ComponentModel.DescriptionAttribute;

                if (attribute != null)
                {
                    if (attribute.Description.Contains(description))
                        return true;
                    continue;
                }

                if (field.Name == description)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// DesCription으로 Eum 객체 가져오기
        /// </summary>
        public static T GetValueFromDescription<T>(string description)
        {
            // The exact pass runs first, so "Avg" returns Open_Avg in Enum_KeyName even though
            // "TX_Avg_Delta" also contains it; this pass never compares member names.
            if (!typeof(T).IsEnum)
                throw new System.InvalidOperationException();

            foreach (var field in typeof(T).GetFields())
            {
                var exact = System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute))
                    as System.ComponentModel.DescriptionAttribute;

                if (exact != null && exact.Description.Equals(description))
                    return (T)field.GetValue(null);
            }

            foreach (var field in typeof(T).GetFields())
            {
                System.ComponentModel.DescriptionAttribute attribute;

                attribute = System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute))
                    as System.ComponentModel.DescriptionAttribute;

                if (attribute != null)
                {
                    // Without an exact match, returns the first field in declaration order whose
                    // description contains the text, so short or shared text can pick the wrong member.
                    if (attribute.Description.Contains(description))
                        return (T)field.GetValue(null);
                    continue;
                }

                // Member names count only for fields that have no Description.
                if (field.Name == description)
                    return (T)field.GetValue(null);
            }

            // Neither pass matched, so the call throws ArgumentException carrying the text.
            throw new ArgumentException(string.Format("Not found.{0}", description));
        }

        /// <summary>
        /// DesCription으로 Eum 객체 가져오기 (해당되는 Description만 찾기)
        /// </summary>
        public static T GetValueFromDescription_DrawingTestSetting<T>(string description)
        {
            // Single exact pass: a described field matches only its full Description and never its
            // name, so "RawData" throws here while GetValueFromDescription returns
            // Uniformity_RawDataMax.
            if (!typeof(T).IsEnum)
                throw new System.InvalidOperationException();

            foreach (var field in typeof(T).GetFields())
            {
                System.ComponentModel.DescriptionAttribute attribute;

                attribute = System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute))
                    as System.ComponentModel.DescriptionAttribute;

                if (attribute != null)
                {
                    if (attribute.Description.Equals(description))
                        return (T)field.GetValue(null);
                    continue;
                }

                if (field.Name == description)
                    return (T)field.GetValue(null);
            }

            throw new ArgumentException(string.Format("Not found.{0}", description));
        }
    }
}
