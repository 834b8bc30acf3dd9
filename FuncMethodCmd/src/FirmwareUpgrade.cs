/*
 * Reads firmware images in Intel HEX form, splits them into code blocks with CRC16 and byte-sum
 * signatures, and starts firmware upgrades for one device index, either through a shared upgrade
 * library or through local decoders. The constructor fixes the device index, the flow object and
 * its per-device variables. It picks the library path unless a directory named
 * NoFwUpgradeCommonFlow exists. Local decoding is a single pass over the file that fills
 * LocalVariable.VarUpgrade_Multi.CodeBlock, which GetHexCodeSignature and GetHexCodeSignature_Data
 * then read. USB operations stop the flow's read monitor and open the HID handle first, then
 * reopen the monitor afterwards, while per-device settings live in static CommonFlow arrays
 * indexed by the device index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonExt;
using FuncMethodCmd.CommandFlow;
using ThirdPartyTools;

namespace FuncMethodCmd
{
    /// <summary>
    /// Holds the upgrade and HEX-decode operations for a single device; derived classes can
    /// override LocalUpgrade, IsVerifyCodeSame and CompareVerifyCode, which only return false here.
    /// </summary>
    public class FirmwareUpgrade
    {
        /// <summary>
        /// Static, so one value is shared by every instance; DecodeFile_API overwrites it with the
        /// path of the last HEX file it was given, on every branch.
        /// </summary>
        public static string hexPath;

        protected int iMaxPacketSize = 64;
        /// <summary>
        /// Set by an 0xBA record during V6 decoding (1 or 2) and reset to 0 at the start of each V6
        /// decode. A value of 2 shifts every later data address up by 0x40000 and changes how the
        /// last block's end and checksum are computed.
        /// </summary>
        protected int DecodeHexIC_Role;
        /// <summary>
        /// Index of this device, used to pick its entry in StaticVar.lsMain_USBDevInfo,
        /// CommonFlow.setting and CommonFlow.info; it is -1 only until the constructor runs.
        /// </summary>
        private int m_iDev = -1;
        /// <summary>
        /// Helper whose CRC16 routines give each decoded block its Block_CRC16.
        /// </summary>
        protected DynamicTool MyTool = new DynamicTool();
        protected FlowClass m_FlowClass;
        /// <summary>
        /// Per-device variable set taken from the flow object; decoded blocks, panel info and
        /// upgrade options are read and written through it.
        /// </summary>
        protected NotStaticVar LocalVariable;
        /// <summary>
        /// Chooses between the shared upgrade library (true) and the local HEX decoders plus
        /// LocalUpgrade (false), in both UpgradeAction_API and DecodeFile_API.
        /// </summary>
        bool use_commonflow = true;

        /// <summary>
        /// LocalVariable is read from the flow object here, so that object must already have it set
        /// when this constructor runs.
        /// </summary>
        public FirmwareUpgrade(int inIndex, FlowClass _FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;
            LocalVariable = _FlowClass.LocalVariable;
            // The relative path is resolved against the process's current directory, so the switch
            // depends on where the tool is started from, not on any file content.
            if (Directory.Exists("NoFwUpgradeCommonFlow"))
                use_commonflow = false;
        }

        #region - Interface Function -

        /// <summary>
        /// Returns 0 on success. Library errors come back exactly as ilitek_update_start returns
        /// them, while the Wi-Fi and local paths turn any failure into -14. Messages from the
        /// library are appended to strmessage.
        /// </summary>
        public int UpgradeAction_API(ref string strmessage, bool bForceUpgrade, bool bFW_CheckOnly)
        {
            if (use_commonflow)
            {
                int ilitek_upg_err;
                bool bRet;

                // Wi-Fi FW upgrade
                if (Wifi_Var.useWifi)
                {
                    // The Wi-Fi path does not touch the HID handle or the read monitor; device
                    // info is refreshed afterwards whether or not the upgrade succeeded, so
                    // CommonFlow.info reflects the device's current state.
                    bRet = m_FlowClass.RemoteUpgrade(bForceUpgrade, bFW_CheckOnly, StaticVar.bIsConsole_present, ref strmessage);
                    CommonFlow.api_update_ts_info(LocalVariable.tpdev.dev);
                    m_FlowClass.commonflow_get_info(LocalVariable.tpdev.dev, ref CommonFlow.info[m_iDev]);
                    if (!bRet)
                        return -14;
                    else
                        return 0;
                }

                // USB FW upgrade
                m_FlowClass.g_StopReadMonitor(100);

                // Monitor reading is stopped first so it does not compete with the upgrade for the
                // HID device; the handle is then created from this device's path.
                m_FlowClass.m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iDev].strDevPath);

                CommonFlow.msg_str = string.Empty;
                // no_INT_ack follows the I2C bypass-INT option only for the length of the upgrade.
                // The lines after the start call set it back to false, so later commands expect
                // interrupt acknowledgements again.
                CommonFlow.setting[m_iDev].no_INT_ack = LocalVariable.VarUpgrade_Multi.bI2C_ByPassINT;
                CommonFlow.setting[m_iDev].no_retry = false;
                CommonFlow.ilitek_dev_setting(LocalVariable.tpdev.dev, ref CommonFlow.setting[m_iDev]);

                // These update settings are applied through the update handle before
                // ilitek_update_start. Retry is 0 here, and the caller's force and check-only
                // flags are passed straight through.
                CommonFlow.Update.setting.retry = 0;
                CommonFlow.Update.setting.fw_check_only = bFW_CheckOnly;
                CommonFlow.Update.setting.force_update = bForceUpgrade;
                CommonFlow.Update.ilitek_update_setting(LocalVariable.tpdev.update, ref CommonFlow.Update.setting);

                // 0 means success; any other value is returned to the caller unchanged, but only
                // after settings, message and monitor are restored below.
                ilitek_upg_err = CommonFlow.Update.ilitek_update_start(LocalVariable.tpdev.update);
                m_FlowClass.commonflow_get_info(LocalVariable.tpdev.dev, ref CommonFlow.info[m_iDev]);
                CommonFlow.setting[m_iDev].no_INT_ack = false;
                CommonFlow.setting[m_iDev].no_retry = false;
                CommonFlow.ilitek_dev_setting(LocalVariable.tpdev.dev, ref CommonFlow.setting[m_iDev]);

                // The library writes its text into the static CommonFlow.msg_str; it is copied out
                // and reset to null so the next operation starts with an empty buffer.
                strmessage += CommonFlow.msg_str;
                CommonFlow.msg_str = null;

                // The monitor is reopened before the error check, so it is restored on both
                // success and failure.
                m_FlowClass.g_OpenReadMonitor();

                if (ilitek_upg_err != 0)
                    return ilitek_upg_err;

                // This runs only after a successful upgrade, and only when the bridge
                // hardware-reset option is on: the IC is reset through ResetByEn with one-second
                // pauses on each side.
                if (LocalVariable.VarSenTest_Multi.bBridge_HW_Reset)
                {
                    m_FlowClass.Set_Delay_ms_API(1000);
                    m_FlowClass.ResetByEn(5);
                    m_FlowClass.Set_Delay_ms_API(1000);
                }
                return ilitek_upg_err;
            }
            else
            {
                // With the library path off, the whole job goes to LocalUpgrade. In this class
                // that method returns false, which gives -14 unless a derived class overrides it.
                if (!LocalUpgrade(bForceUpgrade, bFW_CheckOnly, StaticVar.bIsConsole_present, ref strmessage))
                    return -14;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns the CRC16 or byte-sum of one decoded block, using the HEX enum value as an index
        /// into CodeBlock, so it must be called after a successful decode.
        /// </summary>
        public uint GetHexCodeSignature(SignatureType iType, HEX HexType)
        {
            // A single block means no second-IC block was decoded, so a HEX_M2 request yields 0
            // instead of indexing past the list.
            if (HexType == HEX.HEX_M2 && LocalVariable.VarUpgrade_Multi.CodeBlock.Count == 1)
                return 0;

            // Block_Checksum is a summed int and is cast to uint here; the CRC is returned as
            // stored.
            if (iType == SignatureType.Type_UseCRC16)
                return LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexType].Block_CRC16;
            else
                return (uint)LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexType].Block_Checksum;
        }

        /// <summary>
        /// Decodes a HEX file locally whatever use_commonflow says, and reports success as a bool
        /// without touching hexPath; the decoder is chosen the same way as in DecodeFile_API.
        /// </summary>
        public bool DecodeFile_API_forMerage2Hex(string TargetMCU, string strHexPath, ref string strErrorMSG)
        {
            bool isDecodeOK = false;

            //Check HEX file Exist
            if (!File.Exists(strHexPath))
            {
                strErrorMSG += string.Format("Hex file is not found! file = {0}\r\n", strHexPath);
                return isDecodeOK;
            }

            //Check Hex file format version
            if (!EnumTool.IsEnumDefined<V3_MCU>(TargetMCU))
                isDecodeOK = V6_DecodeIntelHex(TargetMCU, strHexPath, ref strErrorMSG);   //for Touch Hex V6 and above u can use this function
            else
                isDecodeOK = V3_DecodeIntelHex(TargetMCU, strHexPath, ref strErrorMSG);   //for Touch Hex V5 and below u can use this function

            return isDecodeOK;
        }

        /// <summary>
        /// Loads or decodes a HEX file and returns 0 on success or a negative code. The library
        /// path has three modes: a fixed-firmware load bound to the device handle, an offline load
        /// with no device, and an online load into the device's update handle with error text
        /// mapped from the code. With the library path off, it runs the local V3 or V6 decoder
        /// instead.
        /// </summary>
        public int DecodeFile_API(string TargetMCU, string strHexPath, ref string strErrorMSG, bool bIsOffline, bool is_fw_fixed = false)
        {
            // Set before any branch, so the static path changes even when loading later fails.
            hexPath = strHexPath;

            if (use_commonflow)
            {
                int ret;

                // Fixed-firmware mode creates a temporary update handle on the device with only
                // the read and file-info callbacks. It loads the file and releases that handle
                // before returning, so the device's own update handle is left alone.
                if (is_fw_fixed)
                {
                    CommonFlow.Update.ilitek_update_callback cb = new CommonFlow.Update.ilitek_update_callback();
                    cb.read_fw = new CommonFlow.Update.read_fw_t(m_FlowClass.read_fw);
                    cb.update_progress = null;
                    cb.update_fw_file_info = m_FlowClass.update_fw_file_info_for_fwfixed;
                    cb.update_fw_ic_info = null;
                    cb.slave_update_notify = null;

                    IntPtr handle = CommonFlow.Update.ilitek_update_init(LocalVariable.tpdev.dev, false, ref cb, IntPtr.Zero);
                    ret = CommonFlow.Update.ilitek_update_load_fw(handle, strHexPath);
                    CommonFlow.Update.ilitek_update_exit(handle);

                    return ret;
                }

                // Offline mode passes IntPtr.Zero as the device, so loading needs no connected IC.
                // All progress and info callbacks go to the flow object, and the handle is
                // released right after loading.
                if (bIsOffline)
                {
                    CommonFlow.Update.ilitek_update_callback cb = new CommonFlow.Update.ilitek_update_callback();
                    cb.read_fw = new CommonFlow.Update.read_fw_t(m_FlowClass.read_fw);
                    cb.update_progress = m_FlowClass.update_progress;
                    cb.update_fw_file_info = m_FlowClass.update_fw_file_info;
                    cb.update_fw_ic_info = m_FlowClass.update_fw_ic_info;
                    cb.slave_update_notify = m_FlowClass.slave_update_notify;

                    IntPtr handle = CommonFlow.Update.ilitek_update_init(IntPtr.Zero, false, ref cb, IntPtr.Zero);
                    ret = CommonFlow.Update.ilitek_update_load_fw(handle, strHexPath);
                    CommonFlow.Update.ilitek_update_exit(handle);

                    return ret;
                }

                // Online loading uses the same stop-monitor, open-handle, reopen-monitor order as
                // the USB upgrade path.
                m_FlowClass.g_StopReadMonitor(100);

                m_FlowClass.m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iDev].strDevPath);

                CommonFlow.msg_str = string.Empty;
                // The image goes into the device's own update handle, the same one
                // ilitek_update_start uses in UpgradeAction_API.
                ret = CommonFlow.Update.ilitek_update_load_fw(LocalVariable.tpdev.update, strHexPath);
                if (ret < 0)
                {
                    // Library errors come back negative while the enum values are positive, so the
                    // code is negated before matching. For example, the negated not-found code
                    // lands on the not-found case and appends the file path.
                    switch (ret * -1)
                    {
                        case (int)ErrCode.eUpgradeErr_Hex_File_Invalid_MCU:
                            strErrorMSG += string.Format("[Error] Hex file didn't match IC.\r\n");
                            break;

                        case (int)ErrCode.eUpgradeErr_Hex_Get_Block_Log_Fail:
                            strErrorMSG += string.Format("[Error] Block address was invalid.\r\n");
                            break;

                        case (int)ErrCode.eUpgradeErr_Hex_File_NotFound:
                            strErrorMSG += string.Format("[Error] Hex file was not found! file = {0}\r\n", strHexPath);
                            break;

                        case (int)ErrCode.eUpgradeErr_Handle_Invalid:
                            strErrorMSG += string.Format("[Error] Handle pointer was invalid.\r\n");
                            break;

                        case (int)UpdateErrorTypeEx.eUpdateErrorTypeEx_Upgrade_Fail:
                            strErrorMSG += string.Format("[Error] Communication error during update.\r\n");
                            break;

                        case (int)UpdateErrorTypeEx.eUpdateErrorTypeEx_WaitChipReady_Busy:
                            strErrorMSG += string.Format("[Error] Check Busy timeout.\r\n");
                            break;

                        case (int)UpdateErrorTypeEx.eUpdateErrorTypeEx_CDC_Init_Fail:
                            strErrorMSG += string.Format("[Error] IC time out.\r\n");
                            break;

                        case (int)UpdateErrorTypeEx.eUpdateErrorTypeEx_InvokeUpgradePrepare_Fail:
                            strErrorMSG += string.Format("[Error] Change the device mode failed(AP or BL mode).\r\n");
                            break;

                        default:
                            strErrorMSG += string.Format("[Error] Handle pointer was invalid.\r\n");
                            break;
                    }
                }
                // The library's own message text is appended after the mapped message, then the
                // static buffer is cleared.
                strErrorMSG += CommonFlow.msg_str;
                CommonFlow.msg_str = null;

                m_FlowClass.g_OpenReadMonitor();
                return ret;
            }

            //Check HEX file Exist
            if (!File.Exists(strHexPath))
            {
                strErrorMSG += string.Format("Hex file is not found! file = {0}\r\n", strHexPath);
                // A missing file is reported with the same negative not-found code the library
                // path uses, so callers can test both paths alike.
                return -(int)ErrCode.eUpgradeErr_Hex_File_NotFound;
            }

            //Check Hex file format version
            bool isDecodeOK;
            // A TargetMCU string that names a V3_MCU enum member selects the V3 decoder; any other
            // string, empty included, selects the V6 decoder.
            if (!EnumTool.IsEnumDefined<V3_MCU>(TargetMCU))
                isDecodeOK = V6_DecodeIntelHex(TargetMCU, strHexPath, ref strErrorMSG);   //for Touch Hex V6 and above u can use this function
            else
                isDecodeOK = V3_DecodeIntelHex(TargetMCU, strHexPath, ref strErrorMSG);   //for Touch Hex V5 and below u can use this function

            // The local-parse path returns a negative code when the decoder failed. The reason
            // shows up only in strErrorMSG.
            return isDecodeOK ? 0 : -(int)ErrCode.eUpgradeErr_Hex_Get_Block_Log_Fail;
        }

        /// <summary>
        /// Reads only the memory-mapping bytes of a HEX file to find its chip name and protocol
        /// version, without building code blocks. The name is returned through MCU and the version
        /// is stored in LocalVariable.Var_Multi.Protocol_VerNum.
        /// </summary>
        public void PreloadHexMemorymapping(string strHexPath, ref string MCU)
        {
            Dictionary<uint, string> dicHexMapping = new Dictionary<uint, string>();
            uint iHexInfo_StartAddr = 0;

            //Parse Memory Mapping Data
            ParseHEX_Mapping(strHexPath, ref dicHexMapping, out iHexInfo_StartAddr);
            // Each collected record is a hex string; its pairs of characters are turned back into
            // bytes and appended in dictionary order to rebuild the mapping area.
            List<byte> MappingData = new List<byte>();
            foreach (var item in dicHexMapping)
            {
                if (item.Key < iHexInfo_StartAddr)
                {
                    MappingData.AddRange(Enumerable.Range((int)(iHexInfo_StartAddr - item.Key), (int)(iHexInfo_StartAddr - item.Key)).Select(i => Convert.ToByte(item.Value.Substring(i * 2, 2), 16)).ToArray());
                }
                else
                {
                    // A record at or after the mapping address contributes all its bytes; for
                    // example, a 32-character string gives 16 bytes.
                    MappingData.AddRange(Enumerable.Range(0, item.Value.Length / 2).Select(i => Convert.ToByte(item.Value.Substring(i * 2, 2), 16)).ToArray());
                }
            }
            // The first three mapping bytes hold the mapping protocol version, highest part last:
            // bytes 02 01 01 at offsets 0, 1 and 2 give Version(1, 1, 2).
            Version memory_mapping_protocol = new Version(MappingData[2], MappingData[1], MappingData[0]);
            if (memory_mapping_protocol >= Ver.MemoryMapping_102)
            {
                // From mapping protocol MemoryMapping_102 on, the chip name is five ASCII
                // characters at offset 6. Older layouts store two binary bytes at offsets 7 and 6
                // printed as hex, so 0xAB at 7 and 0xCD at 6 give the suffix ABCD.
                MCU = string.Format("ILI{0}", StringTool.ASCIIToString(MappingData.ToArray(), 6, 5));
            }
            else
            {
                MCU = string.Format("ILI{0:X2}{1:X2}", MappingData[7], MappingData[6]);
            }

            // Bytes 3 to 5 hold the firmware protocol version, again read highest part last.
            LocalVariable.Var_Multi.Protocol_VerNum = new Version(MappingData[5], MappingData[4], MappingData[3]);
        }


        #endregion

        #region - Private/Protected -
        /// <summary>
        /// Sends a text message either to the upgrade form window or to the console, building the
        /// argument list each target expects before handing it to MultiDev_SendMSG.
        /// </summary>
        protected void ProcessTextMsg(bool bIsConsoleMode, string str)
        {
            object[] TextMsg;
            if (!bIsConsoleMode)
            {
                TextMsg = new object[] { StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.TextMsg, IntPtr.Zero, str };
            }
            else
            {
                TextMsg = new object[] { ThirdPartyTools._ITS_Console_.MsgType.TextMsg, str };
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, TextMsg);
        }

        /// <summary>
        /// Single pass over a V6-style HEX file. It checks each record's checksum, builds absolute
        /// addresses from 02 and 04 records, and finds the memory-mapping area from an 0xAC record.
        /// From that area it reads each flash block's start address, then sends data records into
        /// the head block (CodeBlock_Bank) or the block whose range holds them. At the end record
        /// it computes bytes, CRC16, sums, end addresses and sector counts and stores all blocks in
        /// CodeBlock. It returns false at the first error, with text in strErrorMSG.
        /// </summary>
        private bool V6_DecodeIntelHex(string TargetMCU, string strHexPath, ref string strErrorMSG)
        {
            // Earlier results are cleared first, so a failed decode leaves CodeBlock empty or
            // partly filled, never holding the previous file's blocks.
            LocalVariable.VarUpgrade_Multi.bIncludeTuningCode = false;
            LocalVariable.VarUpgrade_Multi.CodeBlock.Clear();
            int iHexCounts = 0;
            bool isDecodeOK = true;
            byte CodeBlock_Flag = 0x00;
            byte DataLength = 0x00;
            string strOneLine = "";
            string TmpStr = "";

            MultiFirmwareTool_VAR.HEX_CONTENT CodeBlock_Bank = new MultiFirmwareTool_VAR.HEX_CONTENT();
            CodeBlock_Bank.HEX_Data = new Dictionary<uint, string>();
            CodeBlock_Bank.HEX_DataArr = new Dictionary<uint, byte[]>();
            CodeBlock_Bank.MappingData = new List<byte>();

            List<MultiFirmwareTool_VAR.HEX_CONTENT> First_MultipleCodeBlock = new List<MultiFirmwareTool_VAR.HEX_CONTENT>();

            // Set once the mapping protocol is at least MemoryMapping_100; only then are whole
            // data records appended to the mapping until it holds 128 bytes.
            bool bLegacyHex_for98128H = false;
            List<byte> MappingData = new List<byte>();
            // Mapping layout as used below: 128 bytes in all. The byte at offset 80 holds the
            // block count plus one, and block start addresses follow as 3-byte little-endian
            // values.
            int iMemoryMapping_Size = 128;
            int iMemoryMapping_HandlerStartAddr = 80, iCounterSectorRange = 3;
            // 262144 is 0x40000. It is the start address given to the second-IC block and the
            // offset added to every data address once DecodeHexIC_Role is 2.
            uint iEvent_LimitAddr = 262144;
            uint iAnalyzeSectorRange = 0;
            // These are two addressing modes from the standard extended records:
            // bSetAnalyzeSectorLimit for an 02 segment base and bDoBeginningChecking for an 04
            // upper-word prefix. Each mode switches the other off.
            bool bSetAnalyzeSectorLimit = false, bDoBeginningChecking = false;
            string HexFile_CodeBlock = "";
            int iDualIC_M2_StartAddr = 0, iSectorCountsForeachTarget = 0;
            DecodeHexIC_Role = 0;
            LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist = false;
            StreamReader sr = new StreamReader(strHexPath);
            //file end
            while (!sr.EndOfStream)
            {
                strOneLine = sr.ReadLine();
                // An empty line ends the V6 parse as if the file ended there; records after it are
                // never read.
                if (strOneLine == "")
                    break;

                //Check hex file each line data Checksum
                if (!HexFile_Checksum(strOneLine))
                {
                    isDecodeOK = false;
                    strErrorMSG += string.Format("Hex Checksum Error!\r\n");
                    strErrorMSG += string.Format("{0}\r\n", strOneLine);
                    break;
                }

                //Data length,  2 ASSCII
                byte HexDataCount = byte.Parse(strOneLine.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);

                //Address,      4 ASSCII      u can use Bit AND to get it too!
                string strTemp_HexAddr = strOneLine.Substring(3, 4);

                //Offset
                CodeBlock_Flag = byte.Parse(strOneLine.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);

                //data [Length*2] ASSCII
                byte[] byteData = new byte[HexDataCount];
                // Holds the extra lines read ahead for a mapping area that starts inside a record,
                // so they can be stored as data records later in this same iteration.
                List<byte[]> InterruptBuffer = new List<byte[]>();
                for (int i = 0; i < HexDataCount; i++)
                {
                    byteData[i] = byte.Parse(strOneLine.Substring(9 + i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }

                string SectorCountsForOneAddr_str = "";
                // Address forms, for example: after an 02 record with data 10 00 the base is
                // 0x10000, and line address 0x0040 gives 0x10040. After an 04 record with data 00
                // 01, the prefix "0001" joined with "0040" also gives 0x10040. Otherwise only the
                // 16-bit line address is used.
                if (bSetAnalyzeSectorLimit)
                    SectorCountsForOneAddr_str = (iDualIC_M2_StartAddr + int.Parse(strTemp_HexAddr, System.Globalization.NumberStyles.HexNumber)).ToString("X");
                else if (bDoBeginningChecking)
                    SectorCountsForOneAddr_str = HexFile_CodeBlock + strTemp_HexAddr;
                else
                    SectorCountsForOneAddr_str = strTemp_HexAddr;
                uint SectorCountsForOneAddr = System.Convert.ToUInt32(SectorCountsForOneAddr_str, 16);
                // Role-2 data sits 0x40000 higher, so line address 0x0100 becomes 0x40100.
                if (DecodeHexIC_Role == 2)
                    SectorCountsForOneAddr += iEvent_LimitAddr;

                //Data format parser
                switch (CodeBlock_Flag)
                {
                    // Data record: first handles the memory-mapping area, then places the record's
                    // bytes in the right block.
                    case 0x00:

                        #region - Decode -
                        // Data addr : 16byte unit
                        int iModulo_Value = (int)LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr % 16;
                        // When the mapping start is a multiple of 16, it begins exactly at a
                        // record. Otherwise it starts inside the record at start minus the
                        // remainder, which the else branch handles.
                        if (iModulo_Value == 0)
                        {
                            if (SectorCountsForOneAddr == LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr)
                            {
                                // The record at the mapping start carries the mapping protocol
                                // version in bytes 0 to 2, the firmware protocol version in bytes
                                // 3 to 5, and the chip name from byte 6.
                                Version protocol_ver = new Version(byteData[2], byteData[1], byteData[0]);
                                if (protocol_ver >= Ver.MemoryMapping_100)
                                {
                                    bLegacyHex_for98128H = true;
                                    iMemoryMapping_Size = 128;
                                }

                                LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.ProtocolVer = new Version(byteData[5], byteData[4], byteData[3]);

                                if (protocol_ver >= Ver.MemoryMapping_102)
                                {
                                    LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = string.Format("ILI{0}", StringTool.ASCIIToString(byteData, 6, 5));
                                }
                                else
                                {
                                    LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = string.Format("ILI{0:X2}{1:X2}", byteData[7], byteData[6]);
                                }
                                // The name is converted by ILIxxxx_To_ILIxxxxS before it is
                                // compared, so TargetMCU is matched against the converted form.
                                LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = m_FlowClass.ILIxxxx_To_ILIxxxxS(LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU);
                                if (!string.IsNullOrEmpty(TargetMCU))
                                {
                                    // The mismatch check is skipped only when the HEX names one of
                                    // the first three listed chips and the target is one of the
                                    // other three. In every other case both names are printed and
                                    // must be equal.
                                    if ((LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU != "ILI2132S") && (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU != "ILI2521S") && (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU != "ILI2322S")
                                        || ((TargetMCU != "ILI2133") && (TargetMCU != "ILI2522") && (TargetMCU != "ILI2324")))
                                    {
                                        strErrorMSG += string.Format("Hex : {0},IC : {1}\r\n", LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU, TargetMCU);
                                        if (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU != TargetMCU)
                                        {
                                            isDecodeOK = false;
                                            strErrorMSG += string.Format("MCU Version does not match!\r\n");
                                            break;
                                        }
                                    }
                                }
                            }
                            // The record 16 bytes after an aligned mapping start holds the
                            // firmware version in its first four bytes, printed highest byte
                            // first: bytes 01 02 03 04 give V04.03.02.01.
                            if (SectorCountsForOneAddr == (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr + 16))
                            {
                                //strHexAddr +16 = FW Protect Version 
                                CodeBlock_Bank.FW_Ver = string.Format("V{0:X02}.{1:X02}.{2:X02}.{3:X02}", byteData[3], byteData[2], byteData[1], byteData[0]);
                                LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.FwVer = new byte[] { byteData[3], byteData[2], byteData[1], byteData[0] };
                            }
                        }
                        else if (SectorCountsForOneAddr == (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr - iModulo_Value)) //For Memory Mapping data
                        {
                            // Example: a mapping start of 0x4038 gives remainder 8, so bytes 8 to
                            // 15 of the record at 0x4030 are taken. Eight more lines are then read
                            // here, giving 8 + 128 = 136 bytes before the trim below.
                            for (int iValue = iModulo_Value; iValue < 16; iValue++) //Memory Modulo 
                            {
                                MappingData.Add(byteData[iValue]);
                            }
                            // These eight lines are read straight from the reader, so the main
                            // loop never sees them; they are checksum-checked here and kept in
                            // InterruptBuffer.
                            for (int i = 0; i < 8; i++) //Next Line Memory Mapping remaing
                            {
                                strOneLine = sr.ReadLine();
                                if (strOneLine == "")
                                    break;

                                //Check hex file each line data Checksum
                                if (!HexFile_Checksum(strOneLine))
                                {
                                    isDecodeOK = false;
                                    strErrorMSG += string.Format("Hex Checksum Error!\r\n");
                                    strErrorMSG += string.Format("{0}\r\n", strOneLine);
                                    break;
                                }

                                //Data length,  2 ASSCII
                                HexDataCount = byte.Parse(strOneLine.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                                byte[] TmpByteAry = new byte[HexDataCount];

                                //data [Length*2] ASSCII
                                for (int index = 0; index < HexDataCount; index++)
                                {
                                    byte tmp = byte.Parse(strOneLine.Substring(9 + index * 2, 2), System.Globalization.NumberStyles.HexNumber);
                                    MappingData.Add(tmp);
                                    TmpByteAry[index] = tmp;
                                }
                                InterruptBuffer.Add(TmpByteAry);
                            }
                            // Same fields as the aligned case, but read from the collected mapping
                            // bytes instead of a single record.
                            Version protocol_ver = new Version(MappingData[2], MappingData[1], MappingData[0]);
                            if (protocol_ver >= Ver.MemoryMapping_100)
                            {
                                bLegacyHex_for98128H = true;
                                iMemoryMapping_Size = 128;
                            }

                            LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.ProtocolVer = new Version(MappingData[5], MappingData[4], MappingData[3]);

                            if (protocol_ver >= Ver.MemoryMapping_102)
                            {
                                LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = string.Format("ILI{0}", StringTool.ASCIIToString(MappingData.ToArray(), 6, 5));
                            }
                            else
                            {
                                LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = string.Format("ILI{0:X2}{1:X2}", MappingData[7], MappingData[6]);
                            }
                            LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = m_FlowClass.ILIxxxx_To_ILIxxxxS(LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU);

                            if (!string.IsNullOrEmpty(TargetMCU))
                            {
                                strErrorMSG += string.Format("Hex : {0},IC : {1}\r\n", LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU, TargetMCU);
                                if (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU != TargetMCU)
                                {
                                    isDecodeOK = false;
                                    strErrorMSG += string.Format("MCU Version does not match!\r\n");
                                    break;
                                }
                            }
                            // In the mapping bytes the firmware version sits at offsets 16 to 19,
                            // printed highest byte first.
                            CodeBlock_Bank.FW_Ver = string.Format("V{0:X02}.{1:X02}.{2:X02}.{3:X02}", MappingData[19], MappingData[18], MappingData[17], MappingData[16]);
                            LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.FwVer = new byte[] { MappingData[19], MappingData[18], MappingData[17], MappingData[16] };
                            // Reading whole lines can collect more than iMemoryMapping_Size bytes.
                            // The extra bytes at the end are cut off so the mapping
                            // is exactly 128 bytes.
                            if (MappingData.Count != iMemoryMapping_Size)
                                MappingData.RemoveRange(iMemoryMapping_Size, MappingData.Count - iMemoryMapping_Size);
                            CodeBlock_Bank.MappingData.AddRange(MappingData);
                        }
                        // In the aligned case the mapping is filled from later data records, one
                        // whole record at a time, until it reaches 128 bytes.
                        if (MappingData.Count < iMemoryMapping_Size)
                        {
                            if (bLegacyHex_for98128H)
                            {
                                MappingData.AddRange(byteData);
                                CodeBlock_Bank.MappingData.AddRange(byteData);
                            }
                        }

                        // The block table is read once, as soon as the mapping is complete;
                        // iSectorCountsForeachTarget stays positive afterwards, so it is not read
                        // again.
                        if ((MappingData.Count == iMemoryMapping_Size) && (iSectorCountsForeachTarget <= 0))
                        {
                            // The byte at offset 80 is one more than the number of blocks: a value
                            // of 4 gives three blocks, and values above 101 stop the decode.
                            iSectorCountsForeachTarget = MappingData[iMemoryMapping_HandlerStartAddr] - 1;
                            if (iSectorCountsForeachTarget > 100)
                            {
                                isDecodeOK = false;
                                strErrorMSG += string.Format("{0}, Mode over 100!\r\n", iSectorCountsForeachTarget);
                                break;
                            }

                            // 80 + 3 + 3 + 1 = 87, so block i's start address is the 3 bytes at 87
                            // + 3i, lowest first: bytes 00 00 01 at offsets 87 to 89 give 0x10000
                            // for block 0.
                            int iMappingOffset = iMemoryMapping_HandlerStartAddr + iCounterSectorRange + iCounterSectorRange + 1;
                            for (int i = 0; i < iSectorCountsForeachTarget; i++)
                            {
                                MultiFirmwareTool_VAR.HEX_CONTENT OneFlashModeBlock = new MultiFirmwareTool_VAR.HEX_CONTENT();
                                OneFlashModeBlock.Index = i;
                                int Mapping_TmpIndex = 0;
                                for (int j = 0; j < iCounterSectorRange; j++)
                                {
                                    Mapping_TmpIndex = iMappingOffset + iCounterSectorRange * i + j;
                                    OneFlashModeBlock.StartAddress += (uint)MappingData[Mapping_TmpIndex] << (j * 8);
                                }
                                First_MultipleCodeBlock.Add(OneFlashModeBlock);
                            }
                        }

                        if (MappingData.Count >= iMemoryMapping_Size)
                        {
                            // Advances iHexCounts while the record's address has reached the next
                            // block's start, so the current block index only grows as addresses
                            // rise, stopping at the last block.
                            if ((iHexCounts < First_MultipleCodeBlock.Count - 1))
                            {
                                while (SectorCountsForOneAddr >= First_MultipleCodeBlock[iHexCounts + 1].StartAddress)
                                {
                                    iHexCounts++;
                                    if ((iHexCounts + 1) >= First_MultipleCodeBlock.Count)
                                    {
                                        break;
                                    }
                                }
                            }

                            // All empty sector must filling
                            if ((First_MultipleCodeBlock.Count > 0) && (SectorCountsForOneAddr >= First_MultipleCodeBlock[0].StartAddress))
                            {
                                MultiFirmwareTool_VAR.HEX_CONTENT tmpBuffer = new MultiFirmwareTool_VAR.HEX_CONTENT(); tmpBuffer = First_MultipleCodeBlock[iHexCounts];
                                // A block's dictionaries are created when the record at exactly
                                // its start address arrives; later records in its range are added
                                // to them.
                                if (SectorCountsForOneAddr == First_MultipleCodeBlock[iHexCounts].StartAddress)
                                {
                                    tmpBuffer.HEX_Data = new Dictionary<uint, string>();
                                    tmpBuffer.HEX_DataArr = new Dictionary<uint, byte[]>();
                                }
                                if (SectorCountsForOneAddr >= First_MultipleCodeBlock[iHexCounts].StartAddress)
                                {
                                    tmpBuffer.HEX_Data.Add(SectorCountsForOneAddr, ByteArrayToString(byteData));
                                    tmpBuffer.HEX_DataArr.Add(SectorCountsForOneAddr, byteData);
                                }
                                // The changed entry is written back into the list so the added
                                // dictionaries stay with the block.
                                First_MultipleCodeBlock[iHexCounts] = tmpBuffer;
                            }

                        }

                        // Before the block table is known, every data record goes to the head
                        // block; afterwards only records below the first block's start do.
                        if (First_MultipleCodeBlock.Count <= 0)
                        {
                            CodeBlock_Bank.HEX_Data.Add(SectorCountsForOneAddr, ByteArrayToString(byteData));
                            CodeBlock_Bank.HEX_DataArr.Add(SectorCountsForOneAddr, byteData);
                        }
                        else
                        {
                            // Repeated addresses are reported with a message only here; a repeated
                            // key elsewhere makes Dictionary.Add throw.
                            if (SectorCountsForOneAddr < First_MultipleCodeBlock[0].StartAddress)
                            {
                                // Address repeat must notify user
                                if (CodeBlock_Bank.HEX_Data.ContainsKey(SectorCountsForOneAddr))
                                {
                                    isDecodeOK = false;
                                    strErrorMSG += string.Format("(HEX Address ERROR) => 0x{0:X}\r\nHEX address repeat!\r\n", SectorCountsForOneAddr);
                                    break;
                                }

                                CodeBlock_Bank.HEX_Data.Add(SectorCountsForOneAddr, ByteArrayToString(byteData));
                                CodeBlock_Bank.HEX_DataArr.Add(SectorCountsForOneAddr, byteData);
                            }

                            // When the record just handled is the one where an unaligned mapping
                            // begins, the eight read-ahead lines are added at the next eight
                            // 16-byte addresses, so the head block holds them as data too.
                            if (SectorCountsForOneAddr == LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr - iModulo_Value) //Memory Mapping mode find end member Data
                            {
                                foreach (var list_item in InterruptBuffer)
                                {
                                    SectorCountsForOneAddr += 16;
                                    CodeBlock_Bank.HEX_Data.Add(SectorCountsForOneAddr, ByteArrayToString(list_item));
                                    CodeBlock_Bank.HEX_DataArr.Add(SectorCountsForOneAddr, list_item);
                                }
                            }
                        }
                        #endregion
                        break;

                    // End record: turns every block's hex strings into bytes, computes signatures
                    // and ranges, then publishes the blocks.
                    case 0x01:
                        #region - End -

                        // Dictionary values are joined in enumeration order, so the bytes follow
                        // the order in which records were added, with no sort by address.
                        string AllData = String.Join("", CodeBlock_Bank.HEX_Data.Where(x => (!String.IsNullOrEmpty(x.Value))).Select(x => x.Value).ToArray());
                        CodeBlock_Bank.OneBlockData =
                        Enumerable.Range(0, AllData.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(AllData.Substring(x, 2), 16)).ToArray();

                        // The head block starts at its first stored key, and its real data end is
                        // that start plus the byte count minus one.
                        CodeBlock_Bank.StartAddress = CodeBlock_Bank.HEX_Data.Keys.First();
                        CodeBlock_Bank.HexRealData_EndAddress = (uint)CodeBlock_Bank.StartAddress + (uint)CodeBlock_Bank.OneBlockData.Length - 1;

                        // CRC16 comes from the tool helper, given 0 and length minus 2. The
                        // byte-sum adds every byte as an int, so bytes FF 01 give 256.
                        CodeBlock_Bank.Block_CRC16 = MyTool.ReturnCRC16_byRange(CodeBlock_Bank.OneBlockData, 0, (uint)(CodeBlock_Bank.OneBlockData.Length - 2));
                        CodeBlock_Bank.Block_Checksum = Enumerable.Sum(CodeBlock_Bank.OneBlockData.Select((x => Convert.ToInt32(x))));
                        CodeBlock_Bank.BlockSize = CodeBlock_Bank.OneBlockData.Length;

                        int ModuloSectorRange = iMemoryMapping_Size % iCounterSectorRange;
                        // 128 % 3 = 2, so the indices are 123, 124 and 125 of the mapping.
                        int[] Mapping_SubInfo = new int[] { (iMemoryMapping_Size - ModuloSectorRange - iCounterSectorRange), (iMemoryMapping_Size - ModuloSectorRange - iCounterSectorRange + 1), (iMemoryMapping_Size - ModuloSectorRange - iCounterSectorRange + 2) };
                        // Those three bytes form a 24-bit little-endian address used as the end of
                        // the last mapped block; for example, 00 FF 01 at offsets 123 to 125 give
                        // 0x01FF00.
                        iAnalyzeSectorRange = (uint)MappingData[Mapping_SubInfo[2]] << 16 | (uint)MappingData[Mapping_SubInfo[1]] << 8 | (uint)MappingData[Mapping_SubInfo[0]];
                        // The mapping byte at offset 68 is taken as the IC count in the panel
                        // info.
                        LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iIC_Counts = MappingData[68];

                        for (int OneFlashModeBlock_index = 0; OneFlashModeBlock_index < First_MultipleCodeBlock.Count; OneFlashModeBlock_index++)
                        {
                            MultiFirmwareTool_VAR.HEX_CONTENT OneFlashModeBlock = new MultiFirmwareTool_VAR.HEX_CONTENT(); OneFlashModeBlock = First_MultipleCodeBlock[OneFlashModeBlock_index];
                            // End addresses: a role-2 last block spans 0x10000 bytes from its
                            // start. The block at index iSectorCountsForeachTarget - 1 ends at the
                            // address read from the mapping. Any other block ends one byte before
                            // the next block starts.
                            if (OneFlashModeBlock_index == (First_MultipleCodeBlock.Count - 1) && DecodeHexIC_Role == 2)
                            {
                                OneFlashModeBlock.FlashBlock_EndAddress = First_MultipleCodeBlock[OneFlashModeBlock_index].StartAddress + 0x10000 - 1;
                            }
                            else if (OneFlashModeBlock_index == (iSectorCountsForeachTarget - 1))
                            {
                                OneFlashModeBlock.FlashBlock_EndAddress = iAnalyzeSectorRange;
                            }
                            else
                            {
                                OneFlashModeBlock.FlashBlock_EndAddress = First_MultipleCodeBlock[OneFlashModeBlock_index + 1].StartAddress - 1;
                            }

                            // A block that received no data records still has a null dictionary
                            // and goes to the fill branch.
                            if (First_MultipleCodeBlock[OneFlashModeBlock_index].HEX_Data != null)
                            {
                                AllData = String.Join("", OneFlashModeBlock.HEX_Data.Where(x => (!String.IsNullOrEmpty(x.Value))).Select(x => x.Value).ToArray());
                                OneFlashModeBlock.OneBlockData =
                                    Enumerable.Range(0, AllData.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(AllData.Substring(x, 2), 16)).ToArray();

                                OneFlashModeBlock.BlockSize = OneFlashModeBlock.OneBlockData.Length;
                                OneFlashModeBlock.HexRealData_EndAddress = OneFlashModeBlock.StartAddress + (uint)OneFlashModeBlock.BlockSize - 1;
                                OneFlashModeBlock.Block_CRC16 = MyTool.ReturnCRC16_byRange(OneFlashModeBlock.OneBlockData, 0, (uint)(OneFlashModeBlock.BlockSize - 2));

                                // Special how to get checksum
                                if (OneFlashModeBlock_index == (First_MultipleCodeBlock.Count - 1) && DecodeHexIC_Role == 2)
                                {
                                    // Only the role-2 last block is given a byte-sum here,
                                    // computed over all of its data.
                                    OneFlashModeBlock.Block_Checksum = Checksum_Range(OneFlashModeBlock.OneBlockData, 0, (uint)OneFlashModeBlock.BlockSize);
                                }
                            }
                            else
                            {
                                // Empty blocks are filled as erased flash: one 16-byte line of FF
                                // per address from the start up to, but not including, the end
                                // address. Start 0x10000 and end 0x10FFF give 256 lines, or 4096
                                // bytes.
                                Dictionary<uint, string> EmptyBuffer_List = new Dictionary<uint, string>();
                                for (uint addr = OneFlashModeBlock.StartAddress; addr < OneFlashModeBlock.FlashBlock_EndAddress; addr += 0x10)
                                {
                                    EmptyBuffer_List.Add(addr, String.Join("", (Enumerable.Repeat("FF", 16).ToArray())));
                                }

                                AllData = String.Join("", EmptyBuffer_List.Where(x => (!String.IsNullOrEmpty(x.Value))).Select(x => x.Value).ToArray());
                                OneFlashModeBlock.OneBlockData =
                                    Enumerable.Range(0, AllData.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(AllData.Substring(x, 2), 16)).ToArray();

                                OneFlashModeBlock.HexRealData_EndAddress = OneFlashModeBlock.StartAddress + (uint)OneFlashModeBlock.OneBlockData.Count() - 1;

                                OneFlashModeBlock.Block_CRC16 = MyTool.ReturnCRC16_byRange(OneFlashModeBlock.OneBlockData, 0, (uint)(OneFlashModeBlock.OneBlockData.Length - 2));
                            }

                            // Sector counts use 4096-byte sectors over the inclusive flash range,
                            // so 0x10000 to 0x10FFF gives 1.
                            OneFlashModeBlock.iSectorCounts = (int)((OneFlashModeBlock.FlashBlock_EndAddress - OneFlashModeBlock.StartAddress + 1) / 4096);
                            First_MultipleCodeBlock[OneFlashModeBlock_index] = OneFlashModeBlock;
                        }

                        // The head block's flash range ends one byte before the first table block
                        // starts.
                        CodeBlock_Bank.FlashBlock_EndAddress = First_MultipleCodeBlock[0].StartAddress - 1;
                        CodeBlock_Bank.iSectorCounts = (int)((CodeBlock_Bank.FlashBlock_EndAddress - CodeBlock_Bank.StartAddress) / 4096);
                        // CodeBlock ends up as the head block at index 0 followed by the table
                        // blocks in table order, which is the order GetHexCodeSignature indexes
                        // with the HEX enum.
                        LocalVariable.VarUpgrade_Multi.CodeBlock.Add(CodeBlock_Bank);
                        LocalVariable.VarUpgrade_Multi.CodeBlock.AddRange(First_MultipleCodeBlock);
                        #endregion
                        break;

                    // Standard extended segment address record: its base replaces any 04 prefix,
                    // and a zero base turns segment mode off.
                    case 0x02:
                        if (bDoBeginningChecking)
                            bDoBeginningChecking = false;

                        // Data bytes 10 00 give ((0x10 << 8) + 0x00) << 4 = 0x10000.
                        iDualIC_M2_StartAddr = ((byteData[0] << 8) + byteData[1]) << 4;
                        bSetAnalyzeSectorLimit = iDualIC_M2_StartAddr == 0 ? false : true;
                        break;

                    case 0x05:
                        break;

                    case 0x03:
                        break;

                    // Standard extended linear address record: its four hex digits become the
                    // prefix of later data addresses, and "0000" turns prefixing off.
                    case 0x04:
                        if (bSetAnalyzeSectorLimit)
                            bSetAnalyzeSectorLimit = false;

                        HexFile_CodeBlock = ByteArrayToString(byteData);
                        bDoBeginningChecking = HexFile_CodeBlock == "0000" ? false : true;
                        break;

                    // Custom record giving the mapping start address as hex digits. It must come
                    // before the mapping's data records, because data records are compared with it
                    // as they are read.
                    case 0xAC:
                        #region - Memory Mapping Position -
                        LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr = int.Parse(ByteArrayToString(byteData), System.Globalization.NumberStyles.HexNumber);
                        #endregion
                        break;

                    // The record's first data byte selects the IC role; any value other than 1 or
                    // 2 leaves the role unchanged.
                    case 0xBA: //IML-SITE Definition
                        TmpStr = strOneLine.Substring(9, 2);
                        DataLength = byte.Parse(TmpStr, System.Globalization.NumberStyles.HexNumber);
                        switch (DataLength)
                        {
                            case 0x01:
                                DecodeHexIC_Role = 1;
                                break;

                            case 0x02:
                                DecodeHexIC_Role = 2;
                                LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist = true;

                                //Create for Dual IC Flag
                                MultiFirmwareTool_VAR.HEX_CONTENT Dual_IC_M2_Start = new MultiFirmwareTool_VAR.HEX_CONTENT();
                                // Role 2 appends a block at 0x40000 to the table, so second-IC
                                // data, shifted by the same amount, is routed into it.
                                Dual_IC_M2_Start.Index = First_MultipleCodeBlock.Count + 1;
                                Dual_IC_M2_Start.StartAddress = (uint)iEvent_LimitAddr;
                                First_MultipleCodeBlock.Add(Dual_IC_M2_Start);

                                // Both addressing modes are reset, so later addresses start from
                                // the plain 16-bit line address plus the role-2 offset.
                                bDoBeginningChecking = false;
                                bSetAnalyzeSectorLimit = false;
                                break;
                        }
                        break;
                }

                if (isDecodeOK == false)
                {
                    break;
                }
            }

            sr.Close();

            return isDecodeOK;
        }

        /// <summary>
        /// Single pass over a V3-style HEX file into exactly two blocks, program code and tuning
        /// code. Data records below the tuning limit from an 0xAD record go to the program block,
        /// which also collects the 128-byte mapping, checks the chip name and reads the firmware
        /// version. Records at or above the limit go to the tuning block, with gaps zero-filled.
        /// The end record builds bytes and signatures and appends both blocks to CodeBlock. It
        /// returns false at the first error.
        /// </summary>
        private bool V3_DecodeIntelHex(string TargetMCU, string strHexPath, ref string strErrorMSG)
        {
            LocalVariable.VarUpgrade_Multi.bIncludeTuningCode = false;
            LocalVariable.VarUpgrade_Multi.CodeBlock.Clear();
            bool isDecodeOK = true;
            byte CodeBlock_Flag = 0x00;
            string strOneLine = "";
            MultiFirmwareTool_VAR.HEX_CONTENT CodeBlock_Program = new MultiFirmwareTool_VAR.HEX_CONTENT();
            CodeBlock_Program.HEX_Data = new Dictionary<uint, string>();
            CodeBlock_Program.HEX_DataArr = new Dictionary<uint, byte[]>();
            CodeBlock_Program.MappingData = new List<byte>();

            MultiFirmwareTool_VAR.HEX_CONTENT CodeBlock_Tuning = new MultiFirmwareTool_VAR.HEX_CONTENT();
            CodeBlock_Tuning.HEX_Data = new Dictionary<uint, string>();
            CodeBlock_Tuning.HEX_DataArr = new Dictionary<uint, byte[]>();

            int iMemoryMapping_Size = 128;
            // Stays 0 unless an 0xAD record sets it; it is only consulted once bIncludeTuningCode
            // is true.
            uint iEvent_LimitAddr = 0x0000;
            bool isLegacy = false, bBankFill = false;
            string TmpStr = "";
            string HexFile_CodeBlock = "";
            uint HexEffectiveData_Sector = 0x00;
            int HandlerPostion = 0;
            bool bSetDataLimit = false;
            uint SectorCountsForOneAddr = 0;
            StreamReader sr = new StreamReader(strHexPath);
            //file end
            uint EndOfSectorCounts_forPre = 0;
            string MemoryMapping_McuName = "";
            while (!sr.EndOfStream)
            {
                strOneLine = sr.ReadLine();
                // Unlike the V6 decoder, this one skips empty lines and keeps parsing.
                if (strOneLine == "")
                    continue;

                //Check hex file each line data Checksum
                if (!HexFile_Checksum(strOneLine))
                {
                    isDecodeOK = false;
                    strErrorMSG += string.Format("Hex Checksum Error!\r\n");
                    strErrorMSG += string.Format("{0}\r\n", strOneLine);
                    break;
                }

                //Data length,  2 ASSCII
                byte HexDataCount = byte.Parse(strOneLine.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);

                //Address,      4 ASSCII      u can use Bit AND to get it too!
                string strTemp_HexAddr = strOneLine.Substring(3, 4);

                //Offset
                CodeBlock_Flag = byte.Parse(strOneLine.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);

                //data [Length*2] ASSCII
                byte[] byteData = new byte[HexDataCount];
                for (int i = 0; i < HexDataCount; i++)
                {
                    byteData[i] = byte.Parse(strOneLine.Substring(9 + i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }

                string strSectorCountsForOneAddr = "";
                // Same two address forms as the V6 decoder: a nonzero 02 base added to the line
                // address, or an 04 prefix joined in front of the four address digits.
                if (bSetDataLimit)
                    strSectorCountsForOneAddr = (HandlerPostion + int.Parse(strTemp_HexAddr, System.Globalization.NumberStyles.HexNumber)).ToString("X");                                    //extand linear mode
                else
                    strSectorCountsForOneAddr = isLegacy == true ? HexFile_CodeBlock + strTemp_HexAddr : strTemp_HexAddr;

                SectorCountsForOneAddr = System.Convert.ToUInt32(strSectorCountsForOneAddr, 16);
                //Data format parser
                switch (CodeBlock_Flag)
                {
                    case 0x00:

                        #region - Decode -
                        // Data addresses must not go backwards: a record below the previous data
                        // record's address fails the decode, and the loop stops after this record.
                        if (EndOfSectorCounts_forPre != 0 && SectorCountsForOneAddr < EndOfSectorCounts_forPre)
                        {
                            isDecodeOK = false;
                            strErrorMSG += string.Format("Address error, PreAddress={0:X}, NowAddr={1:X}!\r\n", EndOfSectorCounts_forPre, SectorCountsForOneAddr);
                        }
                        else if (LocalVariable.VarUpgrade_Multi.bIncludeTuningCode && SectorCountsForOneAddr >= iEvent_LimitAddr)
                        {
                            // Distance from the last data address, used to find holes in the
                            // tuning area.
                            uint sector_range = SectorCountsForOneAddr - HexEffectiveData_Sector;

                            // Example: with limit 0x8000, a previous record at 0x8020 and a
                            // current record at 0x8060 give a distance of 0x40, so zero lines are
                            // added at 0x8030, 0x8040 and 0x8050 before the current record.
                            if (sector_range > 0x010 && HexEffectiveData_Sector > iEvent_LimitAddr)
                            {
                                HexEffectiveData_Sector += 0x010;
                                // 補上 Duplicate Flash 的資料，不然之後送 65100 Command 會錯亂
                                for (uint i = HexEffectiveData_Sector; i < SectorCountsForOneAddr; i += 0x10)
                                {
                                    CodeBlock_Tuning.HEX_Data.Add(i, String.Join("", (Enumerable.Repeat("00", 16).ToArray())));
                                    CodeBlock_Tuning.HEX_DataArr.Add(i, Enumerable.Repeat((byte)0, 16).ToArray());
                                }
                            }
                            CodeBlock_Tuning.HEX_Data.Add(SectorCountsForOneAddr, ByteArrayToString(byteData));
                            CodeBlock_Tuning.HEX_DataArr.Add(SectorCountsForOneAddr, byteData);
                        }
                        else
                        {
                            CodeBlock_Program.HEX_Data.Add(SectorCountsForOneAddr, ByteArrayToString(byteData));
                            CodeBlock_Program.HEX_DataArr.Add(SectorCountsForOneAddr, byteData);

                            // Mapping bytes are collected from the mapping start onward while
                            // fewer than 128 are held; whole records are added, so the last one
                            // can take the count past 128.
                            if ((SectorCountsForOneAddr >= LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr) && (CodeBlock_Program.MappingData.Count < iMemoryMapping_Size))
                                CodeBlock_Program.MappingData.AddRange(byteData);

                            if (SectorCountsForOneAddr == (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr))  //command line find device
                            {
                                // The V3 chip name is always the two bytes at offsets 7 and 6
                                // printed as hex, with no version check or name conversion.
                                MemoryMapping_McuName = string.Format("ILI{0:X2}{1:X2}", byteData[7], byteData[6]);
                                LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = MemoryMapping_McuName;
                                if (!string.IsNullOrEmpty(TargetMCU))
                                {
                                    if (MemoryMapping_McuName != TargetMCU)
                                    {
                                        isDecodeOK = false;
                                        strErrorMSG += string.Format("MCU Version not match!\r\n");
                                        strErrorMSG += string.Format("Hex:{0}\nTarget IC:{1}\r\n", MemoryMapping_McuName, TargetMCU);
                                        break;
                                    }
                                }
                            }
                            // For a device opened as HID over I2C, a zero at byte 10 of the record
                            // 16 bytes past the mapping start fails the decode with the
                            // key-firmware message.
                            if ((SectorCountsForOneAddr == (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr + 16)) && (StaticVar.lsMain_USBDevInfo[m_iDev].bIsHID_Over_I2C) && (byteData[10] == 0))  //For Key not Supported in HID over I2C
                            {
                                strErrorMSG += string.Format("{0} Key FW is not supported in HID over I2C interface", MemoryMapping_McuName);
                                isDecodeOK = false;
                            }
                            else
                            {
                                // The firmware version is taken once. Chips listed in OldV3_MCU
                                // keep it at bytes 10 to 13 of the record 32 bytes past the
                                // mapping start; others keep it at bytes 0 to 3 of the record 16
                                // bytes past it.
                                if (!bBankFill)
                                {
                                    if (EnumTool.IsEnumDefined<OldV3_MCU>(MemoryMapping_McuName))
                                    {
                                        if (SectorCountsForOneAddr == (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr + 32))
                                        {
                                            CodeBlock_Program.FW_Ver = string.Format("V{0:X02}.{1:X02}.{2:X02}.{3:X02}", byteData[13], byteData[12], byteData[11], byteData[10]);
                                            bBankFill = true;
                                        }
                                    }
                                    else
                                    {
                                        if (SectorCountsForOneAddr == (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr + 16))
                                        {
                                            //strHexAddr +16 = FW Protect Version 
                                            CodeBlock_Program.FW_Ver = string.Format("V{0:X02}.{1:X02}.{2:X02}.{3:X02}", byteData[3], byteData[2], byteData[1], byteData[0]);
                                            bBankFill = true;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        break;

                    // End record for V3: the program block is always built, and the tuning block
                    // is always appended too, so a successful V3 decode leaves exactly two entries
                    // in CodeBlock.
                    case 0x01:

                        #region - End Sector -
                        string AllData = String.Join("", CodeBlock_Program.HEX_Data.Where(x => (!String.IsNullOrEmpty(x.Value))).Select(x => x.Value).ToArray());

                        CodeBlock_Program.OneBlockData =
                            Enumerable.Range(0, AllData.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(AllData.Substring(x, 2), 16)).ToArray();

                        CodeBlock_Program.StartAddress = CodeBlock_Program.HEX_Data.Keys.First();
                        CodeBlock_Program.HexRealData_EndAddress = (uint)CodeBlock_Program.StartAddress + (uint)CodeBlock_Program.OneBlockData.Length - 1;
                        // V3 uses ReturnCRC16_byAddress while V6 uses ReturnCRC16_byRange; both
                        // get 0 and length minus 2.
                        CodeBlock_Program.Block_CRC16 = MyTool.ReturnCRC16_byAddress(CodeBlock_Program.OneBlockData, 0, (uint)(CodeBlock_Program.OneBlockData.Length - 2));
                        CodeBlock_Program.Block_Checksum = Enumerable.Sum(CodeBlock_Program.OneBlockData.Select((x => Convert.ToInt32(x))));
                        CodeBlock_Program.BlockSize = CodeBlock_Program.OneBlockData.Length;
                        LocalVariable.VarUpgrade_Multi.CodeBlock.Add(CodeBlock_Program);

                        //extra one block to take care separated flash which have claster addresses for ILI2131 and ILI2301
                        if (LocalVariable.VarUpgrade_Multi.bIncludeTuningCode)
                        {
                            AllData = String.Join("", CodeBlock_Tuning.HEX_Data.Where(x => (!String.IsNullOrEmpty(x.Value))).Select(x => x.Value).ToArray());
                            CodeBlock_Tuning.OneBlockData =
                                Enumerable.Range(0, AllData.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(AllData.Substring(x, 2), 16)).ToArray();

                            CodeBlock_Tuning.StartAddress = CodeBlock_Tuning.HEX_Data.Keys.First();
                            CodeBlock_Tuning.HexRealData_EndAddress = (uint)CodeBlock_Tuning.StartAddress + (uint)CodeBlock_Tuning.OneBlockData.Length - 1;
                            CodeBlock_Tuning.Block_CRC16 = MyTool.ReturnCRC16_byAddress(CodeBlock_Tuning.OneBlockData, 0, (uint)(CodeBlock_Tuning.OneBlockData.Length - 2));
                            CodeBlock_Tuning.Block_Checksum = Enumerable.Sum(CodeBlock_Tuning.OneBlockData.Select((x => Convert.ToInt32(x))));
                            CodeBlock_Tuning.BlockSize = CodeBlock_Tuning.OneBlockData.Length;
                            LocalVariable.VarUpgrade_Multi.CodeBlock.Add(CodeBlock_Tuning);
                        }
                        else
                        {
                            // Without tuning code, the second block keeps its byte count but gets
                            // zero address, CRC and sum, so signature reports show it as a zero
                            // entry.
                            AllData = String.Join("", CodeBlock_Tuning.HEX_Data.Where(x => (!String.IsNullOrEmpty(x.Value))).Select(x => x.Value).ToArray());
                            CodeBlock_Tuning.OneBlockData =
                                Enumerable.Range(0, AllData.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(AllData.Substring(x, 2), 16)).ToArray();

                            CodeBlock_Tuning.StartAddress = 0;
                            CodeBlock_Tuning.HexRealData_EndAddress = 0;
                            CodeBlock_Tuning.Block_CRC16 = 0;
                            CodeBlock_Tuning.Block_Checksum = 0;
                            CodeBlock_Tuning.BlockSize = CodeBlock_Tuning.OneBlockData.Length;
                            LocalVariable.VarUpgrade_Multi.CodeBlock.Add(CodeBlock_Tuning);
                        }

                        #endregion
                        break;

                    case 0x02:

                        #region - Extended Sector Counts & Scare Block Checking -
                        if (isLegacy)
                            isLegacy = false;

                        // Segment base as in the V6 decoder: data 10 00 gives 0x10000.
                        HandlerPostion = ((byteData[0] << 8) + byteData[1]) << 4;
                        bSetDataLimit = HandlerPostion == 0 ? false : true;
                        #endregion
                        break;

                    case 0x05:
                        break;

                    case 0x03:
                        break;

                    case 0x04:

                        #region - Offset -
                        if (bSetDataLimit)
                            bSetDataLimit = false;

                        HexFile_CodeBlock = ByteArrayToString(byteData);
                        isLegacy = HexFile_CodeBlock == "0000" ? false : true;
                        #endregion
                        break;

                    // Custom record marking that tuning code follows and giving its start address.
                    // Under an 04 prefix the prefix is joined in front, so "0001" and data 80 00
                    // give 0x18000.
                    case 0xAD:

                        #region - IncludeTuningCode -
                        LocalVariable.VarUpgrade_Multi.bIncludeTuningCode = true;
                        TmpStr = !isLegacy ? ByteArrayToString(byteData) : HexFile_CodeBlock + ByteArrayToString(byteData);
                        iEvent_LimitAddr = Convert.ToUInt32(TmpStr, 16);
                        #endregion
                        break;

                    case 0xAC:

                        #region - Memory Mapping Position -
                        // Mapping start address, as in the V6 decoder; it must come before the
                        // mapping's data records.
                        LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr = int.Parse(ByteArrayToString(byteData), System.Globalization.NumberStyles.HexNumber);
                        #endregion
                        break;
                }

                // Only data records update the previous address, so extended and custom records
                // between data lines do not affect the ordering check or gap filling.
                if (CodeBlock_Flag == 0x00)
                {
                    EndOfSectorCounts_forPre = SectorCountsForOneAddr;
                    HexEffectiveData_Sector = SectorCountsForOneAddr;
                }
                if (isDecodeOK == false)
                {
                    break;
                }
            }

            sr.Close();

            return isDecodeOK;
        }

        /// <summary>
        /// Upgrade entry used when the library path is off; in this class it always returns false.
        /// </summary>
        protected virtual bool LocalUpgrade(bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            return false;
        }

        //Special purpose- Customer Out-code & Maunfacture TP#1
        protected unsafe bool vbVerify_LEGO(DevObject obj, MultiFirmwareTool_VAR.HEX_CONTENT Block, int iCodeBlock, ref string strmessage)
        {
            // The master (the IC the tool talks to) is counted as one IC. Otherwise the count
            // comes from the device panel info.
            int iModeCount = obj.Equals(DevObject.Master) ? 1 : LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts;
            bool bResult = true;

            // Master: reads the IC's CRC through Get_CRC16_CD, stores it in
            // DevInfo[1].M_VerifyCodes, compares it with the block's CRC16, and records in
            // DIE_ID_INFO whether an upgrade is needed.
            if (obj.Equals(DevObject.Master))
            {
                string TmpMsg = "";
                uint MCU_DataCDD_CRC = 0;
                m_FlowClass.Get_CRC16_CD(out MCU_DataCDD_CRC);
                LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes.Add(MCU_DataCDD_CRC);
                if (MCU_DataCDD_CRC != Block.Block_CRC16)
                {
                    TmpMsg = "Fail";
                    LocalVariable.VarUpgrade_Multi.DIE_ID_INFO.Add(new MultiFirmwareTool_VAR._DIE_ID_INFO_
                    {
                        iBitNum = 1,
                        IsNeedUpgrade = true
                    });
                }
                else
                {
                    bResult = true;
                    TmpMsg = "Success";
                    LocalVariable.VarUpgrade_Multi.DIE_ID_INFO.Add(new MultiFirmwareTool_VAR._DIE_ID_INFO_
                    {
                        iBitNum = 1,
                        IsNeedUpgrade = false
                    });
                }

                //Show MSG for IC and Hex Verify code!
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.TextMsg, IntPtr.Zero, string.Format("Block_{0} CRC : IC = 0x{1:X4}, Hex = 0x{2:X4} ( {3} )\r\n", iCodeBlock, MCU_DataCDD_CRC,
                                                                        Block.Block_CRC16, TmpMsg));
            }
            else
            {
                // For other devices, more than one IC is required; the firmware mode bytes are
                // then read for all ICs and checked.
                if (iModeCount > 1)
                {
                    byte[] MCU_FWMode = new byte[] { };
                    m_FlowClass.Get_Multi_FWMode_Check_API(LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts, out MCU_FWMode);
                    LocalVariable.FW_Upgrade_DevStatus.Slave_Mode = new FW_MODE[iModeCount - 1];
                    int ErrorSlaveCount = 0;
                    // The loop looks at every second byte of the mode reply and skips the byte at
                    // index 0. Each remaining byte is read as an FW_MODE, any value other than
                    // AP_MODE makes the result false, and each one is stored in turn in
                    // Slave_Mode.
                    for (int i = 0; i < MCU_FWMode.Length; i += 2)
                    {
                        int SlaveIC_PORT = (i);
                        if (SlaveIC_PORT != 0)
                        {
                            FW_MODE test = (FW_MODE)MCU_FWMode[i];
                            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.TextMsg, IntPtr.Zero, string.Format("[{0}] MODE : {1}\n", DevObject.Master, test));
                            if (test != FW_MODE.AP_MODE)
                                bResult = false;
                            LocalVariable.FW_Upgrade_DevStatus.Slave_Mode[ErrorSlaveCount] = test;
                            ErrorSlaveCount++;
                        }
                    }
                }
                else
                {
                    // With one IC or fewer, the reported slave count is iModeCount minus 1, so a
                    // panel reporting one IC prints 0.
                    strmessage += string.Format("Slave IC Counts Wrong! : {0}\r\n", (iModeCount - 1));
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Returns false in this class; a derived class can override it.
        /// </summary>
        public virtual bool IsVerifyCodeSame(DevObject obj, HEX HexCodeType, ref string strmessage)
        {
            return false;
        }

        protected virtual bool CompareVerifyCode(int iIC_Counts, long HexVerifyCode, HEX _Hex, out int[] FWVerifyCode)
        {
            FWVerifyCode = null;
            return false;
        }

        /// <summary>
        /// Collects up to eight data records (128 / 16) at the mapping address into dicHexMapping,
        /// keyed by full address, and returns the mapping address from the 0xAC record. 02 segment
        /// records have no effect on addresses here.
        /// </summary>
        private void ParseHEX_Mapping(string strHexPath, ref Dictionary<uint, string> dicHexMapping, out uint MemoryMapping_Addr)
        {
            string strOneLine = null;
            uint HexAddr_Tmp = 0;
            int iMemoryMapping_Size = 128;
            StreamReader sr = new StreamReader(strHexPath);
            MemoryMapping_Addr = 0;
            while ((strOneLine = sr.ReadLine()) != null)
            {
                if (strOneLine == "") { continue; }
                byte? HexDataCount = StringTool.StringToByte(strOneLine.Substring(1, 2));
                uint HexAddr_Final = Convert.ToUInt32(strOneLine.Substring(3, 4), 16);
                byte? DataMode = StringTool.StringToByte(strOneLine.Substring(7, 2));

                switch (DataMode)
                {
                    case 0x01:
                        break;
                    case 0x02:
                        break;
                    case 0x03:
                        break;
                    case 0xAD:
                        break;
                    case 0xAC:
                        // The 0xAC data digits are read as one hex number; it must come before the
                        // mapping records for them to be collected.
                        MemoryMapping_Addr = Convert.ToUInt32(strOneLine.Substring(9, (int)HexDataCount * 2), 16);
                        break;
                    case 0x04:
                        // An 04 record's value is shifted into the upper 16 bits, and data keys
                        // are then formed with a bitwise OR, so prefix 0001 and line address
                        // 0x4040 give 0x14040.
                        HexAddr_Tmp = Convert.ToUInt32(strOneLine.Substring(9, (int)HexDataCount * 2), 16) << 16;
                        break;
                    case 0x00:
                        if (dicHexMapping.Count < iMemoryMapping_Size / 16)
                        {
                            // For this mapping address, records starting up to 16 bytes below it
                            // are also accepted, so the record holding its first bytes is
                            // included.
                            if (MemoryMapping_Addr == 0x4038)
                            {
                                if (HexAddr_Final + 16 >= MemoryMapping_Addr)
                                {
                                    dicHexMapping.Add((HexAddr_Tmp | HexAddr_Final), strOneLine.Substring(9, (int)HexDataCount * 2));
                                }
                            }
                            else if (HexAddr_Final >= MemoryMapping_Addr)
                            {
                                dicHexMapping.Add((HexAddr_Tmp | HexAddr_Final), strOneLine.Substring(9, (int)HexDataCount * 2));
                            }
                        }
                        break;
                }
            }
            sr.Dispose();
        }

        /// <summary>
        /// Lists every decoded block as an address-range label with its CRC16 or byte-sum. It
        /// returns null when fewer than two blocks exist, so a decode must have finished first.
        /// </summary>
        public List<KeyValuePair<string, uint>> GetHexCodeSignature_Data(SignatureType iType)
        {
            if (LocalVariable.VarUpgrade_Multi.CodeBlock.Count < 2)
                return null;

            List<KeyValuePair<string, uint>> ReturnVal = new List<KeyValuePair<string, uint>>();
            foreach (MultiFirmwareTool_VAR.HEX_CONTENT Block in LocalVariable.VarUpgrade_Multi.CodeBlock)
            {
                if (iType == SignatureType.Type_UseCRC16)
                {
                    KeyValuePair<string, uint> kvPair;
                    // Blocks with no bytes are labelled with their flash end address and others
                    // with their real data end, for example "0x0~0xFFFF".
                    if (Block.BlockSize == 0)
                    {
                        kvPair = new KeyValuePair<string, uint>(string.Format("0x{0:X}~0x{1:X}", Block.StartAddress, Block.FlashBlock_EndAddress), Block.Block_CRC16);
                    }
                    else
                    {
                        kvPair = new KeyValuePair<string, uint>(string.Format("0x{0:X}~0x{1:X}", Block.StartAddress, Block.HexRealData_EndAddress), Block.Block_CRC16);
                    }
                    ReturnVal.Add(kvPair);
                }
                else
                {
                    KeyValuePair<string, uint> kvPair;
                    if (Block.BlockSize == 0)
                    {
                        kvPair = new KeyValuePair<string, uint>(string.Format("0x{0:X}~0x{1:X}", Block.StartAddress, Block.FlashBlock_EndAddress), (uint)Block.Block_Checksum);
                    }
                    else
                    {
                        kvPair = new KeyValuePair<string, uint>(string.Format("0x{0:X}~0x{1:X}", Block.StartAddress, Block.HexRealData_EndAddress), (uint)Block.Block_Checksum);
                    }
                    ReturnVal.Add(kvPair);
                }
            }
            return ReturnVal;
        }

        /// <summary>
        /// Intel HEX line check: every byte after the colon, checksum included, must sum to zero
        /// modulo 256. For ":00000001FF", the bytes 00, 00, 00, 01 and FF sum to 0x100, whose low
        /// byte is 0, so the line passes.
        /// </summary>
        internal bool HexFile_Checksum(string strOneLine)
        {
            int iSum = 0;
            // The loop starts at 1 to skip the colon and stops once fewer than two characters
            // remain.
            int LineLength = strOneLine.Length - 1;

            for (int pos = 1; pos < LineLength; pos = pos + 2)
            {
                iSum += byte.Parse(strOneLine.Substring(pos, 2), System.Globalization.NumberStyles.HexNumber);
            }

            return (iSum & 0xff) == 0 ? true : false;
        }

        /// <summary>
        /// Sums Length bytes of inArr starting at StartAddr; Array.Copy throws if that range runs
        /// past the end of the array.
        /// </summary>
        internal int Checksum_Range(byte[] inArr, UInt32 StartAddr, UInt32 Length)
        {
            byte[] tmp_Arr = new byte[Length];
            Array.Copy(inArr, StartAddr, tmp_Arr, 0, Length);
            return Enumerable.Sum(tmp_Arr.Select((x => Convert.ToInt32(x))));
        }

        /// <summary>
        /// Turns bytes into uppercase two-digit hex, so { 0x0A, 0xFF } gives "0AFF"; null or empty
        /// input gives an empty string.
        /// </summary>
        internal string ByteArrayToString(ICollection<byte> input)
        {
            string Output = string.Empty;
            if ((input != null) && (input.Count > 0))
            {
                foreach (byte item in input)
                {
                    Output += item.ToString("X2");
                }
            }
            return Output;
        }
        #endregion
    }
}
