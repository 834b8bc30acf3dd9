/*
 * Reads, decodes and writes a block of per-station production-test records kept in the
 * controller's tuning data. Each record holds a test week and year, firmware version, module name,
 * two-bit result codes for each sensor test, tool version, barcode, and customer and firmware IDs.
 * Read_MPResult_Main and Save_MPResult switch the touch mode to AIT_MODE, take the V6 or V3 path
 * by protocol type, and then switch to IDLE_MODE. On V6, a 1002-byte block (1000 data bytes plus a
 * little-endian CRC16) is read into the shared m_LocalVal.TuningVar.iTuningDataOriginal buffer and
 * its layout is detected from bytes 991-994. It is then either rendered as text, or patched, given
 * a new CRC, written and read back. Most failing steps leave an error code in the public m_status
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyTools;
using static FuncMethodCmd.GBV;
using CommonExt;
using static FuncMethodCmd.Command;
using FuncMethodCmd.CommandFlow;

namespace FuncMethodCmd.Tools
{
    /// <summary>
    /// Holds no device state of its own beyond the fields below; every read and write goes through
    /// m_GBV_globe.m_Flow and the shared tuning buffer in m_LocalVal, so calls on one instance are
    /// not independent of other users of that buffer.
    /// </summary>
    public class SensorTestTool_MPResult_Proc 
    {
        /// <summary>
        /// Supplies the millisecond delays, the CRC16 over a byte range used to seal and verify the
        /// V6 block, and the address conversion in GetFlashData.
        /// </summary>
        protected DynamicTool MyTool = new DynamicTool();
        /// <summary>
        /// Global context passed to the constructor; its m_Flow performs every device transfer and
        /// mode switch, and its m_Method_CMD runs the test-mode and tuning-CRC commands.
        /// </summary>
        private GlobeClass m_GBV_globe = null;
        /// <summary>
        /// Taken from m_GBV_globe.m_Flow.LocalVariable once, in the constructor; protocol type and
        /// version, packet size, panel info, test totals and the tuning buffer are all read through
        /// it.
        /// </summary>
        NotStaticVar m_LocalVal;
        /// <summary>
        /// Set by Judge_MPResult_Version_NewVersion as four two-digit fields taken from bytes 994
        /// down to 991, and printed by Parse_MPResult_V6_New; it stays empty for a blank (all 0xFF)
        /// block.
        /// </summary>
        private string m_MPResult_Ver = "";
        /// <summary>
        /// Output of Convert_old2new: the old 100-byte-per-station layout rebuilt as 1002 bytes in
        /// the 180-byte layout, which Save_MPResult_V6 then patches and writes.
        /// </summary>
        private List<byte> m_old2new_mpresult = new List<byte>();

        /// <summary>
        /// Last error code recorded by a failing step; the error texts produced by the decode
        /// methods format it with Desc().
        /// </summary>
        public MPRet_ErrCode m_status;
        /// <summary>
        /// Test results handed to Save_MPResult; Gen_MPResult_Table reads it, so Save_MPResult must
        /// set it before any table is built.
        /// </summary>
        private Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus> m_testRet;

        /// <summary>
        /// Captures the global context and its local-variable set; no device I/O happens here.
        /// </summary>
        public SensorTestTool_MPResult_Proc(ref GlobeClass _GBV)
        {
            m_GBV_globe = _GBV;
            m_LocalVal = m_GBV_globe.m_Flow.LocalVariable;

            string _Ver = "1.0.0.0";
            var temp = _Ver.Split('.');

        }
        
        /// <summary>
        /// Appends a hex dump of data to MPResult_Dbg.txt in the working directory, preceded by a
        /// blank line and the current local time, with 32 bytes per row followed by the same bytes
        /// as characters.
        /// </summary>
        private void Gen_Txt(byte[] data)
        {
            using (System.IO.StreamWriter flow = new System.IO.StreamWriter(@"MPResult_Dbg.txt", true))
            {
                flow.WriteLine("");
                flow.WriteLine(System.DateTime.Now.ToLocalTime());
                string sLine = "";
                string sAscii = "";
                for (int i = 0; i < data.Count(); i++)
                {
                    // Inserts an extra space before every fourth byte except the first in a row,
                    // so a row reads as eight groups of four bytes.
                    if (((i) % 4 == 0) && ((i) % 32 != 0))
                    {
                        sLine += " ";
                    }
                    sLine += String.Format("{0:X2} ", data[i]);
                    // Bytes are converted straight to characters, so control bytes and 0xFF go
                    // into the file unchanged rather than as dots.
                    sAscii += String.Format("{0}", Convert.ToChar(data[i]));
                    if ((i + 1) % 32 == 0 && i >= 31)
                    {
                        sLine += sAscii;
                        flow.WriteLine(sLine);
                        sLine = "";
                        sAscii = "";
                    }
                }
                // Flushes a final partial row; its character column follows directly after the
                // last hex byte, so it is not aligned with full rows.
                if (sLine != "")
                {
                    sLine += sAscii;
                    flow.WriteLine(sLine);
                }
            }
        }

        /// <summary>
        /// The touch mode is switched to IDLE_MODE whether or not decoding succeeds, and a failure
        /// of that switch returns false even after a successful decode, overwriting m_status.
        /// strInforMessage receives the text report or an error line.
        /// </summary>
        public bool Read_MPResult_Main(FW_MODE _NowMode, ref string strInforMessage)
        {
            bool bRet = true;

            if (!m_GBV_globe.m_Flow.SetTouchMode(TouchMode.AIT_MODE, Command._SWITCH.Dis))
            {
                m_status = MPRet_ErrCode.MPRET_ERR_TOIUCHMODE;
                return false;
            }

            // Gives the controller 100 ms to settle in AIT_MODE before the tuning data is
            // requested.
            MyTool.Delay_ms(100);

            if (m_LocalVal.Var_Multi.ProtocolType == enPROTOCOL.V6)
            {
                bRet = Decode_MPResult_Data_V6(_NowMode, ref strInforMessage);
            }
            else
            {
                bRet = Decode_MPResult_Data_V3(_NowMode, ref strInforMessage);
            }

            if (!m_GBV_globe.m_Flow.SetTouchMode(TouchMode.IDLE_MODE, Command._SWITCH.Dis))
            {
                m_status = MPRet_ErrCode.MPRET_ERR_TOIUCHMODE;
                return false;
            }

            return bRet;
        }

        /// <summary>
        /// Stores the result dictionary first because Gen_MPResult_Table reads m_testRet, then uses
        /// the same AIT_MODE/IDLE_MODE bracket as Read_MPResult_Main. station_num selects the
        /// 180-byte slot on V6 and must be 1 to 5 there.
        /// </summary>
        public bool Save_MPResult(int station_num, Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus> ArrTestResult)
        {
            bool bRet = true;
            m_testRet = ArrTestResult;
            if (!m_GBV_globe.m_Flow.SetTouchMode(TouchMode.AIT_MODE, Command._SWITCH.Dis))
            {
                m_status = MPRet_ErrCode.MPRET_ERR_TOIUCHMODE;
                return false;
            }

            MyTool.Delay_ms(100);

            if (m_LocalVal.Var_Multi.ProtocolType == enPROTOCOL.V6)
            {
                bRet = Save_MPResult_V6(station_num);
            }
            else
            {
                bRet = Save_MPResult_V3(station_num);
            }

            if (!m_GBV_globe.m_Flow.SetTouchMode(TouchMode.IDLE_MODE, Command._SWITCH.Dis))
            {
                m_status = MPRet_ErrCode.MPRET_ERR_TOIUCHMODE;
                return false;
            }

            return bRet;
        }


        /// <summary>
        /// Uses the en-US calendar and week rule regardless of the machine's culture, so the stored
        /// week number does not depend on where the tool runs. The year is kept as an offset from
        /// 2000.
        /// </summary>
        private void GetWeekofYear(out int week, out int year)
        {
            var dfi = new System.Globalization.CultureInfo("en-US").DateTimeFormat;
            var d = new System.Globalization.CultureInfo("en-US").Calendar;
            
            System.Globalization.CalendarWeekRule cwr = dfi.CalendarWeekRule;
            DayOfWeek firstDayOfWeek = dfi.FirstDayOfWeek;
            week = d.GetWeekOfYear(DateTime.Now, cwr, firstDayOfWeek);
            // For example, 2025 gives 25; Gen_MPResult_Table stores it as one byte and the parsers
            // add 2000 back.
            year = DateTime.Now.Year - 2000;
        }

        /// <summary>
        /// Appends one station record: week, year, firmware version, module name, result bytes
        /// 29-31, tool version at 32-39, barcode from 40, customer and firmware IDs, and then a
        /// station byte (V6) or four zero bytes. The V6 record is 180 bytes (0xB4), matching the
        /// slot size used by Save_MPResult_V6 and the parsers. The 111-byte record otherwise is
        /// built with a 63-byte barcode at 40-102.
        /// </summary>
        private void Gen_MPResult_Table(int station_num, ref List<byte> listSettingByte)
        {
            int _WeekofYear, _Year;
            GetWeekofYear(out _WeekofYear, out _Year);
            listSettingByte.Add((byte)_WeekofYear);
            listSettingByte.Add((byte)_Year);

            int iFirmware_Num = 8;
            // Stores FirmwareVer[7] at offset 2 down to FirmwareVer[0] at offset 9;
            // Parse_MPResult_V6_New reads offsets 9 down to 2, so it recovers the original order.
            for (int i = iFirmware_Num - 1; i >= 0; i--)
            {
                listSettingByte.Add(m_LocalVal.Var_Multi.DevPanelInfo.FirmwareVer[i]);
            }

            // Module name is fixed at 19 bytes (offsets 10-28): longer names are cut, shorter ones
            // are padded with 0x00, which the V6 parser skips when printing.
            for (int i = 19, j = 0; j < i; j++)
            {
                if (j < m_LocalVal.Var_Multi.DevPanelInfo.ModuleName.Count())
                {
                    listSettingByte.Add(m_LocalVal.Var_Multi.DevPanelInfo.ModuleName[j]);
                }
                else
                {
                    listSettingByte.Add(0x00);
                }
            }

            // Each enabled test gets a two-bit code: 2 when iFailCnts is positive, 1 when it is
            // zero, and 0 for a negative count. Disabled tests and test kinds not listed in the
            // switch leave their bits at 0.
            int _Short = 0, _Open = 0, _AllNode = 0, _IT_status = 0;
            foreach (KeyValuePair<TestItemNameDefine, MultiSenTest_VAR.TestStatus> _data in m_testRet)
            {
                // For example, Short passing, Open failing and SelfCap passing give _Short = 0x01
                // | (2 << 2) | (1 << 4) = 0x19.
                if (_data.Value.bEnable)
                {
                    if (_data.Value.iFailCnts > 0)
                    {
                        _IT_status = 2;
                    }
                    else if (_data.Value.iFailCnts == 0)
                    {
                        _IT_status = 1;
                    }
                    else
                    {
                        _IT_status = 0;
                    }
                    switch (_data.Key)
                    {
                        case TestItemNameDefine.enShortTest:
                            // Byte 29 holds Short in bits 0-1, Open in bits 2-3, SelfCap in bits 4-5
                            // and Uniformity in bits 6-7.
                            _Short |= (_IT_status << 0);
                            break;
                        case TestItemNameDefine.enOpenTest:
                            _Short |= (_IT_status << 2);
                            break;
                        case TestItemNameDefine.UniformityT:
                            _Short |= (_IT_status << 6);
                            break;
                        case TestItemNameDefine.enMicroOpenTest:
                            // Byte 31 holds MicroOpen in bits 0-1, where the parsers read it. It is
                            // written only for V6; other protocols store 0xFF.
                            _Open |= (_IT_status << 0);
                            break;
                        case TestItemNameDefine.SelfCapTest:
                            _Short |= (_IT_status << 4);
                            break;
                        case TestItemNameDefine.DACTest:
                            // Byte 30 holds DAC in bits 0-1. The overall result goes in bits 4-5.
                            _AllNode |= (_IT_status << 0);
                            break;
                        default:
                            break;
                    }
                }
            }
            // Bits 4-5 of byte 30 carry the overall verdict from iTotalFailCounts: 1 when it is
            // zero, 2 otherwise. A passing DAC test with a failing total gives 0x01 | 0x20 = 0x21.
            _AllNode |= (m_LocalVal.VarSenTest_Multi.iTotalFailCounts == 0 ? (1 << 4) : (2 << 4));

            // Byte 29 is the Short/Open/SelfCap/Uniformity byte and byte 30 is the DAC/overall
            // byte; the parsers read these exact positions.
            listSettingByte.Add((byte)_Short);
            listSettingByte.Add((byte)_AllNode);

            if (m_LocalVal.Var_Multi.ProtocolType == enPROTOCOL.V6)
            {
                 listSettingByte.Add((byte)_Open); 
            }
            else
            {
                listSettingByte.Add((byte)0xFF);
            }
                 

            // Both version strings are dot-separated. Every field must parse as a byte (decimal
            // for the tool version, hexadecimal for the customer version), or Convert.ToByte
            // throws.
            var tmp = StaticVar.ITS_ToolVer.Split('.');
            var Customer = StaticVar.ITS_ToolVer_Customer.Split('.');
          
            int Buffer_Num = 8;

            if (Customer.All((o) => o == "0"))
            {
                for (int i = Buffer_Num-1; i >=0; i--)    //填寫預設值
                {
                    if (i < tmp.Length)
                    {
                        byte value = 0;
                        value = Convert.ToByte(tmp[i], 10);
                        listSettingByte.Add(value);
                           
                    }
                    else
                    {
                        listSettingByte.Add(0);
                    }
                } 
            }
            else
            {
                // With a customer version, its four hex fields are written last-first, followed by
                // the four tool-version fields last-first. Both strings must have at least four
                // fields here.
                for (int i = 3; i >= 0; i--)
                {
                    byte value = 0;
                    value = Convert.ToByte(Customer[i], 16);
                    listSettingByte.Add(value);
                }
                for (int i = 3; i >= 0; i--)
                {
                    byte value = 0;
                    value = Convert.ToByte(tmp[i], 10);
                    listSettingByte.Add(value);
                }
            }

            // Encoding.ASCII turns characters outside ASCII into '?'. The barcode is cut or
            // zero-padded to the fixed size.
            var tmpByte = System.Text.Encoding.ASCII.GetBytes(m_LocalVal.VarSenTest_Multi.strBarCodeText);
            int tmpByteSz = tmpByte.Length;

            // 135 bytes on V6 fill offsets 40-174 of the 180-byte record; other protocols use 63
            // bytes, ending at offset 102.
            int BarCode_size = m_LocalVal.Var_Multi.ProtocolType == enPROTOCOL.V6 ? 135 : 63;
            for (int i = 0; i < BarCode_size; i++)
            {
                if (i < tmpByteSz)
                {
                    listSettingByte.Add(tmpByte[i]);
                }
                else
                {
                    listSettingByte.Add(0);
                }
            }

            // If either ID is -1, all four ID bytes are written as 0xFF, the same value an erased
            // area holds. Parse_MPResult_V6_New then prints 0xFFFF for both.
            if (m_LocalVal.VarSenTest_Multi.iFW_ID == -1 ||
                m_LocalVal.VarSenTest_Multi.iCustomerID == -1)
            {
                listSettingByte.Add(0xFF);
                listSettingByte.Add(0xFF);
                listSettingByte.Add(0xFF);
                listSettingByte.Add(0xFF);
            }
            else
            {
                var CID = m_LocalVal.VarSenTest_Multi.iCustomerID;
                var FWID = m_LocalVal.VarSenTest_Multi.iFW_ID;
                // Each ID is stored low byte first; a customer ID of 0x1234 becomes 0x34, 0x12,
                // and the parser rebuilds it as byte175 + (byte176 << 8).
                listSettingByte.Add((byte)(CID)); 
                listSettingByte.Add((byte)((CID) >> 8));
                listSettingByte.Add((byte)(FWID));
                listSettingByte.Add((byte)((FWID) >> 8));
            }
            // On V6 the station number fills offset 179 and completes the 180-byte record. Other
            // protocols add four zero bytes instead.
            if (m_LocalVal.Var_Multi.ProtocolType == enPROTOCOL.V6)
            {
                listSettingByte.Add((byte)(station_num)); 
            }
            else
            {
                for (int i = 0; i < 4; i++) listSettingByte.Add(0);
            }

        }

        /// <summary>
        /// Appends the 100-byte trailer that Save_MPResult_V6 places at offsets 900-999 of the
        /// block. It consists of 91 bytes of 0xFF, a fixed four-part version, the customer and
        /// firmware IDs low byte first, and a final 0xFF.
        /// </summary>
        public void Gen_ChromeInfo_Table(int station_num, ref List<byte> listSettingByte)
        {
            // Pads offsets 900-990 so that the version bytes land at 991-994, where
            // Judge_MPResult_Version_NewVersion looks for them.
            for (int i = 91, j = 0; j < i; j++)listSettingByte.Add(0xFF);



            //[00]  寫入版本號
            string _Version = "1.0.0.0";
            string[] temp = _Version.Split('.');
            listSettingByte.Add(Convert.ToByte(temp[3], 10));
            listSettingByte.Add(Convert.ToByte(temp[2], 10));
            listSettingByte.Add(Convert.ToByte(temp[1], 10));
            listSettingByte.Add(Convert.ToByte(temp[0], 10));



            // No -1 check here: in the default unchecked context, -1 casts to 0xFF and -1 >> 8 is
            // still -1, so an unset ID still becomes 0xFF 0xFF. These bytes sit at 995-998 and are
            // the ones the V6 header prints.
            var CID = m_LocalVal.VarSenTest_Multi.iCustomerID;
            var FWID = m_LocalVal.VarSenTest_Multi.iFW_ID;
            listSettingByte.Add((byte)(CID));
            listSettingByte.Add((byte)((CID) >> 8));
            listSettingByte.Add((byte)(FWID));
            listSettingByte.Add((byte)((FWID) >> 8));

            // Offset 999, the last data byte before the CRC at 1000-1001.
            listSettingByte.Add(0xFF); 

        }

        /// <summary>
        /// Decides which layout the buffer holds. It returns true for the 180-byte layout or for a
        /// fully blank block, and false for the older 100-byte layout. As a side effect it sets
        /// m_MPResult_Ver.
        /// </summary>
        private bool Judge_MPResult_Version_NewVersion()
        {
            m_MPResult_Ver = "";
            List<byte> MPVer = new List<byte>();
            // Bytes 0x3DF-0x3E2 (991-994) are the trailer version written by Gen_ChromeInfo_Table.
            // These four bytes are read before the blank check, so the buffer must hold at least
            // 995 bytes.
            for (int i = 0x3DF; i <= 0x3E2; i++) MPVer.Add(m_LocalVal.TuningVar.iTuningDataOriginal[i]);

            // A block that is entirely 0xFF, CRC bytes included, has never been written and is
            // treated as the new layout, so it is parsed and saved without conversion.
            if (m_LocalVal.TuningVar.iTuningDataOriginal.All((o) => o == 0xFF))
            {
                return true;
            }

            if (MPVer[3] != 0xFF)
            {
                m_MPResult_Ver = string.Format("{0}.{1}.{2}.{3}", MPVer[3].ToString("D2"), MPVer[2].ToString("D2"), MPVer[1].ToString("D2"), MPVer[0].ToString("D2"));
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends a text report for the 180-byte layout: the customer and firmware IDs from the
        /// trailer, then five stations at offsets 0, 180, 360, 540 and 720.
        /// </summary>
        private void Parse_MPResult_V6_New(ref string strInforMessage)
        {
            MPResultData[] _MPResultData = new MPResultData[5];
            
            strInforMessage += "[MP Result]\n" + "***Customer Info***\n";
            strInforMessage += string.Format("MPResult Version:{0}\n", m_MPResult_Ver);

            // The trailer IDs are printed high byte first (996 then 995, 998 then 997), matching
            // the low-byte-first order in which Gen_ChromeInfo_Table stored them. Blank IDs print
            // as empty values.
            if (m_LocalVal.TuningVar.iTuningDataOriginal[996] == 0xFF && m_LocalVal.TuningVar.iTuningDataOriginal[995] == 0xFF)
            {
                strInforMessage += string.Format("Customer ID :\n");
                strInforMessage += string.Format("FW ID : \n");
            }
            else
            {
                strInforMessage += string.Format("Customer ID : 0x{0}{1}\n", m_LocalVal.TuningVar.iTuningDataOriginal[996].ToString("X2"), m_LocalVal.TuningVar.iTuningDataOriginal[995].ToString("X2"));
                strInforMessage += string.Format("FW ID : 0x{0}{1}\n", m_LocalVal.TuningVar.iTuningDataOriginal[998].ToString("X2"), m_LocalVal.TuningVar.iTuningDataOriginal[997].ToString("X2"));
            }

            // Each station's fields are read at fixed offsets from i * 180, the same record layout
            // that Gen_MPResult_Table builds on V6.
            for (int i = 0; i < 5; i++)
            {
                strInforMessage += string.Format("\n***Station{0}***\n", i + 1);
                _MPResultData[i].WeekofYear = m_LocalVal.TuningVar.iTuningDataOriginal[i * 180 + 0];
                _MPResultData[i].Year = m_LocalVal.TuningVar.iTuningDataOriginal[i * 180 + 1] + 2000;

                // A week byte of 0x00 or 0xFF marks an unused slot; the rest of that record is not
                // decoded.
                if (_MPResultData[i].WeekofYear == 0xFF || _MPResultData[i].WeekofYear == 0x00)
                {
                    strInforMessage += "No Test\n";
                    continue;
                }

                strInforMessage += string.Format("Week of year : {0}\n", _MPResultData[i].WeekofYear);
                strInforMessage += string.Format("Year : {0}\n", _MPResultData[i].Year);

                _MPResultData[i].FirmwareVer = new List<byte>();
                // Reads offsets 9 down to 2 so that the reversed storage of Gen_MPResult_Table
                // comes back as FirmwareVer[0..7], printed as dotted hex.
                for (int k = 9; k >= 2; k--)
                {
                    _MPResultData[i].FirmwareVer.Add(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 180]);
                }
                strInforMessage += string.Format("Firmware Version : " + string.Join(".", _MPResultData[i].FirmwareVer.Select(x => string.Format("0x{0:X02}", x)).ToArray()) + "\n");

                _MPResultData[i].ModelName = new List<byte>();
                for (int k = 10; k <= 28; k++)
                {
                    _MPResultData[i].ModelName.Add(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 180]);
                }
                strInforMessage += string.Format("Module Name : ");
                for (int k = 0; k < _MPResultData[i].ModelName.Count(); k++)
                {
                    // Both 0x00 padding and 0xFF erased bytes are left out of the printed name.
                    if (_MPResultData[i].ModelName[k] != 0x00 && _MPResultData[i].ModelName[k] != 0xFF)
                    {
                        strInforMessage += string.Format("{0}", Convert.ToChar(_MPResultData[i].ModelName[k]));
                    }
                }
                strInforMessage += "\n";

                // Byte 29 packs four two-bit codes: for 0x19, Short is 1, Open is (0x19 & 0x0C) >>
                // 2 = 2, SelfCap is (0x19 & 0x30) >> 4 = 1, and Uniformity (bits 6-7) is 0.
                _MPResultData[i].ShortTestRes = (_SensorTestRes_)(m_LocalVal.TuningVar.iTuningDataOriginal[29 + i * 180] & 0x03);
                strInforMessage += string.Format("Short Test Result : {0}\n", _MPResultData[i].ShortTestRes.Desc());

                _MPResultData[i].OpenTestRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[29 + i * 180] & 0x0C) >> 2);
                strInforMessage += string.Format("Open Test Result : {0}\n", _MPResultData[i].OpenTestRes.Desc());

                _MPResultData[i].SelfCapRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[29 + i * 180] & 0x30) >> 4);
                strInforMessage += string.Format("Self Cap Test Result : {0}\n", _MPResultData[i].SelfCapRes.Desc());

                _MPResultData[i].AllNodeRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[29 + i * 180] & 0xC0) >> 6);
                strInforMessage += string.Format("Uniformity Test Result : {0}\n", _MPResultData[i].AllNodeRes.Desc());

                // Byte 30 bits 0-1 hold DAC, bits 2-3 Key Raw, bits 4-5 the overall result and
                // bits 6-7 Painting; Gen_MPResult_Table fills only DAC and the overall result.
                _MPResultData[i].DACTestRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[30 + i * 180] & 0x03));
                strInforMessage += string.Format("DAC Test Result : {0}\n", _MPResultData[i].DACTestRes.Desc());

                _MPResultData[i].KeyRawRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[30 + i * 180] & 0x0C) >> 2);
                strInforMessage += string.Format("Key Raw Test Result : {0}\n", _MPResultData[i].KeyRawRes.Desc());

                _MPResultData[i].PaintTestRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[30 + i * 180] & 0xC0) >> 6);
                strInforMessage += string.Format("Painting Test Result : {0}\n", _MPResultData[i].PaintTestRes.Desc());

                // Byte 31 bits 2-3 hold GPIO; in an old-layout record converted by Convert_old2new
                // this byte is copied unchanged.
                _MPResultData[i].MicroOpenRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[31 + i * 180] & 0x03));
                strInforMessage += string.Format("MicroOpen Test Result : {0}\n", _MPResultData[i].MicroOpenRes.Desc());

                _MPResultData[i].GPIORes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[31 + i * 180] & 0x0C) >> 2);
                strInforMessage += string.Format("GPIO Test Result : {0}\n", _MPResultData[i].GPIORes.Desc());

                // The overall verdict comes from bits 4-5 of byte 30, as set from iTotalFailCounts
                // when the record was written.
                _MPResultData[i].FinalRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[30 + i * 180] & 0x30) >> 4);
                strInforMessage += string.Format("Final Result : {0}\n", _MPResultData[i].FinalRes.Desc());

                _MPResultData[i].ToolVer = new List<byte>();
                for (int k = 32; k <= 39; k++)
                {
                    _MPResultData[i].ToolVer.Add(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 180]);
                }
                // Byte 39 holds the first tool-version field. The version is shown only when that
                // field is 1, printed from byte 39 down to 32 as two-digit decimals, each followed
                // by a dot.
                if (_MPResultData[i].ToolVer[7] != 0x01)
                {
                    strInforMessage += string.Format("Tool Version :\n");
                }
                else
                {
                    strInforMessage += string.Format("Tool Version : ");
                    for (int k = _MPResultData[i].ToolVer.Count() - 1; k >= 0; k--)
                    {
                        strInforMessage += string.Format("{0}.", _MPResultData[i].ToolVer[k].ToString("D2"));
                    }
                    strInforMessage += "\n";
                }

                _MPResultData[i].BarCode = new List<byte>();
                string _strBarcode = "";
                // Barcode occupies offsets 40-174; zero bytes are skipped, so the zero padding
                // added by Gen_MPResult_Table does not appear.
                for (int k = 40; k <= 174; k++)
                {
                    if (m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 180] != 0x00)
                    {
                        _MPResultData[i].BarCode.Add(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 180]);
                        _strBarcode += Convert.ToChar(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 180]);
                    }
                }

                strInforMessage += string.Format("Bar Code : {0}\n", _strBarcode);

                _MPResultData[i].StatinNum = m_LocalVal.TuningVar.iTuningDataOriginal[179 + i * 180];
                // Per-station IDs at 175-178 are low byte first; bytes 0x34, 0x12 give 0x1234,
                // printed with four hex digits.
                _MPResultData[i].CustomID = m_LocalVal.TuningVar.iTuningDataOriginal[175 + i * 180] + (m_LocalVal.TuningVar.iTuningDataOriginal[176 + i * 180] << 8);
                strInforMessage += string.Format("Customer ID : 0x{0}\n", _MPResultData[i].CustomID.ToString("X4"));

                _MPResultData[i].FWID = m_LocalVal.TuningVar.iTuningDataOriginal[177 + i * 180] + (m_LocalVal.TuningVar.iTuningDataOriginal[178 + i * 180] << 8);
                strInforMessage += string.Format("FW ID : 0x{0}\n", _MPResultData[i].FWID.ToString("X4"));

            }
        }

        /// <summary>
        /// Appends a text report for the older layout of 100-byte stations, which carries no tool
        /// version and no trailer, and whose firmware bytes are in forward order.
        /// </summary>
        private void Parse_MPResult_V6_Old(ref string strInforMessage)
        {
            int _DataComment = 0;
            // Byte 900 is the week byte of a tenth station; when it is 0xFF only nine stations are
            // shown, covering offsets 0-899.
            if (m_LocalVal.TuningVar.iTuningDataOriginal[900] == 0xFF)
            {
                _DataComment = 9;
            }
            else
            {
                _DataComment = 10;
            }
            MPResultData[] _MPResultData = new MPResultData[_DataComment];
            strInforMessage += "[MP Result]";
            // Record i starts at i * 100; offsets within it match the new layout up to byte 31,
            // but the barcode, IDs and station byte follow at 32-99.
            for (int i = 0; i < _DataComment; i++)
            {
                strInforMessage += string.Format("\n***Station{0}***\n", i + 1);
                _MPResultData[i].WeekofYear = m_LocalVal.TuningVar.iTuningDataOriginal[i * 100 + 0];
                _MPResultData[i].Year = m_LocalVal.TuningVar.iTuningDataOriginal[i * 100 + 1] + 2000;

                if (_MPResultData[i].WeekofYear == 0xFF || _MPResultData[i].WeekofYear == 0x00)
                {
                    strInforMessage += "No Test\n";
                    continue;
                }

                strInforMessage += string.Format("Week of year : {0}\n", _MPResultData[i].WeekofYear);
                strInforMessage += string.Format("Year : {0}\n", _MPResultData[i].Year);

                _MPResultData[i].FirmwareVer = new List<byte>();
                // Old records store the firmware bytes in forward order at 2-9, so no reversal is
                // needed here.
                for (int k = 2; k <= 9; k++)
                {
                    _MPResultData[i].FirmwareVer.Add(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 100]);
                }
                strInforMessage += string.Format("Firmware Version : " + string.Join(".", _MPResultData[i].FirmwareVer.Select(x => string.Format("0x{0:X02}", x)).ToArray()) + "\n");

                _MPResultData[i].ModelName = new List<byte>();
                string _strModelName = "";
                for (int k = 10; k <= 28; k++)
                {
                    // Erased name bytes become spaces, keeping the name 19 characters long before
                    // StringTool.ASCIIToString turns it into text.
                    if((m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 100]) !=0xFF)
                    {
                        _MPResultData[i].ModelName.Add(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 100]);
                    }
                    else
                    {
                        _MPResultData[i].ModelName.Add(0x20);

                    }
                   
            }
                 
                strInforMessage += string.Format("Module Name : {0}\n", StringTool.ASCIIToString(_MPResultData[i].ModelName.ToArray()));

                _MPResultData[i].ShortTestRes = (_SensorTestRes_)(m_LocalVal.TuningVar.iTuningDataOriginal[29 + i * 100] & 0x03);
                strInforMessage += string.Format("Short Test Result : {0}\n", _MPResultData[i].ShortTestRes.Desc());

                _MPResultData[i].OpenTestRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[29 + i * 100] & 0x0C) >> 2);
                strInforMessage += string.Format("Open Test Result : {0}\n", _MPResultData[i].OpenTestRes.Desc());

                _MPResultData[i].SelfCapRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[29 + i * 100] & 0x30) >> 4);
                strInforMessage += string.Format("Self Cap Test Result : {0}\n", _MPResultData[i].SelfCapRes.Desc());

                _MPResultData[i].AllNodeRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[29 + i * 100] & 0xC0) >> 6);
                strInforMessage += string.Format("Uniformity Test Result : {0}\n", _MPResultData[i].AllNodeRes.Desc());

                _MPResultData[i].DACTestRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[30 + i * 100] & 0x03));
                strInforMessage += string.Format("DAC Test Result : {0}\n", _MPResultData[i].DACTestRes.Desc());

                _MPResultData[i].KeyRawRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[30 + i * 100] & 0x0C) >> 2);
                strInforMessage += string.Format("Key Raw Test Result : {0}\n", _MPResultData[i].KeyRawRes.Desc());

                _MPResultData[i].PaintTestRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[30 + i * 100] & 0xC0) >> 6);
                strInforMessage += string.Format("Painting Test Result : {0}\n", _MPResultData[i].PaintTestRes.Desc());

                _MPResultData[i].MicroOpenRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[31 + i * 100] & 0x03));
                strInforMessage += string.Format("MicroOpen Test Result : {0}\n", _MPResultData[i].MicroOpenRes.Desc());

                _MPResultData[i].GPIORes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[31 + i * 100] & 0x0C) >> 2);
                strInforMessage += string.Format("GPIO Test Result : {0}\n", _MPResultData[i].GPIORes.Desc());

                _MPResultData[i].FinalRes = (_SensorTestRes_)((m_LocalVal.TuningVar.iTuningDataOriginal[30 + i * 100] & 0x30) >> 4);
                strInforMessage += string.Format("Final Result : {0}\n", _MPResultData[i].FinalRes.Desc());

                _MPResultData[i].BarCode = new List<byte>();
                _strModelName = "";
                // Barcode is 63 bytes at offsets 32-94 in this layout; 0xFF bytes are dropped.
                // Zero bytes are kept, unlike in the new-layout parser.
                for (int k = 32; k <= 94; k++)
                {
                    if (m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 100] != 0xFF)
                    {
                        _MPResultData[i].BarCode.Add(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 100]);
                        _strModelName += Convert.ToChar(m_LocalVal.TuningVar.iTuningDataOriginal[k + i * 100]);
                    }
                }
                strInforMessage += string.Format("Bar Code : {0}\n", _strModelName);

                // Offsets 95-98 hold the IDs low byte first, and 99 holds the station byte.
                _MPResultData[i].StatinNum = m_LocalVal.TuningVar.iTuningDataOriginal[99 + i * 100];

                _MPResultData[i].CustomID = m_LocalVal.TuningVar.iTuningDataOriginal[95 + i * 100] + (m_LocalVal.TuningVar.iTuningDataOriginal[96 + i * 100] << 8);
                strInforMessage += string.Format("Customer ID : 0x{0}\n", _MPResultData[i].CustomID.ToString("X4"));

                _MPResultData[i].FWID = m_LocalVal.TuningVar.iTuningDataOriginal[97 + i * 100] + (m_LocalVal.TuningVar.iTuningDataOriginal[98 + i * 100] << 8);
                strInforMessage += string.Format("FW ID : 0x{0}\n", _MPResultData[i].FWID.ToString("X4"));
            }
        }

        /// <summary>
        /// Picks the packet size and header shift from the protocol version, loads the block and
        /// renders it. AP mode reads over the tuning-data commands; otherwise the bootloader ROM
        /// read is used.
        /// </summary>
        private bool Decode_MPResult_Data_V6(FW_MODE _NowMode, ref string strInforMessage)
        {
            int iDataShift = 0;
            // From AP_604 on, the packet size already in iFW_PrePacketSize is kept and the shift
            // is 6. BL_180 uses 1024-byte packets with no shift, and any other version uses
            // 2048-byte packets with a shift of 2.
            if (m_LocalVal.Var_Multi.Protocol_VerNum >= Ver.AP_604)
                iDataShift = 6;
            else if (m_LocalVal.Var_Multi.Protocol_VerNum == Ver.BL_180)
            {
                m_LocalVal.iFW_PrePacketSize = PacketSz.PacketSz_1024_;
            }
            else
            {
                m_LocalVal.iFW_PrePacketSize = PacketSz.PacketSz_2048_;
                iDataShift = 2;
            }

            // Sized to one packet; the AP-mode read replaces this array with its own 1002-byte
            // buffer.
            m_LocalVal.TuningVar.iTuningDataOriginal = new byte[(int)m_LocalVal.iFW_PrePacketSize];

            // The result also goes into bMPResultStatus, so other code can see whether the last
            // read worked.
            if (_NowMode == FW_MODE.AP_MODE)
                m_LocalVal.VarSenTest_Multi.bMPResultStatus = Read_MPResult_Rawdata_V6(iDataShift);
            else
                m_LocalVal.VarSenTest_Multi.bMPResultStatus = Read_MPResult_Rawdata_BL_V6();
            if (!m_LocalVal.VarSenTest_Multi.bMPResultStatus)
            {
                // On failure the message is replaced, not appended to, so earlier text in
                // strInforMessage is lost.
                strInforMessage = string.Format("[MP Result]\r\nError:{0}\r\n", m_status.Desc());
                return m_LocalVal.VarSenTest_Multi.bMPResultStatus;
            }

            // The layout test must follow a successful read, as it inspects the freshly loaded
            // buffer.
            if (Judge_MPResult_Version_NewVersion())
            {
                Parse_MPResult_V6_New(ref strInforMessage);
            }
            else
            {
                Parse_MPResult_V6_Old(ref strInforMessage);
            }

            return true;
        }

        /// <summary>
        /// Reads the 1002-byte block in packet-sized pieces, then accepts it if it is entirely 0xFF
        /// or its CRC16 over bytes 0-999 matches bytes 1000-1001. Only a CRC mismatch is retried,
        /// up to three passes in total.
        /// </summary>
        private bool Read_MPResult_Rawdata_V6(int iDataShift)
        {
            bool bRet = false;
            string strMsg = "";
            // 0x3EA = 1002: 1000 data bytes followed by the two CRC bytes.
            int num = 0x3EA;
            m_LocalVal.TuningVar.iTuningDataOriginal = new byte[num];
            int _size = (int)m_LocalVal.iFW_PrePacketSize;
            // Ceiling division: with 1024- or 2048-byte packets the block fits in one piece; with
            // 512-byte packets it takes 2.
            int pre_size = num / _size;
            pre_size += (num % _size) == 0 ? 0 : 1;
            m_LocalVal.TuningVar.iTuningDataOriginal = new byte[num];
            int _Retry = 3;
            // The checks after the loop read iTuningDataOriginal directly, so they depend on
            // vfGetTuning_Data having filled that buffer.
            do
            {
                m_LocalVal.TuningVar.iTuningDataOriginal.Initialize();

                byte bCmdSet_Prepare = 0x00;
                byte bCmdSet_Get = 0x01;
                int iShift = 0 + iDataShift;
                int _StartAddr = 0;
                int iPacketSize = 0;
                int iSpace = num;
                for (int i = 0; i < pre_size; i++)
                {
                    // A failed prepare or get returns at once with its own error code; these
                    // failures are not retried.
                    if (!m_GBV_globe.m_Flow.vfPrepareTuning_Data(ref strMsg, new byte[3] { bCmdSet_Prepare, 0x04, 0x10 }))
                    {
                        m_status = MPRet_ErrCode.MPRET_ERR_PREPARE_DATA;
                        return bRet;
                    }

                    // Full packets while at least one packet's worth remains, otherwise the
                    // remainder: with 512-byte packets, 512 then 490.
                    iPacketSize = iSpace / _size != 0 ? _size : iSpace;
                    iSpace = iSpace - iPacketSize;

                    if (!m_GBV_globe.m_Flow.vfGetTuning_Data(iPacketSize, iShift, _StartAddr, new byte[3] { bCmdSet_Get, 0x04, 0x10 }))
                    {
                        m_status = MPRet_ErrCode.MPRET_ERR_GET_DATA;
                        return bRet;
                    }
                }

                // The flag becomes true at the first byte that is not 0xFF among indexes 0-1000;
                // this range includes the low CRC byte.
                bool isAllFF = false;
                for (int i = 0; i <= 1000; i++)
                {
                    isAllFF |= (m_LocalVal.TuningVar.iTuningDataOriginal[i] != 0xFF);
                    if (isAllFF) break;
                }

                if (isAllFF) // Not all 0xFF
                {
                    // The CRC is computed over bytes 0-999 and compared with the stored value,
                    // built as byte 1000 plus byte 1001 shifted left by 8. For example, a CRC of
                    // 0xA1B2 must be stored as 0xB2, 0xA1.
                    uint crc = MyTool.ReturnCRC16_byRange(m_LocalVal.TuningVar.iTuningDataOriginal, 0, 1000);
                    if (crc != (m_LocalVal.TuningVar.iTuningDataOriginal[0x3E8 + 1] << 8) + m_LocalVal.TuningVar.iTuningDataOriginal[0x3E8 + 0])
                    {
                        _Retry--;
                        continue;
                    }
                    else
                        bRet = true;
                }
                else
                    bRet = true;

            } while ((_Retry > 0) && (!bRet));
            // Only a CRC failure that survives all three passes reaches this point; transfer
            // failures returned earlier with their own codes.
            if (!bRet)
            {
                m_status = MPRet_ErrCode.MPRET_ERR_CRC;
            }
            return bRet;
        }

        /// <summary>
        /// Rebuilds the old 100-byte records as 180-byte records for five stations, then adds 102
        /// bytes of 0xFF, giving 5 * 180 + 102 = 1002 bytes in m_old2new_mpresult. Any sixth to
        /// tenth old station is left out.
        /// </summary>
        private void Convert_old2new()
        {
            var _Version = StaticVar.ITS_ToolVer.Split('.');
            var _CustomerVersion = StaticVar.ITS_ToolVer_Customer.Split('.');
            int iFirmware_Num = 8;

            m_old2new_mpresult.Clear();

            bool bEmpty = false;
            // For each station, the index loop over the 100 old bytes emits 2 + 8 + 19 + 2 + 9 +
            // 63 + 72 + 5 = 180 bytes. Old bytes 3-9 produce nothing of their own, because index 2
            // already emitted all eight firmware bytes.
            for (int _Station = 0; _Station < 5; _Station++)
            {
                bEmpty = false;
                for (int i = 0; i < 100; i++)
                {
                    // An old year byte of 0xFF marks the station as empty. Its firmware, name,
                    // tool-version and barcode padding then become 0xFF, while bytes 0, 1, 29-31
                    // and 95-99 are copied as they are.
                    if (m_LocalVal.TuningVar.iTuningDataOriginal[(_Station * 100) + 1] == 0xFF)
                    {
                        bEmpty = true;
                    }
                    // Firmware bytes are emitted from 9 down to 2, giving the reversed order that
                    // Parse_MPResult_V6_New expects.
                    if (i == 2)
                    {
                        for (int _w = 9; _w >= 2; _w--)
                        {
                            if (bEmpty)
                            {
                                m_old2new_mpresult.Add(0xFF);
                            }
                            else
                            {
                                m_old2new_mpresult.Add(m_LocalVal.TuningVar.iTuningDataOriginal[(_Station * 100) + _w]);
                            }
                        }
                    }
                    else if (i >= 10 && i <= 28)
                    {
                        // In a used station, erased name bytes become 0x00, which the new-layout
                        // parser skips.
                        if (bEmpty)
                        {
                            m_old2new_mpresult.Add(0xFF);
                        }
                        else if (m_LocalVal.TuningVar.iTuningDataOriginal[(_Station * 100) + i] == 0xFF)
                        {
                            m_old2new_mpresult.Add(0);
                        }
                        else
                        {
                            m_old2new_mpresult.Add(m_LocalVal.TuningVar.iTuningDataOriginal[(_Station * 100) + i]);
                        }
                    }
                    else if (i == 31)
                    {
                        // Byte 31 is copied, and then the eight tool-version bytes at new offsets
                        // 32-39 are filled with the current tool version. The same rules as in
                        // Gen_MPResult_Table apply, since old records carry none.
                        m_old2new_mpresult.Add(m_LocalVal.TuningVar.iTuningDataOriginal[(_Station * 100) + i]);

                        if (bEmpty)
                        {
                            for (int j = 0; j < iFirmware_Num; j++)
                            {
                                m_old2new_mpresult.Add(0xFF);
                            }
                        }
                        else if (!_CustomerVersion.All((o) => o == "0"))
                        {
                            for (int j = 3; j >= 0; j--)
                            {
                                byte value = Convert.ToByte(_CustomerVersion[j], 16);
                                m_old2new_mpresult.Add(value);
                            }
                            for (int j = 3; j >= 0; j--)
                            {
                                byte value = Convert.ToByte(_Version[j], 10);
                                m_old2new_mpresult.Add(value);
                            }
                        }
                        else
                        {
                            for (int j = iFirmware_Num-1; j >=0; j--)    //填寫預設值
                            {
                                if (j < _Version.Length)
                                {
                                    byte value = Convert.ToByte(_Version[j], 10);
                                    m_old2new_mpresult.Add(value);
                                }
                                else if (bEmpty)
                                {
                                    m_old2new_mpresult.Add(0xFF);
                                }
                                else
                                {
                                    m_old2new_mpresult.Add(0);
                                }

                            }
                        }
                    }
                    else if (i >= 32 && i <= 94)
                    {
                        // Old barcode bytes 32-94 land at new offsets 40-102; erased bytes become
                        // 0 in a used station.
                        if (m_LocalVal.TuningVar.iTuningDataOriginal[(_Station * 100) + i] == 0xFF)
                        {
                            if (bEmpty)
                            {
                                m_old2new_mpresult.Add(0xFF);
                            }
                            else
                            {
                                m_old2new_mpresult.Add(0);
                            }
                        }
                        else
                        {
                            m_old2new_mpresult.Add(m_LocalVal.TuningVar.iTuningDataOriginal[(_Station * 100) + i]);
                        }


                        // After the last barcode byte, 72 padding bytes extend the barcode to 135
                        // bytes (new offsets 103-174), so the IDs that follow land at 175-178.
                        if (i == 94)
                        {
                            for (int j = 0; j < 72; j++)
                            {
                                if (bEmpty)
                                {
                                    m_old2new_mpresult.Add(0xFF);
                                }
                                else
                                {
                                    m_old2new_mpresult.Add(0);
                                }
                            }
                        }

                    }
                    else
                    {
                        // Copies old bytes 0, 1, 29, 30 and 95-99 directly. Their new offsets are
                        // 0, 1, 29, 30 and 175-179.
                        if(i<=2 || i > 9)
                        {
                            m_old2new_mpresult.Add(m_LocalVal.TuningVar.iTuningDataOriginal[(_Station * 100) + i]);
                        }
                      
                    }

                }
            }

            // Offsets 900-1001 start as 0xFF; Save_MPResult_V6 then writes the trailer at 900-999
            // and the CRC at 1000-1001.
            for (int i = 0; i < 102; i++)
            {
                m_old2new_mpresult.Add(0xFF);
            }
        }

        /// <summary>
        /// Reads the current block, keeps a copy, and inserts this station's 180-byte record at
        /// slot station_num - 1. It also writes the trailer, seals the block with a CRC and writes
        /// it. When the version is AP_604 or later it checks the device tuning CRC, then re-reads
        /// and compares the CRC bytes. Read failures append ",801" and write or verify failures
        /// append ",802" to sErrorCode.
        /// </summary>
        private bool Save_MPResult_V6(int station_num)
        {

            List<byte> listSettingByte = new List<byte>();
            int num = 0x3EA;

            int iDataShift = 0;
            // No BL_180 case here: anything below AP_604 is set to 2048-byte packets with a shift
            // of 2.
            if (m_LocalVal.Var_Multi.Protocol_VerNum >= Ver.AP_604)
                iDataShift = 6;
            else
            {
                m_LocalVal.iFW_PrePacketSize = PacketSz.PacketSz_2048_;
                iDataShift = 2;
            }


            // The read must come first, so that the other stations' records are kept when the
            // whole block is rewritten.
            m_LocalVal.VarSenTest_Multi.bMPResultStatus = Read_MPResult_Rawdata_V6(iDataShift);

            // Snapshot of the block as read, used to restore the shared buffer when the device CRC
            // check below fails.
            byte[] OriginalMPData=new byte[m_LocalVal.TuningVar.iTuningDataOriginal.Length];
            Array.Copy(m_LocalVal.TuningVar.iTuningDataOriginal, 0, OriginalMPData, 0, m_LocalVal.TuningVar.iTuningDataOriginal.Length);

            if (!m_LocalVal.VarSenTest_Multi.bMPResultStatus)
            {
                m_LocalVal.VarSenTest_Multi.sErrorCode += ",801";
                return false;
            }

            List<byte> _Station = new List<byte>();
            List<byte> _Chrome = new List<byte>();

            // On V6 the station table is 180 bytes and the trailer is 100 bytes, matching the slot
            // and trailer sizes used below.
            Gen_MPResult_Table(station_num, ref _Station);
            Gen_ChromeInfo_Table(10, ref _Chrome);

            // An old-layout block is converted first; a blank or new-layout block is patched in
            // place.
            if (!Judge_MPResult_Version_NewVersion())
            {
                Convert_old2new();

                // Slot start is (station_num - 1) * 180: station 3 covers bytes 360-539. Only
                // stations 1-5 fit inside the 900 station bytes.
                int pos = (station_num - 1) * 0x0B4;
                for (int i = pos; i < pos + 0x0B4; i++)
                {
                    m_old2new_mpresult[i] = _Station[i - pos];
                }
                if (_Chrome != null)
                {
                    for (int i = 0; i < _Chrome.Count(); i++)
                    {
                        // Trailer bytes go to 900-999, which also refreshes the layout version at
                        // 991-994 so the next read takes the new-layout path.
                        m_old2new_mpresult[i + 900] = _Chrome[i];
                    }
                }

                uint crc = 0;
                // CRC16 over bytes 0-999, stored low byte at 1000 and high byte at 1001, as
                // Read_MPResult_Rawdata_V6 expects.
                crc = MyTool.ReturnCRC16_byRange(m_old2new_mpresult.ToArray(), 0, 0x3E8);
                m_old2new_mpresult[0x3E8] = (byte)((crc & 0x00FF));
                m_old2new_mpresult[0x3E9] = (byte)((crc & 0xFF00) >> 8);

                for (int i = 0; i < num; i++)
                {
                    listSettingByte.Add(m_old2new_mpresult[i]);
                }
            }
            else
            {
                // Patches the shared buffer itself, so on success iTuningDataOriginal already
                // holds what was written.
                int pos = (station_num - 1) * 0x0B4;
                for (int i = pos; i < pos + 0x0B4; i++)
                {
                    m_LocalVal.TuningVar.iTuningDataOriginal[i] = _Station[i - pos];
                }
                if (_Chrome != null)
                {
                    for (int i = 0; i < _Chrome.Count(); i++)
                    {
                        m_LocalVal.TuningVar.iTuningDataOriginal[i + 900] = _Chrome[i];
                    }
                }

                uint crc = 0;
                crc = MyTool.ReturnCRC16_byRange(m_LocalVal.TuningVar.iTuningDataOriginal, 0, 0x3E8);
                m_LocalVal.TuningVar.iTuningDataOriginal[0x3E8] = (byte)((crc & 0x00FF));
                m_LocalVal.TuningVar.iTuningDataOriginal[0x3E9] = (byte)((crc & 0xFF00) >> 8);
                for (int i = 0; i < num; i++)
                {
                    listSettingByte.Add(m_LocalVal.TuningVar.iTuningDataOriginal[i]);
                }
            }

            // All 1002 bytes, the CRC included, go to the device in one write sequence.
            if (m_LocalVal.VarSenTest_Multi.bMPResultStatus)
                m_LocalVal.VarSenTest_Multi.bMPResultStatus &= Write_MPResult_Rawdata_V6(listSettingByte);
            if(!m_LocalVal.VarSenTest_Multi.bMPResultStatus)
            {
                m_status = MPRet_ErrCode.MPRET_ERR_WRITE;
                m_LocalVal.VarSenTest_Multi.sErrorCode += ",802";
                return false;
            }

            #region Rest
            // From AP_604 on, the device's own tuning CRC check must also report status 0 before
            // the block is read back.
            if (m_LocalVal.Var_Multi.Protocol_VerNum >= Ver.AP_604 && m_LocalVal.VarSenTest_Multi.bMPResultStatus)
            {
                int _Status = -1;
                m_LocalVal.VarSenTest_Multi.bMPResultStatus &= m_GBV_globe.m_Method_CMD.Get_TuningCRC_6502(ref _Status);
                m_LocalVal.VarSenTest_Multi.bMPResultStatus &= _Status == 0 ? true : false;
            }
            #endregion Rest

            // The block is read again so the stored CRC can be compared with what was sent.
            if (m_LocalVal.VarSenTest_Multi.bMPResultStatus)
                m_LocalVal.VarSenTest_Multi.bMPResultStatus &= Read_MPResult_Rawdata_V6(iDataShift);
            else
            {
                // Restores the pre-write contents of the shared buffer before reporting the
                // failure.
                m_LocalVal.TuningVar.iTuningDataOriginal = OriginalMPData;
                m_LocalVal.VarSenTest_Multi.sErrorCode += ",802";
                return false;
            }
            // Only the two CRC bytes are compared; a match means the device holds the block
            // exactly as this method sealed it.
            if (m_LocalVal.TuningVar.iTuningDataOriginal[0x3E8] != listSettingByte[0x3E8] ||
               m_LocalVal.TuningVar.iTuningDataOriginal[0x3E9] != listSettingByte[0x3E9])
            {
                m_status = MPRet_ErrCode.MPRET_ERR_CRC;
                m_LocalVal.VarSenTest_Multi.bMPResultStatus = false;
            }

            if (!m_LocalVal.VarSenTest_Multi.bMPResultStatus)
                m_LocalVal.VarSenTest_Multi.sErrorCode += ",802";

            return m_LocalVal.VarSenTest_Multi.bMPResultStatus;
        }



        /// <summary>
        /// Sends the block in chunks three bytes smaller than the packet size, advancing the
        /// address by each chunk length. It stops at the first failed chunk and returns false.
        /// </summary>
        private bool Write_MPResult_Rawdata_V6(List<byte> listSettingByte)
        {
            bool bRet = false;
            int iPacketSize = (int)m_LocalVal.iFW_PrePacketSize;
            string strMsg = "";
            int num = 0x3EA;
            int data_len = 0;
            int data_addr = 0;

            // Ceiling division by packet size minus 3: with 1024-byte packets the chunk is 1021
            // bytes, so all 1002 bytes go in one write; with 512-byte packets the chunks are 509
            // then 493 bytes.
            int pre_size = num / (iPacketSize - 3);
            pre_size += (num % (iPacketSize - 3)) == 0 ? 0 : 1;
            byte[] bPrepareCmds = { 0x05, 0x10 };
            for (int i = 0; i < pre_size; i++)
            {
                data_len = (data_addr + iPacketSize - 3 < num) ? iPacketSize - 3 : num - data_addr;
                bRet = m_GBV_globe.m_Flow.vfWriteTuning_Data(listSettingByte, data_addr, data_len, bPrepareCmds, ref strMsg);
                if (!bRet)
                    break;

                // The address advances by the bytes just sent, so each chunk starts where the
                // previous one ended.
                data_addr += data_len;
            }

            return bRet;
        }

        /// <summary>
        /// Reads the result block through the bootloader. It sets packet length, start address and
        /// prepare flag, gates on the bootloader version, waits for the device, then fetches the
        /// ROM data. Only version 1.8 or later with Major equal to 1 is accepted.
        /// </summary>
        public bool Read_MPResult_Rawdata_BL_V6()
        {
            // The start address depends on Is29SeriesBLmode; both addresses are sent as three
            // bytes.
            m_GBV_globe.m_Flow.Set_SinglePacketLength(1024);
            if (m_GBV_globe.m_Flow.Is29SeriesBLmode)
                m_GBV_globe.m_Flow.Set_ROM_Read_StartAddr(new byte[3] { 0x00, 0xE0, 0x02 });
            else
                m_GBV_globe.m_Flow.Set_ROM_Read_StartAddr(new byte[3] { 0x00, 0xE0, 0x03 });

            // Prepare is set to 1 before the version checks, so these settings remain in m_Flow
            // even when the checks fail.
            m_GBV_globe.m_Flow.Set_ROM_Read_Prepare(new byte[1] { 0x01 });

            //檢查BL版本
            if (m_LocalVal.Var_Multi.Protocol_VerNum == new Version(0, 0, 0))
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
                return false;
            }

            // Any Major other than 1 is rejected; version 0.0.0 has already been reported
            // separately above.
            bool IsOver1_8 = m_LocalVal.Var_Multi.Protocol_VerNum.Major == 1;
            bool bComandCMD9435 = false;
            if (!IsOver1_8)
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
                return false;
            } 
                
            
            // Minor above 8 waits by polling the busy status with up to 1000 tries; Minor below 8
            // is rejected; Minor exactly 8 depends on the build number.
            if (m_LocalVal.Var_Multi.Protocol_VerNum.Minor > 8)
            {
                int _wait_time = 1000;
                bComandCMD9435 = m_GBV_globe.m_Flow.PollingBusy(_wait_time, 10, new List<int>() { 0x52, 0x50 });
            }
            else
            {
                if (m_LocalVal.Var_Multi.Protocol_VerNum.Minor < 8)
                {
                    m_status = MPRet_ErrCode.MPRET_ERR_BL;
                    return false;
                }
                else
                {
                    // 1.8.x with a build above 0 polls, and 1.8.0 waits a fixed 100 ms. A two-part
                    // version 1.8 has Build -1, takes neither path, and ends as a bootloader
                    // error.
                    if (m_LocalVal.Var_Multi.Protocol_VerNum.Build > 0)
                    {
                        int _wait_time = 1000;
                        bComandCMD9435 = m_GBV_globe.m_Flow.PollingBusy(_wait_time, 10, new List<int>() { 0x52, 0x50 });
                    }
                    else if (m_LocalVal.Var_Multi.Protocol_VerNum.Build == 0)
                    {
                        MyTool.Delay_ms(100);
                        bComandCMD9435 = true;
                    }
                }
            }       


            if (bComandCMD9435)
            {
                // Prepare goes back to 0 before the fetch of 797 - 600 = 197, the same count used
                // by the other bootloader reads here.
                m_GBV_globe.m_Flow.Set_ROM_Read_Prepare(new byte[1] { 0x00 });
                if (!m_GBV_globe.m_Flow.Get_BL_ROM_Data(797 - 600))
                {
                    m_status = MPRet_ErrCode.MPRET_ERR_BL;
                    return false;
                }

            }
            else
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
            }

            return bComandCMD9435;
        }




        /// <summary>
        /// Reads three FT items through the bootloader and appends each as comma-separated hex.
        /// Bootloader mode prints from index 0; otherwise printing starts at the protocol's header
        /// shift. It stops at the first failed item.
        /// </summary>
        private bool Decode_FT_SerielNumber_Data_V6(FW_MODE _NowMode, ref string strInforMessage)
        {
            bool bRet = false;

            int iDataShift = 0;
            if (m_LocalVal.Var_Multi.Protocol_VerNum >= Ver.AP_604)
                iDataShift = 6;
            else if (m_LocalVal.Var_Multi.Protocol_VerNum == Ver.BL_180)
            {
                m_LocalVal.iFW_PrePacketSize = PacketSz.PacketSz_1024_;
            }
            else
            {
                m_LocalVal.iFW_PrePacketSize = PacketSz.PacketSz_2048_;
                iDataShift = 2;
            }

            m_LocalVal.TuningVar.iTuningDataOriginal = new byte[(int)m_LocalVal.iFW_PrePacketSize];
            string sRead = string.Empty;

            //-----------------TRIM_CODE_START-------------
            bRet = Read_FT_SerielNumber_Rawdata_BL_V6(FT_SerieNumber.FLASH_TRIM_CODE_START);
            sRead = string.Empty;
           
            // The item's bytes are appended to the message before bRet is checked, but on failure
            // the whole message is then replaced by the error text.
            if (_NowMode == FW_MODE.BL_MODE)
            {
                for (int iRawData_Size = 0; iRawData_Size < 34; iRawData_Size++)
                {
                    if (iRawData_Size != 33)
                        sRead = sRead + m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2") + ",";
                    else//last data
                        sRead += m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2");
                }
            }else {
                for (int iRawData_Size = iDataShift; iRawData_Size < 34 + iDataShift; iRawData_Size++)
                {
                    if (iRawData_Size != 33)
                        sRead = sRead + m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2") + ",";
                    else//last data
                        sRead += m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2");
                }
            }
                

            // Because the replacement uses "=", results from this call and any earlier text in
            // strInforMessage are discarded when an item fails.
            strInforMessage = strInforMessage + string.Format("TRIM_CODE_START Result : {0}\n", sRead);
            if (!bRet)
            {
                strInforMessage = string.Format("[FT SerieNumber]\r\nError:{0}\r\n", m_status.Desc());
                return bRet;
            }

            //-----------------FLASF_FW_VERSION_START-------------
            bRet = Read_FT_SerielNumber_Rawdata_BL_V6(FT_SerieNumber.FLASF_FW_VERSION_START);
            sRead = string.Empty;
            // The firmware-version item is printed as 9 bytes.
            if (_NowMode == FW_MODE.BL_MODE)
            {
                for (int iRawData_Size = 0; iRawData_Size < 9; iRawData_Size++)
                {
                    if (iRawData_Size != 8)
                        sRead = sRead + m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2") + ",";
                    else//last data
                        sRead += m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2");
                }
            }
            else
            {
                for (int iRawData_Size = iDataShift; iRawData_Size < 9 + iDataShift; iRawData_Size++)
                {
                    if (iRawData_Size != 8)
                        sRead = sRead + m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2") + ",";
                    else//last data
                        sRead += m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2");
                }
            }

           
            strInforMessage = strInforMessage + string.Format("FW_VERSION_START Result : {0}\n", sRead);
            if (!bRet)
            {
                strInforMessage = string.Format("[FT SerieNumber]\r\nError:{0}\r\n", m_status.Desc());
                return bRet;
            }

            //------------------FLASF_FT_TIME_SLOT_START-----------
            bRet = Read_FT_SerielNumber_Rawdata_BL_V6(FT_SerieNumber.FLASF_FT_TIME_SLOT_START);
            sRead = string.Empty;
            // The time-slot item is printed as 5 bytes.
            if (_NowMode == FW_MODE.BL_MODE)
            {
                for (int iRawData_Size = 0; iRawData_Size < 5; iRawData_Size++)
                {
                    if (iRawData_Size != 4)
                        sRead = sRead + m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2") + ",";
                    else//last data
                        sRead += m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2");
                }
            }
            else
            {
                for (int iRawData_Size = iDataShift; iRawData_Size < 5 + iDataShift; iRawData_Size++)
                {
                    if (iRawData_Size != 4)
                        sRead = sRead + m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2") + ",";
                    else//last data
                        sRead += m_LocalVal.TuningVar.iTuningDataOriginal[iRawData_Size].ToString("X2");
                }
            }

           
            strInforMessage = strInforMessage + string.Format("Time SLOT Result : {0}\n", sRead);
            if (!bRet)
            {
                strInforMessage = string.Format("[FT SerieNumber]\r\nError:{0}\r\n", m_status.Desc());
                return bRet;
            }

            return true;
        }

        /// <summary>
        /// Packet-wise tuning-data read of 0x400 bytes using the same prepare/get command sequence
        /// as Read_MPResult_Rawdata_V6, with no CRC check on the data.
        /// </summary>
        private bool Read_FT_SerielNumber_Rawdata_V6(int iDataShift, FT_SerieNumber readItem)
        {
            bool bRet = false;
            string strMsg = "";
            int num = 0x400;
            m_LocalVal.TuningVar.iTuningDataOriginal = new byte[num];
            int _size = (int)m_LocalVal.iFW_PrePacketSize;
            // 1024 bytes take one packet at a packet size of 1024 or 2048.
            int pre_size = num / _size;
            pre_size += (num % _size) == 0 ? 0 : 1;
            m_LocalVal.TuningVar.iTuningDataOriginal = new byte[num];
            int _Retry = 3;
            do
            {
                m_LocalVal.TuningVar.iTuningDataOriginal.Initialize();

                byte bCmdSet_Prepare = 0x00;
                byte bCmdSet_Get = 0x01;
                int iShift = 0 + iDataShift;
                int _StartAddr = 0;
                int iPacketSize = 0;
                int iSpace = num;
                for (int i = 0; i < pre_size; i++)
                {
                    if (!m_GBV_globe.m_Flow.vfPrepareTuning_Data(ref strMsg, new byte[3] { bCmdSet_Prepare, 0x04, 0x10 }))
                    {
                        m_status = MPRet_ErrCode.MPRET_ERR_PREPARE_DATA;
                        return bRet;
                    }

                    iPacketSize = iSpace / _size != 0 ? _size : iSpace;
                    iSpace = iSpace - iPacketSize;

                    if (!m_GBV_globe.m_Flow.vfGetTuning_Data(iPacketSize, iShift, _StartAddr, new byte[3] { bCmdSet_Get, 0x04, 0x10 }))
                    {
                        m_status = MPRet_ErrCode.MPRET_ERR_GET_DATA;
                        return bRet;
                    }
                }
            } while ((_Retry > 0) && (!bRet));
            if (!bRet)
            {
                m_status = MPRet_ErrCode.MPRET_ERR_CRC;
            }
            return bRet;
        }

        /// <summary>
        /// Bootloader read of one FT item whose enum value is the ROM start address. It is allowed
        /// only in 29-series bootloader mode, and it uses the same version gate and busy wait as
        /// Read_MPResult_Rawdata_BL_V6.
        /// </summary>
        private bool Read_FT_SerielNumber_Rawdata_BL_V6(FT_SerieNumber readItem)
        {
            m_GBV_globe.m_Flow.Set_SinglePacketLength(1024);
            // Returns false before touching m_status when the device is not in 29-series
            // bootloader mode.
            if(!m_GBV_globe.m_Flow.Is29SeriesBLmode) return false;

            // The enum value is split low byte first into three address bytes; a value of 0x012345
            // gives { 0x45, 0x23, 0x01 }.
            m_GBV_globe.m_Flow.Set_ROM_Read_StartAddr(new byte[3] { (byte)((int)readItem), (byte)((int)readItem >> 8), (byte)((int)readItem >> 16) });

            m_GBV_globe.m_Flow.Set_ROM_Read_Prepare(new byte[1] { 0x01 });

            //檢查BL版本
            if (m_LocalVal.Var_Multi.Protocol_VerNum == new Version(0, 0, 0))
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
                return false;
            }

            // Same acceptance rules as Read_MPResult_Rawdata_BL_V6: Major must be 1 and Minor at
            // least 8. Version 1.8.0 waits 100 ms; later versions poll.
            bool IsOver1_8 = m_LocalVal.Var_Multi.Protocol_VerNum.Major == 1;
            bool bComandCMD9435 = false;
            if (!IsOver1_8)
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
                return false;
            }


            if (m_LocalVal.Var_Multi.Protocol_VerNum.Minor > 8)
            {
                int _wait_time = 1000;
                bComandCMD9435 = m_GBV_globe.m_Flow.PollingBusy(_wait_time, 10, new List<int>() { 0x52, 0x50 });
            }
            else
            {
                if (m_LocalVal.Var_Multi.Protocol_VerNum.Minor < 8)
                {
                    m_status = MPRet_ErrCode.MPRET_ERR_BL;
                    return false;
                }
                else
                {
                    if (m_LocalVal.Var_Multi.Protocol_VerNum.Build > 0)
                    {
                        int _wait_time = 1000;
                        bComandCMD9435 = m_GBV_globe.m_Flow.PollingBusy(_wait_time, 10, new List<int>() { 0x52, 0x50 });
                    }
                    else if (m_LocalVal.Var_Multi.Protocol_VerNum.Build == 0)
                    {
                        MyTool.Delay_ms(100);
                        bComandCMD9435 = true;
                    }
                }
            }


            if (bComandCMD9435)
            {
                m_GBV_globe.m_Flow.Set_ROM_Read_Prepare(new byte[1] { 0x00 });
                // Fetches the same count of 197 whatever the item; the caller prints only the
                // first 34, 9 or 5 bytes.
                if (!m_GBV_globe.m_Flow.Get_BL_ROM_Data(197))
                {
                    m_status = MPRet_ErrCode.MPRET_ERR_BL;
                    return false;
                }

            }
            else
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
            }

            return bComandCMD9435;
        }


        /// <summary>
        /// Decodes a single station record from a 64-byte buffer read in test mode. It uses the
        /// same offsets as the record start of the new layout up to byte 30, with a 28-byte barcode
        /// at 32-59. It always returns true; an unused record is reported as No Test.
        /// </summary>
        private bool Decode_MPResult_Data_V3(FW_MODE _NowMode, ref string strInforMessage)
        {
            // Test mode is enabled with the 200 argument before the read and disabled afterwards,
            // whatever the read returns.
            m_GBV_globe.m_Flow.SetTestMode(Command._SWITCH.En, 200);
            byte[] InBuffer = new byte[0x40];
            Read_MPResult_Rawdata_V3(ref InBuffer);
            m_GBV_globe.m_Flow.SetTestMode(Command._SWITCH.Dis, 0);
            MPResultData[] _MPResultData = new MPResultData[1];

            strInforMessage += "[MP Result]";
            strInforMessage += string.Format("\n***Station***\n");
            // The year byte is an offset from 2000, as written by GetWeekofYear.
            _MPResultData[0].WeekofYear = InBuffer[0x00];
            _MPResultData[0].Year = InBuffer[0x01] + 2000;

            if (_MPResultData[0].WeekofYear == 0xFF || _MPResultData[0].WeekofYear == 0x00)
            {
                strInforMessage += "No Test\n";

            }
            else
            {
                strInforMessage += string.Format("Week of year : {0}\n", _MPResultData[0].WeekofYear);
                strInforMessage += string.Format("Year : {0}\n", _MPResultData[0].Year);

                _MPResultData[0].FirmwareVer = new List<byte>();
                for (int k = 2; k <= 9; k++)
                {
                    _MPResultData[0].FirmwareVer.Add(InBuffer[k]);
                }
                strInforMessage += string.Format("Firmware Version : " + string.Join(".", _MPResultData[0].FirmwareVer.Select(x => string.Format("0x{0:X02}", x)).ToArray()) + "\n");

                _MPResultData[0].ModelName = new List<byte>();
                string _strModelName = "";
                // 0xFF bytes are skipped when building the name.
                for (int k = 10; k <= 28; k++)
                {
                    if (InBuffer[k] != 0xFF)
                    {
                        _MPResultData[0].ModelName.Add(InBuffer[k]);
                        _strModelName += Convert.ToChar(_MPResultData[0].ModelName[k - 10]);
                    }
                }
                strInforMessage += string.Format("Module Name : {0}\n", _strModelName);

                // Byte 29 bits 0-1, 2-3 and 4-5 hold Short, Open and SelfCap, as in the V6 layout.
                _MPResultData[0].ShortTestRes = (_SensorTestRes_)(InBuffer[29] & 0x03);
                strInforMessage += string.Format("Short Test Result : {0}\n", _MPResultData[0].ShortTestRes.Desc());

                _MPResultData[0].OpenTestRes = (_SensorTestRes_)((InBuffer[29] & 0x0C) >> 2);
                strInforMessage += string.Format("Open Test Result : {0}\n", _MPResultData[0].OpenTestRes.Desc());

                _MPResultData[0].SelfCapRes = (_SensorTestRes_)((InBuffer[29] & 0x30) >> 4);
                strInforMessage += string.Format("Self Cap Test Result : {0}\n", _MPResultData[0].SelfCapRes.Desc());

                _MPResultData[0].AllNodeRes = (_SensorTestRes_)((InBuffer[29] & 0x80) >> 6);
                strInforMessage += string.Format("All Node Test Result : {0}\n", _MPResultData[0].AllNodeRes.Desc());

                _MPResultData[0].DACTestRes = (_SensorTestRes_)((InBuffer[30] & 0x03));
                strInforMessage += string.Format("DAC Test Result : {0}\n", _MPResultData[0].DACTestRes.Desc());

                _MPResultData[0].KeyRawRes = (_SensorTestRes_)((InBuffer[30] & 0x0C) >> 2);
                strInforMessage += string.Format("Key Raw Test Result : {0}\n", _MPResultData[0].KeyRawRes.Desc());

                _MPResultData[0].FinalRes = (_SensorTestRes_)((InBuffer[30] & 0x30) >> 4);
                strInforMessage += string.Format("Final Result : {0}\n", _MPResultData[0].FinalRes.Desc());

                _MPResultData[0].PaintTestRes = (_SensorTestRes_)((InBuffer[30] & 0x80) >> 6);
                strInforMessage += string.Format("Painting Test Result : {0}\n", _MPResultData[0].PaintTestRes.Desc());

                _MPResultData[0].BarCode = new List<byte>();
                _strModelName = "";
                // Barcode bytes 32-59 are read, skipping 0xFF.
                for (int k = 32; k <= 59; k++)
                {
                    if (InBuffer[k] != 0xFF)
                    {
                        _MPResultData[0].BarCode.Add(InBuffer[k]);
                        _strModelName += Convert.ToChar(InBuffer[k]);
                    }
                }
                strInforMessage += string.Format("Bar Code : {0}\n", _strModelName);

            }

            return true;
        }

        private bool Read_MPResult_Rawdata_V3(ref byte[] InBuffer)
        {
            return true;
        }

        /// <summary>
        /// Builds the 111-byte non-V6 record, enters test mode, waits until the device is not busy,
        /// writes the record, leaves test mode, and waits again. Any failing step returns false
        /// without setting m_status.
        /// </summary>
        private bool Save_MPResult_V3(int station_num)
        {
            bool bRet = false;

            List<byte> listSettingByte = new List<byte>();
            // Outside V6, the record uses a 63-byte barcode and ends with four zero bytes instead
            // of a station byte.
            Gen_MPResult_Table(station_num, ref listSettingByte);

            if (!m_GBV_globe.m_Method_CMD.SetTestMode(Command._SWITCH.En))
            {
                return bRet;
            }
            // Polls up to 20 times at 100 ms intervals, about 2 seconds in all.
            int _wait_time = 20;//*100ms
            if (!m_GBV_globe.m_Flow.PollingBusy(_wait_time, 100, false))
            {
                // Only this first wait failure switches test mode off again before returning;
                // later failures return as they are.
                m_GBV_globe.m_Method_CMD.SetTestMode(Command._SWITCH.Dis);
                return bRet;
            }
            if (!Write_MPResult_Rawdata_V3(listSettingByte))
            {
                return bRet;
            }
            if (!m_GBV_globe.m_Method_CMD.SetTestMode(Command._SWITCH.Dis))
            {
                return bRet;
            }
            _wait_time = 20;//*100ms
            if (!m_GBV_globe.m_Flow.PollingBusy(_wait_time, 100, false))
            {
                return bRet;
            }

            bRet = true;
            return bRet;
        }

        private bool Write_MPResult_Rawdata_V3(List<byte> listSettingByte)
        {
            return true;
        }

        private bool Set_MPResult(int[] Data)
        {
            return true;
        }

        /// <summary>
        /// Reads iFlashSize bytes starting at StartAddress through the bootloader into AllFlash.
        /// AllFlash is always allocated, so on a polling failure it still receives whatever the
        /// shared buffer holds and the method returns false.
        /// </summary>
        public bool GetFlashData(uint StartAddress, int iFlashSize, out byte[] AllFlash)
        {
            AllFlash = new byte[iFlashSize];

            m_LocalVal.TuningVar.iTuningDataOriginal = new byte[iFlashSize];

            // StartAddress is converted into three address bytes by DynamicTool.DecToHex. The
            // packet length is not set here, so whatever length an earlier call left in m_Flow
            // applies.
            byte[] addr = MyTool.DecToHex((int)StartAddress, 3).Select(x => (byte)x).ToArray();

            m_GBV_globe.m_Flow.Set_ROM_Read_StartAddr(addr);

            m_GBV_globe.m_Flow.Set_ROM_Read_Prepare(new byte[1] { 0x01 });

            //檢查BL版本
            if (m_LocalVal.Var_Multi.Protocol_VerNum == new Version(0, 0, 0))
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
                return false;
            }

            bool IsOver1_8 = m_LocalVal.Var_Multi.Protocol_VerNum.Major == 1;
            if (!IsOver1_8)
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
                return false;
            }

            bool bRet = false;
            // Version comparison uses System.Version ordering. A two-part 1.8 has Build -1 and
            // sorts below 1.8.0, so it is rejected.
            if (m_LocalVal.Var_Multi.Protocol_VerNum < new Version(1, 8, 0))
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
                return false;
            }
            else if (m_LocalVal.Var_Multi.Protocol_VerNum == new Version(1, 8, 0))//delay time by SOP
            {
                MyTool.Delay_ms(100);
                bRet = true;
            }
            else
            {
                int _wait_time = 1000;
                bRet = m_GBV_globe.m_Flow.PollingBusy(_wait_time, 10, new List<int>() { 0x52, 0x50 });
            }

            if (bRet)
            {
                m_GBV_globe.m_Flow.Set_ROM_Read_Prepare(new byte[1] { 0x00 });

                // The fetch count is fixed at 197, separate from iFlashSize.
                if (!m_GBV_globe.m_Flow.Get_BL_ROM_Data(197))
                {
                    m_status = MPRet_ErrCode.MPRET_ERR_BL;
                    return false;
                }
            }
            else
            {
                m_status = MPRet_ErrCode.MPRET_ERR_BL;
            }


            // Array.Copy throws if the shared buffer is shorter than iFlashSize by this point.
            Array.Copy(m_LocalVal.TuningVar.iTuningDataOriginal, 0, AllFlash, 0, iFlashSize);
            return bRet;
        }
    }
}
