/*
 * Wraps a MethodClass command object for one selected device. It exposes thin "_API" pass-throughs
 * and builds multi-step flows on top of them: touch-mode switching, version, CRC and panel
 * readouts, firmware-mode checks, block download over dual USB, flash erase and bridge interface
 * setup. Readout methods append text sections to a caller-owned InfoMsg and store raw bytes into
 * LocalVariable.Var_Multi, which the constructor takes from the MethodClass. Mode checks record
 * the result in FW_Upgrade_DevStatus.Master_Mode. Many members are virtual and return false, empty
 * or default output here, so a derived flow class supplies the protocol-specific behaviour.
 */
namespace FuncMethodCmd.CommandFlow
{
	public partial class FlowClass
	{
		/// <summary>
		/// Command layer that every pass-through and composed flow in this class delegates to. It
		/// is set once by the constructor.
		/// </summary>
		protected MethodClass m_MethodClass;

		public CyveNex.HID_API m_HID_API;

		public CommonExt.NotStaticVar LocalVariable;

		/// <summary>
		/// Backing value for CDCDelayTime. It starts at 0 and nothing here changes it except the
		/// property setter.
		/// </summary>
		private int iCDCDelayTime = 0;

		protected CommonExt.PaintTool_Var.enum_Pen_Status m_iTouchHover;

		public bool Is29SeriesBLmode = false;

		private bool LastTimeTouch = false;

		private int paint_copy_len = 0;

		public System.ComponentModel.BackgroundWorker paint_bgworker;

		public System.ComponentModel.BackgroundWorker drawline_bgworker;

		/// <summary>
		/// Index of the device this instance drives. It is -1 until the constructor runs, then it
		/// indexes lsMain_USBDevInfo and tags progress messages.
		/// </summary>
		protected int m_iSelectedDev = -1;

		protected ThirdPartyTools.DynamicTool MyTool = new ThirdPartyTools.DynamicTool();

		private CommonExt.REPORT_ID LongPktReportID = CommonExt.REPORT_ID._0X03;

		/// <summary>
		/// Starts true and is cleared by the constructor when the tool runs in ITS_Tool mode.
		/// </summary>
		private bool m_bStart2Received0x0C = true;

		protected int iINT_Timeout = 5000;

		private System.Collections.Queue inputDataQ = new System.Collections.Queue();

		private readonly object _lock = new object();

		/// <summary>
		/// Starts true and is cleared by the constructor if a directory named NoReportCommonFlow
		/// exists, resolved relative to the current working directory.
		/// </summary>
		private bool use_commonflow = true;

		private System.Threading.AutoResetEvent _WaitTask = new System.Threading.AutoResetEvent(false);

		private ThirdPartyTools.INI_Tool MY_INI = new ThirdPartyTools.INI_Tool(CommonExt.ITS_Directory.Setting_INI);

		protected ThirdPartyTools.INI_Tool CDC_Tool_INI = new ThirdPartyTools.INI_Tool(CommonExt.ITS_Directory.CDCTool_INI);

		private System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();

		private byte[] paint_buf = new byte[512];

		private CommonExt.TransformPos_delegate m_TransformPos;

		public System.Threading.ManualResetEvent paint_WaitHandle = new System.Threading.ManualResetEvent(false);

		public System.Threading.ManualResetEvent drawline_WaitHandle = new System.Threading.ManualResetEvent(false);

		/// <summary>
		/// Stores the device index, command object and HID handle, and takes LocalVariable from the
		/// MethodClass. Two environment checks then adjust flags: ITS_Tool mode clears
		/// m_bStart2Received0x0C, and the marker directory turns use_commonflow off.
		/// </summary>
		public FlowClass(int inIndex, CyveNex.HID_API _HidAPI, ref MethodClass _MethodClass)
		{
			this.m_iSelectedDev = inIndex;
			this.m_MethodClass = _MethodClass;
			this.m_HID_API = _HidAPI;
			this.LocalVariable = _MethodClass.LocalVariable;
			if (CommonExt.StaticVar._ITSTool_Var == CommonExt.enMode.ITS_Tool)
			{
				this.m_bStart2Received0x0C = false;
			}
			if (System.IO.Directory.Exists("NoReportCommonFlow"))
			{
				this.use_commonflow = false;
			}
		}

		public int CDCDelayTime
		{
			get
			{
				return this.iCDCDelayTime;
			}
			set
			{
				this.iCDCDelayTime = value;
			}
		}

		public void Set_Delay_ms_API(int iDelay)
		{
			this.m_MethodClass.Set_Delay_ms(iDelay);
		}

		public void Stop_ListenInterrupt_API()
		{
			this.m_MethodClass.Stop_ListenInterrupt();
		}

		public void Switch_AckMode_API(bool b_En)
		{
			this.m_MethodClass.Switch_AckMode(b_En);
		}

		public bool isI2C(CommonExt.DEV_INTERFACE_TYPE devType)
		{
			return this.m_MethodClass.isI2C(devType);
		}

