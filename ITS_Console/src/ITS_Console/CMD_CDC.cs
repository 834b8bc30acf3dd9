/*
 * Plain holders for test settings: CdcTestConfig bundles a frame count, data format, mode
 * parameters and a wait condition with its time, and NoiseFreq carries two on/off switches.
 */
using System;

namespace ITS_Console
{
    #region - cdc -
    public class CdcTestConfig
    {
        public Boolean enable;
        public int frame_cnt;
        public Object type;
        public CommonExt.enCDCDataFormat format;
        public CommonExt.V6_CDC_MODE_Define.TEST_MODE_BG_BK_Params TestModeParams;
        public CommonExt.PaintTool_Var.enum_Pen_Status i_waittype;
        public int i_waittime;

        /// <summary>
        /// Sets only the enable flag and the wait type; every other field keeps its default value
        /// until the caller assigns it.
        /// </summary>
        public CdcTestConfig(Boolean benable, CommonExt.PaintTool_Var.enum_Pen_Status waittype)
        {
            enable = benable;
            i_waittype = waittype;
        }
    }

    public class NoiseFreq
    {
        public Boolean bFreqEnable;
        public Boolean bPenSetting;
    }

    #endregion - cdc -
}
