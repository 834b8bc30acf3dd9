/*
 * Builds Intel-HEX style record lines with a checksum, and reads version data from the AP code
 * block's MappingData in the shared NotStaticVar taken from the flow class. ParserHexInfo needs
 * the code blocks loaded first. It writes its results into DecodeHexInfo and
 * TuningVar.strTuningVersionHex. The third byte of the protocol version picks one of two layouts,
 * and each layout fills a different set of HexInfo fields.
 */
using CommonExt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FlowClassFarm = FuncMethodCmd.CommandFlow.FlowClass;
namespace FuncMethodCmd.Tools.ProcessorTools
{
    /// <summary>
    /// Builds Intel-HEX style records and reads protocol, code and tuning versions from the AP
    /// block's mapping data.
    /// </summary>
    public class Hex_Processor
    {
        /// <summary>
        /// Each enum gives byte offsets into MappingData. The code reads only _BYTE_1_ and takes
        /// the following bytes with GetRange, so the other members mark the rest of the span.
        /// </summary>
        private enum _CODE_VERSION_ADDRESS_New_ : int
        {
            _BYTE_1_ = 0x18,
            _BYTE_2_ = 0x19,
            _BYTE_3_ = 0x1A,
            _BYTE_4_ = 0x1B,
        }
        private enum _CODE_VERSION_ADDRESS_OldV3_ : int
        {
            _BYTE_1_ = 50,
            _BYTE_2_ = 51,
            _BYTE_3_ = 52,
            _BYTE_4_ = 53,
        }
        private enum _PROTOCOL_VERSION_ADDRESS_ : int
        {
            _BYTE_1_ = 3,
            _BYTE_2_ = 4,
            _BYTE_3_ = 5,
        }
        private enum _TUNING_VERSION_ADDRESS_V6_ : int
        {
            _BYTE_1_ = 12,
            _BYTE_2_ = 13,
            _BYTE_3_ = 14,
            _BYTE_4_ = 15,
        }
        public const uint _AD_TAG_ADDRESS_V3_23XX = 0x1F000;
        public const uint _AD_TAG_ADDRESS_V3_25XX = 0x0F000;
        public const uint _AC_TAG_ADDRESS_V3_23XX = 0x00500;
        public const uint _AC_TAG_ADDRESS_V3_25XX = 0x02020;

        /// <summary>
        /// ParserHexInfo fills this struct. Fields that the chosen layout does not set keep
        /// whatever an earlier call left in DecodeHexInfo.
        /// </summary>
        public struct HexInfo
        {
            public bool bIncludeTuningCode;
            public string McuName;
            public int[] ArrCodeVersion;
            public int[] ArrTuningVersion;
            public Dictionary<uint, byte[]> APDataBuffer;
            public Dictionary<uint, byte> TuningDataBuffer;
            public int MappingAddr;
            public System.Version ProtocolVer;
            public bool bIsV6;
            public int EnableModeCnt;
        }

        private CommonExt.NotStaticVar LocalVariable = null;

        /// <summary>
        /// Because HexInfo is a struct, a caller that reads this field gets a copy. Changes to that
        /// copy do not reach the processor.
        /// </summary>
        public HexInfo DecodeHexInfo = new HexInfo();

        public Hex_Processor(FlowClassFarm _FlowClass)
        {
            LocalVariable = _FlowClass.LocalVariable;
        }

        public string GenerateHexFormat(uint iAddr, int Tag, byte[] Data)
        {
            int _datalen = Data.Length;
            int[] ArrAddr = (from x in ThirdPartyTools.ArrayTool.IntToByteArray(iAddr & 0xFFFF) select (int)x).ToArray();
            // Each data byte becomes two uppercase hex digits, joined with no separator.
            string strData = string.Join("", (from x in Data select x.ToString("X02")).ToArray());
            // The checksum is the two's complement of the byte sum. Example: length 1, address
            // 0x0010, tag 0, data 0x01 gives 0x100 - 0x12 = 0xEE.
            byte CheckSum = (byte)(0x100 - ArrAddr.Sum() - Tag - (from x in Data select (int)x).Sum() - _datalen);
            // {1:X04} prints the low 16 bits of iAddr, the same bits the checksum uses.
            return string.Format(":{0:X02}{1:X04}{2:X02}{3}{4:X02}\r\n", _datalen, iAddr & 0xFFFF, Tag, strData, CheckSum);
        }