		public bool isHID(CommonExt.DEV_INTERFACE_TYPE devType)
		{
			return this.m_MethodClass.isHID(devType);
		}

		internal bool Get_FWMode_Check_API(out int ReturnData)
		{
			return this.m_MethodClass.Get_FWMode_Check(out ReturnData);
		}

		public bool Get_CoreVersion_API(out byte[] ReturnValue)
		{
			return this.m_MethodClass.Get_CoreVersion(out ReturnValue);
		}

		internal bool Get_ProtocolVersion_API(out byte[] ReturnValue)
		{
			return this.m_MethodClass.Get_ProtocolVersion(out ReturnValue);
		}

		/// <summary>
		/// Enters test mode, sends the tuning-mode command, checks the status only if the send
		/// succeeded, then returns to normal mode. If entering test mode fails, it returns false
		/// without sending anything. The base SetTouchMode returns false, so this only succeeds
		/// with a derived override.
		/// </summary>
		public virtual bool Set_FW_TuningMode(byte _mode)
		{
			bool flag = true;
			bool result;
			if (!this.SetTouchMode(CommonExt.TouchMode.TestMode, Command._SWITCH.Dis))
			{
				result = false;
			}
			else
			{
				if (this.m_MethodClass.Set_FW_TuningMode_Cmd(_mode, CommonExt.CMD_Type.Send))
				{
					flag &= this.m_MethodClass.Check_FW_TuningMode_Status(_mode);
				}
				else
				{
					flag = false;
				}
				// Runs even after a failed send or status check, so the device is still put back
				// into normal mode; its result is ANDed into the outcome.
				flag &= this.SetTouchMode(CommonExt.TouchMode.NormalMode, Command._SWITCH.Dis);
				result = flag;
			}
			return result;
		}

		/// <summary>
		/// Powers the bridge off only when asked to; otherwise it does nothing in this base class.
		/// </summary>
		public virtual void TP_BackToNormal(bool bBridgePowerOff)
		{
			if (bBridgePowerOff)
			{
				this.m_MethodClass.SetBridgePwr_Dis(null);
			}
		}

		/// <summary>
		/// Base version does nothing and reports failure; derived flows override this and the
		/// following virtual members.
		/// </summary>
		public virtual bool Updata_KernelVersion(CommonExt.FW_MODE NowDeviceFW_Mode, ref string InfoMsg, ref string strErrMessage)
		{
			return false;
		}

		public virtual bool Update_CoreVersion(ref string InfoMsg, ref string strErrMessage)
		{
			return false;
		}

		public virtual bool UpdatePanelInfo(out string strOut, byte[] ReturnValue)
		{
			strOut = "";
			return false;
		}

		public virtual bool UART_Test(CommonExt.DataDirect _DataType, out int ReturnData)
		{
			ReturnData = -1;
			return false;
		}

		public virtual bool SetFW_Test_PinID()
		{
			return false;
		}

		public virtual bool GetFW_Test_PinID(out int ReturnData)
		{
			ReturnData = 0;
			return false;
		}

		public virtual void Update_TuningSupportMode()
		{
		}

		public bool Get_Multi_FWMode_Check_API(int iIC_Counts, out byte[] ReturnValue)
		{
			return this.m_MethodClass.Get_Multi_FWMode_Check(iIC_Counts, out ReturnValue);
		}

		/// <summary>
		/// Picks the kernel-info read or the kernel-version read from the bUseKernelInfo flag.
		/// NowDeviceFW_Mode is only passed on in the second case.
		/// </summary>
		public bool Get_KernelVersion_API(CommonExt.FW_MODE NowDeviceFW_Mode, out byte[] ReturnValue)
		{
			bool result;
			if (this.LocalVariable.Var_Multi.bUseKernelInfo)
			{
				result = this.m_MethodClass.Get_KernelInfo(out ReturnValue);
			}
			else
			{
				result = this.m_MethodClass.Get_KernelVersion(NowDeviceFW_Mode, out ReturnValue);
			}
			return result;
		}

