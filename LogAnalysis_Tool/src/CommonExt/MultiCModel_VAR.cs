/*
 * Carries data between a C model and the CDC tool. It holds a running flag, a recording flag and
 * two c_model_data slots, one for grid data and one for report data. Each c_model_data is either a
 * raw snapshot of the touch and pen buffers (is_cdc false) or a CDC frame of mutual, self X/Y and
 * pen X/Y arrays (is_cdc true). Both constructors copy their inputs into new arrays, so the caller
 * can reuse its own buffers afterwards.
 */
using System;

namespace CommonExt
{
    /// <summary>
    /// CModel和CDC Tool互傳資料的參數集大成者，包從初始化到傳回資料
    /// </summary>
    public class MultiCModel_VAR
    {
        #region ---Enums ---
        /// <summary>
        /// 可以記錄的type為常見的MC、MC+SC、PEN
        /// </summary>
        public enum C_MODEL_CDC_RECORD_TYPE
        {
            /// <summary>
            /// The record type selects mutual only, mutual with self, or pen data.
            /// </summary>
            MC,
            MC_SC,
            PEN
        }


        #endregion
        public bool bRunningStatus;

        /// <summary>
        /// Both slots start null until a c_model_data is assigned.
        /// </summary>
        public c_model_data grid_data;
        public c_model_data report_data;
        public class c_model_data
        {
            public bool mc_update;
            public bool sc_update;
            public bool pen_update;

            public short[] mc_data;
            public short[] sc_x_data;
            public short[] sc_y_data;
            public short[] pen_x_data;
            public short[] pen_y_data;

            public byte[] touch_buf = null;
            public byte[] pen_buf = null;

            public bool is_cdc;

            public double time_tag;

            public c_model_data(double _time_tag, byte[] _touch_buf, byte[] _pen_buf)
            {
                // The raw-buffer form leaves every update flag false and every CDC array null.
                is_cdc = false;

                time_tag = _time_tag;
                // Both buffers must be non-null, because their lengths are read before copying;
                // zero-length buffers produce empty copies.
                touch_buf = new byte[_touch_buf.Length];
                pen_buf = new byte[_pen_buf.Length];
                Array.Copy(_touch_buf, touch_buf, _touch_buf.Length);
                Array.Copy(_pen_buf, pen_buf, _pen_buf.Length);
            }

            public c_model_data(double _time_tag, bool _mc_update, bool _sc_update, bool _pen_update,
                            short[] _mc, short[] _sc_x, short[] _sc_y, short[] _pen_x, short[] _pen_y)
            {
                // The CDC form copies only the groups whose update flag is true.
                is_cdc = true;

                time_tag = _time_tag;
                mc_update = _mc_update;
                sc_update = _sc_update;
                pen_update = _pen_update;

                // When _mc_update is false, _mc is never read and may be null, and mc_data stays
                // null.
                if (_mc_update)
                {
                    mc_data = new short[_mc.Length];
                    Array.Copy(_mc, mc_data, _mc.Length);
                }
                // The self X and Y arrays are copied together under one flag, and each keeps its
                // own length.
                if (_sc_update)
                {
                    sc_x_data = new short[_sc_x.Length];
                    sc_y_data = new short[_sc_y.Length];
                    Array.Copy(_sc_x, sc_x_data, _sc_x.Length);
                    Array.Copy(_sc_y, sc_y_data, _sc_y.Length);
                }
                if (_pen_update)
                {
                    pen_x_data = new short[_pen_x.Length];
                    pen_y_data = new short[_pen_y.Length];
                    Array.Copy(_pen_x, pen_x_data, _pen_x.Length);
                    Array.Copy(_pen_y, pen_y_data, _pen_y.Length);
                }

            }

        }
        /// <summary>
        /// Plain flag with no lock; it is read and written directly like bRunningStatus.
        /// </summary>
        public bool is_recording;
    }
}
