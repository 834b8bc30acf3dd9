/*
 * Adapts the shared device flow to V3: the mode checks delegate directly to the flow, and
 * Get_IC_Information gathers version and panel details into one message.
 */
using CommonExt;
using FuncMethodCmd;
using FuncMethodCmd.CommandFlow;

namespace FuncMethodCmd.V3
{
	public class DeviceMain_V3 : DeviceMain
	{
		public DeviceMain_V3(int inIndex, FlowClass _FlowClass) : base(inIndex, _FlowClass)
		{
			this.LocalVariable = _FlowClass.LocalVariable;
		}

		public override bool CheckDevMode_API(ref bool bIsDevErr, FW_MODE Expected)
		{
			return this.m_FlowClass.CheckDevMode(ref bIsDevErr, Expected);
		}

		public override bool CheckDevMode_API(FW_MODE Expected)
		{
			return this.m_FlowClass.CheckDevMode(Expected);
		}

		/// <summary>
		/// Protocol, firmware and kernel versions are read in every mode; core version, verify
		/// code, panel info and tuning modes are read only in AP mode. Because flag uses &amp;=,
		/// every read runs even after a failure, but only the four version reads affect the result.
		/// </summary>
		public override bool Get_IC_Information(FW_MODE NowDeviceFW_Mode, bool bReadCRC_En, ref string strInforMessage, ref string strErrMessage)
		{
			strInforMessage = "";
			bool flag = this.m_FlowClass.Update_ProtocolVersion(ref strInforMessage);
			flag &= this.m_FlowClass.Updata_FirmwareVersion(ref strInforMessage, ref strErrMessage);
			flag &= this.m_FlowClass.Updata_KernelVersion(NowDeviceFW_Mode, ref strInforMessage, ref strErrMessage);
			bool flag2 = NowDeviceFW_Mode == FW_MODE.AP_MODE;
			if (flag2)
			{
				flag &= this.m_FlowClass.Update_CoreVersion(ref strInforMessage, ref strErrMessage);
				this.m_FlowClass.Update_VerifyCode(ref strInforMessage);
				this.m_FlowClass.Update_PanelInfo(ref strInforMessage);
				this.m_FlowClass.Update_TuningSupportMode();
			}
			return flag;
		}
	}
}
