/*
 * Keeps bridge settings for a UI: four byte-valued choices stored as enum description text, plus
 * plain public fields for addresses, delays, lengths and flags. Each byte property's setter turns
 * a number into its enum's description, or into an empty string when that enum does not define the
 * number. The getter turns the text back into the enum value through EnumTool, or returns a fixed
 * default when the text is empty.
 */
using System;
using ThirdPartyTools;


namespace CommonExt
{
    public class MultiBridge_VAR
    {
        /// <summary>
        /// An empty string means no choice is stored, which makes the matching getter fall back to
        /// its default.
        /// </summary>
        private String strCLKName = "";
        private String strSPICLKName = "";
        private String strInterface = "";
        private String strPhaPol = "";

        public byte byI2CClock_CM
        {
            /*
             * 依照當初原始版本, 會依照UI上的對應的數值寫入byte上(目前暫時沿用)
             */
            get
            {
                // With no stored name this yields 4; otherwise the description is looked up and
                // cast back to a byte.
                return (strCLKName != "") ? (byte)EnumTool.GetValueFromDescription<Bridge_CLK>(strCLKName) : (byte)4;
            }
            set
            {
                if(value<0)
                {
                    strCLKName = "";
                    return;
                }

                // Example: a value that Bridge_CLK does not define stores an empty string, so the
                // next read returns 4 rather than the value that was written.
                strCLKName = (Enum.IsDefined(typeof(Bridge_CLK), value)) ? ((Bridge_CLK)value).Desc() : "";
            }
        }
        public byte bySPIClock_CM
        {
            get
            {
                // Falls back to 0x0a when no SPI clock name is stored.
                return (strSPICLKName != "") ? (byte)EnumTool.GetValueFromDescription<Bridge_SPI_CLK>(strSPICLKName) : (byte)0x0a;
            }
            set
            {
                if (value < 0)
                {
                    strSPICLKName = "";
                    return;
                }

                strSPICLKName = (Enum.IsDefined(typeof(Bridge_SPI_CLK), value)) ? ((Bridge_SPI_CLK)value).Desc() : "";
            }
        }
        public byte byInterface
        {
            get
            {
                // The interface property and the phase/polarity property below follow the same
                // pattern, each with a default of 0.
                return (strInterface != "") ? (byte)EnumTool.GetValueFromDescription<enBridgeInterface>(strInterface) : (byte)0x00;
            }
            set
            {
                if(value<0)
                {
                    strInterface = "";
                    return;
                }

                strInterface = (Enum.IsDefined(typeof(enBridgeInterface), value)) ? ((enBridgeInterface)value).Desc() : "";
            }
        }
        public byte bySPIPhaPol
        {
            get
            {
                return (strPhaPol != "") ? (byte)EnumTool.GetValueFromDescription<enSPIPhaPol>(strPhaPol) : (byte)0x00;
            }
            set
            {
                if(value<0)
                {
                    strPhaPol = "";
                    return;
                }
                strPhaPol = (Enum.IsDefined(typeof(enSPIPhaPol), value)) ? ((enSPIPhaPol)value).Desc() : "";
            }

        }
        public Boolean bAckModeIsEn;
        public Boolean bRepeatStart;
        public Boolean bSPIRepeatStart;
        public Boolean bI2CClkVisible;
        public Boolean bSPIClkVisible;
        public Boolean bSPIPhaPolVisible;
        public Boolean bInterfaceSelectVisible;
        /// <summary>
        /// Starts at 64; iCurrentDetectTimes and iCurrentDetectWait below both start at 200.
        /// </summary>
        public int I2CReadLength = 64;
        public Boolean bEN_PIN_RESET;                                   //<=用於針對AE-0Mar備List檔是否要控制EN_Reset腳
        public int iCurrentDetectTimes = 200;
        public int iCurrentDetectWait =200;

        public int iSPI_CS_Low_delay = 1;
        public int iSPI_CS_High_delay = 1;

        public int iPower_On_DelayTime = 1000;      //<= 供電後需要delay
        public int HostDelay;
        public int HostSPIDelay;
        public int iI2CAddress;
        public int iSPIHeader;
        public int VDD_CMD;
        public int VDDIO_CMD;
        public Boolean bCurrentDetectEn;
        public Boolean bBridges_Pwr_Reset;
    }
}
