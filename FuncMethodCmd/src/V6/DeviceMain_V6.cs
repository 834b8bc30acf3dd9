/*
 * Implements the V6 device layer by handing every operation to the shared FlowClass: it reads the
 * sensor pin ID, checks the device mode and builds a text report of IC information.
 * Get_IC_Information first runs the protocol, firmware and kernel version updates in order. In AP
 * mode it then adds core, tuning and panel details. If the protocol version is above AP_602 it can
 * add block CRCs, and an INI switch can add dual-USB details. Only the version updates decide the
 * returned flag; the other steps just append text to strInforMessage.
 */
namespace FuncMethodCmd.V6
{
    using CommonExt;
    using FuncMethodCmd.CommandFlow;
    using System;
    using System.Linq;
    using ThirdPartyTools;

    public class DeviceMain_V6 : DeviceMain
    {
        private int m_iDev;
        /// <summary>
        /// Each instance gets its own INI reader over the Setting_INI path, used below to decide
        /// whether dual-USB details are reported.
        /// </summary>
        private INI_Tool MY_SettingsINI = new INI_Tool(ITS_Directory.Setting_INI);

        public DeviceMain_V6(int inIndex, FlowClass _FlowClass) : base(inIndex, _FlowClass)
        {
            this.m_iDev = inIndex;
            // Takes the flow class's LocalVariable, so panel, protocol and block data are read
            // from the same object the flow class holds.
            base.LocalVariable = _FlowClass.LocalVariable;
        }

        public override bool _Sensor_ID(out int iResult)
        {
            iResult = 0;
            // The pin ID is read back only after the set step succeeds; on any failure iResult
            // stays 0.
            bool flag = base.m_FlowClass.SetFW_Test_PinID();
            if (flag)
            {
                flag &= base.m_FlowClass.GetFW_Test_PinID(out iResult);
            }
            return flag;
        }

        public override bool CheckDevMode_API(FW_MODE Expected)
        {
            return base.m_FlowClass.CheckDevMode(Expected);
        }

        public override bool CheckDevMode_API(ref bool bIsDevErr, FW_MODE Expected)
        {
            return base.m_FlowClass.CheckDevMode(ref bIsDevErr, Expected);
        }

        public override bool Get_IC_Information(FW_MODE NowDeviceFW_Mode, bool bReadCRC_En, ref string strInforMessage, ref string strErrMessage)
        {
            strInforMessage = "";
            bool flag = base.m_FlowClass.Update_ProtocolVersion(ref strInforMessage);
            if (!flag)
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "Update_ProtocolVersion Fail\r\n", new object[0]);
            }
            // The &= operator still runs each later update after a failure, so flag stays false
            // once any step fails and each following check logs again.
            flag &= base.m_FlowClass.Updata_FirmwareVersion(ref strInforMessage, ref strErrMessage);
            if (!flag)
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "Updata_FirmwareVersion Fail\r\n", new object[0]);
            }
            flag &= base.m_FlowClass.Updata_KernelVersion(NowDeviceFW_Mode, ref strInforMessage, ref strErrMessage);
            if (!flag)
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "Updata_KernelVersion Fail\r\n", new object[0]);
            }
            if (NowDeviceFW_Mode == FW_MODE.AP_MODE)
            {
                flag &= base.m_FlowClass.Update_CoreVersion(ref strInforMessage, ref strErrMessage);
                base.m_FlowClass.Update_TuningVersion(ref strInforMessage);
                base.m_FlowClass.Update_PanelInfo(ref strInforMessage);
                base.m_FlowClass.Update_TuningSupportMode();
                // Multi FW mode is skipped when the IC count is 0 or 0xFF.
                if ((base.LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts != 0) && (base.LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts != 0xff))
                {
                    base.m_FlowClass.Update_Multi_FWMode(ref strInforMessage);
                }
            }
            if (base.LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602)
            {
                if (bReadCRC_En)
                {
                    byte[] e;
                    // Blocks are counted from 1, so block 0 is not read; with BlockNumber 4 this
                    // reads blocks 1, 2 and 3.
                    for (int i = 1; i < base.LocalVariable.VarUpgrade_Multi.BlockNumber; i++)
                    {
                        if (base.m_FlowClass.ReadBlockCRC(i, out e))
                        {
                            // The CRC prints the high byte e[1] first, so e = {0x34, 0x12} gives
                            // 0x1234.
                            strInforMessage = strInforMessage + string.Format("Block_{0} CRC : 0x{1:X2}{2:X2}\n", i, e[1], e[0]);
                            continue;
                        }
                        strInforMessage = strInforMessage + string.Format("Block_{0} Timeout.", i);
                    }
                }
            }
            // The setting is re-read on every call and defaults to false when missing.
            bool flag2 = this.MY_SettingsINI.IniReadBool("Main", "Read_DualUSB_Info", false);
            if (flag2 && (NowDeviceFW_Mode == FW_MODE.AP_MODE))
            {
                byte[] buffer;
                string str = "";
                bool flag3 = base.m_FlowClass.Get_FirmwareVersion_DualUSB(out buffer);
                if (!flag3)
                {
                    // If the dual-USB version read fails, the report ends here without mode or
                    // checksum text, but the earlier result is still returned.
                    return flag;
                }
                // Each byte becomes 0xNN, joined by dots, so {1, 2} gives "0x01.0x02".
                str = string.Join(".", System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<byte, string>(buffer, x => string.Format("0x{0:X02}", x))));
                strInforMessage = strInforMessage + string.Format("[M2 Firmware Version]\n{0}\n\n", str);
                if (base.m_FlowClass.CheckDevMode_DualUSB(FW_MODE.AP_MODE))
                {
                    strInforMessage = strInforMessage + string.Format("[M2 Current Mode]\nMode : AP Mode\n\n", new object[0]);
                }
                else
                {
                    strInforMessage = strInforMessage + string.Format("[M2 Current Mode]\nMode : BL Mode\n\n", new object[0]);
                }
                string str2 = "";
                // The call's success is not checked; whatever str2 holds afterwards is appended.
                base.m_FlowClass.Read_DualUSB_Checksum_C7_API(200, out str2);
                strInforMessage = strInforMessage + string.Format("[M2 FW CheckSum]\nFW CheckSum : {0}\n", str2);
            }
            return flag;
        }
    }
}
