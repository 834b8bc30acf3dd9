/*
 * Builds, for one device index, the set of tool objects a chosen chip protocol needs and stores
 * them in the shared GBV object. MainFunction picks a branch by protocol; the V3 and V6 branches
 * first create the flow object for the chosen interface from the shared HID API and method command
 * object, then construct every tool on that flow, while the default branch reuses whatever flow is
 * already stored. Because each tool receives the flow as it stands at construction, the flow must
 * be assigned before the tools. For V6 the firmware-upgrade tool can later be swapped by die
 * count.
 */
using FuncMethodCmd;
using FuncMethodCmd.CommandFlow;
using FuncMethodCmd.V3;
using FuncMethodCmd.V6;
using CyveNex;
using System;

namespace TalvaVan
{
    /// <summary>
    /// Holds the two enumerations that select a branch in MainICFuntion.MainFunction; the
    /// constructor is private, so instances can only be created inside this class.
    /// </summary>
    public sealed class IC_PROTOCOL_FUN
    {
        public enum enum_Interface_Name
        {
            /// <summary>
            /// Default has no case in the V3 and V6 interface switches, so choosing it leaves the
            /// stored flow unchanged.
            /// </summary>
            Default = 0,
            I2C = 1,
            Hid = 2,
            _WIFI = 3
        }

        public enum enum_Protocol_Name
        {
            Protocol_DEF = 0,
            Protocol_V3 = 1,
            Protocol_V6 = 2
        }

        public String _ProtocolKey { get; private set; }

        /// <summary>
        /// Joins the first two arguments into the key with no separator, e.g. ("Protocol_", "V6")
        /// gives "Protocol_V6"; fewer than two arguments throw IndexOutOfRangeException.
        /// </summary>
        private IC_PROTOCOL_FUN(params object[] strArr)
        {
            _ProtocolKey = String.Format("{0}{1}", strArr[0], strArr[1]);
        }
    }

    public class MainICFuntion
    {
        public GBV m_GBVLib;
        private CommonExt.NotStaticVar _LocalVariable;
        /// <summary>
        /// Device index handed to every flow and tool; it is -1 only until the constructor
        /// overwrites it.
        /// </summary>
        private Int32 m_iDev = -1;

        /// <summary>
        /// Only stores the index and the shared objects; nothing is built until MainFunction runs.
        /// </summary>
        public MainICFuntion(Int32 inIndex, ref CommonExt.NotStaticVar LocalVar, ref GBV _GBV)
        {
            m_iDev = inIndex;
            _LocalVariable = LocalVar;
            m_GBVLib = _GBV;
        }

