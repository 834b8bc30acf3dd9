/*
 * Finds the active Tx/Rx channel range of a V3 touch device. AutoScanChannel puts the device in
 * test mode and saves the four range bytes at offset 18 of the scan-channel info. It then writes a
 * widened range chosen per MCU by SetDefaultRange, captures open-mode CDC data through
 * GetOpen_Data, and hands that data to ScanRX and ScanTX, which fill channel_ret. MCUs listed in
 * OldV3_MCU scan Rx and Tx from one capture; other MCUs get a second widened write and a second
 * capture for Tx. Before returning, the saved range is written back and test mode is left.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CommonExt;
using FuncMethodCmd;
using FuncMethodCmd.CommandFlow;
using ThirdPartyTools;

namespace FuncMethodCmd.V3
{
	public class AutoScanCh_V3 : AutoScanCh
	{
		/// <summary>
		/// Caches the shared flow object and its LocalVariable, so the methods below work on the
		/// same CDC tool state and selection that the flow uses.
		/// </summary>
		public AutoScanCh_V3(int inIndex, ref GBV _GBV) : base(inIndex, ref _GBV)
		{
			this.m_GBV = _GBV;
			this.m_FlowClass = _GBV.Globe_Multi.m_Flow;
			this.LocalVariable = _GBV.Globe_Multi.m_Flow.LocalVariable;
		}

		/// <summary>
		/// Selects the mutual open mode from a freshly built mode list, resets the CDC buffer,
		/// applies that mode's parameters and runs one local CDC capture. The selection is stored
		/// in the shared V3_NowSelect_CDC, so it stays selected after the call. On failure the
		/// message is appended to strErrorMSG rather than replacing it.
		/// </summary>
		private bool GetOpen_Data(INI_Tool INI, ref string strErrorMSG)
		{
			object obj = new List<V3_CDC_MODE_Define.CDC_Contain>();
			this.m_GBV.Globe_Multi._CDCTool_.CDC_Contain_Init(ref obj, false);
			this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC = ((List<V3_CDC_MODE_Define.CDC_Contain>)obj)[EnumTool.GetEnumIndex(V3_CDC_MODE_Define.CDC_Type_Mutual.Cap_MUTUAL_OPEN)];
			this.m_FlowClass.CDC_Buff_Reset();
			// Must come after the selection above, because vfSetAllParameter reads
			// V3_NowSelect_CDC to build the command bytes.
			this.m_GBV.Globe_Multi._CDCTool_.vfSetAllParameter(INI, true, null, false, false, false);
			this.LocalVariable.VarCDCTool_Multi.bRunningStatus = true;
			this.LocalVariable.Var_Multi.bForceStopCDC = false;
			string strReadFileName = "";
			bool flag = false;
			bool bLoadFromINI_En = false;
			bool result;
			if (!this.m_GBV.Globe_Multi._CDCTool_.CDC_MainEntry_Local(ref strReadFileName, flag, bLoadFromINI_En))
			{
				strErrorMSG += "Failed to CDC_MainEntry_Local().\r\n";
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns true only when every step, the final restore and the test-mode exit all succeed.
		/// channel_ret is always a four-byte array that stays zero unless ScanRX or ScanTX write
		/// into it. Failures record a message in strIn, and that text is shown on the form only
		/// when the result is false.
		/// </summary>
		public override bool AutoScanChannel(INI_Tool INI, out byte[] channel_ret)
		{
			channel_ret = new byte[4];
			string strIn = "";
			bool flag = true;
			Array.Clear(channel_ret, 0, channel_ret.Length);
			byte[] array = new byte[22];
			byte[] array2 = new byte[4];
			bool bRangeRead = false;
			this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "SetTestMode\r\n");
			flag = this.m_GBV.Globe_Multi.m_Method_CMD.SetTestMode(Command._SWITCH.En);
			this.m_GBV.Globe_Multi.m_Method_CMD.Set_Delay_ms(200);
			if (!flag)
			{
				strIn = "Failed to SetTestMode()\r\n";
			}
			else
			{
				this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "====================\r\nGet original ragne:");
				int index_neg = 1;
				int size = 22;
				// Reads 22 bytes of scan-channel info starting at index 1. The range sits at
				// offsets 18 to 21, which the log formats as Tx start, Tx end, Rx start and Rx
				// end.
				flag = this.m_FlowClass.GetScanChInfo(index_neg, size, out array);
				if (!flag)
				{
					strIn = "Failed to GetScanChInfo().\n";
				}
				else
				{
					// Keeps the original range so it can be written back at the end. If
					// GetScanChInfo failed nothing is kept and no restore is written.
					Array.Copy(array, 18, array2, 0, 4);
					bRangeRead = true;
					string strIn2 = string.Format("Tx:{0}~{1} Rx:{2}~{3}\r\n", new object[]
					{
						array2[0],
						array2[1],
						array2[2],
						array2[3]
					});
					this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, strIn2);
					string text = "";
					// The first pass uses the Rx range (is_rx true). It also returns the MCU name
					// in text, and that name later decides whether a second Tx pass is needed.
					flag = this.SetDefaultRange(ref array, ref text, true);
					if (!flag)
					{
						strIn = "Failed to SetDefaultRange().\n";
					}
					else
					{
						this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "Get maximum ragne\r\n");
						strIn2 = string.Format("Tx range:{0}~{1} Rx range:{2}~{3}\r\n", new object[]
						{
							array[18],
							array[19],
							array[20],
							array[21]
						});
						this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, strIn2);
						int size2 = 26;
						flag = this.m_FlowClass.SetScanChInfo(array, size2);
						if (!flag)
						{
							strIn = "Failed to SetScanChInfo().\r\n";
						}
						else
						{
							string text2 = "";
							this.m_FlowClass.Update_PanelInfo(ref text2);
							this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "Get open data and scan Rx\n");
							flag = this.GetOpen_Data(INI, ref strIn);
							if (flag)
							{
								// ScanRX runs only when GetOpen_Data succeeded; if the capture
								// failed, flag is already false and strIn already holds its
								// message.
								if (!this.ScanRX(array, ref channel_ret, ref strIn))
								{
									strIn += "Failed to ScanRx()\n";
									flag = false;
								}
								else if (EnumTool.IsEnumDefined<OldV3_MCU>(text))
								{
									// OldV3_MCU devices scan Tx from the same capture and range
									// that were used for Rx.
									this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "Scan Tx\n");
									if (!this.ScanTX(array, ref channel_ret, ref strIn))
									{
										strIn += "Failed to ScanTx()\n";
										flag = false;
									}
								}
								else
								{
									// Other MCUs get a second pass: the Tx range (is_rx false)
									// replaces bytes 18 to 21, the info is written again, and a
									// new open capture feeds ScanTX.
									flag = this.SetDefaultRange(ref array, ref text, false);
									if (!flag)
									{
										strIn = "Failed to SetDefaultRange().\n";
									}
									else
									{
										this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "Get maximum ragne\r\n");
										strIn2 = string.Format("Tx range:{0}~{1} Rx range:{2}~{3}\r\n", new object[]
										{
											array[18],
											array[19],
											array[20],
											array[21]
										});
										this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, strIn2);
										flag = this.m_FlowClass.SetScanChInfo(array, size2);
										if (!flag)
										{
											strIn = "Failed to SetScanChInfo().\r\n";
										}
										else
										{
											this.m_FlowClass.Update_PanelInfo(ref text2);
											this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "Get open data and scan Tx\n");
											flag = this.GetOpen_Data(INI, ref strIn);
											if (flag && !this.ScanTX(array, ref channel_ret, ref strIn))
											{
												strIn += "Failed to ScanTx()\n";
												flag = false;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Restore runs on every path once the original range was read, including failures,
			// so the chip is not left with the widened range. flag uses &=, so an earlier failure
			// still fails the result even if the restore succeeds.
			if (bRangeRead)
			{
				Array.Copy(array2, 0, array, 18, 4);
				this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "====================\nRestore the original channel range\n");
				flag &= this.m_FlowClass.SetScanChInfo(array, 26);
			}
			if (!flag)
			{
				strIn += "Result failed.\r\n";
			}
			this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, "Exit Test Mode\n");
			// Test mode is switched off on every path, even when entering it failed. Its result is
			// and-ed into flag in the same way as the restore.
			flag &= this.m_GBV.Globe_Multi.m_Method_CMD.SetTestMode(Command._SWITCH.Dis);
			if (!flag)
			{
				strIn += "Failed to SetTestMode().\r\n";
			}
			this.m_GBV.Globe_Multi.m_Method_CMD.Set_Delay_ms(200);
			if (!flag)
			{
				this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, strIn);
			}
			return flag;
		}

		/// <summary>
		/// Writes a per-MCU range into bytes 18 to 21 of DefaultValue and returns the MCU name from
		/// panel info in Kernel_Ver. ILI2312 and ILI2315 have a single table that is copied in
		/// place. The other known MCUs have separate Rx (array) and Tx (array2) tables. An MCU that
		/// matches no case makes the method return false.
		/// </summary>
		private bool SetDefaultRange(ref byte[] DefaultValue, ref string Kernel_Ver, bool is_rx)
		{
			bool result = true;
			Kernel_Ver = this.LocalVariable.Var_Multi.DevPanelInfo.MCU;
			this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.AutoScanFormHandle, enWM_MSG.s_Message_rev_show, (IntPtr)1L, string.Format("MCU:{0}\n", Kernel_Ver));
			byte[] array = new byte[4];
			byte[] array2 = new byte[4];
			byte[] array3 = new byte[4];
			V3_MCU v3_MCU = EnumTool.ToEnum<V3_MCU>(Kernel_Ver);
			switch (v3_MCU)
			{
			case V3_MCU.ILI2312:
				array3 = new byte[]
				{
					0,
					45,
					0,
					79
				};
				Array.Copy(array3, 0, DefaultValue, 18, array3.Length);
				break;
			case V3_MCU.ILI2315:
				array3 = new byte[]
				{
					0,
					55,
					0,
					95
				};
				Array.Copy(array3, 0, DefaultValue, 18, array3.Length);
				break;
			case V3_MCU.ILI2510:
				array = new byte[]
				{
					0,
					35,
					0,
					62
				};
				array2 = new byte[]
				{
					0,
					53,
					0,
					44
				};
				break;
			case V3_MCU.ILI2511:
				array = new byte[]
				{
					0,
					23,
					0,
					40
				};
				array2 = new byte[]
				{
					0,
					41,
					0,
					22
				};
				Array.Copy(array, 0, DefaultValue, 18, array.Length);
				break;
			case V3_MCU.ILI2712:
				array = new byte[]
				{
					0,
					29,
					0,
					41
				};
				array2 = new byte[]
				{
					0,
					47,
					0,
					23
				};
				Array.Copy(array, 0, DefaultValue, 18, array.Length);
				break;
			default:
				result = false;
				break;
			}
			// For MCUs not listed in OldV3_MCU, this copy overwrites whatever a case wrote, so
			// is_rx picks the table: true writes array and false writes array2. For OldV3_MCU
			// devices, the copy made inside the case is the only write.
			if (!EnumTool.IsEnumDefined<OldV3_MCU>(Kernel_Ver))
			{
				if (is_rx)
				{
					Array.Copy(array, 0, DefaultValue, 18, array.Length);
				}
				else
				{
					Array.Copy(array2, 0, DefaultValue, 18, array2.Length);
				}
			}
			return result;
		}
	}
}