		/// <summary>
		/// Reads one mode byte per IC and a space-separated hex CRC string, then appends "[Current
		/// Mode]" and "[FW CRC]" sections. Mode bytes sit at even indices of the mode array, and
		/// index/2 selects the matching CRC. Example: a 6-byte mode array with CRC text "1A2B 3C4D
		/// 5E6F" gives master mode array[0] with CRC 0x1A2B, then slaves array[2] and array[4] with
		/// CRCs 0x3C4D and 0x5E6F.
		/// </summary>
		public void Update_Multi_FWMode(ref string InfoMsg)
		{
			byte[] array = new byte[0];
			this.Get_Multi_FWMode_Check_API(this.LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts, out array);
			string text = "";
			this.Get_AP_CRC_C7_API(this.LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts, out text);
			string[] value = text.Split(new char[]
			{
				' '
			});
			// Splits on spaces, drops the empty tokens left by repeated spaces, and parses each
			// remaining token as hex; a non-hex token makes Convert.ToInt32 throw FormatException.
			int[] array2 = System.Linq.Enumerable.ToArray<int>(System.Linq.Enumerable.Select<string, int>(System.Linq.Enumerable.Where<string>(value, (string x) => !string.IsNullOrEmpty(x)), (string x) => System.Convert.ToInt32(x, 16)));
			string text2 = "";
			string text3 = "";
			CommonExt._IC_STATUS_ _IC_STATUS_ = default(CommonExt._IC_STATUS_);
			int num = array2.Length;
			// With no CRC tokens, only a failure line is appended and the mode section is skipped.
			if (num == 0)
			{
				InfoMsg = InfoMsg + "\r\n[FW CRC]\r\nRead CRC Failure!!\r\n";
				return;
			}
			_IC_STATUS_.CRC = new int[num];
			// Slaves are every IC after the master, so one fewer slot than CRC entries.
			_IC_STATUS_.Slave_Mode = new CommonExt.FW_MODE[num - 1];
			int num2 = 0;
			int num3 = 0;
			while (num3 < array.Length)
			{
				// Maps the even mode-array step onto the CRC index; for example, steps 0, 2 and 4
				// become CRC slots 0, 1 and 2.
				int num4 = num3 / 2;
				_IC_STATUS_.CRC[num4] = array2[num3 / 2];
				// The first pair describes the master; every later pair is a slave, stored in
				// order through num2.
				if (num3 == 0)
				{
					_IC_STATUS_.Master_Mode = (CommonExt.FW_MODE)array[num3];
					string text4 = text2;
					text2 = string.Concat(new object[]
					{
						text4,
						CommonExt.DevObject.Master,
						" : ",
						_IC_STATUS_.Master_Mode,
						"\r\n"
					});
					string text5 = text3;
					text3 = string.Concat(new string[]
					{
						text5,
						CommonExt.DevObject.Master.ToString(),
						" : 0x",
						string.Format("{0:X4}", _IC_STATUS_.CRC[num4]),
						"\r\n"
					});
				}
				else
				{
					CommonExt.FW_MODE fW_MODE = (CommonExt.FW_MODE)array[num3];
					_IC_STATUS_.Slave_Mode[num2++] = fW_MODE;
					string text4 = text2;
					text2 = string.Concat(new object[]
					{
						text4,
						CommonExt.DevObject.Slave,
						" : ",
						fW_MODE,
						"\r\n"
					});
					string text5 = text3;
					text3 = string.Concat(new string[]
					{
						text5,
						CommonExt.DevObject.Slave.ToString(),
						" : 0x",
						string.Format("{0:X4}", _IC_STATUS_.CRC[num4]),
						"\r\n"
					});
				}
				num3 += 2;
			}
			// Both sections are appended only after the loop, mode section first.
			string text6 = InfoMsg;
			InfoMsg = string.Concat(new string[]
			{
				text6,
				"\r\n[Current Mode]\r\n",
				text2,
				"\r\n"
			});
			InfoMsg = InfoMsg + "[FW CRC]\r\n" + text3 + "\r\n";
		}

		public bool Get_FirmwareVersion_API(out byte[] ReturnValue)
		{
			return this.m_MethodClass.Get_FirmwareVersion(out ReturnValue);
		}

		public bool Read_DualUSB_Checksum_C7_API(int iDelay, out string returnData)
		{
			return this.m_MethodClass.Read_DualUSB_Checksum_C7(iDelay, out returnData);
		}

		/// <summary>
		/// Stores the returned bytes, then prints bytes 0–3 as the firmware version and bytes 4–7
		/// as the customer version. GetRange needs at least 8 bytes or it throws ArgumentException.
		/// Example: 01 02 03 04 … prints "0x01.0x02.0x03.0x04".
		/// </summary>
		public bool Updata_FirmwareVersion(ref string InfoMsg, ref string strErrMessage)
		{
			string text = "";
			byte[] array = new byte[0];
			bool result = this.Get_FirmwareVersion_API(out array);
			this.LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.Clear();
			this.LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.AddRange(array);
			text = string.Join(".", System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<byte, string>(System.Linq.Enumerable.ToList<byte>(array).GetRange(0, 4), (byte x) => string.Format("0x{0:X02}", x))));
			InfoMsg = InfoMsg + "[Firmware Version]" + "\r\n" + text + "\r\n";
			text = string.Join(".", System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<byte, string>(System.Linq.Enumerable.ToList<byte>(array).GetRange(4, 4), (byte x) => string.Format("0x{0:X02}", x))));
			InfoMsg = InfoMsg + "[Customer Version]" + "\r\n" + text + "\r\n";
			// An all-zero stored version is reported as a mismatch and forces false, even when the
			// read itself succeeded.
			if (System.Linq.Enumerable.Sum(System.Linq.Enumerable.Select<byte, int>(this.LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer, (byte x) => (int)x)) == 0)
			{
				strErrMessage = strErrMessage + string.Format("Firmware Version not match!!\r\n", new object[0]);
				InfoMsg = InfoMsg + string.Format("Firmware Version not match!!\r\n", text);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Prints every returned byte, but the stored Protocol_VerNum is built only from the first
		/// three. Example: 03 02 01 becomes Version 3.2.1. With fewer than three bytes it returns
		/// false and leaves the stored version as it was.
		/// </summary>
		public bool Update_ProtocolVersion(ref string InfoMsg)
		{
			string value = "";
			byte[] array = new byte[0];
			bool result = this.m_MethodClass.Get_ProtocolVersion(out array);
			value = string.Join(".", System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<byte, string>(array, (byte x) => string.Format("0x{0:X02}", x))));
			InfoMsg = InfoMsg + "\r\n[Protocol Version]\r\n" + value + "\r\n";
			if (array.Length < 3)
			{
				return false;
			}
			// Only the first three bytes become the stored version.
			this.LocalVariable.Var_Multi.Protocol_VerNum = new System.Version((int)array[0], (int)array[1], (int)array[2]);
			return result;
		}

