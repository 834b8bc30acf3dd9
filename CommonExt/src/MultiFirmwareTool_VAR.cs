/*
 * Holds the working state of a firmware upgrade: per-block content taken from a hex file, version
 * data for two ICs, force and check-only switches, and panel information read from the hex. There
 * are no methods, and the nested record types are structs.
 */
using System;
using System.Collections.Generic;

namespace CommonExt
{
    public class MultiFirmwareTool_VAR
    {
        public bool bRunningStatus = false;

        /// <summary>
        /// A struct, so an element read from CodeBlock is a copy; to change a field, write it back:
        /// var b = CodeBlock[i]; b.Index = 1; CodeBlock[i] = b. Its dictionaries, lists and arrays
        /// start null.
        /// </summary>
        public struct HEX_CONTENT
        {
            public bool bNeedUpgrade;
            public Dictionary<UInt32, string> HEX_Data;
            public Dictionary<UInt32, byte[]> HEX_DataArr;
            public List<byte> MappingData;
            public int Index;
            public string FW_Ver;
            public int Block_Checksum;
            public UInt32 Block_CRC16;
            public byte[] OneBlockData;
            public UInt32 StartAddress;
            public UInt32 HexRealData_EndAddress;
            public UInt32 FlashBlock_EndAddress;
            public int iSectorCounts;
            public int BlockSize;
            public string Block_SHA_256;
            public byte[] SHA256;
        }
        public List<HEX_CONTENT> CodeBlock = new List<HEX_CONTENT>();
        public List<HEX_CONTENT> CodeBlock_FW_Fixed = new List<HEX_CONTENT>();
        public int BlockNumber = 0;
        public string strFilePath;
        public bool bIncludeTuningCode = false;

        //Multi M2 + M3 IC Variable
        public bool bDualIC_M2_Exist = false;
        public enum DualIC_Role
        {
            M3 = 1,
            M2 = 2,
        }

        //M2 or M3 version for combine
        public struct stVersionInfo
        {
            public byte[] FW_Ver;
            public List<UInt32> M_VerifyCodes;
            public List<string> SHA_256;
        }
        /// <summary>
        /// Two entries whose arrays and lists are null until assigned; DualIC_Role values are 1 and
        /// 2, so they are not zero-based indexes into this array.
        /// </summary>
        public stVersionInfo[] DevInfo = new stVersionInfo[2];

        //Force Control
        public bool bForceUpgrade = false;
        public bool bFW_CheckOnly = false;
        public bool bI2C_ByPassINT = false;
        public bool update_abort = false;

        public struct _DIE_ID_INFO_
        {
            public int iBitNum;
            public bool IsNeedUpgrade;
        }
        public List<_DIE_ID_INFO_> DIE_ID_INFO = new List<_DIE_ID_INFO_>();

        public struct _HEX_PANEL_INFO
        {
            public string Hex_MCU;
            public int iHex_CoreVer;
            public Version ProtocolVer;
            public byte[] FwVer;
            public UInt16 fwid;
            public List<string> Hex_VerifyCodes;
            public int iIC_Counts;
            public int iHexInfo_StartAddr;
        }
        /// <summary>
        /// new on a struct leaves every reference field null and every number 0, so FwVer,
        /// ProtocolVer and Hex_VerifyCodes must be set before use.
        /// </summary>
        public _HEX_PANEL_INFO HEX_Panel_Info = new _HEX_PANEL_INFO();
        public _HEX_PANEL_INFO HEX_Panel_Info_For_FWFixed = new _HEX_PANEL_INFO(); 
    }
}
