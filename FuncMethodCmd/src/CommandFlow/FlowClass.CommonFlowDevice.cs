/*
 * Connects to a touch controller through the native CommonFlow API and copies what the controller
 * reports into shared LocalVariable state. commonflow_add_dev may first set up a USB bridge, then
 * calls commonflow_dev_init. That picks the hardware interface, registers managed callbacks,
 * applies settings and quirks, and refreshes controller info while the read monitor is paused; on
 * success it calls commonflow_get_info. commonflow_get_info fills DevPanelInfo from the info
 * struct and then calls InitCDCBuffer, which sizes every CDC buffer from those values, so
 * geometry, key mode and pen type must be set first. commonflow_remove_dev releases the update
 * handle before the device handle; msg and delay_ms are registered as native callbacks, while
 * get_rid and write are helpers for HID transfers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CyveNex;




using System.Drawing;
using ThirdPartyTools;


using CommonExt;

namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        #region Flow
        #region _ITSTool_Flow--Common
        /// <summary>
        /// Reads controller info into info and rebuilds DevPanelInfo, the protocol fields, firmware
        /// mode, mode counts, pen and key layouts and CDC buffers from it. If the first IC is not
        /// in AP mode, the method stops after the firmware section: the new Panel_Info then holds
        /// only versions, MCU name and module name, and InitCDCBuffer is not run.
        /// </summary>
        public void commonflow_get_info(IntPtr dev, ref CommonFlow.ilitek_common_info info)
        {
            // In any mode other than Normal, a progress message with code 8 is posted to the main
            // form before the read.
            if (StaticVar._ITSTool_Var != enMode.Normal)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WMP_Command_Process, (IntPtr)8, "");

            // Fills info in place; every value used below comes from this struct.
            CommonFlow.__ilitek_get_info(dev, ref info);

            // DevPanelInfo is replaced, not cleared, so values from an earlier device are dropped.
            // Key info starts as no-key until the key section decides otherwise.
            LocalVariable.Var_Multi.DevPanelInfo = new Panel_Info();
            LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype(enKey_Mode.NO_Key, null);
            // The protocol version is packed in the low three bytes: bits 16-23 are major, 8-15
            // minor, 0-7 build. For example, ver 0x060102 becomes Version 6.1.2; the top byte is
            // ignored.
            LocalVariable.Var_Multi.Protocol_VerNum = new Version((int)info.protocol.ver >> 16 & 0xff, (int)info.protocol.ver >> 8 & 0xff, (int)info.protocol.ver & 0xff);

            // Flag 3 selects V3 and 6 selects V6. Any other value gives none, which skips both the
            // V6 version check and the V3 mode branch below.
            switch (info.protocol.flag)
            {
                case 3: LocalVariable.Var_Multi.ProtocolType = enPROTOCOL.V3; break;
                case 6: LocalVariable.Var_Multi.ProtocolType = enPROTOCOL.V6; break;
                default: LocalVariable.Var_Multi.ProtocolType = enPROTOCOL.none; break;
            }

            // Only V6 is compared against the supported maximum. When it is higher, a message with
            // code 2 is posted, but reading continues.
            if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6 && LocalVariable.Var_Multi.Protocol_VerNum > Ver.MaxSupportProtocolVersion)
            {
                // Each part of the version is printed as hex with "X1", so a minor of 10 shows as
                // A.
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WMP_Command_Process, (IntPtr)2, string.Format(
                    "The current supported Protocol Version for the tool is only up to {0}.{1}.{2}. Please ensure that the firmware is correct."
                    , Ver.MaxSupportProtocolVersion.Major.ToString("X1")// 只顯示大版號的最大值
                    , Ver.MaxSupportProtocolVersion.Minor.ToString("X1")// 只顯示中版號的最大值
                    , Ver.MaxSupportProtocolVersion.Build.ToString("X1") // 只顯示小版號的最大值
                ));
            }

            // FW
            LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.Clear();
            // fw_ver is copied byte for byte; the Clear above keeps the list from growing on
            // repeated calls.
            LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.AddRange(info.fw_ver);
            // The fixed-size char array becomes a string, with NUL padding trimmed from both ends.
            LocalVariable.Var_Multi.DevPanelInfo.MCU = new string(info.mcu.ic_full_name).Trim(new char[] { '\0' });
            LocalVariable.Var_Multi.DevPanelInfo.ModuleName.Clear();
            // The module name is stored as ASCII bytes; any non-ASCII character becomes '?' under
            // Encoding.ASCII.
            LocalVariable.Var_Multi.DevPanelInfo.ModuleName.AddRange(Encoding.ASCII.GetBytes(info.mcu.module_name).ToList());

            // Check M2V FW 
            switch (info.ic[0].mode)
            {
                // Only the first IC's mode decides; values other than AP and BL map to
                // UNKNOW_MODE.
                case (byte)FW_MODE.AP_MODE: LocalVariable.FW_Upgrade_DevStatus.Master_Mode = FW_MODE.AP_MODE; break;
                case (byte)FW_MODE.BL_MODE: LocalVariable.FW_Upgrade_DevStatus.Master_Mode = FW_MODE.BL_MODE; break;
                default: LocalVariable.FW_Upgrade_DevStatus.Master_Mode = FW_MODE.UNKNOW_MODE; break;
            }

            // Everything below needs AP-mode firmware. In BL or unknown mode, M2V data, geometry,
            // CRCs, mode counts, pen and key layout and the CDC buffers are not set.
            if (LocalVariable.FW_Upgrade_DevStatus.Master_Mode != FW_MODE.AP_MODE)
                return;

            LocalVariable.Var_Multi.DevPanelInfo.M2V_FirmwareVer.Clear();
            LocalVariable.Var_Multi.DevPanelInfo.M2V_FirmwareVer.AddRange(info.m2v_fw_ver);
            LocalVariable.Var_Multi.DevPanelInfo.M2V_CheckSum = new List<string>();
            // The checksum is stored as uppercase hex without padding; 0x0A3F becomes "A3F".
            LocalVariable.Var_Multi.DevPanelInfo.M2V_CheckSum.Add(string.Format("{0:X}", info.m2v_checksum));
            LocalVariable.Var_Multi.DevPanelInfo.CoreVersion.Clear();
            LocalVariable.Var_Multi.DevPanelInfo.CoreVersion.AddRange(info.core_ver);
            LocalVariable.Var_Multi.DevPanelInfo.TuningVersion.Clear();
            LocalVariable.Var_Multi.DevPanelInfo.TuningVersion.AddRange(info.tuning_ver);
            LocalVariable.Var_Multi.DevPanelInfo.X_RES = info.tp.x_resolution;
            LocalVariable.Var_Multi.DevPanelInfo.Y_RES = info.tp.y_resolution;
            LocalVariable.Var_Multi.DevPanelInfo.iAA_X = info.tp.x_ch;
            LocalVariable.Var_Multi.DevPanelInfo.iAA_Y = info.tp.y_ch;
            // The mutual point count is X times Y; for example, 30 by 18 channels gives 540.
            LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points = LocalVariable.Var_Multi.DevPanelInfo.iAA_X * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            // Self channel counts are taken directly from the AA channel counts.
            LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts = info.tp.key_num;
            LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint = info.tp.max_fingers;
            LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts = info.tp.ic_num;
            // A die count of 0 is treated as 1.
            LocalVariable.Var_Multi.DevPanelInfo.iDieNum = info.tp.die_num == 0 ? 1 : info.tp.die_num;
            // BlockNumber sets how many CRC entries the loop below reads.
            LocalVariable.VarUpgrade_Multi.BlockNumber = info.tp.block_num;
            LocalVariable.Var_Multi.DevPanelInfo.VerifyCode = new List<string>();

            // Adds one hex string per block from the first IC's crc array; a block count of 0
            // leaves VerifyCode empty.
            for (int i = 0; i < LocalVariable.VarUpgrade_Multi.BlockNumber; i++)
                LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Add(string.Format("{0:X}", info.ic[0].crc[i]));

            // FW Mode Info (V6 才支援彈性 live)
            LocalVariable.TuningVar.inFWSupportModes = 3;  // 預設
            // Enabled modes are capped at 3: support_modes 5 gives 3, and 2 gives 2.
            LocalVariable.TuningVar.inFWEnabledModes = Math.Min(3, (int)info.tp.support_modes);
            LocalVariable.TuningVar.inFWCurrentModeNumber = info.func.mode;

            // For V3, mode info is used only when the header equals 0x55AA. Otherwise a single
            // mode is forced, with current mode 0. The else branch repeats the default values set
            // above.
            if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
            {
                if (info.func.header != 0x55AA)
                {
                    LocalVariable.TuningVar.inFWSupportModes = 1;
                    LocalVariable.TuningVar.inFWEnabledModes = 1;
                    LocalVariable.TuningVar.inFWCurrentModeNumber = 0;
                }
                else
                {
                    LocalVariable.TuningVar.inFWSupportModes = 3;
                    LocalVariable.TuningVar.inFWEnabledModes = Math.Min(3, (int)info.tp.support_modes);
                    LocalVariable.TuningVar.inFWCurrentModeNumber = info.func.mode;
                }
            }

            #region Pen 格式

            // pen_modes is cast straight to the pen-type flags; InitCDCBuffer tests each bit of
            // this value.
            LocalVariable.Var_Multi.DevPanelInfo.SupportPenType = (Pen_CDC_Format.enPenType)info.tp.pen_modes;

            // Format codes 1-4, 0x10 and 0x11 map to named formats, and any other code maps to
            // Default. The enum name is stored as a string.
            switch (info.tp.format)
            {
                case 1: LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6 = CMD_V6.ReportFormat.Format_1.ToString(); break;
                case 2: LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6 = CMD_V6.ReportFormat.Format_2.ToString(); break;
                case 3: LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6 = CMD_V6.ReportFormat.Format_3.ToString(); break;
                case 4: LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6 = CMD_V6.ReportFormat.Format_4.ToString(); break;
                case 0x10: LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6 = CMD_V6.ReportFormat.Format_10.ToString(); break;
                case 0x11: LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6 = CMD_V6.ReportFormat.Format_11.ToString(); break;
                default: LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6 = CMD_V6.ReportFormat.Default.ToString(); break;
            }

            #endregion

            #region Key 格式
            // Reset to no-key again, so a key count of 0 leaves no key layout.
            LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype(enKey_Mode.NO_Key, null);

            if (info.tp.key_num > 0)
            {
                // Each key gets a 1-based id, its position from the keys array, and the shared
                // width and height x_len and y_len. Three keys get ids 1, 2 and 3. The key mode is
                // cast from info.key.info.mode.
                List<KEY_TEMPLATE> lsKeyTemp = new List<KEY_TEMPLATE>();
                // HW Key
                for (int iKeyCounter = 0; iKeyCounter < info.tp.key_num; iKeyCounter++)
                    lsKeyTemp.Add(new KEY_TEMPLATE((byte)(iKeyCounter + 1), new Point(info.key.info.keys[iKeyCounter].x, info.key.info.keys[iKeyCounter].y), info.key.info.x_len, info.key.info.y_len));

                LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype((enKey_Mode)info.key.info.mode, lsKeyTemp);
                // The screen position array is sized to the key count; its entries stay null here.
                LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_ScreenPosition = new KEY_TEMPLATE[info.tp.key_num];
            }
            #endregion
            #region CDC

            // Must come after geometry, key mode and pen type are set, because InitCDCBuffer reads
            // all three.
            InitCDCBuffer();
            #endregion


            // IC print information 數據 (沒有支援無雜訊)
            LocalVariable.VarSenTest_Multi.sICProductionInfo = "not support";
            // Product info is shown as dash-separated hex, such as "01-A2", only when at least one
            // byte is nonzero. Empty or all-zero data keeps "not support".
            if (info.product_info.Length > 0)
                if (info.product_info.Where(x => x != 0x00).ToList().Count > 0)
                    LocalVariable.VarSenTest_Multi.sICProductionInfo = BitConverter.ToString(info.product_info);
        }

        #region CDC
        /// <summary>
        /// Allocates all mutual, self and pen CDC buffers from DevPanelInfo. Max buffers are seeded
        /// with int.MinValue and Min buffers with int.MaxValue, so the first sample compared
        /// replaces them. Mutual arrays are indexed [RX, TX], meaning [X channel, Y channel].
        /// </summary>
        public void InitCDCBuffer()
        {
            #region MutualData
            // 註:CDC 格式 - Key 預設會多給 1 行 (Layout 其餘為 0 )
            int TXNum = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode) ? LocalVariable.Var_Multi.DevPanelInfo.iAA_Y + 1 : LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            // For example, with iAA_X 30 and iAA_Y 18, mutual arrays are [30,19] when the key mode
            // is a hardware key and [30,18] otherwise.
            int RXNum = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;

            LocalVariable.VarCDCTool_Multi.MutualData = new int[RXNum, TXNum];
            LocalVariable.VarCDCTool_Multi.MutualData_Max = new int[RXNum, TXNum];
            LocalVariable.VarCDCTool_Multi.MutualData_Min = new int[RXNum, TXNum];
            LocalVariable.VarCDCTool_Multi.MutualData_Delta = new int[RXNum, TXNum];
            LocalVariable.VarCDCTool_Multi.MutualData_Signal = new int[RXNum, TXNum];
            LocalVariable.VarCDCTool_Multi.MutualData_1stFrame = new int[RXNum, TXNum];
            // The Win2 array is one smaller in each dimension; with the numbers above and no keys
            // it is [29,17].
            LocalVariable.VarCDCTool_Multi.MutualData_Win2 = new int[RXNum - 1, TXNum - 1];
            // Key arrays hold one slot per key. Value, Signal and 1stFrame start at int.MinValue,
            // and Min starts at int.MaxValue.
            LocalVariable.VarCDCTool_Multi.MutualKey = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
            LocalVariable.VarCDCTool_Multi.MutualKey_Max = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
            LocalVariable.VarCDCTool_Multi.MutualKey_Min = Enumerable.Repeat(int.MaxValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
            LocalVariable.VarCDCTool_Multi.MutualKey_Signal = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
            LocalVariable.VarCDCTool_Multi.MutualKey_1stFrame = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();

            // Max/Min seeding covers only the AA area; the extra key row at index iAA_Y keeps the
            // 0 from allocation.
            for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; i++)
            {
                for (int j = 0; j < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; j++)
                {
                    LocalVariable.VarCDCTool_Multi.MutualData_Max[i, j] = int.MinValue;
                    LocalVariable.VarCDCTool_Multi.MutualData_Min[i, j] = int.MaxValue;
                }
            }
            #endregion

            #region SelfData
            // 註:CDC 格式 - Key 只會回報有幾顆 ( Layout 不像 Mutual 回傳 +1 )，故需個別計算 Key 數量歸屬
            int iLenDataNum;
            int iLenKeyNum;

            // Each enSelf value gets its own arrays, assigned by index, so existing entries are
            // replaced and missing ones added.
            foreach (var selfMode in EnumTool.EnumToList<enSelf>())
            {
                // TX_OpenShort is sized by the Y channel count, and every other self mode by the X
                // channel count. With 30 by 18, TX_OpenShort gets 18 and the others get 30.
                iLenDataNum = selfMode == enSelf.TX_OpenShort ? LocalVariable.Var_Multi.DevPanelInfo.iAA_Y : RXNum;
                LocalVariable.VarCDCTool_Multi.SelfData[selfMode] = new int[iLenDataNum];
                LocalVariable.VarCDCTool_Multi.SelfData_Max[selfMode] = Enumerable.Repeat(int.MinValue, iLenDataNum).ToArray();
                LocalVariable.VarCDCTool_Multi.SelfData_Min[selfMode] = Enumerable.Repeat(int.MaxValue, iLenDataNum).ToArray();
                LocalVariable.VarCDCTool_Multi.SelfData_Delta[selfMode] = new int[iLenDataNum];
                LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[selfMode] = new int[iLenDataNum];
                LocalVariable.VarCDCTool_Multi.SelfData_Signal[selfMode] = new int[iLenDataNum];

                // TX_OpenShort always gets exactly one key slot, and the other modes get one per
                // key. With 3 keys, that gives 1 and 3.
                iLenKeyNum = selfMode == enSelf.TX_OpenShort ? 1 : LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
                LocalVariable.VarCDCTool_Multi.SelfKey[selfMode] = new int[iLenKeyNum];
                LocalVariable.VarCDCTool_Multi.SelfKey_Max[selfMode] = Enumerable.Repeat(int.MinValue, iLenKeyNum).ToArray();
                LocalVariable.VarCDCTool_Multi.SelfKey_Min[selfMode] = Enumerable.Repeat(int.MaxValue, iLenKeyNum).ToArray();
                LocalVariable.VarCDCTool_Multi.SelfKey_Signal[selfMode] = new int[iLenKeyNum];
                LocalVariable.VarCDCTool_Multi.SelfKey_1stFrame[selfMode] = new int[iLenKeyNum];
                LocalVariable.VarCDCTool_Multi.SelfKey_Delta[selfMode] = new int[iLenKeyNum];
            }
            #endregion

            #region PenData

            // Pen buffers are rebuilt only when at least one pen bit is set. Otherwise the pen
            // dictionaries keep whatever they held before.
            if (LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None)
            {
                foreach (var _penCDC in EnumTool.EnumToList<enPenCDC>())
                {
                    // The End member gets no buffers.
                    if (_penCDC == enPenCDC.End)
                        continue;

                    // Each pen CDC kind gets new empty lists, filled later by readers.
                    LocalVariable.VarCDCTool_Multi.Orig_PenData[_penCDC] = new List<short>();
                    LocalVariable.VarCDCTool_Multi.PenData_Max[_penCDC] = new List<short>();
                    LocalVariable.VarCDCTool_Multi.PenData_Min[_penCDC] = new List<short>();
                    LocalVariable.VarCDCTool_Multi.PenData_1stFrame[_penCDC] = new List<short>();
                }

                // Each pen-type value is ANDed with the supported bits. A result of None is
                // skipped, and a result that matches no case below does nothing.
                foreach (var _penType in EnumTool.EnumToList<Pen_CDC_Format.enPenType>())
                {
                    Pen_CDC_Format.enPenType _useType = LocalVariable.Var_Multi.DevPanelInfo.SupportPenType & _penType;

                    if (_useType == Pen_CDC_Format.enPenType.None)
                        continue;

                    switch (_useType)
                    {
                        case Pen_CDC_Format.enPenType.USI:
                            // Cleared first because Dictionary.Add throws on a key that is already
                            // present.
                            LocalVariable.VarCDCTool_Multi.USI_PenData.Clear();

                            foreach (var _penData in EnumTool.EnumToList<Pen_CDC_Format.TEST_MODE_PEN_USI>())
                            {
                                // Each entry has two slots: [0] for X-direction data and [1] for
                                // Y-direction data. A slot stays null when the member has no
                                // matching description.
                                LocalVariable.VarCDCTool_Multi.USI_PenData.Add(_penData, new short[2][]);
                                iLenDataNum = 0;

                                // The member's name is looked up among the X enum's descriptions.
                                // The text after "Size:" is parsed as an int and multiplied by the
                                // RX count; "Size:2" with 30 RX channels gives 60 shorts.
                                // int.Parse throws if that text is not a number.
                                if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_USI_X>(_penData.ToString()))
                                {
                                    var _penDataDes = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_USI_X>(_penData.ToString());
                                    var _match = Regex.Match(_penDataDes.Desc(), @"Size:(.*)");
                                    iLenDataNum = int.Parse(_match.Groups[1].ToString()) * RXNum;
                                    LocalVariable.VarCDCTool_Multi.USI_PenData[_penData][0] = new short[iLenDataNum];
                                }

                                if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_USI_Y>(_penData.ToString()))
                                {
                                    var _penDataDes = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_USI_Y>(_penData.ToString());
                                    var _match = Regex.Match(_penDataDes.Desc(), @"Size:(.*)");
                                    // The Y slot scales by iAA_Y instead; "Size:2" with 18
                                    // channels gives 36 shorts.
                                    iLenDataNum = int.Parse(_match.Groups[1].ToString()) * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                                    LocalVariable.VarCDCTool_Multi.USI_PenData[_penData][1] = new short[iLenDataNum];
                                }
                            }
                            break;
                        case Pen_CDC_Format.enPenType.MPP:
                            LocalVariable.VarCDCTool_Multi.MPP_PenData.Clear();

                            foreach (var _penData in EnumTool.EnumToList<Pen_CDC_Format.TEST_MODE_PEN_MPP>())
                            {
                                LocalVariable.VarCDCTool_Multi.MPP_PenData.Add(_penData, new short[2][]);
                                iLenDataNum = 0;

                                if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_MPP_X>(_penData.ToString()))
                                {
                                    var _penDataDes = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_MPP_X>(_penData.ToString());
                                    var _match = Regex.Match(_penDataDes.Desc(), @"Size:(.*)");
                                    // Unlike USI, MPP sizes are not multiplied by a channel count:
                                    // "Size:4" gives exactly 4 shorts.
                                    iLenDataNum = int.Parse(_match.Groups[1].ToString());
                                    LocalVariable.VarCDCTool_Multi.MPP_PenData[_penData][0] = new short[iLenDataNum];
                                }

                                if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_MPP_Y>(_penData.ToString()))
                                {
                                    var _penDataDes = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_MPP_Y>(_penData.ToString());
                                    var _match = Regex.Match(_penDataDes.Desc(), @"Size:(.*)");
                                    iLenDataNum = int.Parse(_match.Groups[1].ToString());
                                    LocalVariable.VarCDCTool_Multi.MPP_PenData[_penData][1] = new short[iLenDataNum];
                                }
                            }
                            break;
                        case Pen_CDC_Format.enPenType.WGP:
                            LocalVariable.VarCDCTool_Multi.WGP_PenData.Clear();

                            foreach (var _penData in EnumTool.EnumToList<Pen_CDC_Format.TEST_MODE_PEN_WGP>())
                            {
                                LocalVariable.VarCDCTool_Multi.WGP_PenData.Add(_penData, new short[2][]);
                                iLenDataNum = 0;

                                if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_WGP_X>(_penData.ToString()))
                                {
                                    var _penDataDes = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_WGP_X>(_penData.ToString());
                                    var _match = Regex.Match(_penDataDes.Desc(), @"Size:(.*)");
                                    // WGP follows the MPP rule: the parsed size is used as-is for
                                    // both slots.
                                    iLenDataNum = int.Parse(_match.Groups[1].ToString());
                                    LocalVariable.VarCDCTool_Multi.WGP_PenData[_penData][0] = new short[iLenDataNum];
                                }

                                if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_WGP_Y>(_penData.ToString()))
                                {
                                    var _penDataDes = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_WGP_Y>(_penData.ToString());
                                    var _match = Regex.Match(_penDataDes.Desc(), @"Size:(.*)");
                                    iLenDataNum = int.Parse(_match.Groups[1].ToString());
                                    LocalVariable.VarCDCTool_Multi.WGP_PenData[_penData][1] = new short[iLenDataNum];
                                }
                            }
                            break;
                    }
                }
            }
            #endregion

        }
        #endregion

        #region _ITSTool_Flow--Common
        /// <summary>
        /// Returns 0 on success and -19 when the native init returns no handle. When the info
        /// update fails, it returns that negative result after releasing the handle. dev is zeroed
        /// first, so an old handle is never returned on failure.
        /// </summary>
        public int commonflow_dev_init(ref IntPtr dev, ref CommonFlow.ilitek_ts_callback cb, ref CommonFlow.ilitek_common_info info, string tag)
        {
            dev = IntPtr.Zero;

            // USB is the default. An I2C device type takes precedence over the HID-over-I2C flag.
            byte protocol = (byte)CommonFlow.ilitek_hw_interfaces.interface_usb;

            if (isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                protocol = (byte)CommonFlow.ilitek_hw_interfaces.interface_i2c;
            else if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].bIsHID_Over_I2C)
                protocol = (byte)CommonFlow.ilitek_hw_interfaces.interface_hid_over_i2c;

            // The delegates are stored in the caller's struct; from commonflow_add_dev this is the
            // CommonFlow.dev_cb slot, which keeps them referenced while the device is open.
            cb.write_then_read = write_then_read;
            cb.read_ctrl_in = read_ctrl_in;
            cb.read_interrupt_in = read_interrupt_in;
            cb.init_ack = init_ack;
            cb.wait_ack = wait_ack;
            cb.re_enum = re_enum;
            cb.hw_reset = hw_reset;
            cb.delay_ms = delay_ms;
            cb.write_then_read_direct = write_then_read_direct;
            cb.mode_switch_notify = mode_switch_notify;

            // DevInit
            dev = CommonFlow.ilitek_dev_init(protocol, tag, false, ref cb, IntPtr.Zero);

            // Nothing has been opened yet, so there is nothing to release.
            if (dev == IntPtr.Zero)
                return -19;

            // Retries and INT ack are enabled, no software reset is done at the end, and the
            // sensor id mask is 0xff for the selected device.
            CommonFlow.setting[m_iSelectedDev].no_retry = false;
            CommonFlow.setting[m_iSelectedDev].no_INT_ack = false;
            CommonFlow.setting[m_iSelectedDev].sw_reset_at_last = false;
            CommonFlow.setting[m_iSelectedDev].sensor_id_mask = 0xff;
            // The configured I2C address is used only when it is flagged correct; otherwise 0x41
            // is used.
            CommonFlow.setting[m_iSelectedDev].bridge_i2c_address = LocalVariable.Var_Multi.bIsI2CAddressSettingCorrect ? (byte)LocalVariable.BriSettings_Var.iI2CAddress : (byte)0x41;

            // When called from commonflow_add_dev, dev is this same LocalVariable.tpdev.dev field.
            CommonFlow.ilitek_dev_setting(LocalVariable.tpdev.dev, ref CommonFlow.setting[m_iSelectedDev]);

            // quirks
            uint quirks = 0;

            // ITS008x don't support any I2C command and bridge burst mode.
            quirks |= (uint)(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.ITS008 ? 8 : 0);

            // ILI78xx bridge issue workaround
            quirks |= (uint)(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE ? 2 : 0);

            // Quirks is a bitmask: 8 for ITS008 and 2 for a USB bridge, combined with OR. Other
            // device types get 0.
            CommonFlow.ilitek_dev_set_quirks(dev, quirks);

            //=====================================================
            g_StopReadMonitor(100);

            //=====================================================
            // 執行

            // HID handle 開啟
            m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);

            // update info
            int DevInitTmp = CommonFlow.api_update_ts_info(dev);

            // 查詢是否支援查詢 M2V 指令
            INI_Tool MyIni = new INI_Tool(CommonExt.ITS_Directory.Setting_INI);

            // M2V info is read only when Read_DualUSB_Info in the Main section is true; a missing
            // key counts as false.
            if (MyIni.IniReadBool("Main", "Read_DualUSB_Info", false))
                api_get_m2v_info(dev);

            //=====================================================

            g_OpenReadMonitor();

            // The result is checked only after the monitor is reopened, so the monitor restarts on
            // both paths. On failure the handle is released and info is not read.
            if (DevInitTmp < 0)
            {
                // 錯誤則執行釋放
                CommonFlow.ilitek_dev_exit(dev);
                dev = IntPtr.Zero;
                return DevInitTmp;
            }

            // info and DevPanelInfo are filled only on a successful update.
            commonflow_get_info(dev, ref info);

            return 0;
        }
        /// <summary>
        /// A Zero handle is skipped and the handle is zeroed after exit, so repeated calls do
        /// nothing.
        /// </summary>
        public void commonflow_dev_exit(ref IntPtr dev)
        {
            if (dev != IntPtr.Zero)
            {
                CommonFlow.ilitek_dev_exit(dev);
                dev = IntPtr.Zero;
            }
        }
        public int commonflow_add_dev(string tag)
        {
            // Bridge setup runs only for a USB bridge while VendorCmdTool or FW_Upgrade is active.
            // On failure, -200 is returned before any device init.
            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
            {
                if (StaticVar.NowExecuteTool == enToolName.VendorCmdTool || StaticVar.NowExecuteTool == enToolName.FW_Upgrade)
                {
                    if (!BridgeSettingInit_API(StaticVar.bridgeSetting.m_bridge_var.iPower_On_DelayTime))
                        return -200;
                }
            }

            // The device handle goes into tpdev.dev, while callbacks and info use the per-device
            // slots indexed by m_iSelectedDev.
            int Tmp = commonflow_dev_init(ref LocalVariable.tpdev.dev, ref CommonFlow.dev_cb[m_iSelectedDev], ref CommonFlow.info[m_iSelectedDev], tag);

            if (Tmp < 0)
                return Tmp;

            // The message callback is attached only after init succeeds, then bound to the open
            // handle.
            CommonFlow.dev_cb[m_iSelectedDev].msg = msg;
            CommonFlow.ilitek_dev_bind_callback(LocalVariable.tpdev.dev, ref CommonFlow.dev_cb[m_iSelectedDev]);

            // firmware Update使用 - 註冊
            CommonFlow.Update.update_cb[m_iSelectedDev].read_fw = read_fw;
            CommonFlow.Update.update_cb[m_iSelectedDev].update_progress = update_progress;
            CommonFlow.Update.update_cb[m_iSelectedDev].update_fw_file_info = update_fw_file_info;
            CommonFlow.Update.update_cb[m_iSelectedDev].update_fw_ic_info = update_fw_ic_info;
            CommonFlow.Update.update_cb[m_iSelectedDev].slave_update_notify = slave_update_notify;
            // The update handle is checked only after the report callbacks are registered, so
            // those stay set even when -1 is returned. The device handle also stays open in that
            // case.
            LocalVariable.tpdev.update = CommonFlow.Update.ilitek_update_init(LocalVariable.tpdev.dev, false, ref CommonFlow.Update.update_cb[m_iSelectedDev], IntPtr.Zero);

            // report 註冊，執行'input_report_touch' 使用
            CommonFlow.Report.report.cb.report_touch_event = report_touch_event;
            CommonFlow.Report.report.cb.report_pen_event = report_pen_event;
            CommonFlow.Report.report.cb.report_buf = report_buf;

            if (LocalVariable.tpdev.update == IntPtr.Zero)
                return -1;

            return 0;
        }
        /// <summary>
        /// The update handle is released before the device handle, and each is zeroed.
        /// </summary>
        public void commonflow_remove_dev()
        {
            if (LocalVariable.tpdev.update != IntPtr.Zero)
            {
                CommonFlow.Update.ilitek_update_exit(LocalVariable.tpdev.update);
                LocalVariable.tpdev.update = IntPtr.Zero;
            }
            commonflow_dev_exit(ref LocalVariable.tpdev.dev);
        }
        #region different API Flow

        /// <summary>
        /// Messages with a level above 3 are dropped; the level is passed to the main form as the
        /// message parameter.
        /// </summary>
        private void msg(int level, string _str)
        {
            if (level > 3)
                return;

            //移除'[ 135506.325280][ILITEK] ' 固定修飾字串
            string _pattern = @"^\[\s*\d+\.\d+\]\[ILITEK\][^\s]+\s*";
            // Strips a leading bracketed timestamp, the fixed bracketed tag, the non-space text
            // directly after it, and following spaces. A message with a space right after the tag
            // is left unchanged, because [^\s]+ needs at least one character there.
            string _restr = Regex.Replace(_str, _pattern, "");
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WMP_SHOWmsg, (IntPtr)level, _restr);
        }


        //=====================================================
        //通用執行
        private void delay_ms(uint delay_ms)
        {
            // Forwards directly to MyTool.Delay_ms with the requested milliseconds.
            MyTool.Delay_ms(delay_ms);
        }
        /// <summary>
        /// Maps a payload length to an HID report length and report ID: up to 64 gives 64, up to
        /// 256 gives 263, up to 1025 gives 1031, and up to 2049 gives 2055. For example, 300 gives
        /// 1031 with ID 0X08. Zero or negative lengths fall in the first range. Anything above 2049
        /// leaves both outputs 0.
        /// </summary>
        private void get_rid(int _len, out int len, out byte rid)
        {
            len = 0;
            rid = 0;
            if (_len <= 64)
            {
                len = 64;
                rid = (byte)REPORT_ID._0X03;
                return;
            }
            if (_len <= 256)
            {
                len = 263;
                rid = (byte)REPORT_ID._0X07;
                return;
            }
            if (_len <= 1025)
            {
                len = 1031;
                rid = (byte)REPORT_ID._0X08;
                return;
            }
            if (_len <= 2049)
            {
                len = 2055;
                rid = (byte)REPORT_ID._0X09;
            }
        }

        //=====================================================
        //HID 讀、寫
        protected int write(ref byte[] wbuf)
        {
            #region Wifi
            // With Wi-Fi enabled, the HID path is bypassed and the Wi-Fi writer's result is
            // returned.
            if (Wifi_Var.useWifi)
            {
                return FlowClass_Wifi_COM.write(ref wbuf);
            }
            #endregion
            #region Wired

            // Returns -200 when the HID write fails and 0 when it succeeds.
            if (!m_HID_API.HID_WriteData(StaticVar.lsMain_USBDevInfo[m_iSelectedDev], wbuf, false))
                return -200;

            return 0;

            #endregion
        }


        #endregion
        #endregion
        #endregion

        #endregion
    }
}