		/// <summary>
		/// In AP mode it rebuilds ModuleName from bytes 10–27 for kernel info, or from byte 6 to
		/// the end otherwise, and prints it as ASCII. In BL mode it only sets Is29SeriesBLmode,
		/// plus flash details for non-kernel data. Any other mode changes nothing.
		/// </summary>
		protected void Update_ModuleName(CommonExt.FW_MODE NowDeviceFW_Mode, bool bKernelInfo, byte[] ReturnValue, ref string InfoMsg)
		{
			string value = "";
			if (NowDeviceFW_Mode == CommonExt.FW_MODE.AP_MODE)
			{
				this.LocalVariable.Var_Multi.DevPanelInfo.ModuleName.Clear();
				if (bKernelInfo)
				{
					this.LocalVariable.Var_Multi.DevPanelInfo.ModuleName.AddRange(System.Linq.Enumerable.ToList<byte>(ReturnValue).GetRange(10, 18));
				}
				else
				{
					this.LocalVariable.Var_Multi.DevPanelInfo.ModuleName.AddRange(System.Linq.Enumerable.ToList<byte>(ReturnValue).GetRange(6, ReturnValue.Length - 6));
				}
				InfoMsg = InfoMsg + "[Module Name]" + "\r\n" + ThirdPartyTools.StringTool.ASCIIToString(this.LocalVariable.Var_Multi.DevPanelInfo.ModuleName.ToArray()) + "\r\n";
				return;
			}
			if (NowDeviceFW_Mode == CommonExt.FW_MODE.BL_MODE)
			{
				if (bKernelInfo)
				{
					// Bytes are printed from the highest index down; for example, [9]=0x12,
					// [8]=0x34, [7]=0x56 give "0x123456" before the string comparison.
					string text = string.Format("0x{0:X02}{1:X02}{2:X02}", ReturnValue[9], ReturnValue[8], ReturnValue[7]);
					this.Is29SeriesBLmode = (text == "0x004020");
					return;
				}
				// The start address uses bytes 4, 3 and 2, highest first. Flash size is 2^byte5 ×
				// 64; for example, byte5 = 10 gives 65536 bytes.
				value = string.Format("DataFlash_StartAddr : 0x{0:X02}{1:X02}{2:X02}\nFlash Size : {3}bytes\r\n", new object[]
				{
					ReturnValue[4],
					ReturnValue[3],
					ReturnValue[2],
					System.Math.Pow(2.0, (double)ReturnValue[5]) * 64.0
				});
				InfoMsg = InfoMsg + "[Flash] " + "\r\n" + value + "\r\n";
				string text2 = string.Format("0x{0:X02}{1:X02}{2:X02}", ReturnValue[4], ReturnValue[3], ReturnValue[2]);
				this.Is29SeriesBLmode = (text2 == "0x02C000");
			}
		}

