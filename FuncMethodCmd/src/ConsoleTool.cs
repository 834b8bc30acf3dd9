/*
 * Builds two tables that map display labels to console command handlers for one device, choosing
 * their entries from the protocol type held in the shared FlowClass's local variables. Callers
 * look up a handler in Send_CMD_List or Recv_CMD_List by its label and call it with an argument
 * object. Each handler forwards to a FlowClass call, and any value that call returns through an
 * out parameter is kept only in a local. ConsoleTool_Start begins interrupt listening for full raw
 * data and marks the console as running, and ConsoleTool_Stop undoes both. LoadScript reads a
 * script file through Script_Processor and keeps only its non-blank lines that contain no '#'.
 */
using FuncMethodCmd.CommandFlow;
using CommonExt;
using System;
using System.Collections.Generic;
using System.Linq;
using FuncMethodCmd.Tools;
using FuncMethodCmd.Tools.ProcessorTools;

namespace FuncMethodCmd
{
    public class ConsoleTool
    {
        private int m_iDev = -1;
        private FlowClass m_FlowClass;

        public Dictionary<string, MyFunc> Send_CMD_List = null;
        public Dictionary<string, MyFunc> Recv_CMD_List = null;

        /// <summary>
        /// Both tables are built once, here, so the protocol type in _FlowClass must be set before
        /// construction; changing it later does not rebuild them.
        /// </summary>
        public ConsoleTool(int inIndex, FlowClass _FlowClass)
        {
            this.m_iDev = inIndex;
            this.m_FlowClass = _FlowClass;

            CollectCommand();
        }

        private void CollectCommand()
        {
            // Dictionary.Add throws on a repeated key, so each label must be unique within its
            // table. The "V3" and "V6" prefixes are what let the default branch register the same
            // handlers twice.
            Send_CMD_List = new Dictionary<string, MyFunc>();
            Recv_CMD_List = new Dictionary<string, MyFunc>();

            // These three read commands are registered under every protocol, before the switch
            // adds the protocol-specific ones.
            Recv_CMD_List.Add("   [0xC0] Get_CheckMode", Get_CheckMode);
            Recv_CMD_List.Add("   [0x40] FW Ver", Get_FW_Ver);
            Recv_CMD_List.Add("   [0x42] Protocol Ver", Get_Protocol_Ver);


            // Ver_2 gets only the V3 set. V6 and any value not listed fall into default, which
            // gets both the V3 and V6 sets, where the V6 set has no data checksum entry. Ver_7
            // gets the V6 set plus the tuning mode count.
            switch (m_FlowClass.LocalVariable.Var_Multi.ProtocolType)
            {
                case enPROTOCOL.Ver_2:
                    // The three Change Mode labels share one handler, and the label text does not
                    // reach it; the mode comes from the argument the caller passes.
                    Send_CMD_List.Add("V3 [0x68] Change Mode (0)", ChangeMode);
                    Send_CMD_List.Add("V3 [0x68] Change Mode (1)", ChangeMode);
                    Send_CMD_List.Add("V3 [0x68] Change Mode (2)", ChangeMode);

                    Recv_CMD_List.Add("V3 [0x20] Panel Info", Get_Panel_Info);
                    Recv_CMD_List.Add("V3 [0x43] Core Ver", Get_Core_Ver);
                    Recv_CMD_List.Add("V3 [0x61] Kernel Ver", Get_Kernel_Ver);
                    Recv_CMD_List.Add("V3 [0xC7] AP CRC", Get_APVerify_Code);
                    Recv_CMD_List.Add("V3 [0xCA] Check Data Code Checksum", Get_Data_Checksum);

                    break;

                case enPROTOCOL.V6:
                default:
                    Send_CMD_List.Add("V3 [0x68] Change Mode (0)", ChangeMode);
                    Send_CMD_List.Add("V3 [0x68] Change Mode (1)", ChangeMode);
                    Send_CMD_List.Add("V3 [0x68] Change Mode (2)", ChangeMode);

                    Recv_CMD_List.Add("V3 [0x20] Panel Info", Get_Panel_Info);
                    Recv_CMD_List.Add("V3 [0x43] Core Ver", Get_Core_Ver);
                    Recv_CMD_List.Add("V3 [0x61] Kernel Ver", Get_Kernel_Ver);
                    Recv_CMD_List.Add("V3 [0xC7] AP CRC", Get_APVerify_Code);
                    Recv_CMD_List.Add("V3 [0xCA] Check Data Code Checksum", Get_Data_Checksum);

                    Send_CMD_List.Add("V6 [0x68] Change Mode (0)", ChangeMode);
                    Send_CMD_List.Add("V6 [0x68] Change Mode (1)", ChangeMode);
                    Send_CMD_List.Add("V6 [0x68] Change Mode (2)", ChangeMode);

                    Recv_CMD_List.Add("V6 [0x20] Panel Info", Get_Panel_Info);
                    Recv_CMD_List.Add("V6 [0x43] Core Ver", Get_Core_Ver);
                    Recv_CMD_List.Add("V6 [0x61] Kernel Ver", Get_Kernel_Ver);
                    Recv_CMD_List.Add("V6 [0xC7] AP CRC", Get_APVerify_Code);

                    break;

                case enPROTOCOL.Ver_7:
                    Send_CMD_List.Add("V6 [0x68] Change Mode (0)", ChangeMode);
                    Send_CMD_List.Add("V6 [0x68] Change Mode (1)", ChangeMode);
                    Send_CMD_List.Add("V6 [0x68] Change Mode (2)", ChangeMode);

                    Recv_CMD_List.Add("V6 [0x20] Panel Info", Get_Panel_Info);
                    Recv_CMD_List.Add("V6 [0x43] Core Ver", Get_Core_Ver);
                    Recv_CMD_List.Add("V6 [0x61] Kernel Ver", Get_Kernel_Ver);
                    Recv_CMD_List.Add("V6 [0xC7] AP CRC", Get_APVerify_Code);
                    Recv_CMD_List.Add("V6 [0x68] Get TuningMode Num", Get_TuningMode_Num);

                    break;
            }
        }

