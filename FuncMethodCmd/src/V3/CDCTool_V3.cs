/*
 * Holds the V3 CDC capture settings: a list of mode entries built from the mutual-mode enum, a
 * shared current selection, and the conversion of that selection into command bytes. The
 * constructor builds the list once and selects the mutual auto mode. NowSelect_CDC and
 * SetDefault_CDC_Type_Base change the selection. CDCTool_Init reads the device's resolution and
 * sign bits into the selection before vfSetAllParameter derives the chart title and the command
 * byte arrays. Short-test lists kept in Dic_ShortValue are converted to doubles for callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonExt;
using FuncMethodCmd;
using FuncMethodCmd.CommandFlow;
using ThirdPartyTools;

namespace FuncMethodCmd.V3
{
	public class CDCTool_V3 : CDCTool
	{
		/// <summary>
		/// CDC_Style is already an empty list from its field initializer, so the init call fills
		/// it. The selection is then looked up by the mode's enum position, which matches list
		/// order because entries are numbered in the order Enum.GetValues returns.
		/// </summary>
		public CDCTool_V3(int inIndex, FlowClass _FlowClass) : base(inIndex, _FlowClass)
		{
			this.LocalVariable = _FlowClass.LocalVariable;
			this.m_iDev = inIndex;
			object inputArr = this.CDC_Style;
			this.CDC_Contain_Init(ref inputArr, true);
			this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC = this.CDC_Style[EnumTool.GetEnumIndex(V3_CDC_MODE_Define.CDC_Type_Mutual.Cap_MUTUAL_AUTO)];
		}

		public int inDACOption;

		private List<V3_CDC_MODE_Define.CDC_Contain> CDC_Style = new List<V3_CDC_MODE_Define.CDC_Contain>();

		/// <summary>
		/// The packet size depends on the interface: a CDC_ACM device uses the 32 size and any
		/// other type uses the 60 size.
		/// </summary>
		protected override CommonExt.PacketSz ReturnFW_PrePacketSize
		{
			get
			{
				return (StaticVar.lsMain_USBDevInfo[this.m_iDev].stuDeviceType != DEV_INTERFACE_TYPE.CDC_ACM) ? CommonExt.PacketSz.PacketSz_60_ : CommonExt.PacketSz.PacketSz_32_;
			}
		}

		/// <summary>
		/// Returns false and leaves the outputs untouched if any of the four short lists is empty.
		/// Otherwise it appends, as doubles, the SubtractTwoArray results of X1 with X2 and of Y1
		/// with Y2. The output lists are added to, not cleared, so callers must pass empty lists to
		/// avoid mixing runs.
		/// </summary>
		public override bool AssignDiffArray(ref List<double> X_DIFF_Array, ref List<double> Y_DIFF_Array)
		{
			bool result;
			if (this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.SHORT_X2].ListArray.Count == 0)
			{
				result = false;
			}
			else if (this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.SHORT_X1].ListArray.Count == 0)
			{
				result = false;
			}
			else if (this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.SHORT_Y2].ListArray.Count == 0)
			{
				result = false;
			}
			else if (this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.SHORT_Y1].ListArray.Count == 0)
			{
				result = false;
			}
			else
			{
				int[] array = this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.SHORT_X1].ListArray.ToArray();
				int[] last = this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.SHORT_X2].ListArray.ToArray();
				X_DIFF_Array.AddRange(from x in ArrayTool.SubtractTwoArray(array, last, true)
				select (double)x);
				array = this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.SHORT_Y1].ListArray.ToArray();
				last = this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.SHORT_Y2].ListArray.ToArray();
				Y_DIFF_Array.AddRange(from y in ArrayTool.SubtractTwoArray(array, last, true)
				select (double)y);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Ignores INI, SectorName and the data format, and only converts the stored list for the
		/// given short name.
		/// </summary>
		public override List<double> AssignShortArray(INI_Tool INI, string SectorName, SHORT_NAME _SHORT_NAME, enShortDataFormat _ShortDataFormat)
		{
			return (from x in this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[_SHORT_NAME].ListArray
			select (double)x).ToList<double>();
		}

		/// <summary>
		/// Appends one entry per CDC_Type_Mutual value, numbered from 0 in enum order. inputArr
		/// must already hold a List of CDC_Contain, because it is cast without a check and is not
		/// cleared first. Each entry starts as 16-bit unsigned for both mutual and self data, which
		/// CDCTool_Init may later correct.
		/// </summary>
		public override void CDC_Contain_Init(ref object inputArr, bool bRegMenuEn)
		{
			List<V3_CDC_MODE_Define.CDC_Contain> list = (List<V3_CDC_MODE_Define.CDC_Contain>)inputArr;
			string[] names = Enum.GetNames(typeof(V3_CDC_MODE_Define.CDC_Type_Mutual));
			V3_CDC_MODE_Define.CDC_Contain[] array = new V3_CDC_MODE_Define.CDC_Contain[names.Length];
			int num = 0;
			foreach (V3_CDC_MODE_Define.CDC_Type_Mutual cdc_Type_Mutual in (V3_CDC_MODE_Define.CDC_Type_Mutual[])Enum.GetValues(typeof(V3_CDC_MODE_Define.CDC_Type_Mutual)))
			{
				// A mode has a self counterpart when CDC_Type_Self defines the same name with
				// _SELF appended; otherwise the lookup falls back to Cap_MUTUAL_AUTO, which means
				// none. For example, mode X gets IS_M_S_OPEN and IS_RESULT_JITTER only if X_SELF
				// exists.
				string value = string.Format("{0}_SELF", cdc_Type_Mutual.ToString());
				value = (Enum.IsDefined(typeof(V3_CDC_MODE_Define.CDC_Type_Self), value) ? value : V3_CDC_MODE_Define.CDC_Type_Self.Cap_MUTUAL_AUTO.ToString());
				V3_CDC_MODE_Define.CDC_Type_Self cdc_Type_Self = (V3_CDC_MODE_Define.CDC_Type_Self)Enum.Parse(typeof(V3_CDC_MODE_Define.CDC_Type_Self), value);
				bool flag = cdc_Type_Self != V3_CDC_MODE_Define.CDC_Type_Self.Cap_MUTUAL_AUTO;
				enCDCSMStyle encdcsmstyle = flag ? (enCDCSMStyle.Mutual | enCDCSMStyle.IS_M_S_OPEN | enCDCSMStyle.IS_RESULT_JITTER) : enCDCSMStyle.Mutual;
				// The same lookup is done for a key counterpart with _KEY appended, falling back
				// to Cap_NO_KEY. A found key only adds the Key flag to the style.
				string value2 = string.Format("{0}_KEY", cdc_Type_Mutual.ToString());
				value2 = (Enum.IsDefined(typeof(V3_CDC_MODE_Define.CDC_Type_Key), value2) ? value2 : V3_CDC_MODE_Define.CDC_Type_Key.Cap_NO_KEY.ToString());
				V3_CDC_MODE_Define.CDC_Type_Key cdc_Type_Key = (V3_CDC_MODE_Define.CDC_Type_Key)Enum.Parse(typeof(V3_CDC_MODE_Define.CDC_Type_Key), value2);
				bool flag2 = cdc_Type_Key != V3_CDC_MODE_Define.CDC_Type_Key.Cap_NO_KEY;
				encdcsmstyle |= (flag2 ? (encdcsmstyle | enCDCSMStyle.Key) : encdcsmstyle);
				array[num] = new V3_CDC_MODE_Define.CDC_Contain(new object[]
				{
					num,
					cdc_Type_Mutual.Desc(),
					cdc_Type_Mutual,
					cdc_Type_Mutual,
					cdc_Type_Self,
					cdc_Type_Key,
					encdcsmstyle,
					V3_CDC_MODE_Define._DATA_Resolution._16_BITS,
					V3_CDC_MODE_Define._CDC_Signed._UNSIGNED,
					V3_CDC_MODE_Define._DATA_Resolution._16_BITS,
					V3_CDC_MODE_Define._CDC_Signed._UNSIGNED
				});
				num++;
			}
			list.AddRange(array);
			// When requested, the form first receives the item count, then one message per entry
			// carrying its index and its mutual mode value.
			if (bRegMenuEn)
			{
				this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.s_Message_rev_cdc_add_items, (IntPtr)list.Count, IntPtr.Zero);
				foreach (V3_CDC_MODE_Define.CDC_Contain cdc_Contain in list)
				{
					this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.s_Message_rev_cdc_add_items, (IntPtr)cdc_Contain.index, (IntPtr)((int)cdc_Contain.Mutual_CDC_Name));
				}
			}
		}

		/// <summary>
		/// In boot mode nothing is read and true is returned. Otherwise the order matters: the
		/// buffer is reset, the device is made ready, and the resolution and sign bits are read
		/// into the current selection before vfSetAllParameter runs, because its chart title shows
		/// those resolutions. iFrameCount, isHopping and is_commonflow are not used here.
		/// </summary>
		public override bool CDCTool_Init(INI_Tool INI, bool bStripMenuItemCheck, int? iFrameCount, bool FromSenTest_V6, bool isHopping = false, bool is_commonflow = false)
		{
			string text = "";
			this.m_FlowClass.CDC_Buff_Reset();
			if (StaticVar.lsMain_USBDevInfo[this.m_iDev].NowDevStatus != DevStatus.BOOT_MODE)
			{
				if (!this.m_FlowClass.CDC_GetReady(false, ref text))
				{
					return false;
				}
				int[] array;
				if (!this.m_FlowClass.Get_CDC_Resolution(out array))
				{
					return false;
				}
				// Passed by ref to the shared field, so the update lands on the current selection
				// itself.
				this.UpdateDATA_Resolution(array, ref this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC);
				this.UpdateDATA_SignedUnsigned(array, ref this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC);
				this.vfSetAllParameter(INI, bStripMenuItemCheck, null, FromSenTest_V6, false, false);
			}
			return true;
		}

		/// <summary>
		/// Selects a mode by its display text. Text that matches no entry makes FindIndex return
		/// -1, and indexing the list with -1 throws ArgumentOutOfRangeException.
		/// </summary>
		public override void NowSelect_CDC(string MenuItemText)
		{
			int index = this.CDC_Style.FindIndex((V3_CDC_MODE_Define.CDC_Contain x) => x.strCDCFormatText.Equals(MenuItemText));
			this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC = this.CDC_Style[index];
		}

		/// <summary>
		/// Only a selected raw mode is replaced, with the mutual auto entry from a freshly built
		/// list; any other selection is kept.
		/// </summary>
		public override void SetDefault_CDC_Type_Base()
		{
			object inputArr = null;
			bool flag = this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name != V3_CDC_MODE_Define.CDC_Type_Mutual.Cap_MUTUAL_RAW;
			if (!flag)
			{
				inputArr = new List<V3_CDC_MODE_Define.CDC_Contain>();
				this.CDC_Contain_Init(ref inputArr, false);
				this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC = ((List<V3_CDC_MODE_Define.CDC_Contain>)inputArr)[EnumTool.GetEnumIndex(V3_CDC_MODE_Define.CDC_Type_Mutual.Cap_MUTUAL_AUTO)];
			}
		}

		/// <summary>
		/// Applies the current selection. It optionally tells the form to highlight the entry, sets
		/// the chart title unless the mode is raw, copies the style flags, and splits the command
		/// words into byte arrays, most significant byte first. For example, a mutual command of
		/// 0x123456 gives {0x12, 0x34, 0x56}, while one above 0xFFFFFF, such as 0x01020304, gives
		/// four bytes {1, 2, 3, 4}.
		/// </summary>
		public override void vfSetAllParameter(INI_Tool INI, bool bStripMenuItemCheck, int? iFrameCnt, bool FromSenTest_V6, bool isHopping = false, bool is_commonflow = false)
		{
			V3_CDC_MODE_Define.CDC_Contain v3_CDC_Contain = this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC;
			bool flag = bStripMenuItemCheck;
			if (flag)
			{
				this.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.s_Message_rev_CDC_Select_item, (IntPtr)v3_CDC_Contain.index, (IntPtr)0);
			}
			bool flag2 = v3_CDC_Contain.Mutual_CDC_Name != V3_CDC_MODE_Define.CDC_Type_Mutual.Cap_MUTUAL_RAW;
			if (flag2)
			{
				// Modes with a self counterpart show both the mutual and self resolutions in the
				// title; other modes show only the mutual one.
				bool flag3 = (v3_CDC_Contain.CDC_Data_Style & enCDCSMStyle.IS_RESULT_JITTER) == enCDCSMStyle.IS_RESULT_JITTER || (v3_CDC_Contain.CDC_Data_Style & enCDCSMStyle.IS_M_S_OPEN) == enCDCSMStyle.IS_M_S_OPEN;
				if (flag3)
				{
					this.LocalVariable._CDCTool_VAR.strTChartTitle = string.Format("{0} M{1} S{2}", v3_CDC_Contain.strCDCFormatText, v3_CDC_Contain.DATA_Resolution_Mutual, v3_CDC_Contain.DATA_Resolution_Self);
				}
				else
				{
					this.LocalVariable._CDCTool_VAR.strTChartTitle = string.Format("{0} M{1}", v3_CDC_Contain.strCDCFormatText, v3_CDC_Contain.DATA_Resolution_Mutual);
				}
			}
			this.LocalVariable.VarCDCTool_Multi.CDC_Data_Style = v3_CDC_Contain.CDC_Data_Style;
			bool flag4 = v3_CDC_Contain.Mutual_CDC_Name == V3_CDC_MODE_Define.CDC_Type_Mutual.Cap_MUTUAL_RAW;
			if (flag4)
			{
				// Raw mode always uses three bytes and sets neither the self nor the key
				// parameters.
				this.LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual = new int[]
				{
					(v3_CDC_Contain.Mutual_CDC_Command & 16711680) >> 16,
					(v3_CDC_Contain.Mutual_CDC_Command & 65280) >> 8,
					v3_CDC_Contain.Mutual_CDC_Command & 255
				};
			}
			else
			{
				bool flag5 = v3_CDC_Contain.Mutual_CDC_Command > 16777215;
				if (flag5)
				{
					this.LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual = new int[]
					{
						(int)(v3_CDC_Contain.Mutual_CDC_Command & 4278190080L) >> 24,
						(v3_CDC_Contain.Mutual_CDC_Command & 16711680) >> 16,
						(v3_CDC_Contain.Mutual_CDC_Command & 65280) >> 8,
						v3_CDC_Contain.Mutual_CDC_Command & 255
					};
				}
				else
				{
					this.LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual = new int[]
					{
						(v3_CDC_Contain.Mutual_CDC_Command & 16711680) >> 16,
						(v3_CDC_Contain.Mutual_CDC_Command & 65280) >> 8,
						v3_CDC_Contain.Mutual_CDC_Command & 255
					};
				}
				this.LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self = new int[]
				{
					(v3_CDC_Contain.Self_CDC_Command & 16711680) >> 16,
					(v3_CDC_Contain.Self_CDC_Command & 65280) >> 8,
					v3_CDC_Contain.Self_CDC_Command & 255
				};
				// Key command bytes are set only when the panel reports a hardware key mode;
				// otherwise the previous array is left as it was.
				bool flag6 = this.LocalVariable.VarCDCTool_Multi.IsHW_Key(this.LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
				if (flag6)
				{
					this.LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key = new int[]
					{
						(v3_CDC_Contain.MutualKey_CDC_Command & 16711680) >> 16,
						(v3_CDC_Contain.MutualKey_CDC_Command & 65280) >> 8,
						v3_CDC_Contain.MutualKey_CDC_Command & 255
					};
				}
			}
		}

		/// <summary>
		/// Each mode named in DataLengthIndex owns a bit mask applied to ReturnData[0]; a clear bit
		/// means 8-bit data and a set bit means 16-bit data. DAC modes use ReturnData[2] and
		/// DAC_DataLengthIndex instead. A mode found in neither enum keeps its current resolution.
		/// The matching _SELF name must also exist in the same enum, or Enum.Parse throws.
		/// </summary>
		private void UpdateDATA_Resolution(int[] ReturnData, ref V3_CDC_MODE_Define.CDC_Contain inCDC_Type)
		{
			int num = 0;
			string text = inCDC_Type.Mutual_CDC_Name.ToString();
			string text2 = text + "_SELF";
			bool flag = Enum.IsDefined(typeof(V3_CDC_MODE_Define.DataLengthIndex), inCDC_Type.Mutual_CDC_Name.ToString());
			if (flag)
			{
				num = ReturnData[0];
				num &= (int)Enum.Parse(typeof(V3_CDC_MODE_Define.DataLengthIndex), text);
				inCDC_Type.DATA_Resolution_Mutual = ((num == 0) ? V3_CDC_MODE_Define._DATA_Resolution._8_BITS : V3_CDC_MODE_Define._DATA_Resolution._16_BITS);
				num = ReturnData[0];
				num &= (int)Enum.Parse(typeof(V3_CDC_MODE_Define.DataLengthIndex), text2);
				inCDC_Type.DATA_Resolution_Self = ((num == 0) ? V3_CDC_MODE_Define._DATA_Resolution._8_BITS : V3_CDC_MODE_Define._DATA_Resolution._16_BITS);
			}
			else
			{
				flag = Enum.IsDefined(typeof(V3_CDC_MODE_Define.DAC_DataLengthIndex), inCDC_Type.Mutual_CDC_Name.ToString());
				if (flag)
				{
					num = ReturnData[2];
					num &= (int)Enum.Parse(typeof(V3_CDC_MODE_Define.DAC_DataLengthIndex), text);
					inCDC_Type.DATA_Resolution_Mutual = ((num == 0) ? V3_CDC_MODE_Define._DATA_Resolution._8_BITS : V3_CDC_MODE_Define._DATA_Resolution._16_BITS);
					num = ReturnData[2];
					num &= (int)Enum.Parse(typeof(V3_CDC_MODE_Define.DAC_DataLengthIndex), text2);
					inCDC_Type.DATA_Resolution_Self = ((num == 0) ? V3_CDC_MODE_Define._DATA_Resolution._8_BITS : V3_CDC_MODE_Define._DATA_Resolution._16_BITS);
				}
			}
		}

		/// <summary>
		/// Sign uses the same scheme: Data_SIGN masks test ReturnData[1] and DAC_Data_SIGN masks
		/// test ReturnData[2], and a set bit means signed. For example, with a mask of 4 and a
		/// ReturnData[1] of 6, 6 &amp; 4 = 4, which gives signed.
		/// </summary>
		private void UpdateDATA_SignedUnsigned(int[] ReturnData, ref V3_CDC_MODE_Define.CDC_Contain inCDC_Type)
		{
			int num = 0;
			string text = inCDC_Type.Mutual_CDC_Name.ToString();
			string text2 = text + "_SELF";
			bool flag = Enum.IsDefined(typeof(V3_CDC_MODE_Define.Data_SIGN), inCDC_Type.Mutual_CDC_Name.ToString());
			if (flag)
			{
				num = ReturnData[1];
				num &= (int)Enum.Parse(typeof(V3_CDC_MODE_Define.Data_SIGN), text);
				inCDC_Type.CDC_Signed_Mutual = ((num == 0) ? V3_CDC_MODE_Define._CDC_Signed._UNSIGNED : V3_CDC_MODE_Define._CDC_Signed._SIGNED);
				num = ReturnData[1];
				num &= (int)Enum.Parse(typeof(V3_CDC_MODE_Define.Data_SIGN), text2);
				inCDC_Type.CDC_Signed_Self = ((num == 0) ? V3_CDC_MODE_Define._CDC_Signed._UNSIGNED : V3_CDC_MODE_Define._CDC_Signed._SIGNED);
			}
			else
			{
				flag = Enum.IsDefined(typeof(V3_CDC_MODE_Define.DAC_Data_SIGN), inCDC_Type.Mutual_CDC_Name.ToString());
				if (flag)
				{
					num = ReturnData[2];
					num &= (int)Enum.Parse(typeof(V3_CDC_MODE_Define.DAC_Data_SIGN), text);
					inCDC_Type.CDC_Signed_Mutual = ((num == 0) ? V3_CDC_MODE_Define._CDC_Signed._UNSIGNED : V3_CDC_MODE_Define._CDC_Signed._SIGNED);
					num = ReturnData[2];
					num &= (int)Enum.Parse(typeof(V3_CDC_MODE_Define.DAC_Data_SIGN), text2);
					inCDC_Type.CDC_Signed_Self = ((num == 0) ? V3_CDC_MODE_Define._CDC_Signed._UNSIGNED : V3_CDC_MODE_Define._CDC_Signed._SIGNED);
				}
			}
		}

		/// <summary>
		/// Reads key CDC data with the 24-bit decode type and returns the flow's result.
		/// </summary>
		protected override bool KeyCDC_Main(ref string strErrCode)
		{
			return this.m_FlowClass.Get_KeyCDC(enCDC_DecodeType.DECODE_24_BITS_TYPE, ref strErrCode);
		}
	}
}
