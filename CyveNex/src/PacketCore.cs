/*
 * Runs scripted exchanges with a device over USB HID or, when Wifi_Var.useWifi is set, over a WiFi
 * link. It turns hex command strings into byte packets, waits for replies, and maps reply bytes
 * into named values or hands them to a decoder. Scripts arrive either as a list of command/value
 * pairs (RunScript) or as a two-column string table (vbDecode); both walk the commands in order
 * and look one entry ahead when a send is paired with the read that follows it. Replies are never
 * returned directly: they land in the shared LocalVariable.Var_Multi.g_InBuffer or in
 * VarCDCTool_Multi.One_Frame_AllNode, and progress is signalled through flags such as
 * HID_Receive_ACK and bContinueDataAllRcved that these methods clear and then poll. The decoder is
 * chosen by the current Data_Decode_Type.DECODE_TYPE through the DECODE_Func table, which holds
 * only the NormalData entry until AssignDECODE_Func is called.
 */
namespace CyveNex
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using ThirdPartyTools;
    using CommonExt;

    /// <summary>
    /// Each instance drives one device, chosen by m_iSelectedDev in StaticVar.lsMain_USBDevInfo,
    /// and reads and writes its buffers and flags through LocalVariable.
    /// </summary>
    public class PacketCore
    {
        /// <summary>
        /// Replaces the table built by the constructor with the full mapping. _DecodeMethod must be
        /// assigned first, since every entry except DEMOKIT_VERSION is bound to that instance.
        /// VOLTAGE, DC_VOLTAGE and NORMALIZE_FREQUENCY share one handler.
        /// </summary>
        public void AssignDECODE_Func()
        {
            DECODE_Func = new Dictionary<enDECODE_TYPE, Function>();
            DECODE_Func.Add(enDECODE_TYPE.DEMOKIT_VERSION, NormalData);
            DECODE_Func.Add(enDECODE_TYPE.CDC_mutual, _DecodeMethod.Decode_CDC_MutualRawData);
            DECODE_Func.Add(enDECODE_TYPE.NEW_OPEN_HID, _DecodeMethod.V3_Receive_Open_Data);
            DECODE_Func.Add(enDECODE_TYPE.CDC_self, _DecodeMethod.Decode_CDC_SelfRawData);
            DECODE_Func.Add(enDECODE_TYPE.CDC_key, _DecodeMethod.Decode_CDC_KeyRawData);
            DECODE_Func.Add(enDECODE_TYPE.CDC_SHORT, _DecodeMethod.Decode_CDC_ShortData);
            DECODE_Func.Add(enDECODE_TYPE.FREE_BASE_DATA, _DecodeMethod.vbFreeCDC);
            DECODE_Func.Add(enDECODE_TYPE.VOLTAGE, _DecodeMethod.Receive_Tuning_Data);
            DECODE_Func.Add(enDECODE_TYPE.DC_VOLTAGE, _DecodeMethod.Receive_Tuning_Data);
            DECODE_Func.Add(enDECODE_TYPE.NORMALIZE_FREQUENCY, _DecodeMethod.Receive_Tuning_Data);
            DECODE_Func.Add(enDECODE_TYPE.FREQUENCY_OFFSET, _DecodeMethod.V6_Receive_NoiseFre_Data);
            DECODE_Func.Add(enDECODE_TYPE.CHARGE_CURVE, _DecodeMethod.Receive_ChargeCurve_Data);
            DECODE_Func.Add(enDECODE_TYPE.CDC_pen, _DecodeMethod.Decode_CDC_PenRawData);
        }


        /// <summary>
        /// Executes the pairs in order and stops with false at the first failing step, leaving the
        /// list intact; only a full pass clears it. Because iIndex is incremented before use,
        /// strData[iIndex] is the entry after the current one. A Read or SendMulti must therefore
        /// be followed by its companion entry (LongPkt, InterruptIn or MultiInterruptIn), or the
        /// lookahead runs past the end of the list.
        /// </summary>
        public bool RunScript(ref List<KeyValuePair<CMD_Type, object>> strData)
        {
            int iIndex = 0;
            foreach (KeyValuePair<CMD_Type, object> dataPair in strData)
            {
                iIndex++;
                string strData_Text = "";
                // Only string and int values become command text. ReadFeature passes with empty
                // text whatever its value type, and any other pair, such as the non-string
                // companion of a Read, is skipped. A null value fails on GetType.
                if (dataPair.Value.GetType().Equals(typeof(string)))
                {   // At this moment the data type of data is defined as string.
                    strData_Text = (string)dataPair.Value;
                }
                else if (dataPair.Value.GetType().Equals(typeof(int)))
                {   // At this moment the data type of data is defined as int. For example, Sleep(int)
                    strData_Text = dataPair.Value.ToString();
                }
                else if (dataPair.Key == CMD_Type.ReadFeature) {   // If not string and int, just take out ReadFeature command.

                }
                else
                {
                    continue;   // For other commands, just ignore it.
                }
                switch (dataPair.Key)
                {
                    case CMD_Type.Send:
                        if (!USBSendCMD(strData_Text))
                        {
                            return false;
                        }
                        break;

                    case CMD_Type.SendAC:
                        if (!SendCommand_AC(strData_Text))
                        {
                            return false;
                        }
                        break;

                    case CMD_Type.Read:
                        // The entry after Read carries the expected reply layout; when its value
                        // is not a QUERY_RES_FORMAT, default(QUERY_RES_FORMAT) is used instead.
                        KeyValuePair<CMD_Type, object> _CMDPair = strData[iIndex];
                        QUERY_RES_FORMAT queryStuct = _CMDPair.Value is QUERY_RES_FORMAT ? (QUERY_RES_FORMAT)(_CMDPair.Value) : default(QUERY_RES_FORMAT);
                        // LongPkt: send through Query_FeaturePkt and then map bytes of g_InBuffer
                        // per the layout whatever the wait outcome. A timed-out wait leaves the
                        // zeroed buffer with 0x03 at index 0.
                        if (strData[iIndex].Key == CMD_Type.LongPkt)
                        {
                            Query_FeaturePkt(strData_Text);

                            if (!AnalyzeLongDataRespons(queryStuct))
                            {
                                return false;
                            }
                        }
                        else if (strData[iIndex].Key == CMD_Type.InterruptIn)
                        {
                            // Re-sends up to three times until byte 2 of the reply equals the
                            // expected CMD. After three mismatches it falls through and analyses
                            // the last reply anyway, so a mismatch alone never fails the script.
                            for (int i = 0; i < 3; i++)
                            {                        //  By default, 3 times limitation for iIndex to command no mapping. 
                                Single_InterruptIn_Data(strData_Text);
                                if (queryStuct.CMD == LocalVariable.Var_Multi.g_InBuffer[2])
                                {
                                    break;
                                }
                                else
                                {
                                    Console.WriteLine("Command not mapping! 0x{0:X} != 0x{1:X}", queryStuct.CMD, LocalVariable.Var_Multi.g_InBuffer[2]);
                                }
                            }
                            if (!Analyze_Single_InterruptIn_Data(queryStuct))
                            {
                                return false;
                            }
                        }
                        break;

                    // SendMulti needs a MultiInterruptIn entry next, whose string value is the
                    // decode format (with a DecodeCuts item) for the multi-packet read. When the
                    // loop later reaches that entry itself, it has no case and is ignored.
                    case CMD_Type.SendMulti:
                        KeyValuePair<CMD_Type, object> _ReadCMDPair = strData[iIndex];
                        if (_ReadCMDPair.Key != CMD_Type.MultiInterruptIn)
                        {
                            return false;
                        }
                        if (!Continue_InterruptIn_Data(strData_Text, (string)strData[iIndex].Value))
                        {
                            return false;
                        }
                        break;

                    case CMD_Type.Sleep:
                        // Sleep takes milliseconds; an int value arrives here as its decimal text.
                        MyTool.Delay_ms(Convert.ToInt32(strData_Text));
                        break;
                    case CMD_Type.ReadFeature:
                        if (!Read_FeaturePkt(strData_Text))
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The caller's list, passed by ref, is emptied only after every step succeeded; any
            // false return keeps all entries.
            strData.Clear();
            return true;
        }

        /// <summary>
        /// Supplies the millisecond and microsecond delays used by every polling loop here.
        /// </summary>
        private ThirdPartyTools.DynamicTool MyTool = new ThirdPartyTools.DynamicTool();
        /// <summary>
        /// Wait limit in milliseconds for ACK polling, compared with Environment.TickCount
        /// differences; 400 allows about 0.4 s per query.
        /// </summary>
        private uint QueryDataTimeOut = 400;
        /// <summary>
        /// Sends one command and waits for HID_Receive_ACK without reporting whether it came;
        /// callers then read g_InBuffer. Hex parsing example: "0x03, 0xA3, 0x00" becomes "03A300",
        /// giving bytes 03 A3 00 in a zero-padded 64-byte packet. A trailing odd digit is dropped,
        /// and more than 64 bytes grows the buffer to fit.
        /// </summary>
        private void Query_FeaturePkt(string strSendCMD)
        {
            // Resets the shared reply buffer to zeros at its current length and writes 0x03 at
            // index 0, the value Analyze_Single_InterruptIn_Data(string) checks before validating
            // a reply.
            LocalVariable.Var_Multi.g_InBuffer = Enumerable.Repeat((byte)0, LocalVariable.Var_Multi.g_InBuffer.Length).ToArray();
            LocalVariable.Var_Multi.g_InBuffer[0] = (byte)0x03;
            byte[] Outbuf = new byte[64];
            string SendString = strSendCMD.ToUpper().Replace("0X", "").Replace(" ", "").Replace(",", "");
            int SendLength = SendString.Length / 2;
            if (SendLength > 64)
            {
                Outbuf = new byte[SendLength];
            }
            for (int i = 0; i < SendString.Length / 2; i++)
            {
                Outbuf[i] = byte.Parse(SendString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            // The flag is cleared before writing, so the poll below ends only once it is set again
            // after this send.
            LocalVariable.Var_Multi.HID_Receive_ACK = false;

            if (!Wifi_Var.useWifi)
            {
                // The HID path writes the whole packet (64 bytes or more) and polls every 10 µs
                // until the ACK arrives or QueryDataTimeOut ms pass; a timeout returns silently.
                _HID_API.HID_WriteData(StaticVar.lsMain_USBDevInfo[m_iSelectedDev], Outbuf, false);
                int iStartTimer = Environment.TickCount;
                do
                {
                    if (LocalVariable.Var_Multi.HID_Receive_ACK == true)
                        return;
                    MyTool.Delay_us(10);
                }
                while (Environment.TickCount - iStartTimer < QueryDataTimeOut);
            }
            else
            {
                // The WiFi path sends only SendLength bytes and raises m_bThreadListening. The
                // flag is lowered only when the ACK arrives, so on timeout it stays raised.
                Wifi_Var.AsyncSend(Wifi_Var.packetType, ref Outbuf, (int)SendLength);
                LocalVariable.VarThread_Multi.m_bThreadListening = true;
                int iStartTimer = Environment.TickCount;
                do
                {
                    if (LocalVariable.Var_Multi.HID_Receive_ACK == true)
                    {
                        LocalVariable.VarThread_Multi.m_bThreadListening = false;
                        return;
                    }
                    MyTool.Delay_us(10);
                }
                while (Environment.TickCount - iStartTimer < QueryDataTimeOut);
            }
        }

        /// <summary>
        /// Maps bytes of g_InBuffer into named values only when AnalysisMethod is ForSpecific; any
        /// other method returns true without storing anything.
        /// </summary>
        private bool AnalyzeLongDataRespons(QUERY_RES_FORMAT strReadCMD)
        {
            bool RunResult = true;
            if (strReadCMD.DataLength.GetType().Equals(typeof(int)))
            {
                int iFormat_SensorReportLength = (int)strReadCMD.DataLength;
            }
            else if (strReadCMD.DataLength.GetType().Equals(typeof(byte[])))
            {
                byte[] bFormat_SensorReportLength = (byte[])strReadCMD.DataLength;
                int iFormat_SensorReportLength = bFormat_SensorReportLength[0];
                int iFormat_ResponseLength = bFormat_SensorReportLength[1];
            }
            else//int[]
            {
                int[] iFormat_SensorReportLength = (int[])strReadCMD.DataLength;
                int iFormat_SensorReportLength0 = iFormat_SensorReportLength[0];
                int iFormat_ResponseLength1 = iFormat_SensorReportLength[1];
            }

            List<string> AnalyDataLists = new List<string>(strReadCMD.DataFormat);
            if (strReadCMD.AnalysisMethod == AnalysisType.ForSpecific)
            {
                if (AnalyDataLists.Count > 0)
                {
                    foreach (var data in AnalyDataLists)
                    {
                        // Each item is "Name,Index" with an optional ';'. For example, "Ver,4;"
                        // stores g_InBuffer[4] under "Ver". A non-numeric index stops with false,
                        // and items before it remain stored; an item without a comma fails on
                        // strDetail[1].
                        string[] strDetail = data.Split(',');
                        int iIndex = 0;
                        if (!Int32.TryParse(strDetail[1].Replace(";", ""), out iIndex))
                        {
                            RunResult = false;
                            break;
                        }
                        LocalVariable.Var_Multi.SetVal(strDetail[0], LocalVariable.Var_Multi.g_InBuffer[iIndex]);
                    }
                }
            }
            return RunResult;
        }
        /// <summary>
        /// Multi-packet read used by RunScript. It sends one command over HID only, waits for a
        /// whole frame to be collected into One_Frame_AllNode, and hands the frame to the parser
        /// for DECODE_TYPE. InterruptInFormat must hold a ':'-separated item containing
        /// "DecodeCuts", since First throws InvalidOperationException when none does.
        /// </summary>
        private bool Continue_InterruptIn_Data(string strSendCMD, string InterruptInFormat)
        {
            bool RunResult = false;
            // The packet is fixed at 64 bytes and is not grown, so the command must fit in 64
            // bytes.
            byte[] Outbuf = new byte[64];
            string SendString = strSendCMD.ToUpper().Replace("0X", "").Replace(" ", "").Replace(",", "");
            for (int i = 0; i < SendString.Length / 2; i++)
            {
                Outbuf[i] = byte.Parse(SendString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            string[] InterruptInDataArry = InterruptInFormat.Split(':');
            string DataDecodeCuts = InterruptInDataArry.First(x => x.Contains("DecodeCuts"));
            // The number after the first underscore counts 64-byte packets: "DecodeCuts_3" gives a
            // limit of 192 bytes. The count and frame list are reset so this frame starts empty.
            LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_MaxLimit = int.Parse(DataDecodeCuts.Split('_')[1]) * 64;
            LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt = 0;
            LocalVariable.VarCDCTool_Multi.One_Frame_AllNode.Clear();
            LocalVariable.Var_Multi.HID_Receive_ACK = false;
            _HID_API.HID_WriteData(StaticVar.lsMain_USBDevInfo[m_iSelectedDev], Outbuf, false);
            // Polls about every 1 ms for roughly 2001 passes, since count runs from 2000 down past
            // 0. Application.DoEvents processes pending Windows messages, so UI event handlers can
            // run during this wait. The loop gives up early once bRunningStatus is false.
            int count = 2000;   // Max wait for query 2000 times.
            do
            {
                MyTool.Delay_ms(1);
                Application.DoEvents();
                if (!LocalVariable.VarCDCTool_Multi.bRunningStatus)
                {
                    break;
                }
                count--;
            } while ((!LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved) && (count >= 0));
            // An incomplete frame, whether from timeout or stop, returns false and leaves whatever
            // was collected in One_Frame_AllNode.
            if (!LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
            {
                return RunResult;
            }

            List<byte> AllData = LocalVariable.VarCDCTool_Multi.One_Frame_AllNode;
            switch (LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE)
            {
                case enDECODE_TYPE.CDC_mutual:
                    if (LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
                    {
                        RunResult = _DecodeMethod.Parse_CDC_MutualRawData(AllData, InterruptInFormat);
                    }
                    break;
                case enDECODE_TYPE.CDC_self:
                    if (LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
                    {
                        RunResult = _DecodeMethod.Parse_CDC_SelfRawData(AllData, InterruptInFormat);
                    }
                    break;
                case enDECODE_TYPE.CDC_key:
                    if (LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
                    {
                        RunResult = _DecodeMethod.Decode_CDC_KeyRawData(0, AllData.ToArray(), InterruptInFormat);
                    }
                    break;

                case enDECODE_TYPE.NEW_OPEN_HID:
                    if (LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
                    {
                        // The greedy pattern keeps only the text after the last ';', so "A;B;C"
                        // passes "C" to the parser.
                        Match InitialStart = Regex.Match(InterruptInFormat, @"(.*);(.*)");
                        RunResult = _DecodeMethod.Parse_NewOpen_Data_HID(AllData, InitialStart.Groups[2].ToString());
                    }
                    break;
                // CDC_SHORT, FREE_BASE_DATA and all other types leave RunResult false even with a
                // complete frame.
                case enDECODE_TYPE.CDC_SHORT:
                    break;
                case enDECODE_TYPE.FREE_BASE_DATA:
                    break;
                default:
                    break;
            }
            // The frame list is emptied after decoding so the next read starts from nothing.
            LocalVariable.VarCDCTool_Multi.One_Frame_AllNode.Clear();

            return RunResult;
        }

        /// <summary>
        /// DECODE_Func is always null at this point, so only DEMOKIT_VERSION mapped to NormalData
        /// is registered. Decoding any other type through DECODE_Func needs AssignDECODE_Func
        /// first, or the dictionary lookup throws KeyNotFoundException.
        /// </summary>
        public PacketCore(int inIndex, HID_API _InHID_API, ref NotStaticVar _LocalVariable)
        {
            m_iSelectedDev = inIndex;
            _HID_API = _InHID_API;
            LocalVariable = _LocalVariable;
            if (DECODE_Func == null)
            {
                DECODE_Func = new Dictionary<enDECODE_TYPE, Function>();
                DECODE_Func.Add(enDECODE_TYPE.DEMOKIT_VERSION, NormalData);
            }
        }
        /// <summary>
        /// Index into StaticVar.lsMain_USBDevInfo; the constructor overwrites the -1 default.
        /// </summary>
        public int m_iSelectedDev = -1;
        /// <summary>
        /// Decoder for DEMOKIT_VERSION that stores named bytes of the shared g_InBuffer per
        /// DecodeFormat. The format is uppercased and must contain ';', or TestItem[1] throws
        /// outside the try. The part before the ';' is ':'-separated data fields, and the part
        /// after it is ':'-separated "NAME,INDEX" arguments.
        /// </summary>
        public bool NormalData(int inReturnLen, byte[] InBuffer, string DecodeFormat)
        {
            string[] TestItem = DecodeFormat.ToUpper().Split(';');
            List<string> DataList = new List<string>(TestItem[0].Split(':'));
            List<string> ArgumentsList = new List<string>(TestItem[1].Split(':'));
            Match InitialStart;
            var AssignPass = true;
            // When nothing follows ';', the data fields from the third onward serve as arguments.
            // For example, "0X03,3:0XA2,40:MAJ,4:MIN,5;" yields "MAJ,4" and "MIN,5". DataList
            // needs at least two fields, or GetRange throws outside the try.
            if (ArgumentsList.Count <= 1)
            {
                if (ArgumentsList.Exists(x => string.IsNullOrEmpty(x)))
                {
                    int NoArgumentsCount = DataList.Count;
                    ArgumentsList = DataList.GetRange(2, NoArgumentsCount - 2);
                }
            }
            try
            {
                foreach (var OutData in ArgumentsList)
                {
                    if (!string.IsNullOrEmpty(OutData))
                    {
                        // The greedy regex splits at the last comma, so "MAJ,4" stores
                        // g_InBuffer[4] under "MAJ". An item without a comma fails the match; its
                        // empty index then throws in Convert.ToInt32 and lands in the catch.
                        InitialStart = Regex.Match(OutData, @"(.*),(.*)");
                        if (!InitialStart.Success)
                        {
                            AssignPass = false;
                        }
                        LocalVariable.Var_Multi.SetVal(InitialStart.Groups[1].ToString(), LocalVariable.Var_Multi.g_InBuffer[Convert.ToInt32(InitialStart.Groups[2].ToString())]);
                    }
                }
            }
            catch (System.Exception)
            {
                // Any failure inside the loop, including an index past the buffer, resets
                // DECODE_TYPE to DEMOKIT_VERSION and returns false; items stored before it stay
                // stored.
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DEMOKIT_VERSION;
                AssignPass = false;
            }
            return AssignPass;
        }

#region
        /// <summary>
        /// Resets a script table: the length to 0 and every cell to DefaultValue, or to null when
        /// DefaultValue is null or empty. Null cells in column 0 are what Continue_InterruptIn_Data
        /// and GetUSB_Interrupt_CDCFormat treat as the end of data.
        /// </summary>
        public void ClearBuff(ref int inCMDLen, ref string[,] strData, string DefaultValue)
        {
            inCMDLen = 0;
            int Len1 = strData.GetLength(0);
            int Len2 = strData.GetLength(1);
            for (int i = 0; i < Len1; i++)
            {
                for (int j = 0; j < Len2; j++)
                {
                    if (string.IsNullOrEmpty(DefaultValue))
                    {
                        strData[i, j] = null;
                    }
                    else
                    {
                        strData[i, j] = DefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the first inCMDLen rows of a [command, text] table, and column 0 must parse as a
        /// CMD_Type name or the run returns false. Every row also reads row i+1, so the table needs
        /// at least inCMDLen+1 rows.
        /// </summary>
        public bool vbDecode(int inCMDLen, string[,] strData)
        {

            for (int i = 0; i < inCMDLen; i++)
            {
                string BlockUP = strData[i, 0];
                string Block0Text = strData[i, 1];
                string NextCMD = strData[i + 1, 0];
                string strReadCMD = strData[i + 1, 1];
                CMD_Type eBlockUP;
                if (!Enum.TryParse(BlockUP, out eBlockUP))
                {
                    return false;
                }
                switch (eBlockUP)
                {
                    case CMD_Type.Send:
                        if (!USBSendCMD(Block0Text))
                        {
                            return false;
                        }
                        break;

                    case CMD_Type.SendAC:
                        if (!SendCommand_AC(Block0Text))
                        {
                            return false;
                        }
                        break;

                    case CMD_Type.Read:
                        CMD_Type eBlock_0;
                        // Read requires the next row to parse as InterruptIn; a name that fails to
                        // parse yields default(CMD_Type).
                        Enum.TryParse(NextCMD, out eBlock_0);
                        if (eBlock_0 != CMD_Type.InterruptIn)
                        {
                            return false;
                        }
                        bool bWifi;
                        // Over WiFi with packetType 1 (as SendCommand_AC sets it), the command is
                        // only sent. The loop then moves on without analysing and without skipping
                        // the InterruptIn row, which later falls to default.
                        if (Wifi_Var.useWifi == true && Wifi_Var.packetType == 1)
                        {
                            bWifi = true;
                        }
                        else
                        {
                            bWifi = false;
                        }
                        Single_InterruptIn_Data(Block0Text);
                        if (bWifi)
                        {
                            continue;
                        }
                        // Otherwise the next row's text is the reply format, and after analysis
                        // i++ skips that row.
                        if (!Analyze_Single_InterruptIn_Data(strReadCMD))
                        {
                            return false;
                        }
                        i++;
                        break;
                    case CMD_Type.SendMulti:
                        Enum.TryParse(NextCMD, out eBlock_0);
                        if (eBlock_0 != CMD_Type.MultiInterruptIn)
                        {
                            return false;
                        }
                        // The whole table is passed so the overload can find the MultiInterruptIn
                        // row itself; i++ then skips the row after SendMulti.
                        Continue_InterruptIn_Data(Block0Text, strData);
                        i++;
                        break;

                    case CMD_Type.Sleep:
                        MyTool.Delay_ms(Convert.ToInt32(Block0Text));
                        break;
                    case CMD_Type.ReadFeature:
                        Read_FeaturePkt(Block0Text);
                        break;
                    default:
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads a feature report, over HID or WiFi, into g_InBuffer and analyses it with the same
        /// format text. The report ID is the first comma field before ';' with "0X" removed. It
        /// must name a defined REPORT_ID, and the same text is later parsed as a decimal byte for
        /// the first buffer byte.
        /// </summary>
        private bool Read_FeaturePkt(string strReadCMD)
        {
            string[] strSensorReport = strReadCMD.Split(';');
            string strFormat_Report = strSensorReport[0].Split(',')[0].ToUpper().Replace("0X", "");
            int iFormat_SensorReportLength = 64;

            REPORT_ID baseProto = new REPORT_ID();
            Enum.TryParse(strFormat_Report, out baseProto);
            if (true != Enum.IsDefined(typeof(REPORT_ID), baseProto))
            {
                return false;
            }

            // The REPORT_ID description is split on commas. A USB bridge takes the item containing
            // "I2C", while other devices and WiFi take the one containing "HID". The text after
            // ':' is the report length, so an item "HID:64" gives 64. A missing item makes
            // ToArray()[0] throw.
            string strFormat_Feature = baseProto.Desc();
            byte[] g_ReportBuffer = null;
            if (!Wifi_Var.useWifi)
            {
                // With no devices present, returns false before indexing the device list.
                if (StaticVar.iNowDeviceCnts == 0)
                    return false;
                if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
                {
                    string[] OneItem = strFormat_Feature.Split(',');
                    string strMaxI2C = OneItem.Where(x => x.Contains("I2C")).ToArray()[0].Split(':')[1];
                    iFormat_SensorReportLength = Int32.Parse(strMaxI2C);
                }
                else
                {
                    string[] OneItem = strFormat_Feature.Split(',');
                    string strMaxI2C = OneItem.Where(x => x.Contains("HID")).ToArray()[0].Split(':')[1];
                    iFormat_SensorReportLength = Int32.Parse(strMaxI2C);
                }
                g_ReportBuffer = new byte[iFormat_SensorReportLength];
                g_ReportBuffer[0] = byte.Parse(strFormat_Report);
                // USB_GetFeature fills g_ReportBuffer in place, whose first byte starts as the
                // report ID.
                _HID_API.USB_GetFeature(StaticVar.lsMain_USBDevInfo[m_iSelectedDev], ref g_ReportBuffer, ref LocalVariable.Var_Multi.bUSBMonitor_Opened);
            }
            else
            {
                int iIndex = 0;
                string[] OneItem = strFormat_Feature.Split(',');
                string strMaxHID = OneItem.Where(x => x.Contains("HID")).ToArray()[0].Split(':')[1];
                iFormat_SensorReportLength = Int32.Parse(strMaxHID);
                // The WiFi request is six bytes: report ID, 0xA3, two zero bytes, then the length
                // low byte first. A length of 64 gives 0x40, 0x00, and 300 gives 0x2C, 0x01. It is
                // sent as packet type 2, and the reply is read with 5000 as its timeout.
                byte[] Outbuf = new byte[64];
                Outbuf[iIndex++] = byte.Parse(strFormat_Report);
                Outbuf[iIndex++] = 0xA3;
                Outbuf[iIndex++] = 0;
                Outbuf[iIndex++] = 0;
                Outbuf[iIndex++] = Convert.ToByte(Convert.ToUInt16(iFormat_SensorReportLength) & 0xFF);
                Outbuf[iIndex++] = Convert.ToByte(Convert.ToUInt16(iFormat_SensorReportLength) >> 8);
                Wifi_Var.AsyncSend((byte)2, ref Outbuf, iIndex);
                Wifi_Var.AsyncReceive(out g_ReportBuffer, iFormat_SensorReportLength, 5000);
            }
            // g_InBuffer is replaced by a copy sized to the report, so later resets in the send
            // methods keep this new length.
            LocalVariable.Var_Multi.g_InBuffer = Enumerable.Repeat((byte)0, g_ReportBuffer.Length).ToArray();
            Array.Copy(g_ReportBuffer, 0, LocalVariable.Var_Multi.g_InBuffer, 0, g_ReportBuffer.Length);

            return Analyze_Single_InterruptIn_Data(strReadCMD);
        }

        /// <summary>
        /// Sends a command and reports whether byte 1 of the reply equals 0xAC. Over HID, a timeout
        /// leaves byte 1 at 0 from the reset below, so the result is false. Over WiFi it sets
        /// packetType to 1, sends and returns true without waiting. That packetType stays for later
        /// calls, where vbDecode's Read and Single_InterruptIn_Data then send without waiting.
        /// </summary>
        private bool SendCommand_AC(string strCMD)
        {

            byte[] Outbuf = new byte[64];
            strCMD = strCMD.ToUpper().Replace("0X", "").Replace(" ", "").Replace(",", "");
            int SendLength = strCMD.Length / 2;
            if (SendLength > 64)
            {
                Outbuf = new byte[SendLength];
            }
            for (int i = 0; i < strCMD.Length / 2; i++)
            {
                Outbuf[i] = byte.Parse(strCMD.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            LocalVariable.Var_Multi.g_InBuffer = Enumerable.Repeat((byte)0, LocalVariable.Var_Multi.g_InBuffer.Length).ToArray();
            LocalVariable.Var_Multi.g_InBuffer[0] = (byte)0x03;

            // By default, Analysis[1] need to be same as Command, else it will return false.
            Match AnalysisMethod = Regex.Match("0xAC,1", @"0x(.*),(.*)");
            if (!AnalysisMethod.Success)
            {
                return false;
            }
            // The constant pattern always matches, giving 0xAC (parsed as hex) as the expected
            // value and 1 as the reply index.
            int iAnalysis_Data_Mapping_CMD = Convert.ToInt32(AnalysisMethod.Groups[1].ToString(), 16);
            int iAnalysis_RespondIndex = Convert.ToInt32(AnalysisMethod.Groups[2].ToString());
            LocalVariable.Var_Multi.HID_Receive_ACK = false;
            if (!Wifi_Var.useWifi)
            {
                _HID_API.HID_WriteData(StaticVar.lsMain_USBDevInfo[m_iSelectedDev], Outbuf, false);
                int iStartTimer = Environment.TickCount;    //current time          system time in milliseconds
                do
                {
                    if (!LocalVariable.Var_Multi.HID_Receive_ACK)
                    {
                        MyTool.Delay_us(10);    //0.01 ms
                    }
                }
                while (!LocalVariable.Var_Multi.HID_Receive_ACK && Environment.TickCount - iStartTimer < QueryDataTimeOut);
                // The ACK flag is left set after the wait whether or not it arrived.
                LocalVariable.Var_Multi.HID_Receive_ACK = true;
            }
            else
            {
                Wifi_Var.packetType = 1;
                Wifi_Var.AsyncSend(Wifi_Var.packetType, ref Outbuf, SendLength);
                return true;
            }
            return (LocalVariable.Var_Multi.g_InBuffer[iAnalysis_RespondIndex] == iAnalysis_Data_Mapping_CMD);
        }
        /// <summary>
        /// Table form of the multi-packet read. It finds the first MultiInterruptIn row, takes the
        /// text after its first ';', and reads the DecodeCuts count after a comma, so
        /// "DecodeCuts,3" gives 192 bytes. A column-0 name that does not parse returns false before
        /// sending. With no MultiInterruptIn row, the limits and frame list are not reset.
        /// </summary>
        private bool Continue_InterruptIn_Data(string strSendCMD, string[,] strReadCMDArry)
        {
            bool RunResult = false;
            byte[] Outbuf = new byte[64];
            string SendString = strSendCMD.ToUpper().Replace("0X", "").Replace(" ", "").Replace(",", "");
            for (int i = 0; i < SendString.Length / 2; i++)
            {
                Outbuf[i] = byte.Parse(SendString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            int AllLength = strReadCMDArry.GetLength(0);
            for (int i = 0; i < AllLength; i++)
            {
                object ReadCMD_Key = strReadCMDArry.GetValue(i, 0);
                if (ReadCMD_Key == null)    //No more data
                {
                    break;
                }
                CMD_Type eBlock0;
                if (!Enum.TryParse(ReadCMD_Key.ToString(), out eBlock0))
                {
                    return RunResult;
                }
                if (eBlock0 == CMD_Type.MultiInterruptIn)
                {
                    string ReadCMD_Array = strReadCMDArry.GetValue(i, 1).ToString().Split(';')[1];
                    string[] InterruptInDataArry = ReadCMD_Array.Split(':');
                    string DataDecodeCuts = InterruptInDataArry.First(x => x.Contains("DecodeCuts"));
                    LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_MaxLimit = int.Parse(DataDecodeCuts.Split(',')[1]) * 64;
                    LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt = 0;
                    LocalVariable.VarCDCTool_Multi.One_Frame_AllNode.Clear();
                    break;
                }
            }
            LocalVariable.Var_Multi.HID_Receive_ACK = false;
            _HID_API.HID_WriteData(StaticVar.lsMain_USBDevInfo[m_iSelectedDev], Outbuf, false);
            int count = 2000;   // Max wait for query 2000 times.
            do
            {
                MyTool.Delay_ms(1);
                Application.DoEvents();
                if (!LocalVariable.VarCDCTool_Multi.bRunningStatus)
                {
                    break;
                }
                count--;
            } while ((!LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved) && (count >= 0));
            if (!LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
            {
                return RunResult;
            }
            // The decoders receive the full MultiInterruptIn row text, found again by
            // GetUSB_Interrupt_CDCFormat; NEW_OPEN_HID therefore gets the whole text rather than
            // only the part after ';'.
            string strReadCMD = GetUSB_Interrupt_CDCFormat(strReadCMDArry, CMD_Type.MultiInterruptIn);
            List<byte> AllData = LocalVariable.VarCDCTool_Multi.One_Frame_AllNode;
            switch (LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE)
            {
                case enDECODE_TYPE.CDC_mutual:
                    RunResult = _DecodeMethod.Parse_CDC_MutualRawData(AllData, strReadCMD);
                    break;
                case enDECODE_TYPE.CDC_self:
                    RunResult = _DecodeMethod.Parse_CDC_SelfRawData(AllData, strReadCMD);
                    break;
                case enDECODE_TYPE.NEW_OPEN_HID:
                    RunResult = _DecodeMethod.Parse_NewOpen_Data_HID(AllData, strReadCMD);
                    break;
                case enDECODE_TYPE.CDC_key:
                    RunResult = _DecodeMethod.Decode_CDC_KeyRawData(0, AllData.ToArray(), strReadCMD);
                    break;
                case enDECODE_TYPE.CDC_SHORT:
                    break;
                case enDECODE_TYPE.FREE_BASE_DATA:
                    break;
                default:
                    break;
            }
            LocalVariable.VarCDCTool_Multi.One_Frame_AllNode.Clear();

            return RunResult;
        }
        /// <summary>
        /// Stores g_InBuffer[Index] under Name for each non-empty DataFormat item "Name,Index" (';'
        /// removed), regardless of AnalysisMethod. An item without a comma returns false at once,
        /// and a non-numeric or out-of-range index throws.
        /// </summary>
        private bool Analyze_Single_InterruptIn_Data(QUERY_RES_FORMAT strReadCMD)
        {

            foreach (var data in strReadCMD.DataFormat)
            {
                if (!string.IsNullOrEmpty(data))
                {
                    string _strData = data.Replace(";", "");
                    Match InitialStart = Regex.Match(_strData, @"(.*),(.*)");
                    if (!InitialStart.Success)
                    {
                        return false;
                    }
                    string Key = InitialStart.Groups[1].ToString();
                    int Value = Convert.ToInt32(InitialStart.Groups[2].ToString());
                    LocalVariable.Var_Multi.SetVal(Key, LocalVariable.Var_Multi.g_InBuffer[Value]);
                }
            }
            return true;
        }
        /// <summary>
        /// Sends one command and waits for the ACK without reporting the outcome; the caller
        /// inspects g_InBuffer. HID waits up to QueryDataTimeOut ms, and WiFi in single-frame mode
        /// waits up to 10000 ms.
        /// </summary>
        private void Single_InterruptIn_Data(string strSendCMD)
        {
            LocalVariable.Var_Multi.g_InBuffer = Enumerable.Repeat((byte)0, LocalVariable.Var_Multi.g_InBuffer.Length).ToArray();
            LocalVariable.Var_Multi.g_InBuffer[0] = (byte)0x03;
            byte[] Outbuf = new byte[64];


            string SendString = strSendCMD.ToUpper().Replace("0X", "").Replace(" ", "").Replace(",", "");
            int SendLength = SendString.Length / 2;
            if (SendLength > 64)
            {
                Outbuf = new byte[SendLength];
            }
            for (int i = 0; i < SendLength; i++)
            {
                Outbuf[i] = byte.Parse(SendString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }

            LocalVariable.Var_Multi.HID_Receive_ACK = false;
            if (!Wifi_Var.useWifi)
            {
                _HID_API.HID_WriteData(StaticVar.lsMain_USBDevInfo[m_iSelectedDev], Outbuf, false);
                int iStartTimer = Environment.TickCount;    //current time          system time in milliseconds
                do
                {
                    if (LocalVariable.Var_Multi.HID_Receive_ACK)
                    {
                        break;
                    }
                    MyTool.Delay_us(10);    //0.01 ms
                }
                while (Environment.TickCount - iStartTimer < QueryDataTimeOut);
            }
            else
            {
                // Over WiFi, a command whose second byte is 0xA2 is not sent, leaving g_InBuffer
                // as reset.
                if (Outbuf[1] == 0xa2)
                {
                    return;
                }
                // With packetType 1, the packet is sent and the method returns at once without
                // raising m_bThreadListening or waiting.
                bool useMultiframe = Wifi_Var.packetType == 1 ? true : false;

                Wifi_Var.AsyncSend(Wifi_Var.packetType, ref Outbuf, SendLength);
                if (useMultiframe)
                    return;
                LocalVariable.VarThread_Multi.m_bThreadListening = true;
                int iStartTimer = Environment.TickCount;    //current time          system time in milliseconds
                do
                {
                    if (LocalVariable.Var_Multi.HID_Receive_ACK)
                    {
                        LocalVariable.VarThread_Multi.m_bThreadListening = false;
                        break;
                    }
                    MyTool.Delay_us(10);    //0.01 ms
                }
                while (Environment.TickCount - iStartTimer < 10000);
            }
       }
        /// <summary>
        /// Returns column 1 of the first row whose column 0 parses to Key, scanning until the first
        /// null row, or "" if none matches. A name that fails to parse becomes default(CMD_Type)
        /// and matches only when Key has that value.
        /// </summary>
        private string GetUSB_Interrupt_CDCFormat(string[,] AllScript, CMD_Type Key)
        {
            int AllLength = AllScript.GetLength(0);
            for (int i = 0; i < AllLength; i++)
            {
                object _object = AllScript.GetValue(i, 0);
                if (_object == null)    //No more data
                {
                    break;
                }
                CMD_Type eBlock0;
                Enum.TryParse(_object.ToString(), out eBlock0);
                if (eBlock0 == Key)
                {
                    return AllScript.GetValue(i, 1).ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// Validates the reply in g_InBuffer against the format, then runs the DECODE_Func entry
        /// for the current DECODE_TYPE with the derived report length. The uppercased format must
        /// contain ';'. Before it are ':'-separated fields, whose first two must look like
        /// "0X..,.."; after it is the sensor-report part. The checks apply only when byte 0 is 3;
        /// otherwise the length stays 64 and the decoder runs unchecked.
        /// </summary>
        private bool Analyze_Single_InterruptIn_Data(string strReadCMD)
        {
            string[] strNeedAnalysis = strReadCMD.ToUpper().Split(';');
            List<string> strSensorDataReportID = new List<string>(strNeedAnalysis[0].Split(':'));
            string[] strSensorReport = strNeedAnalysis[1].Split(':');
            int iFormat_SensorReportLength = 64;
            if (LocalVariable.Var_Multi.g_InBuffer[0] == 3)
            {
                // 0xAD in byte 1 marks a resend and counts as success without decoding.
                if (LocalVariable.Var_Multi.g_InBuffer[1] == 0xad)      //AD is resend
                {
                    return true;
                }

                if (strSensorDataReportID.Count < 2)
                {
                    return false;
                }
                Match InitialStart = Regex.Match(strSensorDataReportID[0], @"0X(.*),(.*)");
                if (!InitialStart.Success)
                {
                    return false;
                }
                // The first field is only checked for shape; only the second field's groups are
                // used below.
                InitialStart = Regex.Match(strSensorDataReportID[1], @"0X(.*),(.*)");
                if (!InitialStart.Success)
                {
                    return false;
                }

                int iCompare_Data_Mapping_CMD = 0;       //[AD:BC,XX]
                int iCompare_ReportLength_Index = 1;     //[AD,XX]
                int iCompare_RespondIndex = 2;           //[AD,BC,XX]
                // Group 2 of the second field is the decimal index of the length byte, and a
                // non-number makes it 0. With "0X40,2", g_InBuffer[2] must equal 0x40 (64), which
                // then becomes the report length.
                int.TryParse(InitialStart.Groups[iCompare_RespondIndex].ToString(), out iCompare_Data_Mapping_CMD);

                // A bootloader format takes its length from PacketSz instead. It is parsed
                // case-insensitively from the second comma field of the second ':' item after ';'.
                if (strSensorReport[0].Contains("I2C_BL") ||
                    strSensorReport[0].Contains("HID_BL"))          //BL (I2C use 128 bytes limitation) I2C_Trans,XXX or I2C_BL:XXX, 128
                {
                    PacketSz I2C_BL_Sz = (PacketSz)Enum.Parse(typeof(PacketSz), strSensorReport[1].Split(',')[1], true);
                    iFormat_SensorReportLength = (int)I2C_BL_Sz;
                }
                else                                //Others Sensor_Report_Length = 64
                {
                    iFormat_SensorReportLength = LocalVariable.Var_Multi.g_InBuffer[iCompare_Data_Mapping_CMD];
                    if (iFormat_SensorReportLength != Convert.ToUInt16((InitialStart.Groups[iCompare_ReportLength_Index].ToString()), 16))
                    {
                        return false;
                    }
                }

            }
            // Throws KeyNotFoundException when DECODE_TYPE has no entry, as before
            // AssignDECODE_Func is called. The decoder receives the format in its original case.
            return DECODE_Func[LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE].Invoke(iFormat_SensorReportLength, LocalVariable.Var_Multi.g_InBuffer, strReadCMD);
        }

        /// <summary>
        /// Sends one command without reading a reply, and empty text fails. Over HID it fails when
        /// no device is present or the write fails. Over WiFi, send errors are caught and written
        /// to the console, and the method still returns true.
        /// </summary>
        private bool USBSendCMD(string strData)
        {
            if (string.IsNullOrEmpty(strData))
            {
                return false;
            }

            byte[] Outbuf = new byte[64];

            string strData2 = strData.ToUpper().Replace("0X", "").Replace(" ", "").Replace(",", "");
            int len2 = strData2.Length / 2;
            if (len2 > 64)
            {
                Outbuf = new byte[len2];
            }
            for (int i = 0; i < len2; i++)
            {
                Outbuf[i] = byte.Parse(strData2.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }


            if (!Wifi_Var.useWifi)
            {
                
                // For a USB bridge sending 0xA3 at I2C clock setting 4 or above, the ACK flag is
                // cleared before writing and not waited on here. Below 4, the wait comes after the
                // write.
                if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
                {
                    if ((LocalVariable.BriSettings_Var.byI2CClock_CM >= 4) && (Outbuf[1] == 0xa3))     //  Only 0xA3 will change.
                    {
                        LocalVariable.Var_Multi.HID_Receive_ACK = false;
                    }
                }
                if (StaticVar.iNowDeviceCnts == 0)
                    return false;
                if (!_HID_API.HID_WriteData(StaticVar.lsMain_USBDevInfo[m_iSelectedDev], Outbuf, false))
                {
                    return false;
                }
                if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
                {
                    if ((LocalVariable.BriSettings_Var.byI2CClock_CM < 4) && (Outbuf[1] == 0xa3))     //  Only 0xA3 will change.
                    {
                        // Waits up to QueryDataTimeOut ms for the ACK, then leaves the flag set
                        // either way.
                        int iStartTimer = Environment.TickCount;
                        do
                        {
                            MyTool.Delay_us(10);                  //0.01 ms
                        }
                        while ((LocalVariable.Var_Multi.HID_Receive_ACK != true) && (Environment.TickCount - iStartTimer < QueryDataTimeOut));
                        LocalVariable.Var_Multi.HID_Receive_ACK = true;
                    }
                }
            }
            else
            {
                // Over WiFi, commands 0xF1, 0xF3, 0xF4 and 0xA1 are not sent and report success.
                if (Outbuf[1] == 0xf1 || Outbuf[1] == 0xF3 || Outbuf[1] == 0xf4)
                {//nothing to do
                    return true;
                }else if (Outbuf[1] == 0xa1)
                {
                    return true;
                }
             
                try
                {
                    if (Wifi_Var.packetType == 1)
                    {
                        if (Wifi_Var.AsyncSend(1, ref Outbuf, len2) < 0)
                            throw new OperationCanceledException("AsyncSend failed");
                    }
                    else
                    {
                        if (Wifi_Var.AsyncSend(0, ref Outbuf, len2) < 0)
                            throw new OperationCanceledException("AsyncSend failed");

                        // In single-frame mode, an 0xA3 command with byte 3 zero waits for an ack
                        // through ReceiveAck; any other command only raises m_bThreadListening.
                        if ((Outbuf[0] == 0x03) && (Outbuf[1] == 0xA3) && (Outbuf[3] == 0))   //0xA3 and SubCommand = 0x00
                        {
                            if (Wifi_Var.ReceiveAck() < 0)
                                throw new OperationCanceledException("Ack data is not received");
                        }
                        else
                            LocalVariable.VarThread_Multi.m_bThreadListening = true;
                    }
                }
               catch(Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
            return true;
        }
#endregion
#region wifi function

        /// <summary>
        /// Hands a WiFi-received buffer to the WiFi decoder for the current DECODE_TYPE. Types
        /// without a case, such as NEW_OPEN_HID or DEMOKIT_VERSION, return false.
        /// </summary>
        public bool Wifi_Decode_Data(ref byte[] InBuffer, string cmd)
        {
            bool RunResult = false;
            switch (LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE)
            {
                case enDECODE_TYPE.CDC_mutual:
                    RunResult = _DecodeMethod.Wifi_Decode_CDC_MutualRawData(ref InBuffer, cmd);
                    break;
                case enDECODE_TYPE.CDC_self:
                    RunResult = _DecodeMethod.Wifi_Decode_CDC_SelfRawData(ref InBuffer, cmd);
                    break;
                case enDECODE_TYPE.CDC_SHORT:
                    RunResult = _DecodeMethod.Wifi_Decode_CDC_ShortData(ref InBuffer, cmd);
                    break;
                case enDECODE_TYPE.CDC_key:
                    RunResult = _DecodeMethod.Wifi_Decode_CDC_KeyRawData(ref InBuffer, cmd);
                    break;
                case enDECODE_TYPE.CDC_pen:
                    RunResult = _DecodeMethod.Wifi_Decode_CDC_PenRawData(ref InBuffer, cmd);
                    break;
            }
            return RunResult;
        }
#endregion
        private HID_API _HID_API;
        /// <summary>
        /// The shared variables object holding g_InBuffer, the ACK and listening flags, the decode
        /// type and the frame buffers used throughout.
        /// </summary>
        private NotStaticVar LocalVariable;

        /// <summary>
        /// Looked up only by Analyze_Single_InterruptIn_Data(string); seeded by the constructor and
        /// filled by AssignDECODE_Func.
        /// </summary>
        private Dictionary<enDECODE_TYPE, Function> DECODE_Func;
        /// <summary>
        /// Must be assigned before AssignDECODE_Func and before any multi-packet or WiFi decode,
        /// since those calls go through it.
        /// </summary>
        public FuncDecode _DecodeMethod;
        /// <summary>
        /// Decoder signature: report length, reply buffer and format text, returning success.
        /// </summary>
        private delegate bool Function(int ReturnLength, byte[] g_InBuffer, string strReadCMD);
    }
}