        public void ConsoleTool_Start()
        {
            // The interrupt listener is started before the running flag is set.
            m_FlowClass.Start_ListenInterrupt_API(enInt_InDataType.FULL_RAW);
            m_FlowClass.LocalVariable._Console_VAR.bRunningStatus = true;
        }


        public void ConsoleTool_Stop()
        {
            // Test mode and engineer mode are switched off only under Ver_2; under every
            // protocol the interrupt listener that start began is stopped.
            if (m_FlowClass.LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.Ver_2)
            {
                m_FlowClass.SetTestMode(Command._SWITCH.Dis, 200);
                m_FlowClass.SetEngineerMode(Command._SWITCH.Dis);
            }
            m_FlowClass.Stop_ListenInterrupt_API();
            m_FlowClass.LocalVariable._Console_VAR.bRunningStatus = false;
        }


        #region [Command]
        public void SetTestMode(object enumType)
        {
            // A boxed enum value has System.Enum as its type's base type; any other argument
            // returns without calling FlowClass.
            if (enumType.GetType().BaseType != typeof(System.Enum))
                return;

            Command._SWITCH _SW = (Command._SWITCH)enumType;
            m_FlowClass.SetTestMode(_SW, 0);
        }


        public void SetEngineerMode(object enumType)
        {
            if (enumType.GetType().BaseType != typeof(System.Enum))
                return;

            Command._SWITCH _SW = (Command._SWITCH)enumType;
            m_FlowClass.SetEngineerMode(_SW);
        }



        public void Get_CheckMode(object enumType)
        {
            int iMode = -1;
            m_FlowClass.Get_FWMode_Check_API(out iMode);
        }

        public void ChangeMode(object enumType)
        {
            // Unboxing needs a boxed byte; for example, a boxed int 1 throws InvalidCastException
            // here instead of becoming mode 1.
            byte _Mode = (byte)enumType;
            m_FlowClass.Set_FW_TuningMode(_Mode);
        }

        public void Get_FW_Ver(object enumType)
        {
            byte[] FW_Ver;
            m_FlowClass.Get_FirmwareVersion_API(out FW_Ver);
        }
        public void Get_Panel_Info(object enumType)
        {
            string enumString = enumType.ToString();
            byte[] _Info;
            m_FlowClass.Get_PanelInfo(out _Info);
        }


        public void Get_Protocol_Ver(object enumType)
        {
            byte[] Protocol_Ver;
            m_FlowClass.Get_ProtocolVersion_API(out Protocol_Ver);
        }
        public void Get_Core_Ver(object enumType)
        {
            string enumString = enumType.ToString();
            byte[] CoreVer;
            m_FlowClass.Get_CoreVersion_API(out CoreVer);
        }
        public void Get_Kernel_Ver(object enumType)
        {
            string enumString = enumType.ToString();
            byte[] KernelVer;
            // The kernel version is requested with the Master_Mode value from the firmware upgrade
            // device status.
            m_FlowClass.Get_KernelVersion_API(m_FlowClass.LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out KernelVer);
        }
        public void Get_APVerify_Code(object enumType)
        {
            // The CRC type passed on is 2 under Ver_2 and 1 under every other protocol.
            int type = 0;
            if (m_FlowClass.LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.Ver_2)
                type = 2;
            else
                type = 1;

            string _CRC = "";
            m_FlowClass.Get_AP_CRC_C7_API(type, out _CRC);
        }
        public void Get_Data_Checksum(object enumType)
        {
            string _CRC = "";
            m_FlowClass.Get_Checksum_CA_API(out _CRC);
        }


        public void Get_TuningMode_Num(object enumType)
        {
            // This passes nothing to the FlowClass call and reads nothing back from it.
            m_FlowClass.Update_TuningSupportMode();
        }

        public bool Set_SoftReset()
        {
            // The FlowClass soft reset result is returned unchanged.
            return m_FlowClass.SetSoftReset_API();
        }

        /// <summary>
        /// 讀取測試Script
        /// </summary>
        /// <param name="fileName">資料來源txt</param>
        /// <param name="_ScriptInfo">需要跑的item</param>
        public void LoadScript(string fileName, out List<string> _ScriptInfo)
        {
            Script_Processor _Processor = new Script_Processor(fileName);
            // Indexing the report at 0 requires the processor to yield at least one line; an empty
            // list throws.
            Console.Write(_Processor.lsReport[0]);

            //Script 讀取
            _ScriptInfo = new List<string>();
            // Any line containing '#' anywhere is dropped, not only lines that start with it. For
            // example, "Run #2" is dropped, "Item1" is kept and "" is dropped.
            _ScriptInfo.AddRange(_Processor.lsReport.FindAll(x => !x.Contains("#") && x != ""));
            // If every line was filtered out, _ScriptInfo is empty and this index throws
            // ArgumentOutOfRangeException.
            Console.Write(_ScriptInfo[0]);
        }


        /// <summary>
        /// This is the same test as the filter in LoadScript: it is true for a line that is not
        /// empty and has no '#'.
        /// </summary>
        private static Predicate<string> qp = (string x) => { return !x.Contains("#") && x != ""; };
        #endregion
    }
}
