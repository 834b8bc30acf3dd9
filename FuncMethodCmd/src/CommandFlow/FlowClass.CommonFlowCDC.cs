/*
 * Reads capacitance frames from a touch device and copies the results into the shared collections
 * on LocalVariable.VarCDCTool_Multi. Each *_main method picks a command, and usually a config,
 * from the protocol type (V3 or V6) and the stored init-parameter arrays, and writes them into the
 * shared CDC.setting struct. It then calls get_grid and copies mc, sc_x, sc_y, key_x, key_y,
 * key_mc, pen_x or pen_y into MutualData, SelfData, Dic_ShortValue, MutualKey, SelfKey or
 * Orig_PenData. CDC.setting is reused from call to call, so any field a method leaves unset keeps
 * its value from the previous read. Open and short modes load their parameters from the CDCTool
 * INI file only while their prepared flag is false.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Microsoft.VisualBasic;

using ThirdPartyTools;

using CommonExt;


using static CommonExt.NotStaticVar;


using static CommonExt.ITS_Directory;
using static CommonExt.NoiseFrqVariable;


using static FuncMethodCmd.CommonFlow;
using static FuncMethodCmd.CommonFlow.CDC;



using static CommonExt.V3_CDC_MODE_Define;

#endregion // Using

namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        /// <summary>
        /// Wraps cdc_get_grid. A negative native result is passed straight back. Otherwise the call
        /// counts as success and returns 0, even when setting.error is set afterwards; for example,
        /// a return of 0 with setting.error == -203 increments iErrPktCnts and still returns 0.
        /// </summary>
        public int get_grid(IntPtr cdc, ref cdc_settings setting)
        {
            // Cleared first so that a -203 left over from an earlier call is not counted again.
            setting.error = 0;
            int err;
            if ((err = cdc_get_grid(cdc, ref setting)) < 0)
                return err;
            else
            {
                if (setting.error == -203)
                    LocalVariable.VarCDCTool_Multi.iErrPktCnts += 1;
            }
               
            return 0;

        }

        /// <summary>
        /// Passes all arguments unchanged to FlowClass_Wifi_COM.get_raw and returns its result.
        /// </summary>
        public int get_raw(ref cdc_settings set, IntPtr buf, int buf_size, IntPtr data)
        {
            return FlowClass_Wifi_COM.get_raw(ref set, buf, buf_size, data);
        }
        /// <summary>
        /// True only when ProtocolType, as an int, is 6 and the selected mutual CDC is Open or
        /// Open_Delta. Every other protocol gives false.
        /// </summary>
        public bool is_v6_open()
        {
            if ((int)LocalVariable.Var_Multi.ProtocolType == 6)
            {
                if (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == V6_CDC_MODE_Define.CDC_Type_Mutual.Open
                    || LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == V6_CDC_MODE_Define.CDC_Type_Mutual.Open_Delta)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// True for protocol 3 with M_Short selected, or protocol 6 with Short selected. mc_main
        /// uses this to send short tests down a separate path.
        /// </summary>
        public bool is_short()
        {
            return ((int)LocalVariable.Var_Multi.ProtocolType == 3 && LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name == V3_CDC_MODE_Define.CDC_Type_Mutual.M_Short) ||
                   ((int)LocalVariable.Var_Multi.ProtocolType == 6 && LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == V6_CDC_MODE_Define.CDC_Type_Mutual.Short);
        }

        /// <summary>
        /// Returns false on an unsupported protocol or a failed read. None of the methods here
        /// write err_msg, so callers get no message text from this path.
        /// </summary>
        public bool mc_main(ref string err_msg)
        {
            // Short mode is diverted before any cmd or config is written, so short tests never use
            // the mutual init parameters.
            if (is_short())
                return short_main(ref err_msg);

            int xch, ych;
            // The open-mode parameters are loaded from the INI file only while open.prepared is
            // false. Once it is true, the values already in CDC.setting.open are reused.
            if (is_v6_open() && !CDC.setting.open.prepared)
            {
                INI_Tool ini = new INI_Tool(CDCTool_INI);
                int i32Default;
                int i32Val;

                // Each enum member's description is split on ';' and trimmed. It must contain a
                // "Default,n" part and a "Range,a~b" part. For example, "Default,5; Range,0~10"
                // gives a default of 5 and a range of 0 to 10. If either part is missing, Find
                // returns null and the Split call throws.
                foreach (V6_CDC_MODE_Define.OpenDeltaInfoPara item in EnumTool.EnumToList<V6_CDC_MODE_Define.OpenDeltaInfoPara>())
                {
                    List<string> lstDesc = EnumExtensions.DescArr(item, ';').Select(x => x.Trim()).ToList();

                    // If TryParse fails, i32Default is set to 0, and that 0 becomes both the INI
                    // fallback and the out-of-range replacement.
                    int.TryParse(lstDesc.Find(x => x.Contains("Default")).Split(',')[1], out i32Default);

                    // Reads the key named after the enum member from the OpenDelta_Info section,
                    // using the description default when the key is absent.
                    i32Val = ini.IniReadInt(INI_SECTION.OpenDelta_Info.ToString(), item.ToString(), i32Default);

                    string[] astrRange = lstDesc.Find(x => x.Contains("Range")).Split(',')[1].Split('~');

                    List<int> i32Range = astrRange.Select(x => int.Parse(x)).ToList();

                    // An INI value outside the description range is replaced by the default
                    // instead of being rejected.
                    if (!ArrayTool.NumberInRange(i32Val, i32Range[0], i32Range[1]))
                        i32Val = i32Default;
                    // Convert.ToByte and Convert.ToUInt16 throw OverflowException when the value
                    // does not fit the field, so a description range wider than the target type
                    // (for example, 300 for Gain) can still throw.
                    switch (item)
                    {
                        case V6_CDC_MODE_Define.OpenDeltaInfoPara.Freq:
                            CDC.setting.open.freq = Convert.ToUInt16(i32Val);
                            break;
                        case V6_CDC_MODE_Define.OpenDeltaInfoPara.Gain:
                            CDC.setting.open.gain = Convert.ToByte(i32Val);
                            break;
                        case V6_CDC_MODE_Define.OpenDeltaInfoPara.Gain_RFB:
                            CDC.setting.open.gain_rfb = Convert.ToByte(i32Val);
                            break;
                        case V6_CDC_MODE_Define.OpenDeltaInfoPara.AFE_Res:
                            CDC.setting.open.afe_res_sel = Convert.ToByte(i32Val);
                            break;
                        case V6_CDC_MODE_Define.OpenDeltaInfoPara.MC_FSEL:
                            CDC.setting.open.mc_fsel = Convert.ToByte(i32Val);
                            break;
                        case V6_CDC_MODE_Define.OpenDeltaInfoPara.Frame:
                            CDC.setting.open.frame = Convert.ToUInt16(i32Val);
                            break;
                        default:
                            break;
                    }
                }
            }



            // Only V3 and V6 are handled. Any other protocol returns false before the device is
            // touched.
            switch (LocalVariable.Var_Multi.ProtocolType)
            {
                case enPROTOCOL.V3:
                    // When the array has more than 3 elements, config packs the enConfig element
                    // as the high byte and element 3 as the low byte. For example, 0x12 and 0x34
                    // give 0x1234. Otherwise config is the enConfig element alone.
                    CDC.setting.cmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[(int)enRecordInitParameters.enCMD];
                    if (LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual.Length > 3)
                        CDC.setting.config = (ushort)((LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[(int)enRecordInitParameters.enConfig] << 8) + LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[3]);
                    else
                        CDC.setting.config = Convert.ToUInt16(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[(int)enRecordInitParameters.enConfig]);
                    break;
                case enPROTOCOL.V6:
                    // V6 takes cmd from element 0. config changes only when BG_SelectedParam is
                    // non-null; otherwise the config from the previous read is sent again.
                    CDC.setting.cmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[0];
                    if (LocalVariable.VarCDCTool_Multi.BG_SelectedParam != null)
                        CDC.setting.config = Convert.ToUInt16((int)LocalVariable.VarCDCTool_Multi.BG_SelectedParam);
                    break;
                default:
                    return false;
            }

            int err;
            // A failed read returns false and leaves MutualData holding the previous frame.
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;


            // mc is read as a flat, row-major buffer with x varying fastest: index = xch + ych *
            // x_ch. With x_ch = 4, the cell xch = 1, ych = 2 comes from mc[9]. MutualData is
            // indexed [x, y].
            for (ych = 0; ych < info[m_iSelectedDev].tp.y_ch; ych++)
            {
                for (xch = 0; xch < info[m_iSelectedDev].tp.x_ch; xch++)
                {
                    LocalVariable.VarCDCTool_Multi.MutualData[xch, ych] = LocalVariable.VarCDCTool_Multi.mc[xch + ych * info[m_iSelectedDev].tp.x_ch];
                }
            }


            return true;
        }

        /// <summary>
        /// Self-capacitance read. Protocol selection works as in mc_main, but with the self
        /// init-parameter array.
        /// </summary>
        public bool sc_main(ref string err_msg)
        {
            switch (LocalVariable.Var_Multi.ProtocolType)
            {
                case enPROTOCOL.V3:
                    CDC.setting.cmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self[(int)enRecordInitParameters.enCMD];
                    // The byte cast keeps only the low 8 bits of the enConfig element; for
                    // example, 0x1E5 is sent as 0xE5.
                    CDC.setting.config = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self[(int)enRecordInitParameters.enConfig];
                    break;
                case enPROTOCOL.V6:
                    CDC.setting.cmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self[0];
                    if (LocalVariable.VarCDCTool_Multi.BG_SelectedParam != null)
                        CDC.setting.config = Convert.ToUInt16((int)LocalVariable.VarCDCTool_Multi.BG_SelectedParam);
                    break;
                default:
                    return false;
            }

            int err;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;
            else
            {
                // Copies the first x_ch entries of sc_x into SelfData[X] and the first y_ch
                // entries of sc_y into SelfData[Y]. Entries beyond the channel counts are left as
                // they were.
                for (int i = 0; i < info[m_iSelectedDev].tp.x_ch; i++)
                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][i] = LocalVariable.VarCDCTool_Multi.sc_x[i];
                for (int i = 0; i < info[m_iSelectedDev].tp.y_ch; i++)
                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][i] = LocalVariable.VarCDCTool_Multi.sc_y[i];
            }

            return true;
        }

        public bool short_main_v6(ref string err_msg)
        {
            // The INI file is read only while _short.prepared is false. The 29xx and non-29xx
            // branches fill the same fields, but use different enums for their key names and their
            // Desc() defaults.
            if (!CDC.setting._short.prepared)
            {
                string stdHEX = "";
                INI_Tool ini = new INI_Tool(CDCTool_INI);

                if (is_29xx(LocalVariable.tpdev.dev))
                {
                    V6_CDC_MODE_Define.ShortTestPara_29XX em = V6_CDC_MODE_Define.ShortTestPara_29XX.vtt;
                    CDC.setting._short.dump_1 = Convert.ToByte(MyTool.HexStringToInt(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()), HEX_TYPE.HEX_8Bit, out stdHEX));
                    em = V6_CDC_MODE_Define.ShortTestPara_29XX.vrst;
                    CDC.setting._short.dump_2 = Convert.ToByte(MyTool.HexStringToInt(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()), HEX_TYPE.HEX_8Bit, out stdHEX));
                    em = V6_CDC_MODE_Define.ShortTestPara_29XX.v_ref_L;
                    // v_ref_L is parsed as a double and passed through ConvertVrefL, not parsed as
                    // hex like the other fields.
                    CDC.setting._short.v_ref_L = Convert.ToByte(LocalVariable.VarCDCTool_Multi.ConvertVrefL(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()).StringToDouble()));
                    em = V6_CDC_MODE_Define.ShortTestPara_29XX.post_idle_delay_ms;
                    // post_idle holds the ms value in its low byte and the us value in its high
                    // byte. For example, ms 0x05 and us 0x02 give 0x0205. The plain assignment
                    // here resets the field, so the += below does not add to an older value.
                    CDC.setting._short.post_idle = Convert.ToByte(MyTool.HexStringToInt(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()), HEX_TYPE.HEX_8Bit, out stdHEX));
                    em = V6_CDC_MODE_Define.ShortTestPara_29XX.post_idle_delay_us;
                    CDC.setting._short.post_idle += (ushort)(Convert.ToUInt16(Convert.ToByte(MyTool.HexStringToInt(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()), HEX_TYPE.HEX_8Bit, out stdHEX)) << 8));
                }
                else
                {
                    V6_CDC_MODE_Define.ShortTestPara em = V6_CDC_MODE_Define.ShortTestPara.vtt;
                    CDC.setting._short.dump_1 = Convert.ToByte(MyTool.HexStringToInt(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()), HEX_TYPE.HEX_8Bit, out stdHEX));
                    em = V6_CDC_MODE_Define.ShortTestPara.vrst;
                    CDC.setting._short.dump_2 = Convert.ToByte(MyTool.HexStringToInt(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()), HEX_TYPE.HEX_8Bit, out stdHEX));
                    em = V6_CDC_MODE_Define.ShortTestPara.v_ref_L;
                    CDC.setting._short.v_ref_L = Convert.ToByte(LocalVariable.VarCDCTool_Multi.ConvertVrefL(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()).StringToDouble()));
                    em = V6_CDC_MODE_Define.ShortTestPara.post_idle_delay_ms;
                    CDC.setting._short.post_idle = Convert.ToByte(MyTool.HexStringToInt(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()), HEX_TYPE.HEX_8Bit, out stdHEX));
                    em = V6_CDC_MODE_Define.ShortTestPara.post_idle_delay_us;
                    CDC.setting._short.post_idle += (ushort)(Convert.ToUInt16(Convert.ToByte(MyTool.HexStringToInt(ini.IniReadValue(INI_SECTION.ShortTest.ToString(), em.ToString(), em.Desc()), HEX_TYPE.HEX_8Bit, out stdHEX)) << 8));
                }
            }

            // The high byte of MutualCDC_CMD drives the X read and the low byte drives the Y read.
            // For example, 0x1A2B sends 0x1A, then 0x2B.
            CDC.setting.cmd = (byte)((LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD >> 8) & 0xff);  // read X

            int err;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;

            CDC.setting.cmd = (byte)(LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD & 0xff);         // read Y

            // Both reads must succeed before any list is changed. sc_x is copied only after the Y
            // read, so the stored X values are whatever sc_x holds at that point.
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;


            // Lists are cleared before filling, so repeated runs do not append. Xout gets x_ch
            // values from sc_x, and Xout_off gets the same number of zeros so the two lists stay
            // the same length.
            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout].ListArray.Clear();
            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout_off].ListArray.Clear();
            for (int i = 0; i < info[m_iSelectedDev].tp.x_ch; i++)
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout].ListArray.Add(LocalVariable.VarCDCTool_Multi.sc_x[i]);

            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout_off].ListArray.AddRange(Enumerable.Repeat<int>(0, info[m_iSelectedDev].tp.x_ch).ToArray());


            // The Y lists follow the same pattern with y_ch entries from sc_y and a matching run
            // of zeros.
            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout].ListArray.Clear();
            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout_off].ListArray.Clear();
            for (int i = 0; i < info[m_iSelectedDev].tp.y_ch; i++)
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout].ListArray.Add(LocalVariable.VarCDCTool_Multi.sc_y[i]);

            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout_off].ListArray.AddRange(Enumerable.Repeat<int>(0, info[m_iSelectedDev].tp.y_ch).ToArray());

            return true;
        }

        /// <summary>
        /// Runs four reads with fixed cmd/config pairs and fills one list after each: (0x09, 0xE0)
        /// to Xout_off, (0x0A, 0xE0) to Xout, (0x09, 0xE1) to Yout_off, and (0x0A, 0xE1) to Yout.
        /// If a later read fails, the lists filled before it already hold new data, while the rest
        /// keep the previous run's values.
        /// </summary>
        public bool short_main_v3(ref string err_msg)
        {
            CDC.setting.cmd = 0x09;
            CDC.setting.config = 0xE0;

            int err;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;


            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout_off].ListArray.Clear();
            for (int i = 0; i < info[m_iSelectedDev].tp.x_ch; i++)
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout_off].ListArray.Add(LocalVariable.VarCDCTool_Multi.sc_x[i]);

            // With hardware keys, each X list gets key_num key_x values after the channel values,
            // and each Y list gets key_y[0] alone.
            if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
            {
                for (int i = 0; i < info[m_iSelectedDev].tp.key_num; i++)
                    LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout_off].ListArray.Add(LocalVariable.VarCDCTool_Multi.key_x[i]);
            }


            CDC.setting.cmd = 0x0A;
            CDC.setting.config = 0xE0;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;


            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout].ListArray.Clear();
            for (int i = 0; i < info[m_iSelectedDev].tp.x_ch; i++)
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout].ListArray.Add(LocalVariable.VarCDCTool_Multi.sc_x[i]);

            if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
            {
                for (int j = 0; j < info[m_iSelectedDev].tp.key_num; j++)
                    LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout].ListArray.Add(LocalVariable.VarCDCTool_Multi.key_x[j]);
            }


            CDC.setting.cmd = 0x09;
            CDC.setting.config = 0xE1;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;


            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout_off].ListArray.Clear();
            for (int i = 0; i < info[m_iSelectedDev].tp.y_ch; i++)
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout_off].ListArray.Add(LocalVariable.VarCDCTool_Multi.sc_y[i]);

            if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
            {
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout_off].ListArray.Add(LocalVariable.VarCDCTool_Multi.key_y[0]);
            }


            CDC.setting.cmd = 0x0A;
            CDC.setting.config = 0xE1;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;


            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout].ListArray.Clear();
            for (int i = 0; i < info[m_iSelectedDev].tp.y_ch; i++)
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout].ListArray.Add(LocalVariable.VarCDCTool_Multi.sc_y[i]);

            if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
            {
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout].ListArray.Add(LocalVariable.VarCDCTool_Multi.key_y[0]);
            }


            return true;
        }

        /// <summary>
        /// Sends the short test to the V3 or V6 routine; any other protocol returns false.
        /// </summary>
        public bool short_main(ref string err_msg)
        {
            switch (LocalVariable.Var_Multi.ProtocolType)
            {
                case enPROTOCOL.V3:
                    return short_main_v3(ref err_msg);
                case enPROTOCOL.V6:
                    return short_main_v6(ref err_msg);
                default:
                    return false;
            }
        }






        /// <summary>
        /// config is replaced only when BG_SelectedParam is non-null, and it is kept for the
        /// optional self-key read below.
        /// </summary>
        public bool key_main_v6(ref string err_msg)
        {
            if (LocalVariable.VarCDCTool_Multi.BG_SelectedParam != null)
                CDC.setting.config = Convert.ToUInt16((int)LocalVariable.VarCDCTool_Multi.BG_SelectedParam);

            CDC.setting.cmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key[0];

            int err;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;

            // In Short mode, the key values are appended to Dic_ShortValue without clearing it.
            // When this runs after short_main_v6, they follow the channel values, each with a zero
            // offset entry. Repeated calls without a new short read keep adding entries.
            if (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == V6_CDC_MODE_Define.CDC_Type_Mutual.Short)
            {
                // key x/y = short x/y

                for (int i = 0; i < info[m_iSelectedDev].tp.key_num; i++)
                {
                    LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout].ListArray.Add(LocalVariable.VarCDCTool_Multi.key_x[i]);
                    LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xout_off].ListArray.Add(0);
                }

                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout].ListArray.Add(LocalVariable.VarCDCTool_Multi.key_y[0]);
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yout_off].ListArray.Add(0);
            }
            else
            {
                for (int i = 0; i < info[m_iSelectedDev].tp.key_num; i++)
                    LocalVariable.VarCDCTool_Multi.MutualKey[i] = LocalVariable.VarCDCTool_Multi.key_mc[i];
            }

            // The self-key read is skipped only for Open; Open_Delta and Short still perform it.
            // Its cmd comes from the S_key array, and config stays as set above.
            if (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name != V6_CDC_MODE_Define.CDC_Type_Mutual.Open)
            {
                CDC.setting.cmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_S_key[0];

                if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                    return false;


                for (int i = 0; i < info[m_iSelectedDev].tp.key_num; i++)
                    LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.X][i] = LocalVariable.VarCDCTool_Multi.key_x[i];

                // Only the first key_y entry is stored, so SelfKey[Y] holds one value however many
                // keys exist.
                LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.Y][0] = LocalVariable.VarCDCTool_Multi.key_y[0];
            }

            return true;
        }

        /// <summary>
        /// The V3 key read fills only MutualKey. The byte cast keeps just the low 8 bits of the
        /// enConfig element.
        /// </summary>
        public bool key_main_v3(ref string err_msg)
        {
            CDC.setting.cmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key[(int)enRecordInitParameters.enCMD];
            CDC.setting.config = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key[(int)enRecordInitParameters.enConfig];

            int err;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;


            for (int i = 0; i < info[m_iSelectedDev].tp.key_num; i++)
                LocalVariable.VarCDCTool_Multi.MutualKey[i] = LocalVariable.VarCDCTool_Multi.key_mc[i];

            return true;
        }

        /// <summary>
        /// Dispatches by protocol; protocols other than V3 and V6 return false.
        /// </summary>
        public bool key_main(ref string err_msg)
        {
            switch (LocalVariable.Var_Multi.ProtocolType)
            {
                case enPROTOCOL.V3:
                    return key_main_v3(ref err_msg);
                case enPROTOCOL.V6:
                    return key_main_v6(ref err_msg);
                default:
                    return false;
            }
        }

        /// <summary>
        /// cmd comes from a single value, not an array, and config is left as the previous read set
        /// it.
        /// </summary>
        public bool pen_main(ref string err_msg)
        {
            CDC.setting.cmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Pen;

            int err;
            if ((err = get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return false;


            // Both lists are cleared and refilled to the full lengths of pen_x and pen_y, not the
            // panel channel counts. Convert.ToInt16 throws OverflowException for values outside
            // -32768 to 32767.
            LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Clear();
            for (int i = 0; i < LocalVariable.VarCDCTool_Multi.pen_x.Length; i++)
                LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Add(Convert.ToInt16(LocalVariable.VarCDCTool_Multi.pen_x[i]));

            LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Clear();
            for (int i = 0; i < LocalVariable.VarCDCTool_Multi.pen_y.Length; i++)
                LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Add(Convert.ToInt16(LocalVariable.VarCDCTool_Multi.pen_y[i]));

            return true;
        }

        /// <summary>
        /// Returns without touching dst when src.size or src.step is 0. Otherwise it copies
        /// src.size ints from the unmanaged src.data buffer into a managed array.
        /// </summary>
        private void parse_freq_data(ref CommonExt.NoiseFrqVariable._DataType_ dst, ref CDC.freq_category src)
        {
            if (src.size == 0 || src.step == 0)
                return;

            int count = (int)src.steps;
            int dataIndex = 0;

            int[] arr_src_data = new int[src.size];
            Marshal.Copy(src.data, arr_src_data, 0, arr_src_data.Length);

            // The Maximum, Average and FrequencyCnts segments are read one after another, each up
            // to src.steps entries, but only for the flags that are selected. dataIndex carries on
            // across segments, so the layout depends on the flags. For example, with steps = 3,
            // Maximum and FrequencyCnts selected, and size = 6, maxima come from indices 0–2 and
            // counts from 3–5. Each dst list must already hold at least steps entries.
            if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(CommonExt.NoiseFrqVariable.enDataType.Maximum))
            {
                for (int i = 0; i < count && dataIndex < arr_src_data.Length; i++, dataIndex++)
                {
                    // Each entry is read, changed and written back, which is required if
                    // _NoiseData_ is a value type; assigning through the indexer directly would
                    // then not compile.
                    CommonExt.NoiseFrqVariable._NoiseData_ tmp = dst.m_listMax[i];
                    tmp.iValue = arr_src_data[dataIndex];
                    dst.m_listMax[i] = tmp;
                }
            }

            if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(CommonExt.NoiseFrqVariable.enDataType.Average))
            {
                for (int i = 0; i < count && dataIndex < arr_src_data.Length; i++, dataIndex++)
                {
                    CommonExt.NoiseFrqVariable._NoiseData_ tmp = dst.m_listAvg[i];
                    tmp.iValue = arr_src_data[dataIndex];
                    dst.m_listAvg[i] = tmp;
                }
            }

            if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(CommonExt.NoiseFrqVariable.enDataType.FrequencyCnts))
            {
                for (int i = 0; i < count && dataIndex < arr_src_data.Length; i++, dataIndex++)
                {
                    CommonExt.NoiseFrqVariable._NoiseData_ tmp = dst.m_listFrCnt[i];
                    tmp.iValue = arr_src_data[dataIndex];
                    dst.m_listFrCnt[i] = tmp;
                }
            }
        }

        /// <summary>
        /// Unlike the bool methods, this returns 0 on success or the negative native error code. It
        /// calls cdc_get_grid directly, so setting.error is not cleared and iErrPktCnts is not
        /// updated.
        /// </summary>
        private int freq_pen_main()
        {
            // freq.prepared is cleared on every call, and the pen mode, start, end and frame count
            // are copied in again from NoiseFrqVar before the read.
            CDC.setting.freq.prepared = false;
            CDC.setting.freq.pen.mode = Convert.ToByte(LocalVariable.NoiseFrqVar.Pen._params.iPenProtocol);
            CDC.setting.freq.pen.start = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Pen._params.iStart);
            CDC.setting.freq.pen.end = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Pen._params.iEnd);
            CDC.setting.freq.frame_cnt = Convert.ToUInt32(LocalVariable.NoiseFrqVar.iFrameNum);

            CDC.setting.cmd = 0x38;

            int err;
            if ((err = cdc_get_grid(LocalVariable.tpdev.cdc, ref CDC.setting)) < 0)
                return err;

            // Results are parsed into NoiseFrqVar.Pen before cdc_free is called on the settings.
            // cdc_free is reached only after a successful read.
            parse_freq_data(ref LocalVariable.NoiseFrqVar.Pen, ref CDC.setting.freq.pen);

            cdc_free(ref CDC.setting);

            return 0;
        }


    }
}
