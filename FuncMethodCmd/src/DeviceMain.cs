/*
 * Wraps a FlowClass for one device index. The bridge, UART and touch-mode calls forward directly
 * to the flow and return its result. The device-mode, IC-information and sensor-ID methods are
 * virtual, and here they return false without contacting the device.
 */
using System;
using System.Windows.Forms;


using FuncMethodCmd;


namespace FuncMethodCmd
{
    public class DeviceMain
    {
        protected CommonExt.NotStaticVar LocalVariable;
        protected CommandFlow.FlowClass m_FlowClass;
        protected ThirdPartyTools.DynamicTool MyTool = new ThirdPartyTools.DynamicTool();
        /// <summary>
        /// Stays at -1 until the constructor stores the device index.
        /// </summary>
        private int m_iDev = -1;

        public DeviceMain(int inIndex, CommandFlow.FlowClass _FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;
            LocalVariable = _FlowClass.LocalVariable;
        }

        public string ReadBridgeVer_API(ref string message)
        {
            return m_FlowClass.ReadBridgeVer(ref message);
        }

        public void ReadBridgeCurrent_API(ref Int32 current)
        {
            m_FlowClass.ReadBridgeCurrent(ref current);
        }

        public Boolean UART_Test(CommonExt.DataDirect _DataType, out Int32 ReturnData)
        {
            return m_FlowClass.UART_Test(_DataType, out ReturnData);
        }

        public bool BridgePowerControl_API(CommonExt.Bridge _Ctrl, Int32 Interval)
        {
            return m_FlowClass.BridgePowerControl(_Ctrl, Interval);
        }

        public bool SetTouchMode_API(CommonExt.TouchMode _TouchMode, Command._SWITCH EngMode_En)
        {
            return m_FlowClass.SetTouchMode(_TouchMode, EngMode_En);
        }

        /// <summary>
        /// Both CheckDevMode_API overloads return false here; the first leaves bIsDevErr unchanged.
        /// </summary>
        public virtual Boolean CheckDevMode_API(ref Boolean bIsDevErr, CommonExt.FW_MODE Expected)
        {
            return false;
        }

        public virtual Boolean CheckDevMode_API(CommonExt.FW_MODE Expected)
        {
            return false;
        }

        public virtual Boolean Get_IC_Information(CommonExt.FW_MODE NowDeviceFW_Mode, Boolean bReadCRC_En, ref string strInforMessage, ref string strErrMessage)
        {
            return false;
        }

        /// <summary>
        /// Sets iResult to 0, because it is an out parameter that must be assigned, and reports
        /// failure.
        /// </summary>
        public virtual Boolean _Sensor_ID(out int iResult)
        {
            iResult = 0;
            return false;
        }
    }//end of DeviceMain class
}//end of FuncMethodCmd namespace
