/*
 * Holds bridge settings for I2C and SPI: clock, interface, phase/polarity, addresses, delays,
 * power and current-detect options. The four byte properties keep their value as an enum
 * description string rather than a number. A setter turns a number into its description, or into
 * an empty string when the enum does not define it. A getter turns an empty string into a fixed
 * default and any other string back into the enum value through EnumTool_LAT.
 */
using LogAnalysisTool_Lib.Func;

namespace CommonExt
{
    /// <summary>
    /// Bridge參數
    /// </summary>
    public class MultiBridge_VAR
    {
        /// <summary>
        /// These four strings back byI2CClock_CM, bySPIClock_CM, byInterface and bySPIPhaPol. An
        /// empty string means unset, and each getter answers it with its own default.
        /// </summary>
        private string strCLKName = "";
        private string strSPICLKName = "";
        private string strInterface = "";
        private string strPhaPol = "";

        // I2C part
        public bool bAckModeIsEn;
        public bool bRepeatStart;
        public bool bSPIRepeatStart;
        public byte byI2CClock_CM
        {
            get
            {
                // Unset or undefined reads as 4. For example, setting a number Bridge_CLK does not
                // define stores an empty string, so reading it back returns 4, not the number that
                // was written.
                return strCLKName == "" ? (byte)4 : (byte)EnumTool_LAT.GetValueFromDescription<Bridge_CLK>(strCLKName);
            }
            set
            {
                // Only values that Bridge_CLK defines keep a description; any other value clears
                // the string.
                if (value < 0)
                    strCLKName = "";
                else
                    strCLKName = System.Enum.IsDefined(typeof(Bridge_CLK), (Bridge_CLK)value) ? EnumTool_LAT.GetEnumDescription((Bridge_CLK)value) : "";
            }
        }
        /// <summary>
        /// Flags such as this one and bSPIClkVisible, bInterfaceSelectVisible and bSPIPhaPolVisible
        /// are plain fields, separate from the clock and interface values.
        /// </summary>
        public bool bI2CClkVisible;

        public byte bySPIClock_CM
        {
            get
            {
                // The SPI clock falls back to 10 when unset, unlike the I2C clock, which falls
                // back to 4.
                return strSPICLKName == "" ? (byte)10 : (byte)EnumTool_LAT.GetValueFromDescription<Bridge_SPI_CLK>(strSPICLKName);
            }
            set
            {
                if (value < 0)
                    strSPICLKName = "";
                else
                    strSPICLKName = System.Enum.IsDefined(typeof(Bridge_SPI_CLK), (Bridge_SPI_CLK)value) ? EnumTool_LAT.GetEnumDescription((Bridge_SPI_CLK)value) : "";
            }
        }
        public bool bSPIClkVisible;
        public int HostDelay;
        public int HostSPIDelay;
        public int iI2CAddress;
        public int iSPIHeader;

        public byte byInterface
        {
            get
            {
                // The interface falls back to 0 when unset or set to a number enBridgeInterface
                // does not define.
                return strInterface == "" ? (byte)0 : (byte)EnumTool_LAT.GetValueFromDescription<enBridgeInterface>(strInterface);
            }
            set
            {
                if (value < 0)
                    strInterface = "";
                else
                    strInterface = System.Enum.IsDefined(typeof(enBridgeInterface), (enBridgeInterface)value) ? EnumTool_LAT.GetEnumDescription((enBridgeInterface)value) : "";
            }
        }

        public byte bySPIPhaPol
        {
            get
            {
                // Phase/polarity also falls back to 0 when its description string is empty.
                return strPhaPol == "" ? (byte)0 : (byte)EnumTool_LAT.GetValueFromDescription<enSPIPhaPol>(strPhaPol);
            }
            set
            {
                if (value < 0)
                    strPhaPol = "";
                else
                    strPhaPol = System.Enum.IsDefined(typeof(enSPIPhaPol), (enSPIPhaPol)value) ? EnumTool_LAT.GetEnumDescription((enSPIPhaPol)value) : "";
            }
        }
        public bool bInterfaceSelectVisible;
        public bool bSPIPhaPolVisible;

        public int VDD_CMD;
        public int VDDIO_CMD;

        public bool bEN_PIN_RESET;

        //電流偵測
        public bool bCurrentDetectEn;
        /// <summary>
        /// 每幾毫秒偵測一次電流
        /// </summary>
        public int iCurrentDetectTimes = 200;
        /// <summary>
        /// 停止偵測電流幾毫秒
        /// </summary>
        public int iCurrentDetectWait = 200;

        /// <summary>
        /// 開關Bridges電源給Panel供電
        /// </summary>
        public bool bBridges_Pwr_Reset;
        /// <summary>
        /// Bridge 啟動電源後幾毫秒才開始送I2C
        /// </summary>
        public int iPower_On_DelayTime = 1000;
    }
}
