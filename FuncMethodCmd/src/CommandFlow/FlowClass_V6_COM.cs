namespace FuncMethodCmd.CommandFlow
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using ThirdPartyTools;
    using CommonExt;

    /// <summary>
    /// The frame-assembly fields below keep their values between calls. Each instance therefore has
    /// to receive the packets of one input stream in order, because packets from two streams would
    /// be merged into the same frame.
    /// </summary>
    public class FlowClass_V6_COM : FlowClass
    {
        /// <summary>
        /// Holds the finger-group bytes of the current frame, with the report IDs removed, across
        /// one or more packets. CollectAllFinger appends to it, and vfDecodePainting clears it
        /// after each decoded frame.
        /// </summary>
        protected List<byte> m_OneFrameData = new List<byte>();
        /// <summary>
        /// Number of fingers the current frame should hold. It is taken from the contact count of
        /// the frame's first packet, and the frame counts as complete once the buffer holds this
        /// many whole groups.
        /// </summary>
        private int m_iTargetFingerCnts;
        /// <summary>
        /// Fingers still expected from later packets of the current frame. Each packet subtracts
        /// its share, and any packet with a non-zero contact count sets it again.
        /// </summary>
        private int m_iTmpFingerCnts;
        /// <summary>
        /// Length in bytes of one finger group. It starts at the default layout's 5 and is set
        /// again from the report format for every touch packet.
        /// </summary>
        private int m_BytesPreFingerGroup = 5;
        /// <summary>
        /// How many finger groups fit in one packet under the current layout: 10 for the 5- and
        /// 6-byte layouts, and 5 or 6 for the 10-byte layouts.
        /// </summary>
        private int m_MaxFingerCntPerPacket = 10;
        /// <summary>
        /// Offset of the width field inside a finger group, read as a little-endian pair. The value
        /// 0xFF marks the field as absent, and the decoder then leaves the width at 0.
        /// </summary>
        private int m_WidthStartIndex = 0xFF;
        /// <summary>
        /// Offset of the height pair. Like width, 0xFF means absent and the height stays 0.
        /// </summary>
        private int m_HeightStartIndex = 0xFF;
        /// <summary>
        /// Offset of the pressure field. Unlike width and height, it is a single byte. 0xFF means
        /// absent.
        /// </summary>
        private int m_PressureStartIndex = 0xFF;
        /// <summary>
        /// Set only by the Format_10 layout. It makes the decoder copy byte 9 of each group into
        /// Algo_Peldano for that finger.
        /// </summary>
        private bool isPeldanoFormat = false;
        /// <summary>
        /// Set only by the Format_11 layout. It makes GetFingerID lower every ID by one.
        /// </summary>
        private bool isBriveriaFormat = false;
        /// <summary>
        /// Touch bit of the previous pen report. DecodePainting_PenMode compares it with the
        /// current bit to choose PenTouchStatus, and then overwrites it.
        /// </summary>
        private bool LastTimeTouch = false;

        /// <summary>
        /// Stores the device index, the method class, its LocalVariable and the HID API in the
        /// fields that every method below reads, so the instance talks to the device at inIndex
        /// through _MethodClass.
        /// </summary>
        public FlowClass_V6_COM(int inIndex, CyveNex.HID_API _HidAPI, ref MethodClass _MethodClass)
            : base(inIndex, _HidAPI, ref _MethodClass)
        {
            m_iSelectedDev = inIndex;
            m_MethodClass = _MethodClass;
            LocalVariable = _MethodClass.LocalVariable;
            m_HID_API = _HidAPI;
        }

        /// <summary>
        /// The order matters. INT is released, engineer mode is disabled, the address config is
        /// reset, the report format is reapplied (leaving non-bridge mode resets it), and then
        /// engineer mode is enabled again on GPIO_0.
        /// </summary>
        public override void BridgeModeReset()
        {
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.NULL);
            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
            // I2C over HID's Reset command ( 0x40 )
            string strI2CAddress = MyTool.IntToHexStr(0x40, 2);

            // Which config call is used depends on whether the I2C address setting was found to be
            // correct.
            if (LocalVariable.Var_Multi.bIsI2CAddressSettingCorrect)
            {
                // The config string is the two-digit hex form of 0x40 followed by ",0xFF". Only
                // the config call changes between the two branches.
                m_MethodClass.vfSetI2CAddConfig0(strI2CAddress + ",0xFF");
            }
            else
            {
                m_MethodClass.vfSetI2CAddConfig0ForBLMode(strI2CAddress + ",0xFF");
            }
            

            // Exit non-bridge mode will reset report format
            CMD_V6.ReportFormat enReportFormat = (CMD_V6.ReportFormat)Enum.Parse(typeof(CMD_V6.ReportFormat), LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6);
            // Enum.Parse throws when ReportFormatV6 is not a ReportFormat name. UpdatePanelInfo
            // only stores defined names, and it stores Default for unknown formats.
            m_MethodClass.vfSetI2CFingerCountPerPacket(enReportFormat);

            // Engineer mode is re-enabled last and routed to GPIO_0. ACK mode is then switched
            // off, so the reset ends with ACK mode disabled whatever it was before.
            m_MethodClass.SetEngineerMode(Command._SWITCH.En, GPIO_PIN_TYPE.GPIO_0);
            m_MethodClass.Switch_AckMode(false);
        }

        /// <summary>
        /// Missing panel and key info objects are created first, because later decoding reads them
        /// without null checks.
        /// </summary>
        public override void vfProtocolInit()
        {
            // Runs before any decoding or panel query. Only the missing objects are created, and
            // existing panel and key info are left as they are.
            if (LocalVariable.Var_Multi.DevPanelInfo == null)
            {
                LocalVariable.Var_Multi.DevPanelInfo = new Panel_Info();
            }
            if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo == null)
            {
                LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype(enKey_Mode.NO_Key, null);
            }

            // ICMemory is emptied before the enums are registered, so the registrations below
            // start from an empty store.
            LocalVariable.Var_Multi.ICMemory.Clear();
            // The panel info, status, scan-channel and packet-size enums registered here are the
            // same types the query methods below pass to BackData_Format and GetVal.
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(CMD_V6.enum_PANEL_INFO));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(Command.enum_STATUS));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(Command.enum_VERSION));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(CMD_V6.enum_ScanChInfo_v6));
            // PacketSz is the only enum registered with an explicit size argument. Get_KeyInfo and
            // GetFW_Test_PinID build their back data from its PacketSz_64_ name.
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(PacketSz), 4096);

        }

        /// <summary>
        /// Decodes one completed frame, made of fixed-size finger groups back to back. In each
        /// group, byte 0 holds the finger ID in its low 6 bits and the touch flag in bit 6. X is
        /// little-endian in bytes 1-2 and Y in bytes 3-4, and the two are exchanged when SWAPXY is
        /// set. Width, height, pressure and the extra algorithm byte are read only when the current
        /// format defines them.
        /// </summary>
        private void DecodePainting_NormalMode(List<byte> FrameBuffer,
                                               enPaintingCount PaintingCount)
        {
            // Within this method iFingerID is not a finger ID. It is a running count of the
            // entries written into iChangeFlag during this frame, and it restarts at 0 for every
            // frame.
            LocalVariable.VarPaint_Multi.iFingerID = 0;
            int _x = 0;
            int _y = 0;
            int _width = 0;
            int _height = 0;
            int _pressure = 0;
            // Counted once per decoded frame, not per packet, so a frame spread over three packets
            // still adds 1.
            LocalVariable.PaintTool_Var.iReportRateCount++;

            // Any trailing bytes that do not fill a whole group are ignored, because of integer
            // division.
            int iFingerCnt = FrameBuffer.Count / m_BytesPreFingerGroup;

            for (int iCnt = 0; iCnt < iFingerCnt; iCnt++)
            {
                // Byte 0 of the group carries both the ID and the touch flag. It is kept whole so
                // that GetBitState can test bit 6 further down.
                byte _Finger_ID = FrameBuffer[m_BytesPreFingerGroup * iCnt];
                // For example, 0x43 gives finger 3 with the touch bit set (0x40), and 0x03 gives
                // finger 3 lifted.
                int iFingerID = GetFingerID(_Finger_ID);
                if (LocalVariable.PaintTool_Var.Settings.bSWAPXY == false)
                {
                    // Little-endian: bytes 0x34 and 0x12 give X = 0x1234 = 4660. Y follows the
                    // same way from bytes 3 and 4.
                    _x = FrameBuffer[m_BytesPreFingerGroup * iCnt + 1] | (FrameBuffer[m_BytesPreFingerGroup * iCnt + 2] << 8);
                    _y = FrameBuffer[m_BytesPreFingerGroup * iCnt + 3] | (FrameBuffer[m_BytesPreFingerGroup * iCnt + 4] << 8);
                }
                else
                {
                    // The swap only exchanges which bytes feed which axis, so NowPoint, the key
                    // lookup and the stored slots all see the swapped coordinates.
                    _x = FrameBuffer[m_BytesPreFingerGroup * iCnt + 3] | (FrameBuffer[m_BytesPreFingerGroup * iCnt + 4] << 8);
                    _y = FrameBuffer[m_BytesPreFingerGroup * iCnt + 1] | (FrameBuffer[m_BytesPreFingerGroup * iCnt + 2] << 8);
                }


                // NowPoint is built before width, height and pressure are read. It is used only
                // for the exact-match key lookup below.
                Point NowPoint = new Point(_x, _y);
                if (m_WidthStartIndex != 0xFF)
                {
                    // For example, with Format_2 (width at 6) the second finger's width comes from
                    // frame bytes 16 and 17, which are 10 * 1 + 6 and 10 * 1 + 7.
                    _width = FrameBuffer[m_BytesPreFingerGroup * iCnt + m_WidthStartIndex] | (FrameBuffer[m_BytesPreFingerGroup * iCnt + m_WidthStartIndex + 1] << 8);
                }

                if (m_HeightStartIndex != 0xFF)
                {
                    _height = FrameBuffer[m_BytesPreFingerGroup * iCnt + m_HeightStartIndex] | (FrameBuffer[m_BytesPreFingerGroup * iCnt + m_HeightStartIndex + 1] << 8);
                }

                if (m_PressureStartIndex != 0xFF)
                {
                    // Pressure is one byte, so it ranges from 0 to 255 even in layouts where width
                    // and height are 16-bit.
                    _pressure = FrameBuffer[m_BytesPreFingerGroup * iCnt + m_PressureStartIndex];
                }

                if (isPeldanoFormat)
                {
                    // Only used by Format_10, whose groups are 10 bytes long, so offset 9 is the
                    // last byte of the group.
                    LocalVariable.PaintTool_Var.Algo_Peldano[iFingerID] = FrameBuffer[m_BytesPreFingerGroup * iCnt + 9];
                }

                // Every return inside this loop ends the whole frame. The remaining fingers are
                // not decoded, and the finger-count reset after the loop is skipped.
                if (iFingerID > LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint - 1)
                {
                    return;
                }

                // Bit 6 is the 0x40 bit. A group with the bit clear still goes through the steps
                // below and is stored as a lifted finger.
                bool bTouch = GetBitState(_Finger_ID, 6);

                if (bTouch == true)
                {
                    // Only fingers with the touch bit set add to iFingerCount. Setting
                    // bTouchStatus here also keeps the count reset after the loop from running for
                    // this frame.
                    LocalVariable.VarPaint_Multi.iFingerCount++;
                    LocalVariable.VarPaint_Multi.bTouchStatus = bTouch;
                }

                // For the listed USB self-HID input types, the monitor buffer is neither written
                // nor required.
                if (LocalVariable.Var_Multi.m_Int_InDataType != enInt_InDataType.MultiDev_USB_Self_HID &&
                   LocalVariable.Var_Multi.m_Int_InDataType != enInt_InDataType.MultiDev_GhostMode_USB_Self_HID &&
                   LocalVariable.Var_Multi.m_Int_InDataType != enInt_InDataType.MultiDev_DownloadMode_USB_Self_HID)
                {
                    if (LocalVariable.VarPaint_Multi.MonitorFingerBuff != null)
                    {
                        // The slot is indexed by finger ID. IDs that pass the bound check above
                        // reach iMaxTouchPoint - 1, so the buffer needs at least iMaxTouchPoint
                        // entries.
                        LocalVariable.VarPaint_Multi.MonitorFingerBuff[iFingerID] = new MultiPaintTool_VAR.FingerStatus(true, bTouch, _x, _y, _width, _height, _pressure);
                    }
                    else
                    {
                        // A missing monitor buffer stops the frame here, before key matching and
                        // slot updates for this or any later finger.
                        return;
                    }

                }

                // Check the finger is on this key
                
                if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode != enKey_Mode.NO_Key)
                {
                    // A key is matched only when its start point equals the reported coordinate
                    // exactly. The default entry has _FingerID 0 and means no match. Key IDs start
                    // at 1, so index = ID - 1.
                    var _DetectKey = LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Template.FirstOrDefault(x => ((Point)x.Start_Point) == NowPoint);

                    if (_DetectKey._FingerID != 0)
                    {
                        int index = _DetectKey._FingerID - 1;

                        // strKey_New is indexed in key order, so it needs one entry per key.
                        // bKeyChanged is only set in this class and is never cleared here.
                        LocalVariable.VarPaint_Multi.strKey_New[index].bTouch = bTouch;
                        LocalVariable.VarPaint_Multi.bKeyChanged = true;
                    }
                }


                // Both the old and the new slot must already be allocated for this painting count
                // and finger. Otherwise decoding stops here.
                if ((LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][iFingerID] == null) || (LocalVariable.VarPaint_Multi.dicFinger_New[PaintingCount][iFingerID] == null))
                {
                    return;
                }
                //Check is new finger or changed
                bool bDataIn = LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][iFingerID].bDataIn == false && LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][iFingerID].bTouch == false;
                bool bFingerChange = LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][iFingerID].bDataIn == true && LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][iFingerID].bTouch == false;

                if (bDataIn)
                {
                    // This break leaves the finger loop. Unlike the returns above, it still lets
                    // the finger-count reset after the loop run.
                    if (LocalVariable.VarPaint_Multi.iFingerID >= LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount].Length)
                        break;
                    LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][iFingerID] = new MultiPaintTool_VAR.FingerStatus(true, bTouch, _x, _y, _width, _height, _pressure);
                    // iChangeFlag lists the finger IDs written this frame, in decode order. For
                    // example, fingers 2 and 5 give iChangeFlag[0] = 2, iChangeFlag[1] = 5 and a
                    // counter of 2.
                    LocalVariable.VarPaint_Multi.iChangeFlag[LocalVariable.VarPaint_Multi.iFingerID] = iFingerID;
                    LocalVariable.VarPaint_Multi.iFingerID++;
                }
                else if (bFingerChange)
                {
                    // A finger whose old slot holds data but no touch has its old slot replaced
                    // with the new sample, just as a first sample would.
                    LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][iFingerID] = new MultiPaintTool_VAR.FingerStatus(true, bTouch, _x, _y, _width, _height, _pressure);
                    LocalVariable.VarPaint_Multi.iChangeFlag[LocalVariable.VarPaint_Multi.iFingerID] = iFingerID;
                    LocalVariable.VarPaint_Multi.iFingerID++;
                }
                else
                {
                    if (LocalVariable.VarPaint_Multi.iFingerID >= LocalVariable.VarPaint_Multi.iChangeFlag.Length)
                        break;
                    // While the old slot shows the finger touching, the old slot keeps its earlier
                    // sample and only the new slot takes the latest position, width, height and
                    // pressure.
                    LocalVariable.VarPaint_Multi.dicFinger_New[PaintingCount][iFingerID] = new MultiPaintTool_VAR.FingerStatus(true, bTouch, _x, _y, _width, _height, _pressure);
                    LocalVariable.VarPaint_Multi.iChangeFlag[LocalVariable.VarPaint_Multi.iFingerID] = iFingerID;
                    LocalVariable.VarPaint_Multi.iFingerID++;
                }
            }

            // The touch status is cleared by the caller before each frame. If no finger in this
            // frame had the touch bit set, the count is reset to 0.
            if (!LocalVariable.VarPaint_Multi.bTouchStatus)
            {
                LocalVariable.VarPaint_Multi.iFingerCount = 0;
            }
        }

        /// <summary>
        /// Layout of a pen report: byte 1 holds the flags (bit 0 touch, bit 1 barrel, bit 2 erase,
        /// bit 3 invert, bit 4 in range). X, Y and pressure follow as little-endian pairs from byte
        /// 2. X tilt is at bytes 8-9 and Y tilt at bytes 10-11.
        /// </summary>
        private void DecodePainting_PenMode(byte[] pBuffer, enPaintingCount PaintingCount)
        {
            // Counted for every pen report that reaches this method, before the slot check, so a
            // report dropped by that check is still counted.
            LocalVariable.PaintTool_Var.iPenReportRate++;

            if ((LocalVariable.VarPaint_Multi.dicPen_Old[PaintingCount][0] == null) || (LocalVariable.VarPaint_Multi.dicPen_Old[PaintingCount][0] == null))
            {
                return;
            }

            //Check is new pen or changed
            bool bDataIn = LocalVariable.VarPaint_Multi.dicPen_Old[PaintingCount][0].bDataIn == false && LocalVariable.VarPaint_Multi.dicPen_Old[PaintingCount][0].bTouch == false;

            // Every PenStatus built here has bDataIn true. Once it is stored in the old slot, that
            // slot no longer reads as empty on later reports.
            MultiPaintTool_VAR.PenStatus PenDraw = new MultiPaintTool_VAR.PenStatus();
            PenDraw.bDataIn = true;
            // Flags come from byte 1. For example, 0x11 gives touch and in range, and 0x04 gives
            // erase only.
            PenDraw.bTouch = GetBitState(pBuffer[1], 0);
            PenDraw.bBarrelSwitch = GetBitState(pBuffer[1], 1);
            PenDraw.bErase = GetBitState(pBuffer[1], 2);
            PenDraw.bInvert = GetBitState(pBuffer[1], 3);
            PenDraw.bInRange = GetBitState(pBuffer[1], 4);

            //IDLE = 0, HOVER = 1, TOUCH = 2
            if (PenDraw.bInRange == true)
            {
                m_iTouchHover = PaintTool_Var.enum_Pen_Status.Hover;
            }

            // Runs after the in-range check, so a pen that is both touching and in range ends up
            // as TOUCH_ON. If neither bit is set, m_iTouchHover keeps its previous value.
            if (PenDraw.bTouch == true)
            {
                m_iTouchHover = PaintTool_Var.enum_Pen_Status.Touch;
            }


            // Byte 0 is the report ID and byte 1 holds the flags, so the coordinates start at byte
            // 2. For example, bytes 0x10 and 0x27 give X = 0x2710 = 10000.
            PenDraw.iPosition_X = pBuffer[2] | (pBuffer[3] << 8);
            PenDraw.iPosition_Y = pBuffer[4] | (pBuffer[5] << 8);
            // Pressure is an unsigned 16-bit pair, so its range is 0 to 65535, unlike the signed
            // tilt values below.
            PenDraw.iPressure = pBuffer[6] | (pBuffer[7] << 8);
            // The cast to short makes the tilt signed. For example, bytes 0xF6,0xFF give -10.
            PenDraw.iX_Tilt = (short)(pBuffer[8] | (pBuffer[9] << 8));
            PenDraw.iY_Tilt = (short)(pBuffer[10] | (pBuffer[11] << 8));

            // The status is derived from the previous and current touch bits. LastTimeTouch must
            // be updated only after these checks. A touch that continues (true then true) leaves
            // the status unchanged.
            if (LastTimeTouch == false && PenDraw.bTouch == false)
            {
                LocalVariable.VarPaint_Multi.PenTouchStatus = enTouchStatus.Touch;
            }
            if (LastTimeTouch == false && PenDraw.bTouch == true)
            {
                LocalVariable.VarPaint_Multi.PenTouchStatus = enTouchStatus.Release;
            }
            if (LastTimeTouch == true && PenDraw.bTouch == false)
            {
                LocalVariable.VarPaint_Multi.PenTouchStatus = enTouchStatus.TouchButNoMove;
            }

            LastTimeTouch = PenDraw.bTouch;

            // MonitorPenBuff is updated on every accepted report, before and regardless of the
            // old-slot decision below.
            LocalVariable.VarPaint_Multi.MonitorPenBuff = PenDraw;
            LocalVariable.VarPaint_Multi.dicPen_New[PaintingCount][0] = new MultiPaintTool_VAR.PenStatus(PenDraw);

            if (bDataIn == true)
            {
                // While the Pen_Status tool is running, a new pen sample whose status is BeTouched
                // does not replace the old slot.
                if (LocalVariable.VarPaint_Multi.PenTouchStatus == enTouchStatus.Touch && StaticVar.NowExecuteTool == enToolName.Pen_Status)
                {
                    return;
                }
                LocalVariable.VarPaint_Multi.dicPen_Old[PaintingCount][0] = new MultiPaintTool_VAR.PenStatus(PenDraw);
            }
        }

        /// <summary>
        /// Keeps the low 6 bits, so a byte of 0x4A gives finger 10. In the Briveria format, IDs on
        /// the wire start at 1, so 1 is subtracted: 0x4A gives 9.
        /// </summary>
        private int GetFingerID(byte inValue)
        {
            // The byte is ANDed with 0x3F through two one-byte BitArrays, and the result is copied
            // into an int. It equals inValue & 0x3F, so bits 6 and 7 (the touch flag and the top
            // bit) are dropped.
            var arrCurByte = new byte[] { inValue };
            var arrMaskByte = new byte[] { 0x3F };

            int[] iANDbyte = new int[1] { 0 };

            BitArray _curByteArr = new BitArray(arrCurByte);
            BitArray _maskByteArr = new BitArray(arrMaskByte);

            // CopyTo into an int array packs the 8 bits into the low bits of element 0, so the
            // result lies between 0 and 63.
            _curByteArr.And(_maskByteArr).CopyTo(iANDbyte, 0);

            if (!isBriveriaFormat)
                return iANDbyte[0];

            // briveria format handle
            return (iANDbyte[0] - 1);
        }

        /// <summary>
        /// BitArray indexes bits from the least significant bit, so index 6 tests the 0x40 bit.
        /// </summary>
        private bool GetBitState(byte inValue, int index)
        {
            // index must be 0 to 7, because the BitArray holds only the 8 bits of one byte. A
            // higher index makes the indexer throw ArgumentOutOfRangeException.
            var arrCurByte = new byte[] { inValue };
            BitArray _curByteArr = new BitArray(arrCurByte);
            return _curByteArr[index];
        }

        /// <summary>
        /// Returns false for packets that are not 64 bytes long, for bypass packets, for checksum
        /// failures and for multi-packet frames that are not yet complete. Only a true result means
        /// the UI message below was sent, where the input type requires it.
        /// </summary>
        public override bool vfDecodePainting(byte[] pBuffer, enPaintingCount PaintingCount, bool bUpdateInfo = true)
        {
            // A packet of any other length is rejected before the checksum, so it changes no
            // counter and no part of the frame buffer.
            if (pBuffer.Length != 64)
            {
                return false;
            }

            // USI 300 ohm bypass
            if (pBuffer[1] == 0xAC)
                return false;

            // A packet passes the check when all 64 bytes sum to 0 modulo 256. Touch reports add
            // bytes 1..62 to the report ID, or to a fixed 72 on a serial-port device. Other
            // reports add bytes 0..62. The check is skipped in playback mode and whenever the
            // device is not in FWMode.
            int checksumOffset = 63;
            // For example, if the bytes covered below sum to 0x0F40, the low byte is 0x40 and byte
            // 63 must hold 0xC0 for the packet to pass.
            int checksum = 0;

            // The comparison is against the enum value, so only the REPORT_TOUCH ID takes the
            // special sum. REPORT_TOUCH_DECH reports use the plain 0..62 sum below.
            if (pBuffer[0] == (int)enReportId.REPORT_TOUCH)
            {
                // Select and ToList convert all 64 bytes, and GetRange then takes the 62 starting
                // at index 1, which leaves out the report ID at 0 and the checksum at 63.
                checksum = pBuffer.Select(x => Convert.ToInt32(x)).ToList()
                    .GetRange(1, 62)
                    .Sum();

                ////////////////////////////////////////////////////////////////////////////////
                // HID pakcet length is different on UART interface, we need to take care of it.
                checksum += CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType != DEV_INTERFACE_TYPE.SerialPort
                                ? pBuffer[0]
                                : 72;
            }
            else
            {
                // Non-touch reports include byte 0 and leave out only byte 63, which is the
                // checksum itself.
                checksum = pBuffer.Select(x => Convert.ToInt32(x)).ToList()
                    .GetRange(0, 63)
                    .Sum();
            }

            // This is the two's complement of the low byte. For example, a sum of 0x1234 has low
            // byte 0x34, and 256 - 0x34 gives 0xCC. A low byte of 0 gives 256, which the byte cast
            // turns into 0.
            var checksumCurrent = (byte)(256 - (checksum & 0xff));

            // A failed check is counted in iErrPktCnts and the packet is dropped. Bytes collected
            // from earlier packets of the same frame stay in m_OneFrameData, and the next touch
            // packet is appended to them.
            if (!CommonExt.StaticVar.IsPlayback_Mode && checksumCurrent != pBuffer[checksumOffset] && CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus == DevStatus.FWMode)
            {
                LocalVariable.VarPaint_Multi.iErrPktCnts++;
                return false;
            }

            // In playback mode, the raw IDs 4 and 13 are also accepted as touch and pen reports.
            if (pBuffer[0] == (int)enReportId.REPORT_TOUCH ||
                pBuffer[0] == (int)enReportId.REPORT_TOUCH_DECH ||
                (StaticVar.IsPlayback_Mode && pBuffer[0] == 4))
            {
                // isPenUsing records which kind of input arrived last. Touch packets clear it
                // here, and pen packets set it below.
                LocalVariable.VarPaint_Multi.isPenUsing = false;
                bool bCollectDone = false;
                // CollectAllFinger also refreshes the debug mapping buffers and the layout fields,
                // even for packets that do not complete a frame.
                CollectAllFinger(pBuffer, out bCollectDone, ref m_OneFrameData);
                // An incomplete frame returns false before the UI message. Only the packet that
                // completes a frame goes on to decode and notify.
                if (false == bCollectDone) return false;
                LocalVariable.VarPaint_Multi.bTouchStatus = false;
                DecodePainting_NormalMode(m_OneFrameData, PaintingCount);
                // The frame buffer must be cleared after decoding. Otherwise the next frame would
                // be appended to this one and counted as complete too early.
                m_OneFrameData.Clear();
            }

            // Pen reports skip frame collection. The pen debug mapping is refreshed first, and
            // then the packet is decoded on its own.
            if (pBuffer[0] == (int)enReportId.REPORT_PEN ||
                (StaticVar.IsPlayback_Mode && pBuffer[0] == 13))
            {
                LocalVariable.VarPaint_Multi.isPenUsing = true;
                CollectPenDebutMsg(pBuffer);
                DecodePainting_PenMode(pBuffer, PaintingCount);
            }

            // bUpdateInfo reaches the main form as the wParam of the message, as 1 or 0.
            int uiPanel = bUpdateInfo ? 1 : 0;

            // The plain USB HID and USB self-HID input types get no message. A packet whose ID is
            // neither touch nor pen but passes the checksum also reaches this point, posts for the
            // other types, and returns true.
            if (LocalVariable.Var_Multi.m_Int_InDataType != enInt_InDataType.MultiDev_USB_HID &&
                LocalVariable.Var_Multi.m_Int_InDataType != enInt_InDataType.MultiDev_USB_Self_HID)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle,
                                    enWM_MSG.MultiDevice_MSG,
                                    (IntPtr)uiPanel,
                                    IntPtr.Zero);
            }

            return true;
        }

        /// <summary>
        /// Each mapping value is a comma-separated list of byte offsets into the packet. An entry
        /// "n" takes byte n whole. An entry "n_a_b" takes bits a..b of byte n, packed from bit 0.
        /// For example, "12_4_7" turns byte 12 = 0xA5 into 0xA. Empty entries are skipped.
        /// </summary>
        private void CollectPenDebutMsg(byte[] pBuffer)
        {
            // Every key except "NA" is processed on every pen packet, so the buffers always
            // reflect the most recent pen report.
            var _DebugMapping = LocalVariable.VarPaint_Multi.PenDebugSectionMapping;

            foreach (KeyValuePair<string, string> item in _DebugMapping)
            {
                if (item.Key == "NA")
                    continue;

                // Contains is case-sensitive, so only keys with "SNR" in upper case take the
                // per-stage path.
                if (item.Key.Contains("SNR"))
                {
                    var snrList = new List<int>();

                    snrList.Clear();
                    // The "Algo_Pen_Stage" entry is read as a single offset once its commas are
                    // removed, so "7," gives 7. The mapping has to contain that key for any SNR
                    // entry to be stored.
                    String[] sSplit = item.Value.Split(',');

                    // For SNR keys, the results are stored under the key plus the stage byte read
                    // at the Algo_Pen_Stage offset. This keeps one list per stage, so stages do
                    // not overwrite each other.
                    int _stageIndex = Convert.ToInt32(_DebugMapping["Algo_Pen_Stage"].Replace(",", ""));

                    foreach (var strItem in sSplit)
                    {
                        if (strItem == string.Empty)
                            continue;

                        String[] SubParserItem = strItem.Split('_');
                        //Convent string to byte
                        Byte _tmpvalue = pBuffer[int.Parse(SubParserItem[0])];
                        if (SubParserItem.Length == 1)
                        {
                            snrList.Add((int)_tmpvalue);
                        }
                        else
                        {
                            // Bits are taken from _fromStart up to and including _toEnd, and the
                            // first one lands at bit 0. If the start is above the end, the loop
                            // does not run and 0 is added.
                            int _fromStart = int.Parse(SubParserItem[1]);
                            int _toEnd = int.Parse(SubParserItem[2]);
                            int _sumValue = 0;
                            int _index = 0;
                            for (int _subIndex = _fromStart; _subIndex <= _toEnd; _subIndex++)
                            {
                                _sumValue = _sumValue | (MyTool.GetIntegerSomeBit((int)_tmpvalue, _subIndex) << (_index++));
                            }

                            snrList.Add(_sumValue);
                        }
                    }

                    // For example, key "SNR_X" with a stage byte of 2 is stored as "SNR_X_2". Each
                    // packet assigns a fresh list to its stage, and lists stored for other stages
                    // keep their last values.
                    LocalVariable.VarPaint_Multi.PenDebugMappingBuff[item.Key + "_" + pBuffer[_stageIndex].ToString()] = snrList;
                }
                else
                {
                    // Other keys reuse the existing list, which must already exist in the buffer;
                    // it is cleared and refilled on every packet.
                    var List = LocalVariable.VarPaint_Multi.PenDebugMappingBuff[item.Key];
                    // The list is cleared in place, so any other holder of the same list object
                    // sees it emptied and refilled.
                    List.Clear();
                    String[] sSplit = item.Value.Split(',');
                    foreach (var strItem in sSplit)
                    {
                        if (strItem == string.Empty)
                            continue;

                        String[] SubParserItem = strItem.Split('_');
                        //Convent string to byte
                        Byte _tmpvalue = pBuffer[int.Parse(SubParserItem[0])];
                        if (SubParserItem.Length == 1)
                        {
                            List.Add((int)_tmpvalue);
                        }
                        else
                        {
                            int _fromStart = int.Parse(SubParserItem[1]);
                            int _toEnd = int.Parse(SubParserItem[2]);
                            int _sumValue = 0;
                            int _index = 0;
                            for (int _subIndex = _fromStart; _subIndex <= _toEnd; _subIndex++)
                            {
                                _sumValue = _sumValue | (MyTool.GetIntegerSomeBit((int)_tmpvalue, _subIndex) << (_index++));
                            }

                            List.Add(_sumValue);
                        }
                    }
                    //Recover the data
                    LocalVariable.VarPaint_Multi.PenDebugMappingBuff[item.Key] = List;
                }
            }
           
        }

        /// <summary>
        /// A frame can be spread over several 64-byte packets. The first packet has a non-zero
        /// contact count and sets the target and the remaining count. Later packets carry a count
        /// of 0 and only use up the remaining count. The frame is complete once the collected bytes
        /// cover the target number of fingers.
        /// </summary>
        private void CollectAllFinger(byte[] pBuffer, out bool bCollectDone, ref List<byte> OneFrameData)
        {
            // The same offset and bit-range mapping as the pen debug data, here applied to touch
            // packets before the frame is assembled.
            var _DebugMapping = LocalVariable.VarPaint_Multi.DebugSectionMapping;

            foreach (KeyValuePair<string, string> item in _DebugMapping)
            {
                if (item.Key == "NA")
                    continue;

                // DebugMappingBuff has to hold a list for every key except "NA" before the first
                // touch packet arrives. Each list is cleared and refilled from the current packet.
                var List = LocalVariable.VarPaint_Multi.DebugMappingBuff[item.Key];
                List.Clear();
                String[] sSplit = item.Value.Split(',');
                foreach (var strItem in sSplit)
                {
                    if (strItem == string.Empty)
                        continue;

                    String[] SubParserItem = strItem.Split('_');
                    //Convent string to byte
                    Byte _tmpvalue = pBuffer[int.Parse(SubParserItem[0])];
                    if (SubParserItem.Length == 1)
                    {
                        List.Add((int)_tmpvalue);
                    }
                    else
                    {
                        int _fromStart = int.Parse(SubParserItem[1]);
                        int _toEnd = int.Parse(SubParserItem[2]);
                        int _sumValue = 0;
                        int _index = 0;
                        for (int _subIndex = _fromStart; _subIndex <= _toEnd; _subIndex++)
                        {
                            _sumValue = _sumValue | (MyTool.GetIntegerSomeBit((int)_tmpvalue, _subIndex) << (_index++));
                        }

                        List.Add(_sumValue);
                    }
                }
                //Recover the data
                LocalVariable.VarPaint_Multi.DebugMappingBuff[item.Key] = List;
            }

            // Byte values cannot be negative, so only a value of 0 selects the continuation-packet
            // path.
            int iContactCount = pBuffer[LocalVariable.stuReportIndex.iContactCount] <= 0 ? 0 : pBuffer[LocalVariable.stuReportIndex.iContactCount];

            //check target finger cnt
            if (iContactCount > 0)
            {
                // A non-zero count always starts a new target, even when the previous frame never
                // completed. Bytes already in the buffer are kept and count toward the new target.
                m_iTargetFingerCnts = iContactCount;
                m_iTmpFingerCnts = iContactCount;

                // AlgoMode is read only from packets that start a frame, at the iAlgoMode offset
                // of stuReportIndex.
                LocalVariable.PaintTool_Var.AlgoMode = pBuffer[LocalVariable.stuReportIndex.iAlgoMode];
            }

            // The layout is chosen again for every packet from the stored report format, so a
            // format change in the panel info takes effect on the next packet. Index fields set to
            // 0xFF mean that field is absent from the finger group.
            CMD_V6.ReportFormat _ReportFormat = EnumTool.ParseEnum<CMD_V6.ReportFormat>(LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6);

            // Every case sets all seven layout fields, so nothing is carried over from the format
            // of the previous packet.
            switch (_ReportFormat)
            {
                // Format_10 uses 10-byte groups, 6 per packet (60 bytes), with width at 5-6,
                // height at 7-8, the extra byte at 9 and no pressure.
                case CMD_V6.ReportFormat.Format_10:
                    m_BytesPreFingerGroup = 10;
                    m_MaxFingerCntPerPacket = 6;
                    m_WidthStartIndex = 5;
                    m_HeightStartIndex = 7;
                    m_PressureStartIndex = 0xFF;
                    isPeldanoFormat = true;
                    isBriveriaFormat = false;
                    break;
                // Format_11 keeps the default 5-byte layout, and the only change is that finger
                // IDs are shifted down by one.
                case CMD_V6.ReportFormat.Format_11:
                    m_BytesPreFingerGroup = 5;
                    m_MaxFingerCntPerPacket = 10;
                    m_WidthStartIndex = 0xFF;
                    m_HeightStartIndex = 0xFF;
                    m_PressureStartIndex = 0xFF;
                    isPeldanoFormat = false;
                    isBriveriaFormat = true;
                    break;
                // Format_1 uses 6-byte groups, 10 per packet (60 bytes), with a single pressure
                // byte at offset 5.
                case CMD_V6.ReportFormat.Format_1:
                    m_BytesPreFingerGroup = 6;
                    m_MaxFingerCntPerPacket = 10;
                    m_WidthStartIndex = 0xFF;
                    m_HeightStartIndex = 0xFF;
                    m_PressureStartIndex = 5;
                    isPeldanoFormat = false;
                    isBriveriaFormat = false;
                    break;
                // Format_2 and Format_4 set identical fields: 10-byte groups, 5 per packet, width
                // at 6-7 and height at 8-9. Format_3 adds pressure at offset 5.
                case CMD_V6.ReportFormat.Format_2:
                    m_BytesPreFingerGroup = 10;
                    m_MaxFingerCntPerPacket = 5;
                    m_WidthStartIndex = 6;
                    m_HeightStartIndex = 8;
                    m_PressureStartIndex = 0xFF;
                    isPeldanoFormat = false;
                    isBriveriaFormat = false;
                    break;
                case CMD_V6.ReportFormat.Format_3:
                    m_BytesPreFingerGroup = 10;
                    m_MaxFingerCntPerPacket = 5;
                    m_WidthStartIndex = 6;
                    m_HeightStartIndex = 8;
                    m_PressureStartIndex = 5;
                    isPeldanoFormat = false;
                    isBriveriaFormat = false;
                    break;
                case CMD_V6.ReportFormat.Format_4:
                    m_BytesPreFingerGroup = 10;
                    m_MaxFingerCntPerPacket = 5;
                    m_WidthStartIndex = 6;
                    m_HeightStartIndex = 8;
                    m_PressureStartIndex = 0xFF;
                    isPeldanoFormat = false;
                    isBriveriaFormat = false;
                    break;
                // Normal
                default:
                    // Any format without its own case, Default included, uses this 5-byte ID-X-Y
                    // layout with no width, height or pressure.
                    m_BytesPreFingerGroup = 5;
                    m_MaxFingerCntPerPacket = 10;
                    m_WidthStartIndex = 0xFF;
                    m_HeightStartIndex = 0xFF;
                    m_PressureStartIndex = 0xFF;
                    isPeldanoFormat = false;
                    isBriveriaFormat = false;
                    break;
            }

            // Example with the default layout (5 bytes per finger, 10 fingers per packet) and 14
            // contacts. The first packet adds 50 bytes, leaving 4 fingers. The next packet (count
            // 0) adds 20 bytes, leaving 0. That makes 70 / 5 = 14 fingers, so the frame is done.
            if (iContactCount > m_MaxFingerCntPerPacket)
            {
                // Skip(1) drops the report ID so that the finger groups start at byte 0 of the
                // frame buffer.
                OneFrameData.AddRange(pBuffer.Skip(1).Take(m_MaxFingerCntPerPacket * m_BytesPreFingerGroup).Select(x => x));
                // Only a first packet whose count exceeds one packet's capacity takes this branch.
                // Continuation packets carry a count of 0 and always use the else branch.
                m_iTmpFingerCnts -= m_MaxFingerCntPerPacket;
            }
            else
            {
                // At most the remaining fingers are taken. With the default layout, 4 remaining
                // fingers copy 20 bytes, and 0 remaining append nothing.
                OneFrameData.AddRange(pBuffer.Skip(1).Take(Math.Min(m_iTmpFingerCnts, m_MaxFingerCntPerPacket) * m_BytesPreFingerGroup).Select(x => x));
                // Subtracts at most one packet's worth, so the remaining count never goes below 0.
                m_iTmpFingerCnts -= m_iTmpFingerCnts >= m_MaxFingerCntPerPacket ? m_MaxFingerCntPerPacket : m_iTmpFingerCnts;
            }

            // Integer division drops any partial group before the frame size is compared with the
            // target.
            int iOneFrameSize = OneFrameData.Count / m_BytesPreFingerGroup;
            // Uses >= rather than ==, so a buffer that holds more groups than the target still
            // completes the frame.
            bCollectDone = iOneFrameSize >= m_iTargetFingerCnts;
        }

        /// <summary>
        /// Requests the key table in the advanced key mode with a length derived from iKeyAmounts,
        /// then returns the reply bytes in the order of the back-data fields. UpdatePanelInfo calls
        /// it after it stores iKeyAmounts.
        /// </summary>
        public override bool Get_KeyInfo(out byte[] returnData)
        {
            // With no device present, returnData is null and false is returned without sending
            // anything.
            if(CommonExt.StaticVar.iNowDeviceCnts == 0)
            {
                returnData = null;
                return false;
            }
            /////////////////<Parameter>///////////////////////
            int _keyMode = (int)Command.enum_KEY_MODE.Advance;
            // Five header bytes plus five bytes per key. For example, 3 keys give 20 bytes.
            int _Dlength = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 5 + 5;
            // The same command byte ends the send step and is given to QUERY_RES_FORMAT together
            // with the two-byte length for reading the reply.
            int _CMD = 0x22;
            /////////////////<Script>///////////////////////
            var lsCMDSet = new List<KeyValuePair<CommonExt.CMD_Type, object>>();

            // The 16-bit values are sent low byte first.
            var sCMD = LocalVariable.Var_Multi.SendCMD_Format(
                    REPORT_ID._0X03,
                    0xA4,
                    _keyMode & 0xFF,
                    (_keyMode & 0xFF00) >> 8,
                    _Dlength & 0xFF,
                    (_Dlength & 0xFF00) >> 8,
                    _CMD
                    );

            // Steps run in list order: this Send entry first, then the InterruptIn entry added
            // below that reads the reply.
            lsCMDSet.Add(new KeyValuePair<CommonExt.CMD_Type, object>(CommonExt.CMD_Type.Send, sCMD));

            string strBackData = PacketSz.PacketSz_64_.ToString();
            // The back-data string is split on ':' into one entry per field, and the same list
            // goes into the query result and is read back further down.
            string strQureyCMD = m_MethodClass.BackData_Format(typeof(PacketSz), strBackData, 1, _Dlength);
            List<string> lsOneLineResolution = strQureyCMD.Split(':').ToList();

            // The reply is analysed without data check and with a single packet size, as the
            // AnalysisType value names. The length goes in as two bytes.
            var arQureyResult = new QUERY_RES_FORMAT((byte)_CMD, ArrayTool.IntToByteArray((ushort)_Dlength, true), AnalysisType.WithoutCheckData_WithSinglePacketSize, lsOneLineResolution);

            lsCMDSet.Add(new KeyValuePair<CommonExt.CMD_Type, object>(CommonExt.CMD_Type.InterruptIn, arQureyResult));

            ///////////////////////Send CMD////////////
            bool bIsSuccess = m_MethodClass.SrciptAction(ref lsCMDSet);
            ///////////////////////Covert Data////////////

            string[] sSplit = lsOneLineResolution.Select(x => x.Split(new char[] { ',' })[0]).ToArray();

            // The text before the first comma of each entry is the field name, and GetVal turns
            // each name into one received byte.
            var subArray = new string[sSplit.Length];

            Array.Copy(sSplit, 0, subArray, 0, subArray.Length);

            returnData = subArray.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();


            // The bytes are built even when the script fails, so callers have to check the result
            // before they use returnData.
            return bIsSuccess;
        }

        /// <summary>
        /// Sends one Get_PanelInfo_20 request and reads back one value per enum_PANEL_INFO field.
        /// The bytes come back in back-data order, in the shape UpdatePanelInfo reads them through
        /// SetVal.
        /// </summary>
        public override bool Get_PanelInfo(out byte[] returnData)
        {
            int i = 0;
            string[,] sCMDArray_1 = new string[40, 2];

            Command.TP_CMD_0X2 _getCMD = Command.TP_CMD_0X2.Get_PanelInfo_20;
            // The requested length is the number of enum_PANEL_INFO members, so adding a member to
            // that enum changes the request.
            int _DataLen = Enum.GetValues(typeof(CMD_V6.enum_PANEL_INFO)).Cast<CMD_V6.enum_PANEL_INFO>().Count();
            int _cnts = 0x01;
            //////////////////////////////////
            sCMDArray_1[i, 0] = CommonExt.CMD_Type.Send.ToString();
            sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, _cnts, _DataLen, Command.TP_CMD_0X2.Get_PanelInfo_20);

            // The same strBackData is appended to the InterruptIn step and later split to read the
            // values, so the request and the read-out use one field list.
            string strBackData = m_MethodClass.BackData_Format(typeof(CMD_V6.enum_PANEL_INFO), "all", 4);
            sCMDArray_1[i, 0] = CommonExt.CMD_Type.InterruptIn.ToString();
            sCMDArray_1[i++, 1] = m_MethodClass.ReturnDataFormat((int)CommonExt.CMD_Type.InterruptIn, _getCMD, _DataLen) + strBackData;
            //////////////////////////////////
            bool bIsSuccess = m_MethodClass.SrciptAction(i, sCMDArray_1);
            //////////////////////////////////
            MyTool.ClearBuff(ref i, ref sCMDArray_1, string.Empty);

            string[] sSplit = strBackData.Split(':');

            var subArray = new string[sSplit.Length];

            Array.Copy(sSplit.Select(x => x.Split(new char[] { ',' })[0]).ToArray() , 0 , subArray , 0 , subArray.Length);
            // As in Get_KeyInfo, values are read whether or not the script succeeded, so the
            // result flag has to be checked first.
            returnData = subArray.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

            return bIsSuccess;
        }

        /// <summary>
        /// Runs the Sensor_ID_test_28 command, reads a three-byte reply and returns its third field
        /// as the pin ID.
        /// </summary>
        public override bool GetFW_Test_PinID(out int ReturnData)
        {
            int i = 0;
            // iDlen 2 matches the two payload bytes sent after it, the command and _cnts. iDLength
            // 3 is the reply length used by the loop and by ReturnDataFormat.
            int iDlen = 2;
            int iDLength = 0x03;
            int _cnts = 0x01;

            string[,] sCMDArray_1 = new string[20, 2];

            ////////////////////////////////////
            sCMDArray_1[i, 0] = CMD_Type.Send.ToString();
            sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, iDlen, iDLength,
                                                                  (int)Command.TP_CMD_0X2.Sensor_ID_test_28,
                                                                  _cnts);

            // With iDLength 3 the loop adds three entries, for k = 0, 1 and 2, each pairing k with
            // k + 4 and each ending in ':'.
            string strBackData = "";

            // Each back-data entry is "PACKET_64<k>,<k+4>:". The third entry is read as the pin
            // ID.
            for (var k = 0; k < iDLength; k++)
                strBackData = strBackData + string.Format("{0}{1},{2}:", PacketSz.PacketSz_64_, k, k + 4);

            ////////////////////////////////////
            sCMDArray_1[i, 0] = CMD_Type.InterruptIn.ToString();
            sCMDArray_1[i++, 1] = m_MethodClass.ReturnDataFormat((int)(CMD_Type.InterruptIn), Command.TP_CMD_0X2.Sensor_ID_test_28, iDLength) + String.Format("{0}", strBackData);

            bool iResult = m_MethodClass.SrciptAction(i, sCMDArray_1);

            string[] sSplit = strBackData.Split(':');
            // Index 2 is the third entry (k = 2). The empty piece after the final ':' is not used.
            ReturnData = LocalVariable.Var_Multi.GetVal(sSplit[2].Split(new char[] { ',' })[0]);

            // The pin ID is assigned whatever iResult is, so it is only meaningful when the script
            // succeeded.
            return iResult;
        }

        /// <summary>
        /// Reads the scan-channel info with command 0x67. iReadLength sets the requested length,
        /// and mode is sent as the last byte.
        /// </summary>
        public override bool GetScanChInfo(int mode, int iReadLength , out byte[] returnData)
        {

            var i = 0;
            string[,] sCMDArray_1 = new string[20, 2];

            // _getCMD is used only to format the reply step, while the send step uses the literal
            // 0x67.
            Command.TP_CMD_0X6 _getCMD = Command.TP_CMD_0X6.Set_ScanChannelInfo_67;
            string strBackData;
            bool iResult;
            string[] sSplit;
            string[] subArray;

            // Both branches send the same command and differ only in the mode byte.
            if (mode == 1)
            {
                sCMDArray_1[i, 0] = ((int)CMD_Type.Send).ToString();

                // We use iReadLength to get the correct scanchinfo length
                sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, 0x02, iReadLength, 0x67, mode);

                strBackData = m_MethodClass.BackData_Format(typeof(CMD_V6.enum_ScanChInfo_v6), "ALL", 4);
                sCMDArray_1[i, 0] = ((int)(CMD_Type.InterruptIn)).ToString();
                // iReadLength sets both the length in the send step and the reply length here, so
                // it has to match the size the firmware returns.
                sCMDArray_1[i++, 1] = m_MethodClass.ReturnDataFormat(2 /* Get_Rx */, _getCMD, iReadLength) + strBackData;
                ////////////////////////////////////
                iResult = m_MethodClass.SrciptAction(i, sCMDArray_1);
                ////////////////////////////////////
                sSplit = strBackData.Split(':');

                subArray = new string[sSplit.Length];

                Array.Copy(sSplit.Select(x => x.Split(new char[] { ',' })[0]).ToArray(), 0, subArray, 0, subArray.Length);
                returnData = subArray.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

                return iResult;
            }

                // The mode-1 branch always returns, so this code runs for every other mode, with a
                // fresh table and i still at 0.
                sCMDArray_1[i, 0] = ((int)CMD_Type.Send).ToString();

                // We use iReadLength to get the correct scanchinfo length
                sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, 0x02, iReadLength, 0x67, mode);

                strBackData = m_MethodClass.BackData_Format(typeof(CMD_V6.enum_ScanChInfo_v6), "ALL", 4);
                sCMDArray_1[i, 0] = ((int)(CMD_Type.InterruptIn)).ToString();
                sCMDArray_1[i++, 1] = m_MethodClass.ReturnDataFormat(2 /* Get_Rx */, _getCMD, iReadLength) + strBackData;
                ////////////////////////////////////
                iResult = m_MethodClass.SrciptAction(i, sCMDArray_1);
                ////////////////////////////////////
                sSplit = strBackData.Split(':');

                subArray = new string[sSplit.Length];

                Array.Copy(sSplit.Select(x => x.Split(new char[] { ',' })[0]).ToArray(), 0, subArray, 0, subArray.Length);
                returnData = subArray.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

                return iResult;
        }

        /// <summary>
        /// Reads one status byte with Set_AllPoint_F3 and maps it to a TouchMode.
        /// </summary>
        public override bool GetTouchMode(ref CommonExt.TouchMode TouchMode)
        {

            int i = 0;
            string[,] sCMDArray_1 = new string[40, 2];
            // One byte is requested and one byte is read back as the TouchMode field of
            // enum_STATUS.
            int _Dlength = 0x01;
            int _cnts = 0x01;
            var _getCMD = Command.TP_CMD_0XF.Set_AllPoint_F3;
            ////////////////////////////////////
            sCMDArray_1[i, 0] = ((int)(CommonExt.CMD_Type.Send)).ToString();
            sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, _cnts, _Dlength, _getCMD);
            ////////////////////////////////////
            string strBackData = m_MethodClass.BackData_Format(typeof(Command.enum_STATUS), ((Int32)(Command.enum_STATUS.TouchMode)).ToString(), 4, _Dlength);
            sCMDArray_1[i, 0] = ((int)(CommonExt.CMD_Type.InterruptIn)).ToString();
            sCMDArray_1[i++, 1] = m_MethodClass.ReturnDataFormat((int)(CommonExt.CMD_Type.InterruptIn), _getCMD, _Dlength) + strBackData;
            ////////////////////////////////////
            bool IsSuccess = m_MethodClass.SrciptAction(i, sCMDArray_1);
            MyTool.ClearBuff(ref i, ref sCMDArray_1, string.Empty);
            ////////////////////////////////////
            
            string[] sSplit = strBackData.Split(':');

            string[] subArray = new string[sSplit.Length];

            Array.Copy(sSplit.Select(x => x.Split(new char[] { ',' })[0]).ToArray(), 0, subArray, 0, subArray.Length);
            byte[] result = subArray.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            // Only the first returned byte is used as the touch mode.
            TouchMode = (CommonExt.TouchMode)result[0];
            // Returns true whatever IsSuccess holds, and TouchMode is assigned from result[0] in
            // every case.
            return true;
        }

        /// <summary>
        /// The parameter is two 6-digit hex groups separated by ':'. Each group becomes 3 bytes, so
        /// "0A1B2C" gives 0x0A, 0x1B, 0x2C.
        /// </summary>
        public override void Set_EnabledAP(object Parameter)
        {
            // Sends Set_Write_En_CC with two fixed bytes and six bytes parsed from the parameter.
            // The script result is not returned.
            int i = 0;
            string[,] sCMDArray_1 = new string[40, 2];

            string strCMD = Parameter.ToString();
            // The split has to give at least two groups, each at least six hex digits long, or the
            // index or Substring throws.
            string[] strAP_list = strCMD.Split(':');
            ////////////////////////////////////
            sCMDArray_1[i, 0] = CMD_Type.Send.ToString();
            // Payload length 0x09 covers the command, 0x5A, 0xA5 and six parsed bytes. For
            // example, "0A1B2C:3D4E5F" sends 0x0A,0x1B,0x2C,0x3D,0x4E,0x5F after 0x5A,0xA5.
            sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, 0x09, 0x00, Command.TP_CMD_0XC.Set_Write_En_CC, 0x5A, 0xA5,
                                                                    Convert.ToInt32(strAP_list[0].Substring(0, 2), 16), Convert.ToInt32(strAP_list[0].Substring(2, 2), 16), Convert.ToInt32(strAP_list[0].Substring(4, 2), 16),
                                                                    Convert.ToInt32(strAP_list[1].Substring(0, 2), 16), Convert.ToInt32(strAP_list[1].Substring(2, 2), 16), Convert.ToInt32(strAP_list[1].Substring(4, 2), 16));
            ////////////////////////////////////
            bool iResult = m_MethodClass.SrciptAction(i, sCMDArray_1);

        }

        /// <summary>
        /// Sends a one-byte firmware mode command and returns the script result directly, without
        /// reading any reply.
        /// </summary>
        public override bool Set_FW_Mode(FW_MODE Mode)
        {
            int i = 0;
            string[,] sCMDArray_1 = new string[40, 2];

            // Any mode other than Normal_Mode sends the 0xC2 command.
            int CMD = Mode == FW_MODE.AP_MODE ? 0xC1 : 0xC2;
            ///////////////////
            sCMDArray_1[i, 0] = CMD_Type.Send.ToString();
            // Only FW_MODE.AP_MODE sends 0xC1, and every other mode, ROM_Mode included, sends
            // 0xC2.
            sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, 0x01, 0x00, CMD);

            return m_MethodClass.SrciptAction(i, sCMDArray_1);
        }

        /// <summary>
        /// The command is 0x67, 0x00, then 4 bytes of trx data. A 10-byte write repeats the same 4
        /// bytes at offset 6. wrLen must be at least 6.
        /// </summary>
        public override bool SetScanChInfo(byte[] trx_data, int wrLen)
        {
            bool bResult = true;
            // lastCmd has wrLen entries. When wrLen is above 6 and not 10, every entry after index
            // 5 stays 0, so wrLen 8 ends with 0x00,0x00.
            var lastCmd = new int[wrLen];
            lastCmd[0] = 0x67;
            lastCmd[1] = 0x00;

            // trx_data needs at least 4 bytes, because four are copied in every case.
            Array.Copy(trx_data, 0, lastCmd, 2, 4);
            if (wrLen == 10)
            {
                Array.Copy(trx_data, 0, lastCmd, 6, 4);
            }

            // ACK mode must be enabled before the command is sent so that the reply can be waited
            // for.
            m_MethodClass.Switch_AckMode(true);
            // Each int becomes a "0xNN" string, so the payload reads "0x67,0x00,..." joined by
            // commas.
            var arrByte = lastCmd.Select(x => String.Format("0x{0:X2}", x)).ToArray();
            var strOneCMD = string.Join(",", arrByte);

            string strGPIO_WaitAck = string.Empty;

            int i = 0;
            int iPolling = 100;

            // The same 3000 ms goes to SetWaitAckFlag, to the WAIT_ACK step in whole seconds
            // ("3"), and to WaitAck below.
            int Tout_ms = 3000;
            string[,] sCMDArray_1 = new string[20, 2];

            SetWaitAckFlag(Tout_ms);      //////
            sCMDArray_1[i, 0] = CommonExt.CMD_Type.Send.ToString();
            // wrLen is the payload length in the header, and the formatted bytes are appended
            // after the header string.
            sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, Head_0XA.IC_0xA3, wrLen, 0x00) + strOneCMD;

            sCMDArray_1[i, 0] = CommonExt.CMD_Type.WAIT_ACK.ToString();
            sCMDArray_1[i++, 1] = (Tout_ms / 1000).ToString("D");

            ////////////////////////////////////
            if (!m_MethodClass.SrciptAction(i, sCMDArray_1))
            {
                // A script failure returns false right away, before any ACK wait.
                MyTool.ClearBuff(ref i, ref sCMDArray_1, string.Empty);
                return false;
            }

            MyTool.ClearBuff(ref i, ref sCMDArray_1, string.Empty);

            // ACK mode is switched back off only on the timeout path. In that case a busy poll
            // decides the result.
            if (!WaitAck(Tout_ms, ref strGPIO_WaitAck))
            {
                strGPIO_WaitAck += string.Format("WaitAck Time Out!!\n");

                // The busy poll runs 100 loops with 20 as its second argument. Only a failed poll
                // makes the result false, so a timed-out ACK followed by a good poll still returns
                // true.
                if (!PollingBusy(iPolling, 20, false))
                {
                    bResult = false;
                }
                m_MethodClass.Switch_AckMode(false);
            }

            return bResult;
        }



        /// <summary>
        /// Demo mode is a no-op unless switching to normal mode is allowed. Only protocol V6 is
        /// accepted.
        /// </summary>
        public override bool SetTouchMode(CommonExt.TouchMode TouchMode  , Command._SWITCH EngMode_En)
        {
            if (TouchMode == CommonExt.TouchMode.NormalMode && CommonExt.StaticVar.bIsChangeToNormalMode == false)
                return true;

            if (LocalVariable.Var_Multi.ProtocolType != enPROTOCOL.V6)
            {
                return false;
            }

            int i = 0;
            string[,] sCMDArray_1 = new string[20, 2];

            // The engineer switch goes in the high byte and the touch mode in the low byte. They
            // are sent low byte first.
            var iData = ((int)EngMode_En << 8) | (int)TouchMode;
            ///////////////////
            sCMDArray_1[i, 0] = CMD_Type.Send.ToString();
            // Payload length 0x03 covers Set_Mode_Control_F0 and the two data bytes. For example,
            // a mode of 0x02 with a switch of 0x01 gives iData 0x0102 and sends 0x02,0x01.
            sCMDArray_1[i++, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                                                                        REPORT_ID._0X03  ,
                                                                        Head_0XA.IC_0xA3             ,
                                                                        0x03                        ,
                                                                        0x00                        ,
                                                                        Command.TP_CMD_0XF.Set_Mode_Control_F0  ,
                                                                        iData & 0xFF                ,
                                                                        (iData & 0xFF00) >> 8);
            ///////////////////
            var iResult = m_MethodClass.SrciptAction(i, sCMDArray_1);
            // Gives the controller 100 ms to apply the mode before the next command.
            m_MethodClass.Set_Delay_ms(100);
            ///////////////////
            return iResult;
        }

        /// <summary>
        /// Switches the device to ROM mode for programming, reports failure to the forms or the
        /// log, waits, and then checks the mode. On success the stored master mode is ROM_Mode.
        /// </summary>
        public override bool HID_OVER_I2C_BeginProgram(ref string strmessage)
        {
            // The text is appended, not assigned, so strmessage collects a running log over the
            // programming steps.
            strmessage = strmessage + "This is HID over I2C device\n";
            
            bool bResult = Switch_FW_Mode(FW_MODE.ROM_Mode, ref strmessage);

            if (bResult == false)
            {
                // When a UI mode is active, failure is posted to the main and firmware-upgrade
                // forms. Otherwise it is only written to the log.
                if (CommonExt.StaticVar._ITSTool_Var != enMode.NoneMode)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle,
                                        enWM_MSG.MultiDevice_MSG,
                                        IntPtr.Zero,
                                        (IntPtr)FW_MODE.ROM_Mode);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                                enWM_MSG.MultiDevice_MSG,
                                                (IntPtr)Host_Direct_API.EntryBL,
                                                (IntPtr)ProgressBar_Index.Idle);
                }
                else
                {
                    CommonExt.StaticVar.LogWrite(ConsoleLogType.Error, "Switching to BL mode was failure\r\n");
                }

                return false;
            }

            // Start is posted to the upgrade form only after the switch command succeeds, and
            // before the mode is checked.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                            enWM_MSG.MultiDevice_MSG,
                                            (IntPtr)Host_Direct_API.EntryBL,
                                            (IntPtr)ProgressBar_Index.Start);

            // Waits 1000 ms for the device to re-enumerate before checking its mode.
            MyTool.Delay_ms(1000);
            ///////////////////////////////
            bResult = CheckDevMode(FW_MODE.ROM_Mode);

            if (bResult)
            {
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode = FW_MODE.ROM_Mode;
            }
            else
            {
                // A failed check records AP_MODE as the master mode and returns false.
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode = FW_MODE.AP_MODE;
            }

            // Device status is set to FWMode whatever the check result was.
            CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = DevStatus.FWMode;

            return bResult;
        }

        /// <summary>
        /// Switches back to AP mode after programming, and it shares the failure handling of
        /// BeginProgram.
        /// </summary>
        public override bool HID_OVER_I2C_EndProgram(ref string strmessage)
        {
            // On failure the main form is sent ROM_Mode, and the upgrade form gets the same
            // EntryBL/Idle pair as in BeginProgram.
            bool bResult = Switch_FW_Mode(FW_MODE.AP_MODE, ref strmessage);

            if (bResult == false)
            {
                if (CommonExt.StaticVar._ITSTool_Var != enMode.NoneMode)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle,
                                        enWM_MSG.MultiDevice_MSG,
                                        IntPtr.Zero,
                                        (IntPtr)FW_MODE.ROM_Mode);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                                enWM_MSG.MultiDevice_MSG,
                                                (IntPtr)Host_Direct_API.EntryBL,
                                                (IntPtr)ProgressBar_Index.Idle);
                }
                else
                {
                    CommonExt.StaticVar.LogWrite(ConsoleLogType.Error, "Switching to BL mode was failure\r\n");
                }

                return false;
            }

            // End takes the place of BeginProgram's Start before the 1000 ms wait and the mode
            // check.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                            enWM_MSG.MultiDevice_MSG,
                                            (IntPtr)Host_Direct_API.EntryBL,
                                            (IntPtr)ProgressBar_Index.End);

            MyTool.Delay_ms(1000);
            ///////////////////////////////
            bResult = CheckDevMode(FW_MODE.AP_MODE);

            if (!bResult)
            {
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode = FW_MODE.ROM_Mode;
            }
            else
            {
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode = FW_MODE.AP_MODE;
            }
            // Unlike BeginProgram, the resulting master mode is always posted to the main form,
            // whether or not the check passed.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle,
                                            enWM_MSG.MultiDevice_MSG,
                                            (IntPtr)LocalVariable.FW_Upgrade_DevStatus.Master_Mode,
                                            IntPtr.Zero);

            CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = DevStatus.FWMode;

            return bResult;
        }

        /// <summary>
        /// Runs a touch or pen noise-frequency scan and parses the raw result into the per-type
        /// lists. It returns false only when the scan core fails.
        /// </summary>
        public override bool NoiseFreTool_Start_API(ref string strError, bool isForPenTest)
        {
            if (!isForPenTest)
            {
                // The core sends the scan config, waits for completion and calls
                // GetNoiseFreData_V6 before any parsing here.
                if (!vbStartNoiseFre_Core(ref strError, LocalVariable.NoiseFrqVar.iFrameNum))
                    return false;

                // The blocks sit in the buffer in the order Sine, SWCap, Self, and then Dump1 and
                // Dump2 only with the new frequency scan. _iStart is counted in 16-bit values.
                int _iStart = 0;
                sub_Parse_NoiseFre_Data(ref LocalVariable.NoiseFrqVar.Sine, _iStart);
                // The offset moves past a type only when that type was parsed. This matches the
                // skip in sub_Parse_NoiseFre_Data.
                if (LocalVariable.NoiseFrqVar.Sine._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt != 1)
                    _iStart += LocalVariable.NoiseFrqVar.Sine._params.iTotalCount;

                // For example, a Sine count of 12 with 3 data types gives 4 values per type, so
                // SWCap starts at value 12.
                sub_Parse_NoiseFre_Data(ref LocalVariable.NoiseFrqVar.SWCap, _iStart);
                if (LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt != 1)
                    _iStart += LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount;

                sub_Parse_NoiseFre_Data(ref LocalVariable.NoiseFrqVar.Self, _iStart);

                if (LocalVariable.Var_Multi.bUseNewFrequencyScan)
                {
                    if (LocalVariable.NoiseFrqVar.Self._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt != 1)
                        _iStart += LocalVariable.NoiseFrqVar.Self._params.iTotalCount;

                    sub_Parse_NoiseFre_Data(ref LocalVariable.NoiseFrqVar.Dump1, _iStart);
                    if (LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt != 1)
                        _iStart += LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount;

                    sub_Parse_NoiseFre_Data(ref LocalVariable.NoiseFrqVar.Dump2, _iStart);
                }
                return true;
            }
            else
            {
                // The pen scan has a single Pen block, which is parsed from value 0.
                if (!vbStartPenNoiseFre_Core(ref strError, LocalVariable.NoiseFrqVar.iFrameNum))
                    return false;

                int _iStart = 0;
                sub_Parse_NoiseFre_Data(ref LocalVariable.NoiseFrqVar.Pen, _iStart);
                return true;

            }
        }

        /// <summary>
        /// Sends the frequency-scan config, starts the scan, waits for it to end, and then reads
        /// the result. Every failure path returns false after the message is recorded.
        /// </summary>
        public bool vbStartNoiseFre_Core(ref string strErrorCode, int iFrameNum)
        {
            int _PrePktSz = (int)LocalVariable.iFW_PrePacketSize;
            // The buffer size below comes from the sum of all five type counts.
            int _TotalCount =
                LocalVariable.NoiseFrqVar.Sine._params.iTotalCount
                + LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount
                + LocalVariable.NoiseFrqVar.Self._params.iTotalCount
                + LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount
                + LocalVariable.NoiseFrqVar.Dump2._params.iTotalCount;

            // Each count is one 16-bit value, so the byte buffer is twice the count. For example,
            // 30 values give 60 bytes.
            _TotalCount *= 2;

            if (_TotalCount == 0)
            {
                strErrorCode += "TotalCount = 0";
                return false;
            }

            // The result buffer is allocated fresh for each scan, and it replaces the previous
            // scan's data.
            LocalVariable.TuningVar.iTuningDataOriginal = new byte[_TotalCount];

            // For each scan type the config is start (low, high), end (low, high) and step. The
            // new frequency scan adds two more types, each with a dump byte.
            var arrConfigData = new List<int>()
                                        {
                                        LocalVariable.NoiseFrqVar.Sine._params.iStart & 0xFF,
                                        (LocalVariable.NoiseFrqVar.Sine._params.iStart & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.Sine._params.iEnd & 0xFF,
                                        (LocalVariable.NoiseFrqVar.Sine._params.iEnd & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.Sine._params.iStep,
                                        LocalVariable.NoiseFrqVar.SWCap._params.iStart & 0xFF,
                                        (LocalVariable.NoiseFrqVar.SWCap._params.iStart & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.SWCap._params.iEnd & 0xFF,
                                        (LocalVariable.NoiseFrqVar.SWCap._params.iEnd & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.SWCap._params.iStep,
                                        LocalVariable.NoiseFrqVar.Self._params.iStart & 0xFF,
                                        (LocalVariable.NoiseFrqVar.Self._params.iStart & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.Self._params.iEnd & 0xFF,
                                        (LocalVariable.NoiseFrqVar.Self._params.iEnd & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.Self._params.iStep,
                                        };

            if (LocalVariable.Var_Multi.bUseNewFrequencyScan)
            {
                arrConfigData.AddRange(
                                      new int[]
                                      {
                                        LocalVariable.NoiseFrqVar.Dump1._params.iStart & 0xFF,
                                        (LocalVariable.NoiseFrqVar.Dump1._params.iStart & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.Dump1._params.iEnd & 0xFF,
                                        (LocalVariable.NoiseFrqVar.Dump1._params.iEnd & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.Dump1._params.iStep,
                                        LocalVariable.NoiseFrqVar.Dump1._params.iDump,
                                        LocalVariable.NoiseFrqVar.Dump2._params.iStart & 0xFF,
                                        (LocalVariable.NoiseFrqVar.Dump2._params.iStart & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.Dump2._params.iEnd & 0xFF,
                                        (LocalVariable.NoiseFrqVar.Dump2._params.iEnd & 0xFF00) >> 8,
                                        LocalVariable.NoiseFrqVar.Dump2._params.iStep,
                                        LocalVariable.NoiseFrqVar.Dump2._params.iDump
                                      }
                                      );
            }


            int _iPacketSize = 0;

            // Set_FreqScanInfo puts into _iPacketSize the count that the error text reports as the
            // firmware setting, next to the tool's value count.
            if (!m_MethodClass.Set_FreqScanInfo(arrConfigData, ref _iPacketSize))
            {
                strErrorCode += string.Format("[Error] The CMD of scanning frequency information was a failed.\r\n" + "The number of the tool setting({0}) is more than the number of the firmware setting({1})\r\n", (_TotalCount / 2), _iPacketSize);
                return false;
            }

            // bForceStopCDC is cleared before the scan starts and the wait begins.
            LocalVariable.Var_Multi.bForceStopCDC = false;

            // 3000 ms per frame. For example, 10 frames wait 30000 ms, and the fallback busy
            // polling runs 3000 loops.
            int _TimeOut = iFrameNum * (3000);

            #region HID
            // HID devices are started with a command and wait for an ACK. Other interfaces listen
            // for an interrupt. If either wait fails, the device is polled for busy before giving
            // up.
            if (isHID(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
            {
                // The wait flag is set before Set_AllNodeInitial sends 0x20, and WaitAck_CDC_ then
                // waits up to the same timeout.
                SetWaitAckFlag(_TimeOut);

                m_MethodClass.Set_AllNodeInitial(
                                                    new int[] { 0x20 },
                                                    CommonExt.CMD_Type.Send
                                                );

                // The busy poll runs only when the ACK wait fails. A poll that passes lets the
                // scan continue as if it had been acknowledged.
                int _loopcnt = _TimeOut / 10;
                if (!this.WaitAck_CDC_(_TimeOut, ref strErrorCode))
                {
                    if (!PollingBusy(_loopcnt))
                    {
                        // On failure the CDC running flag is cleared, the error goes to the tuning
                        // form or the log, and the INT pin is released before false is returned.
                        LocalVariable.VarCDCTool_Multi.bRunningStatus = false;

                        if (CommonExt.StaticVar._ITSTool_Var != enMode.NoneMode)
                        {
                            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.TuningFormHandle,
                                                                (enWM_MSG)CommonExt.enWM_MSG.MessageBox_MSG,
                                                                "[Tuning] Check Busy State Time Out",
                                                                Color.Red.ToArgb());
                        }
                        else
                        {
                            CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.Error, "[Tuning] Check Busy State Time Out\r\n");
                            
                        }

                        this.SetBridge_INT_Status_API(GPIO_PIN_TYPE.NULL);
                        return false;
                    }
                }
            }
            #endregion
            #region UART
            else
            {
                // For non-HID devices the INT pin is switched to interrupt and listening starts
                // before 0x20 is sent with a WAIT_INT step.
                this.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Interrupt);
                this.Start_ListenInterrupt_API(enInt_InDataType.Debug_Mode, _TimeOut);

                m_MethodClass.Set_AllNodeInitial(
                                                    new int[] { 0x20 },
                                                    CommonExt.CMD_Type.WAIT_INT
                                                );

                int _loopcnt = _TimeOut / 10;

                if (!this.Wait_INT_Even(ref _TimeOut))
                {
                    if (!PollingBusy(_loopcnt))
                    {
                        LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                        
                        if (CommonExt.StaticVar._ITSTool_Var != enMode.NoneMode)
                        {
                            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.TuningFormHandle,
                                                                (enWM_MSG)CommonExt.enWM_MSG.MessageBox_MSG,
                                                                "[Tuning] Check Busy State Time Out",
                                                                Color.Red.ToArgb());
                        }
                        else
                        {
                            CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.Error, "[Tuning] Check Busy State Time Out\r\n");
                            
                        }

                        this.SetBridge_INT_Status_API(GPIO_PIN_TYPE.NULL);
                        return false;
                    }

                }
            }
            #endregion

            // The listener is stopped before the data is read, so the interrupt path does not take
            // the result packets.
            if (LocalVariable.TuningVar.bRunningStatus)
            {
                m_MethodClass.Stop_ListenInterrupt();
            }
            
            // The result is read only after a successful wait or a busy poll that passed.
            GetNoiseFreData_V6();
            return true;
        }


        /// <summary>
        /// Pen version of the scan core. It sends the pen protocol, the range and an optional frame
        /// count, and then follows the same wait steps.
        /// </summary>
        private bool vbStartPenNoiseFre_Core(ref string strErrorCode, int iFrameNum)
        {

            int iPrePktSz = (int)LocalVariable.iFW_PrePacketSize;

            int iTotalCount = LocalVariable.NoiseFrqVar.Pen._params.iTotalCount;

            // Two bytes per value. For example, 64 values give a 128-byte buffer.
            iTotalCount *= 2;


            LocalVariable.TuningVar.iTuningDataOriginal = new byte[iTotalCount];

            // The parameters are the pen protocol, start (low, high) and end (low, high), followed
            // by the two-byte frame count when it is non-zero.
            var arrParameter = new List<int>()
            {
                LocalVariable.NoiseFrqVar.Pen._params.iPenProtocol,
                LocalVariable.NoiseFrqVar.Pen._params.iStart & 0xFF,
                (LocalVariable.NoiseFrqVar.Pen._params.iStart & 0xFF00) >> 8,
                LocalVariable.NoiseFrqVar.Pen._params.iEnd & 0xFF,
                (LocalVariable.NoiseFrqVar.Pen._params.iEnd & 0xFF00) >> 8
            };

            // The frame count is sent only when it is non-zero. A count of 0 also gives a timeout
            // of 0 below.
            if (iFrameNum != 0x00)
            {
                arrParameter.AddRange(
                                        new int[]
                                        {
                                            (iFrameNum & 0xFF),
                                            (iFrameNum & 0xFF00) >> 8
                                        }
                                      );
            }

            int iPacketSize = 0;

            if (!m_MethodClass.Set_PenFreqScanInfo(arrParameter, ref iPacketSize))
            {
                strErrorCode += string.Format("[Error] The CMD of scanning frequency information was a failed.\r\n" + "The number of the tool setting({0}) is more than the number of the firmware setting({1})\r\n", (iTotalCount / 2), iPacketSize);
                return false;
            }

            LocalVariable.Var_Multi.bForceStopCDC = false;

            // 3000 ms per frame, the same rate as the touch scan.
            int iTimeOut = (iFrameNum * (3000));

            #region HID
            if (isHID(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
            {
                SetWaitAckFlag(iTimeOut);

                // The start command here is Set_CDC_init_38 rather than the literal 0x20 used by
                // the touch scan.
                m_MethodClass.Set_AllNodeInitial(
                                                    new int[] { (int)Command.TP_CMD_0XB.Set_CDC_init_38 },
                                                    CommonExt.CMD_Type.Send
                                                );

                // The busy poll uses a fixed 100 loops instead of one per 10 ms of the timeout.
                int iLoopCnt = 100;

                if (!this.WaitAck_CDC_(iTimeOut, ref strErrorCode))
                {
                    if (!PollingBusy(iLoopCnt))
                    {
                        LocalVariable.VarCDCTool_Multi.bRunningStatus = false;

                        if (CommonExt.StaticVar._ITSTool_Var != enMode.NoneMode)
                        {
                            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.TuningFormHandle,
                                                                (enWM_MSG)CommonExt.enWM_MSG.MessageBox_MSG,
                                                                "[Tuning] Check Busy State Time Out",
                                                                Color.Red.ToArgb());
                        }
                        else
                        {
                            CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.Error, "[Tuning] Check Busy State Time Out\r\n");
                            
                        }

                        this.SetBridge_INT_Status_API(GPIO_PIN_TYPE.NULL);
                        return false;
                    }
                }
            }
            #endregion
            #region UART
            else
            {
                this.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Interrupt);
                this.Start_ListenInterrupt_API(enInt_InDataType.Debug_Mode, iTimeOut);

                m_MethodClass.Set_AllNodeInitial(
                                                    new int[] { (int)Command.TP_CMD_0XB.Set_CDC_init_38 },
                                                    CommonExt.CMD_Type.WAIT_INT
                                                );

                int iLoopCnt = 100;

                if (!this.Wait_INT_Even(ref iTimeOut))
                {
                    if (!PollingBusy(iLoopCnt))
                    {
                        LocalVariable.VarCDCTool_Multi.bRunningStatus = false;

                        if (CommonExt.StaticVar._ITSTool_Var != enMode.NoneMode)
                        {
                            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.TuningFormHandle,
                                                                (enWM_MSG)CommonExt.enWM_MSG.MessageBox_MSG,
                                                                "[Tuning] Check Busy State Time Out",
                                                                Color.Red.ToArgb());
                        }
                        else
                        {
                            CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.Error, "[Tuning] Check Busy State Time Out\r\n");
                            
                        }

                        this.SetBridge_INT_Status_API(GPIO_PIN_TYPE.NULL);
                        return false;
                    }

                }
            }
            #endregion


            if (LocalVariable.TuningVar.bRunningStatus)
            {
                m_MethodClass.Stop_ListenInterrupt();
            }

            // The pen result is read here, and NoiseFreTool_Start_API then parses it as a single
            // Pen block.
            GetPenNoiseFreData_V6();

            return true;
        }

        /// <summary>
        /// The result buffer holds 16-bit little-endian values. Each data type is a block of
        /// iOneFrameCnt values: max, then average, then frame count, including only the selected
        /// ones. shift is counted in values, not bytes. A type whose count divided by the type
        /// count is 1 is not parsed.
        /// </summary>
        private void sub_Parse_NoiseFre_Data(ref NoiseFrqVariable._DataType_ Datas, int shift)
        {
            // For example, iTotalCount 12 with 3 data types gives 4 values per type.
            int iOneFrameCnt = Datas._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt;
            if (iOneFrameCnt == 1)
                return;

            int dataIndex = 0;
            for (int iCnt = 0; iCnt < iOneFrameCnt; iCnt++)
            {
                // dataIndex counts the blocks already used for this item, so each selected type is
                // placed after the types selected before it.
                dataIndex = 0;

                // SelectDataType is boxed to Enum for HasFlag. A type that is not selected leaves
                // its list entry unchanged.
                if (((Enum)LocalVariable.NoiseFrqVar.SelectDataType).HasFlag(NoiseFrqVariable.enDataType.Maximum))
                {
                    // Entries are read into a local, changed and stored back, so m_listMax,
                    // m_listAvg and m_listFrCnt each need at least iOneFrameCnt entries.
                    var _data = Datas.m_listMax[iCnt];
                    // Max is always the first block, so item iCnt is value shift + iCnt. For
                    // example, shift 12 and iCnt 1 read bytes 26 and 27.
                    _data.iValue = LocalVariable.TuningVar.iTuningDataOriginal[((shift) + (iCnt)) * 2] + (LocalVariable.TuningVar.iTuningDataOriginal[((shift) + (iCnt)) * 2 + 1] << 8);
                    Datas.m_listMax[iCnt] = _data;
                    dataIndex++;
                }
                if (((Enum)LocalVariable.NoiseFrqVar.SelectDataType).HasFlag(NoiseFrqVariable.enDataType.Average))
                {
                    var _data = Datas.m_listAvg[iCnt];
                    // dataIndex puts the block after max when max is selected. For example, with 4
                    // values and shift 0, average item 1 is value 5, which is bytes 10-11.
                    _data.iValue = (LocalVariable.TuningVar.iTuningDataOriginal[((shift) + (dataIndex++) * iOneFrameCnt + (iCnt)) * 2]) + (LocalVariable.TuningVar.iTuningDataOriginal[((shift) + (dataIndex - 1) * iOneFrameCnt + (iCnt)) * 2 + 1] << 8);
                    Datas.m_listAvg[iCnt] = _data;

                }
                if (((Enum)LocalVariable.NoiseFrqVar.SelectDataType).HasFlag(NoiseFrqVariable.enDataType.FrequencyCnts))
                {
                    var _data = Datas.m_listFrCnt[iCnt];
                    // With max and average selected, this is the third block. For example, with 4
                    // values and shift 0, item 0 reads value 8, which is bytes 16 and 17.
                    _data.iValue = (LocalVariable.TuningVar.iTuningDataOriginal[((shift) + (dataIndex++) * iOneFrameCnt + (iCnt)) * 2]) + (LocalVariable.TuningVar.iTuningDataOriginal[((shift) + (dataIndex - 1) * iOneFrameCnt + (iCnt)) * 2 + 1] << 8);
                    Datas.m_listFrCnt[iCnt] = _data;
                }
            }


        }

        public override void NoiseFreTool_Init_API()
        {
            // Demo mode is entered with the engineer switch off, and the CDC buffer is cleared
            // before a noise scan.
            this.SetTouchMode(CommonExt.TouchMode.NormalMode, Command._SWITCH.Dis);
            this.CDC_Buff_Reset();
        }

        /// <summary>
        /// Reads the kernel version, builds the MCU name and the version text from it, and appends
        /// both to InfoMsg. It returns the read result.
        /// </summary>
        public override bool Updata_KernelVersion(FW_MODE NowDeviceFW_Mode, ref string InfoMsg, ref string strErrMessage)
        {
            string _KernelVersion = "";
            byte[] _data;

            // _data is read whatever bResult is. It needs at least 5 bytes with kernel info and 2
            // without.
            bool bResult = this.Get_KernelVersion_API(NowDeviceFW_Mode, out _data);

            // Store the module name into the MCU global variable 
            if (LocalVariable.Var_Multi.bUseKernelInfo)
            {
                // With kernel info, the name comes from 5 ASCII bytes. Without it, bytes 1 and 0
                // are shown in hex, so 0x81,0x28 gives "ILI2881".
                LocalVariable.Var_Multi.DevPanelInfo.MCU = string.Format("ILI{0}", ThirdPartyTools.StringTool.ASCIIToString(_data, 0, 5));
                // The version text shows all five bytes in hex, followed by the same bytes as
                // ASCII text.
                _KernelVersion = string.Format("0x{0:X2}.0x{1:X2}.0x{2:X2}.0x{3:X2}.0x{4:X2} ({5})", _data[0], _data[1], _data[2], _data[3], _data[4], ThirdPartyTools.StringTool.ASCIIToString(_data, 0, 5));
            }
            else
            {
                LocalVariable.Var_Multi.DevPanelInfo.MCU = string.Format("ILI{0:X2}{1:X2}", _data[1], _data[0]);
                // Only two bytes are shown here, byte 0 first, while the MCU name above puts byte
                // 1 first.
                _KernelVersion = string.Format("0x{0:X02}.0x{1:X02}", _data[0], _data[1]);
            }

            // ILIxxxx_To_ILIxxxxS adjusts the name built in either branch before it is stored.
            LocalVariable.Var_Multi.DevPanelInfo.MCU = ILIxxxx_To_ILIxxxxS(LocalVariable.Var_Multi.DevPanelInfo.MCU);

            InfoMsg += string.Format("[Kernel Version]\n{0}\n", _KernelVersion);
            // The mode line is added only when the device is not in AP mode.
            if (NowDeviceFW_Mode != FW_MODE.AP_MODE)
                InfoMsg += string.Format("Now Device FW_Mode : {0}\n", NowDeviceFW_Mode);

            // Update_ModuleName receives the same bytes and the kernel-info flag that chose the
            // branch above.
            Update_ModuleName(NowDeviceFW_Mode, LocalVariable.Var_Multi.bUseKernelInfo, _data, ref InfoMsg);
            return bResult;
        }

        public override bool Update_CoreVersion(ref string InfoMsg, ref string strErrMessage)
        {
            string _CoreVersion = "";
            byte[] _data;

            // The method returns true whatever Get_CoreVersion reports, and CoreVersion is
            // replaced with the returned bytes.
            m_MethodClass.Get_CoreVersion(out _data);
            LocalVariable.Var_Multi.DevPanelInfo.CoreVersion.Clear();
            LocalVariable.Var_Multi.DevPanelInfo.CoreVersion.AddRange(_data);

            // For example, the bytes 1, 2, 3 become "0x01.0x02.0x03".
            _CoreVersion = string.Join(".", _data.Select(x => String.Format("0x{0:X02}", x)).ToArray());
            InfoMsg += string.Format("[Core Version]\n{0}\n", _CoreVersion);

            return true;
        }

        public override void Update_TuningSupportMode()
        {
            int[] arrSupportMode;
            m_MethodClass.Get_FWSupportModes(out arrSupportMode);

            // Always reports 3 supported modes. The current mode number is taken from entry 2 of
            // the returned array.
            LocalVariable.TuningVar.inFWSupportModes = 3;
            // arrSupportMode has to hold at least 3 entries for index 2 to exist.
            LocalVariable.TuningVar.inFWCurrentModeNumber = arrSupportMode[2];
        }

        /// <summary>
        /// Stores the panel info bytes, derives channel counts, keys, touch points, pen types and
        /// the report format, and then allocates all CDC data buffers to match. It returns false if
        /// either channel count is invalid or the key query fails.
        /// </summary>
        public override bool UpdatePanelInfo(out string strOut, byte[] ReturnValue)
        {
            bool bResult = true;
            strOut = string.Empty;

            // SetVal stores ReturnValue into the enum_PANEL_INFO fields that the GetVal calls
            // below read. bResult collects every check with &=, so one failure makes the whole
            // result false.
            bResult &= LocalVariable.Var_Multi.SetVal<CMD_V6.enum_PANEL_INFO>(ReturnValue);
            // Channel counts are the high byte followed by the low byte, so 0x01 and 0x04 give
            // 260.
            LocalVariable.Var_Multi.DevPanelInfo.iAA_X = (LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PANEL_INF_AA_XchNum_H) << 8) + LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PANEL_INF_AA_XchNum_L);
            // A channel count above 512 is treated as 0, which makes the panel info fail.
            LocalVariable.Var_Multi.DevPanelInfo.iAA_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X > 512 ? 0 : LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            bResult &= LocalVariable.Var_Multi.DevPanelInfo.iAA_X == 0 ? false : true;

            LocalVariable.Var_Multi.DevPanelInfo.iAA_Y = (LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PANEL_INF_AA_YchNum_H) << 8) + LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PANEL_INF_AA_YchNum_L);
            LocalVariable.Var_Multi.DevPanelInfo.iAA_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y > 512 ? 0 : LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            bResult &= LocalVariable.Var_Multi.DevPanelInfo.iAA_Y == 0 ? false : true;

            strOut += "\n[Panel Information]\n";
            // The resolutions are only printed and are not stored anywhere.
            strOut += string.Format("X resolution : {0:D}\n", (LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PANEL_INF_X_Res_H) << 8) + LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PANEL_INF_X_Res_L));
            strOut += string.Format("Y resolution : {0:D}\n", (LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PANEL_INF_Y_Res_H) << 8) + LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PANEL_INF_Y_Res_L));
            strOut += string.Format("AA X Channel : {0:D}\n", LocalVariable.Var_Multi.DevPanelInfo.iAA_X);
            strOut += string.Format("AA Y Channel : {0:D}\n", LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);

            //add calculation XY numbers
            LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points = LocalVariable.Var_Multi.DevPanelInfo.iAA_X * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            // The self channel counts equal the AA counts. For example, 20 by 12 channels give 240
            // mutual points and self counts of 20 and 12.
            LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts = LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.TouchKey_Num);
            LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;

            // iMaxTouchPoint sets the highest finger ID that DecodePainting_NormalMode accepts
            // (iMaxTouchPoint - 1).
            LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint = LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.MaxFingerPoint);

            // Reset to None first, so a protocol older than AP_607, which skips the block below,
            // reports no pen.
            LocalVariable.Var_Multi.DevPanelInfo.SupportPenType = Pen_CDC_Format.enPenType.None;

            if (LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_607)
            {
                byte _TmpVar;

                _TmpVar = LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.PenModeSelect);
                // Every pen type whose bits are all set in PenModeSelect is added to the flags.
                // This only applies from protocol version AP_607 on.
                foreach (Pen_CDC_Format.enPenType item in EnumTool.EnumToList<Pen_CDC_Format.enPenType>())
                {
                    int _Value = (int)item;
                    // For example, a PenModeSelect of 0x03 includes every pen type whose value is
                    // 0x01, 0x02 or 0x03. A type with value 0 always matches.
                    if ((_TmpVar & _Value) == _Value)
                    {
                        LocalVariable.Var_Multi.DevPanelInfo.SupportPenType |= item;
                    }
                }
                strOut += string.Format("Support Pen Type: {0}\n\n", LocalVariable.Var_Multi.DevPanelInfo.SupportPenType);
            }

            LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts = LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.Chip_Counts);
            strOut += string.Format("Chip Counts : {0}\n", LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts);

            int _TmpInfo = LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.MODESWITCH_SUPPORT_MODE);
            // Capped at 3 supported modes.
            LocalVariable.TuningVar.inFWEnabledModes = _TmpInfo > 3 ? 3 : _TmpInfo;


            _TmpInfo = LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.Report_Format);
            // Enum.IsDefined with an int checks whether the value is a declared ReportFormat
            // member.
            bool isExist = Enum.IsDefined(typeof(CMD_V6.ReportFormat), _TmpInfo);
            strOut += string.Format("Report Format : {0}\n", isExist ? (Enum.GetName(typeof(CMD_V6.ReportFormat), _TmpInfo)) : "Unknow Type");
            // An unknown report format is stored as Default, so finger decoding falls back to the
            // 5-byte layout.
            LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6 = isExist ? ((CMD_V6.ReportFormat)_TmpInfo).ToString() : CMD_V6.ReportFormat.Default.ToString();

            _TmpInfo = LocalVariable.Var_Multi.GetVal(CMD_V6.enum_PANEL_INFO.DieNum);
            LocalVariable.Var_Multi.DevPanelInfo.iDieNum = _TmpInfo;
            strOut += string.Format("Die Number = {0}\n", LocalVariable.Var_Multi.DevPanelInfo.iDieNum);

            strOut += string.Format("Support {0:D} Fingers\nSupport {1:D} Touch Keys\n\n", LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts);

            // Key info and the data arrays are set up only when both channel counts passed.
            if (bResult == true)
            {

                if (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts > 0)
                {
                    byte[] _Result;
                    // Get_KeyInfo sizes its request from the iKeyAmounts stored just above, so
                    // that value has to be set before this call.
                    bResult &= Get_KeyInfo(out _Result);

                    if (bResult)
                    {
                        // Key info layout: byte 0 is the key mode, bytes 1-2 hold unit size X and
                        // bytes 3-4 unit size Y (both little-endian). Each key then takes 5 bytes,
                        // with X at 6-7 and Y at 8-9 of its group. Key IDs are numbered from 1.
                        enKey_Mode _KeyMode = (enKey_Mode)_Result[0];
                        int _UnitSizeX = _Result[2] << 8 | _Result[1];
                        int _UnitSizeY = _Result[4] << 8 | _Result[3];

                        var _Keys = new List<KEY_TEMPLATE>();
                        for (int _cnt = 0; _cnt < LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts; _cnt++)
                        {
                            // Key 0 takes X from bytes 6-7 and key 1 from bytes 11-12. For
                            // example, bytes 0x20 and 0x03 give X = 800.
                            int _TmpX = _Result[(6 + 1) + _cnt * 5] << 8 | _Result[(6 + 0) + _cnt * 5];
                            int _TmpY = _Result[(8 + 1) + _cnt * 5] << 8 | _Result[(8 + 0) + _cnt * 5];
                            Point _Point = new Point(_TmpX , _TmpY);
                            // Template IDs start at 1, which matches the ID - 1 index the decoder
                            // uses when a key is touched.
                            _Keys.Add(new KEY_TEMPLATE((byte)(_cnt + 1), _Point, _UnitSizeX, _UnitSizeY));
                        }
                        LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype(_KeyMode, _Keys);
                        // Key_ScreenPosition gets one empty slot per key.
                        LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_ScreenPosition = new KEY_TEMPLATE[LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts];
                    }
                }
                else
                {
                    // With no keys the key info is reset to NO_Key, and the decoder then skips key
                    // matching.
                    LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype(enKey_Mode.NO_Key, null);
                }
                if (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts > 0)
                {
                    strOut += string.Format("Key Mode : ({0})\n\n", LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
                }


                // bResult can turn false here if Get_KeyInfo failed, and then the data arrays are
                // not allocated.
                if (bResult == true)
                {
                    // Hardware keys get one extra Y row in the mutual arrays for the key line.
                    int iY = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode) ? (LocalVariable.Var_Multi.DevPanelInfo.iAA_Y + 1) : (LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);
                    int iX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;

                    //Initial data arrays
                    LocalVariable.VarCDCTool_Multi.MutualData = new int[iX, iY];
                    LocalVariable.VarCDCTool_Multi.MutualData_Max = new int[iX, iY];
                    LocalVariable.VarCDCTool_Multi.MutualData_Min = new int[iX, iY];
                    LocalVariable.VarCDCTool_Multi.MutualData_Delta = new int[iX, iY];
                    LocalVariable.VarCDCTool_Multi.MutualData_Signal = new int[iX, iY];
                    LocalVariable.VarCDCTool_Multi.MutualData_1stFrame = new int[iX, iY];
                    // The window array is one smaller in each direction. For example, 20x12
                    // channels give a 19x11 array.
                    LocalVariable.VarCDCTool_Multi.MutualData_Win2 = new int[iX - 1, iY - 1];
                    // Max and signal buffers start at int.MinValue and min buffers at
                    // int.MaxValue, so the first real sample replaces them.
                    LocalVariable.VarCDCTool_Multi.MutualKey = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                    LocalVariable.VarCDCTool_Multi.MutualKey_Max = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                    LocalVariable.VarCDCTool_Multi.MutualKey_Min = Enumerable.Repeat(int.MaxValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                    LocalVariable.VarCDCTool_Multi.MutualKey_Signal = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                    LocalVariable.VarCDCTool_Multi.MutualKey_1stFrame = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                    foreach (enSelf item in EnumTool.EnumToList<enSelf>())
                    {
                        // SelfData_XorY decides which axis gets the X channel count. If it maps X
                        // to X, the X buffers get iAA_X entries and the Y buffers get iAA_Y.
                        int _iSize = (item == LocalVariable.VarCDCTool_Multi.SelfData_XorY[enSelf.X] ? iX : LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);
                        LocalVariable.VarCDCTool_Multi.SelfData[item] = new int[_iSize];
                        LocalVariable.VarCDCTool_Multi.SelfData_Max[item] = Enumerable.Repeat(int.MinValue, _iSize).ToArray();
                        LocalVariable.VarCDCTool_Multi.SelfData_Min[item] = Enumerable.Repeat(int.MaxValue, _iSize).ToArray();
                        LocalVariable.VarCDCTool_Multi.SelfData_Delta[item] = new int[_iSize];

                        LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[item] = new int[_iSize];
                        LocalVariable.VarCDCTool_Multi.SelfData_Signal[item] = new int[_iSize];
                        // Self key buffers have one entry per key on the X side and a single entry
                        // on the other side.
                        _iSize = (item == LocalVariable.VarCDCTool_Multi.SelfData_XorY[enSelf.X] ? (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts) : 1);
                        LocalVariable.VarCDCTool_Multi.SelfKey[item] = new int[_iSize];
                        LocalVariable.VarCDCTool_Multi.SelfKey_Max[item] = Enumerable.Repeat(int.MinValue, _iSize).ToArray();
                        LocalVariable.VarCDCTool_Multi.SelfKey_Min[item] = Enumerable.Repeat(int.MaxValue, _iSize).ToArray();
                        LocalVariable.VarCDCTool_Multi.SelfKey_Signal[item] = new int[_iSize];
                        LocalVariable.VarCDCTool_Multi.SelfKey_1stFrame[item] = new int[_iSize];
                        LocalVariable.VarCDCTool_Multi.SelfKey_Delta[item] = new int[_iSize];
                    }

                    // Pen buffers are built only when the panel reports at least one pen type.
                    if (LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None)
                    {
                        foreach(enPenCDC item in EnumTool.EnumToList<enPenCDC>().Where(x => x != enPenCDC.none))
                        {
                            // Every enPenCDC kind except none gets four fresh empty lists, which
                            // drops any earlier pen data.
                            LocalVariable.VarCDCTool_Multi.Orig_PenData[item] = new List<short>();
                            LocalVariable.VarCDCTool_Multi.PenData_Max[item] = new List<short>();
                            LocalVariable.VarCDCTool_Multi.PenData_Min[item] = new List<short>();
                            LocalVariable.VarCDCTool_Multi.PenData_1stFrame[item] = new List<short>();
                        }

                        foreach (Pen_CDC_Format.enPenType item in EnumTool.EnumToList<Pen_CDC_Format.enPenType>())
                        {
                            // ANDing with each enum value keeps one supported type per pass. A
                            // case below runs only when the result equals USI, MPP or WGP.
                            Pen_CDC_Format.enPenType _check = LocalVariable.Var_Multi.DevPanelInfo.SupportPenType & item;
                            if (_check != Pen_CDC_Format.enPenType.None)
                            {
                                switch (_check)
                                {
                                    case Pen_CDC_Format.enPenType.USI:
                                        // Clearing first keeps Add from meeting keys left by an
                                        // earlier call.
                                        LocalVariable.VarCDCTool_Multi.USI_PenData.Clear();
                                        foreach (Pen_CDC_Format.TEST_MODE_PEN_USI item_USI in EnumTool.EnumToList<Pen_CDC_Format.TEST_MODE_PEN_USI>())
                                        {
                                            // Each test mode gets two slots, [0] for X and [1] for
                                            // Y. A slot stays null when the mode has no
                                            // description in that axis enum.
                                            LocalVariable.VarCDCTool_Multi.USI_PenData.Add(item_USI, new short[2][]);
                                            int _size = 0;
                                            if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_USI_X>(((Pen_CDC_Format.TEST_MODE_PEN_USI)item_USI).ToString()))
                                            {
                                                var _tmp = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_USI_X>(((Pen_CDC_Format.TEST_MODE_PEN_USI)item_USI).ToString());
                                                var _CMD = Regex.Match(EnumExtensions.Desc(_tmp), "Size:(.*)");
                                                // The size multiplier in the "Size:" description is
                                                // multiplied by the channel count of the axis. For
                                                // example, Size:2 with 20 X channels gives 40
                                                // entries.
                                                _size = int.Parse(_CMD.Groups[1].ToString()) *(LocalVariable.VarCDCTool_Multi.SelfData_XorY[enSelf.X] == enSelf.X ? iX : LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);
                                                LocalVariable.VarCDCTool_Multi.USI_PenData[item_USI][0] = new short[_size];
                                            }
                                            if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_USI_Y>(((Pen_CDC_Format.TEST_MODE_PEN_USI)item_USI).ToString()))
                                            {
                                                var _tmp = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_USI_Y>(((Pen_CDC_Format.TEST_MODE_PEN_USI)item_USI).ToString());
                                                var _CMD = Regex.Match(EnumExtensions.Desc(_tmp), "Size:(.*)");
                                                // Y sizes always use iAA_Y, while the X size above
                                                // follows SelfData_XorY.
                                                _size = int.Parse(_CMD.Groups[1].ToString()) * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                                                LocalVariable.VarCDCTool_Multi.USI_PenData[item_USI][1] = new short[_size];
                                            }
                                        }
                                        break;
                                    case Pen_CDC_Format.enPenType.MPP:
                                        LocalVariable.VarCDCTool_Multi.MPP_PenData.Clear();
                                        foreach (Pen_CDC_Format.TEST_MODE_PEN_MPP item_MPP in EnumTool.EnumToList<Pen_CDC_Format.TEST_MODE_PEN_MPP>())
                                        {
                                            LocalVariable.VarCDCTool_Multi.MPP_PenData.Add(item_MPP, new short[2][]);
                                            int _size = 0;
                                            if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_MPP_X>(((Pen_CDC_Format.TEST_MODE_PEN_MPP)item_MPP).ToString()))
                                            {
                                                var _tmp = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_MPP_X>(((Pen_CDC_Format.TEST_MODE_PEN_MPP)item_MPP).ToString());
                                                var _CMD = Regex.Match(EnumExtensions.Desc(_tmp), "Size:(.*)");
                                                // MPP and WGP sizes come from the description alone,
                                                // with no channel-count factor.
                                                _size = int.Parse(_CMD.Groups[1].ToString());
                                                LocalVariable.VarCDCTool_Multi.MPP_PenData[item_MPP][0] = new short[_size];
                                            }
                                            if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_MPP_Y>(((Pen_CDC_Format.TEST_MODE_PEN_MPP)item_MPP).ToString()))
                                            {
                                                var _tmp = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_MPP_Y>(((Pen_CDC_Format.TEST_MODE_PEN_MPP)item_MPP).ToString());
                                                var _CMD = Regex.Match(EnumExtensions.Desc(_tmp), "Size:(.*)");
                                                _size = int.Parse(_CMD.Groups[1].ToString());
                                                LocalVariable.VarCDCTool_Multi.MPP_PenData[item_MPP][1] = new short[_size];
                                            }
                                        }
                                        break;
                                    case Pen_CDC_Format.enPenType.WGP:
                                        LocalVariable.VarCDCTool_Multi.WGP_PenData.Clear();
                                        foreach (Pen_CDC_Format.TEST_MODE_PEN_WGP item_WGP in EnumTool.EnumToList<Pen_CDC_Format.TEST_MODE_PEN_WGP>())
                                        {
                                            LocalVariable.VarCDCTool_Multi.WGP_PenData.Add(item_WGP, new short[2][]);
                                            int _size = 0;
                                            if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_WGP_X>(((Pen_CDC_Format.TEST_MODE_PEN_WGP)item_WGP).ToString()))
                                            {
                                                var _tmp = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_WGP_X>(((Pen_CDC_Format.TEST_MODE_PEN_WGP)item_WGP).ToString());
                                                var _CMD = Regex.Match(EnumExtensions.Desc(_tmp), "Size:(.*)");
                                                _size = int.Parse(_CMD.Groups[1].ToString());
                                                LocalVariable.VarCDCTool_Multi.WGP_PenData[item_WGP][0] = new short[_size];
                                            }

                                            if (EnumTool.IsContainsDescription<Pen_CDC_Format.TEST_MODE_PEN_WGP_Y>(((Pen_CDC_Format.TEST_MODE_PEN_WGP)item_WGP).ToString()))
                                            {
                                                var _tmp = EnumTool.GetValueFromDescription<Pen_CDC_Format.TEST_MODE_PEN_WGP_Y>(((Pen_CDC_Format.TEST_MODE_PEN_WGP)item_WGP).ToString());
                                                var _CMD = Regex.Match(EnumExtensions.Desc(_tmp), "Size:(.*)");
                                                _size = int.Parse(_CMD.Groups[1].ToString());
                                                LocalVariable.VarCDCTool_Multi.WGP_PenData[item_WGP][1] = new short[_size];
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // In a UI mode, success posts an empty SystemInfo log entry to the main form.
                    if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.NoneMode)
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle,
                                                        (enWM_MSG)CommonExt.enWM_MSG.LogWrite,
                                                        (IntPtr)ConsoleLogType.SystemInfo,
                                                        "");
                    }

                }
                else
                {
                    if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.NoneMode)
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle,
                                                            (enWM_MSG)CommonExt.enWM_MSG.LogWrite,
                                                            (IntPtr)ConsoleLogType.Error,
                                                            "Please Check FW!!");
                        LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle,
                                                            (enWM_MSG)CommonExt.enWM_MSG.LogWrite,
                                                            (IntPtr)ConsoleLogType.SystemInfo,
                                                            "(PanelInfo Error)");
                    }
                    else
                    {
                        CommonExt.StaticVar.LogWrite(ConsoleLogType.Error, "Please Check FW!!\n(PanelInfo Error)\n");
                    }
                }
                return bResult;
            }
            else
            {
                // A channel-count failure returns false with no log message.
                return false;
            }
        }


        /// <summary>
        /// Sums the "Size:" values (or, for the WGP 0x30 format, the enum values) over each axis,
        /// then scales by the channel count. For example, sizes 1 and 2 on X with 20 channels give
        /// 60. The original pen data buffers are emptied so a new capture starts clean.
        /// </summary>
        protected void CalculateDataRange(V6_CDC_MODE_Define.CDC_Type_Pen _format, out int Data_Range_X, out int Data_Range_Y)
        {
            Data_Range_X = 0;
            Data_Range_Y = 0;
            // A format with no case leaves both sums at 0, so both ranges come out 0.
            switch (_format)
            {
                // WGP_Pen_0x30 sums the numeric enum values rather than parsed descriptions.
                case V6_CDC_MODE_Define.CDC_Type_Pen.WGP_Pen_0x30:
                    {
                        foreach (Pen_CDC_Format.TEST_MODE_PEN_X item in EnumTool.EnumToList<Pen_CDC_Format.TEST_MODE_PEN_X>())
                        {
                            Data_Range_X = Data_Range_X + (int)item;
                        }

                        foreach (Pen_CDC_Format.TEST_MODE_PEN_Y item in EnumTool.EnumToList<Pen_CDC_Format.TEST_MODE_PEN_Y>())
                        {
                            Data_Range_Y = Data_Range_Y + (int)item;
                        }
                        break;
                    }
                case V6_CDC_MODE_Define.CDC_Type_Pen.USI_Pen_0x32:
                    {
                        foreach (string item in EnumTool.GetDescriptions<Pen_CDC_Format.TEST_MODE_PEN_USI_X>())
                        {
                            // The regex takes everything after "Size:", so "Size:2" gives 2. A
                            // description without that text leaves the group empty and int.Parse
                            // throws.
                            var _CMD = Regex.Match(item, "Size:(.*)");
                            int _Size = int.Parse(_CMD.Groups[1].ToString());
                            Data_Range_X = Data_Range_X + _Size;
                        }
                        foreach (string item in EnumTool.GetDescriptions<Pen_CDC_Format.TEST_MODE_PEN_USI_Y>())
                        {
                            var _CMD = Regex.Match(item, "Size:(.*)");
                            int _Size = int.Parse(_CMD.Groups[1].ToString());
                            Data_Range_Y = Data_Range_Y + _Size;
                        }
                        break;
                    }
                case V6_CDC_MODE_Define.CDC_Type_Pen.MPP_Pen_0x33:
                    {
                        foreach (string item in EnumTool.GetDescriptions<Pen_CDC_Format.TEST_MODE_PEN_MPP_X>())
                        {
                            var _CMD = Regex.Match(item, "Size:(.*)");
                            int _Size = int.Parse(_CMD.Groups[1].ToString());
                            Data_Range_X = Data_Range_X + _Size;
                        }
                        foreach (string item in EnumTool.GetDescriptions<Pen_CDC_Format.TEST_MODE_PEN_MPP_Y>())
                        {
                            var _CMD = Regex.Match(item, "Size:(.*)");
                            int _Size = int.Parse(_CMD.Groups[1].ToString());
                            Data_Range_Y = Data_Range_Y + _Size;
                        }
                        break;
                    }
                case V6_CDC_MODE_Define.CDC_Type_Pen.WGP_Pen_0x31:
                    {
                        foreach (string item in EnumTool.GetDescriptions<Pen_CDC_Format.TEST_MODE_PEN_WGP_X>())
                        {
                            var _CMD = Regex.Match(item, "Size:(.*)");
                            int _Size = int.Parse(_CMD.Groups[1].ToString());
                            Data_Range_X = Data_Range_X + _Size;
                        }
                        foreach (string item in EnumTool.GetDescriptions<Pen_CDC_Format.TEST_MODE_PEN_WGP_Y>())
                        {
                            var _CMD = Regex.Match(item, "Size:(.*)");
                            int _Size = int.Parse(_CMD.Groups[1].ToString());
                            Data_Range_Y = Data_Range_Y + _Size;
                        }
                        break;
                    }
            }
            // Both PenOrgData lists have to exist in Orig_PenData. UpdatePanelInfo creates them
            // when the panel reports a pen type.
            LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC.PenOrgData].Clear();
            LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC.PenOrgData_Signal].Clear();
            // Scaling comes last, after all the sums above are in per-channel units.
            Data_Range_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X * Data_Range_X;
            Data_Range_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * Data_Range_Y;
        }
    }
}
