using System;
using System.IO;
using System.Windows.Forms;
using TalvaVan;

using ThirdPartyTools;
using System.Collections.Specialized;
using LogAnalysisTool_Lib;
using CommonExt;
using FuncMethodCmd;
using Sunny.UI;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        /// <summary>
        /// Runs the whole check-and-reload sequence on the UI thread for the device at
        /// m_iSelectedDev. The result reaches the user only through the final success or error
        /// notifier, chosen by whether strErr is empty when the method ends.
        /// </summary>
        void m_btPanelInfoLoad_Click(object sender, EventArgs e)
        {
            // The profile's protocol string is later required to equal the main status string the
            // device reports. strErr gathers every localized failure message and decides both the
            // update dialog and the final notifier.
            string strProtocolVersionReal = ProfileProtocolVersion(), strMainStatus = "", strPanelMCUID = "", strErr = "";
            string strICInfo = "";
            Version verFWVersionReal = new Version();
            bool bChange = false;
            bool bPID = false;
            string strDevPID = string.Empty;

            // Reused as scratch text for each localized message before it is appended to strErr.
            string strProtolCompare = "";
            string strICTypeForCompare = "";
            string msgFinish = "";
            if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                strProtolCompare = Properties.Resources.ProcessingTip_En;
            else
                strProtolCompare = Properties.Resources.ProcessingTip_Cn;
            // Every path that returns normally reaches HideWaitForm near the end of the method.
            MyUIPage.ShowWaitForm(strProtolCompare);

            string strFW_HexVersion;
            // On failure, the whole check and reload branch below is skipped, so only the
            // device-status message reaches the final notifier and no update dialog is offered.
            if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ReloadNowDeviceStatus(out strMainStatus, out strFW_HexVersion, out strPanelMCUID, ref strErr) == false)
            {
                // A zero version marks that no firmware version could be read.
                verFWVersionReal = new Version(0, 0, 0);

                if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                    strProtolCompare = Properties.Resources.DeviceStatusErr_EN;
                else
                    strProtolCompare = Properties.Resources.DeviceStatusErr_CN;
                strErr += strProtolCompare;
            }
            else
            {
                // This firmware version is what later gets stored as INI_ProtocolVersion on the
                // reload path.
                verFWVersionReal = StringTool.HexStringToVer(strFW_HexVersion);

                // The first check in the chain: a protocol mismatch stops all later checks,
                // because they sit in the else branches.
                if (strProtocolVersionReal != strMainStatus)
                {
                    if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                        strProtolCompare = Properties.Resources.ProtocolErr_EN;
                    else
                        strProtolCompare = Properties.Resources.ProtocolErr_CN;
                    strErr += strProtolCompare;
                }
                else if (Wifi_Var.useWifi && (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType != UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.TestInterface))
                {
                    if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                        strProtolCompare = Properties.Resources.ProtocolErr_EN;
                    else
                        strProtolCompare = Properties.Resources.ProtocolErr_CN;
                    // Appends the profile's interface name so the user can see which side differs.
                    strProtolCompare += String.Format("profile: {0} !\n", UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.TestInterface);
                    strErr += strProtolCompare;
                }
                else
                {
                    // Protocol Ver_7 devices are switched to test mode just around the IC
                    // information read and set back to normal mode right after it.
                    if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.Ver_7)
                        UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.TestMode, Command._SWITCH.Dis);
                    UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._DeviceMain.Get_IC_Information(UI_GBV.mDev[m_iSelectedDev].LocalVariable.FW_Upgrade_DevStatus.Master_Mode, false, ref strICInfo, ref strErr);
                    if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.Ver_7)
                        UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);

                    // Slots 0, 1 and 2 hold X channels, Y channels and key count from the
                    // profile's Panel_Info section. TryParse stores 0 when a value is missing or
                    // not numeric.
                    int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.XChannel.ToString()), out m_Channel_List[0]);
                    int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.YChannel.ToString()), out m_Channel_List[1]);
                    int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.KeyAmount.ToString()), out m_Channel_List[2]);

                    // Any difference between the profile's counts and the device's panel info, for
                    // example profile X=40 against device iAA_X=42, ends the chain with a channel
                    // error.
                    if ((UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.iAA_X != m_Channel_List[0])
                        || (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.iAA_Y != m_Channel_List[1])
                        || (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts != m_Channel_List[2]))
                    {
                        if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                            strProtolCompare = Properties.Resources.ChannelErr_EN;
                        else
                            strProtolCompare = Properties.Resources.ChannelErr_CN;
                        strErr += strProtolCompare;
                    }
                    else
                    {
                        // Starts true so that a panel with zero keys passes without reading the
                        // profile file.
                        bool bKeyRawDataExist = true;
                        if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts != 0)
                        {
                            // Re-reads the profile file's section names to see whether key
                            // uniformity raw data has been written for a panel that has keys.
                            INI_Tool TmpIni = new INI_Tool(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                            StringCollection msTemp = new StringCollection();
                            TmpIni.ReadAllSections(ref msTemp);

                            bKeyRawDataExist = (msTemp.IndexOf("Uniformity_KeyRawData") != -1);
                        }

                        // A missing key raw-data section is reported with the same channel error
                        // text as a count mismatch.
                        if (bKeyRawDataExist == false)
                        {
                            if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                                strProtolCompare = Properties.Resources.ChannelErr_EN;
                            else
                                strProtolCompare = Properties.Resources.ChannelErr_CN;
                            strErr += strProtolCompare;
                        }
                        else
                        {
                            strICTypeForCompare = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("IC_Verify", enIC_VERIFY.IC_Type.ToString());
                            // string.Equals compares ordinally and case-sensitively, so the
                            // profile IC type must match the device MCU ID exactly.
                            if (!string.Equals(strICTypeForCompare, strPanelMCUID))
                            {
                                if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                                    strProtolCompare = Properties.Resources.MCUErr_EN;
                                else
                                    strProtolCompare = Properties.Resources.MCUErr_CN;
                                strErr += strProtolCompare;
                            }
                            else
                            {
                                // The profile's System/ProfileVersion must equal the version
                                // string this application expects.
                                string strProfile_Version = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(enMainMethod.System.ToString(), "ProfileVersion");
                                if (strProfile_Version != CommonExt.VersionInfo.ProfileVersion.ToString())
                                {
                                    if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                                        strProtolCompare = Properties.Resources.ProfileErr_EN;
                                    else
                                        strProtolCompare = Properties.Resources.ProfileErr_CN;
                                    strErr += strProtolCompare;
                                }
                                else
                                {
                                    // The initial array is only a placeholder, because the out
                                    // parameter of Get_ProtocolVersion replaces it.
                                    byte[] bProtocalData = new byte[] { 0x00 };
                                    Version VER = new Version(0, 0, 0);
                                    // When the read succeeds, the first three bytes become major,
                                    // minor and build. Otherwise 0.0.0 is passed on to the HID
                                    // info request.
                                    if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Method_CMD.Get_ProtocolVersion(out bProtocalData))
                                    {
                                        VER = new Version(bProtocalData[0], bProtocalData[1], bProtocalData[2]);
                                    }
                                    UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Method_CMD.Get_HID_Info(FW_MODE.AP_MODE, VER, out bProtocalData);
                                    // The PID that the profile's main settings expect, compared as
                                    // text with the device PID built below.
                                    string strPr = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.lsMainSetting.Find(x => x.strKey == "PID").strValue;

                                    // Stays true when no PID could be read, for example HID over
                                    // I2C with no HID info returned, so the pen checks still run
                                    // in that case.
                                    bool bPIDMatch = true;
                                    if (bProtocalData != null)
                                    {
                                        bPID = true;
                                        // Builds the PID little-endian from the first two bytes.
                                        // For example, [0]=0x2F and [1]=0x23 give 0x232F and
                                        // "232F". The inner ToString already yields four hex
                                        // digits; the outer format only adds the "0x" prefix, so
                                        // strDevPID is "0x232F".
                                        strDevPID = String.Format("0x{0:X04}", (bProtocalData[1] << 8 | bProtocalData[0]).ToString("X4"));

                                        if (strDevPID != strPr)
                                        {
                                            if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                                                strProtolCompare = Properties.Resources.PIDErr_EN;
                                            else
                                                strProtolCompare = Properties.Resources.PIDErr_CN;
                                            strErr += strProtolCompare;
                                            bPIDMatch = false;
                                        }
                                    }
                                    else
                                    {
                                        // Without HID info, the PID comes from the USB enumeration
                                        // record, except for HID over I2C devices, which skip the
                                        // PID check entirely.
                                        if (!StaticVar.lsMain_USBDevInfo[m_iSelectedDev].bIsHID_Over_I2C)
                                        {
                                            // Formats the enumerated PID as upper-case hex padded
                                            // to four digits, so it compares with the same
                                            // 0x-prefixed text as the HID path.
                                            strDevPID = String.Format("0x{0:X04}", StaticVar.lsMain_USBDevInfo[m_iSelectedDev].usPID);
                                            if (strDevPID != strPr)
                                            {
                                                if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                                                    strProtolCompare = Properties.Resources.PIDErr_EN;
                                                else
                                                    strProtolCompare = Properties.Resources.PIDErr_CN;
                                                strErr += strProtolCompare;
                                                bPIDMatch = false;
                                            }
                                        }
                                    }

                                    // Pen handling runs only once the PID agrees, or could not be
                                    // read.
                                    if (bPIDMatch)
                                    {
                                        // pen setting
                                        if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.SupportPenType == Pen_CDC_Format.enPenType.None)
                                        {
                                            // Clearing Parent removes the pen tab from the tab
                                            // control, and assigning tabControl_Painting puts it
                                            // back, so the tab follows the device's pen support.
                                            tabPage_Pen.Parent = null;
                                        }
                                        else
                                            tabPage_Pen.Parent = tabControl_Painting;

                                        // The profile's pen type is compared with the enum name of
                                        // the device's supported pen type. Devices without pen
                                        // support skip this check.
                                        if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None)
                                        {
                                            string strPenType = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(enMainMethod.Panel_Info.ToString(), enPanel_Info.PenType.ToString());
                                            if (strPenType != UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.SupportPenType.ToString())
                                            {
                                                if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                                                    strProtolCompare = Properties.Resources.PenTypeErr_EN;
                                                else
                                                    strProtolCompare = Properties.Resources.PenTypeErr_CN;
                                                strErr += strProtolCompare;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Becomes true only when all four AA and screen maxima in the profile match the
                // painting form's panel values.
                bool bCheckAdjChannel = false;
                // Any collected error offers to update the profile from the device instead of
                // stopping at once.
                if (string.IsNullOrEmpty(strErr) == false)
                {
                    strProtolCompare = "";
                    string strNoteRemind = "", strNoteContent = "";
                    if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                    {
                        strProtolCompare = Properties.Resources.UpdateProfile_EN;
                        strNoteRemind = Properties.Resources.UpdateProfileWarning_EN;
                        strNoteContent = "Note!!!";
                    }
                    else
                    {
                        strProtolCompare = Properties.Resources.UpdateProfile_CN;
                        strNoteRemind = Properties.Resources.UpdateProfileWarning_CN;
                        strNoteContent = "注意!!!";
                    }

                    // The resource text uses "/n" as a line-break marker, and it is turned into
                    // real newlines before display.
                    strProtolCompare = strProtolCompare.Replace("/n", "\n");
                    // Accepting sets bChange, which later forces profile regeneration even if the
                    // panel sizes match.
                    bChange = MyUIPage.ShowAskDialog(strNoteContent, strErr + strProtolCompare, UIStyle.Orange, true);
                    if (bChange)
                    {
                        // Uniformity data is written to the profile with the device MCU ID for
                        // every protocol except Ver_7.
                        if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType != enPROTOCOL.Ver_7)
                            m_LATool.Write_V3_Uniformity_toProfile(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, strPanelMCUID);

                        // The second dialog decides whether adjusted data is kept: OK keeps it,
                        // and any other result discards it when the block layout is rebuilt.
                        DialogResult _DialogResult = FormShowAskDialog.ShowAskDialog(this, strNoteContent, strNoteRemind, UIStyle.LayuiRed, true);
                        if (_DialogResult == DialogResult.OK)
                            m_bKeepAdjustedData = true;
                        else
                            m_bKeepAdjustedData = false;

                        // Clearing the errors after acceptance is what lets the reload block below
                        // run. If the user declines, the errors stay and end up in the final
                        // notifier.
                        strErr = string.Empty;
                    }
                }

                // Reached directly when every check passed, or after the user accepted the update.
                if (string.IsNullOrEmpty(strErr))
                {
                    // The form stays disabled during reload and is re-enabled after the whole
                    // branch, whatever the outcome.
                    this.Enabled = false;
                    // The protocol is reset to the status string the device reported.
                    if (UI_GBV.fmITS_Tool.ResetProtocol(m_iSelectedDev, strMainStatus))
                    {
                        // Bridge-type interfaces get their bridge settings re-applied with the
                        // configured power-on delay before monitoring restarts.
                        if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.EXTEND_ITS_BRIDGE)
                        {
                            UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.BridgeSettingInit_API(StaticVar.bridgeSetting.m_bridge_var.iPower_On_DelayTime);
                        }
                        // Read monitoring is stopped and reopened, followed by a 300 ms pause,
                        // before the device mode is queried.
                        UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.g_StopReadMonitor(100);
                        UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.g_OpenReadMonitor();
                        MyTool.Delay_ms(300);
                        // A device not in AP mode gets its resource message appended instead of
                        // having panel data reloaded. strPanelMCUID is reused here only as scratch
                        // text.
                        if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._DeviceMain.CheckDevMode_API(FW_MODE.AP_MODE) == false)
                        {
                            if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                                strPanelMCUID = Properties.Resources.DevBLMode_EN;
                            else
                                strPanelMCUID = Properties.Resources.DevBLMode_CN;
                            strErr += strPanelMCUID;
                        }
                        else
                        {
                            // Repeats the PID read from the checks so that UpdatePanelInfoGrid
                            // receives both the PID text and whether it came from HID info.
                            Version VER = new Version(0, 0, 0);
                            byte[] bProtocalData = new byte[] { 0x00 };
                            if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Method_CMD.Get_ProtocolVersion(out bProtocalData))
                            {
                                VER = new Version(bProtocalData[0], bProtocalData[1], bProtocalData[2]);
                            }
                            UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Method_CMD.Get_HID_Info(FW_MODE.AP_MODE, VER, out bProtocalData);

                            if (bProtocalData != null)
                            {
                                // bPID marks that the PID came from HID info bytes, not from USB
                                // enumeration.
                                bPID = true;
                                strDevPID = String.Format("0x{0:X04}", (bProtocalData[1] << 8 | bProtocalData[0]).ToString("X4"));
                            }
                            else
                            {
                                if (!StaticVar.lsMain_USBDevInfo[m_iSelectedDev].bIsHID_Over_I2C)
                                {
                                    strDevPID = String.Format("0x{0:X04}", StaticVar.lsMain_USBDevInfo[m_iSelectedDev].usPID);
                                }
                            }

                            //Clear Old Test Results //for clean when profile sector write fail
                            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ResetAllTestContains(enReadFrom.File);

                            // Stores the firmware version read at the start into
                            // INI_ProtocolVersion when it differs.
                            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.INI_ProtocolVersion != verFWVersionReal)
                            {
                                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.INI_ProtocolVersion = verFWVersionReal;
                            }
                            // Writes a console diagnostic of the device MCU value.
                            System.Console.WriteLine("DevPanelInfo.MCU = {0}", UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.MCU);
                            // TestInterface is taken from the device before vfProtocolInit, so
                            // initialisation runs against the interface actually connected.
                            UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.TestInterface = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType;
                            UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.vfProtocolInit();

                            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.Ver_7)
                                UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.TestMode, Command._SWITCH.Dis);
                            // The same Ver_7 test-mode bracket as in the checks, now feeding the
                            // reloaded IC information.
                            UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._DeviceMain.Get_IC_Information(UI_GBV.mDev[m_iSelectedDev].LocalVariable.FW_Upgrade_DevStatus.Master_Mode, false, ref strICInfo, ref strErr);
                            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.Ver_7)
                                UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);

                            // Protocol info and device panel info are applied before the counts
                            // are read back, so the values below reflect settings after those
                            // calls.
                            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.UpdateProtocolInfo();
                            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Set_PanelInfo_Var(enReadFrom.FromDevice);

                            int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.XChannel.ToString()), out m_Channel_List[0]);
                            int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.YChannel.ToString()), out m_Channel_List[1]);
                            int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.KeyAmount.ToString()), out m_Channel_List[2]);

                            // Slots 0 to 3 hold AA X max, AA Y max, screen X max and screen Y max
                            // from the profile, each 0 if unparsable.
                            int[] m_Info_List = new int[4];
                            int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.AAXmax.ToString()), out m_Info_List[0]);
                            int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.AAYmax.ToString()), out m_Info_List[1]);
                            int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.ScreenInfo_Xmax.ToString()), out m_Info_List[2]);
                            int.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", enPanel_Info.ScreenInfo_Ymax.ToString()), out m_Info_List[3]);
                            bCheckAdjChannel = true;
                            // Each comparison is ANDed in, so one differing value, for example AA
                            // X max 2048 against painting 1920, makes the result false.
                            bCheckAdjChannel &= UI_GBV.fm_SensorTest_Painting.m_SensorTestPaint_GBV.Panel_Var.inAAXmax == m_Info_List[0];
                            bCheckAdjChannel &= UI_GBV.fm_SensorTest_Painting.m_SensorTestPaint_GBV.Panel_Var.inAAYmax == m_Info_List[1];
                            bCheckAdjChannel &= UI_GBV.fm_SensorTest_Painting.m_SensorTestPaint_GBV.Panel_Var.inScreenInfoXmax == m_Info_List[2];
                            bCheckAdjChannel &= UI_GBV.fm_SensorTest_Painting.m_SensorTestPaint_GBV.Panel_Var.inScreenInfoYmax == m_Info_List[3];

                            // A size mismatch with the painting form forces regeneration even when
                            // no error dialog was shown.
                            if (bCheckAdjChannel == false)
                            {
                                bChange = true;
                            }

                            // Check Can Keep Abjusted Data
                            if ((UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.FactoryTestStationC)
                                && (m_LATool.Is_ChannelSz_Same(m_Channel_List[0], m_Channel_List[1]) == false))
                            {
                                m_bKeepAdjustedData = false;
                                bChange = true;
                            }

                            // Leaves Ver_7 devices in normal mode before the grid is refreshed.
                            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.Ver_7)
                                UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);

                            // Refreshes the panel info grid with the device PID text and the flag
                            // showing whether HID info supplied it.
                            UpdatePanelInfoGrid(bPID, strDevPID);

                            // Starts true so that a run without changes still goes on to the
                            // auto-generation step.
                            bool bLibInitOK = true;
                            if (bChange)
                            {
                                // Marks the profile settings as changed for the selected device.
                                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;
                                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.FactoryTestStationC)
                                {
                                    // Rebuilds the block layout from the new X and Y channel
                                    // counts outside station C, keeping adjusted data only if
                                    // m_bKeepAdjustedData is still true.
                                    m_LATool.BlockLayout_Init(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, m_Channel_List[0], m_Channel_List[1], m_bKeepAdjustedData);
                                }

                                // The profile is written first, and the generators below then add
                                // node, line, micro-open, default path, GPIO, frequency and
                                // charge-curve sections to that same file.
                                vfWriteProfile(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

                                GenerateAllNodeData(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                                GenerateLineSetting(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

                                GenerateMicroOpenTest(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

                                // Write Default value
                                Judge_FW_FilePath(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                                Judge_GPIO_Test(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

                                WriteDefaultFrequency();
                                WriteDefaultChargeCurve();

                                // A failed library init overwrites strErr with its own message,
                                // shows it at once, and blocks the auto-generation step. The same
                                // text is shown again by the final error notifier.
                                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.FactoryTestStationC)
                                    if (!m_LATool.Lib_Init(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, out strErr))
                                    {
                                        MyUIPage.ShowErrorNotifier(strErr, false, 3000);
                                        bLibInitOK = false;
                                    }
                            }

                            if (bLibInitOK)
                            {
                                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.GenVal_fromIni(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.WriteAutoGenItem(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

                                // CDC data to Profile
                                CDC_To_Profile();

                                //Clear Old Test Results //for clean when profile sector write fail
                                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ResetAllTestContains(enReadFrom.File);
                                // The running copy of the profile is taken only after the old test
                                // results are cleared.
                                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.CopyRunningProfile(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

                                // Expects a selected tree node whose text matches the Description
                                // of a TestItemNameDefine value, so the spec panel can be redrawn
                                // for it.
                                TestItemNameDefine _item = ThirdPartyTools.EnumTool.GetValueFromDescription<TestItemNameDefine>(treeView_MainSettings.SelectedNode.Text);
                                ShowSpecOnUI(_item);

                                // Rebuilds the settings tree from IniResource.DataInfo after the
                                // profile rewrite.
                                Initial_treeView(IniResource.DataInfo);

                                string strContents = System.IO.File.ReadAllText(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                                // Collapses every run of two or more blank lines (CRLF lines
                                // holding only space characters) into one CRLF. For example,
                                // "a\r\n\r\n\r\nb" becomes "a\r\n\r\nb", so the regeneration steps
                                // leave at most one empty line in a row.
                                string tempFile = System.Text.RegularExpressions.Regex.Replace(strContents, @"(^\p{Zs}*\r\n){2,}", "\r\n", System.Text.RegularExpressions.RegexOptions.Multiline);
                                File.WriteAllText(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, tempFile);
                            }
                        }
                    }
                }
            }
            // Undoes the disable and the wait form on every path, including the early
            // device-status failure.
            this.Enabled = true;
            MyUIPage.HideWaitForm();

            if (StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                msgFinish = Properties.Resources.LoadPanelFinish_EN;
            else
                msgFinish = Properties.Resources.LoadPanelFinish_CN;
            // An empty strErr shows the localized finish message for 2000 ms. Any remaining error
            // text is shown for 3000 ms instead.
            if (string.IsNullOrEmpty(strErr))
                MyUIPage.ShowSuccessNotifier(msgFinish, false, 2000);
            else
                MyUIPage.ShowErrorNotifier(strErr, false, 3000);
        }
    }
}
