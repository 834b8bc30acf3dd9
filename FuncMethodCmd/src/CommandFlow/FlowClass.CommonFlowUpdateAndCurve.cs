/*
 * Runs touch-controller jobs over the selected HID device: firmware update, reading and decoding
 * an MP result, and a charge-curve scan, plus helpers for IC names and INI dump values. Each
 * device job stops the read monitor, reopens the HID handle from the selected entry of
 * StaticVar.lsMain_USBDevInfo, calls into CommonFlow, and then reopens the monitor or refreshes
 * the cached device info. The charge-curve scan writes its settings into the shared
 * CommonFlow.CDC.setting, and parse_charge_curve_data turns the returned native buffers into chart
 * rows in LocalVariable.ChargeCurveVar.
 */
using CommonExt;
using CyveNex;
using System;
using System.Xml.Serialization;
using System.Text;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using static FuncMethodCmd.CommonFlow;
using ThirdPartyTools;
using System.Data;

namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        #region ----Declare----

        #region ----Struct Type----

        #region ----report_data_t----
        public struct report_data
        {
            public bool is_touch;
            public CommonFlow.Report.touch_data touch;
            public CommonFlow.Report.pen_data pen;
        }

        #endregion
        #endregion

        #endregion

        #region ----Public Method----

        #region -----V6 Firmware Update----
        /// <summary>
        /// Starts the read monitor, runs the upgrade helper with the settings flags, then stops the
        /// monitor, reopens the HID handle and reloads the device info. The refresh runs whether or
        /// not the upgrade succeeded, so the cached info for m_iSelectedDev matches the device
        /// afterwards.
        /// </summary>
        public int fw_update(int id,string fw_path,ref CommonFlow.Update.ilitek_fw_settings set, IntPtr data)
        {
            TestItemNameDefine type;
            string calculateCheckcode = string.Empty;
            bool bResult = false;
            g_OpenReadMonitor();
            // Only id 18 selects a real test item (enum_InfoData_Version1); any other id passes
            // enum_Null to the helper.
            switch (id)
            {
                case 18:
                   type = TestItemNameDefine.enum_InfoData_Version1;
                    break;
                default :
                   type = TestItemNameDefine.enum_Null;
                    break;
            }
            calculateCheckcode = "";
            FirmwareUpgrade.hexPath = fw_path;
            // The helper reads the image from FirmwareUpgrade.hexPath, so the path must be set
            // first; it may also write a computed check code into calculateCheckcode.
            bResult = FlowClass_Wifi_COM.upgrade_helper(ref LocalVariable, type, set.force_update, set.fw_check_only, StaticVar.bIsConsole_present, ref calculateCheckcode);

            
            // The upgrade may leave the old handle unusable, so it is reopened before
            // api_update_ts_info and commonflow_get_info query the device.
            g_StopReadMonitor(100);
            m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
            CommonFlow.api_update_ts_info(LocalVariable.tpdev.dev);
            commonflow_get_info(LocalVariable.tpdev.dev, ref CommonFlow.info[m_iSelectedDev]);

            if (bResult)
                return 0;
            else
                return -1;
        }
        #endregion

        /// <summary>
        /// Reads the MP result from the device and decodes it only when the read returns zero or
        /// more; msg ends up holding whatever text CommonFlow.msg_str holds after these calls.
        /// </summary>
        public void read_then_decode_mp_result(out string msg)
        {
            // Clearing the shared buffer first keeps text from an earlier call out of this result.
            CommonFlow.msg_str = string.Empty;
            msg = string.Empty;
            // The monitor is stopped during the read and reopened afterwards, even when the read
            // fails.
            g_StopReadMonitor(100);
            m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
            if (CommonFlow.api_read_mp_result(LocalVariable.tpdev.dev) >= 0)
            {
                CommonFlow.api_decode_mp_result(LocalVariable.tpdev.dev);
            }
            g_OpenReadMonitor();
            msg += CommonFlow.msg_str;
        }

        #endregion

        #region ------ Charge Curve ------
        /// <summary>
        /// Copies nine points of native Int16 buffers and regroups them so each scan step becomes
        /// one row of nine Int32 values, added to the chart lists of the chosen data set. Rows are
        /// appended; nothing here clears earlier rows.
        /// </summary>
        private void parse_charge_curve_data(bool is_first, ref CommonFlow.CDC.charge_curve_settings curve)
        {
            Int16[][] dump_max = new Int16[9][];
            Int16[][] dump_avg = new Int16[9][];
            ChargeCurveTool_VAR.ChargeData_Type DataSet;

            for (int pts = 0; pts < 9; pts++)
            {
                dump_max[pts] = new Int16[curve.dump.steps];
                dump_avg[pts] = new Int16[curve.dump.steps];
                // Marshal.Copy reads exactly dump.steps values from each native pointer, so every
                // buffer must hold at least that many.
                Marshal.Copy(curve.pt[pts].dump_max, dump_max[pts], 0, curve.dump.steps);
                Marshal.Copy(curve.pt[pts].dump_avg, dump_avg[pts], 0, curve.dump.steps);
            }

            // Scan mode 0 fills the SellChargeData sets and any other mode fills the SweepC sets;
            // is_first picks the First or Second variant.
            if (curve.scan_mode == 0)
            {
                DataSet = is_first ? ChargeCurveTool_VAR.ChargeData_Type.SellChargeData_First : ChargeCurveTool_VAR.ChargeData_Type.SellChargeData_Second;
            }
            else
            {
                DataSet = is_first ? ChargeCurveTool_VAR.ChargeData_Type.SweepC_First : ChargeCurveTool_VAR.ChargeData_Type.SweepC_Second;
            }            
            
            LocalVariable.ChargeCurveVar.ChargeCurveData[DataSet].SpecRange = new Tuple<string, int, int, int>("Start,Step,End", (int)curve.dump.start, (int)curve.dump.step, (int)curve.dump.end);

            ChargeCurveTool_VAR.RawData mRawData = LocalVariable.ChargeCurveVar.ChargeCurveData[DataSet];
            // Example: with dump.steps = 3 this adds three rows to each list, and row 1 holds the
            // second value of each of the nine points.
            for (int idx = 0; idx < curve.dump.steps; idx++)
            {
                Int32[] tmpMaxValue = new Int32[9];
                Int32[] tmpAvgValue = new Int32[9];
                for (int pts = 0; pts < 9; pts++)
                {
                    tmpMaxValue[pts] = dump_max[pts][idx];
                    tmpAvgValue[pts] = dump_avg[pts][idx];
                }
                mRawData.Chart_MaxData.Add(tmpMaxValue);
                mRawData.Chart_AvgData.Add(tmpAvgValue);
            }

            // Mode 0 has only the dump sweep, so the charge buffers are not read.
            if (curve.scan_mode == 0)
            {
                return;
            }

            // The charge sweep fills the SweepD sets in the same way, using charge.steps and the
            // charge range.
            Int16[][] charge_max = new Int16[9][];
            Int16[][] charge_avg = new Int16[9][];
            for (int pts = 0; pts < 9; pts++)
            {
                charge_max[pts] = new Int16[curve.charge.steps];
                charge_avg[pts] = new Int16[curve.charge.steps];
                Marshal.Copy(curve.pt[pts].charge_max, charge_max[pts], 0, curve.charge.steps);
                Marshal.Copy(curve.pt[pts].charge_avg, charge_avg[pts], 0, curve.charge.steps);
            }
            DataSet = is_first ? ChargeCurveTool_VAR.ChargeData_Type.SweepD_First : ChargeCurveTool_VAR.ChargeData_Type.SweepD_Second;
            LocalVariable.ChargeCurveVar.ChargeCurveData[DataSet].SpecRange = new Tuple<string, int, int, int>("Start,Step,End", (int)curve.charge.start, (int)curve.charge.step, (int)curve.charge.end);

            mRawData = LocalVariable.ChargeCurveVar.ChargeCurveData[DataSet];
            for (int idx = 0; idx < curve.charge.steps; idx++)
            {
                Int32[] tmpMaxValue = new Int32[9];
                Int32[] tmpAvgValue = new Int32[9];
                for (int pts = 0; pts < 9; pts++)
                {
                    tmpMaxValue[pts] = charge_max[pts][idx];
                    tmpAvgValue[pts] = charge_avg[pts][idx];
                }
                mRawData.Chart_MaxData.Add(tmpMaxValue);
                mRawData.Chart_AvgData.Add(tmpAvgValue);
            }
        }

        /// <summary>
        /// Fills CommonFlow.CDC.setting from the default parameters of the selected scan mode, asks
        /// the device for the grid, then parses and frees the result. Returns 0 on success, or the
        /// negative code from cdc_get_grid, in which case nothing is parsed.
        /// </summary>
        public int charge_curve_main(bool is_first)
        {
            CommonFlow.CDC.setting.curve.prepared = false;
            ChargeCurveTool_VAR._Param curParam = LocalVariable.ChargeCurveVar.DefaultParam[LocalVariable.ChargeCurveVar.NowSelectedScanMode];
            CommonFlow.CDC.setting.curve.scan_mode = Convert.ToByte((byte)LocalVariable.ChargeCurveVar.NowSelectedScanMode);
            // Each value is masked to the width of its field before conversion, so Convert never
            // sees a value out of range.
            CommonFlow.CDC.setting.curve.dump.start = Convert.ToUInt16(curParam.SweepDump_Freq_Start & 0xffff);
            CommonFlow.CDC.setting.curve.dump.end = Convert.ToUInt16(curParam.SweepDump_Freq_End & 0xffff);
            CommonFlow.CDC.setting.curve.dump.step = Convert.ToByte(curParam.SweepDump_Freq_Step & 0xff);
            CommonFlow.CDC.setting.curve.dump.post_idle = Convert.ToUInt16(curParam.SweepDump_PostIdle & 0xffff);
            CommonFlow.CDC.setting.curve.dump.fix_val = Convert.ToUInt16(curParam.FixCharge & 0xffff);
            CommonFlow.CDC.setting.curve.charge.start = Convert.ToUInt16(curParam.SweepCharge_Start & 0xffff);
            CommonFlow.CDC.setting.curve.charge.end = Convert.ToUInt16(curParam.SweepCharge_End & 0xffff);
            CommonFlow.CDC.setting.curve.charge.step = Convert.ToByte(curParam.SweepCharge_Step & 0xff);
            CommonFlow.CDC.setting.curve.charge.post_idle = Convert.ToUInt16(curParam.SweepCharge_PostIdle & 0xffff);
            CommonFlow.CDC.setting.curve.charge.fix_val = Convert.ToUInt16(curParam.FixDump & 0xffff);
            // c_sub packs two bytes: the low byte from CsubFix_MC_SC_X and the high byte from
            // CsubFix_SC_Y; for example X = 0x12 and Y = 0x34 give 0x3412.
            CommonFlow.CDC.setting.curve.c_sub = Convert.ToUInt16(curParam.CsubFix_MC_SC_X & 0xff);
            CommonFlow.CDC.setting.curve.c_sub |= Convert.ToUInt16(((curParam.CsubFix_SC_Y << 8)& 0xFF00));
            CommonFlow.CDC.setting.curve.frame_cnt = Convert.ToUInt16(curParam.Frame_Cnt & 0xffff);
            CommonFlow.CDC.setting.curve.pt = new CommonFlow.CDC.charge_curve_point[9];

            for (int i = 0; i < CommonFlow.CDC.setting.curve.pt.Length; i++)
            {
                // A position of -1 is first treated as 0; the decrement then shifts every position
                // down by one, so 5 becomes 4 and -1 becomes 0xFFFF after masking.
                int posX = LocalVariable.ChargeCurveVar.m_Positions[i].X == -1 ? 0 : LocalVariable.ChargeCurveVar.m_Positions[i].X;
                int posY = LocalVariable.ChargeCurveVar.m_Positions[i].Y == -1 ? 0 : LocalVariable.ChargeCurveVar.m_Positions[i].Y;
                posX--;
                posY--;
                CommonFlow.CDC.setting.curve.pt[i].x = Convert.ToUInt16(posX & 0xffff);
                CommonFlow.CDC.setting.curve.pt[i].y = Convert.ToUInt16(posY & 0xffff);
            }

            CommonFlow.CDC.setting.cmd = 0x1F;
            int ret;
            if ((ret = CommonFlow.CDC.cdc_get_grid(LocalVariable.tpdev.cdc, ref CommonFlow.CDC.setting)) < 0)
            {
                return ret;
            }
            // Parsing has to happen before cdc_free, because it reads the native buffers through
            // the curve pointers.
            parse_charge_curve_data(is_first, ref CommonFlow.CDC.setting.curve);
            CommonFlow.CDC.cdc_free(ref CommonFlow.CDC.setting);
            return 0;
        }
        #endregion
        #region ---WorkLight Function---
        public CommonExt.PaintTool_Var.enum_Pen_Status Get_TouchHover_Type()
        {
            return m_iTouchHover;
        }

		/// <summary>
		/// Wraps m_bStart2Received0x0C so other code can read or reset it.
		/// </summary>
		public bool Received0x0C_Flag
		{
			get { return m_bStart2Received0x0C; }
			set { m_bStart2Received0x0C = value; }
		}

        #endregion * WorkLight Function *

        /// <summary>
        /// Removes every "ILI" in the string, lets CommonFlow.rectify_ic_name rewrite the rest in
        /// place within the 1024-character buffer, and puts "ILI" back in front.
        /// </summary>
        public string ILIxxxx_To_ILIxxxxS(string str)
        {
            string CheckStr = str.Replace("ILI", "");
            StringBuilder ic_name = new StringBuilder(CheckStr, 1024);
            CommonFlow.rectify_ic_name(ic_name, ic_name.Capacity);
            return "ILI" + ic_name.ToString();
        }

        /// <summary>
        /// Looks str up among the descriptions of Special_V6_MCU; on a match IC gets that enum
        /// value and the method returns true, otherwise IC stays 0 and it returns false.
        /// </summary>
        public bool ILI2132S_To_ILI2133(string str, out int IC)
        {
            string CheckStr = str;
            bool bIsIliContain = false;
            IC = 0;
            if (EnumTool.IsContainsDescription<Special_V6_MCU>(CheckStr))
            {
                IC = (int)EnumTool.GetValueFromDescription<Special_V6_MCU>(CheckStr);
                bIsIliContain = true;
            }

            return bIsIliContain;
        }

        /// <summary>
        /// Without kernel info the MCU must be a defined V6_29XX_MCU value; with kernel info it
        /// must match one of the enum's descriptions.
        /// </summary>
        public bool JudgeIs29Series()
        {
            if (!LocalVariable.Var_Multi.bUseKernelInfo)
            {
                return EnumTool.IsEnumDefined<V6_29XX_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU);
            }
            else
            {
				return EnumTool.IsContainsDescription<V6_29XX_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU);
            }
        }

        /// <summary>
        /// Picks a ShortTest key from the IC series and index, reading a fresh INI file on each
        /// call: on 29-series ICs index 2 reads Dump4, other indexes read Dump3, and on other ICs
        /// index 2 reads Dump2, other indexes read Dump1. The third argument is the default.
        /// </summary>
        public string GetSelfDumpStringValue(int iSelectIndex)
        {
            INI_Tool mINITool = new INI_Tool(ITS_Directory.CDCTool_INI);
            if (JudgeIs29Series())
            {
                if (iSelectIndex == 2)
                {
                    return mINITool.IniReadValue("ShortTest", "Dump4", "0x10");
                }
                else
                {
                    return mINITool.IniReadValue("ShortTest", "Dump3", "0x15");
                }
            }
            else
            {
                if (iSelectIndex == 2)
                {
                    return mINITool.IniReadValue("ShortTest", "Dump2", "0x15");
                }
                else
                {
                    return mINITool.IniReadValue("ShortTest", "Dump1", "0x75");
                }

            }
        }

        private static bool IsNotEmpty(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Parses base 16, with or without a 0x prefix, so "0x15" gives 21; text that is not hex
        /// throws FormatException.
        /// </summary>
        private static int HexToInt(string value)
        {
            return Convert.ToInt32(value, 16);
        }

        private static bool IsNonZero(byte value)
        {
            return !(value == 0);
        }
		 
    }
}
