/*
 * Runs an automatic channel scan on a multi-die touch device. AutoScanChannel first reads the
 * device's original range and its maximum channel counts. GetChannelRange turns those counts into
 * Rx/Tx range buffers, and SetChannelRange_Flow writes each range to the device, optionally
 * fetching open data through GetOpen_Data. StarttoScan then runs the Rx or Tx scan for each range
 * and die, and the hits are gathered into an 8-byte result. Every path that has written a range
 * puts the original range back before CDC_Stop ends the run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using CommonExt;

using static CommonExt.StaticVar;
using static CommonExt.V6_CDC_MODE_Define;

namespace FuncMethodCmd.V6
{
    /// <summary>
    /// V6 variant of AutoScanCh that shares the flow object's LocalVariable state for panel info,
    /// protocol version and messaging.
    /// </summary>
    public class AutoScanCh_V6 : AutoScanCh
    {
        /// <summary>
        /// Caches the flow object, the GBV and the flow's LocalVariable so later calls reach the
        /// same shared state directly.
        /// </summary>
        public AutoScanCh_V6(int inIndex, ref GBV _GBV)
            : base(inIndex, ref _GBV)
        {
            m_FlowClass = _GBV.Globe_Multi.m_Flow;
            m_GBV = _GBV;
            LocalVariable = _GBV.Globe_Multi.m_Flow.LocalVariable;
        }
        #region Get Open
        /// <summary>
        /// Builds the CDC container list and selects the entry at the Open_OverlayStruct index as
        /// the current V6 selection. It then initialises the tool from the INI and runs one local
        /// CDC pass with both CDC flags off. The running flag is set and the force-stop flag
        /// cleared before the pass. The pass's own success value is returned, and any error text it
        /// writes is dropped here.
        /// </summary>
        private Boolean GetOpen_Data(ThirdPartyTools.INI_Tool INI)
        {
            object _OverLay_Struct = new List<CDC_Contain>();
            m_GBV.Globe_Multi._CDCTool_.CDC_Contain_Init(ref _OverLay_Struct);
            LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC = ((List<CDC_Contain>)_OverLay_Struct)[ThirdPartyTools.EnumTool.GetEnumIndex(CDC_Type_Mutual.Open_OverlayStruct)];

            m_GBV.Globe_Multi._CDCTool_.CDCTool_Init(INI);
            LocalVariable.VarCDCTool_Multi.bRunningStatus = true;
            LocalVariable.Var_Multi.bForceStopCDC = false;
            string ErrorMessages = "";
            bool isCDC1 = false, isCDC2 = false;
            return m_GBV.Globe_Multi._CDCTool_.CDC_MainEntry_Local(ref ErrorMessages, isCDC1, isCDC2);
        }
        /// <summary>
        /// Mode 1 asks for iDieNum*4 bytes, which is 8 for two dies. Mode 2 asks for three bytes,
        /// which AutoScanChannel reads as Rx maximum, Tx maximum and total. On failure a line is
        /// appended to Message.
        /// </summary>
        Boolean GetChannelNum(bool is_get_ori, out byte[] Data, ref string Message)
        {
            int CtrlModeType = 0, RetSize = 0;
            if (is_get_ori)
            {
                CtrlModeType = 1;
                RetSize = LocalVariable.Var_Multi.DevPanelInfo.iDieNum * 4;
            }
            else
            {
                CtrlModeType = 2;
                RetSize = 3;
            }
            var bSucc = m_FlowClass.GetScanChInfo(CtrlModeType, RetSize, out Data);
            if (!bSucc)
            {
                Message += "Failed to GetScanChInfo()\n";
            }
            return bSucc;
        }

        /// <summary>
        /// Replaces outbuf with a new buffer of start/end pairs; AutoScanChannel logs bytes 2-3 as
        /// the Rx range and bytes 0-1 as the Tx range. max_ch_val is the 3-byte mode-2 reply.
        /// </summary>
        void GetChannelRange(ref byte[] outbuf, byte[] max_ch_val, Boolean get_rx)
        {
            // Before AP_603, a nonzero third byte is subtracted from the side not being scanned.
            // With Rx 40, Tx 30 and 10, the Rx pass gets Tx 0~19, Rx 0~39, and the Tx pass gets Tx
            // 0~29, Rx 0~29.
            if (LocalVariable.Var_Multi.Protocol_VerNum < Ver.AP_603)
            {
                if (max_ch_val[2] != 0)
                {
                    if (get_rx)
                    {
                        outbuf = new byte[] { (byte)0, (byte)(max_ch_val[1] - max_ch_val[2] - 1), (byte)0, (byte)(max_ch_val[0] - 1) };
                    }
                    else
                    {
                        outbuf = new byte[] { (byte)0, (byte)(max_ch_val[1] - 1), (byte)0, (byte)(max_ch_val[0] - max_ch_val[2] - 1) };
                    }
                }
                else
                {
                    // With a zero third byte, both halves of an 8-byte buffer hold the full
                    // ranges, so get_rx has no effect.
                    outbuf = new byte[] { (byte)0, (byte)(max_ch_val[1] - 1), (byte)0, (byte)(max_ch_val[0] - 1), (byte)0, (byte)(max_ch_val[1] - 1), (byte)0, (byte)(max_ch_val[0] - 1) };
                }
            }
            else if (LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_603)
            {
                // From AP_603, when Rx plus Tx fits in the total, the full ranges serve both
                // passes. Otherwise the other side gets what the total leaves: Rx 40, Tx 30 and
                // total 60 give Tx 0~19, Rx 0~39 for the Rx pass and Tx 0~29, Rx 0~29 for the Tx
                // pass.
                if (max_ch_val[0] + max_ch_val[1] <= max_ch_val[2])
                {
                    outbuf = new byte[] { (byte)0, (byte)(max_ch_val[1] - 1), (byte)0, (byte)(max_ch_val[0] - 1), (byte)0, (byte)(max_ch_val[1] - 1), (byte)0, (byte)(max_ch_val[0] - 1) };
                    return;
                }
                if (get_rx)
                {
                    outbuf = new byte[] { (byte)0, (byte)(max_ch_val[2] - max_ch_val[0] - 1), (byte)0, (byte)(max_ch_val[0] - 1) };
                }
                else
                {
                    outbuf = new byte[] { (byte)0, (byte)(max_ch_val[1] - 1), (byte)0, (byte)(max_ch_val[2] - max_ch_val[1] - 1) };
                }
            }
        }

        /// <summary>
        /// Applies trx_buf as the scan range in a fixed order: suspend, wait 100 ms, send the
        /// range, reread IC information in master mode, return to normal mode, then wait 2 s before
        /// any data is taken. The first failing step appends its message and returns false, leaving
        /// the device in whatever mode it had reached.
        /// </summary>
        Boolean SetChannelRange_Flow(ThirdPartyTools.INI_Tool INI, byte[] trx_buf, ref string strErrorMSG, Boolean wannaData)
        {
            var strMessages = "";

            // 1./ Set the channel RX/TX range. 
            var Succ = m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.SuspendMode, Command._SWITCH.Dis);
            if (!Succ)
            {
                strErrorMSG += "Failed to SetTouchMode(SuspendMode)\r\n";
                goto __END_ERR;
            }
            MyTool.Delay_ms(100);
            // The length sent comes from the die count, not from trx_buf.Length: one die gives 6
            // and two dies give 10.
            var buf_length = LocalVariable.Var_Multi.DevPanelInfo.iDieNum * 4 + 2;

            // 2./ Packet and Set the AA coordinate for scan channel application
            Succ = m_FlowClass.SetScanChInfo(trx_buf, buf_length);
            if (!Succ)
            {
                strErrorMSG += "Failed to SetScanChInfo().\r\n";
                goto __END_ERR;
            }

            Succ = m_GBV.Globe_Multi._DeviceMain.Get_IC_Information(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, false, ref strMessages, ref strErrorMSG);
            if (!Succ)
            {
                strErrorMSG += "Failed to Get_IC_Information().\r\n";
                goto __END_ERR;
            }

            Succ = m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);
            if (!Succ)
            {
                strErrorMSG += "Failed to SetTouchMode(NormalMode).\r\n";
                goto __END_ERR;
            }

            MyTool.Delay_ms(2000);
            // Range changes made for scanning ask for open data, while the final restore passes
            // false and skips it.
            if (wannaData)
            {
                var bSucc1 = GetOpen_Data(INI);
                if (!bSucc1)
                {
                    strErrorMSG += "Failed to GetOpen_Data().\r\n";
                    goto __END_ERR;
                }
            }
            return true;
        __END_ERR:
            return false;
        }

        /// <summary>
        /// Dispatches to ScanRX or ScanTX with the same buffers and adds a direction-specific line
        /// to the error text when the scan fails.
        /// </summary>
        Boolean StarttoScan(Boolean is_RX, byte[] trx_buf, ref byte[] channel_ret, ref string strErrorMSG)
        {
            Boolean Succ = false;
            if (is_RX)
            {
                Succ = ScanRX(trx_buf, ref channel_ret, ref strErrorMSG);
            }
            else
            {

                Succ = ScanTX(trx_buf, ref channel_ret, ref strErrorMSG);
            }
            if (!Succ)
            {
                if (is_RX)
                {
                    strErrorMSG += "Failed to Scan Rx.\r\n";
                }
                else
                {
                    strErrorMSG += "Failed to Scan Tx.\r\n";
                }
            }
            return Succ;
        }

        /// <summary>
        /// In the result, bytes 0-1 and 2-3 come from the first Tx and Rx scans, and bytes 4-5 and
        /// 6-7 hold the second-die Tx and Rx hits as offsets. Single-die devices leave bytes 4-7 at
        /// zero.
        /// </summary>
        public override bool AutoScanChannel(ThirdPartyTools.INI_Tool INI, out byte[] channel_ret)
        {
            Boolean Succ = true;
            string ErrorMSG = "";
            channel_ret = new byte[8];
            Array.Clear(channel_ret, 0, channel_ret.Length);

            Succ = m_GBV.Globe_Multi._DeviceMain.SetTouchMode_API(TouchMode.SuspendMode, Command._SWITCH.Dis);
            if (!Succ)
            {
                ErrorMSG = "Failed to set sunpend mode.\r\n";
                goto __END_ERR;
            }
            MyTool.Delay_ms(100);
            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Get original range\r\n");
            byte[] get_max_ch;
            // Failures before any range is written jump straight to __END_ERR and skip the
            // restore.
            Succ = GetChannelNum(true, out get_max_ch, ref ErrorMSG);
            if (!Succ)
            {
                goto __END_ERR;
            }

            // Copy of the original range reply, written back at __END_ERR_Reset; get_max_ch is
            // then reused for the 3-byte maximum reply.
            byte[] use_max_ch = (byte[])get_max_ch.Clone();
            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Get maximum range\r\n");
            Succ = GetChannelNum(false, out get_max_ch, ref ErrorMSG);
            if (!Succ)
            {
                goto __END_ERR;
            }
            int max_ch = get_max_ch[0], max_tx = get_max_ch[1], max_all = get_max_ch[2];
            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, string.Format("MCU:{0}\n", LocalVariable.Var_Multi.DevPanelInfo.MCU));
            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, string.Format("Rx_max_ch:{0} Tx_max_ch={1} Total_ch={2}\n====================\n", max_ch, max_tx, max_all));

            byte[] trx_buf = new byte[8];

            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Get Rx range\r\n");
            GetChannelRange(ref trx_buf, get_max_ch, true);

            // Lengths of the two ranges in the Rx-pass buffer, used later to turn second-die hits
            // into offsets. With {0,19,0,39} they are 20 and 40.
            int Die0_max_Rx = 0, Die1_max_Rx = 0;
            if (LocalVariable.Var_Multi.DevPanelInfo.iDieNum >= 2)
            {
                Die0_max_Rx = trx_buf[1] - trx_buf[0] + 1;
                Die1_max_Rx = trx_buf[3] - trx_buf[2] + 1;
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Set channel range and get open data\r\n");
            string strW;
            strW = string.Format("Rx range:{0}~{1} Tx range:{2}~{3}\n", trx_buf[2], trx_buf[3], trx_buf[0], trx_buf[1]);
            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, strW);

            // Once this call is made, every failure goes to __END_ERR_Reset so the original range
            // is restored.
            Succ = SetChannelRange_Flow(INI, trx_buf, ref ErrorMSG, true);
            if (!Succ)
            {
                goto __END_ERR_Reset;
            }
            byte[] ret_buf = new byte[4];

            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Scan Rx Die0\n");
            Succ = StarttoScan(true, trx_buf, ref ret_buf, ref ErrorMSG);
            if (!Succ)
            {
                goto __END_ERR_Reset;
            }

            channel_ret[2] = ret_buf[2];
            channel_ret[3] = ret_buf[3];

            if (LocalVariable.Var_Multi.DevPanelInfo.iDieNum >= 2)
            {
                // Scan Rx Die1 max
                LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Scan RX Die1\n");
                // Moves each range to start just past the first range's end and run to the
                // active-area edge. For example, {0,19,0,39} with iAA_Y 40 and iAA_X 80 becomes
                // {20,39,40,79}. Only the first four bytes change.
                trx_buf[0] = (byte)(trx_buf[1] + 1);
                trx_buf[1] = (byte)(LocalVariable.Var_Multi.DevPanelInfo.iAA_Y - 1);
                trx_buf[2] = (byte)(trx_buf[3] + 1);
                trx_buf[3] = (byte)(LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1);
                Succ = StarttoScan(true, trx_buf, ref ret_buf, ref ErrorMSG);
                if (!Succ)
                {
                    goto __END_ERR_Reset;
                }
                // Subtracting the first Rx range length makes hits relative to the second range's
                // start when the first range begins at 0; a hit at 45 with length 40 becomes 5.
                channel_ret[6] = (byte)(ret_buf[2] - Die1_max_Rx);
                channel_ret[7] = (byte)(ret_buf[3] - Die1_max_Rx);

                LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Get TX range\n");
                GetChannelRange(ref trx_buf, get_max_ch, false);

                // The range is rewritten only when Rx plus Tx exceeds the total. Otherwise the Tx
                // scan runs on the range written before the Rx scans.
                if ((max_ch + max_tx) > max_all)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Set channel range and get open data\r\n");
                    strW = string.Format("Rx range:{0}~{1} Tx range:{2}~{3}\n", trx_buf[2], trx_buf[3], trx_buf[0], trx_buf[1]);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, strW);
                    Succ = SetChannelRange_Flow(INI, trx_buf, ref ErrorMSG, true);
                    if (!Succ)
                    {
                        goto __END_ERR_Reset;
                    }
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Scan Tx Die0\n");
                // When GetChannelRange produced an 8-byte buffer, the Tx pass takes its range
                // from the second half of it.
                if (trx_buf.Length >= 8)
                {
                    trx_buf[0] = trx_buf[4];
                    trx_buf[1] = trx_buf[5];
                    trx_buf[2] = trx_buf[6];
                    trx_buf[3] = trx_buf[7];
                }
                Succ = StarttoScan(false, trx_buf, ref ret_buf, ref ErrorMSG);
                if (!Succ)
                {
                    goto __END_ERR_Reset;
                }

                channel_ret[0] = ret_buf[0];
                channel_ret[1] = ret_buf[1];

                // Scan Tx Die1 max
                LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Scan Tx Die1\n");
                trx_buf[0] = (byte)(trx_buf[1] + 1);
                trx_buf[1] = (byte)(LocalVariable.Var_Multi.DevPanelInfo.iAA_Y - 1);
                trx_buf[2] = (byte)(trx_buf[3] + 1);
                trx_buf[3] = (byte)(LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1);
                Succ = StarttoScan(false, trx_buf, ref ret_buf, ref ErrorMSG);
                if (!Succ)
                {
                    goto __END_ERR_Reset;
                }

                // Second-die Tx hits are offset by the first range length of the Rx-pass buffer,
                // mirroring the Rx offsets above.
                channel_ret[4] = (byte)(ret_buf[0] - Die0_max_Rx);
                channel_ret[5] = (byte)(ret_buf[1] - Die0_max_Rx);

                Succ = true;
            }
            else
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Get Tx range\n");
                GetChannelRange(ref trx_buf, get_max_ch, false);

                if ((max_ch + max_tx) > max_all)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Set channel range and get open data\n");
                    strW = string.Format("Rx range:{0}~{1} Tx range:{2}~{3}\n", trx_buf[2], trx_buf[3], trx_buf[0], trx_buf[1]);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, strW);
                    Succ = SetChannelRange_Flow(INI, trx_buf, ref ErrorMSG, true);
                    if (!Succ)
                    {
                        goto __END_ERR_Reset;
                    }
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "Scan Tx Die0\n");
                Succ = StarttoScan(false, trx_buf, ref ret_buf, ref ErrorMSG);
                if (!Succ)
                {
                    goto __END_ERR_Reset;
                }

                channel_ret[0] = ret_buf[0];
                channel_ret[1] = ret_buf[1];
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, "====================\nRestore the original channel range\n");
            // One more Rx scan runs on the current trx_buf, and its result becomes Succ before the
            // restore is combined with it.
            Succ = StarttoScan(true, trx_buf, ref ret_buf, ref ErrorMSG);

        // The compound &= evaluates the restore even when Succ is already false. As a result,
        // every failure after the first range write still writes the original range back, without
        // fetching open data.
        __END_ERR_Reset:
            Succ &= SetChannelRange_Flow(INI, use_max_ch, ref ErrorMSG, false);

        __END_ERR:
            if (!Succ)
            {
                // ErrorMSG holds every failure line appended along the way and is shown once, and
                // only on failure.
                LocalVariable.Var_Multi.MultiDev_SendMSG(AutoScanFormHandle, enWM_MSG.enShow_Window, (IntPtr)1, ErrorMSG);
            }
            // CDC_Stop runs on every exit, including failures before any range change.
            m_GBV.Globe_Multi._CDCTool_.CDC_Stop();
            return Succ;
        }
        #endregion Get Open
    }
}