        /// <summary>
        /// Builds the default tool set on the flow already in Globe_Multi.m_Flow, which this method
        /// does not replace. It is the only branch that sets CompareTool, and like the others it
        /// stores the sensor test tool on m_GBVLib itself rather than on Globe_Multi.
        /// </summary>
        public void MainFunction_Protocol_DEF_DEF()
        {
            m_GBVLib.Globe_Multi._FWUpgrade_ = new FirmwareUpgrade(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._DeviceMain = new DeviceMain(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._CDCTool_ = new CDCTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._PaintTool = new PaintTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._PanelTestTool = new PanelTestTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._NoiseFrq_ = new NoiseFrequency(m_iDev, ref m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._AutoScanCh_ = new AutoScanCh(m_iDev, ref m_GBVLib);
            m_GBVLib.Globe_Multi._TuningTool_ = new TuningTool(m_iDev, ref m_GBVLib);
            m_GBVLib.Globe_Multi._ConsolTool = new ConsoleTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi.CompareTool = new TuningCompareTool(m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib._SensorTestTool_ = new SensorTestTool(m_iDev, ref m_GBVLib.Globe_Multi);
            m_GBVLib.Globe_Multi._ChargeCurveTool_ = new ChargeCurveTool(m_iDev, ref m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._C_ModelTool_ = new C_ModelTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow, ref m_GBVLib.Globe_Multi);
        }

        /// <summary>
        /// A protocol value outside the three cases does nothing. _Dual is used only by the V6
        /// branch, where it arrives boxed as the first element of paras.
        /// </summary>
        public void MainFunction(IC_PROTOCOL_FUN.enum_Protocol_Name Paras, IC_PROTOCOL_FUN.enum_Interface_Name Interface, CommonExt.V6_MCU_Dual _Dual)
        {
            IC_PROTOCOL_FUN.enum_Protocol_Name EnumTempName = Paras;
            switch (EnumTempName)
            {
                case IC_PROTOCOL_FUN.enum_Protocol_Name.Protocol_DEF:
                    MainFunction_Protocol_DEF_DEF();
                    break;

                case IC_PROTOCOL_FUN.enum_Protocol_Name.Protocol_V3:
                    MainFunction_Protocol_V3(Interface);
                    break;

                case IC_PROTOCOL_FUN.enum_Protocol_Name.Protocol_V6:
                    MainFunction_Protocol_V6(Interface, _Dual);
                    break;
            }
        }

        #region ==========  For Protocol V3 -- Star  ==========

        private void MainFunction_Protocol_V3(IC_PROTOCOL_FUN.enum_Interface_Name strInterface)
        {
            IC_PROTOCOL_FUN.enum_Interface_Name EnumTempName = strInterface;
            switch (EnumTempName)
            {
                case IC_PROTOCOL_FUN.enum_Interface_Name.I2C:
                    // Each interface gets its own flow class built on the shared HID API and on
                    // the method command object, which is passed by reference.
                    m_GBVLib.Globe_Multi.m_Flow = new FlowClass_V3_I2C(m_iDev, m_GBVLib.Globe_Multi.m_HidAPI, ref m_GBVLib.Globe_Multi.m_Method_CMD);
                    break;

                case IC_PROTOCOL_FUN.enum_Interface_Name.Hid:
                    m_GBVLib.Globe_Multi.m_Flow = new FlowClass_V3_HID(m_iDev, m_GBVLib.Globe_Multi.m_HidAPI, ref m_GBVLib.Globe_Multi.m_Method_CMD);
                    break;

                case IC_PROTOCOL_FUN.enum_Interface_Name._WIFI:
                    m_GBVLib.Globe_Multi.m_Flow = new FlowClass_V3_Wifi(m_iDev, m_GBVLib.Globe_Multi.m_HidAPI, ref m_GBVLib.Globe_Multi.m_Method_CMD);
                    break;
            }

            // Tools are created after the switch so they receive the new flow; building one
            // earlier would leave it on the previous flow.
            m_GBVLib.Globe_Multi._FWUpgrade_ = new FirmwareUpgrade_V3(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._DeviceMain = new DeviceMain_V3(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._CDCTool_ = new CDCTool_V3(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._PaintTool = new PaintingTool_V3(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._PanelTestTool = new PanelTestTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._AutoScanCh_ = new AutoScanCh_V3(m_iDev, ref m_GBVLib);
            m_GBVLib.Globe_Multi._NoiseFrq_ = new NoiseFrequency_V3(m_iDev, ref m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._TuningTool_ = new TuningTool_V3(m_iDev, ref m_GBVLib);
            m_GBVLib._SensorTestTool_ = new SensorTestTool_V3(m_iDev, ref m_GBVLib.Globe_Multi);
            m_GBVLib.Globe_Multi._ConsolTool = new ConsoleTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._ChargeCurveTool_ = new ChargeCurveTool(m_iDev, ref m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._C_ModelTool_ = new C_ModelTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow, ref m_GBVLib.Globe_Multi);
        }

        #endregion ==========  For Protocol V3 -- End  ==========

        #region ==========  For Protocol V6 -- Star  ==========

        private void MainFunction_Protocol_V6(IC_PROTOCOL_FUN.enum_Interface_Name strInterface, params object[] paras)
        {
            IC_PROTOCOL_FUN.enum_Interface_Name EnumTempName = strInterface;
            switch (EnumTempName)
            {
                case IC_PROTOCOL_FUN.enum_Interface_Name.I2C:
                    m_GBVLib.Globe_Multi.m_Flow = new FlowClass_V6_I2C(m_iDev, m_GBVLib.Globe_Multi.m_HidAPI, ref m_GBVLib.Globe_Multi.m_Method_CMD);
                    break;

                case IC_PROTOCOL_FUN.enum_Interface_Name.Hid:
                    m_GBVLib.Globe_Multi.m_Flow = new FlowClass_V6_HID(m_iDev, m_GBVLib.Globe_Multi.m_HidAPI, ref m_GBVLib.Globe_Multi.m_Method_CMD);
                    break;

                case IC_PROTOCOL_FUN.enum_Interface_Name._WIFI:
                    m_GBVLib.Globe_Multi.m_Flow = new FlowClass_V6_Wifi(m_iDev, m_GBVLib.Globe_Multi.m_HidAPI, ref m_GBVLib.Globe_Multi.m_Method_CMD);
                    break;
            }

            // Any dual setting other than NULL selects _2326_FirmwareUpgrade, and NULL selects
            // FirmwareUpgrade_V6. paras[0] must hold a CommonExt.V6_MCU_Dual, or the unboxing cast
            // throws.
            if (((CommonExt.V6_MCU_Dual)paras[0]) != CommonExt.V6_MCU_Dual.NULL)
            {
                m_GBVLib.Globe_Multi._FWUpgrade_ = new _2326_FirmwareUpgrade(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            }
            else
            {
                m_GBVLib.Globe_Multi._FWUpgrade_ = new FirmwareUpgrade_V6(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            }

            m_GBVLib.Globe_Multi._DeviceMain = new DeviceMain_V6(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._CDCTool_ = new CDCTool_V6(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._PaintTool = new PaintingTool_V6(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._PanelTestTool = new PanelTestTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._AutoScanCh_ = new AutoScanCh_V6(m_iDev, ref m_GBVLib);
            m_GBVLib.Globe_Multi._NoiseFrq_ = new NoiseFrequency_V6(m_iDev, ref m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._TuningTool_ = new TuningTool_V6(m_iDev, ref m_GBVLib);
            m_GBVLib._SensorTestTool_ = new SensorTestTool_V6(m_iDev, ref m_GBVLib.Globe_Multi);
            m_GBVLib.Globe_Multi._ConsolTool = new ConsoleTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._ChargeCurveTool_ = new ChargeCurveTool(m_iDev, ref m_GBVLib.Globe_Multi.m_Flow);
            m_GBVLib.Globe_Multi._C_ModelTool_ = new C_ModelTool(m_iDev, m_GBVLib.Globe_Multi.m_Flow, ref m_GBVLib.Globe_Multi);
            // Only the V6 branch assigns _FuncGen.
            m_GBVLib.Globe_Multi._FuncGen = new TEK_AFG3XXX();
        }

        /// <summary>
        /// Replaces just the firmware-upgrade tool on the flow currently stored, so it should
        /// follow the V6 setup in MainFunction; otherwise the tool is built on whatever flow is
        /// there. For example, iDieNumber 2 picks _2326_FirmwareUpgrade, while 1, 0 or a negative
        /// count picks FirmwareUpgrade_V6.
        /// </summary>
        public void AssignFWUpgradeClassFormDie_V6(Int32 iDieNumber)
        {
            if (iDieNumber > 1)
            {
                m_GBVLib.Globe_Multi._FWUpgrade_ = new _2326_FirmwareUpgrade(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            }
            else
            {
                m_GBVLib.Globe_Multi._FWUpgrade_ = new FirmwareUpgrade_V6(m_iDev, m_GBVLib.Globe_Multi.m_Flow);
            }
        }

        #endregion ==========  For Protocol V6 -- End  ==========
    }
}
