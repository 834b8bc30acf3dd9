/*
 * Base part of FlowClass. It keeps the selected device index and the HID API handle, and gives
 * every protocol operation a virtual default that does no device I/O, so a derived class overrides
 * only what its protocol supports. The bool defaults return false except SetScanChInfo, which
 * returns true. Out parameters come back null, 0 or empty, and the void members do nothing.
 */
using System;


using CyveNex;
using ThirdPartyTools;
using ThirdPartyTools.CSV;

namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        #region Local variable

        /// <summary>
        /// Handle passed in at construction and kept for derived classes, which store it again in
        /// their own constructors.
        /// </summary>
        protected CyveNex.HID_API m_HID_API;
        /// <summary>
        /// Index of the chosen device; derived code uses it to pick its entry in
        /// CommonExt.StaticVar.lsMain_USBDevInfo.
        /// </summary>
        protected int m_iSelectedDev;            

        #endregion

        #region Constructor
        /// <summary>
        /// 產生Class及初始化class內部的參數，為一種Constructor
        /// </summary>
        /// <param name="inIndex">選擇讀到的裝置ID</param>
        public FlowClass(int inIndex,
                         CyveNex.HID_API _HidAPI,
                         ref MethodClass _MethodClass
                         )
        { //Constructor,用來初始化class的內容
            // Only the index and the API handle are kept here. The MethodClass reference is
            // accepted but not stored by this constructor, so a derived class that needs it must
            // keep it itself.
            m_iSelectedDev = inIndex;
            m_HID_API = _HidAPI;
        }
        #endregion

        #region Methods
        public virtual void BridgeModeReset()
        {            
        }
        public virtual bool CDC_GetReady(bool bNeedNormalMode,
                                         ref string errMessage)
        {
            // Any operation a derived class does not override returns false, so an unsupported
            // step reads as a failure to the caller.
            return false;
        }
        public virtual bool Get_KeyCDC(CommonExt.enCDC_DecodeType CDC_Type,
                                                  ref String strErrCode)
        {
            return false;
        }
        public virtual bool Get_KeyInfo(out byte[] returnData)
        {
            // returnData is null whenever false is returned, so callers must check the result
            // before touching the array.
            returnData = null;
            return false;
        }
        public virtual bool Get_PanelInfo(out byte[] returnData)
        {
            returnData = null;
            return false;
        } 
        public virtual bool GetScanChInfo(Int32 iMode, Int32 iReadLength, out byte[] returnData)
        {
            returnData= null;
            return false;
        }
        public virtual bool HID_OVER_I2C_BeginProgram(ref String strmessage)
        {
            return false;
        }
        public virtual bool HID_OVER_I2C_EndProgram(ref String strmessage)
        {
            return false;
        }        
        public virtual bool NoiseFreTool_Start_API(ref String strError)
        {
            return false;
        }
        public virtual void Set_EnabledAP(object Parameter)
        {
            ;
        }
        public virtual bool Set_FW_Mode(CommonExt.FW_MODE Mode)
        {
            return false;
        }        
        public virtual bool SetScanChInfo(Byte[] trx_data, Int32 wrLen)
        {
            // Unlike its neighbours this default reports success, so a caller that checks the
            // result carries on as if the scan channel data had been written.
            return true;
        }
        public virtual bool SetTouchMode(CommonExt.TouchMode TouchMode, Command._SWITCH EngMode_En)
        {
            return false;
        }
        public virtual bool Switch_FW_Mode(CommonExt.FW_MODE SelectMode, ref String strmessage, int iCodeBlock)
        {
            return false;
        }
        public virtual bool UART_Test(CommonExt.DataDirect _DataDir, out int ReturnData)
        {
            ReturnData = 0;
            return false;
        }
        public virtual bool Updata_KernelVersion(CommonExt.FW_MODE nowDeviceFW_Mode,
                                                 ref String InfoMsg, ref String strErrMessage)
        {
            return false;
        }
        public virtual bool Update_CoreVersion(ref string InfoMsg, ref string strErrMessage)
        {
            return false;
        }
        public virtual void Update_TuningSupportMode()
        {

        }
        public virtual bool UpdatePanelInfo(out String strMesssage, byte[] ReturnValue)
        {
            strMesssage = "";
            return false;
        }

        public virtual void vfProtocolInit()
        {

        }
        
        public virtual void NoiseFreTool_Init_API()
        {
            
        }

        #endregion
    }
}
