/*
 * Computes a bit-reflected CRC over a byte range with a caller-supplied polynomial, starting from
 * zero and applying no final XOR. Update_Addr and Update_Range fold UpdateCRC over the bytes and
 * store the result in crc0_crnt, which GetDigest reads back and Init clears. Because that field is
 * static, every instance and CalculateDigest share one value.
 */
using System;

namespace ThirdPartyTools
{
    public class CRC_CCITT
    {
        /// <summary>
        /// CRC-CCITT單元
        /// </summary>
        public static uint crc0_crnt = 0;

        public uint GetDigest()
        {
            return crc0_crnt;
        }

        public void Init()
        {
            crc0_crnt = 0;
        }

        /// <summary>
        /// Covers bytes offset through EndAddr − 1. Any exception, such as an index past the array,
        /// is swallowed and crc0_crnt keeps its previous value.
        /// </summary>
        public void Update_Addr(byte[] data, uint offset, uint EndAddr, uint u32CrcRule)
        {
            uint Value = 0;

            try
            {
                for (uint i = offset; i < EndAddr; i++)
                {
                    Value = UpdateCRC(Value, data[i], u32CrcRule);
                }

                crc0_crnt = Value;
            }
            catch (Exception)
            {

            }
        }
        public void Update_Range(byte[] data, uint offset, uint size, uint u32CrcRule)
        {
            uint Value = 0;
            // uint addition wraps unchecked, so offset + size beyond uint.MaxValue gives a small
            // bound and the loop may not run.
            uint range = size + offset;
            try
            {
                for (uint i = offset; i < range; i++)
                {
                    Value = UpdateCRC(Value, data[i], u32CrcRule);
                }

                crc0_crnt = Value;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Shifts right and XORs in the polynomial whenever the dropped bit was 1. For example, crc
        /// 0 with byte 0x80 shifts seven times to 0x01, and the eighth step returns exactly
        /// CRC_POLY.
        /// </summary>
        public uint UpdateCRC(uint crc, byte newbyte, uint CRC_POLY)
        {
            uint crcvalue = crc ^ newbyte;
            byte index;

            for (index = 0; index < 8; index++)
            {
                if ((crcvalue & 0x01) == 0x01)
                {
                    crcvalue >>= 1;
                    crcvalue ^= CRC_POLY;
                }
                else
                {
                    crcvalue >>= 1;
                }
            }
            return crcvalue;
        }
        static uint CalculateDigest(byte[] data, uint offset, uint size, uint u32CrcRule)
        {
            var calculator = new CRC_CCITT();
            calculator.Update_Range(data, offset, size, u32CrcRule);
            return calculator.GetDigest();
        }
    }
}
