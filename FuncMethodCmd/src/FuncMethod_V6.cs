/*
 * Builds and runs device command scripts for tuning setup, range checksum requests, interrupt and
 * GPIO pin control, point locking, and version and information reads. Payloads are formatted with
 * LocalVariable.Var_Multi.SendCMD_Format under report ID 0x03 and head 0xA3. Each script goes to
 * the inherited SrciptAction, either as a 20-row command table with a row count or as a list of
 * command-type/value pairs. The information readers share one pattern: a version gate on fwMode
 * and protoVer, a Read row, an InterruptIn row with a QUERY_RES_FORMAT, then one GetVal lookup per
 * entry after the script has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FuncMethodCmd
{
    /// <summary>
    /// Overrides MethodClass members with this class's command codes, offsets and read sizes.
    /// </summary>
    public class FuncMethod_V6 : MethodClass
    {
        public FuncMethod_V6(CyveNex.PacketCore _In_DCS, CommonExt.DEV_INTERFACE_TYPE _DEV_INTERFACE_TYPE, ref CommonExt.NotStaticVar _LocalVariable) : base(_In_DCS, _DEV_INTERFACE_TYPE, ref _LocalVariable)
        {
            // Keeps the NotStaticVar passed by ref, so the Var_Multi formatting and lookups below
            // go through it.
            LocalVariable = _LocalVariable;
        }

        #region For Tuning
        /// <summary>
        /// Writes three sub-command bytes with R_W_Parameter_65; sub_cmd must hold at least three
        /// elements or indexing throws IndexOutOfRangeException, and any element past the third is
        /// not sent.
        /// </summary>
        public override bool Set_PrepareTuning(byte[] sub_cmd)
        {


            int no = 0;

            int ByteLen = 4;

            int ByteOffset = 0;

            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };

            Command.TP_CMD_0X6 P5_108 = Command.TP_CMD_0X6.R_W_Parameter_65;

            lineText[no, 0] = CommonExt.CMD_Type.Send.ToString();
            // ByteLen 4 counts the command value and the three sub_cmd bytes.
            lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, 0xA3, ByteLen, ByteOffset, P5_108, sub_cmd[0], sub_cmd[1], sub_cmd[2]);
            no++;

            return SrciptAction(no, lineText);
        }

        #endregion

        /// <summary>
        /// Uses the same Get_RangeCRC16_CD command code as the CRC method below; the payloads
        /// differ only in the value 2 placed right after the command, where that method puts 0.
        /// Returns SrciptAction's result, and no reply row is queued.
        /// </summary>
        public override bool Get_RangeSHA256_CD(uint iStartAddress, uint iEndAddress)
        {
            int no = 0;

            int ByteLen = 8;

            int ByteOffset = 0;

            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };



            /// <summary>
            /// indicate to Send
            /// </summary>
            lineText[no, 0] = CommonExt.CMD_Type.Send.ToString();
            // Each address is split low byte first into three bytes, and bits 24 and above are
            // dropped: iStartAddress 0x012345 gives 0x45, 0x23, 0x01. ByteLen 8 counts the
            // command, the value 2 and the six address bytes.
            lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, Command.TP_CMD_0XC.Get_RangeCRC16_CD, 2, (iStartAddress & (uint)0x000000FF), (iStartAddress & (uint)0x0000FF00) >> 8, (iStartAddress & (uint)0x00FF0000) >> 16, (iEndAddress & (uint)0x000000FF), (iEndAddress & (uint)0x0000FF00) >> 8, (iEndAddress & (uint)0x00FF0000) >> 16);
            no++;


            return SrciptAction(no, lineText);
        }

        /// <summary>
        /// Sends the range request with 0 after the command code and returns SrciptAction's result;
        /// no InterruptIn row is queued, so no reply is parsed here.
        /// </summary>
        public override bool Get_RangeCRC16_CD(uint iStartAddress, uint iEndAddress)
        {
            int no = 0;

            int ByteLen = 8;

            int ByteOffset = 0;

            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };



            /// <summary>
            /// indicate to Send
            /// </summary>
            lineText[no, 0] = CommonExt.CMD_Type.Send.ToString();
            // Same 24-bit low-byte-first split as in Get_RangeSHA256_CD: an iEndAddress of 0xFFFF
            // gives 0xFF, 0xFF, 0x00.
            lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, Command.TP_CMD_0XC.Get_RangeCRC16_CD, 0, (iStartAddress & (uint)0x000000FF), (iStartAddress & (uint)0x0000FF00) >> 8, (iStartAddress & (uint)0x00FF0000) >> 16, (iEndAddress & (uint)0x000000FF), (iEndAddress & (uint)0x0000FF00) >> 8, (iEndAddress & (uint)0x00FF0000) >> 16);
            no++;


            return SrciptAction(no, lineText);
        }

        /// <summary>
        /// Unlike FuncMethod_V3, this sends 0x5A, 0xA5 and Mode with no Sleep row, and a Read also
        /// queues an InterruptIn row describing an HID_ACK reply.
        /// </summary>
        public override bool Set_FW_TuningMode_Cmd(byte Mode, CommonExt.CMD_Type _CMD_Type)
        {

            int no = 0;

            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };

            int ByteLen = 4;

            int ByteOffset = 0;

            int TP_CMD_0X68 = 0x68;

            // Only Send and Read queue rows; any other command type leaves no at 0, so
            // SrciptAction is called with a count of 0.
            switch (_CMD_Type)
            {
                case CommonExt.CMD_Type.Send:

                    lineText[no, 0] = CommonExt.CMD_Type.Send.ToString();
                    lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, TP_CMD_0X68, 0x5A, 0xA5, Mode);
                    no++;
                    break;
                case CommonExt.CMD_Type.Read:
                    lineText[no, 0] = CommonExt.CMD_Type.Read.ToString();
                    lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, TP_CMD_0X68, 0x5A, 0xA5, Mode);
                    no++;

                    lineText[no, 0] = CommonExt.CMD_Type.InterruptIn.ToString();
                    // The expected reply is built from the same code 0x68 as the command row
                    // before it, paired with HID_ACK.
                    lineText[no, 1] = ReturnDataFormat(2, TP_CMD_0X68, 1, Command.enum_STATUS.HID_ACK);
                    no++;
                    break;
            }

            return SrciptAction(no, lineText);

        }

        /// <summary>
        /// Follows the same Read, InterruptIn and GetVal steps as FuncMethod_V3.Get_CoreVersion,
        /// but with StartAddr 4, which moves both the read offset and the parsing start.
        /// </summary>
        public override bool Get_CoreVersion(out byte[] returnData)
        {
            int ByteLen, StartAddr, Data_Size;

            List<KeyValuePair<CommonExt.CMD_Type, dynamic>> Script_Cmd_List = new List<KeyValuePair<CommonExt.CMD_Type, dynamic>>();
            ByteLen = 1;
            StartAddr = 4;
            Data_Size = 0x43;

            KeyValuePair<CommonExt.CMD_Type, dynamic> Tmp_Cmd = new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.Read, LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, StartAddr, Data_Size));

            Script_Cmd_List.Add(Tmp_Cmd);
            List<string> Available_StartByte_List;
            // Entries are ':'-separated, and each one's key is the text before its first comma;
            // their count sets the length of returnData.
            Available_StartByte_List = BackData_Format(typeof(Command.enum_VERSION), "Core_Ver", 4, StartAddr).Split(new char[] { ':' }).ToList();

            CommonExt.QUERY_RES_FORMAT Response_Format = new CommonExt.QUERY_RES_FORMAT((byte)Data_Size, StartAddr, CommonExt.AnalysisType.Get_ToICMemory, Available_StartByte_List);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.InterruptIn, Response_Format));


            // complete holds the script result; returnData is still built from GetVal when it is
            // false.
            bool complete = SrciptAction(ref Script_Cmd_List);
            string[] Responses_Data_Hex = new string[Available_StartByte_List.Count];

            Array.Copy(Available_StartByte_List.Select(x => x.Split(',')[0]).ToArray(), 0, Responses_Data_Hex, 0, Responses_Data_Hex.Length);
            returnData = Responses_Data_Hex.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

            return complete;
        }
        /// <summary>
        /// Sends CDC initial values built from iSetParameter; a Read also queues an InterruptIn row
        /// expecting HID_ACK for Set_CDC_Initial_F1.
        /// </summary>
        public override void Set_AllNodeInitial(int[] iSetParameter, CommonExt.CMD_Type _CMD_Type)
        {
            int no = 0;
            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };


            // One command value plus one per element: 5 elements give ByteLen 6.
            int ByteLen = iSetParameter.Length + 1; //Protocol Old 9

            int ByteOffset = 0;

            // A command type other than Send or Read queues nothing, and SrciptAction receives a
            // count of 0.
            switch (_CMD_Type)
            {
                case CommonExt.CMD_Type.Send:
                    lineText[no, 0] = CommonExt.CMD_Type.Send.ToString();
                    // Send passes the command as the literal 0xF1, while Read uses
                    // Command.TP_CMD_0XF.Set_CDC_Initial_F1. Each parameter is converted by
                    // MyTool.IntToHexStr with HEX_TYPE.DEC, the results are joined with commas,
                    // and that text is appended directly to SendCMD_Format's output. For example,
                    // {1, 20} adds the two converted strings separated by one comma.
                    lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, 0xF1) + string.Join(",", iSetParameter.Select(x => MyTool.IntToHexStr(x, 1, ThirdPartyTools.HEX_TYPE.DEC)).ToArray());
                    no++;
                    break;
                case CommonExt.CMD_Type.Read:
                    lineText[no, 0] = CommonExt.CMD_Type.Read.ToString();
                    lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, Command.TP_CMD_0XF.Set_CDC_Initial_F1) + string.Join(",", iSetParameter.Select(x => MyTool.IntToHexStr(x, 1, ThirdPartyTools.HEX_TYPE.DEC)).ToArray());
                    no++;

                    lineText[no, 0] = CommonExt.CMD_Type.InterruptIn.ToString();
                    lineText[no, 1] = ReturnDataFormat(2, Command.TP_CMD_0XF.Set_CDC_Initial_F1, 1, Command.enum_STATUS.HID_ACK);
                    no++;
                    break;
            }

            // The script result is dropped because the method returns void.
            SrciptAction(no, lineText);
        }

        #region Power
        /// <summary>
        /// Passes the GPIO_PIN_TYPE's integer value straight through with command 0x29, where
        /// FuncMethod_V3 maps it to 5, 1 or 4. Then sleeps for Delay and returns true whatever
        /// SrciptAction reports.
        /// </summary>
        public override bool Set_IC_INT_Status(CommonExt.GPIO_PIN_TYPE _SetStatus, int Delay)
        {
            //AP Option
            /*
                /// For 73 ~
                ///  1. INT (H/L)            1 /0
                ///  2. Input (FLOATING)    4
                ///  3. PP or OD (OD only)  5
                /// 
                /// For older
                ///  1.  IMY_INTERRUPT_PIN1_OUTPUT  :1
                ///  2.  IMY_INTERRUPT_INPUT_PIN1   :4
                ///  3.  HID_GPIO_INTERRUPT_PIN1    :5(PP) 
                ///  4.  HID_GPIO_INTERRUPT_OD_PIN1 :7
                */


            int no = 0;

            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };
            int ByteLen;
            int ByteOffset;


            ByteLen = 2;
            ByteOffset = 0;

            lineText[no, 0] = CommonExt.CMD_Type.Send.ToString();
            // ByteLen 2 counts 0x29 and the status value.
            lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, 0xA3, ByteLen, ByteOffset, 0x29, (int)_SetStatus);
            no++;
            lineText[no, 0] = CommonExt.CMD_Type.Sleep.ToString();
            lineText[no, 1] = Delay.ToString();
            no++;

            SrciptAction(no, lineText);
            return true;
        }

        /// <summary>
        /// Sends LockPoint_38 with the _SWITCH value as its one argument, using the list form of
        /// SrciptAction, and returns that call's result; no reply row is queued.
        /// </summary>
        public override bool LockPoint(Command._SWITCH _Enable)
        {
            List<KeyValuePair<CommonExt.CMD_Type, dynamic>> Script_Cmd_List = new List<KeyValuePair<CommonExt.CMD_Type, dynamic>>();


            int ByteLen;
            int ByteOffset;



            ByteLen = 2;
            ByteOffset = 0;

            string Tmp_Cmd = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, Command.TP_CMD_0X3.LockPoint_38, _Enable);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.Send, Tmp_Cmd));


            return SrciptAction(ref Script_Cmd_List);
        }

        #endregion

        #region for Part_GPIO
        /// <summary>
        /// Set a GPMC
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="Pin"> 1,2,3 (3=Force_INT)</param>
        /// <returns></returns>
        internal override bool Set_IC_GPIO_Status(CommonExt.enGPIO_Direct _enGPIO_Direct, CommonExt.INI_Name_GPIOTest GPIO_Pin, CommonExt.GPIO_PIN_TYPE _SetStatus, int Delay)
        {
            // Sends IO_Pin_Test_2B with the direction, the chosen pin and the pin type, then a
            // Sleep row of Delay, and returns true whatever SrciptAction reports.
            int no = 0;
            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };
            // The pin starts as INT_PIN; each of the next three lines replaces it only when
            // GPIO_Pin equals its INI name, so any other INI name keeps INT_PIN.
            CommonExt.enGPIO_Pin enGPIO_Pin = CommonExt.enGPIO_Pin.INT_PIN;

            enGPIO_Pin = GPIO_Pin == CommonExt.INI_Name_GPIOTest.GPIO_Reset ? CommonExt.enGPIO_Pin.Reset_Pin : enGPIO_Pin;
            enGPIO_Pin = GPIO_Pin == CommonExt.INI_Name_GPIOTest.GPIO_MultiChip ? CommonExt.enGPIO_Pin.MultiChip_Pin : enGPIO_Pin;
            enGPIO_Pin = GPIO_Pin == CommonExt.INI_Name_GPIOTest.GPIO_Force_INT ? CommonExt.enGPIO_Pin.Force_INT_Pin : enGPIO_Pin;

            // ByteLen 4 counts the command and its three arguments.
            int ByteLen = 4;
            int ByteOffset = 0;


            lineText[no, 0] = CommonExt.CMD_Type.Send.ToString();
            lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, Command.TP_CMD_0X2.IO_Pin_Test_2B, _enGPIO_Direct, enGPIO_Pin, _SetStatus);
            no++;
            lineText[no, 0] = CommonExt.CMD_Type.Sleep.ToString();
            lineText[no, 1] = Delay.ToString();
            no++;

            SrciptAction(no, lineText);
            return true;

        }
        #endregion

        #region for Version Manage

        /// <summary>
        /// Get String of Chrome Information
        /// *. Merged from Get_ChromeInfor function
        /// *. Add get AP Application version needed check.
        /// </summary>
        /// <param name="fwMode"></param>
        /// <param name="protoVer"></param>
        /// <param name="returnData"></param>
        /// <returns></returns>
        public override bool Get_ChromeInfo(CommonExt.FW_MODE fwMode, Version protoVer, out byte[] returnData)
        {
            // In AP mode protoVer must be at least AP_607, and in any other mode at least BL_182;
            // below that, returnData is null and false is returned before any command is sent.
            if (fwMode == CommonExt.FW_MODE.AP_MODE)
            {
                if (protoVer < CommonExt.Ver.AP_607)
                {
                    returnData = null;
                    return false;
                }
            }
            else
            {
                if (protoVer < CommonExt.Ver.BL_182)
                {
                    returnData = null;
                    return false;
                }
            }


            // Requests 70 bytes starting at offset 4; FW_Str_Data_Size is cast to byte for
            // QUERY_RES_FORMAT, which 70 fits.
            List<KeyValuePair<CommonExt.CMD_Type, dynamic>> Script_Cmd_List = new List<KeyValuePair<CommonExt.CMD_Type, dynamic>>();
            int Data_Lenth = 1;
            int Start_Addr = 4;
            int FW_Str_Data_Size = 70;

            string Tmp_Cmd = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, Data_Lenth, Start_Addr, FW_Str_Data_Size);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.Read, Tmp_Cmd));


            List<string> Available_Offset_List = BackData_Format(typeof(Command.enum_VERSION), "Chrome_Info", 4, Start_Addr).Split(new char[] { ':' }).ToList();
            CommonExt.QUERY_RES_FORMAT Response_Format = new CommonExt.QUERY_RES_FORMAT((byte)FW_Str_Data_Size, Start_Addr, CommonExt.AnalysisType.Get_ToICMemory, Available_Offset_List);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.InterruptIn, Response_Format));


            // The script result is not checked: once past the version gate, the method fills
            // returnData from GetVal and returns true.
            SrciptAction(ref Script_Cmd_List);

            string[] Responses_Data_Hex = new string[Available_Offset_List.Count];
            Array.Copy(Available_Offset_List.Select(x => x.Split(',')[0]).ToArray(), 0, Responses_Data_Hex, 0, Responses_Data_Hex.Length);
            returnData = Responses_Data_Hex.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

            return true;
        }

        /// <summary>
        /// Get String of HID Information
        /// *. Add get AP Application version needed check.
        /// </summary>
        /// <param name="fwMode"></param>
        /// <param name="protoVer"></param>
        /// <param name="returnData"></param>
        /// <returns></returns>
        public override bool Get_HID_Info(CommonExt.FW_MODE fwMode, Version protoVer, out byte[] returnData)
        {
            // Only AP mode at AP_609 or later goes on; every non-AP mode gets null returnData and
            // false, whatever protoVer is.
            if (fwMode == CommonExt.FW_MODE.AP_MODE)
            {
                if (protoVer < CommonExt.Ver.AP_609)
                {
                    returnData = null;
                    return false;
                }
            }
            else
            {
                returnData = null;
                return false;
            }


            List<KeyValuePair<CommonExt.CMD_Type, dynamic>> Script_Cmd_List = new List<KeyValuePair<CommonExt.CMD_Type, dynamic>>();
            int Data_Lenth = 1;
            // Requests 72 bytes from offset 6, with the entry layout keyed by "HID_INFO" in
            // BackData_Format.
            int Start_Addr = 6;
            int FW_Str_Data_Size = 72;

            string Tmp_Cmd = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, Data_Lenth, Start_Addr, FW_Str_Data_Size);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.Read, Tmp_Cmd));


            List<string> Available_Offset_List = BackData_Format(typeof(Command.enum_VERSION), "HID_INFO", 4, Start_Addr).Split(new char[] { ':' }).ToList();
            CommonExt.QUERY_RES_FORMAT Response_Format = new CommonExt.QUERY_RES_FORMAT((byte)FW_Str_Data_Size, Start_Addr, CommonExt.AnalysisType.Get_ToICMemory, Available_Offset_List);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.InterruptIn, Response_Format));

            SrciptAction(ref Script_Cmd_List);

            string[] Responses_Data_Hex = new string[Available_Offset_List.Count];
            Array.Copy(Available_Offset_List.Select(x => x.Split(',')[0]).ToArray(), 0, Responses_Data_Hex, 0, Responses_Data_Hex.Length);
            returnData = Responses_Data_Hex.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

            // Returns true after the version gate regardless of the script result.
            return true;
        }


        /// <summary>
        /// Get String of Sensor ID
        /// </summary>
        /// <param name="fwMode"></param>
        /// <param name="protoVer"></param>
        /// <param name="returnData"></param>
        /// <returns></returns>
        public override bool Get_TPSensor(CommonExt.FW_MODE fwMode, Version protoVer, out byte[] returnData)
        {
            /// <summary>
            /// 0x27
            /// 1. SensorID1
            /// 2. SensorID2
            /// </summary>
            /// 
            if (fwMode == CommonExt.FW_MODE.AP_MODE)
            {
                // AP mode needs at least AP_604 and other modes at least BL_182; failing the gate
                // returns false with null returnData.
                if (protoVer < CommonExt.Ver.AP_604)
                {
                    returnData = null;
                    return false;
                }
            }
            else
            {
                if (protoVer < CommonExt.Ver.BL_182)
                {
                    returnData = null;
                    return false;
                }
            }


            List<KeyValuePair<CommonExt.CMD_Type, dynamic>> Script_Cmd_List = new List<KeyValuePair<CommonExt.CMD_Type, dynamic>>();
            int Data_Lenth = 1;
            int Start_Addr = 3;
            // Requests 0x27 bytes from offset 3, with entries keyed by "TP_SensorID".
            int FW_Str_Data_Size = 0x27;

            string Tmp_Cmd = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, Data_Lenth, Start_Addr, FW_Str_Data_Size);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.Read, Tmp_Cmd));


            List<string> Available_Offset_List = BackData_Format(typeof(Command.enum_VERSION), "TP_SensorID", 4, Start_Addr).Split(new char[] { ':' }).ToList();
            CommonExt.QUERY_RES_FORMAT Response_Format = new CommonExt.QUERY_RES_FORMAT((byte)FW_Str_Data_Size, Start_Addr, CommonExt.AnalysisType.Get_ToICMemory, Available_Offset_List);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.InterruptIn, Response_Format));

            SrciptAction(ref Script_Cmd_List);

            string[] Responses_Data_Hex = new string[Available_Offset_List.Count];
            Array.Copy(Available_Offset_List.Select(x => x.Split(',')[0]).ToArray(), 0, Responses_Data_Hex, 0, Responses_Data_Hex.Length);
            returnData = Responses_Data_Hex.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            // Only the third returned byte is ANDed with StaticVar.bitMask; the entry list must
            // have at least three items, or this line throws IndexOutOfRangeException.
            returnData[2] &= CommonExt.StaticVar.bitMask;

            return true;
        }

        /// <summary>
        /// Get String of IC Production Information
        /// </summary>
        /// <param name="fwMode"></param>
        /// <param name="protoVer"></param>
        /// <param name="returnData"></param>
        /// <returns></returns>
        public override bool Get_ICProductionInfo(CommonExt.FW_MODE fwMode, Version protoVer, out byte[] returnData)
        {
            // AP mode needs at least AP_607 and other modes at least BL_183, a higher non-AP gate
            // than the BL_182 used by Get_ChromeInfo and Get_TPSensor.
            if (fwMode == CommonExt.FW_MODE.AP_MODE)
            {
                if (protoVer < CommonExt.Ver.AP_607)
                {
                    returnData = null;
                    return false;
                }
            }
            else
            {
                if (protoVer < CommonExt.Ver.BL_183)
                {
                    returnData = null;
                    return false;
                }
            }


            List<KeyValuePair<CommonExt.CMD_Type, dynamic>> Script_Cmd_List = new List<KeyValuePair<CommonExt.CMD_Type, dynamic>>();
            int Data_Lenth = 1;
            // Requests 69 bytes from offset 8, with entries keyed by "IC_ProductionInfo".
            int Start_Addr = 8;
            int FW_Str_Data_Size = 69;

            string Tmp_Cmd = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, Data_Lenth, Start_Addr, FW_Str_Data_Size);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.Read, Tmp_Cmd));


            List<string> Available_Offset_List = BackData_Format(typeof(Command.enum_VERSION), "IC_ProductionInfo", 4, Start_Addr).Split(new char[] { ':' }).ToList();
            CommonExt.QUERY_RES_FORMAT Response_Format = new CommonExt.QUERY_RES_FORMAT((byte)FW_Str_Data_Size, Start_Addr, CommonExt.AnalysisType.Get_ToICMemory, Available_Offset_List);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.InterruptIn, Response_Format));

            SrciptAction(ref Script_Cmd_List);

            string[] Responses_Data_Hex = new string[Available_Offset_List.Count];
            Array.Copy(Available_Offset_List.Select(x => x.Split(',')[0]).ToArray(), 0, Responses_Data_Hex, 0, Responses_Data_Hex.Length);
            returnData = Responses_Data_Hex.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

            // Returns true after the version gate whatever SrciptAction reported.
            return true;
        }
        #endregion

    }
}