        // Hex format Data parsing
        public void ParserHexInfo()
        {
            // Three bytes from mapping offset 3 are reversed, so the byte at offset 5 becomes the
            // major version.
            List<int> ArrProtocolVer = (from x in LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HEX.APCode]
                                        .MappingData.GetRange(
                                        (int)_PROTOCOL_VERSION_ADDRESS_._BYTE_1_,
                                        3)
                                        select (int)x).Reverse().ToList();
            // MappingData must hold at least six bytes, or GetRange throws before the version is
            // built.
            DecodeHexInfo.ProtocolVer = new System.Version(ArrProtocolVer[0], ArrProtocolVer[1], ArrProtocolVer[2]);
            // Protocol major 6 selects the V6 layout; all others use the code-version layout.
            DecodeHexInfo.bIsV6 = (ArrProtocolVer[0] == 6);

            // Non-V6 layout: this path fills the MCU name, mapping address, data buffers and code
            // version.
            if (!DecodeHexInfo.bIsV6)
            {
                DecodeHexInfo.McuName = LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU;
                DecodeHexInfo.MappingAddr = LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr;
                DecodeHexInfo.bIncludeTuningCode = LocalVariable.VarUpgrade_Multi.bIncludeTuningCode;
                // The copied dictionary has its own key set, but its byte[] values are the same
                // arrays held by the code block.
                DecodeHexInfo.APDataBuffer = new Dictionary<uint, byte[]>(LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HEX.APCode].HEX_DataArr);
                if (DecodeHexInfo.bIncludeTuningCode)
                {
                    // Flattens each record into one entry per address. Example: a record at key
                    // 0x100 with three bytes gives entries 0x100, 0x101 and 0x102. Two records
                    // that overlap make Add throw on the repeated address.
                    DecodeHexInfo.TuningDataBuffer = new Dictionary<uint, byte>();
                    foreach (var _kvp in LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HEX.DataCode].HEX_DataArr)
                    {
                        uint _addr = _kvp.Key;
                        foreach (var _data in _kvp.Value)
                            DecodeHexInfo.TuningDataBuffer.Add(_addr++, _data);
                    }
                }

                int AddrOffset = 0;
                // MCUs listed in OldV3_MCU keep the code version at offset 50; others at 0x18.
                if (ThirdPartyTools.EnumTool.IsEnumDefined<CommonExt.OldV3_MCU>(DecodeHexInfo.McuName))
                {
                    AddrOffset = (int)_CODE_VERSION_ADDRESS_OldV3_._BYTE_1_;
                }
                else
                {
                    AddrOffset = (int)_CODE_VERSION_ADDRESS_New_._BYTE_1_;
                }


                // Four bytes are read from the chosen offset, so MappingData must extend to at
                // least offset + 4.
                DecodeHexInfo.ArrCodeVersion = (from x in LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HEX.APCode].MappingData.GetRange(AddrOffset, 4)
                                                    select (int)x).Reverse().ToArray();
                // Example: bytes 01 02 0A 0B read reversed give "B.A.2.1".
                LocalVariable.TuningVar.strTuningVersionHex = string.Join(".", (from x in DecodeHexInfo.ArrCodeVersion select x.ToString("X")).ToArray());
                // Returning here means ArrTuningVersion and EnableModeCnt are not updated for this
                // layout.
                return;
            }

            DecodeHexInfo.McuName = LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU;
            DecodeHexInfo.MappingAddr = LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr;
            // V6 layout: this path reads the tuning version reversed from offsets 12 to 15. It
            // does not set ArrCodeVersion, the data buffers or bIncludeTuningCode.
            DecodeHexInfo.ArrTuningVersion = (from x in LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HEX.APCode].MappingData.GetRange((int)_TUNING_VERSION_ADDRESS_V6_._BYTE_1_, 4)
                                              select (int)x).Reverse().ToArray();
            // This is the same field the non-V6 path writes. It holds the code version there and
            // the tuning version here.
            LocalVariable.TuningVar.strTuningVersionHex = string.Join(".", (from x in DecodeHexInfo.ArrTuningVersion select x.ToString("X")).ToArray());
            // Offset 81 of the mapping data holds the enabled mode count.
            DecodeHexInfo.EnableModeCnt = LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HEX.APCode].MappingData[81];
        }

    }
}