		/// <summary>
		/// The read result is not checked; the stored TuningVersion is replaced with whatever bytes
		/// came back, including an empty array.
		/// </summary>
		public void Update_TuningVersion(ref string InfoMsg)
		{
			string value = "";
			byte[] array = new byte[0];
			this.m_MethodClass.Get_TuningVersion(out array);
			this.LocalVariable.Var_Multi.DevPanelInfo.TuningVersion.Clear();
			this.LocalVariable.Var_Multi.DevPanelInfo.TuningVersion.AddRange(array);
			value = string.Join(".", System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<byte, string>(array, (byte x) => string.Format("0x{0:X02}", x))));
			InfoMsg = InfoMsg + "[Tuning Version]" + "\r\n" + value + "\r\n";
		}

		/// <summary>
		/// If the MCU value is defined in OldV3_MCU, it reads the C7 checksum with a 500 ms delay
		/// and prints it as at least four hex digits. Otherwise it reads the AP CRC and prints at
		/// least two digits. MCUs also defined in V3_MCU get a DATA line from the CA checksum. Each
		/// section shows only the first parsed token, so each read must yield at least one.
		/// </summary>
		public void Update_VerifyCode(ref string InfoMsg)
		{
			string text = "";
			if (ThirdPartyTools.EnumTool.IsEnumDefined<CommonExt.OldV3_MCU>(this.LocalVariable.Var_Multi.DevPanelInfo.MCU))
			{
				this.Get_Checksum_C7_API(500, out text);
				string[] value = text.Split(new char[]
				{
					' '
				});
				int[] array = System.Linq.Enumerable.ToArray<int>(System.Linq.Enumerable.Select<string, int>(System.Linq.Enumerable.Where<string>(value, (string x) => !string.IsNullOrEmpty(x)), (string x) => System.Convert.ToInt32(x, 16)));
				InfoMsg = InfoMsg + string.Format("[Check Code]\nAP: 0x{0:X4}\r\n", array[0]);
			}
			else
			{
				this.Get_AP_CRC_C7_API(this.LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts, out text);
				string[] value2 = text.Split(new char[]
				{
					' '
				});
				int[] array2 = System.Linq.Enumerable.ToArray<int>(System.Linq.Enumerable.Select<string, int>(System.Linq.Enumerable.Where<string>(value2, (string x) => !string.IsNullOrEmpty(x)), (string x) => System.Convert.ToInt32(x, 16)));
				InfoMsg = InfoMsg + string.Format("[Check Code]\nAP: 0x{0:X2}\r\n", array2[0]);
			}
			if (ThirdPartyTools.EnumTool.IsEnumDefined<CommonExt.V3_MCU>(this.LocalVariable.Var_Multi.DevPanelInfo.MCU))
			{
				this.Get_Checksum_CA_API(out text);
				string[] value3 = text.Split(new char[]
				{
					' '
				});
				int[] array3 = System.Linq.Enumerable.ToArray<int>(System.Linq.Enumerable.Select<string, int>(System.Linq.Enumerable.Where<string>(value3, (string x) => !string.IsNullOrEmpty(x)), (string x) => System.Convert.ToInt32(x, 16)));
				InfoMsg = InfoMsg + string.Format("DATA: 0x{0:X4}\r\n", array3[0]);
			}
		}

		/// <summary>
		/// Relies on the virtual Get_PanelInfo and UpdatePanelInfo; in the base class both produce
		/// empty output. The log call writes the whole accumulated InfoMsg, not just the panel
		/// part.
		/// </summary>
		public void Update_PanelInfo(ref string InfoMsg)
		{
			string empty = string.Empty;
			byte[] array = new byte[0];
			this.Get_PanelInfo(out array);
			this.UpdatePanelInfo(out empty, array);
			InfoMsg += empty;
			CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.LogHex, InfoMsg, new object[0]);
		}

		/// <summary>
		/// Reads the mode once. bIsDevErr becomes true when that read fails. The reported code 90
		/// is recorded as AP mode, 85 as BL mode, and anything else as unknown. The result compares
		/// the raw code with Expected's integer value.
		/// </summary>
		internal bool CheckDevMode(ref bool bIsDevErr, CommonExt.FW_MODE Expected)
		{
			int num = -1;
			bIsDevErr = !this.m_MethodClass.Get_FWMode_Check(out num);
			if (num == 90)
			{
				this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.AP_MODE;
			}
			else if (num == 85)
			{
				this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.BL_MODE;
			}
			else
			{
				this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.UNKNOW_MODE;
			}
			return num == (int)Expected;
		}

		/// <summary>
		/// Retries the mode read until it succeeds. The counter is tested before it is decremented,
		/// so with the start value 10 it makes up to 11 attempts (counter values 10 down to 0).
		/// Master_Mode is then set from the last code read, even if every attempt failed.
		/// </summary>
		public bool CheckDevMode(CommonExt.FW_MODE Expected)
		{
			int num = -1;
			bool flag = false;
			int num2 = 10;
			do
			{
				if (num2-- < 0)
				{
					break;
				}
				flag = this.m_MethodClass.Get_FWMode_Check(out num);
			}
			while (!flag);
			if (num == 90)
			{
				this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.AP_MODE;
			}
			else if (num == 85)
			{
				this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.BL_MODE;
			}
			else
			{
				this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.UNKNOW_MODE;
			}
			return num == (int)Expected;
		}

		/// <summary>
		/// Unlike the other overloads, a failed read returns false at once and leaves Master_Mode
		/// unchanged.
		/// </summary>
		internal bool CheckDevMode_DualUSB(CommonExt.FW_MODE Expected)
		{
			int num = -1;
			bool flag = this.m_MethodClass.Get_FWMode_Check_DualUSB(out num);
			bool result;
			if (!flag)
			{
				result = flag;
			}
			else
			{
				if (num == 90)
				{
					this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.AP_MODE;
				}
				else if (num == 85)
				{
					this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.BL_MODE;
				}
				else
				{
					this.LocalVariable.FW_Upgrade_DevStatus.Master_Mode = CommonExt.FW_MODE.UNKNOW_MODE;
				}
				result = (num == (int)Expected);
			}
			return result;
		}

		/// <summary>
		/// Switches test mode and then waits interval ms. The wait is skipped if the switch fails,
		/// and either failure returns false.
		/// </summary>
		internal bool SetTestMode(Command._SWITCH _status, int interval)
		{
			bool result;
			if (!this.m_MethodClass.SetTestMode(_status))
			{
				result = false;
			}
			else if (!this.m_MethodClass.Set_Delay_ms(interval))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		internal bool SetEngineerMode(Command._SWITCH _En)
		{
			return this.m_MethodClass.SetEngineerMode(_En);
		}

		/// <summary>
		/// Base version only writes "virtual" to the console and reports failure.
		/// </summary>
		public virtual bool Switch_FW_Mode(CommonExt.FW_MODE SelectMode, ref string strmessage, int iCodeBlock)
		{
			System.Console.WriteLine("virtual");
			return false;
		}

		public virtual bool Get_PanelInfo(out byte[] returnStrData)
		{
			returnStrData = new byte[0];
			return false;
		}

		public virtual bool Get_KeyInfo(out byte[] returnData)
		{
			returnData = null;
			return false;
		}

		public virtual bool SetTouchMode(CommonExt.TouchMode TouchMode, Command._SWITCH EngMode_En)
		{
			return false;
		}

		public virtual bool GetTouchMode(ref CommonExt.TouchMode TouchMode)
		{
			return false;
		}

		public virtual void Set_EnabledAP(object Parameter)
		{
		}

		/// <summary>
		/// Parameter must be text like "A1B2C3:D4E5F6". The first six characters of each
		/// colon-separated field are read as three hex byte pairs, here 0xA1, 0xB2, 0xC3, 0xD4,
		/// 0xE5 and 0xF6, and appended after the write-enable command. A field shorter than six
		/// characters throws. Only the first row of the 20-row script table is filled, and num = 1
		/// tells SrciptAction how many rows to run.
		/// </summary>
		public void Set_EnabledAP_DualUSB(object Parameter)
		{
			string[,] array = new string[20, 2];
			int num = 0;
			string text = Parameter.ToString();
			array[num, 0] = CommonExt.CMD_Type.Send.ToString();
			array[num, 1] = this.LocalVariable.Var_Multi.SendCMD_Format(new object[]
			{
				CommonExt.REPORT_ID._0X03,
				CommonExt.Head_0XA.BridgeW_0xA1,
				9,
				0,
				Command.TP_CMD_0XC.Set_Slave_Func_CB,
				128,
				Command.TP_CMD_0XC.Set_Write_En_C4,
				System.Convert.ToInt32(text.Split(new char[]
				{
					':'
				})[0].Substring(0, 2), 16),
				System.Convert.ToInt32(text.Split(new char[]
				{
					':'
				})[0].Substring(2, 2), 16),
				System.Convert.ToInt32(text.Split(new char[]
				{
					':'
				})[0].Substring(4, 2), 16),
				System.Convert.ToInt32(text.Split(new char[]
				{
					':'
				})[1].Substring(0, 2), 16),
				System.Convert.ToInt32(text.Split(new char[]
				{
					':'
				})[1].Substring(2, 2), 16),
				System.Convert.ToInt32(text.Split(new char[]
				{
					':'
				})[1].Substring(4, 2), 16)
			});
			num++;
			this.m_MethodClass.SrciptAction(num, array);
		}

		public bool Get_FirmwareVersion_DualUSB(out byte[] returnData)
		{
			return this.m_MethodClass.Get_FirmwareVersion_DualUSB(out returnData);
		}

		/// <summary>
		/// Writes one code block in packets. Each pass arms a 30 s ack wait, writes from offset
		/// num2, and waits for the ack. If no ack arrives, it polls busy up to 30 times at 1000 ms;
		/// if that also fails, it aborts with false. After each pass it sends a progress
		/// percentage, either to the ITS console bar or as a window message.
		/// </summary>
		public bool vbDownload_V6_DualUSB(int iCodeBlock, int iMaxPacketSize, ref string strmessage)
		{
			bool flag = true;
			if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.ITS_Tool)
			{
				// Outside ITS_Tool mode, the progress item for this device index is initialised
				// with a range of 100 before writing starts.
				this.LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_INIT_TEST_ITEM_PROGRESS, (System.IntPtr)100, (System.IntPtr)((long)this.m_iSelectedDev));
			}
			int num = 0;
			bool flag2 = true;
			uint num2 = 0u;
			int num3 = 30000;
			do
			{
				this.SetWaitAckFlag(num3);
				byte[] oneBlockData = this.LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].OneBlockData;
				this.m_MethodClass.WriteData_DualUSB(oneBlockData, (int)num2, iMaxPacketSize, ref num);
				flag2 = this.WaitAck(num3, ref strmessage);
				if (!flag2)
				{
					int iRetryMax = 30;
					flag2 = this.PollingBusy(iRetryMax, 1000, false);
					if (!flag2)
					{
						strmessage = strmessage + string.Format("Polling busy Time Out!!\r\n", new object[0]);
						flag = false;
						break;
					}
				}
				// num is filled by WriteData_DualUSB through ref with the bytes it consumed, so
				// the offset advances by the real amount written.
				num2 += (uint)num;
				// If the final partial packet leaves at least 8 spare bytes, writing stops once
				// the offset reaches the block length. Otherwise it continues until length plus
				// one packet size. Example with 64-byte packets: a 1000-byte block (1000 % 64 =
				// 40, leaving 24 spare) stops at 1000. A 1020-byte block (60, leaving 4) runs
				// until 1084.
				if ((long)(iMaxPacketSize - this.LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].OneBlockData.Length % iMaxPacketSize) >= 8L)
				{
					flag2 = ((ulong)num2 < (ulong)((long)this.LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].OneBlockData.Length));
				}
				else
				{
					flag2 = ((ulong)num2 < (ulong)((long)this.LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].OneBlockData.Length + (long)iMaxPacketSize));
				}
				// Percentage of the block written; for example, 512 of 1000 bytes gives 51. It can
				// exceed 100 in the extra-packet case.
				long value = (long)((ulong)(num2 * 100u) / (ulong)((long)this.LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].OneBlockData.Length));
				string value2 = string.Format("{0}:{1}", CommonExt.TestItemNameDefine.FirmwareUpgrade, this.m_iSelectedDev);
				bool b = CommonExt.StaticVar._ITSTool_Var == CommonExt.enMode.ITS_Tool;
				object[] parameter;
				if (b)
				{
					parameter = new object[]
					{
						ThirdPartyTools._ITS_Console_.MsgType.Var_Control,
						ThirdPartyTools._ITS_Console_.BarEmployee.Progress_BarA,
						value
					};
				}
				else
				{
					parameter = new object[]
					{
						CommonExt.StaticVar.MainFormHandle,
						CommonExt.enWM_MSG.WM_UPDATE_TEST_ITEM_RESULT,
						(System.IntPtr)value,
						value2
					};
				}
				this.LocalVariable.Var_Multi.MultiDev_SendMSG(b, parameter);
			}
			while (flag2);
			if (!flag)
			{
				strmessage = strmessage + string.Format("CodeBlock_[{0}] Start to Program Code Failure!\r\n", iCodeBlock);
			}
			return flag;
		}

		/// <summary>
		/// Registers three enum types with Var_Multi; overrides can register more.
		/// </summary>
		public virtual void vfProtocolInit()
		{
			this.LocalVariable.Var_Multi.ProtocolEnumType(typeof(CommonExt.enPanel_Info));
			this.LocalVariable.Var_Multi.ProtocolEnumType(typeof(Command.enum_STATUS));
			this.LocalVariable.Var_Multi.ProtocolEnumType(typeof(Command.enum_VERSION));
		}

		public virtual bool Set_FW_Mode(CommonExt.FW_MODE Mode)
		{
			return true;
		}

		public bool SetSoftReset_API()
		{
			return this.m_MethodClass.SetSoftReset();
		}

		/// <summary>
		/// Surrounds the dual-USB mode switch with 300 ms waits on both sides and returns true
		/// whatever the device did.
		/// </summary>
		private bool HID_Switch_FW_Mode_DualUSB(CommonExt.FW_MODE SelectMode)
		{
			this.m_MethodClass.Set_Delay_ms(300);
			this.m_MethodClass.Set_FW_Mode_DualUSB(SelectMode);
			this.m_MethodClass.Set_Delay_ms(300);
			return true;
		}

		public virtual bool EndProgram(ref string strmessage)
		{
			return false;
		}

		public virtual bool I2C_EndProgram(ref string strmessage)
		{
			return false;
		}

		/// <summary>
		/// Enables ROM writes with the given end addresses and checksums, waits 5 ms, erases the
		/// data flash, then waits 500 ms. Results of these calls are not returned to the caller.
		/// </summary>
		public void BL_EraseTuningCode(int[] Writed_EndAddr, int[] Writed_Checksum, ref string strmessage)
		{
			this.m_MethodClass.Set_ROM_Write_En(Writed_EndAddr, Writed_Checksum);
			this.m_MethodClass.Set_Delay_ms(5);
			this.m_MethodClass.Set_EraseDataFlash_V3New();
			this.m_MethodClass.Set_Delay_ms(500);
		}

		/// <summary>
		/// Enters test mode and waits 1 s, enables ROM writes and waits 5 ms, then erases. I2C
		/// devices simply get a 1.5 s wait. Other devices stop the read monitor, re-enumerate HID
		/// devices and reopen the monitor. Both paths return true.
		/// </summary>
		public bool AP_EraseTuningCode(ref string strmessage)
		{
			this.m_MethodClass.SetTestMode(Command._SWITCH.En);
			this.m_MethodClass.Set_Delay_ms(1000);
			this.m_MethodClass.Set_ROM_Write_En();
			this.m_MethodClass.Set_Delay_ms(5);
			this.m_MethodClass.Set_EraseDataFlash();
			if (this.isI2C(CommonExt.StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].stuDeviceType))
			{
				this.MyTool.Delay_ms(1500L);
				return true;
			}
			this.g_StopReadMonitor(100);
			CyveNex.Static_HID.EnumDevice(0);
			this.g_OpenReadMonitor();
			return true;
		}

		/// <summary>
		/// Configures the bridge for I2C when byInterface is 0, otherwise for SPI. Steps run in a
		/// fixed order: IO power, I2C trigger config, ack mode, bridge power, bus clock, timing,
		/// read length, repeat start, and SPI header and chip-select delays for SPI only. The first
		/// failing step returns false and later steps are not sent.
		/// </summary>
		public bool BridgeSettingInit(int iBridgePwrOn)
		{
			int iI2CMode;
			if (this.LocalVariable.BriSettings_Var.byInterface != 0)
			{
				iI2CMode = 0;
			}
			else
			{
				iI2CMode = 1;
			}
			// flag true means I2C: the clock string is one hex byte (for example, clock 5 gives
			// ",0x05") and HostDelay is used. SPI instead sends clock plus phase/polarity and uses
			// HostSPIDelay.
			bool flag = iI2CMode != 0;
			string text = flag ? string.Format(",0x{0:X2}", this.LocalVariable.BriSettings_Var.byI2CClock_CM) : string.Format(",0x{0:X2},0x{1:X2}", this.LocalVariable.BriSettings_Var.bySPIClock_CM, this.LocalVariable.BriSettings_Var.bySPIPhaPol);
			int num = flag ? this.LocalVariable.BriSettings_Var.HostDelay : this.LocalVariable.BriSettings_Var.HostSPIDelay;
			// The chosen repeat-start setting is written into the shared static bridge settings,
			// so it also affects code that reads bridgeSetting elsewhere.
			CommonExt.StaticVar.bridgeSetting.m_bridge_var.bRepeatStart = ((this.LocalVariable.BriSettings_Var.byInterface == 0) ? this.LocalVariable.BriSettings_Var.bRepeatStart : this.LocalVariable.BriSettings_Var.bSPIRepeatStart);
			bool result;
			if (!this.m_MethodClass.vfSetIOPower(new int[]
			{
				this.LocalVariable.BriSettings_Var.VDD_CMD,
				this.LocalVariable.BriSettings_Var.VDDIO_CMD
			}))
			{
				result = false;
			}
			else if (!this.m_MethodClass.vfSetI2CAddConfig0(Command.Bridge_CMD.Key_I2C_Config_00, Command.I2C_TRIGER_CONFIG.LowLevel_Trigger))
			{
				result = false;
			}
			else
			{
				// An I2C clock setting of 4 or more turns ack mode off; lower values turn it on.
				// This check applies in SPI mode too.
				if (this.LocalVariable.BriSettings_Var.byI2CClock_CM >= 4)
				{
					this.m_MethodClass.Switch_AckMode(false);
				}
				else
				{
					this.m_MethodClass.Switch_AckMode(true);
				}
				if (!this.BridgePowerControl(CommonExt.Bridge._On, iBridgePwrOn))
				{
					result = false;
				}
				else if (!this.m_MethodClass.vfSetSMBHz(text))
				{
					result = false;
				}
				else if (!this.m_MethodClass.vfSetI2CTimeConfig(num))
				{
					result = false;
				}
				else if (!this.m_MethodClass.vfSetI2CReadLength(this.LocalVariable.BriSettings_Var.I2CReadLength))
				{
					result = false;
				}
				else if (!this.m_MethodClass.SetBridgeRepeatStart((Command._SWITCH)(CommonExt.StaticVar.bridgeSetting.m_bridge_var.bRepeatStart ? 0 : 1)))
				{
					result = false;
				}
				else
				{
					if (!flag)
					{
						if (!this.m_MethodClass.vfSetSPIHeader(string.Format(",0x{0:X2}", this.LocalVariable.BriSettings_Var.iSPIHeader)))
						{
							result = false;
							return result;
						}
						if (!this.m_MethodClass.vfSetSPISetCsDelay(this.LocalVariable.BriSettings_Var.iSPI_CS_Low_delay, this.LocalVariable.BriSettings_Var.iSPI_CS_High_delay))
						{
							result = false;
							return result;
						}
					}
					result = true;
				}
			}
			return result;
		}
	}
}
