/*
 * Builds device commands as object lists, turns them into two-column script rows (a row kind name
 * and its text) and hands them to the PacketCore in m_DCS, then reads reply values back by name
 * from LocalVariable.Var_Multi. Every send goes through SendTP or SendBridge into the table form
 * of SrciptAction. Every read goes through QueryTP or QueryBridge into Query, which builds a Read
 * row followed by an InterruptIn format row and registers one variable name per reply byte.
 * SrciptAction joins a request row with the format row after it and passes each step to vbDecode,
 * stopping at the first failure. Waiting and listening use flags in LocalVariable:
 * Start_ListenInterrupt clears the ACK flag, and WaitAck later polls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonExt;
using ThirdPartyTools;

namespace FuncMethodCmd
{
    /// <summary>
    /// Builds the device commands (Command.TP_CMD_0X* and Bridge_CMD of MainCommand.cs) as script
    /// rows and runs them through the PacketCore of the device. FuncMethod_V3 and FuncMethod_V6
    /// override the builders whose byte layout differs per protocol.
    /// Wire layout of a TP command: [report 0x03, 0xA3, write length, read length, cmd, data...];
    /// a bridge command: [report 0x03, bridge cmd, data...]. Replies carry the command echo at
    /// byte 2 and their data from byte 4.
    /// </summary>
    public class MethodClass
    {
        /// <summary>
        /// Shared variable store. Row text is built through Var_Multi, reply values are fetched
        /// from it by name, and the listening flags and ACK state live in it.
        /// </summary>
        public NotStaticVar LocalVariable;
        /// <summary>
        /// Every built step runs through this object, either in vbDecode or in RunScript.
        /// </summary>
        protected CyveNex.PacketCore m_DCS;
        protected DEV_INTERFACE_TYPE m_DevType;
        /// <summary>
        /// Used only for the millisecond waits in WaitAck and Set_Delay_ms.
        /// </summary>
        protected DynamicTool MyTool = new DynamicTool();

        /// <summary>
        /// Reply bytes start here, after report ID, header, command echo and length.
        /// </summary>
        protected const int REPLY_DATA_START = 4;

        /// <summary>
        /// Stores the PacketCore, the interface type and the variable store given by the caller.
        /// Nothing is sent here.
        /// </summary>
        public MethodClass(CyveNex.PacketCore _In_DCS, DEV_INTERFACE_TYPE _DEV_INTERFACE_TYPE, ref NotStaticVar _LocalVariable)
        {
            m_DCS = _In_DCS;
            m_DevType = _DEV_INTERFACE_TYPE;
            LocalVariable = _LocalVariable;
        }

        /// <summary>
        /// Gives callers the same PacketCore this instance sends through.
        /// </summary>
        public CyveNex.PacketCore getDCS()
        {
            return m_DCS;
        }

        #region Script
        /// <summary>
        /// Coarse kinds that decide how SrciptAction groups rows. Send rows start a step; Format
        /// and MultiFormat rows only count as the reply part of the row before them.
        /// </summary>
        private enum RowKind { Send, Format, Delay, Wait, Feature, MultiFormat }

        /// <summary>
        /// The flows name their script rows with many CMD_Type names; each falls in one of the
        /// kinds PacketCore runs. A send row followed by a format row becomes a read.
        /// </summary>
        private static RowKind KindOf(string strName)
        {
            CMD_Type _type;
            // A name that CMD_Type does not know is treated as a plain send instead of failing.
            if (!Enum.TryParse(strName, out _type))
                return RowKind.Send;
            // Every type not listed below, Read and Send included, falls to the default and is
            // handled as a request row.
            switch (_type)
            {
                case CMD_Type.InterruptIn:
                case CMD_Type.LongPkt:
                    return RowKind.Format;
                case CMD_Type.Sleep:
                    return RowKind.Delay;
                case CMD_Type.WaitINT_Even_STR:
                case CMD_Type.WAIT_INT:
                case CMD_Type.WAIT_ACK:
                case CMD_Type.script_WaitQuery:
                    return RowKind.Wait;
                case CMD_Type.ReadFeature:
                    return RowKind.Feature;
                case CMD_Type.MultiInterruptIn:
                    return RowKind.MultiFormat;
                default:
                    return RowKind.Send;
            }
        }

        /// <summary>
        /// Runs the first no rows of a script table, one step (a row, or a row and its format row)
        /// at a time. Stops at the first failing step.
        /// </summary>
        public bool SrciptAction(int no, string[,] lineText)
        {
            for (int i = 0; i < no; i++)
            {
                // Column 0 holds the row kind name. Column 1 holds its text: command bytes, a
                // reply format, or a number for delay and wait rows.
                string strName = lineText[i, 0];
                string strText = lineText[i, 1];
                // Rows with no name are gaps and are passed over, so no is a row limit, not a
                // count of filled rows.
                if (string.IsNullOrEmpty(strName))
                    continue;
                RowKind kind = KindOf(strName);
                // Looks one row ahead so a request can be joined with its format row. At the last
                // row, or before an unnamed row, the lookahead counts as a send and the request
                // goes out alone.
                RowKind next = (i + 1 < no && !string.IsNullOrEmpty(lineText[i + 1, 0])) ? KindOf(lineText[i + 1, 0]) : RowKind.Send;
                // A step holds at most two rows (request plus format), so the third slot stays
                // empty. iStep tells vbDecode how many rows are filled.
                string[,] step = new string[3, 2];
                int iStep = 0;
                switch (kind)
                {
                    case RowKind.Delay:
                        step[iStep, 0] = CMD_Type.Sleep.ToString();
                        step[iStep++, 1] = strText;
                        break;
                    // Wait rows are not passed to PacketCore; they poll the ACK flag here. Text
                    // that is not a number leaves iTimeout at 0, and WaitAck(0) returns false at
                    // once, which ends the script.
                    case RowKind.Wait:
                        int iTimeout;
                        int.TryParse(strText, out iTimeout);
                        if (!WaitAck(iTimeout))
                            return false;
                        continue;
                    case RowKind.Feature:
                        step[iStep, 0] = CMD_Type.ReadFeature.ToString();
                        step[iStep++, 1] = strText;
                        break;
                    // A format row only reaches here without a request before it, because a paired
                    // format row is consumed by the i++ further down.
                    case RowKind.Format:
                    case RowKind.MultiFormat:
                        // A format row without a request before it has nothing to analyse.
                        continue;
                    default:
                        // Example: rows [Send, "0x03,0xA3,..."] and [InterruptIn,
                        // "0x03,0:0x40,2;..."] become one step, [Read, bytes] then [InterruptIn,
                        // format]. LongPkt also counts as Format, but the step always names the
                        // reply row InterruptIn.
                        if (next == RowKind.Format)
                        {
                            step[iStep, 0] = CMD_Type.Read.ToString();
                            step[iStep++, 1] = strText;
                            step[iStep, 0] = CMD_Type.InterruptIn.ToString();
                            step[iStep++, 1] = lineText[i + 1, 1];
                            // Skips the format row already taken into this step so the outer loop
                            // does not handle it again.
                            i++;
                        }
                        else if (next == RowKind.MultiFormat)
                        {
                            // A MultiFormat row after the request turns the pair into SendMulti
                            // plus MultiInterruptIn.
                            step[iStep, 0] = CMD_Type.SendMulti.ToString();
                            step[iStep++, 1] = strText;
                            step[iStep, 0] = CMD_Type.MultiInterruptIn.ToString();
                            step[iStep++, 1] = lineText[i + 1, 1];
                            i++;
                        }
                        else
                        {
                            // The row's own name is replaced by Send, so any kind that falls to
                            // the default goes out as a plain send.
                            step[iStep, 0] = CMD_Type.Send.ToString();
                            step[iStep++, 1] = strText;
                        }
                        break;
                }
                // A false result from vbDecode ends the run, and no later row is sent.
                if (!m_DCS.vbDecode(iStep, step))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// List form of a script. Rows whose value is text run as in the table form; a read whose
        /// format is a QUERY_RES_FORMAT runs through PacketCore.RunScript. The list is cleared once
        /// every step has run.
        /// </summary>
        public bool SrciptAction(ref List<KeyValuePair<CMD_Type, dynamic>> Script_Cmd_List)
        {
            // Count is read on every pass, and pairs are consumed by i++, so each list entry is
            // handled once.
            for (int i = 0; i < Script_Cmd_List.Count; i++)
            {
                KeyValuePair<CMD_Type, dynamic> pair = Script_Cmd_List[i];
                object value = pair.Value;
                bool bHasNext = i + 1 < Script_Cmd_List.Count;
                // nextValue is null when there is no next entry. The is-checks below are false on
                // null, so Script_Cmd_List[i + 1] is never read past the end.
                object nextValue = bHasNext ? (object)Script_Cmd_List[i + 1].Value : null;
                // A typed reply format cannot go through the text table. Request and format are
                // passed together as a two-entry list to RunScript, with the request turned into
                // text.
                if (nextValue is QUERY_RES_FORMAT && KindOf(Script_Cmd_List[i + 1].Key.ToString()) == RowKind.Format)
                {
                    List<KeyValuePair<CMD_Type, object>> lsStep = new List<KeyValuePair<CMD_Type, object>>();
                    lsStep.Add(new KeyValuePair<CMD_Type, object>(CMD_Type.Read, value.ToString()));
                    lsStep.Add(new KeyValuePair<CMD_Type, object>(CMD_Type.InterruptIn, nextValue));
                    if (!m_DCS.RunScript(ref lsStep))
                        return false;
                    i++;
                    continue;
                }
                // Any other entry is rebuilt as a one- or two-row text table and run by the table
                // overload.
                string[,] table = new string[3, 2];
                table[0, 0] = pair.Key.ToString();
                // A nested table has no single text value, so its row text stays null here and the
                // table is run further down instead.
                table[0, 1] = (value is string[,]) ? null : Convert.ToString(value);
                int no = 1;
                // Only a string or int value in the next entry can be the text of a format row; a
                // QUERY_RES_FORMAT was already handled above.
                if (bHasNext && (nextValue is string || nextValue is int))
                {
                    RowKind nextKind = KindOf(Script_Cmd_List[i + 1].Key.ToString());
                    if (nextKind == RowKind.Format || nextKind == RowKind.MultiFormat)
                    {
                        table[1, 0] = Script_Cmd_List[i + 1].Key.ToString();
                        table[1, 1] = Convert.ToString(nextValue);
                        no = 2;
                        i++;
                    }
                }
                // A string[,] value is a whole script whose rows run up to the first row with a
                // null name. For example, a 5-row table whose row 3 name is null runs rows 0 to 2.
                if (value is string[,])
                {
                    string[,] inner = (string[,])value;
                    int iInner = 0;
                    while (iInner < inner.GetLength(0) && inner[iInner, 0] != null)
                        iInner++;
                    if (!SrciptAction(iInner, inner))
                        return false;
                    continue;
                }
                if (!SrciptAction(no, table))
                    return false;
            }
            // Reached only when every step passed; on a failure the list keeps all its entries.
            Script_Cmd_List.Clear();
            return true;
        }

        /// <summary>
        /// Waits for the ACK flag set by the receive thread, up to iTimeout_ms.
        /// </summary>
        protected bool WaitAck(int iTimeout_ms)
        {
            // Elapsed time is the TickCount difference in milliseconds, checked against the limit
            // before each poll.
            int iStartTimer = Environment.TickCount;
            while (Environment.TickCount - iStartTimer < iTimeout_ms)
            {
                // The flag is polled every millisecond. Start_ListenInterrupt clears it, so a true
                // value here was set after listening began.
                if (LocalVariable.Var_Multi.HID_Receive_ACK)
                    return true;
                MyTool.Delay_ms(1);
            }
            return false;
        }

        /// <summary>
        /// Reply format of a read: "0x{report},0:0x{cmd},2;" checks the command echo at byte 2,
        /// then each name takes one reply byte from byte 4 on ("NAME,4:NAME,5:"). iType 0 gives
        /// the report ID in oCmd and the command in iLength; otherwise oCmd is the command.
        /// </summary>
        public string ReturnDataFormat(int iType, object oCmd, object oLength, params object[] names)
        {
            // Replies come on report 0x03 unless iType 0 names another report.
            int iReport = 0x03;
            int iCmd = Convert.ToInt32(oCmd);
            if (iType == 0)
            {
                iReport = Convert.ToInt32(oCmd);
                iCmd = Convert.ToInt32(oLength);
            }
            // Example: ReturnDataFormat(2, 0x40, 2, "V0", "V1") gives "0x03,0:0x40,2;V0,4:V1,5:".
            // The first part checks the report and the command echo; each name then takes the next
            // byte from REPLY_DATA_START.
            string strFormat = string.Format("0x{0:X2},0:0x{1:X2},2;", iReport, iCmd);
            for (int i = 0; i < names.Length; i++)
                strFormat += string.Format("{0},{1}:", names[i], REPLY_DATA_START + i);
            return strFormat;
        }

        /// <summary>
        /// "Name,Index" entries for the members of enumType whose name starts with strName
        /// (e.g. "Core_Ver" gives Core_Ver0..), or for all members when strName is "ALL", or from
        /// the member of that value when strName is a number. iCount limits the entries (0 = all);
        /// the indexes run from iStart. Entries are joined by ':'.
        /// </summary>
        public string BackData_Format(Type enumType, string strName, int iStart, int iCount = 0)
        {
            // Example: for members A0, A1, A2, strName "A", iStart 4 and iCount 2, the result is
            // "A0,4:A1,5".
            List<string> lsNames = new List<string>();
            // Enum.GetNames orders names by underlying value, so a number in strName skips that
            // many names from the lowest value up.
            string[] arrNames = Enum.GetNames(enumType);
            int iFrom;
            // "ALL" matches in any letter case. Other text is a prefix, and a member counts only
            // when the character right after the prefix is a digit, so a longer name that
            // continues with a letter is left out.
            if (string.Equals(strName, "ALL", StringComparison.OrdinalIgnoreCase))
                lsNames.AddRange(arrNames);
            else if (int.TryParse(strName, out iFrom))
                lsNames.AddRange(arrNames.Skip(iFrom));
            else
                lsNames.AddRange(arrNames.Where(x => x.StartsWith(strName) && x.Length > strName.Length && char.IsDigit(x[strName.Length])));
            // With no match, the text itself becomes the single name, so the format still has one
            // entry.
            if (lsNames.Count == 0)
                lsNames.Add(strName);
            // iCount is applied after matching; 0 or less keeps every match.
            if (iCount > 0)
                lsNames = lsNames.Take(iCount).ToList();
            // Each name is registered with AddVab before the format text is handed back.
            for (int i = 0; i < lsNames.Count; i++)
                LocalVariable.Var_Multi.AddVab(lsNames[i]);
            // Indexes run iStart, iStart + 1 and so on, in list order.
            return string.Join(":", lsNames.Select((x, i) => string.Format("{0},{1}", x, iStart + i)).ToArray());
        }

        /// <summary>
        /// Same entry text as the enum overload, for a given list of names. For example, {"X", "Y"}
        /// from 4 gives "X,4:Y,5".
        /// </summary>
        public string BackData_Format(string[] names, int iStart)
        {
            for (int i = 0; i < names.Length; i++)
                LocalVariable.Var_Multi.AddVab(names[i]);
            return string.Join(":", names.Select((x, i) => string.Format("{0},{1}", x, iStart + i)).ToArray());
        }

        /// <summary>
        /// Sends one TP command: [0x03, 0xA3, write length, 0, cmd, data...].
        /// </summary>
        protected bool SendTP(object cmd, params object[] data)
        {
            // The header is report, 0xA3, write length (command byte plus data count) and read
            // length 0, because nothing is read back. For example, SendTP(cmd, 0x55, 0xAA, 3)
            // sends write length 4.
            List<object> lsCmd = new List<object>() { REPORT_ID._0X03, Head_0XA.IC_0xA3, 1 + DataLength(data), 0, cmd };
            lsCmd.AddRange(data);
            string[,] lineText = new string[2, 2];
            lineText[0, 0] = CMD_Type.Send.ToString();
            // SendCMD_Format turns the object list into row text. Only one row is filled, and
            // SrciptAction(1, …) runs it alone.
            lineText[0, 1] = LocalVariable.Var_Multi.SendCMD_Format(lsCmd.ToArray());
            return SrciptAction(1, lineText);
        }

        /// <summary>
        /// Sends one bridge command: [0x03, bridge cmd, data...].
        /// </summary>
        protected bool SendBridge(Command.Bridge_CMD cmd, params object[] data)
        {
            // Bridge commands carry no length bytes; the bridge code follows the report ID
            // directly.
            List<object> lsCmd = new List<object>() { REPORT_ID._0X03, cmd };
            lsCmd.AddRange(data);
            string[,] lineText = new string[2, 2];
            lineText[0, 0] = CMD_Type.Send.ToString();
            lineText[0, 1] = LocalVariable.Var_Multi.SendCMD_Format(lsCmd.ToArray());
            return SrciptAction(1, lineText);
        }

        private static int DataLength(object[] data)
        {
            // Arrays count by element and any other value counts as one byte, so an int[] of 6
            // adds 6 and a string adds 1.
            int iLen = 0;
            foreach (object obj in data)
            {
                if (obj is int[])
                    iLen += ((int[])obj).Length;
                else if (obj is byte[])
                    iLen += ((byte[])obj).Length;
                else
                    iLen++;
            }
            return iLen;
        }

        /// <summary>
        /// Asks a TP command for iReadLen reply bytes and returns them, named after the enumType
        /// members that start with strName.
        /// </summary>
        protected bool QueryTP(int iCmd, int iReadLen, Type enumType, string strName, out byte[] returnData, params object[] data)
        {
            // Same header as SendTP, but the read length is iReadLen, asking the device for that
            // many reply bytes.
            List<object> lsCmd = new List<object>() { REPORT_ID._0X03, Head_0XA.IC_0xA3, 1 + DataLength(data), iReadLen, iCmd };
            lsCmd.AddRange(data);
            return Query(lsCmd.ToArray(), iCmd, iReadLen, enumType, strName, out returnData);
        }

        /// <summary>
        /// Asks a bridge command for iReadLen reply bytes.
        /// </summary>
        protected bool QueryBridge(Command.Bridge_CMD cmd, int iReadLen, Type enumType, string strName, out byte[] returnData, params object[] data)
        {
            List<object> lsCmd = new List<object>() { REPORT_ID._0X03, cmd };
            lsCmd.AddRange(data);
            // The bridge code is also the echo that the reply format checks at byte 2.
            return Query(lsCmd.ToArray(), (int)cmd, iReadLen, enumType, strName, out returnData);
        }

        private bool Query(object[] aryCmd, int iCmd, int iReadLen, Type enumType, string strName, out byte[] returnData)
        {
            // Names come from the enumType members, cut to iReadLen, when a type is given. Without
            // a type they are numbered: strName "PinStatus" with length 2 gives PinStatus0 and
            // PinStatus1.
            string[] names;
            if (enumType != null)
                names = BackData_Format(enumType, strName, REPLY_DATA_START, iReadLen).Split(':').Select(x => x.Split(',')[0]).ToArray();
            else
                names = Enumerable.Range(0, iReadLen).Select(x => string.Format("{0}{1}", strName, x)).ToArray();
            string[,] lineText = new string[3, 2];
            lineText[0, 0] = CMD_Type.Read.ToString();
            lineText[0, 1] = LocalVariable.Var_Multi.SendCMD_Format(aryCmd);
            // The format row comes straight after the read row, so SrciptAction joins the two into
            // one step.
            lineText[1, 0] = CMD_Type.InterruptIn.ToString();
            // iType 2 keeps report 0x03 and uses iCmd as the echo checked at byte 2.
            lineText[1, 1] = ReturnDataFormat(2, iCmd, iReadLen, names);
            // Every name is registered before the read runs.
            foreach (string name in names)
                LocalVariable.Var_Multi.AddVab(name);
            // The decode type is set before the read runs, not after it.
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DEMOKIT_VERSION;
            bool bResult = SrciptAction(2, lineText);
            // returnData has one entry per name and is filled even when the read failed. The
            // returned bool is what reports success.
            returnData = names.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            return bResult;
        }

        /// <summary>
        /// Blocks the calling thread for iDelay ms and always reports success, so it can stand in a
        /// chain of bool results.
        /// </summary>
        public bool Set_Delay_ms(int iDelay)
        {
            MyTool.Delay_ms(iDelay);
            return true;
        }
        #endregion

        #region Interface / listening
        /// <summary>
        /// The interface kind is judged by the Desc text of the enum value, not by its numeric
        /// value.
        /// </summary>
        public bool isI2C(DEV_INTERFACE_TYPE devType)
        {
            return devType.Desc() == "I2C";
        }

        public bool isHID(DEV_INTERFACE_TYPE devType)
        {
            return devType.Desc() == "HID";
        }

        /// <summary>
        /// Tells the receive thread which kind of interrupt-in data now comes and starts listening.
        /// </summary>
        public bool Start_ListenInterrupt(enInt_InDataType DataType)
        {
            // The data type is set and ACK cleared before decoding is turned on, so WaitAck only
            // sees an ACK that arrives after this call.
            LocalVariable.Var_Multi.m_Int_InDataType = DataType;
            LocalVariable.Var_Multi.HID_Receive_ACK = false;
            LocalVariable.VarThread_Multi.m_bThreadListening = true;
            // The receive thread hands the reports to the decoder of DataType while this is on.
            LocalVariable.Var_Multi.bThreadDecodeData_En = true;
            return true;
        }

        public void Stop_ListenInterrupt()
        {
            // Stops in the reverse order of starting: decoding off first, then listening, then the
            // data type back to OTHER_MODE.
            LocalVariable.Var_Multi.bThreadDecodeData_En = false;
            LocalVariable.VarThread_Multi.m_bThreadListening = false;
            LocalVariable.Var_Multi.m_Int_InDataType = enInt_InDataType.OTHER_MODE;
        }

        /// <summary>
        /// Bridge ACK mode: with it on, the bridge answers each TP command with an ACK packet.
        /// </summary>
        public bool Switch_AckMode(bool b_En)
        {
            // The switch value goes as the single data byte after bridge code F4.
            return SendBridge(Command.Bridge_CMD.Set_BridgeAckMode_F4, b_En ? Command._SWITCH.En : Command._SWITCH.Dis);
        }

        public bool vfSetAckMode_Dis()
        {
            return Switch_AckMode(false);
        }
        #endregion

        #region Mode
        public bool SetEngineerMode(Command._SWITCH _Enable, GPIO_PIN_TYPE _INT_Type = default(GPIO_PIN_TYPE))
        {
            // Sends the switch and the INT pin type as two data bytes. The pin type defaults to
            // the enum's zero value.
            return SendBridge(Command.Bridge_CMD.Set_EngineerMode_F1, _Enable, _INT_Type);
        }

        public bool SetTestMode(Command._SWITCH _Enable)
        {
            return SendBridge(Command.Bridge_CMD.Set_TestMode_F2, _Enable);
        }

        public bool Set_ProtocolMode(VendorMode _Mode)
        {
            return SendTP(Command.TP_CMD_0XF.Set_ProtocolMode, _Mode);
        }

        public bool SetSoftReset()
        {
            return SendTP(Command.TP_CMD_0X6.Set_SWReset_60);
        }

        public virtual bool Set_FW_TuningMode_Cmd(byte Mode, CMD_Type _CMD_Type)
        {
            // Data bytes 0x55, 0xAA and the mode, which makes write length 4 with the command
            // byte.
            return SendTP(Command.TP_CMD_0X6.R_W_FWSupportMode_68, 0x55, 0xAA, Mode);
        }

        /// <summary>
        /// Reads the FW mode (0x68) back and compares it with the mode just set.
        /// </summary>
        public bool Check_FW_TuningMode_Status(byte Mode)
        {
            byte[] returnData;
            // A failed read returns false before any compare, so false means either a failed read
            // or a different mode.
            if (!QueryTP((int)Command.TP_CMD_0X6.R_W_FWSupportMode_68, 1, null, "FWSupportModes", out returnData))
                return false;
            return returnData[0] == Mode;
        }

        public bool Get_FWSupportModes(out int[] arrSupportMode)
        {
            byte[] returnData;
            // Reply: current mode, count of modes, current mode number.
            bool bResult = QueryTP((int)Command.TP_CMD_0X6.R_W_FWSupportMode_68, 3, null, "FWSupportModes", out returnData);
            // Each of the three reply bytes is widened to int.
            arrSupportMode = returnData.Select(x => (int)x).ToArray();
            return bResult;
        }

        public bool Get_FWSupportModes(out string[] arrSupportMode)
        {
            int[] arrMode;
            bool bResult = Get_FWSupportModes(out arrMode);
            // Each mode is shown as two uppercase hex digits; for example, 90 gives "5A".
            arrSupportMode = arrMode.Select(x => string.Format("{0:X2}", x)).ToArray();
            return bResult;
        }

        /// <summary>
        /// Current FW mode (0xC0): AP 0x5A, BL 0x55.
        /// </summary>
        public bool Get_FWMode_Check(out int ReturnData)
        {
            byte[] returnData;
            // "ALL" with length 1 names the first enum_STATUS member for the single reply byte.
            bool bResult = QueryTP((int)Command.TP_CMD_0XC.Get_CheckMode_C0, 1, typeof(Command.enum_STATUS), "ALL", out returnData);
            ReturnData = returnData[0];
            return bResult;
        }

        public bool Get_Multi_FWMode_Check(int iIC_Counts, out byte[] ReturnData)
        {
            // The reply length grows with the IC count, one byte plus two per IC; 2 ICs read 5
            // bytes.
            return QueryTP((int)Command.TP_CMD_0XC.Get_CheckMode_C0, 1 + 2 * iIC_Counts, typeof(Command.enum_STATUS), "ALL", out ReturnData);
        }

        public bool Get_FWMode_Check_DualUSB(out int ReturnData)
        {
            return Get_FWMode_Check(out ReturnData);
        }

        public bool Get_BusyFlag(out int busy_status)
        {
            byte[] returnData;
            // Reads 12 status bytes and picks the one at the index given by SystemBusy's value,
            // which must be below 12.
            bool bResult = QueryTP((int)Command.TP_CMD_0XC.Get_CheckMode_C0, 12, typeof(Command.enum_STATUS), "ALL", out returnData);
            busy_status = returnData[(int)Command.enum_STATUS.SystemBusy];
            return bResult;
        }

        public void Set_FW_Mode_DualUSB(FW_MODE SelectMode)
        {
            // Any FW_MODE other than AP_MODE selects the BL command; the send result is not passed
            // back.
            SendTP(SelectMode == FW_MODE.AP_MODE ? Command.TP_CMD_0XC.Set_AP_Mode_C1 : Command.TP_CMD_0XC.Set_BL_Mode_C2);
        }

        public void ResetByEn_DualUSB()
        {
            // Asserts the reset pin, holds it for 10 ms, then releases it; this order makes the
            // pulse.
            SetBridge_Reset_Pin_Status(Command._SWITCH.En);
            Set_Delay_ms(10);
            SetBridge_Reset_Pin_Status(Command._SWITCH.Dis);
        }
        #endregion

        #region Version
        public bool Get_FirmwareVersion(out byte[] ReturnValue)
        {
            // The enum_VERSION prefix names the eight reply bytes.
            return QueryTP((int)Command.TP_CMD_0X4.Get_FirmwareVersion_40, 8, typeof(Command.enum_VERSION), "Firmware_Ver", out ReturnValue);
        }

        public bool Get_FirmwareVersion_DualUSB(out byte[] ReturnValue)
        {
            return QueryTP((int)Command.TP_CMD_0X4.Get_FirmwareVersion_DualUSB, 8, typeof(Command.enum_VERSION), "Firmware_Ver", out ReturnValue);
        }

        public bool Get_ProtocolVersion(out byte[] ReturnValue)
        {
            return QueryTP((int)Command.TP_CMD_0X4.Get_ProtocolVersion_42, 3, typeof(Command.enum_VERSION), "Protocol_Ver", out ReturnValue);
        }

        public virtual bool Get_CoreVersion(out byte[] ReturnValue)
        {
            return QueryTP((int)Command.TP_CMD_0X4.Get_CorelVersion_43, 8, typeof(Command.enum_VERSION), "Core_Ver", out ReturnValue);
        }

        public bool Get_TuningVersion(out byte[] ReturnValue)
        {
            return QueryTP((int)Command.TP_CMD_0X4.Get_TuningVersion_44, 4, typeof(Command.enum_VERSION), "Tuning_Ver", out ReturnValue);
        }

        public bool Get_KernelVersion(FW_MODE NowDeviceFW_Mode, out byte[] ReturnValue)
        {
            return QueryTP((int)Command.TP_CMD_0X6.Get_MCU_KernelVersion_61, 6, typeof(Command.enum_VERSION), "MCU_Kernel_Ver", out ReturnValue);
        }

        /// <summary>
        /// Kernel information (0x62): kernel version, product ID, memory map and module name.
        /// </summary>
        public bool Get_KernelInfo(out byte[] ReturnValue)
        {
            // The reply length is the value distance from MCU_Kernel_Ver0 up to Protocol_Ver0.
            // Passing MCU_Kernel_Ver0's value as text makes BackData_Format skip that many names
            // before naming the bytes.
            int iLen = (int)Command.enum_VERSION.Protocol_Ver0 - (int)Command.enum_VERSION.MCU_Kernel_Ver0;
            return QueryTP((int)Command.TP_CMD_0X6.Get_MCU_KernelInfo_62, iLen, typeof(Command.enum_VERSION), ((int)Command.enum_VERSION.MCU_Kernel_Ver0).ToString(), out ReturnValue);
        }

        public bool Get_BridgeVersion(out byte[] ReturnValue)
        {
            return QueryBridge(Command.Bridge_CMD.Get_Bridge_Version_02, 4, typeof(Command.enum_VERSION), "BrgVer", out ReturnValue);
        }

        public bool Get_BridgeCurrent(out int Current)
        {
            byte[] returnData;
            bool bResult = QueryBridge(Command.Bridge_CMD.Key_I2C_Current_0C, 4, null, "GetCurrent", out returnData);
            // Four reply bytes, low byte first: 0x10, 0x27, 0x00, 0x00 gives 10000.
            Current = returnData[0] | (returnData[1] << 8) | (returnData[2] << 16) | (returnData[3] << 24);
            return bResult;
        }

        public virtual bool Get_TPSensor(FW_MODE fwMode, Version protoVer, out byte[] returnData)
        {
            return QueryTP((int)Command.TP_CMD_0X2.Get_TPSensor_ID_27, 3, typeof(Command.enum_VERSION), "TP_SensorID", out returnData);
        }

        public virtual bool Get_ChromeInfo(FW_MODE fwMode, Version protoVer, out byte[] returnData)
        {
            return QueryTP((int)Command.TP_CMD_0X4.Get_ChromeInfo, 4, typeof(Command.enum_VERSION), "Chrome_Info", out returnData);
        }

        public virtual bool Get_HID_Info(FW_MODE fwMode, Version protoVer, out byte[] returnData)
        {
            return QueryTP((int)Command.TP_CMD_0X4.Get_PID, 6, typeof(Command.enum_VERSION), "HID_INFO", out returnData);
        }

        public virtual bool Get_ICProductionInfo(FW_MODE fwMode, Version protoVer, out byte[] returnData)
        {
            return QueryTP((int)Command.TP_CMD_0X4.Get_ICProductionInfo, 8, typeof(Command.enum_VERSION), "IC_ProductionInfo", out returnData);
        }

        /// <summary>
        /// EDIDs of the monitors in use (the panel under test is one of them).
        /// </summary>
        public void Get_UsingMonitorEDID(ref List<byte[]> lsUsingMonitorEDID)
        {
            // Replaces whatever list the caller passed, then adds one entry per screen whose
            // Edid_Data is not null.
            lsUsingMonitorEDID = new List<byte[]>();
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                EDID _EDID = new EDID();
                _EDID.LoadEDID(screen.DeviceName);
                if (_EDID.Edid_Data != null)
                    lsUsingMonitorEDID.Add(_EDID.Edid_Data);
            }
        }
        #endregion

        #region CRC / checksum
        private string StatusHex(byte[] data)
        {
            // Two uppercase hex digits per byte, with no separators.
            return string.Join("", data.Select(x => string.Format("{0:X2}", x)).ToArray());
        }

        public bool Get_Checksum_C7(out string returnStrData)
        {
            // Reads with no wait before the query.
            return Get_Checksum_C7(0, out returnStrData);
        }

        /// <summary>
        /// Verify code (0xC7); reply bytes 5 to 8 hold it (high byte first in the text).
        /// </summary>
        public bool Get_Checksum_C7(int iDelay, out string returnStrData)
        {
            byte[] returnData;
            Set_Delay_ms(iDelay);
            bool bResult = QueryTP((int)Command.TP_CMD_0XC.Get_Verify_Code_C7, 4, typeof(Command.enum_STATUS), "GetCheckSum_B", out returnData);
            // Reply bytes are reversed before printing: 0x78, 0x56, 0x34, 0x12 gives "12345678".
            returnStrData = StatusHex(Enumerable.Reverse(returnData).ToArray());
            return bResult;
        }

        public bool Get_AP_CRC_C7(int iIC_Counts, out string strReturnData)
        {
            byte[] returnData;
            // Reads two bytes per IC, and at least two bytes even for a count of 0.
            bool bResult = QueryTP((int)Command.TP_CMD_0XC.Get_Verify_Code_C7, 2 * Math.Max(1, iIC_Counts), typeof(Command.enum_STATUS), "GetCRC16_", out returnData);
            // Each pair prints high byte first, so 0x34, 0x12 gives "1234"; pairs are joined by
            // commas.
            strReturnData = string.Join(",", Enumerable.Range(0, returnData.Length / 2).Select(i => string.Format("{0:X2}{1:X2}", returnData[2 * i + 1], returnData[2 * i])).ToArray());
            return bResult;
        }

        public bool Read_DualUSB_Checksum_C7(int iDelay, out string returnData)
        {
            return Get_Checksum_C7(iDelay, out returnData);
        }

        public bool Get_Checksum_CA(out string strReturnData)
        {
            byte[] returnData;
            bool bResult = QueryTP((int)Command.TP_CMD_0XC.Get_Data_ChkSum_CA, 4, typeof(Command.enum_STATUS), "GetCheckSum_B", out returnData);
            // Same byte order as the C7 text.
            strReturnData = StatusHex(Enumerable.Reverse(returnData).ToArray());
            return bResult;
        }

        public virtual bool Get_RangeCRC16_CD(uint iStartAddress, uint iEndAddress)
        {
            // Start and end addresses go as three bytes each, low byte first. 0x012345 gives 0x45,
            // 0x23, 0x01, and bits above 23 are dropped.
            return SendTP(Command.TP_CMD_0XC.Get_RangeCRC16_CD, (int)(iStartAddress & 0xFF), (int)((iStartAddress >> 8) & 0xFF), (int)((iStartAddress >> 16) & 0xFF), (int)(iEndAddress & 0xFF), (int)((iEndAddress >> 8) & 0xFF), (int)((iEndAddress >> 16) & 0xFF));
        }

        public virtual bool Get_RangeSHA256_CD(uint iStartAddress, uint iEndAddress)
        {
            // A leading data byte 2 comes before the same six address bytes used by the CRC16
            // form.
            return SendTP(Command.TP_CMD_0XC.Get_RangeCRC16_CD, 2, (int)(iStartAddress & 0xFF), (int)((iStartAddress >> 8) & 0xFF), (int)((iStartAddress >> 16) & 0xFF), (int)(iEndAddress & 0xFF), (int)((iEndAddress >> 8) & 0xFF), (int)((iEndAddress >> 16) & 0xFF));
        }

        /// <summary>
        /// Reads the CRC16 the range command (0xCD) left, low byte first.
        /// </summary>
        public uint Get_CRC16_CD()
        {
            byte[] returnData;
            QueryTP((int)Command.TP_CMD_0XC.Get_RangeCRC16_CD, 2, null, "GetCRC16_", out returnData);
            // Two bytes, low byte first: 0x34, 0x12 gives 0x1234.
            return (uint)(returnData[0] | (returnData[1] << 8));
        }

        /// <summary>
        /// Reads the 32-byte SHA-256 the range command left, as hex text.
        /// </summary>
        public string Get_SHA256_CD()
        {
            byte[] returnData;
            QueryTP((int)Command.TP_CMD_0XC.Get_RangeCRC16_CD, 32, null, "SHA256_", out returnData);
            // The 32 bytes are printed in reply order as 64 hex digits.
            return StatusHex(returnData);
        }

        public bool Get_TuningCRC(out int[] CrcBytes)
        {
            byte[] returnData;
            // Sends data byte 0x02 with 0x65, so write length is 2, and reads two bytes back.
            bool bResult = QueryTP((int)Command.TP_CMD_0X6.R_W_Parameter_65, 2, null, "TuningCRC", out returnData, 0x02);
            CrcBytes = returnData.Select(x => (int)x).ToArray();
            return bResult;
        }

        public bool Get_TuningCRC_6502(ref int iCRC)
        {
            int[] CrcBytes;
            bool bResult = Get_TuningCRC(out CrcBytes);
            // Low byte first, as in Get_CRC16_CD.
            iCRC = CrcBytes[0] | (CrcBytes[1] << 8);
            return bResult;
        }

        public bool Get_CDC_Resolution(out int[] ReturnData)
        {
            byte[] returnData;
            bool bResult = QueryTP((int)Command.TP_CMD_0X2.Get_CDC_DataBytes_25, 2, null, "CDC_Resolution", out returnData);
            // Both reply bytes are widened to int.
            ReturnData = returnData.Select(x => (int)x).ToArray();
            return bResult;
        }
        #endregion

        #region CDC / test parameters
        public virtual void Set_AllNodeInitial(int[] iSetParameter, CMD_Type _CMD_Type)
        {
            // The whole array is one data item, and DataLength counts its elements for the write
            // length.
            SendTP(Command.TP_CMD_0XF.Set_AllPoint_F3, iSetParameter);
        }

        public bool Set_CDC_RawData_F2(DEV_INTERFACE_TYPE _Type)
        {
            return SendTP(Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2);
        }

        public virtual bool Set_PrepareTuning(byte[] sub_cmd)
        {
            return SendTP(Command.TP_CMD_0X6.R_W_Parameter_65, sub_cmd);
        }

        public bool Set_FreqScanInfo(List<int> arrConfigData, ref int iPacketSize)
        {
            // The packet size handed back is the command byte plus the data count, which is the
            // same write length SendTP puts in the header.
            iPacketSize = arrConfigData.Count + 1;
            return SendTP(Command.TP_CMD_0X6.Set_FreqScanInfo_69, arrConfigData.ToArray());
        }

        public bool Set_PenFreqScanInfo(List<int> arrParameter, ref int iPacketSize)
        {
            iPacketSize = arrParameter.Count + 1;
            return SendTP(Command.TP_CMD_0X6.Set_Pen_FSInfo_6F, arrParameter.ToArray());
        }

        public bool Set_ShortTestInfo(int[] arrParameter)
        {
            return SendTP(Command.TP_CMD_0X6.Set_ShortTest_Para_6A, arrParameter);
        }

        public bool Set_OpenDeltaInfo(byte[] arrParameter)
        {
            return SendTP(Command.TP_CMD_0X6.Set_Open_Delta_Info_6D, arrParameter);
        }

        public bool Set_P2PInfo(int[] Frame_Counts)
        {
            return SendTP(Command.TP_CMD_0X6.Set_P2PTest_Info_6C, Frame_Counts);
        }

        public bool Set_ChargeCurveInfo(byte[] InputPara)
        {
            return SendTP(Command.TP_CMD_0X6.Set_Charge_Curve_Info_6E, InputPara);
        }

        /// <summary>
        /// Reads the charge-curve setting result (0x6E): byte 0 the result, byte 1 the steps per
        /// CDC initial.
        /// </summary>
        public bool Get_ChargeCurveInfoResult(ref ChargeCurveResult Result, out int Steps_PerSetCDC_Init)
        {
            byte[] returnData;
            bool bResult = QueryTP((int)Command.TP_CMD_0X6.Set_Charge_Curve_Info_6E, 2, null, "ChargeCurveInfo", out returnData);
            // Byte 0 is cast straight to ChargeCurveResult with no range check.
            Result = (ChargeCurveResult)returnData[0];
            Steps_PerSetCDC_Init = returnData[1];
            return bResult;
        }

        public bool LockPoint_Base(Command._SWITCH _Enable)
        {
            return SendTP(Command.TP_CMD_0X3.LockPoint_38, _Enable);
        }

        public virtual bool LockPoint(Command._SWITCH _Enable)
        {
            return LockPoint_Base(_Enable);
        }
        #endregion

        #region GPIO / power
        public virtual bool Set_IC_INT_Status(GPIO_PIN_TYPE _SetStatus, int Delay)
        {
            // The delay runs after the send, whatever its result.
            bool bResult = SendTP(Command.TP_CMD_0X2.Set_INT_Pin_Test_29, (int)_SetStatus);
            Set_Delay_ms(Delay);
            return bResult;
        }

        internal virtual bool Set_IC_GPIO_Status(enGPIO_Direct _enGPIO_Direct, INI_Name_GPIOTest GPIO_Pin, GPIO_PIN_TYPE _SetStatus, int Delay)
        {
            // Direction, pin and level go as three data bytes.
            bool bResult = SendTP(Command.TP_CMD_0X2.IO_Pin_Test_2B, _enGPIO_Direct, (int)GPIO_Pin, _SetStatus);
            Set_Delay_ms(Delay);
            return bResult;
        }

        public bool Set_Pin_Status(INI_Name_GPIOTest TestItem, GPIO_PIN_TYPE _SetStatus)
        {
            return SendTP(Command.TP_CMD_0X2.IO_Pin_Test_2B, (int)TestItem, _SetStatus);
        }

        /// <summary>
        /// Reads a pin back (0x2B) and tells whether it stands at the expected level.
        /// </summary>
        public bool Get_Pin_Status(INI_Name_GPIOTest TestItem, GPIO_PIN_TYPE _Expected)
        {
            byte[] returnData;
            // The pin ID goes as data, so write length is 2, and one byte is read back.
            if (!QueryTP((int)Command.TP_CMD_0X2.IO_Pin_Test_2B, 1, null, "PinStatus", out returnData, (int)TestItem))
                return false;
            // The expected level is compared by its numeric value; a failed read also gives false.
            return returnData[0] == (byte)(int)_Expected;
        }

        public bool SetBridgePwr_En(string strInterval = null)
        {
            bool bResult = SendBridge(Command.Bridge_CMD.Key_I2C_Pwr_En_0B);
            // A null or empty interval means no wait. Text that is not a number makes
            // Convert.ToInt32 throw after the send.
            if (!string.IsNullOrEmpty(strInterval))
                Set_Delay_ms(Convert.ToInt32(strInterval));
            return bResult;
        }

        public bool SetBridgePwr_Dis(string strInterval = null)
        {
            bool bResult = SendBridge(Command.Bridge_CMD.Key_I2C_Pwr_Dis_05);
            if (!string.IsNullOrEmpty(strInterval))
                Set_Delay_ms(Convert.ToInt32(strInterval));
            return bResult;
        }

        public bool SetBridge_Reset_Pin_Status(Command._SWITCH _Enable)
        {
            // Uses the bridge GPIO code with pin OFF and the switch value as the level.
            return SendBridge(Command.Bridge_CMD.Get_Bridge_GPIO_Status_17, enBridge_Pin.OFF, _Enable);
        }

        public bool SetBridge_Pin_Status(enBridge_Pin Bridge_Pin, GPIO_PIN_TYPE _SetStatus, string strDelay)
        {
            bool bResult = SendBridge(Command.Bridge_CMD.Get_Bridge_GPIO_Status_17, Bridge_Pin, _SetStatus);
            if (!string.IsNullOrEmpty(strDelay))
                Set_Delay_ms(Convert.ToInt32(strDelay));
            return bResult;
        }

        public bool GetBridge_Pin_Status(enBridge_Pin Bridge_Pin, GPIO_PIN_TYPE _Expected)
        {
            byte[] returnData;
            if (!QueryBridge(Command.Bridge_CMD.Get_Bridge_GPIO_Status_17, 1, typeof(Command.enum_STATUS), "GPIO_Status", out returnData, Bridge_Pin))
                return false;
            // A failed read gives false, as does a level other than the expected one.
            return returnData[0] == (byte)(int)_Expected;
        }

        public bool SetBridge_INT_Status(GPIO_PIN_TYPE Set_INT_Type)
        {
            return SendBridge(Command.Bridge_CMD.Get_Bridge_INT_Status_08, Set_INT_Type);
        }

        public bool Get_Bridge_INT_Status(ref GPIO_PIN_TYPE getInt)
        {
            byte[] returnData;
            bool bResult = QueryBridge(Command.Bridge_CMD.Get_Bridge_INT_Status_08, 1, typeof(Command.enum_STATUS), "INT_Status", out returnData);
            // The status byte is cast straight to GPIO_PIN_TYPE.
            getInt = (GPIO_PIN_TYPE)returnData[0];
            return bResult;
        }

        public bool SetBridgeRepeatStart(Command._SWITCH _Enable)
        {
            return SendBridge(Command.Bridge_CMD.Key_I2C_WStopControl_12, _Enable);
        }
        #endregion

        #region Bridge settings
        public bool vfSetI2CAddConfig0(Command.Bridge_CMD _Config, Command.I2C_TRIGER_CONFIG _Trigger)
        {
            return SendBridge(Command.Bridge_CMD.Key_I2C_Config_B7_V6, _Config, (int)_Trigger);
        }

        public bool vfSetI2CAddConfig0(string strI2CAddress)
        {
            return SendBridge(Command.Bridge_CMD.Key_I2C_Config_B7_V6, strI2CAddress);
        }

        public bool vfSetI2CAddConfig0ForBLMode(Command.Bridge_CMD _Config, Command.I2C_TRIGER_CONFIG _Trigger)
        {
            // Same as vfSetI2CAddConfig0 plus one trailing data byte 1.
            return SendBridge(Command.Bridge_CMD.Key_I2C_Config_B7_V6, _Config, (int)_Trigger, 1);
        }

        public bool vfSetI2CAddConfig0ForBLMode(string strI2CAddress)
        {
            return SendBridge(Command.Bridge_CMD.Key_I2C_Config_B7_V6, strI2CAddress, 1);
        }

        public bool vfSetIOPower(int[] arrPower)
        {
            // The whole power array goes as data after the code.
            return SendBridge(Command.Bridge_CMD.Key_IO_Power_0E, arrPower);
        }

        public bool vfSetSMBHz(string strHz)
        {
            int iHz;
            int.TryParse(strHz, out iHz);
            // Text that is not a number gives 0. The value goes low byte first; for example, 400
            // gives 0x90, 0x01.
            return SendBridge(Command.Bridge_CMD.Key_I2C_Config_B5_10, iHz & 0xFF, (iHz >> 8) & 0xFF);
        }

        public bool vfSetI2CTimeConfig(int iTime)
        {
            // 16-bit value, low byte first.
            return SendBridge(Command.Bridge_CMD.Key_HostDelay_06, iTime & 0xFF, (iTime >> 8) & 0xFF);
        }

        public bool vfSetI2CReadLength(int iLength)
        {
            return SendBridge(Command.Bridge_CMD.Set_I2C_Read_Length_68, iLength & 0xFF, (iLength >> 8) & 0xFF);
        }

        public bool vfSetI2CFingerCountPerPacket(CMD_V6.ReportFormat _Format)
        {
            return SendBridge(Command.Bridge_CMD.Set_I2C_Finger_Count_Per_Packet_69, _Format);
        }

        /// <summary>
        /// strHeader is a ",0xNN" list, appended as it stands.
        /// </summary>
        public bool vfSetSPIHeader(string strHeader)
        {
            // Leading commas are removed before the text is passed on.
            return SendBridge(Command.Bridge_CMD.Set_SPI_Header_30, strHeader.TrimStart(','));
        }

        public bool vfSetSPISetCsDelay(int iLowDelay, int iHighDelay)
        {
            return SendBridge(Command.Bridge_CMD.Set_SPI_Set_CS_Delay_71, iLowDelay, iHighDelay);
        }
        #endregion

        #region Flash
        public bool Set_ROM_Write_En()
        {
            return SendTP(Command.TP_CMD_0XC.Set_Write_En_C4, 0x5A, 0xA5);
        }

        /// <summary>
        /// Write enable with the end address (3 bytes) and checksum (3 bytes) of the block.
        /// </summary>
        public bool Set_ROM_Write_En(int[] Writed_EndAddr, int[] Writed_Checksum)
        {
            // The arrays are counted element by element, so two 3-byte arrays make write length 9.
            return SendTP(Command.TP_CMD_0XC.Set_Write_En_C4, 0x5A, 0xA5, Writed_EndAddr, Writed_Checksum);
        }

        public bool Set_EraseDataFlash()
        {
            return SendTP(Command.TP_CMD_0XC.Set_FlashErase_CE);
        }

        public bool Set_EraseDataFlash_V3New()
        {
            return SendTP(Command.TP_CMD_0XC.Set_FlashErase_CE, 0x01);
        }

        public bool Set_SectorErase(uint iStartAddress, int iEraseCount)
        {
            // Example: start 0x012345 with count 300 sends 0x45, 0x23, 0x01, 0x2C, 0x01.
            return SendTP(Command.TP_CMD_0XC.Set_FlashErase_CE, (int)(iStartAddress & 0xFF), (int)((iStartAddress >> 8) & 0xFF), (int)((iStartAddress >> 16) & 0xFF), iEraseCount & 0xFF, (iEraseCount >> 8) & 0xFF);
        }

        private object[] ParameterBytes(object Parameter)
        {
            // Arrays pass whole, so DataLength counts their elements. Any other value becomes one
            // int, and Convert.ToInt32 throws when it cannot convert it.
            if (Parameter is byte[] || Parameter is int[])
                return new object[] { Parameter };
            return new object[] { Convert.ToInt32(Parameter) };
        }

        public bool Set_ROM_Read_StartAddr(object Parameter)
        {
            return SendTP(Command.TP_CMD_0XC.Set_ROM_Read_StartAddr_C8, ParameterBytes(Parameter));
        }

        public bool Set_ROM_Read_Prepare(object Parameter)
        {
            return SendTP(Command.TP_CMD_0XC.Set_ROM_En_C5, ParameterBytes(Parameter));
        }

        public bool Set_SinglePacketLength(object Parameter)
        {
            int iLength = Convert.ToInt32(Parameter);
            // Length goes as two bytes, low byte first.
            return SendTP(Command.TP_CMD_0XC.Set_Single_Write_Len_C9, iLength & 0xFF, (iLength >> 8) & 0xFF);
        }

        /// <summary>
        /// Ends the tuning write of a page (0x63 with the 0-based page ID).
        /// </summary>
        public bool Set_EndTurning(byte PageID)
        {
            return SendTP(Command.TP_CMD_0X6.Set_TurningParameter_63, PageID);
        }

        public bool Set_SlaveID(int[] DataBlock)
        {
            return SendTP(Command.TP_CMD_0XC.Set_Slave_Func_CB, DataBlock);
        }

        /// <summary>
        /// Fills one 31-byte write packet (0xC3) with 0xFF.
        /// </summary>
        public bool WriteData_31Byte_0XFF()
        {
            // 31 bytes of 0xFF, which gives write length 32.
            return SendTP(Command.TP_CMD_0XC.Write_ROM_Data_C3, Enumerable.Repeat((byte)0xFF, 31).ToArray());
        }

        /// <summary>
        /// Writes iLength bytes of oneBlockData from iIndex in packets of iMaxPacketSize (0xC3);
        /// iIndex moves past the written bytes.
        /// </summary>
        public bool WriteData_DualUSB(byte[] oneBlockData, int iLength, int iMaxPacketSize, ref int iIndex)
        {
            // The end is clamped to the array length, so a length past the end writes only what is
            // left.
            int iEnd = Math.Min(oneBlockData.Length, iIndex + iLength);
            while (iIndex < iEnd)
            {
                // Example: iIndex 0, iLength 100 and iMaxPacketSize 31 give packets of 31, 31, 31
                // and 7, leaving iIndex at 100.
                int iSize = Math.Min(iMaxPacketSize, iEnd - iIndex);
                byte[] packet = new byte[iSize];
                Array.Copy(oneBlockData, iIndex, packet, 0, iSize);
                // On failure, iIndex still points at the start of the packet that failed.
                if (!SendTP(Command.TP_CMD_0XC.Write_ROM_Data_C3, packet))
                    return false;
                iIndex += iSize;
            }
            return true;
        }
        #endregion
    }
}
