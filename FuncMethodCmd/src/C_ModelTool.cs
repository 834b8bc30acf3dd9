/*
 * Takes frames from the C-model callbacks, copies each into a managed c_model_data object, and
 * shows the first pending frame on the UI form by posting a window message. While recording is on,
 * it also queues the frames for a background worker that writes them to disk. Grid frames go to a
 * .cdc file and report frames go to a .paint file, both through GenLog. Start_Record_Worker opens
 * both files and then starts the worker. update_grid and update_report enqueue frames under
 * record_lock, and record_dowork drains the queue. Stop_Record_Worker cancels the worker, blocks
 * until the queue is empty, and only then closes both handles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using System.ComponentModel;
using ThirdPartyTools;

using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;


namespace FuncMethodCmd
{
    public class C_ModelTool
    {
        protected ThirdPartyTools.DynamicTool MyTool = new ThirdPartyTools.DynamicTool();
        /// <summary>
        /// Device index used to look up this device in lsMain_USBDevInfo and CommonFlow.info when
        /// the record file headers are built.
        /// </summary>
        private int dev_idx;
        public CommandFlow.FlowClass m_Flow;
        protected GBV.GlobeClass m_GBV;
        /// <summary>
        /// Taken from the flow in the constructor. Its panel sizes (iAA_X, iAA_Y) size every array
        /// copied in update_grid and are also passed to the CDC writer.
        /// </summary>
        protected CommonExt.NotStaticVar LocalVariable;

        /// <summary>
        /// GBV arrives by ref, but only the reference is stored; m_GBV is later used only to query
        /// panel resolution in paint_record_prepare.
        /// </summary>
        public C_ModelTool(int idx, FuncMethodCmd.CommandFlow.FlowClass _FlowClass, ref GBV.GlobeClass GBV)
        {
            this.dev_idx = idx;
            this.m_Flow = _FlowClass;
            this.m_GBV = GBV;
            this.LocalVariable = m_Flow.LocalVariable;
        }

        public void Start_Debug_Worker()
        {
            this.m_Flow.c_model_start();
        }

        public void Stop_Debug_Worker()
        {
            this.m_Flow.c_model_stop();
        }

        /// <summary>
        /// When non-empty, this replaces the timestamp in both record file names, giving
        /// {cmodel_direction_for_auto_panel_test}\{cmodel_auto_format}.cdc and .paint.
        /// </summary>
        public string cmodel_auto_format
        {
            get { return _cmodel_auto_format ; }
            set { _cmodel_auto_format = value; }
        }

        public string cmodel_direction_for_auto_panel_test
        {
            get { return _cmodel_direction_for_auto_panel_test; }
            set { _cmodel_direction_for_auto_panel_test = value; }
        }



        /// <summary>
        /// record_dowork sets this when it exits, and Stop_Record_Worker resets it before
        /// cancelling and then blocks on it.
        /// </summary>
        private System.Threading.ManualResetEvent record_WaitHandle = new System.Threading.ManualResetEvent(false);
        private string _cmodel_auto_format = string.Empty;
        private string _cmodel_direction_for_auto_panel_test = string.Empty;

        /// <summary>
        /// Only the sections flagged in grid are copied, and their sizes come from the panel rather
        /// than from the native buffers. For example, with iAA_X=30 and iAA_Y=18, mc copies 540
        /// ints, sc_x 30, sc_y 18, pen_x 240 and pen_y 144. Marshal.Copy reads that many ints from
        /// each native pointer, so those buffers must be at least that large.
        /// </summary>
        public void update_grid(uint frame_id, uint elapsed_ms, ref CommonFlow.grids grid, IntPtr _private)
        {
            // The first argument is true here and false in update_report; record_dowork routes
            // each frame by data.is_cdc.
            var data = new CommonExt.MultiCModel_VAR.c_model_data(true, frame_id, elapsed_ms);

            if (grid.dmsg.touch_need_update)
            {
                data.dmsg_touch.need_update = true;
                // The length comes from the C-model setting, not from grid.dmsg.touch, so
                // Array.Copy throws if the source array is shorter.
                data.dmsg_touch.buf = new byte[CommonFlow.C_Model.setting.dmsg_touch_len];
                Array.Copy(grid.dmsg.touch, 0, data.dmsg_touch.buf, 0, data.dmsg_touch.buf.Length);
            }

            if (grid.dmsg.pen_need_update)
            {
                data.dmsg_pen.need_update = true;
                data.dmsg_pen.buf = new byte[CommonFlow.C_Model.setting.dmsg_pen_len];
                Array.Copy(grid.dmsg.pen, 0, data.dmsg_pen.buf, 0, data.dmsg_pen.buf.Length);
            }

            if (grid.mc.need_update)
            {
                data.mc.need_update = true;
                data.mc.data = new int[LocalVariable.Var_Multi.DevPanelInfo.iAA_X * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y];
                Marshal.Copy(grid.mc.data, data.mc.data, 0, data.mc.data.Length);
            }

            if (grid.sc_x.need_update)
            {
                data.sc_x.need_update = true;
                data.sc_x.data = new int[LocalVariable.Var_Multi.DevPanelInfo.iAA_X];
                Marshal.Copy(grid.sc_x.data, data.sc_x.data, 0, data.sc_x.data.Length);
            }

            if (grid.sc_y.need_update)
            {
                data.sc_y.need_update = true;
                data.sc_y.data = new int[LocalVariable.Var_Multi.DevPanelInfo.iAA_Y];
                Marshal.Copy(grid.sc_y.data, data.sc_y.data, 0, data.sc_y.data.Length);
            }

            // If either pen flag is set, both axes are marked and both are copied, so both native
            // pen pointers must be valid. Each axis holds 8 rows per channel, and record_cdc_data
            // writes them as X×8 and Y×8.
            if (grid.pen_x.need_update ||
                    grid.pen_y.need_update)
            {
                data.pen_x.need_update = true;
                data.pen_y.need_update = true;

                data.pen_x.data = new int[LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 8];
                data.pen_y.data = new int[LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 8];
                Marshal.Copy(grid.pen_x.data, data.pen_x.data, 0, data.pen_x.data.Length);
                Marshal.Copy(grid.pen_y.data, data.pen_y.data, 0, data.pen_y.data.Length);
            }

            // grid_data works as a one-slot mailbox. It is filled and the form notified only when
            // the slot is empty; while it is still set, later frames skip the display path and go
            // only to recording.
            if (LocalVariable.VarCModel_Multi.grid_data == null)
            {
                LocalVariable.VarCModel_Multi.grid_data = data;
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.C_Model_FormHandle, CommonExt.enWM_MSG.WM_UPDATE_C_MODEL_DATA, IntPtr.Zero, IntPtr.Zero);
            }

            // Frames are queued only while recording is on and the worker exists without a pending
            // cancel, so frames that arrive after CancelAsync are not written to the files.
            if (LocalVariable.VarCModel_Multi.is_recording &&
                    record_bgworker != null && !record_bgworker.CancellationPending)
            {
                bool lockTaken = false;
                try
                {
                    // The lockTaken pattern makes sure Exit runs only if Enter actually acquired
                    // the lock, even when Enter throws. record_lock is the object created in
                    // Start_Record_Worker.
                    System.Threading.Monitor.Enter(record_lock, ref lockTaken);
                    record_queue.Enqueue(data);
                }
                finally
                {
                    if (lockTaken)
                        System.Threading.Monitor.Exit(record_lock);
                }
            }
        }

        /// <summary>
        /// The touch and pen reports are fixed at 64 bytes each, so both source arrays must hold at
        /// least 64 bytes when their flag is set.
        /// </summary>
        public void update_report(uint frame_id, uint elapsed_ms, ref CommonFlow.reports report, IntPtr _private)
        {
            var data = new CommonExt.MultiCModel_VAR.c_model_data(false, frame_id, elapsed_ms);

            if (report.touch_need_update)
            {
                data.touch.need_update = true;
                data.touch.buf = new byte[64];
                Array.Copy(report.touch, 0, data.touch.buf, 0, 64);
            }
            if (report.pen_need_update)
            {
                data.pen.need_update = true;
                data.pen.buf = new byte[64];
                Array.Copy(report.pen, 0, data.pen.buf, 0, 64);
            }

            // This uses the same single-slot mailbox as grid frames, but with the report_data slot
            // and the WM_UPDATE_C_MODEL_REPORT message.
            if (LocalVariable.VarCModel_Multi.report_data == null)
            {
                LocalVariable.VarCModel_Multi.report_data = data;
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.C_Model_FormHandle, CommonExt.enWM_MSG.WM_UPDATE_C_MODEL_REPORT, IntPtr.Zero, IntPtr.Zero);
            }

            if (LocalVariable.VarCModel_Multi.is_recording &&
                    record_bgworker != null && !record_bgworker.CancellationPending)
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(record_lock, ref lockTaken);
                    record_queue.Enqueue(data);
                }
                finally
                {
                    if (lockTaken)
                        System.Threading.Monitor.Exit(record_lock);
                }
            }
        }


        /// <summary>
        /// Returns a zero handle and creates no file unless the protocol is V6. Otherwise it builds
        /// a header of tagged info lines, creates a handle sized by the panel channel and key
        /// counts, stores the info, and writes the header.
        /// </summary>
        private void cdc_record_prepare(out IntPtr handle, DateTime dt, string ProductVersion,
                                           CommonExt.MultiCModel_VAR.C_MODEL_CDC_RECORD_TYPE type)
        {
            if (LocalVariable.Var_Multi.ProtocolType != CommonExt.enPROTOCOL.V6)
            {
                handle = IntPtr.Zero;
                return;
            }

            // The default name is a timestamp with one-second resolution under
            // RecordPath\Record_C_Model, so two recordings started within the same second get the
            // same name.
            var path = CommonExt.ITS_Directory.RecordPath + "Record_C_Model";
            if (Directory.Exists(path) == false) { Directory.CreateDirectory(path); }

            var filename = String.Format("{0}\\{1}.cdc", path,
                                                         dt.ToString("yyyy_MM_dd_HH_mm_ss"));


            // Only the default directory above is created; the override directory is used as
            // given.
            if (cmodel_auto_format != String.Empty)
            {
                filename = String.Format("{0}\\{1}.cdc", cmodel_direction_for_auto_panel_test,
                                        cmodel_auto_format);
            }

            /* header */
            var info = new StringBuilder();
            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_LOG_HEADER,
                                          "WelroVik Test Studio Utility : CDC V.{0}",
                                          ProductVersion));
            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_IC_TYPE,
                                          "{0}",
                                          LocalVariable.Var_Multi.DevPanelInfo.MCU));
            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_PTL_TYPE,
                                          "{0}_{1}",
                                          LocalVariable.Var_Multi.ProtocolType,
                                          CommonExt.StaticVar.lsMain_USBDevInfo[dev_idx].stuDeviceType.Desc()));
            // PEN and PEN_INFO record types use the name of the CDC_Type_Mutual type, and every
            // other type uses the fixed "DDI_Rx_PT". The same string is written for both the
            // sensing-method tag and the CDC-type tag.
            string Sensing_Method = null;
            switch (type)
            {
                default:
                    Sensing_Method = "DDI_Rx_PT";
                    break;
                case CommonExt.MultiCModel_VAR.C_MODEL_CDC_RECORD_TYPE.PEN:
                case CommonExt.MultiCModel_VAR.C_MODEL_CDC_RECORD_TYPE.PEN_INFO:
                    Sensing_Method = typeof(CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual).Name;
                    break;
            }

            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_SENSING_METHOD,
                                          Sensing_Method));
            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_CDC_TYPE,
                                          Sensing_Method));
            // The pen type line is written only for PEN_INFO recordings on a panel whose
            // SupportPenType is not None.
            if (type == CommonExt.MultiCModel_VAR.C_MODEL_CDC_RECORD_TYPE.PEN_INFO &&
                    LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != CommonExt.Pen_CDC_Format.enPenType.None)
            {
                info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_PEN_TYPE,
                                              LocalVariable.Var_Multi.DevPanelInfo.SupportPenType));
            }
            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_DATA_FORMAT,
                                          "_16_Bits"));
            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_OVER_8BITS,
                                          Boolean.TrueString));
            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_MCU_TYPE,
                                          "{0}",
                                          LocalVariable.Var_Multi.DevPanelInfo.MCU));
            info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_DMSG_TYPE,
                                          "0x{0:X}",
                                          CommonFlow.C_Model.setting.dmsg));

            // Key lines appear only when CDC_Data_Style has the Key flag. The key mode is added
            // only when IsHW_Key reports a hardware key for the current Key_Mode.
            if ((LocalVariable.VarCDCTool_Multi.CDC_Data_Style & CommonExt.enCDCSMStyle.Key) == CommonExt.enCDCSMStyle.Key)
            {
                Boolean test = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
                info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_SUPPORT_KEY, test));
                if (test == true)
                {
                    info.Append(GenLog.format_str_helper(GenLog.CDC.CDC_INFO_TAG.CDC_INFO_KEY_MODE, LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode));
                }
            }

            handle = GenLog.CDC.CreateCdcHandle(LocalVariable.Var_Multi.DevPanelInfo.iAA_X,
                                                LocalVariable.Var_Multi.DevPanelInfo.iAA_Y,
                                                LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts,
                                                filename);

            // The info has to be stored before WriteFileHeader is called, so that the header
            // written to the file includes it. The length passed is the character count of the
            // built string.
            GenLog.CDC.UpdateCdcLogInfo(handle, info.ToString(), info.Length);
            GenLog.CDC.WriteFileHeader(handle);
        }

        /// <summary>
        /// The caller's handle is zeroed after removal, so the field no longer refers to the
        /// released handle.
        /// </summary>
        private void cdc_record_unprepare(ref IntPtr handle)
        {
            GenLog.CDC.RemoveCdcHandle(handle);
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// Unlike the CDC file, this file is created for every protocol. The handle is opened first
        /// and then filled with the tagged info string and the header.
        /// </summary>
        private void paint_record_prepare(out IntPtr handle, DateTime dt, string ProductVersion)
        {
            var path = CommonExt.ITS_Directory.RecordPath + "Record_C_Model";
            if (Directory.Exists(path) == false) { Directory.CreateDirectory(path); }

            var filename = String.Format("{0}\\{1}.paint", path,
                                                         dt.ToString("yyyy_MM_dd_HH_mm_ss"));


            if (cmodel_auto_format != String.Empty)
            {
                filename = String.Format("{0}\\{1}.paint", cmodel_direction_for_auto_panel_test, 
                                        cmodel_auto_format);
            }           

            handle = GenLog.Painting.CreatePaintHandle(filename);
            string log_string = "";
            string utility_mode = CommonExt.StaticVar.lsMain_USBDevInfo[dev_idx].stuDeviceType.Desc();
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_TOOL_NAME,
                                            "WelroVik Test Studio Utility : Paint V.{0}",
                                            ProductVersion);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_IC_TYPE,
                                            "{0}",
                                            LocalVariable.Var_Multi.DevPanelInfo.MCU);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PTL_TYPE,
                                            "{0}_{1}",
                                            LocalVariable.Var_Multi.ProtocolType,
                                            utility_mode);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PTL_VER,
                                            "0x{0:X}.0x{1:X}.0x{2:X}",
                                            LocalVariable.Var_Multi.Protocol_VerNum.Major,
                                            LocalVariable.Var_Multi.Protocol_VerNum.Minor,
                                            LocalVariable.Var_Multi.Protocol_VerNum.Build);

            /* firmware version */
            var fw_ver = "";
            // Each firmware value is formatted with two-digit formatting after a literal "0x" and
            // comma-joined, and the trailing comma is then trimmed. For example, [1, 5] becomes
            // "0x01,0x05".
            for (var i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.Count; ++i)
            {
                fw_ver += String.Format("0x{0:00},", LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer[i]);
            }
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_FW_VER,
                                            fw_ver.TrimEnd(new char[] { ',' }));

            /* panel information */
            m_GBV._PaintTool.GetPanelInfo_Resolution(out LocalVariable.Var_Multi.DevPanelInfo.X_RES, out LocalVariable.Var_Multi.DevPanelInfo.Y_RES);

            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_X_RES,
                                            LocalVariable.Var_Multi.DevPanelInfo.X_RES);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_Y_RES,
                                            LocalVariable.Var_Multi.DevPanelInfo.Y_RES);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_X_CH,
                                            LocalVariable.Var_Multi.DevPanelInfo.iAA_X);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_Y_CH,
                                            LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_FINGERS,
                                            LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_SUPPORT_KEY,
                                            LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts);
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_KEY_MODE,
                                            LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);

            // Key geometry is written only when keys exist, as entries like "(Start:(x y) W:w
            // H:h)" joined by commas.
            if (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts > 0)
            {
                var key_loc = String.Join(",", LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Template.Select(x => String.Format("(Start:({0} {1}) W:{2} H:{3})", x.Start_Point.X, x.Start_Point.Y, x.iWidth, x.iHeight)));
                log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_KEY_SIZE,
                                                key_loc);
            }

            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PEN_TYPE,
                                            LocalVariable.Var_Multi.DevPanelInfo.SupportPenType);

            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_TOUCH_FORMAT,
                                            CommonFlow.info[dev_idx].tp.format);
            // The pen format is always written as a constant 0.
            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PEN_FORMAT,
                                            (object)0);

            log_string += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_RECORDED_BY, "C-Model");

            GenLog.Painting.UpdatePaintLogInfo(handle, log_string, log_string.Length);
            GenLog.Painting.WritePaintHeader(handle);
        }

        private void paint_record_unprepare(ref IntPtr handle)
        {
            GenLog.Painting.RemovePaintHandle(handle);
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// A single DateTime is shared, so the timestamp-named .cdc and .paint files get matching
        /// names. Both counters are reset and 0/0 is posted to the form.
        /// </summary>
        private void record_prepare(string ProductVersion, CommonExt.MultiCModel_VAR.C_MODEL_CDC_RECORD_TYPE type)
        {
            var dt = DateTime.Now;

            cdc_record_prepare(out cdc_record_handle, dt, ProductVersion, type);
            paint_record_prepare(out paint_record_handle, dt, ProductVersion);

            cdc_frame_cnt = 0;
            paint_frame_cnt = 0;
            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.C_Model_FormHandle,
                                                     CommonExt.enWM_MSG.WM_UPDATE_C_MODEL_RECORD_STATUS,
                                                     cdc_frame_cnt.ToString(),
                                                     paint_frame_cnt.ToString());
        }

        /// <summary>
        /// Closes both handles. The CDC handle may already be zero if prepare skipped it for a
        /// non-V6 protocol.
        /// </summary>
        private void record_unprepare()
        {
            cdc_record_unprepare(ref cdc_record_handle);
            paint_record_unprepare(ref paint_record_handle);
        }

        /// <summary>
        /// Sections not flagged in this frame are skipped, so each record holds only the sections
        /// the C-model updated.
        /// </summary>
        private void _record_cdc_data(uint id, string time_tag, int data_type, int X, int Y, bool swap_xy,
                                      ref CommonExt.MultiCModel_VAR.c_model_data.grid_data raw)
        {
            if (raw.need_update == false) return;

            GenLog.CDC.WriteRawData(cdc_record_handle, id, time_tag, data_type, raw.data, null, X, Y, swap_xy);
        }

        /// <summary>
        /// The time tag is elapsed_ms as a whole-number string. Data types 0 to 4 are mc (X×Y),
        /// sc_x (X×1), sc_y (Y×1, swapped), pen_x (X×8) and pen_y (Y×8, swapped).
        /// </summary>
        private void record_cdc_data(ref CommonExt.MultiCModel_VAR.c_model_data data)
        {
            var time_tag = String.Format("{0:0}", data.elapsed_ms);

            _record_cdc_data(data.frame_id, time_tag, 0, LocalVariable.Var_Multi.DevPanelInfo.iAA_X, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, false, ref data.mc);
            _record_cdc_data(data.frame_id, time_tag, 1, LocalVariable.Var_Multi.DevPanelInfo.iAA_X, 1, false, ref data.sc_x);
            _record_cdc_data(data.frame_id, time_tag, 2, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, 1, true, ref data.sc_y);
            _record_cdc_data(data.frame_id, time_tag, 3, LocalVariable.Var_Multi.DevPanelInfo.iAA_X, 8, false, ref data.pen_x);
            _record_cdc_data(data.frame_id, time_tag, 4, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, 8, true, ref data.pen_y);


            // dmsg buffers are passed in the byte-buffer argument with a null int array, using
            // data type -2 for touch and -1 for pen, as a single row of their byte length.
            if (data.dmsg_touch.need_update == true)
            {
                GenLog.CDC.WriteRawData(cdc_record_handle, data.frame_id, time_tag, -2, null, data.dmsg_touch.buf, data.dmsg_touch.buf.Length, 1, false);
            }

            if (data.dmsg_pen.need_update == true)
            {
                GenLog.CDC.WriteRawData(cdc_record_handle, data.frame_id, time_tag, -1, null, data.dmsg_pen.buf, data.dmsg_pen.buf.Length, 1, false);
            }
        }

        /// <summary>
        /// Touch and pen reports are written as separate paint records that share the same frame id
        /// and time tag.
        /// </summary>
        private void record_paint_data(ref CommonExt.MultiCModel_VAR.c_model_data data)
        {
            if (data.touch.need_update == true)
            {
                GenLog.Painting.WritePaintData(paint_record_handle, data.frame_id,
                                               String.Format("{0:0}", data.elapsed_ms),
                                               data.touch.buf, data.touch.buf.Length);
            }
            if (data.pen.need_update == true)
            {
                GenLog.Painting.WritePaintData(paint_record_handle, data.frame_id,
                                               String.Format("{0:0}", data.elapsed_ms),
                                               data.pen.buf, data.pen.buf.Length);
            }
        }


        /// <summary>
        /// Each pass takes the lock and dequeues one frame. The loop exits only when the queue is
        /// empty and the worker is either gone or cancelled, so frames queued before the cancel are
        /// still written. After the loop ends, it signals record_WaitHandle.
        /// </summary>
        private void record_dowork(object sender, DoWorkEventArgs e)
        {
            for (var start_frame_id = UInt32.MaxValue; true;)
            {
                CommonExt.MultiCModel_VAR.c_model_data data;

                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(record_lock, ref lockTaken);

                    if (record_queue.Count > 0)
                    {
                        data = (CommonExt.MultiCModel_VAR.c_model_data)record_queue.Dequeue();
                    }
                    else if (record_bgworker == null || record_bgworker.CancellationPending == true)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                finally
                {
                    if (lockTaken)
                        System.Threading.Monitor.Exit(record_lock);
                }

                // UInt32.MaxValue marks "no base yet", and the first dequeued frame of either kind
                // becomes the base. Ids are renumbered from 1; for example, with a first id of
                // 500, 503 becomes 4. An id smaller than the base wraps around as uint.
                start_frame_id = (start_frame_id == UInt32.MaxValue) ? data.frame_id : start_frame_id;
                data.frame_id = data.frame_id - start_frame_id + 1;

                if (data.is_cdc)
                {
                    cdc_frame_cnt++;
                    record_cdc_data(ref data);
                }
                else
                {
                    paint_frame_cnt++;
                    record_paint_data(ref data);
                }

                // The running per-kind counts are posted to the form after every written frame.
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.C_Model_FormHandle,
                                                         CommonExt.enWM_MSG.WM_UPDATE_C_MODEL_RECORD_STATUS,
                                                         cdc_frame_cnt.ToString(),
                                                         paint_frame_cnt.ToString());
            }

            record_WaitHandle.Set();
        }

        /// <summary>
        /// The files are prepared before the worker starts, so both handles exist before it writes.
        /// A fresh queue and lock are created for each recording session.
        /// </summary>
        public void Start_Record_Worker(string ProductVersion, CommonExt.MultiCModel_VAR.C_MODEL_CDC_RECORD_TYPE type)
        {
            record_prepare(ProductVersion, type);

            record_queue = new Queue();
            record_queue.Clear();
            record_lock = new object();

            record_bgworker = new BackgroundWorker();
            record_bgworker.DoWork += new System.ComponentModel.DoWorkEventHandler(record_dowork);
            record_bgworker.WorkerSupportsCancellation = true;
            record_bgworker.RunWorkerAsync();
        }

        /// <summary>
        /// If the worker is running, this resets the wait handle, requests a cancel, and blocks
        /// until record_dowork has drained the queue and signalled. Nulling the worker then stops
        /// update_grid and update_report from enqueueing. The handles are closed last, after all
        /// writing has finished.
        /// </summary>
        public void Stop_Record_Worker()
        {
            if (record_bgworker != null && record_bgworker.IsBusy)
            {
                record_WaitHandle.Reset();
                record_bgworker.CancelAsync();
                if (!record_WaitHandle.WaitOne())
                {
                    Console.WriteLine("[CModel][ERR] Cancel record BG worker timeout");
                }
            }

            record_bgworker = null;
            record_unprepare();
        }

        private System.ComponentModel.BackgroundWorker record_bgworker;
        /// <summary>
        /// This is a non-generic Queue of c_model_data, cast back on dequeue, and is guarded by
        /// record_lock.
        /// </summary>
        private Queue record_queue;
        private Object record_lock;
        private IntPtr cdc_record_handle;
        private IntPtr paint_record_handle;
        /// <summary>
        /// These count the CDC and paint frames written since record_prepare reset them to zero.
        /// </summary>
        private UInt32 cdc_frame_cnt;
        private UInt32 paint_frame_cnt;
    }

}
