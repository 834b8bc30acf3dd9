/*
 * Groups the objects for one device index: a GlobeClass, a TPConsole message holder and a
 * SensorTestTool. GlobeClass wires the command stack in a fixed order: PacketCore from the index,
 * the HID_API and the NotStaticVar; then a MethodClass for SPI over it; then a FlowClass given
 * that MethodClass by ref; then DeviceMain over the flow. Each layer takes the one built before
 * it, so the order cannot be swapped. GlobeClass also guards an interrupt flag with a mutex and
 * holds fields for tools and protocol names.
 */
namespace FuncMethodCmd
{
    public class GBV
    {
        public GlobeClass Globe_Multi;
        public TPConsole ConsoleTool;
        public SensorTestTool _SensorTestTool_;
        /// <summary>
        /// Globe_Multi is created first because SensorTestTool receives it by ref.
        /// </summary>
        public GBV(int iDev, CyveNex.HID_API HidAPI, ref CommonExt.NotStaticVar para)
        {
            Globe_Multi = new GlobeClass(iDev, HidAPI, ref para);
            ConsoleTool = new TPConsole();
            _SensorTestTool_ = new SensorTestTool(iDev, ref Globe_Multi);
        }

        public class GlobeClass
        {
            #region IntFlag
            /// <summary>
            /// Backing store for g_IntFlag; read and write it through the property so the mutex is
            /// taken.
            /// </summary>
            bool bIntFlag;
            private System.Threading.Mutex mutIntFlag = new System.Threading.Mutex();

            /// <summary>
            /// IntFlag
            /// </summary>
            public bool g_IntFlag
            {
                get
                {
                    // WaitOne blocks while a setter holds the mutex, and the mutex is released
                    // before bIntFlag is read.
                    mutIntFlag.WaitOne();
                    if (mutIntFlag != null)
                        mutIntFlag.ReleaseMutex();
                    return bIntFlag;
                }
                set
                {
                    // The new value is stored while the mutex is held, so concurrent setters run
                    // one at a time.
                    mutIntFlag.WaitOne();
                    bIntFlag = value;
                    if (mutIntFlag != null)
                        mutIntFlag.ReleaseMutex();
                }
            }
            #endregion

            public CommonExt.DEV_INTERFACE_TYPE TestInterface;
            /// <summary>
            /// baground Worker
            /// </summary>
            public System.ComponentModel.BackgroundWorker bgwWorker;
            /// <summary>
            /// for MCU(thread)
            /// </summary>
            public System.Threading.Thread ThreadFun;
            public CyveNex.HID_API m_HidAPI;
            CommonExt.NotStaticVar m_LocalVariable;
            public CyveNex.PacketCore m_ScriptCore;
            /// <summary>
            /// Created as a plain MethodClass, though its declared type also accepts derived
            /// classes such as FuncMethod_V3 and FuncMethod_V6.
            /// </summary>
            public MethodClass m_Method_CMD;
            public FuncMethodCmd.CommandFlow.FlowClass m_Flow;
            //====Tool====
            public ConsoleTool _ConsolTool;
            public PaintTool _PaintTool;
            public PanelTestTool _PanelTestTool;
            public DeviceMain _DeviceMain;
            public FirmwareUpgrade _FWUpgrade_;
            public TEK_AFG3XXX _FuncGen;
            public FuncMethodCmd.V3.CDCTool_V3 _V3_CDCTool_;
            public FuncMethodCmd.V6.CDCTool_V6 _V6_CDCTool_;
            public CDCTool _CDCTool_;
            public TuningTool _TuningTool_;
            public TuningCompareTool CompareTool;
            public AutoScanCh _AutoScanCh_;
            public NoiseFrequency _NoiseFrq_;
            public ChargeCurveTool _ChargeCurveTool_;
            public C_ModelTool _C_ModelTool_;

            /// <summary>
            /// Current bridge version
            /// </summary>
            public string strBridgeVer = "";

            /// <summary>
            /// Current selected Protocol
            /// </summary>
            public string NowSelectedProtocol = "";

            /// <summary>
            /// Last selected Protocol
            /// </summary>
            public string LastSelectedProtocol = "";

            /// <param name="inIndex"></param>
            /// <param name="HidAPI"></param>
            /// <param name="LocalVar"></param>
            public GlobeClass(int inIndex, CyveNex.HID_API HidAPI, ref CommonExt.NotStaticVar LocalVar)
            {
                m_HidAPI = HidAPI;
                // m_LocalVariable is then passed by ref to PacketCore and MethodClass.
                m_LocalVariable = LocalVar;
                m_ScriptCore = new CyveNex.PacketCore(inIndex, m_HidAPI, ref m_LocalVariable);
                // The interface is fixed to SPI here, whatever TestInterface holds.
                m_Method_CMD = new MethodClass(m_ScriptCore, CommonExt.DEV_INTERFACE_TYPE.SPI, ref m_LocalVariable);
                // FlowClass gets m_Method_CMD by ref, so the method object must exist before this
                // line.
                m_Flow = new CommandFlow.FlowClass(inIndex, m_HidAPI, ref m_Method_CMD);
                _DeviceMain = new DeviceMain(inIndex, m_Flow);
            }
        }

        /// <summary>
        /// Holds the latest error and information text as plain strings, both starting empty.
        /// </summary>
        public class TPConsole
        {
            /// <summary>
            /// error message
            /// </summary>
            public string strErrorMessage = "";
            /// <summary>
            /// information message
            /// </summary>
            public string strInforMessage = "";
        }
    }
}
