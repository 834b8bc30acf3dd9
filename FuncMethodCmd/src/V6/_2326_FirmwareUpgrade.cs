/*
 * Runs a device-specific local firmware upgrade in stages. The master upgrade runs first. If it
 * succeeds, main-form redraw is held while IC CRCs are read into DevInfo[1] and the slave upgrade
 * runs. A GPIO IC stage follows only when bDualIC_M2_Exist is set. One boolean carries each
 * stage's result into the next, and into the final firmware-version refresh and result message.
 * Code writes for the Master object go to StartProgramCode_Slave. That method sets slave ID 0xC3,
 * sends the block's address range, then waits on an interrupt (TYPE_C bridge) or an ack.
 */
using CommonExt;
using FuncMethodCmd.CommandFlow;
using System;
using System.Linq;

namespace FuncMethodCmd.V6
{
    /// <summary>
    /// 2326_ E
    /// </summary>
    public class _2326_FirmwareUpgrade : FirmwareUpgrade_V6
    {
        /// <summary>
        /// Device index, used to look up this device's USB entry in lsMain_USBDevInfo and passed as
        /// the window-message parameter.
        /// </summary>
        private int m_iDev = -1;
        public _2326_FirmwareUpgrade(int inIndex, FlowClass _FlowClass)
            : base(inIndex, _FlowClass)
        {
            m_iDev = inIndex;
            return;
        }

        /// <summary>
        /// Slave Local Upgrade
        /// </summary>
        protected override bool LocalUpgrade(bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            //
            // 1.1. Master_LocalUpgrade
            //
            string strOut = "";
            // This flag is reused for the slave and GPIO stages, so a later stage runs only if
            // every earlier one returned true.
            bool bMasterDone = Master_LocalUpgrade(bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);

            //
            // 1.2. Slave_LocalUpgrade
            // 
            if (bMasterDone == true)
            {
                //
                // Holding Redrawing Main Form Info
                //               
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_DisconnectHID_REDRAW, (IntPtr)m_iDev, IntPtr.Zero);
                #region -- ConnectHID_UI_Update --

                // Switches touch mode before reading CRCs and panel info from the IC.
                m_FlowClass.SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);

                LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes.Clear();
                // The list is replaced with the freshly read CRC16 values, which slot 1 of DevInfo
                // holds for the slave stage.
                LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = Read_IC_All_CRC16(ref strmessage);

                m_FlowClass.Update_PanelInfo(ref strOut);

                //
                // Slave Local Upgrade
                //
                bMasterDone = Slave_LocalUpgrade(ref strmessage, bForceUpgrade);

