/*
 * Converts integers to and from byte sequences in a chosen byte order, subtracts int or short
 * arrays element by element, and checks inclusive ranges. Every IntToByteArray overload except the
 * byte one gets the machine-ordered bytes from BitConverter and passes them through Order, which
 * fixes the byte order.
 */
using System;
using System.Linq;

namespace ThirdPartyTools
{
    /// <summary>
    /// 陣列工具
    /// </summary>
    public static class ArrayTool
    {
        /// <summary>
        /// 數值轉 byte 陣列, 預設高位在前; bLittleEndian 時低位在前
        /// </summary>
        public static byte[] IntToByteArray(byte value, bool bLittleEndian = false) { return new byte[] { value }; }
        public static byte[] IntToByteArray(short value, bool bLittleEndian = false) { return Order(BitConverter.GetBytes(value), bLittleEndian); }
        public static byte[] IntToByteArray(ushort value, bool bLittleEndian = false) { return Order(BitConverter.GetBytes(value), bLittleEndian); }
        public static byte[] IntToByteArray(int value, bool bLittleEndian = false) { return Order(BitConverter.GetBytes(value), bLittleEndian); }
        public static byte[] IntToByteArray(uint value, bool bLittleEndian = false) { return Order(BitConverter.GetBytes(value), bLittleEndian); }

        /// <summary>
        /// Reverses the array in place only when the machine order differs from the requested one.
        /// For example, an int 0x01020304 on a little-endian machine gives 04 03 02 01, which the
        /// default big-endian request turns into 01 02 03 04.
        /// </summary>
        private static byte[] Order(byte[] bytes, bool bLittleEndian)
        {
            if (BitConverter.IsLittleEndian != bLittleEndian)
                Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>
        /// byte 陣列 (以 int 表示) 組成整數, 預設高位在前
        /// </summary>
        public static int ArrayToInt(int[] array, bool bLittleEndian = false)
        {
            int result = 0;
            // Each element adds only its low 8 bits, and each step shifts the earlier ones left,
            // so the first element ends up most significant: {0x12, 0x34} gives 0x1234, or 0x3412
            // with bLittleEndian. With more than four elements, the earliest bytes are shifted out
            // of the 32-bit result.
            var bytes = bLittleEndian ? array.Reverse() : array;
            foreach (int b in bytes)
                result = (result << 8) | (b & 0xFF);
            return result;
        }

        /// <summary>
        /// 兩陣列逐一相減 (A - B); bAbs 時取絕對值
        /// </summary>
        public static int[] SubtractTwoArray(int[] A, int[] B, bool bAbs = false)
        {
            // Zip stops at the shorter array, so the result length is the smaller of the two
            // lengths.
            return A.Zip(B, (a, b) => bAbs ? Math.Abs(a - b) : a - b).ToArray();
        }

        public static short[] SubtractTwoArray(short[] A, short[] B, bool bAbs = false)
        {
            // The difference is computed as int and then cast, so results outside the short range
            // wrap: 30000 - (-30000) = 60000 becomes -5536.
            return A.Zip(B, (a, b) => (short)(bAbs ? Math.Abs(a - b) : a - b)).ToArray();
        }

        /// <summary>
        /// Both bounds are inclusive; when min &gt; max the result is always false.
        /// </summary>
        public static bool NumberInRange(int value, int min, int max)
        {
            return value >= min && value <= max;
        }
    }
}
