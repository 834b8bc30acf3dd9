/*
 * Holds recording state for the C model: a running flag, a recording flag and two c_model_data
 * frames. Each frame has a frame id, elapsed milliseconds, an is_cdc flag, five int grids and four
 * byte buffers, and each grid or buffer has its own need_update flag.
 */
using System;

namespace CommonExt
{
    /// <summary>
    /// Recording state for the C model. Both frame holders stay null until a caller creates them.
    /// </summary>
    public class MultiCModel_VAR
    {
        /// <summary>
        /// With no explicit values, these members number 0 to 3 in declaration order.
        /// </summary>
        public enum C_MODEL_CDC_RECORD_TYPE {
            MC,
            MC_SC,
            PEN,
            PEN_INFO,
        }

        public Boolean bRunningStatus;
        public class c_model_data
        {
            /// <summary>
            /// grid_data is a value type, so a change made through a local copy does not reach the
            /// field. Callers must assign through the field, for example frame.mc.need_update.
            /// </summary>
            public struct grid_data
            {
                public bool need_update;
                public int[] data;
            }

            public struct report_data
            {
                public bool need_update;
                public byte[] buf;
            }

            public grid_data mc, sc_x, sc_y, pen_x, pen_y; //MC/SC/Pen 資料
            public report_data dmsg_touch, dmsg_pen; //Touch/Pen Rawdata
            public report_data touch, pen; //DMsg+Touch/Pen 解析後資料

            public bool is_cdc;
            public uint elapsed_ms;
            public uint frame_id;

            /// <summary>
            /// Every sub-buffer starts null with need_update false. Consumers must check
            /// need_update before reading data or buf.
            /// </summary>
            public c_model_data(bool is_cdc,
            uint frame_id,
            uint elapsed_ms)
            {
                // The parameters have the same names as the fields, so "this." is required to
                // assign the fields instead of the parameters.
                this.is_cdc = is_cdc;
                this.frame_id = frame_id;
                this.elapsed_ms = elapsed_ms;

                this.touch.need_update = false;
                this.pen.need_update = false;
                this.touch.buf = null;
                this.pen.buf = null;

                this.mc.need_update = false;
                this.sc_x.need_update = false;
                this.sc_y.need_update = false;
                this.pen_x.need_update = false;
                this.pen_y.need_update = false;
                this.dmsg_touch.need_update = false;
                this.dmsg_pen.need_update = false;
                this.mc.data = null;
                this.sc_x.data = null;
                this.sc_y.data = null;
                this.pen_x.data = null;
                this.pen_y.data = null;
                this.dmsg_touch.buf = null;
                this.dmsg_pen.buf = null;
            }
        }

        /// <summary>
        /// Both fields are declared as c_model_data despite their names.
        /// </summary>
        public c_model_data grid_data;
        public c_model_data report_data;

        public Boolean is_recording;
    }
}