                //
                // Holding Redrawing Main Form Info
                //
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_DisconnectHID_REDRAW, (IntPtr)m_iDev, StaticVar.MainFormHandle);
                #endregion
            }

            //
            // 1.3. GPIO IC Local Upgrade
            //
            if (bMasterDone == true && LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist)
            {
                // Overwrites the slave result, so this stage's outcome decides the final return
                // value.
                bMasterDone = GPIOIC_LocalUpgrade(ref strmessage, bForceUpgrade);
            }

            if (bMasterDone == true)
            {
                // The result is sent to the upgrade form only on overall success.
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.WM_MULTIDEV_FWUPGRADE, (IntPtr)7, (IntPtr)4);
                if (LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.FinalTest)
                    m_FlowClass.SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);
            }

            //
            // Skip SetTouchMode, Redraw Main Form
            //
            if (LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME == false)
            {
                // Skipped when bI2C_NACK_ERROR_RETURN_HOME is true, so the version and panel
                // refresh happen only without that flag.
                m_FlowClass.SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);
                string strVersion = "";
                m_FlowClass.Updata_FirmwareVersion(ref strOut, ref strVersion);
                // ToArray copies the current firmware version into DevInfo[1].FW_Ver rather than
                // sharing the list.
                LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver = LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.ToArray();

                m_FlowClass.Update_PanelInfo(ref strOut);

                if (LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.FinalTest)
                    m_FlowClass.SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);
            }

            //
            // Confirm Slave Local Upgrade
            //
            if (bFW_CheckOnly == true)
            {
                // In check-only mode the text reports a CRC match instead of an upgrade result.
                strmessage += (bMasterDone == true ? "\r\nCRC OK!!" : "\r\nCRC different!!");
            }
            else
            {
                strmessage += (bMasterDone == true ? "\rUpgrade Done!! \n" : "\rUpgrade Fail!! \n");
            }

            return bMasterDone;
        }

        #region -- LocalUpgrade Sub-Function --
        /// <summary>
        /// Slave Start Code Block Program Code
        /// </summary>
        protected override bool WrtieCodeData(CommonExt.DevObject obj, int iCodeBlock, ref string strmessage)
        {
            var bRes = true;
            // A TYPE_C interface selects the bridge path, which waits on the interrupt line
            // instead of on an ack.
            var bUSB_Is_Bridge = StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.TYPE_C;
            if (obj == DevObject.Both)
            {
                // Both is handled by the base class, which adds a failure line when that write
                // fails.
                bRes = base.WrtieCodeData(obj, iCodeBlock, ref strmessage);

                if (!bRes)
                {
                    strmessage += string.Format("[{0}] Program Code Failure!\n", obj.ToString());
                }
            }
            else if (obj == DevObject.Master)
            {
                // Master is routed to the slave programming sequence. Any other DevObject value
                // leaves bRes true without writing.
                bRes = StartProgramCode_Slave(bUSB_Is_Bridge, iCodeBlock, ref strmessage);
            }

            return bRes;
        }

        /// <summary>
        /// Slave Start Code Block Program Code
        /// </summary>
        private bool StartProgramCode_Slave(bool bIsBridge, int iCodeBlock, ref string strmessage)
        {
            if (bIsBridge == true)
            {
                // Turns off bridge ack mode and clears INT so the upgrade interrupt can be
                // detected. Both are restored after the wait.
                m_FlowClass.SetBridge_AckMode_API(false);
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Clear);
            }
            //
            // 2. Set Slave ID : 0xC3
            //
            if (!m_FlowClass.Set_SlaveID(StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType, 0xC3, ref strmessage))
            {
                return false;
            }

            //
            // 3. Wait Interrupt/Ack
            //
            if (bIsBridge == true)
            {
                // Listening must be armed before Set_EnabledAP sends the command, so the response
                // is not missed.
                m_FlowClass.Start_ListenInterrupt_API(enInt_InDataType.byUpgradeHIDType);
            }
            else
            {
                m_FlowClass.SetWaitAckFlag();
            }
            uint U32StartAddr = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].StartAddress;
            uint U32EndAddr = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].HexRealData_EndAddress;

            // Sends the three low bytes of each address least significant first. For example,
            // start 0x012345 and end 0x01FFFF give "452301:FFFF01".
            string strCommand = string.Format("{0:X2}{1:X2}{2:X2}:{3:X2}{4:X2}{5:X2}",
                U32StartAddr & 0xFF, (U32StartAddr & 0xFF00) >> 8, (U32StartAddr & 0xFF0000) >> 16,
                U32EndAddr & 0xFF, (U32EndAddr & 0xFF00) >> 8, (U32EndAddr & 0xFF0000) >> 16);

            m_FlowClass.Set_EnabledAP(strCommand);

            int iTimeout = 30000;
            // The wait allows up to 30000 ms. The bridge call takes the timeout by reference.
            bool bRes = bIsBridge ? m_FlowClass.Wait_INT_Even(ref iTimeout, true) : m_FlowClass.WaitAck(iTimeout, ref strmessage);
            if (!bRes)
            {
                iTimeout = 100;
                // If no interrupt or ack arrives, a short busy poll lasting 100 ms can still
                // report success.
                bRes = m_FlowClass.PollingBusy(iTimeout, 10, false);
                if (!bRes)
                {
                    strmessage += string.Format("PollingBusy Timeout, {0}ms\r\n", iTimeout);
                }
            }

            if (bIsBridge == true)
            {
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Set);
                m_FlowClass.SetBridge_AckMode_API(true);
            }
            return bRes;
        }
        #endregion
    }
}
