/*
 * Builds short device command scripts and runs them through the inherited SrciptAction. Each
 * method fills either a 20-row table of command-type/payload strings or a list of
 * command-type/value pairs, then hands it to SrciptAction. In the table form, no counts the rows
 * used. Payloads come from LocalVariable.Var_Multi.SendCMD_Format with report ID 0x03 and head
 * 0xA3. Get_CoreVersion pairs a Read row with an InterruptIn response format, then looks up each
 * parsed byte through Var_Multi.GetVal, so the script runs before the lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FuncMethodCmd
{
    /// <summary>
    /// Overrides MethodClass members with this class's byte layouts; any member not overridden here
    /// keeps the base behaviour.
    /// </summary>
    public class FuncMethod_V3 : MethodClass

    {

        public FuncMethod_V3(CyveNex.PacketCore _In_DCS, CommonExt.DEV_INTERFACE_TYPE _DEV_INTERFACE_TYPE, ref CommonExt.NotStaticVar _LocalVariable) : base(_In_DCS, _DEV_INTERFACE_TYPE, ref _LocalVariable)

        {

            // Keeps the NotStaticVar that was also handed to the base constructor; every payload
            // below is formatted through its Var_Multi.
            LocalVariable = _LocalVariable;

        }

        /// <summary>
        /// Sends the tuning-mode bytes as one row of the caller's command type, then a Sleep row
        /// with the value 500, and returns what SrciptAction reports.
        /// </summary>
        public override bool Set_FW_TuningMode_Cmd(byte Mode, CommonExt.CMD_Type _CMD_Type)

        {

            int no = 0;

            int ByteLen = 4;

            int ByteOffset = 0;

            // SrciptAction receives no together with the table, and rows at index no and above
            // keep their empty strings.
            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };



            /// <summary>

            /// indicate to Send

            /// </summary>

            lineText[no, 0] = _CMD_Type.ToString();

            // ByteLen matches the number of values that follow ByteOffset, here 0x68, 0x55, 0xAA
            // and Mode, which is 4.
            lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, 0x68, 0x55, 0xAA, Mode);

            no++;

            // The Sleep row is added whatever _CMD_Type is, so Send and Read both pause
            // afterwards.
            lineText[no, 0] = CommonExt.CMD_Type.Sleep.ToString();

            lineText[no, 1] = "500";

            no++;



            return SrciptAction(no, lineText);

        }

        /// <summary>
        /// Reads the core version: a Read row requests Data_Size bytes, an InterruptIn row carries
        /// the expected response layout, and after the run each expected byte is fetched by key.
        /// </summary>
        public override bool Get_CoreVersion(out byte[] returnData)
        {
            int ByteLen, StartAddr, Data_Size;

            List<KeyValuePair<CommonExt.CMD_Type, dynamic>> Script_Cmd_List = new List<KeyValuePair<CommonExt.CMD_Type, dynamic>>();
            ByteLen = 1;
            // StartAddr 8 is used both as the read's offset argument and as the start given to
            // BackData_Format and QUERY_RES_FORMAT; FuncMethod_V6.Get_CoreVersion uses 4 in all
            // three places.
            StartAddr = 8;
            Data_Size = 0x43;

            KeyValuePair<CommonExt.CMD_Type, dynamic> Tmp_Cmd = new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.Read, LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, StartAddr, Data_Size));

            Script_Cmd_List.Add(Tmp_Cmd);
            List<string> Available_StartByte_List;
            // BackData_Format yields a ':'-separated string; each piece is an entry whose text
            // before the first comma later serves as a lookup key, so the entry count fixes the
            // length of returnData.
            Available_StartByte_List = BackData_Format(typeof(Command.enum_VERSION), "Core_Ver", 4, StartAddr).Split(new char[] { ':' }).ToList();

            // Data_Size is cast to byte; 0x43 fits, while any value above 255 would wrap.
            CommonExt.QUERY_RES_FORMAT Response_Format = new CommonExt.QUERY_RES_FORMAT((byte)Data_Size, StartAddr, CommonExt.AnalysisType.Get_ToICMemory, Available_StartByte_List);
            Script_Cmd_List.Add(new KeyValuePair<CommonExt.CMD_Type, dynamic>(CommonExt.CMD_Type.InterruptIn, Response_Format));


            // Runs the Read and InterruptIn rows in list order; the GetVal lookups below come only
            // after this call.
            bool complete = SrciptAction(ref Script_Cmd_List);
            string[] Responses_Data_Hex = new string[Available_StartByte_List.Count];

            // Keeps the text before the first comma of each entry, so an entry "K,rest" gives the
            // key "K".
            Array.Copy(Available_StartByte_List.Select(x => x.Split(',')[0]).ToArray(), 0, Responses_Data_Hex, 0, Responses_Data_Hex.Length);
            returnData = Responses_Data_Hex.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

            // Returns SrciptAction's result; returnData has already been filled from GetVal even
            // when that result is false.
            return complete;
        }

        /// <summary>
        /// Sends Set_AllPoint_F3 with every element of iSetParameter; a Send also queues a Sleep
        /// row of 10, while other command types queue only the command row.
        /// </summary>
        public override void Set_AllNodeInitial(int[] iSetParameter, CommonExt.CMD_Type _CMD_Type)
        {
            int no = 0;
            string[,] lineText = new string[20, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };


            // One value for the command plus one per array element: 8 elements give ByteLen 9.
            int ByteLen = iSetParameter.Length + 1; //Protocol Old 9

            int ByteOffset = 0;


            lineText[no, 0] = _CMD_Type.ToString();
            lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.IC_0xA3, ByteLen, ByteOffset, Command.TP_CMD_0XF.Set_AllPoint_F3, iSetParameter);
            no++;
            if (_CMD_Type == CommonExt.CMD_Type.Send)
            {
                lineText[no, 0] = CommonExt.CMD_Type.Sleep.ToString();
                lineText[no, 1] = "10";
                no++;
            }

            // The SrciptAction result is dropped because the method returns void.
            SrciptAction(no, lineText);

        }


        #region Power
        /// <summary>
        /// Turns the requested pin type into a mode value for command 0xF5, then sleeps for Delay;
        /// returns true whatever SrciptAction reports.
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
            int Mode_Data = 0;


            ByteLen = 2;
            ByteOffset = 0;
            // PULL_HIGH_MUCH gives 5, PULL_HIGH gives 1, FLOATING gives 4; any other pin type
            // leaves Mode_Data at 0.
            if (_SetStatus == CommonExt.GPIO_PIN_TYPE.PULL_HIGH_MUCH)
                Mode_Data = 5;
            else if (_SetStatus == CommonExt.GPIO_PIN_TYPE.PULL_HIGH)
                Mode_Data = 1;
            else if (_SetStatus == CommonExt.GPIO_PIN_TYPE.FLOATING)
                Mode_Data = 4;

            lineText[no, 0] = CommonExt.CMD_Type.Send.ToString();
            // ByteLen 2 counts 0xF5 and Mode_Data.
            lineText[no, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, 0xA3, ByteLen, ByteOffset, 0xF5, Mode_Data);
            no++;
            lineText[no, 0] = CommonExt.CMD_Type.Sleep.ToString();
            lineText[no, 1] = Delay.ToString();
            no++;

            SrciptAction(no, lineText);
            return true;
        }
        #endregion
    }
}
