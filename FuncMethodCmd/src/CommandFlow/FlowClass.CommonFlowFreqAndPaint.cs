/*
 * Reads a touch controller's noise-frequency scan and turns its live touch and pen reports into
 * painting state, log records and window messages. freq_main opens the device and CDC session,
 * then runs either freq_pen_main or _freq_main, which copies the scan ranges from
 * LocalVariable.NoiseFrqVar into CommonFlow.CDC.setting, fetches the grid and parses the results
 * back. For painting, paint_worker keeps calling ilitek_report_update while the callbacks
 * report_touch_event and report_pen_event put report_data items on the shared report_q.
 * drawline_worker drains that queue into the Old/New finger and pen tables, and report_buf copies
 * raw buffers for performance figures and recording. api_get_ic_crc and api_get_m2v_info pause the
 * read monitor around one device query each.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

using CyveNex;

namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        #region CDC
        /// <summary>
        /// Loads every scan band into the shared CDC setting, runs one grid read, then writes the
        /// results back through parse_freq_data. It expects freq_main to have already called
        /// cdc_init and cdc_prepare on LocalVariable.tpdev.cdc. It returns 0 on success or the
        /// negative code from cdc_get_grid.
        /// </summary>
        int _freq_main()
        {
            // The prepared flag is cleared before the new ranges are written, so the setting is
            // not marked prepared while it holds a mix of old and new values.
            CommonFlow.CDC.setting.freq.prepared = false;

            #region Sine
            // Convert.ToUInt32 throws OverflowException for a negative value, so a negative start,
            // end or step from the settings stops the scan here with an exception rather than a
            // return code.
            CommonFlow.CDC.setting.freq.sine.start = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Sine._params.iStart);
            CommonFlow.CDC.setting.freq.sine.end = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Sine._params.iEnd);
            CommonFlow.CDC.setting.freq.sine.step = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Sine._params.iStep);
            #endregion

            #region Sine Vendor (ILI9881 only)
            // On ILI9881 the sine start and end are assigned the same source fields a second time,
            // and the sine step set above is left as it is.
            if (LocalVariable.Var_Multi.ProtocolType == CommonExt.enPROTOCOL.ILI9881)
            {
                CommonFlow.CDC.setting.freq.sine.start = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Sine._params.iStart);
                CommonFlow.CDC.setting.freq.sine.end = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Sine._params.iEnd);
            }
            #endregion

            #region SWCAP
            CommonFlow.CDC.setting.freq.mc_swcap.start = Convert.ToUInt32(LocalVariable.NoiseFrqVar.SWCap._params.iStart);
            CommonFlow.CDC.setting.freq.mc_swcap.end = Convert.ToUInt32(LocalVariable.NoiseFrqVar.SWCap._params.iEnd);
            CommonFlow.CDC.setting.freq.mc_swcap.step = Convert.ToUInt32(LocalVariable.NoiseFrqVar.SWCap._params.iStep);
            #endregion

            #region Self
            CommonFlow.CDC.setting.freq.sc_swcap.start = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Self._params.iStart);
            CommonFlow.CDC.setting.freq.sc_swcap.end = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Self._params.iEnd);
            CommonFlow.CDC.setting.freq.sc_swcap.step = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Self._params.iStep);

            // The scan type is stored next to the self-capacitance band but applies to the whole
            // freq setting.
            CommonFlow.CDC.setting.freq.scan_type = Convert.ToUInt32(LocalVariable.NoiseFrqVar.iScanDataRet);
            #endregion

            #region Dump-1
            CommonFlow.CDC.setting.freq.dump1.start = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Dump1._params.iStart);
            CommonFlow.CDC.setting.freq.dump1.end = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Dump1._params.iEnd);
            CommonFlow.CDC.setting.freq.dump1.step = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Dump1._params.iStep);
            // Convert.ToByte throws OverflowException when the dump value is outside 0 to 255.
            CommonFlow.CDC.setting.freq.dump1_val = Convert.ToByte(LocalVariable.NoiseFrqVar.Dump1._params.iDump);
            #endregion

            #region Dump-2
            CommonFlow.CDC.setting.freq.dump2.start = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Dump2._params.iStart);
            CommonFlow.CDC.setting.freq.dump2.end = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Dump2._params.iEnd);
            CommonFlow.CDC.setting.freq.dump2.step = Convert.ToUInt32(LocalVariable.NoiseFrqVar.Dump2._params.iStep);
            CommonFlow.CDC.setting.freq.dump2_val = Convert.ToByte(LocalVariable.NoiseFrqVar.Dump2._params.iDump);
            #endregion

            CommonFlow.CDC.setting.freq.frame_cnt = Convert.ToUInt32(LocalVariable.NoiseFrqVar.iFrameNum);
            CommonFlow.CDC.setting.freq.mc_frame_cnt = Convert.ToUInt32(LocalVariable.NoiseFrqVar.iFrameNum_MC);
            CommonFlow.CDC.setting.freq.dump_frame_cnt = Convert.ToUInt32(LocalVariable.NoiseFrqVar.iFrameNum_Dump);

            // The command byte is 0x20 when the protocol is Cmd_0x48 and 0x24 for every other
            // protocol, ILI9881 included.
            CommonFlow.CDC.setting.cmd = Convert.ToByte((LocalVariable.Var_Multi.ProtocolType == CommonExt.enPROTOCOL.Cmd_0x48) ? 0x20 : 0x24);

            int ret = 0;
            // A negative result is returned as is, so the five parse_freq_data calls and cdc_free
            // below are skipped on that path.
            if ((ret = CommonFlow.CDC.cdc_get_grid(LocalVariable.tpdev.cdc, ref CommonFlow.CDC.setting)) < 0)
                return ret;

            // Each call pairs one UI parameter set with the band of the same name that was filled
            // above, so the results come back in the same order the bands were configured.
            parse_freq_data(ref LocalVariable.NoiseFrqVar.Sine, ref CommonFlow.CDC.setting.freq.sine);
            parse_freq_data(ref LocalVariable.NoiseFrqVar.SWCap, ref CommonFlow.CDC.setting.freq.mc_swcap);
            parse_freq_data(ref LocalVariable.NoiseFrqVar.Self, ref CommonFlow.CDC.setting.freq.sc_swcap);
            parse_freq_data(ref LocalVariable.NoiseFrqVar.Dump1, ref CommonFlow.CDC.setting.freq.dump1);
            parse_freq_data(ref LocalVariable.NoiseFrqVar.Dump2, ref CommonFlow.CDC.setting.freq.dump2);

            // cdc_free runs only after all five bands are parsed, because parse_freq_data reads
            // from the setting that this call releases.
            CommonFlow.CDC.cdc_free(ref CommonFlow.CDC.setting);

            return 0;
        }

        /// <summary>
        /// Runs a full frequency scan on the selected device: it pauses the read monitor, opens the
        /// HID handle, sets up the CDC session, runs the pen or finger scan, then closes the
        /// session and restarts the monitor. The return value is whatever freq_pen_main or
        /// _freq_main returned; cdc_exit and g_OpenReadMonitor run either way.
        /// </summary>
        public int freq_main(bool is_pen)
        {
            // The monitor is stopped first so it does not read from the device while the CDC
            // session is talking to it; g_OpenReadMonitor at the end restarts it.
            g_StopReadMonitor(100);
            m_HID_API.HID_CreateHandle(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);

            CommonFlow.setting[m_iSelectedDev].no_retry = false;

            // Over Wi-Fi the CDC callback table of this device gets get_raw as its raw-data reader
            // before cdc_init receives the table.
            if (CommonExt.Wifi_Var.useWifi)
                CommonFlow.CDC.cdc_cb[m_iSelectedDev].get_raw = get_raw;

            ThirdPartyTools.INI_Tool ini = new ThirdPartyTools.INI_Tool(CommonExt.ITS_Directory.CDCTool_INI);
            // Skip_Checksum must be read before cdc_init, because cdc_init is handed the setting
            // object that carries it.
            CommonFlow.CDC.setting.skip_checksum = ini.IniReadBool("System", "Skip_Checksum", false);
            LocalVariable.tpdev.cdc = CommonFlow.CDC.cdc_init(LocalVariable.tpdev.dev, true, ref CommonFlow.CDC.cdc_cb[m_iSelectedDev], IntPtr.Zero);
            commonflow_get_info(LocalVariable.tpdev.dev, ref CommonFlow.info[m_iSelectedDev]);

            ThirdPartyTools.INI_Tool IniSetting = new ThirdPartyTools.INI_Tool(CommonExt.ITS_Directory.Setting_INI);
            // The Report_Size value must spell a PacketSz member name exactly, for example
            // PacketSz_1024_, which is also the default. The member's numeric value then becomes
            // the CDC data length.
            String tmp1 = IniSetting.IniReadValue("Main", "Report_Size", "PacketSz_1024_");

            foreach (CommonExt.PacketSz name in Enum.GetValues(typeof(CommonExt.PacketSz)))
            {
                // If no member name matches, cdc_set_data_length is never called and the session
                // keeps whatever length cdc_init set.
                if (name.ToString().Equals(tmp1))
                {
                    CommonFlow.CDC.cdc_set_data_length(LocalVariable.tpdev.cdc, Convert.ToUInt16(name));
                    break;
                }
            }

            // cdc_prepare must come after the data length is set and before either scan routine
            // runs.
            CommonFlow.CDC.cdc_prepare(LocalVariable.tpdev.cdc);
            int ret;
            if (is_pen == true)
                ret = freq_pen_main();
            else
                ret = _freq_main();

            CommonFlow.CDC.cdc_exit(LocalVariable.tpdev.cdc);
            g_OpenReadMonitor();

            return ret;
        }
        #endregion CDC

        #region Paint

        /// <summary>
        /// Callback for a decoded touch report. It wraps the data in a report_data flagged
        /// is_touch, counts it toward the report rate, queues it under report_lock, then signals
        /// report_WaitHandle so a waiting drawline_worker wakes up.
        /// </summary>
        private void report_touch_event(ref CommonFlow.Report.touch_data touch, IntPtr data)
        {
            report_data _report = new report_data();

            _report.is_touch = true;
            _report.touch = touch;
            LocalVariable.PaintTool_Var.iReportRateCount++;

            lock (LocalVariable.PaintTool_Var.report_lock)
            {
                LocalVariable.PaintTool_Var.report_q.Enqueue(_report);
            }

            // Set is called after the lock is released, so the woken worker can take report_lock
            // right away to dequeue.
            LocalVariable.PaintTool_Var.report_WaitHandle.Set();
        }

        /// <summary>
        /// Pen version of report_touch_event: the item is queued with is_touch false, and
        /// iPenReportRate is counted instead of iReportRateCount.
        /// </summary>
        private void report_pen_event(ref CommonFlow.Report.pen_data pen, IntPtr data)
        {
            report_data _report = new report_data();

            _report.is_touch = false;
            _report.pen = pen;
            LocalVariable.PaintTool_Var.iPenReportRate++;

            lock (LocalVariable.PaintTool_Var.report_lock)
            {
                LocalVariable.PaintTool_Var.report_q.Enqueue(_report);
            }

            LocalVariable.PaintTool_Var.report_WaitHandle.Set();
        }

        /// <summary>
        /// Splits a report's debug bytes into named value lists. Bytes 0x0C and 0x0D select the pen
        /// tables and any other first byte selects the finger tables. Each mapping value is a
        /// comma-separated list of entries: an entry "idx" adds the whole byte buf[idx], and an
        /// entry "idx_start_end" adds bits start through end of buf[idx], packed from bit 0 upward.
        /// Empty entries and keys named NA are skipped.
        /// </summary>
        private void decode_dbg(ref byte[] buf)
        {
            switch (buf[0])
            {
                case 0x0C:
                case 0x0D:                    
                    LocalVariable.VarPaint_Multi.isPenUsing = true;
                    // The array reference is stored, not a copy, so later changes to buf show
                    // through PenRawData.
                    LocalVariable.VarPaint_Multi.PenRawData = buf;

                    foreach (var SetHard in LocalVariable.VarPaint_Multi.PenDebugSectionMapping)
                    {
                        if (SetHard.Key == "NA")
                            continue;

                        // SNR keys get one buffer per algorithm stage. The index of the stage byte
                        // comes from the Algo_Pen_Stage mapping with its commas removed. For
                        // example, "7," gives index 7, and if buf[7] is 3 the key SNR_A becomes
                        // SNR_A_3.
                        if (SetHard.Key.Contains("SNR"))
                        {
                            string[] _SNRKey = SetHard.Value.Split(',');
                            int _AlgoInfoIdx = Convert.ToInt32(LocalVariable.VarPaint_Multi.PenDebugSectionMapping["Algo_Pen_Stage"].Replace(",", ""));
                            string _NewSNRKey = SetHard.Key + "_" + buf[_AlgoInfoIdx].ToString();

                            // Stage keys that were not set up in PenDebugMappingBuff are skipped
                            // without error, so unknown stages produce no data.
                            if (LocalVariable.VarPaint_Multi.PenDebugMappingBuff.ContainsKey(_NewSNRKey))
                            {
                                //Clear Buffer
                                LocalVariable.VarPaint_Multi.PenDebugMappingBuff[_NewSNRKey].Clear();
                                foreach (string _Key in _SNRKey)
                                {
                                    if (_Key == "")
                                        continue;

                                    string[] _KeySplit = _Key.Split('_');

                                    // int.Parse throws FormatException for a non-numeric index,
                                    // and buf[_Idx] throws IndexOutOfRangeException when the index
                                    // is past the end of the buffer.
                                    int _Idx = int.Parse(_KeySplit[0]);
                                    byte _RawKeyData = buf[_Idx];

                                    if (_KeySplit.Length == 1)//Get 1 Byte
                                    {
                                        LocalVariable.VarPaint_Multi.PenDebugMappingBuff[_NewSNRKey].Add((int)_RawKeyData);
                                    }
                                    else//Get n Bit
                                    {
                                        int _Start = int.Parse(_KeySplit[1]);
                                        int _End = int.Parse(_KeySplit[2]);

                                        int _DataInt = 0;
                                        int _TempCounter = 0;

                                        // The bit at position _Start goes into bit 0 of the
                                        // result, _Start+1 into bit 1, and so on. For "5_2_4" the
                                        // results for positions 2, 3 and 4 are shifted by 0, 1 and
                                        // 2. If _Start is greater than _End the loop does not run
                                        // and 0 is added.
                                        for (int _iCount = _Start; _iCount <= _End; _iCount++)
                                        {
                                            //Get Specific Bit
                                            _DataInt |= MyTool.GetIntegerSomeBit((int)_RawKeyData, _iCount) << _TempCounter++;
                                        }
                                        LocalVariable.VarPaint_Multi.PenDebugMappingBuff[_NewSNRKey].Add(_DataInt);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unlike the SNR branch, this indexer has no ContainsKey check, so
                            // every non-NA pen key must already exist in PenDebugMappingBuff or a
                            // KeyNotFoundException is thrown.
                            LocalVariable.VarPaint_Multi.PenDebugMappingBuff[SetHard.Key].Clear();
                            string[] _SpecKey = SetHard.Value.Split(',');
                            //Spec
                            foreach (string _iKey in _SpecKey)
                            {
                                if (_iKey == "")
                                    continue;

                                string[] _KeySplit = _iKey.Split('_');

                                int _Idx = int.Parse(_KeySplit[0]);
                                byte _RawKeyData = buf[_Idx];

                                if (_KeySplit.Length == 1)//Get 1 Byte
                                {
                                    LocalVariable.VarPaint_Multi.PenDebugMappingBuff[SetHard.Key].Add((int)_RawKeyData);
                                }
                                else//Get n Bit
                                {
                                    int _Start = int.Parse(_KeySplit[1]);
                                    int _End = int.Parse(_KeySplit[2]);

                                    int _DataInt = 0;
                                    int _TempCounter = 0;

                                    for (int _iCount = _Start; _iCount <= _End; _iCount++)
                                    {
                                        //Get Specific Bit
                                        _DataInt |= MyTool.GetIntegerSomeBit((int)_RawKeyData, _iCount) << _TempCounter++;
                                    }
                                    LocalVariable.VarPaint_Multi.PenDebugMappingBuff[SetHard.Key].Add(_DataInt);                                    
                                }
                            }
                        }
                    }
                    break;
                default:     
                    // Any first byte other than 0x0C or 0x0D counts as a finger report, and
                    // isPenUsing is cleared.
                    LocalVariable.VarPaint_Multi.isPenUsing = false;
                    LocalVariable.VarPaint_Multi.FingerRawData = buf;

                    //Debug Mapping
                    foreach (var SetHard in LocalVariable.VarPaint_Multi.DebugSectionMapping)
                    {
                        if (SetHard.Key == "NA")
                            continue;

                        // Every non-NA key in DebugSectionMapping must already exist in
                        // DebugMappingBuff. Each buffer is cleared first so it holds only this
                        // report's values.
                        LocalVariable.VarPaint_Multi.DebugMappingBuff[SetHard.Key].Clear();
                        string[] _SpecKey = SetHard.Value.Split(',');
                        //Spec
                        foreach (string _iKey in _SpecKey)
                        {
                            if (_iKey == "")
                                continue;

                            string[] _KeySplit = _iKey.Split('_');

                            int _Idx = int.Parse(_KeySplit[0]);
                            byte _RawKeyData = buf[_Idx];

                            if (_KeySplit.Length == 1)//Get 1 Byte
                            {
                                LocalVariable.VarPaint_Multi.DebugMappingBuff[SetHard.Key].Add((int)_RawKeyData);
                            }
                            else//Get n Bit
                            {
                                int _Start = int.Parse(_KeySplit[1]);
                                int _End = int.Parse(_KeySplit[2]);

                                int _DataInt = 0;
                                int _TempCounter = 0;

                                for (int _iCount = _Start; _iCount <= _End; _iCount++)
                                {
                                    //Get Specific Bit
                                    _DataInt |= MyTool.GetIntegerSomeBit((int)_RawKeyData, _iCount) << _TempCounter++;
                                }
                                LocalVariable.VarPaint_Multi.DebugMappingBuff[SetHard.Key].Add(_DataInt);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Appends one 64-byte chunk of a report to paint_buf. When is_last is set, it writes the
        /// collected frame, the angle between finger slot 0's Old and New positions, and, if
        /// enabled, a performance line to the painting log. Nothing happens while no log handle is
        /// open.
        /// </summary>
        private void paint_record(ref byte[] buf, int size, bool is_pen, bool show_performance, bool is_last)
        {
            if (LocalVariable.VarPaint_Multi.handle == null)
                return;

            CommonExt.enPaintingCount _PaintIdx = CommonExt.enPaintingCount.Main;

            // If the timer is not running, it starts from zero on this first call, so the first
            // frame logs a time close to 0.
            if (!LocalVariable.VarPaint_Multi._DeltaTimer.IsRunning)
            {
                LocalVariable.VarPaint_Multi._DeltaTimer.Restart();
            }
            // The logged time is the number of milliseconds since the previous call, because the
            // timer is restarted at the end of every call, even when nothing is written.
            String tmp1 = String.Format("{0}", LocalVariable.VarPaint_Multi._DeltaTimer.ElapsedMilliseconds);

            // Each call appends exactly 64 bytes at paint_copy_len whatever size is, so three
            // calls give a 192-byte frame when the third has is_last set.
            Array.Copy(buf, 0, paint_buf, paint_copy_len, 64);
            paint_copy_len += 64;

            if (is_last)
            {
                LocalVariable.VarPaint_Multi.frame_cnt++;
                GenLog.Painting.WritePaintData(LocalVariable.VarPaint_Multi.handle, LocalVariable.VarPaint_Multi.frame_cnt, tmp1, paint_buf, paint_copy_len);
                // The length goes back to zero only after the frame is written, so the next report
                // starts a new frame at offset 0.
                paint_copy_len = 0;

                // The angle always uses finger slot 0, even when the report being recorded is a
                // pen report.
                Point _Point1 = new Point(LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][0].iPosition_X, LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][0].iPosition_Y);
                Point _Point2 = new Point(LocalVariable.VarPaint_Multi.dicFinger_New[_PaintIdx][0].iPosition_X, LocalVariable.VarPaint_Multi.dicFinger_New[_PaintIdx][0].iPosition_Y);

                GenLog.Painting.WritePaintAngle(LocalVariable.VarPaint_Multi.handle, CalAngle(_Point1, _Point2).ToString());

                if (show_performance)
                {
                    string _Str;
                    _Str = "";

                    if (is_pen)
                    {
                        int _Count = LocalVariable.VarPaint_Multi.stylus_performance.all_gaps.Count;
                        // The most recent gap is the last entry of all_gaps, or 0.0 when no gap
                        // has been recorded yet.
                        double _Gap = _Count == 0 ? 0.0 : LocalVariable.VarPaint_Multi.stylus_performance.all_gaps[_Count - 1];

                        _Str += string.Format("[Stylus]X:{0, 5}, Y:{1, 5}, Gap:{2, 7:0.00}, MaxGapRatio:{3,7:0.00}, Jitter:{4,7:0.00},", 
                            LocalVariable.VarPaint_Multi.dicPen_Old[_PaintIdx][0].iPosition_X, 
                            LocalVariable.VarPaint_Multi.dicPen_Old[_PaintIdx][0].iPosition_Y, 
                            _Gap, 
                            LocalVariable.VarPaint_Multi.stylus_performance.max_gap_ratio, 
                            LocalVariable.VarPaint_Multi.stylus_performance.max_jitter);
                    }
                    else
                    {
                        // Each finger slot that has a performance entry adds its own segment to
                        // the line, so the line always covers every slot, touching or not.
                        for (int i = 0; i < LocalVariable.VarPaint_Multi.performance.Length; i++)
                        {
                            int _Count = LocalVariable.VarPaint_Multi.performance[i].all_gaps.Count;
                            double _Gap = _Count == 0 ? 0.0 : LocalVariable.VarPaint_Multi.performance[i].all_gaps[_Count - 1];

                            _Str += string.Format("[{0}]X:{1, 5}, Y:{2, 5}, Gap:{3, 7:0.00}, MaxGapRatio:{4,7:0.00}, Jitter:{5,7:0.00},",
                                     i,
                                     LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][i].iPosition_X,
                                     LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][i].iPosition_Y,
                                     _Gap,
                                     LocalVariable.VarPaint_Multi.performance[i].max_gap_ratio,
                                     LocalVariable.VarPaint_Multi.performance[i].max_jitter);
                        }
                    }
                    GenLog.Painting.WritePerformance(LocalVariable.VarPaint_Multi.handle, _Str);
                }
            }
            LocalVariable.VarPaint_Multi._DeltaTimer.Restart();
        }

        /// <summary>
        /// Native callback that gets each raw report chunk. It copies size bytes out of unmanaged
        /// memory, decides whether the chunk is a pen report, updates the performance figures from
        /// the current Old positions if that is turned on, and passes the chunk to paint_record
        /// when recording is on.
        /// </summary>
        private void report_buf(IntPtr _buf, int size, bool is_last, IntPtr _private)
        {
            byte[] buf = new byte[size];

            // The bytes are copied out at once, because _buf belongs to the caller and stays valid
            // only during this callback.
            Marshal.Copy(_buf, (byte[])buf, 0, size);

            CommonExt.enPaintingCount _PaintIdx = CommonExt.enPaintingCount.Main;

            #region Class Prepare
            //Class Prepare
            bool _isPen;
            // In live mode only 0x0C counts as pen. In playback 0x0D also counts, which matches
            // the two pen values decode_dbg accepts.
            if (CommonExt.StaticVar.IsPlayback_Mode == false)
            {
                _isPen = (buf[0] == 0x0C);
            }
            else
            {
                _isPen = ((buf[0] == 0x0C) || (buf[0] == 0x0D));
            }
            bool show_performance = LocalVariable.PaintTool_Var.Settings.Performance_En;
            CommonExt.MultiPaintTool_VAR.point _mpoint;

            // The figures are taken from the Old tables, the last positions drawline_worker
            // stored, and not from the chunk that just arrived.
            if (show_performance)
            {
                if (_isPen)
                {
                    _mpoint = new CommonExt.MultiPaintTool_VAR.point(LocalVariable.VarPaint_Multi.dicPen_Old[_PaintIdx][0].bTouch, LocalVariable.VarPaint_Multi.dicPen_Old[_PaintIdx][0].iPosition_X, LocalVariable.VarPaint_Multi.dicPen_Old[_PaintIdx][0].iPosition_Y);
                    PerformaceCalculate(_mpoint, ref LocalVariable.VarPaint_Multi.stylus_performance);
                }
                else
                {
                    for (int i = 0; i < LocalVariable.VarPaint_Multi.performance.Length; i++)
                    {
                        _mpoint = new CommonExt.MultiPaintTool_VAR.point(LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][i].bTouch, LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][i].iPosition_X, LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][i].iPosition_Y);
                        PerformaceCalculate(_mpoint, ref LocalVariable.VarPaint_Multi.performance[i]);
                    }
                }
            }
            #endregion

            if (CommonExt.StaticVar.bPaint_Record)
                paint_record(ref buf, size, _isPen, show_performance, is_last);            
        }

        /// <summary>
        /// Adds and removes handlers with a compare-and-swap loop, so concurrent subscribers never
        /// lose each other's changes. The loop repeats until transformPositionHandlers still holds the delegate the new
        /// combination was built from.
        /// </summary>
        public event CommonExt.TransformPos_delegate TransformPosition
        {
            add
            {
                CommonExt.TransformPos_delegate tmp_event = transformPositionHandlers;
                CommonExt.TransformPos_delegate cmp_event;
                do
                {
                    cmp_event = tmp_event;
                    CommonExt.TransformPos_delegate new_event = (CommonExt.TransformPos_delegate)Delegate.Combine(cmp_event, value);
                    // CompareExchange returns the value the field held before the call. When that
                    // equals cmp_event the swap happened; otherwise another thread changed the
                    // field, and the loop tries again with the value it found.
                    tmp_event = Interlocked.CompareExchange(ref transformPositionHandlers, new_event, cmp_event);
                }
                while ((object)tmp_event != cmp_event);
            }
            remove
            {
                CommonExt.TransformPos_delegate tmp_event = transformPositionHandlers;
                CommonExt.TransformPos_delegate cmp_event;
                do
                {
                    cmp_event = tmp_event;
                    CommonExt.TransformPos_delegate new_event = (CommonExt.TransformPos_delegate)Delegate.Remove(cmp_event, value);
                    tmp_event = Interlocked.CompareExchange(ref transformPositionHandlers, new_event, cmp_event);
                }
                while ((object)tmp_event != cmp_event);
            }
        }

        /// <summary>
        /// Consumer loop for report_q. It sleeps on report_WaitHandle while the queue is empty,
        /// takes one report at a time under report_lock, and updates the finger or pen tables, the
        /// key state and the debug buffers. It then posts messages to the main form. When the loop
        /// ends it sets drawline_WaitHandle so a waiting caller knows it has stopped.
        /// </summary>
        public void drawline_worker(object sender, DoWorkEventArgs e)
        {
            while (drawline_bgworker != null && !drawline_bgworker.CancellationPending)
            {
                if (LocalVariable.PaintTool_Var.report_q.Count == 0)
                {
                    // The handle is reset before WaitOne so an old signal does not wake the loop;
                    // the next Set from report_touch_event or report_pen_event releases it.
                    LocalVariable.PaintTool_Var.report_WaitHandle.Reset();
                    LocalVariable.PaintTool_Var.report_WaitHandle.WaitOne();
                }

                // Cancellation is checked again after waking, so setting report_WaitHandle is
                // enough to get a cancelled worker out of the loop.
                if (drawline_bgworker.CancellationPending)
                {
                    break;
                }

                report_data _report;
                lock (LocalVariable.PaintTool_Var.report_lock)
                {
                    // The count is checked again inside the lock because another reader may have
                    // emptied the queue since the first check; continue goes back to waiting.
                    if (LocalVariable.PaintTool_Var.report_q.Count == 0)
                    {
                        continue;
                    }
                    _report = (report_data)LocalVariable.PaintTool_Var.report_q.Dequeue();
                }

                CommonExt.enPaintingCount _PaintIdx = CommonExt.enPaintingCount.Main;

                #region Report Parser
                if (_report.is_touch)
                {
                    // iFingerID is used below as the count of entries written to iChangeFlag for
                    // this report, so it starts at zero for each touch report.
                    LocalVariable.VarPaint_Multi.iFingerID = 0;
                    LocalVariable.VarPaint_Multi.bTouchStatus = false;

                    LocalVariable.PaintTool_Var.AlgoMode = _report.touch.algo;

                    LocalVariable.PanelTestTool_Var.tmpDelta_T = LocalVariable.PanelTestTool_Var.Delta_T_Counter.ElapsedMilliseconds;
                    for (byte i = 0; i < _report.touch.cnt; i++)
                    {
                        // Bit 0x40 of the id byte marks the finger as touching, and the low six
                        // bits (mask 0x3F) give the slot, 0 to 63. For example, 0x45 means slot 5
                        // touching and 0x05 means slot 5 lifted.
                        bool _Touch = ((_report.touch.finger[i].id & 0x40) > 0) ? true : false;
                        Byte _fid = Convert.ToByte((_report.touch.finger[i].id) & 0x3F);//3F

                        // A report goes into the Old table while the stored Old slot is not
                        // touching: either it has not received data yet (_DataIn) or it has and
                        // then lifted (_DataOut). Once the Old slot is touching, later reports for
                        // that slot go to New.
                        bool _DataIn = ((LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][_fid].bDataIn == false) && (LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][_fid].bTouch == false)) ? true : false;
                        bool _DataOut = ((LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][_fid].bDataIn == true) && (LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][_fid].bTouch == false)) ? true : false;

                        if (_Touch == true)
                        {
                            LocalVariable.VarPaint_Multi.bTouchStatus = true;
                        }

                        #region Key Mode
                        if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode != CommonExt.enKey_Mode.FW_disable)
                        {
                            // Key lookups happen for touching fingers and for fingers whose Old
                            // slot was touching, so a lift also updates the key state.
                            if (_Touch || (LocalVariable.VarPaint_Multi.dicFinger_Old[_PaintIdx][_fid].bTouch == true))
                            {
                                int _xx = _report.touch.finger[i].x;
                                int _yy = _report.touch.finger[i].y;
                                // A key is found only when the reported point equals a template's
                                // Start_Point exactly.
                                CommonExt.KEY_TEMPLATE whichKey = LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Template.FirstOrDefault(x => x.Start_Point == new Point(_xx, _yy));

                                // A result whose _FingerID is 0 is ignored. Otherwise _FingerID
                                // minus one is the index into strKey_New, so IDs start at 1.
                                if (whichKey._FingerID != 0)
                                {
                                    LocalVariable.VarPaint_Multi.strKey_New[whichKey._FingerID - 1].bTouch = _Touch;
                                    LocalVariable.VarPaint_Multi.bKeyChanged = true;
                                }
                            }
                        }
                        #endregion

                        Dictionary<CommonExt.enPaintingCount, CommonExt.MultiPaintTool_VAR.FingerStatus[]> _SwitchFinger = null;

                        if (_DataIn || _DataOut)
                        {
                            _SwitchFinger = LocalVariable.VarPaint_Multi.dicFinger_Old;
                        }
                        else
                        {
                            _SwitchFinger = LocalVariable.VarPaint_Multi.dicFinger_New;
                        }

                        #region Maximum Coordinate Mapping
                        //In system and maximum coordinate mapping
                        if (CommonExt.StaticVar.NowExecuteTool == CommonExt.enToolName.Maximum_Coordinate_Mapping)
                        {
                            // The transformPositionHandlers delegate must be subscribed while in this tool, or the call
                            // throws NullReferenceException.
                            Point _tmp = transformPositionHandlers(new Point(_report.touch.finger[i].x, _report.touch.finger[i].y));

                            // The mapped point replaces only X and Y; width, height and pressure
                            // are stored as reported.
                            _SwitchFinger[_PaintIdx][_fid] = new CommonExt.MultiPaintTool_VAR.FingerStatus(true, _Touch, _tmp.X, _tmp.Y, _report.touch.finger[i].width, _report.touch.finger[i].height, _report.touch.finger[i].pressure);
                        }
                        else
                        {
                            _SwitchFinger[_PaintIdx][_fid] = new CommonExt.MultiPaintTool_VAR.FingerStatus(true, _Touch, _report.touch.finger[i].x, _report.touch.finger[i].y, _report.touch.finger[i].width, _report.touch.finger[i].height, _report.touch.finger[i].pressure);
                        }
                        #endregion

                        // The New table is checked even when this report went to Old, so the slot
                        // is listed in iChangeFlag whenever its New entry already holds data.
                        if (LocalVariable.VarPaint_Multi.dicFinger_New[_PaintIdx][_fid].bDataIn == true)
                        {
                            LocalVariable.VarPaint_Multi.iChangeFlag[LocalVariable.VarPaint_Multi.iFingerID] = _fid;
                            LocalVariable.VarPaint_Multi.iFingerID++;
                        }
                    }

                    // With no touching finger in the report, the finger count is reset to zero.
                    if (LocalVariable.VarPaint_Multi.bTouchStatus == false)
                    {
                        LocalVariable.VarPaint_Multi.iFingerCount = 0;
                    }
                    //In system and maximum coordinate
                    if (CommonExt.StaticVar.NowExecuteTool != CommonExt.enToolName.Maximum_Coordinate_Mapping)
                    {
                        // Debug bytes are not decoded while the Maximum Coordinate Mapping tool is
                        // running.
                        decode_dbg(ref _report.touch.dbg);
                    }
                    // One report message is posted per touch report; the extra
                    // FUNCTIONMETHOD_UP_DATA message is posted only in INT data mode.
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.USER_REPORT_PROTOCL_REZ, (IntPtr)m_iSelectedDev, IntPtr.Zero);//(Unregister)FuncMethod_SaveMultiDevFinger
                    if (LocalVariable.Var_Multi.m_Int_InDataType == CommonExt.enInt_InDataType.INT)
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.FUNCTIONMETHOD_UP_DATA, (IntPtr)1, IntPtr.Zero);
                    }
                }
                else //pen
                {
                    LocalVariable.PanelTestTool_Var.tmpDelta_T = LocalVariable.PanelTestTool_Var.Delta_T_Counter.ElapsedMilliseconds;

                    bool _DataIn = ((LocalVariable.VarPaint_Multi.dicPen_Old[_PaintIdx][0].bDataIn == false) && (LocalVariable.VarPaint_Multi.dicPen_Old[_PaintIdx][0].bTouch == false)) ? true : false;

                    #region Mapping Struct
                    CommonExt.MultiPaintTool_VAR.PenStatus _temp = new CommonExt.MultiPaintTool_VAR.PenStatus();
                    _temp.bDataIn = true;
                    // The mode byte holds one flag per bit, as the inline comments show. For
                    // example, modes 0x11 sets bTouch and bInRange.
                    _temp.bTouch = ((_report.pen.pen.modes & 0x01) > 0) ? true : false;  //0x01:Touch
                    _temp.bBarrelSwitch = ((_report.pen.pen.modes & 0x02) > 0) ? true : false; //0x02:BS
                    _temp.bErase = ((_report.pen.pen.modes & 0x04) > 0) ? true : false; //0x04:Erase
                    _temp.bInvert = ((_report.pen.pen.modes & 0x08) > 0) ? true : false; //0x08:Invert
                    _temp.bInRange = ((_report.pen.pen.modes & 0x10) > 0) ? true : false; //0x10:InRange
                    #endregion

                    // Touch is checked after in-range, so a report with both bits set leaves
                    // m_iTouchHover at Touch. With neither bit set, the value from the previous
                    // report stays.
                    if (_temp.bInRange == true)
                    {
                        m_iTouchHover = CommonExt.PaintTool_Var.enum_Pen_Status.Hover;
                    }
                    if (_temp.bTouch == true)
                    {
                        m_iTouchHover = CommonExt.PaintTool_Var.enum_Pen_Status.Touch;
                    }

                    _temp.iPosition_X = _report.pen.pen.x;
                    _temp.iPosition_Y = _report.pen.pen.y;

                    _temp.iPressure = _report.pen.pen.pressure;
                    _temp.iX_Tilt = _report.pen.pen.x_tilt;
                    _temp.iY_Tilt = _report.pen.pen.y_tilt;                    
                    _temp.iPen_ID = _report.pen.pen.usi.mpp_26.pen_id;

                    // LastTimeTouch holds the previous report's touch bit. Touch followed by touch
                    // matches none of these cases, so PenTouchStatus stays Touch.
                    if (LastTimeTouch == false && _temp.bTouch == false)
                        LocalVariable.VarPaint_Multi.PenTouchStatus = CommonExt.enTouchStatus.Hover;
                    if (LastTimeTouch == false && _temp.bTouch == true)
                        LocalVariable.VarPaint_Multi.PenTouchStatus = CommonExt.enTouchStatus.Touch;
                    if (LastTimeTouch == true && _temp.bTouch == false)
                        LocalVariable.VarPaint_Multi.PenTouchStatus = CommonExt.enTouchStatus.Release;

                    LastTimeTouch = _temp.bTouch;

                    LocalVariable.VarPaint_Multi.MonitorPenBuff = _temp;
                    // Every pen report goes to New; Old is overwritten only in the _DataIn case
                    // below.
                    LocalVariable.VarPaint_Multi.dicPen_New[_PaintIdx][0] = new CommonExt.MultiPaintTool_VAR.PenStatus(_temp);

                    if (_DataIn == true)
                    {
                        // In Maximum Coordinate Mapping a hovering pen with an empty Old slot is
                        // dropped. continue skips the Old update, decode_dbg and both messages for
                        // this report.
                        if ((CommonExt.StaticVar.NowExecuteTool == CommonExt.enToolName.Maximum_Coordinate_Mapping) && (LocalVariable.VarPaint_Multi.PenTouchStatus == CommonExt.enTouchStatus.Hover))
                            continue;

                        LocalVariable.VarPaint_Multi.dicPen_Old[_PaintIdx][0] = new CommonExt.MultiPaintTool_VAR.PenStatus(_temp);
                    }

                    decode_dbg(ref _report.pen.dbg);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.USER_REPORT_PROTOCL_PEN, (IntPtr)m_iSelectedDev, IntPtr.Zero);//(Unregister)FuncMethod_SaveMultiDevPen
                    if (LocalVariable.Var_Multi.m_Int_InDataType == CommonExt.enInt_InDataType.INT)
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.FUNCTIONMETHOD_UP_DATA, (IntPtr)1, IntPtr.Zero);
                    }
                }
            }
            drawline_WaitHandle.Set();
        }

        public void paint_worker(object sender, DoWorkEventArgs e)
        {
            // The format flag must be in the device setting before ilitek_dev_setting applies it
            // to the device.
            CommonFlow.setting[m_iSelectedDev].default_format_enabled = MY_INI.IniReadBool("Painting", "Default_Format_Enable", false);
            CommonFlow.ilitek_dev_setting(LocalVariable.tpdev.dev, ref CommonFlow.setting[m_iSelectedDev]);

            //USERCOMMENT-Add PaintResult Status
            LocalVariable.VarPaint_Multi.iErrPktCnts = 0;

            ThirdPartyTools.INI_Tool IniPT = new ThirdPartyTools.INI_Tool(CommonExt.ITS_Directory.PaintTool_INI);
            CommonFlow.Report.report.skip_checksum = IniPT.IniReadBool("Setting", "Skip_Checksum", false);
            // ilitek_report_update is called back to back until cancellation, and a return of -203
            // is counted in iErrPktCnts. paint_WaitHandle is set after the loop so a waiting
            // caller knows it has stopped.
            while (paint_bgworker != null && !paint_bgworker.CancellationPending)
            {
                int ret = CommonFlow.Report.ilitek_report_update(LocalVariable.tpdev.dev, ref CommonFlow.Report.report);

                if (ret == -203)
                {
                    LocalVariable.VarPaint_Multi.iErrPktCnts++;
                }
            }
            paint_WaitHandle.Set();
        }
        #endregion Paint

        /// <summary>
        /// Reads the IC CRC of the selected device with the read monitor paused. A non-negative
        /// result from CommonFlow.api_get_ic_crc becomes 0, and a negative one is returned
        /// unchanged.
        /// </summary>
        public int api_get_ic_crc(IntPtr dev)
        {
            CommonFlow.ilitek_common_info info = new CommonFlow.ilitek_common_info();

            // The info is read before the monitor is stopped and the HID handle is opened, and its
            // protocol flag decides the bridge step below.
            commonflow_get_info(dev, ref info);

            g_StopReadMonitor(100);
            m_HID_API.HID_CreateHandle(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
            // On SPI devices whose protocol flag is 6, the bridge INT line is driven HIGH before
            // the CRC read.
            if ((CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == CommonExt.DEV_INTERFACE_TYPE.DEV_SPI)
                && info.protocol.flag == 6)
            {
                SetBridge_INT_Status_API(CommonExt.GPIO_PIN_TYPE.HIGH);
            }

            int ret = CommonFlow.api_get_ic_crc(dev, 0);
            g_OpenReadMonitor();

            if (ret >= 0) //20140225
                return 0;
            else
                return ret;
        }

        /// <summary>
        /// Reads M2V info with the read monitor paused and the HID handle open, restarting the
        /// monitor afterwards.
        /// </summary>
        public int api_get_m2v_info(IntPtr dev)
        {
            int ret = 0;
            g_StopReadMonitor(100);
            m_HID_API.HID_CreateHandle(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
            CommonFlow.api_read_m2v_info(dev);
            g_OpenReadMonitor();

            if (ret >= 0) //20140225
                return 0;
            else
                return ret;
        }
        #endregion
    }
}
