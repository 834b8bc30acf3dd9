/*
 * Holds the tool's shared state: constants, enums, settings and per-device objects that the rest
 * of the program reads and writes directly, with almost no logic of its own. Up to four devices
 * are supported, and InitMultiDevice must run before Firmware_M, Globe_M or Home_M is indexed,
 * because those arrays start out full of nulls. Static members of the nested classes are shared by
 * every device and thread, while instance members live in the per-device objects. Several flags
 * sit behind properties that hold a Mutex while writing and wait on the same Mutex before reading,
 * so a read does not overlap a write that is already inside the setter.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;


namespace GlobeVariable
{
    public class GBV
    {
        /// <summary>
        /// Sets the size of the three per-device arrays below, and with it the highest usable
        /// device index (3). All three arrays are allocated from this value when the type is first
        /// used, so changing it resizes them together.
        /// </summary>
        public static readonly int iMaxSupportDevice = 4;

        static public string Tool_CurrentDirectory = "";

        /// <summary>
        /// Each of the iMaxSupportDevice slots holds null until InitMultiDevice fills it. Index k
        /// in this array, in Globe_M and in Home_M refers to the same device.
        /// </summary>
        public static Firmware[] Firmware_M = new Firmware[iMaxSupportDevice];
        public static Globe[] Globe_M = new Globe[iMaxSupportDevice];
        public static Home[] Home_M = new Home[iMaxSupportDevice];

        /// <summary>
        /// Creates one Firmware, one Globe and one Home for each slot. The loop is bounded by
        /// Globe_M.Length, which equals the other two lengths because all three use
        /// iMaxSupportDevice. Globe receives its slot index and creates its own USBHID. Calling
        /// this again replaces every object, so references held by earlier callers stop matching
        /// the array. CDC, Paint and SenTest objects are not created here.
        /// </summary>
        public static void InitMultiDevice()
        {
            for (int k=0;k< Globe_M.Length;k++)
            {
                Firmware_M[k] = new Firmware();
                Globe_M[k] = new Globe(k);
                Home_M[k] = new Home();
            }
        }

        /// <summary>
        /// Every member is static, so these bridge settings are shared by all devices rather than
        /// kept per slot.
        /// </summary>
        public class BridgeSettings
        {
            public static bool bRepeatStart = false;
            public static bool bPOWERON_RESET = false;
            public static int HostDelay = 0;
            public static int inI2CAddress = 0;
            /// <summary>
            /// byI2CClock_CM maps a list position to a name through Enum.GetNames, which orders
            /// names by underlying value. A new rate therefore needs the next value after 4, so
            /// that each position still equals its value.
            /// </summary>
            public enum I2CCLK : byte
            {
                [Description("Default")] DefaultHz = 0,
                [Description("100KHz")] C100KHz = 1,
                [Description("200KHz")] C200KHz = 2,
                [Description("300KHz")] C300KHz = 3,
                [Description("400KHz")] C400KHz = 4
            }
            /// <summary>
            /// Holds the clock as an enum member name, not a number. An empty string means no
            /// selection, and byI2CClock_CM then reads as 0.
            /// </summary>
            private static string strCLKName = "";
            /// <summary>
            /// Converts between a byte index and the stored name. The setter looks up the name at
            /// that index in the name list, and the getter parses it back with Enum.Parse. Setting
            /// 3 stores "C300KHz" and reads back 3. Setting 7 is past the five names, so the name
            /// is cleared and the getter returns 0, the same value as DefaultHz.
            /// </summary>
            public static byte byI2CClock_CM
            {
                get
                {
                    if(strCLKName!="")
                        return (byte)Enum.Parse(typeof(I2CCLK), strCLKName);
                    return 0;
                }
                set {
                    if (value < 0)
                    {
                        strCLKName = "";
                        return;
                    }
                    // Enum.GetNames returns names in value order, so for this 0..4 enum the list
                    // position of each name equals its value.
                    List<string> buff = new List<string>(Enum.GetNames(typeof(I2CCLK)));
                    strCLKName = (value < buff.Count) ? buff[value] : "";
                }
            }
            public static bool bAckModeIsEn = false;
            public static string strSettingIniPath = "";
            /// <summary>
            /// strVDD has two labels and strVDDIO has four. strVDDIO_array has the same four-entry
            /// length as strVDDIO, so an index that is valid for one is valid for the other.
            /// </summary>
            public static string[] strVDD = { "3.3V", "2.8V" };
            public static string[] strVDDIO = { "1.8V", "2.4V", "2.8V", "3.3V" };
            public static string[] strVDDIO_array = { "182", "240", "280", "330" };
            public static int VDD_CMD = 0;
            public static int VDDIO_CMD = 0;
        }

        /// <summary>
        /// Combines per-device instance state (channel counts, frame buffers, min/max tables, a
        /// stop flag) with static state that every CDC object shares (data-ready flags, running
        /// extremes, chart settings, SNR tables). Each instance is tied to the device index passed
        /// to its only constructor.
        /// </summary>
        public class CDC
        {
            /// <summary>
            /// This is a struct, so copying CDC_Decode_Type into a local copies the six plain
            /// bools, and changes to that copy never reach the field. The two properties work
            /// differently: they read and write static fields on CDC, so every copy and every
            /// device sees the same value.
            /// </summary>
            public struct CDC_DECODE_TYPE
            {
                public bool bStartDecode_CDC_Packet;
                public bool boGetSelfMode;
                public bool boGetFreeMode;
                public bool bGetShortValueMode;
                public bool bGetTuningData;
                public bool bGetNoiseFreData;

                /// <summary>
                /// Backed by the static CDC._bIsDataReady and guarded by the static
                /// Mutex_CDC_StopFlag_. The getter acquires and then releases the mutex before
                /// reading, so it waits while another thread is inside a setter. A Mutex belongs to
                /// the thread that acquired it and can be re-entered by that thread, so the same
                /// thread does not block itself here.
                /// </summary>
                public bool bIsDataReady
                {
                    get
                    {
                        GBV.CDC.Mutex_CDC_StopFlag_.WaitOne();
                        GBV.CDC.Mutex_CDC_StopFlag_.ReleaseMutex();
                        return GBV.CDC._bIsDataReady;
                    }
                    set
                    {
                        GBV.CDC.Mutex_CDC_StopFlag_.WaitOne();
                        GBV.CDC._bIsDataReady = value;
                        GBV.CDC.Mutex_CDC_StopFlag_.ReleaseMutex();
                    }
                }
                /// <summary>
                /// Works the same way as bIsDataReady, backed by the static _bGetMultiFrame.
                /// Because both properties share one static mutex, a write to either one briefly
                /// blocks readers and writers of the other.
                /// </summary>
                public bool bGetMultiFrame
                {
                    get
                    {
                        GBV.CDC.Mutex_CDC_StopFlag_.WaitOne();
                        GBV.CDC.Mutex_CDC_StopFlag_.ReleaseMutex();
                        return GBV.CDC._bGetMultiFrame;
                    }
                    set
                    {
                        GBV.CDC.Mutex_CDC_StopFlag_.WaitOne();
                        GBV.CDC._bGetMultiFrame = value;
                        GBV.CDC.Mutex_CDC_StopFlag_.ReleaseMutex();
                    }
                }


            };
            /// <summary>
            /// Writing through the field path, such as cdc.CDC_Decode_Type.boGetSelfMode = true,
            /// changes the stored struct in place. Writing to a copy taken into a local does not.
            /// </summary>
            public CDC_DECODE_TYPE CDC_Decode_Type = new CDC_DECODE_TYPE();
            public static bool boRecrodeStatus = false;
            public static bool boSNRStatus = false;
            private bool bCDC_StopFlag;
            /// <summary>
            /// This per-instance mutex guards only bForceStopCDC. It is a different object from the
            /// static Mutex_CDC_StopFlag_ despite the similar name, so a stop request on one device
            /// never contends with the shared decode flags or with another device.
            /// </summary>
            private Mutex Mutex_CDC_StopFlag = new Mutex();
            /// <summary>
            /// Uses the same wait-then-read pattern as the decode flags, but with this instance's
            /// own mutex and field, so each device has an independent stop flag.
            /// </summary>
            public bool bForceStopCDC
            {
                get
                {
                    Mutex_CDC_StopFlag.WaitOne();
                    Mutex_CDC_StopFlag.ReleaseMutex();
                    return bCDC_StopFlag;
                }
                set
                {
                    Mutex_CDC_StopFlag.WaitOne();
                    bCDC_StopFlag = value;
                    Mutex_CDC_StopFlag.ReleaseMutex();
                }
            }
            public int inProtocolVer;
            public bool boRuningStatus;

            public int iAllNodeChannelX;      //X triggle Channel
            public int iAllNodeChannelY;      //Y Channel
            public int inAllNodePoint;        //Total All Node Count= X*Y             
            public int Receive_IntrptData_MaxLimit;      // this "Maximum" is for protection the system without hang (can't 100% make sure the new consumer can get every data)
            public int Receive_IntrptData_Cnt;           // For error check
            public uint iToTalFrames;     //Total OSR count
            public uint iStartFrame;      //Strart Frame Set
            public uint iEndFrame;        //End Frame COunt        
            public int inCDCAllDriven_XY_Data;
            public int inCDCSMStyle;      //SS or MS
            public int iSxChannel;
            public int iSyChannel;
            public int iKeyAmounts;       //If MS Mode, need confirm the key status to change AllNode to Key

            public int inCDCReadDataSize; //Pecket data size

            public int[] strSetAllNodeInitParameter;
            public int[] strSetAllNodeInitParameter_Self;
            /// <summary>
            /// A fixed 0x2000-byte (8192) buffer allocated per instance. Writing past index 8191
            /// throws IndexOutOfRangeException rather than growing the buffer, unlike
            /// One_Frame_Self, which is a List and grows as bytes are added.
            /// </summary>
            public byte[] One_Frame_AllNode = new byte[0x2000];
            public List<byte> One_Frame_Self = new List<byte>();

            /// <summary>
            /// A jagged array with two rows whose inner arrays start as null. Each row must be
            /// assigned an int[] before any element is read, or a NullReferenceException follows.
            /// The same holds for inAllNodeSelfMin and inAllNodeSelfOriginal.
            /// </summary>
            public int[][] inAllNodeSelfMax = new int[2][];     //[][0]:Self X Max Array,[][255]:Self Y  Max Array
            public int[][] inAllNodeSelfMin = new int[2][];     //[][0]:Self X Min Array,[][255]:Self Y  Min Array
            public int[][] inAllNodeSelfOriginal = new int[2][];
            public enum SHORT_NAME
            {
                X_SLK = 0,
                X_LK,
                Y_SLK,
                Y_LK
            }
            /// <summary>
            /// Holds a List reference, so copies of this struct share one ListArray. Indexing
            /// iShortValue returns a copy, so iShortValue[i].index = 1 does not compile: read the
            /// entry, change it, then assign it back to iShortValue[i].
            /// </summary>
            public struct SHORT_STRUCT
            {
                public string Name;
                public int index;
                public List<int> ListArray;
                public double ResistancePara;
            };
            public List<SHORT_STRUCT> iShortValue = new List<SHORT_STRUCT>();
            /// <summary>
            /// These tables start as 1×1 placeholders, so GetLength(0) and GetLength(1) return 1
            /// until code assigns arrays sized to the panel.
            /// </summary>
            public int[,] inAllNodeTableMax_X_Y = new int[1, 1];
            public int[,] inAllNodeTableMin_X_Y = new int[1, 1];
            public int[,] inAllNodeTableOriginal_X_Y = new int[1, 1];
            /// <summary>
            /// The list stores array references. Adding the same int[,] twice and then editing it
            /// changes both entries, so each stored frame needs its own array.
            /// </summary>
            public List<int[,]> lsAllNodePlayTable_X_Y = new List<int[,]>();
            public List<int[]> lsAllNodePlayTable_Self_X = new List<int[]>();
            public List<int[]> lsAllNodePlayTable_Self_Y = new List<int[]>();

            //Averag Table
            public int[,] AllNodeTable_HighV = new int[1, 1];
            public int[,] AllNodeTable_LowV = new int[1, 1];
            /// <summary>
            /// A fixed 256-byte table. It does not grow, and indices above 255 throw.
            /// </summary>
            public byte[] AllNodeTable_Short = new byte[256];

            /// <summary>
            /// Static, so one chart mode applies to every device. It defaults to DEFAULT, whose
            /// value is 3.
            /// </summary>
            public static _CDC_CHART_MODE_ UI_CHART_MODE = _CDC_CHART_MODE_.DEFAULT;
            
            
          
            //CDC others condition
            public enum enTeeChart
            {
                in2D = 0,//35 mutual @ 17Self
                in3D = 1//257Mutual
            }

            public static int inTChartSelfYIndex = 1;            
            public static int inCDCDataFormat = 0;
            /// <summary>
            /// The Description text is the display label. Delta is Max minus Min, so a node with
            /// max 120 and min 95 shows 25.
            /// </summary>
            public enum enCDCDataFormat
            {
                [Description("Original")]
                inOriginal = 0,
                [Description("Max Hold")]
                inMax = 1,
                [Description("Min Hold")]
                inMin = 2,
                [Description("Delta (Max-Min)")]
                iDelta = 3
            }

            /// <summary>
            /// The values 1, 16 and 256 occupy separate bits (0x001, 0x010, 0x100), so they can be
            /// combined with | and tested with &amp;. For example, Mutual | Self_X is 17.
            /// </summary>
            public enum enCDCSMStyle
            {
                Mutual = 1,
                Self_X = 16,
                Self_Y = 256
            }


            public List<int> m_listFreeCDC = new List<int>();

            /// <summary>
            /// strStyleValue is indexed in Style order and holds .NET numeric format strings. StInt
            /// uses "0", so 12.7 is shown as "13". StDounble uses "0.00", so 12.7 is shown as
            /// "12.70".
            /// </summary>
            public class GridData
            {
                public int inStyleFlag = 0;
                public double douScale = 1;
                public enum Style
                {
                    StInt = 0,
                    StDounble
                }
                public static string[] strStyleValue = { "0", "0.00" };
            };
            public GridData griddata = new GridData();
            public enum enShortDataFormat
            {
                [Description("Original")]
                inOriginal = 0,
                [Description("Resistance")]
                iResistance = 1
            }
            private bool boIntFlag;

            /// <summary>
            /// Uses the same wait-then-read mutex pattern as bForceStopCDC, with its own
            /// mutIntFlag. mutIntFlag is declared further down, but all field initializers run
            /// before any property can be reached, so it always exists by then.
            /// </summary>
            public bool IntFlag
            {
                get
                {
                    mutIntFlag.WaitOne();
                    mutIntFlag.ReleaseMutex();
                    return boIntFlag;
                }
                set
                {
                    mutIntFlag.WaitOne();
                    boIntFlag = value;
                    mutIntFlag.ReleaseMutex();
                }
            }
            /// <summary>
            /// Always overwritten by the constructor, so -1 is never seen on a constructed object.
            /// </summary>
            private int inDev = -1;
            private Mutex mutIntFlag = new Mutex();

            /// <summary>
            /// The only constructor, so new CDC() does not compile. The index is stored without a
            /// bounds check against iMaxSupportDevice.
            /// </summary>
            public CDC(int inIndex)
            {
                inDev = inIndex;
            }

            public static bool _bIsDataReady = false;
            public static bool _bGetMultiFrame = false;
            public static bool boCDCAppDoEvents = false;
            public static bool boOptionChangeFlag = false;
            public static bool boStopEvent = false;
            public static bool[] boTeeChartVisible = { true, false };
            /// <summary>
            /// The maximum trackers start at int.MinValue and the minimum trackers at int.MaxValue,
            /// so the first sample compared replaces both. Any reset between captures has to
            /// restore these same extremes, or a stale value would survive the first comparison.
            /// </summary>
            public static int inFramCount = int.MinValue;
            public static int inNodeMaxValue = int.MinValue;
            public static int inNodeMinValue = int.MaxValue;
            public static int inNodeSelfXMaxValue = int.MinValue;
            public static int inNodeSelfXMinValue = int.MaxValue;
            public static int inNodeSelfYMaxValue = int.MinValue;
            public static int inNodeSelfYMinValue = int.MaxValue;
            /// <summary>
            /// One static mutex shared by every CDC instance. It guards _bIsDataReady and
            /// _bGetMultiFrame through the CDC_DECODE_TYPE properties.
            /// </summary>
            public static Mutex Mutex_CDC_StopFlag_ = new Mutex();
            public enum _CDC_CHART_MODE_
            {
                PAINT_ONLY = 0,
                CDC_ONLY,
                PAINT_WITH_CDC,
                DEFAULT
            }
            public static string strTChartTitle = "CDC";
            public static Thread ThreadTurboMode = null;
            public static int inTotalFramCount = 0;
            public static int inSNRCaptureFlag = 0;

            public enum _SNRStatus_
            {
                NoTouch = 0,        //MAX,MIN,Cumulative
                Change,             //clean COmulative  
                Touch,              //clean Max,Min
                Analysis
            }

            /// <summary>
            /// Each array has one slot whose 2-D table is null until assigned. Indexing [0][x, y]
            /// before then throws.
            /// </summary>
            public static int[][,] inSNRTableNoTouch_X_Y = new int[1][,];
            public static int[][,] inSNRTableTouch_X_Y = new int[1][,];
        }

        /// <summary>
        /// Both 64-byte buffers and the running flag are static, so every device and thread that
        /// uses them shares one copy.
        /// </summary>
        public class Console
        {
            public static byte[] byReceiverData = new byte[64];
            public static byte[] byWriteData = new byte[64];
            public static bool boRuningStatus = false;
        }

        /// <summary>
        /// Static members (file path, upgrade flags, flash mutex, file dialog) are shared across
        /// devices. DIE_ID_INFO, HEX_Panel_Info, iIC_Counts and CodeBlock exist once per Firmware
        /// in Firmware_M.
        /// </summary>
        public class Firmware
        {
            public static string strFilePath;
            public static bool bUpgradeMasterOnly = false;            
            public static bool boRuningStatus = false;
            /// <summary>
            /// One static mutex for all devices, so reads guarded by it on different devices wait
            /// for each other.
            /// </summary>
            public static Mutex mutFastReadFlashHandle = new Mutex();
            /// <summary>
            /// Created when the Firmware type is first initialized, so the first access to any
            /// Firmware static creates this single dialog, which all devices share.
            /// </summary>
            public static OpenFileDialog openDlg = new OpenFileDialog();
            public List<_DIE_ID_INFO_> DIE_ID_INFO = new List<_DIE_ID_INFO_>();

            public struct _DIE_ID_INFO_
            {
                public bool IsNeedUpgrade;
                public int iBitNum;
            };

            public HEX_PANEL_INFO HEX_Panel_Info = new HEX_PANEL_INFO();
            public bool bIncludeTuningCode=false;
            public int iIC_Counts = 1;
            public List<HEX_CONTENT> CodeBlock = new List<HEX_CONTENT>();
            /// <summary>
            /// Holds Dictionary and byte[] references, so copies share the same data. Indexing
            /// CodeBlock returns a copy, so to change a field you must read the entry, modify it,
            /// and write it back through the indexer.
            /// </summary>
            public struct HEX_CONTENT
            {
                public bool bNeedUpgrade;
                public Dictionary<uint, string> HEX_Data;
                public int Index;   //固件區index(chip內部編號)
                public string FW_Ver;
                public int Block_Checksum;
                public uint Block_CRC16;
                public byte[] OneBlockData;
                public uint StartAddress;
                public uint HexRealData_EndAddress;
                public uint FlashBlock_EndAddress;
                public int iSectorCounts;
                public int BlockSize;
            }
            /// <summary>
            /// new HEX_PANEL_INFO() leaves every int at 0 and every array null. Each version array
            /// must be allocated before its elements are read or written.
            /// </summary>
            public struct HEX_PANEL_INFO
            {
                public int iHexFile_MCU_Version;
                public int iIC_Counts;
                public int iHexInfo_StartAddr; //For protocol 6 thru ice mode, support different block size at the different address. if p6 default configure do not include start address. write 0xFFFFF to bypass this check.
                
                public int[] HEX_Protocol_Version;
                public int[] HEX_MCU_Version;   //[0]: MCU Version               
                public int[] HEX_Tuning_Version;//[0]: FW Version

                public int[] HEX_FW_Version;
                public int[] HEX_Core_Version;
                public int[] HEX_Vendor_Version;

              
              
                public int[] HEX_Model_Name;
                
            }
        }

        /// <summary>
        /// Static members (window handles, connection and network state, the async buffer, playback
        /// mode) are shared by all devices. Protocol, DevStatus, threads, the USBHID handle and
        /// ICMemory exist once per Globe in Globe_M.
        /// </summary>
        public class Globe
        {
            public static IntPtr MainFormHandle;
            public static string MainFormName;
            public static IntPtr MonitorFormHandle;


            //GIU mode
            public enum SysBusy
            {
                Free = 0x50,
                Busy			//0x51
            }
            public enum GUIInitMode
            {
                DataInit = 1,
                DataSave = 2
            }

            /// <summary>
            /// An uninitialized enum field holds 0, which is _PROTOCOL_.none, so a new Globe
            /// reports no protocol until one is assigned.
            /// </summary>
            public _PROTOCOL_ Protocol;

            public enum ButtonEnableState
            {
                bEnable = 0, //!< Button is Enable
                bDisable     //!< Button is Disable
            }
            public enum ButtonVisibleState
            {
                bHide = 0, //!< Button is Hide
                bShow     //!< Button is Visible
            }
            /// <summary>
            /// Null until assigned, so code that reads it must check for null first.
            /// </summary>
            public static Button[] btnMainButtons=null;


            public enum _PROTOCOL_
            {
                none=0,
                Old_V3 = 2,
                V3 = 3,
                V6 = 6
            }

            public enum _PaingMode
            {
                PaintingMode =1,
                SenTest_PaintingMode = 2,
                Console_PaintingMode = 3,
                Tuning_PaintingMode = 4,
                CDC_InterruptMode = 5,
                FreSpecMode =6,
                OTHER_MODE = 99
            }
            /// <summary>
            /// Starts at OTHER_MODE (99), so none of the painting or interrupt modes is active on a
            /// fresh Globe.
            /// </summary>
            public _PaingMode Interrupt_In_Data = _PaingMode.OTHER_MODE;

            /// <summary>
            /// 0x219 is the standard Windows WM_DEVICECHANGE value. The others are at or above
            /// 0x0400, the WM_USER base for private messages. Two values are computed, and a new
            /// message needs a value that no member already uses, including the computed ones.
            /// </summary>
            public enum WM_MSG
            {
                WM_Devicechange = 0x219,
                WM_I2CError=0x0401,
                WM_ShowTips = 0x0403,
                WM_ICSelect = 0x0404,

                WM_DBG_MSG_Show=0x0407,
                WM_GUI_SET_BTNs = 0x0408,
                WM_PLEASE_WAIT= 0x0409,
                WM_ShowColorGrid = 0x040A,

                WM_CDCStart = 0x040B,
                WM_CDCStop = 0x040C,
                WM_CDC_MSG_Show = 0x040D,
                WM_ShowPointOnGrid = 0x040F,

                #region CDC player
                WM_MergeRecordFilesNotices = 0x0410,
                WM_CDC_PLAY_MSG_Show = 0x0411,
                #endregion

                #region FW_Upgrade
                WM_SetProgressBar = 0x0414,
                /// <summary>
                /// Works out to 0x040D + 8 = 0x0415, which falls between WM_SetProgressBar (0x0414)
                /// and WM_SetProgressBar_Maximum (0x0416).
                /// </summary>
                WM_FWProgressValue_WIFI = 0x040D + 4 + 4,
                WM_SetProgressBar_Maximum = 0x0416,
                WM_FWTextBoxResult = 0x0417,
                WM_FWUpgradeStart = 0x0418,
                WM_FWUpgrade_UI_Status = 0x0419,
                WM_FWUpgrade_Status_Msg = 0x041A,
                WM_FWProgrameButton = 0x041B,
                WM_FWProgrameMessage = 0x041C,
                #endregion

                WM_PaintDrawingLine = 0x041F,

                #region Monitor
                WM_PaintCMMonitorInit = 0x0421,
                WM_PaintCMMonitorData = 0x0422,
                WM_PaintCMMonitor_Close = 0x0423,
                WM_PaintManuClose = 0x0425,
                #endregion

                //CDC Monitor
                WM_CDCMonitorOpen =0x0426,
                WM_CDCMonitorClose = 0x0427,

                #region Paint play log
                WM_PaintPlayLogEnd = 0x0482,
                WM_CDCMonitorRecord = 0x0483,
                WM_CDCMonitorSetMenuitem = 0x0484,
                WM_CDCMonitorKeyEvent = 0x0485,
                WM_CDCMonitorChangeColor = 0x0486,
                WM_PaintChangePlayLogStatus = 0x0487,
                WM_PaintSetPlayLogUIOwner = 0x0488,
                WM_PaintPlayLogLoadingFile = 0x0489,
                WM_PaintFWDebugMessage = 0x048A,
                WM_CDCMonitorSwitch = 0x048B,
                WM_PaintFullScreenExit = 0x04E6,
                WM_PaintFullScreenClear = 0x04E7,
                WM_PaintBaclToHome = 0x04E8,
                #endregion

                #region SNR Tool Status
                WM_SNRTool = 0x0428,
                WM_SNRGetFrameStatus = 0x0429,
                #endregion

                #region LineTest SenTest GUI Update
                /// <summary>
                /// Tied to WM_SNRTool: 0x0428 + 10 = 0x0432. It moves if WM_SNRTool is renumbered.
                /// </summary>
                WM_SenTestStop = WM_SNRTool+10,//0x432
                WM_SenTestUIUpdata = 0x0433,
                WM_SenTest_TesMode = 0x0434,
                WM_SenTest_BridgeTrigger = 0x0435,
                WM_SenTest_PaintInit = 0x043C,
                WM_SenTest_PaintFinish = 0x043D, 
                #endregion

                WM_ReceiverData = 0x0446,
                WM_AppendLog = 0x0447,

                #region Network status
                WM_NetworkWriteData = 0x0448,
                #endregion

                #region Tuning App GUI Events
                WM_TuningProgressValue = 0x0450,
                WM_TuningChangeControl = 0x0451,
                WM_AutoTuningUISet = 0x0452,
                WM_TuningINIUI = 0x0453,
                WM_TuningSensorMapping = 0x0454,
                #endregion

                WM_WiFiDisconnection = 0x045A,
                WM_AutoSelectIC = 0x0465,

                #region HardwareInformatino GUI Update
                WM_HWSubItemUIUpdate = 0x046E,
                #endregion

                #region Paint Open Line Test GUI update
                WM_LineTestInfoUpdate = 0x07E8,
                WM_LineTestChangeRibbonUI = 0x07E9,
                WM_LineTestFuncGenOperator = 0x07EA,
                WM_LineTestSpecialAction=0x07EB,
                #endregion
            }

            //Delegate Function for _COMMAND_ and ScriptPrograming
            public delegate bool delScriptFunc(string strParameter);

            /// <summary>
            /// Each member is a single bit, so members can be combined with |. The Description
            /// shows the same bit as a binary string. _DBG_MSG_SHIFT_ gives the bit position: 1
            /// &lt;&lt; (int)_DBG_MSG_SHIFT_.CLEAR is 1 &lt;&lt; 4 = 0x10, which equals CLEAR.
            /// </summary>
            public enum _DBG_MSG_
            {
                [Description("000001b")] INFO_MSG = 0x01,
                [Description("000010b")] ERROR_MSG = 0x02,
                [Description("000100b")] BOTH_MSG = 0x04,
                [Description("001000b")] APPEND = 0x08,
                [Description("010000b")] CLEAR = 0x10,
                [Description("100000b")] COVER = 0x20
            }
            /// <summary>
            /// Must keep the same order as _DBG_MSG_. Reordering either enum breaks the 1 &lt;&lt;
            /// shift correspondence for every member after the change.
            /// </summary>
            public enum _DBG_MSG_SHIFT_
            {
                INFO_MSG = 0,
                ERROR_MSG,
                BOTH_MSG,
                APPEND,
                CLEAR,
                COVER
            };

            /// <summary>
            /// Inside Globe, the name TextBox resolves to this enum, not to
            /// System.Windows.Forms.TextBox, so code nested in Globe needs the full name to reach
            /// the control. Home sits outside Globe and gets the WinForms control. The values 0x1,
            /// 0x10 and 0x100 are separate bits.
            /// </summary>
            public enum TextBox {
                textBox_Max = 0x01 ,
                textBox_Min = 0x10 ,
                textBox_Delta = 0x100
            };

            public enum _STATUS_
            {
                SENDING_FILE = 0,
                PROGRAME_SLAVE,
                RECONNECTING,
                SEARCH_DEV,
                FINISH,
                SWITCH_MODE,
                PROGRAME_FAIL,
                SHOW,
                HIDE
            }

            //For playbck Event
            public enum enPlayback { Enable, Disable }
            /// <summary>
            /// Err is -1 and the rest count up from 0: Play 0, Stop 1, Forward 2, Backward 3.
            /// </summary>
            public enum enPlaybackStatus { Err = -1, Play, Stop, Forward, Backward }
            /// <summary>
            /// Playback_Mode is a static field of this struct type. Assigning
            /// Globe.Playback_Mode.enStatus directly changes the shared value in place, while
            /// changes made to a local copy are lost.
            /// </summary>
            public struct stuPlayback
            {
                public enPlayback enEnable;
                public enPlaybackStatus enStatus;
                public bool boRepeat;
                public stuPlayback(enPlayback enEnable, enPlaybackStatus enStatus,bool boRepeat)
                {
                    this.enEnable = enEnable;
                    this.enStatus = enStatus;
                    this.boRepeat = boRepeat;
                }
            }

            /// <summary>
            /// Each device starts at NoDevice and moves through the enDevStatus states
            /// independently of the others.
            /// </summary>
            public enDevStatus DevStatus=enDevStatus.NoDevice;

            public Thread ThreadFun;
            public bool boThreadUSBInitFlag=false;
            /// <summary>
            /// The constructor creates a separate USBHID for each Globe, so devices never share a
            /// handle.
            /// </summary>
            public USBHID HIDHandle;

            int inDev = -1;
            public string strPaintingTestParamter = "";
            private bool boThreadUSBRuningStatus = false;
            /// <summary>
            /// Uses the same wait-then-read mutex pattern, guarded by ThreadUSBRuningStatus. That
            /// mutex is declared further down, but it is initialized with the other fields before
            /// any property can be called.
            /// </summary>
            public bool bReadThread_En
            {
                get
                {
                    ThreadUSBRuningStatus.WaitOne();
                    ThreadUSBRuningStatus.ReleaseMutex();
                    return boThreadUSBRuningStatus;
                }
                set
                {
                    ThreadUSBRuningStatus.WaitOne();
                    boThreadUSBRuningStatus = value;
                    ThreadUSBRuningStatus.ReleaseMutex();
                }
            }
            static public bool bWelroVikGroup = false;
            static public bool bI2C_ERROR_RETURN_HOME = true;
            static public bool bofmInitStatus = false;
            public bool inThreadUSBMonitorStatus = false;
            public Thread ThreadUSBMonitor;

            private Mutex ThreadUSBRuningStatus = new Mutex();

            static public bool bCDCPlayStatus = false;
            /// <summary>
            /// A non-generic SortedList keeps its keys in order by comparison. Keys must be
            /// mutually comparable, so adding keys of mixed types throws InvalidOperationException.
            /// </summary>
            public SortedList ICMemory = new SortedList();
            /// <summary>
            /// A default DateTime equals DateTime.MinValue, so elapsed-time arithmetic against it
            /// before assignment gives a very large span.
            /// </summary>
            static public DateTime dtPnpTrigerTime = new DateTime();
            static public string ITS_ToolVer = "";
            static public string strICType = "";
            static public string strTestInterface = "", strProtocolVersion ="";
            static public bool boNetworkLink = false;
            /// <summary>
            /// Starts empty. Reading a RemoteInformation key that was never added through the
            /// indexer throws KeyNotFoundException, which TryGetValue avoids.
            /// </summary>
            static public Dictionary<RemoteInformation, string> RemoteInformationString = new Dictionary<RemoteInformation, string>();
            static public bool boConnectStatus = false;
            static public int inIXBENIXDeviceNu = 0;
            static public int inLinkNumber = 0;
            static public Mutex mutAsyncBuf = new Mutex();
            /// <summary>
            /// List&lt;T&gt; does not synchronize its own access, so threads sharing this static
            /// buffer need a lock such as mutAsyncBuf around every add, read and remove.
            /// </summary>
            static public List<byte[]> lsbyAsyncBuf = new List<byte[]>();
            /// <summary>
            /// Starts disabled and stopped, with repeat set to true.
            /// </summary>
            static public stuPlayback Playback_Mode = new stuPlayback(enPlayback.Disable, enPlaybackStatus.Stop, true);
            static public string NowSelectedProtocol = "";

            /// <summary>
            /// The only constructor. It records the slot index and creates this device's USBHID,
            /// and InitMultiDevice calls it once per slot.
            /// </summary>
            public Globe(int inIndex)
            {
                inDev = inIndex;
                HIDHandle = new USBHID();
            }
        }

        /// <summary>
        /// The values run from 0 to 5 in the order given. Code that compares states with &lt; or
        /// &gt; depends on this order.
        /// </summary>
        public enum enDevStatus
        {
            NoDevice = 0,
            HaveDevice,
            Link, //Ready to Write Data in this Status
            Wait,//Wait Dev respond start Programing Firmware 
            Running,
            Finish
        }

        //Remote information
        //"Tool_Name/Tool_Version_Major/Tool_Version_Minor/Tool_Version_Release/Tool_Version_Build/Protocol_Version_Major/Protocol_Version_Minor"
        public enum RemoteInformation
        {
            Tool_Name = 0,
            Tool_Version_Major = 1,
            Tool_Version_Minor = 2,
            Tool_Version_Release = 3,
            Tool_Version_Build = 4,
            Protocol_Version_Major = 5,
            Protocol_Version_Minor = 6,
            Protocol_Version_Release = 7
        }

        /// <summary>
        /// USB_Receive_ACK, NowConnectedMCU and the USB monitor fields exist once per device in
        /// Home_M. The RichTextBox, TrackBar, TextBox and Button members and GUIMode are static and
        /// shared by every device.
        /// </summary>
        public class Home
        {
            public int NowConnectedMCU;
            private Mutex mutUSBDataFlag = new Mutex();
            private bool tmpUSBDataFlag = true;
            /// <summary>
            /// Starts true. Uses the same wait-then-read pattern with this instance's own
            /// mutUSBDataFlag.
            /// </summary>
            public bool USB_Receive_ACK
            {
                get
                {
                    mutUSBDataFlag.WaitOne();
                    mutUSBDataFlag.ReleaseMutex();
                    return tmpUSBDataFlag;
                }
                set
                {
                    mutUSBDataFlag.WaitOne();
                    tmpUSBDataFlag = value;
                    mutUSBDataFlag.ReleaseMutex();
                }
            }
            public bool bUSBMonitor_Opened = false;      //Bool to Chidk USB Monitor Form Exist or Not
            public string LastUnMatchString = "";



            private Mutex mutCheckI2C = new Mutex();

            /// <summary>
            /// These controls are created during Home's type initialization, when a Home static is
            /// first touched, and one set is shared by all devices.
            /// </summary>
            public static RichTextBox m_RiTB_ERR_MSG = new RichTextBox();

            public static RichTextBox m_RiTBMessage = new RichTextBox();
            public static TrackBar m_TrackBarCDCPlay = new TrackBar();
            public static TextBox m_RiTBFrameCDCPlay = new TextBox();
            public static TextBox m_TBMMaxCDCPlay = new TextBox();
            public static TextBox m_TBMMinCDCPlay = new TextBox();
            public static TextBox m_TBMDeltaCDCPlay = new TextBox();
            public static Button m_BTNCDCPlay = new Button();
            
            /// <summary>
            /// Defaults to RDMode (1). OPMode and Multi_OPMode follow as 2 and 3.
            /// </summary>
            public static enMode GUIMode = enMode.RDMode;
            public enum enMode
            {
                RDMode = 0x01,
                OPMode,
                Multi_OPMode
            }


        }

        /// <summary>
        /// Static members hold monitor-wide state such as the color table, screen scaling, labels
        /// and pens. Instance members hold one set of finger and key status. _BasicColor_ maps keys
        /// 0 to 39 to 24-bit RGB integers matching the hex in its comments, for example 204 is
        /// 0x0000CC, and some colors repeat. The values carry no alpha byte, so
        /// Color.FromArgb(value) on its own yields a fully transparent color.
        /// </summary>
        public class Paint
        {
            //Paint Color define
            public static Dictionary<int, int> _BasicColor_ = new Dictionary<int, int>()
            {           //HTML Color Codes
                /*  [00] =*/ {0,10040115 /*993333*/ },
                /*  [01] =*/ {1,3355443  /*333333*/ },
                /*  [02] =*/ {2,10079232 /*99CC00*/ },
                /*  [03] =*/ {3,39372    /*0099CC*/ },
                /*  [04] =*/ {4,10066278 /*999966*/ },
                /*  [05] =*/ {5,3368550  /*336666*/ },
                /*  [06] =*/ {6,16750950 /*FF9966*/ },
                /*  [07] =*/ {7,10053120 /*996600*/ },
                /*  [08] =*/ {8,6710886  /*666666*/ },
                /*  [09] =*/ {9,10066278 /*999966*/ },
                /*  [10] =*/ {10,3394611  /*33CC33*/ },
                /*  [11] =*/ {11,6710988  /*6666CC*/ },
                /*  [12] =*/ {12,13421619 /*CCCC33*/ },
                /*  [13] =*/ {13,16763955 /*FFCC33*/ },
                /*  [14] =*/ {14,10040217 /*993399*/ },
                /*  [15] =*/ {15,13395456 /*CC6600*/ },
                /*  [16] =*/ {16,13408563 /*CC9933*/ },
                /*  [17] =*/ {17,3355494  /*333366*/ },
                /*  [18] =*/ {18,6724044  /*6699CC*/ },
                /*  [19] =*/ {19,3381555  /*339933*/ },
                /*  [20] =*/ {20,6697830  /*663366*/ },
                /*  [21] =*/ {21,13056    /*003300*/ },
                /*  [22] =*/ {22,16724889 /*FF3399*/ },
                /*  [23] =*/ {23,39270    /*009966*/ },
                /*  [24] =*/ {24,6737100  /*66CCCC*/ },
                /*  [25] =*/ {25,10053324 /*9966CC*/ },
                /*  [26] =*/ {26,13421568 /*CCCC00*/ },
                /*  [27] =*/ {27,16750950 /*FF9966*/ },
                /*  [28] =*/ {28,6697881  /*663399*/ },
                /*  [29] =*/ {29,16737894 /*FF6666*/ },
                /*  [30] =*/ {30,26163    /*006633*/ },
                /*  [31] =*/ {31,3355392  /*333300*/ },
                /*  [32] =*/ {32,6697728  /*663300*/ },
                /*  [33] =*/ {33,13421670 /*CCCC66*/ },
                /*  [34] =*/ {34,3368601  /*336699*/ },
                /*  [35] =*/ {35,10040319 /*9933FF*/ },
                /*  [36] =*/ {36,204      /*0000CC*/ },
                /*  [37] =*/ {37,6710784  /*666600*/ },
                /*  [38] =*/ {38,16750848 /*FF9900*/ },
                /*  [39] =*/ {39,10079283 /*99CC33*/ },
            };
            public struct Pressure
            {
                public int Visible;
                public int inDataRange_Max;
                public int inDataRange_Min;
                public int inPenWidth_Max, inPenWidth_Min;
                public double douScale;
            }
            public struct ReportIndex
            {
                public int inContactCount; //Number of Contact Count
                public int inAlgoMode; //Number of AlgoMode
            }
            public enum DataDisplayMode
            {
                ListMode = 0,
                FullScreen = 1,
            }
            public static DataDisplayMode CoordinateDisplayMode = DataDisplayMode.ListMode;


            /// <summary>
            /// A default struct, so every field starts at 0, including douScale, which makes any
            /// value scaled by it 0 until it is set.
            /// </summary>
            public static Pressure stuPressure;
            public static ReportIndex stuReportIndex;

            public enum ScreenList
            {
                // <summary>
                //  Default size. the screen isn fixe. The behavior follows the pre V2.0.0.7 tool.

                //   Note : this mode maybe causes data don't diaplay at the form.

                Keep_aspect_ratio = 0,
                // <summary>
                // Scale out to full Form
                // when user select this mode. the tool auto updata the screen resolution. 
                // Note : this mode doesn't fix display ratio.
                Fill_Form = 1
            }
            /// <summary>
            /// Defaults to Fill_Form rather than the 0-valued Keep_aspect_ratio.
            /// </summary>
            public static ScreenList ScreenShow = ScreenList.Fill_Form;
            /// <summary>
            /// These start at 0. Double division by douScale_Width or douScale_Height yields
            /// Infinity or NaN rather than an exception, so they need real values before use.
            /// </summary>
            public static int infmWidth = 0;
            public static int infmHeight = 0;
            public static double douScale_Width = 0;
            public static double douScale_Height = 0;
            public static bool boTxFREQ = false;
            public static int inClientCount = 0;
            public static int inFigSeverCount = 0;
            /// <summary>
            /// A per-instance default of 10.
            /// </summary>
            public int iMaxTouchPoint = 10;
            public static int inKeySeverCount = 0;
            public static bool bPaintingMonitor_Runing = false;
            public bool bTouchUpCircle = true;
            public static bool bReportMode_En = false; //==false=>IC mode,==true Report

            public int inKeyChange = 0; //for Check Key1 and Key2 status
            public int inMaxKeyPoint; //for Key Max Number
            public struct stuTouchKey
            {
                public bool boRegister; //is register or not
                public bool boTouchStatus;
                public int inPressure;
            }
            /// <summary>
            /// Allocated with one element. Arrays do not grow, so tracking more keys means
            /// assigning larger arrays.
            /// </summary>
            public stuTouchKey[] strKey_New = new stuTouchKey[1];
            public stuTouchKey[] strKey_Old = new stuTouchKey[1];

            public struct FingerStatus
            {
                public bool bTouch;
                public int inPosition_X;
                public int inPosition_Y;
                public int inPressure;
                public bool bDataIn;
            }
            /// <summary>
            /// These static arrays are null until assigned, so indexing them before then throws
            /// NullReferenceException.
            /// </summary>
            public static int[] inFingerColorRBG;
            public static bool[] bolabFingerFlag;
            public static bool boFingerGriFlag = true;
            public static Label[] labFingerLocation;
            public static Label[] labAlgoMode;
            public FingerStatus[] stuFinger_New = new FingerStatus[1];
            public FingerStatus[] stuFinger_Old = new FingerStatus[1];
            public static FingerStatus[] stuFig_Monitor = new FingerStatus[1];
            /// <summary>
            /// One row whose inner array is null until assigned. The same shape applies to
            /// stuKeyBuf and inPressurePen.
            /// </summary>
            public static FingerStatus[][] stuFigBuf = new FingerStatus[1][];

            public static stuTouchKey[] stuKey_Monitor = new stuTouchKey[1];
            public static stuTouchKey[][] stuKeyBuf = new stuTouchKey[1][];

            public int inFlagLocation = 0;
            public int iFingerID = 0;

            public static Color[] coFingerColor;

            /// <summary>
            /// nint is a native-sized integer, 32 or 64 bits depending on the process. It starts
            /// null.
            /// </summary>
            public static nint[] inpPen;
            public static nint[][] inPressurePen = new nint[1][];
            public int[] inChangeFlagItem = new int[1];
            public static string[] strFingerDTRowText = new string[1];
            public static string[] strSystemRowText = new string[1];
            public static bool boRuningStatus = false;
            public static int inReportNub = 0;
            public static int inReportRateCount = 0;
            public static string[] strMonitorPar = new string[1];
            public static int inMonitorParClientCount = 0;
            public static int inMonitorParServerCount = 0;
            public static int inMode = 0;
            public int inTxFREQ = 0;
            public static int inMaxAlgoBits = 8;
        }

        //Sentest
        public class SenTest
        {
            public static int iTestItemCounts = 0;

            public static bool boRuningStatus = false;

            /// <summary>
            /// The values start at 1, so default(enSPECVisible), which an unset _SPEC_ or
            /// LineTestSetting holds, is 0 and matches no named member. Setting_Only (0x03) equals
            /// True | False.
            /// </summary>
            public enum enSPECVisible
            {
                True = 0x01,
                False = 0x02,
                Setting_Only = 0x03
            }

            public enum enSPECFormat
            {
                _Dec = 0,
                _Bin,
                _Hex,
                _Double,
                _String,
                _Bool
            }

            public enum enSPECShowType
            {
                TextBox = 0,
                ComboBox,
                DataTable,
                Button,
                TreeView,
                Checkbox
            }

            //1*10+2==>other function
            //2*10+2==>Self mode Use
            public struct _RawGolden_
            {
                /// <summary>
                /// All four lists are null in a default struct and must be created before Add.
                /// </summary>
                public List<string> Value;  //2
                public List<string> MaxValue;//3
                public List<string> MinValue;//4
                public List<_DefineFunction> _DefineFunc_;
            }

            public enum Benchmark_DataType
            {
                Value = 0,           //2
                MaxValue,           //3
                MinValue,           //4
                Func
            }

            public struct LineTestSetting
            {
                public string Name;
                public string strDefaultValue;//0
                public enSPECFormat ValueFormat;//1
                public enSPECShowType ShowType;//2
                public string strDisplayType;//3

                public enSPECVisible Visible;//4
            }

            /// <summary>
            /// In a default _SPEC_, Visible is 0, which is not an enSPECVisible member, and the
            /// List, DataTable and object fields are null.
            /// </summary>
            public struct _SPEC_
            {
                public string Name; //0
                public double dMax; //0
                public double dMin; //0
                public string strDataFormat;//1
                public string strDataFormatGroupID;//1
                public enSPECFormat Format;
                public enSPECShowType ShowType;
                public enSPECVisible Visible;//4a
                public List<_RawGolden_> lsBenchmark_Value;
                public List<LineTestSetting> lsDrawingSpec;

                public System.Data.DataTable dtValue;
                public object _Object;
            }

            public enum enDefineFunction
            {
                [Description("000001b")]NodeTest_En = 0,
            }
            public struct _DefineFunction
            {
                public bool bNodeTest_En;
            }

            public struct MainSetting
            {
                public string strName; //0
                public string strKey; //0
                public string strDefault;
                public string strValue;
                /// <summary>
                /// Arguments map in order: name, key, default, value.
                /// </summary>
                public MainSetting(string Name, string Key, string Default, string Vaule)
                {
                    this.strName = Name;
                    this.strKey = Key;
                    this.strDefault = Default;
                    this.strValue = Vaule;
                }
            };
            
            public struct TestControl
            {                
                public string TableName;
                public string Testitem_Name;
                public string strParamter;
                
                public bool bTestEnable;
                public Globe.delScriptFunc delFun;
                /// <summary>
                /// The parameter order differs from the field order. strName goes to Testitem_Name
                /// and _TableName goes to TableName, so swapping the first two string arguments
                /// still compiles but swaps the two fields.
                /// </summary>
                public TestControl(string strName, string _TableName, Globe.delScriptFunc delFun, string strParamter, bool boDefEnable)
                {                                        
                    this.delFun = delFun;
                    this.TableName = _TableName;                    
                    this.Testitem_Name = strName;            
                    this.strParamter = strParamter;
                    this.bTestEnable = boDefEnable;
                }
            };

            public List<TestControl> lsTestItemDefine = new List<TestControl>();
            public List<string> TablePageName = new List<string>();

            /// <summary>
            /// Static, so one grid is shared across devices and SenTest instances.
            /// </summary>
            public static DataTable DTS_TestDataGrid = new DataTable();
            public static string strFinalReportPath = "";
            public static string strReportPath = "";
            public static string strProfilePath = "";

            public string strTestItemName = "";
            
            /// <summary>
            /// A default TestStatus has null SPEC, data-table arrays and name arrays, so each needs
            /// allocating before use.
            /// </summary>
            public struct TestStatus
            {
                public bool boEnable;
                public bool boVisible;
                public int inSPEC_Row;
                public string strTestItemName;
                public System.Collections.Generic.List<_SPEC_> SPEC;

                public DataTable[] DT_FramDataArr;
                public DataTable[] DT_ReportArr;

                public int iRowIndex;
                public int iResultCnts;
                public int iFailCnts;
                public string strErrCode;

                //For Report
                public string[] ReportPageName;
                public string[][] RowHeaderName;
                public string Spec_UI_PageName;
            }

            /// <summary>
            /// The values start at 1, so 0 matches no direction.
            /// </summary>
            public enum enLineDirection
            {
                [Description("Left to Right")]LeftToRight=0x01,
                [Description("Top to Bottom")]TopToBottom=0x02,
                [Description("Right to Left")]RightToLeft=0x03,
                [Description("Bottom to Top")]BottomToTop = 0x04
            }


            #region Line test Define

            public enum enPaintingItemGroup
            {
                [Description("Gp 1")] Group1 = 0x01,
                [Description("Gp 2")] Group2 = 0x02,
                [Description("Gp 3")] Group3 = 0x03,
                [Description("Gp 4")] Group4 = 0x04,
                [Description("Gp 5")] Group5 = 0x05,
                [Description("Gp 6")] Group6 = 0x06
            }

            public enum enPattern
            {
                PaintRectangle = 0x01,
                PaintCross = 0x10,
                PaintKey = 0x100
            }


            public struct stuLineSetting
            {
                public int inGroup;
                public int inXCoordinate;
                public int inYCoordinate;
                public int inWidth;
                public int inHeight;
                public int inDirection;
                public int inID;


                /// <summary>
                /// Reads the list positionally: group, X, Y, width, height, direction, ID. A list
                /// with fewer than seven items throws ArgumentOutOfRangeException, and items past
                /// index 6 are ignored.
                /// </summary>
                public stuLineSetting(List<int> lsbuff)
                {
                    this.inGroup = lsbuff[0];
                    this.inXCoordinate = lsbuff[1];
                    this.inYCoordinate = lsbuff[2];
                    this.inWidth = lsbuff[3];
                    this.inHeight = lsbuff[4];
                    this.inDirection = lsbuff[5];
                    this.inID = lsbuff[6];
                }
            }
            public static int inItemRow = 0;
            #endregion

            public List<stuLineSetting> lsLineSetting = new List<stuLineSetting>();
            /// <summary>
            /// Created for each SenTest instance along with it.
            /// </summary>
            public GUI gui = new GUI();
            public class GUI
            {
                public enum ResultTable
                {
                    Enable = 0,
                    TestName = 1,
                    SPEC = 2,
                    Status = 3,
                    Processbar = 4,
                    ReportLink = 5
                }
                public string strTotleReult_ErrCode = "";
            }



            /// <summary>
            /// NA is -1, so it differs from the default value 0, which is OK.
            /// </summary>
            public enum TestResult
            {
                NA = -1,
                OK = 0,
                NG = 1
            }


            public enum _Page_
            {
                FWUpgrade = 0,
                _IC_Information_Verify,
                Short_Test,
                Open_Test,
                Force_Touch_Test,
                _Painting_Test,
                Current_Test
            }
            public enum StopOption
            {
                RemoveDevice=0,
                AddDevice,
                I2CErr
            }

            public enum TriggerMode
            {
                [Description("Button")]Button=0,
                [Description("BarCode")]BarCode,
                [Description("Auto_Mode(GPIO)")]GPIO,
                [Description("Auto_Mode(I2C)")]I2C
            }

            /// <summary>
            /// Values are implicit, from 0 to 6. Each Description carries the text "ITEM_NAME:"
            /// followed by the item label.
            /// </summary>
            public enum TestItemNameDefine
            {
                [Description("ITEM_NAME:FW_Upgrade")]tbUpgrade,
                [Description("ITEM_NAME:IC_Verify")]tbPanel_Info,
                [Description("ITEM_NAME:Short_Test")]tbShortTest,
                [Description("ITEM_NAME:Open_Test")]tbOpenTest,
                [Description("ITEM_NAME:Uniformity_Test")]tbUniformityTest,
                [Description("ITEM_NAME:Drawing_Test")]tbPaintingTest,
                [Description("ITEM_NAME:Current_Test")]tbBridgeCurrent,
            }

            public enum PIDOption
            {
                ConfirmWrite = 0,
                ForceWrite
            }

            /// <summary>
            /// The Description is the bit for each value written in binary, 1 &lt;&lt; value.
            /// ResultFolder = 1 gives 0010b.
            /// </summary>
            public enum ReportFolderRule
            {
                [Description("0001b")]DateFolder = 0,
                [Description("0010b")]ResultFolder = 1
            }

            /// <summary>
            /// Both start at -1, which matches no member of ReportFolderRule or ReportFileRule.
            /// </summary>
            public static int iFolderRuleNumber = -1;
            public static int iReportRuleNumber = -1;
            /// <summary>
            /// Same scheme as ReportFolderRule: Name_Barcode = 2 gives 1 &lt;&lt; 2 = 4, shown as
            /// 000100b.
            /// </summary>
            public enum ReportFileRule
            {
                [Description("000001b")]Name_Time = 0,
                [Description("000010b")]Name_Result = 1,
                [Description("000100b")]Name_Barcode = 2
            }

            public static bool boFWCKPIDName = true;
            public int iFailCounts = 0;
            /// <summary>
            /// Both start at DateTime.MinValue, so dtEndTime - dtStartTime is zero until both are
            /// set.
            /// </summary>
            public System.DateTime dtStartTime = new DateTime();
            public System.DateTime dtEndTime = new DateTime();
            public bool boCancelFlag = false;
            public bool boChangeLableInfor = false;
            public string strBarCodeText = "";
            public string strLableInfor = "";
        }

        /// <summary>
        /// Both flags are static and shared by every device.
        /// </summary>
        public class SenTest_S
        {
            public static bool boRuningStatus = false;
            public static bool bTriggerByBriedge = false;
        }


        public class TPConsole
        {
            public string strErrorMessage = "";
            public string strInforMessage = "";
        }

        //Touch Panel Studio 
        public class TPStudio
        {
            public enum EngineerMode
            {
                _Disable_ = 0,
                _Enable_ = 1
            }

            /// <summary>
            /// NowDeviceFW_Mode starts at UNKNOW_MODE (0xFF).
            /// </summary>
            public enum FW_MODE
            {
                UNKNOW_MODE = 0xFF,
                AP_MODE = 0x5A,
                BL_MODE = 0x55
            }
            public enum DomainState
            {
                Local=0,
                Network
            }
            /// <summary>
            /// None is 0xFF while Local is 0, so default(DominInterface) is Local. That is why
            /// Domin_Selected sets None explicitly.
            /// </summary>
            public enum DominInterface
            {
                None=0xFF,
                Local=0x00,
                Network_C,
                Network_S
            }
            public enum TuningPage
            {
                WriteParaPage = 0,
                AutoTuningPage,
                NoiseFrePage,
                SensorMapping
            }

            public static DominInterface Domin_Selected = DominInterface.None;
            public  static DomainState TP_LinkDomain = DomainState.Local;
            public static FW_MODE NowDeviceFW_Mode = FW_MODE.UNKNOW_MODE;
            /// <summary>
            /// Inside TPStudio, DevStatus names the nested enum below, not GBV.enDevStatus, so this
            /// field starts at Disconnect (1).
            /// </summary>
            public static DevStatus NowDevStatus = DevStatus.Disconnect;
            //--------
            public static TuningPage tuningPage = TuningPage.AutoTuningPage;

            public struct _IC_STATUS_
            {
                public FW_MODE MODE;
                public int CRC;
            }
            public enum DevStatus
            {
                DeviceRemove = 0,
                Disconnect,
                Connected
            }
            /// <summary>
            /// Playback is set apart at 0xFF. The other modes count up from 0.
            /// </summary>
            public enum TouchMode
            {
                NormalMode = 0,
                TestMode,
                DebugMode,
                UpgradeMode,
                Playback=0xFF
            }
            public struct EnableFlag
            {
                public string ControlBox;
                public object obj;
                public bool Visible;
            }

            public static int iNetWorkAck = 0;
        }




        /// <summary>
        /// Member names spell out each report ID in hex. Each Description is text in the form
        /// "I2C:n,HID:m", which a caller has to split on ',' and ':' to get the two numbers, for
        /// example 4096 and 1031 for _0X08.
        /// </summary>
        public enum REPORT_ID
        {
            [Description("I2C:33,HID:0")]
            _0X02 = 0x2,
            [Description("I2C:139,HID:0")]
            _0X03 = 0x03,
            [Description("I2C:1089,HID:0")]
            _0X04 = 0x04,
            [Description("I2C:2177,HID:0")]
            _0X05 = 0x05,
            [Description("I2C:273,HID:0")]
            _0X06 = 0x06,
            [Description("I2C:0,HID:263")]
            _0X07 = 0x07,
            [Description("I2C:4096,HID:1031")]
            _0X08 = 0x08,
            [Description("I2C:0,HID:2055")]
            _0X09 = 0x09,
            [Description("I2C:0,HID:4103")]
            _0X0A = 0x0A,
        }

        //For safe Register on Key, and Finger
        public enum enum_SCREEN_INFO
        {
            /// <summary>
            /// Offsets 0 through 7 alternate Low and High for Xmin, Ymin, Xmax and Ymax, so each
            /// Low member is even and its High member is the next odd offset.
            /// </summary>
            ScreenINF_Xmin_Low = 0x00,
            ScreenINF_Xmin_High = 0x01,
            ScreenINF_Ymin_Low = 0x02,
            ScreenINF_Ymin_High = 0x03,
            ScreenINF_Xmax_Low = 0x04,
            ScreenINF_Xmax_High = 0x05,
            ScreenINF_Ymax_Low = 0x06,
            ScreenINF_Ymax_High = 0x07,
        }

        public class Tuning
        {
            /// <summary>
            /// Static, so one flag covers all devices.
            /// </summary>
            static public bool boRuningStatus = false;

            public struct TuningParameter
            {
                public string strName;
                public int inOffset;
                public int inLen;
                public System.Collections.ArrayList alValue;       //current value.
                public uint inMin, inMax;
                public string strClassify;          //filter tuning variable beloging to serveral function modules
                public string strGroup;              //to group the calassify variable.
                public int inFormat;                //dec/hex/bin display
                public int inShowType;
                public ArrayList inBoxValue;          //To store the value box
                public string strFontColor;
                public bool boShare;                //To identify g_var memory address is shared with Ic memory
                public bool boVisible;
                public string strHint;
                /// <summary>
                /// Stores the given ArrayList references as they are, so alValue and inBoxValue
                /// share their lists with the caller, and later changes on either side are visible
                /// to both.
                /// </summary>
                public TuningParameter(string Name, int offset, int Len, System.Collections.ArrayList Value, uint Min, uint Max,
                    string Classify, string Group, int Format, int ShowType, ArrayList BoxValue, string FontColor, bool Share, bool Visible, string Hint)
                {
                    this.strName = Name;
                    this.inOffset = offset;
                    this.inLen = Len;
                    this.alValue = Value;
                    this.inMin = Min;
                    this.inMax = Max;
                    this.strClassify = Classify;
                    this.strGroup = Group;
                    this.inFormat = Format;
                    this.inShowType = ShowType;
                    this.inBoxValue = BoxValue;
                    this.boShare = Share;
                    this.boVisible = Visible;
                    this.strFontColor = FontColor;
                    this.strHint = Hint;
                }
            }

            /// <summary>
            /// lsTuningVar is null in a default XML_DATA and must be created before items are
            /// added.
            /// </summary>
            public struct XML_DATA
            {
                public string strPageName;
                public int inPageID, inModeID, inStartAddr;

                public List<TuningParameter> lsTuningVar;


            }
            public static List<XML_DATA> lsXML = new List<XML_DATA>();
            public static List<XML_DATA> lsGroup = new List<XML_DATA>();
            public static List<string> lsXMLGroups = new List<string>();
            /// <summary>
            /// A large value type of UInt16 fields. ParameterBuffer is static, so writing
            /// GBV.Tuning.ParameterBuffer.u16NODP = 5 changes the shared value in place, while
            /// copying it into a local and editing the copy does not.
            /// </summary>
            public struct _PARA_RANGE
            {
                public UInt16 u16ReceivedFrom;
                public UInt16 u16SetChannel_Enable;
                public UInt16 u16TX_StartCH;
                public UInt16 u16TX_EndCH;
                public UInt16 u16RX_StartCH;
                public UInt16 u16RX_EndCH;
                public UInt16 u16TX_MaxCh;
                public UInt16 u16RX_MaxCh;
                public UInt16 u16RX_StartCH_RXMaxRange;
                public UInt16 u16RX_EndCH_RXMaxRange;
                public UInt16 u16TX_StartCH_RXMaxRange;
                public UInt16 u16TX_EndCH_RXMaxRange;
                public UInt16 u16RX_StartCH_TXMaxRange;
                public UInt16 u16RX_EndCH_TXMaxRange;
                public UInt16 u16TX_StartCH_TXMaxRange;
                public UInt16 u16TX_EndCH_TXMaxRange;
                public UInt16 u16BK_Enable;
                public UInt16 u16MC_TXPW;
                public UInt16 u16SC_TXPW;
                public UInt16 u16NODP;
                public UInt16 u16MC_Gain_RF;
                public UInt16 u16MC_Gain_RINT;
                public UInt16 u16SC_X_Gain_RF;
                public UInt16 u16SC_X_Gain_RINT;
                public UInt16 u16SC_Y_Gain_RF;
                public UInt16 u16SC_Y_Gain_RINT;
                public UInt16 u16MC_BK_Cnt;
                public UInt16 u16SC_X_BK_Cnt;
                public UInt16 u16SC_Y_BK_Cnt;
                public UInt16 u16MC_TDF_TDB;
                public UInt16 u16SC_TDF;
                public UInt16 u16TDF_TDB_Start;
                public UInt16 u16TDF_TDB_End;
                public UInt16 u16TDF_TDB_Step;
                public UInt16 u16MC_BK_CNT_Start;
                public UInt16 u16MC_BK_CNT_End;
                public UInt16 u16SC_X_BK_CNT_Start;
                public UInt16 u16SC_X_BK_CNT_End;
                public UInt16 u16SC_Y_BK_CNT_Start;
                public UInt16 u16SC_Y_BK_CNT_End;
                public UInt16 u16FrameCnt;
                public UInt16 u16MC_Gain_RF_Initial;
                public UInt16 u16MC_Gain_RINT_Initial;
                public UInt16 u16SC_Gain_RF_Initial;
                public UInt16 u16SC_Gain_RINT_Initial;
                public UInt16 u16Min_DeltaC_Frame_CNT;
                public UInt16 u16SNR_FRAME_CNT;
                public UInt16 u16NODP_Max;
                public UInt16 u16NODP_Min;
                public UInt16 u16MC_TXPW_Start;
                public UInt16 u16MC_TXPW_End;
                public UInt16 u16SC_TXPW_Start;
                public UInt16 u16SC_TXPW_End;
                public UInt16 u16TXPW_STEP;
                public UInt16 u16TDB;
                public double dScanTime;
                public Int32 i32AlgoTime;
                public bool bFindChannel;
                public UInt16 u16MC_GAIN_RANK_START;
                public UInt16 u16MC_GAIN_RANK_END;
                public UInt16 u16SC_GAIN_RANK_START;
                public UInt16 u16SC_GAIN_RANK_END;
            }

            public enum Hide { DISPLAY = 0x00, HIDE = 0x01 };
            /// <summary>
            /// Each value equals the byte count: 8 bits is 1, 16 bits is 2, 32 bits is 4.
            /// </summary>
            public enum Length { TOTAL_8_BITS = 0x01, TOTAL_16_BITS = 0x02, TOTAL_32_BITS = 0x04 };
            public enum Format { HEX = 0x00, DEC = 0x01, BIN = 0x02 };
            public enum ShowType { COMBOBOX = 0x00, TEXTBOX = 0x01 };

            /// <summary>
            /// Static and shared by every device.
            /// </summary>
            public static int inTPLModeNum = 1; //default Mode Num starting 1
            public static string strICName = null;
            public static string strKernel_Version = "";
            public static string strModelName = "";
            public static int inFWSupportModes = 0;//For background FW
            public static int inFWEnabledMode = 0;
            public static int inFWCurrentMode = 0;
            public static bool bFWSupportCRC = false;
            public static string strCoreVersion = null;
            public static bool bDummyDataGen = false;
            public static int inDummyDataAddr = 0;
            public static int inDummyDataLen = 0;
            public static int inDummyData = 0;
            public static string strFW_Version = ""; //to update_var @PropertyObj.fw_version
            public static string strFileName = null;
            public static string strPLTPath = "";
            public static string strXmlPath = "";
            public byte[] inTuningDataOriginal = new byte[1];

            public static _PARA_RANGE ParameterBuffer=new _PARA_RANGE();


            /// <summary>
            /// Uses a UInt32 base type, with values running from 1 to 4.
            /// </summary>
            public enum _AutoTuninUI_ : UInt32
            {
                ProgressMaxSet = 0x1,
                ProgressValueSet,
                MessageSet,
                ShowTuningDatas
            }
        }

        /// <summary>
        /// const values are compiled into every caller, so changing them has no effect on other
        /// assemblies until those are rebuilt.
        /// </summary>
        public static class En_Status
        {
            public const bool _Enable = true;
            public const bool _Disable = false;
        }
    }
}
