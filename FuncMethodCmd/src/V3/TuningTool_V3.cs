/*
 * Moves tuning parameters between the XML entries in LocalVariable.TuningVar and the device, using
 * script commands that m_ScriptCore decodes. vbWriteParameter turns each page's mode entries into
 * byte segments and replaces their trailing bytes with a CRC16 and an 8-bit sum. It hands the
 * result to WriteOneModeTuningData, which sends 16-byte packets and compares each read-back with
 * what was sent; the page is then committed and the device polled. vbReadParameter fetches each
 * page in 16-byte chunks and checks each chunk's sum. UpdateDataToLsXML then decodes the bytes
 * back into alValue[0] of each variable, clamping visible out-of-range values. SwitchTuningMode
 * changes the firmware mode and rereads IC information.
 */
using CommonExt;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ThirdPartyTools;

namespace FuncMethodCmd.V3
{
    /// <summary>
    /// V3 Tool
    /// </summary>
    public class TuningTool_V3 : TuningTool
    {


        public TuningTool_V3(int inIndex, ref GBV _GBV) : base(inIndex, ref _GBV)
        {
            // Caches the device index, the shared GBV, its flow object and LocalVariable, which
            // every method here reads and writes through.
            m_iDev = inIndex;
            m_GBV = _GBV;
            m_FlowClass = _GBV.Globe_Multi.m_Flow;

            LocalVariable = _GBV.Globe_Multi.m_Flow.LocalVariable;
        }
        public override bool bfLoadTPL()
        {
            // The template version is the first four CoreVersion values in uppercase hex joined by
            // dots, so 1, 2, 10, 0 gives 1.2.A.0. It is set before the base load runs.
            LocalVariable.TuningVar.strTuningVersionTPL = string.Join(".", LocalVariable.Var_Multi.DevPanelInfo.CoreVersion.Take(4).Select(x => x.ToString("X")).ToArray());

            return base.bfLoadTPL();
        }

        public override bool vbWriteParameter(ref string errMessage)
        {
            bool boResult = true;

            List<byte> DataBuf = new List<byte>();
            int nowXMLIndex = 0;
            // Engineer and test modes are switched on, followed by a 200 ms pause, before any
            // tuning packets are sent.
            m_GBV.Globe_Multi.m_Method_CMD.SetEngineerMode(Command._SWITCH.En);
            m_GBV.Globe_Multi.m_Method_CMD.SetTestMode(Command._SWITCH.En);
            m_GBV.Globe_Multi.m_Method_CMD.Set_Delay_ms(200);


            Update_lsTuningVar(BufferType.lsXML);
            // Modes per page come from the last entry's inModeID, but the entry index below steps
            // by inFWSupportModes instead, and the three-mode test also reads inFWSupportModes.
            int inPage_Control_Count = LocalVariable.TuningVar.lsXML[LocalVariable.TuningVar.lsXML.Count - 1].inModeID;
            int Tuning_Page = LocalVariable.TuningVar.lsXML.Count / inPage_Control_Count;
            for (int pg = 0; pg < Tuning_Page; pg++)
            {
                DataBuf.Clear();
                // DataBuf gathers every mode of one page. DataBuf_StartAddr marks where the
                // current mode's segment begins, so the CRC and sum cover only that segment.
                int DataBuf_StartAddr = 0;
                for (int mode = 0; mode < inPage_Control_Count; mode++)
                {
                    nowXMLIndex = pg * LocalVariable.TuningVar.inFWSupportModes + mode;
                    if (LocalVariable.TuningVar.lsXML[nowXMLIndex].strPageName != "Setting")
                    {
                        foreach (var item in LocalVariable.TuningVar.lsXML[nowXMLIndex].lsTuningVar)
                        {
                            int _ = 0;
                            _ = item.alValue[0];

                            // Only alValue[0] is sent, little-endian: a 2-byte 0x1234 becomes 34
                            // 12, and a 4-byte value goes low byte first. Other lengths add
                            // nothing.
                            switch (item.inLen)
                            {
                                case 1:
                                    DataBuf.Add((byte)_);
                                    break;
                                case 2:
                                    DataBuf.Add((byte)(_ & 0xFF));
                                    DataBuf.Add((byte)((_ & 0xFF00) >> 8));
                                    break;
                                case 4:
                                    DataBuf.Add((byte)(_ & 0xFF));
                                    DataBuf.Add((byte)((_ & 0xFF00) >> 8));
                                    DataBuf.Add((byte)((_ & 0xFF0000) >> 16));
                                    DataBuf.Add((byte)((_ & 0xFF000000) >> 24));
                                    break;
                            }
                        }

                        {
                            var idxStartCRCData = 0;
                            switch (LocalVariable.TuningVar.bFWSupportCRC)
                            {
                                case true:
                                    {
                                        ushort CRC16_resutl = 0;
                                        // With CRC support, the segment's last three bytes are
                                        // dropped and replaced by the bytes
                                        // ArrayTool.IntToByteArray gives for the CRC16 of the rest
                                        // of the segment. Without it, only the last byte is
                                        // dropped. In both cases the sum byte is appended
                                        // afterwards.
                                        idxStartCRCData = DataBuf.Count - 3;
                                        DataBuf.RemoveRange(idxStartCRCData, 3);
                                        CRC16_resutl = (ushort)MyTool.ReturnCRC16_byRange(DataBuf.ToArray(), (uint)DataBuf_StartAddr, (uint)(DataBuf.Count - DataBuf_StartAddr));

                                        DataBuf.AddRange(ArrayTool.IntToByteArray(CRC16_resutl));

                                        break;
                                    }
                                default:
                                    {
                                        idxStartCRCData = DataBuf.Count - 1;
                                        DataBuf.RemoveRange(idxStartCRCData, 1);
                                    }
                                    break;
                            }
                            int getCount = DataBuf.Count - DataBuf_StartAddr;
                            // The sum byte is the low 8 bits of the segment's bytes, CRC included;
                            // for example, 0xF0 + 0x20 = 0x110 stores 0x10.
                            byte AddValue = (byte)DataBuf.GetRange(DataBuf_StartAddr, getCount).Select(x => (int)x).Sum();
                            // The start mark moves to the sum byte's index before the byte is
                            // added. On a three-mode page it then steps past that byte, so the
                            // next mode's segment starts right after it.
                            DataBuf_StartAddr = DataBuf.Count;
                            DataBuf.Add(AddValue);

                            // On a three-mode page the first two segments are only buffered, and
                            // the whole page is sent when the third mode is reached. A failed
                            // write returns false at once, skipping the commit below.
                            if (LocalVariable.TuningVar.inFWSupportModes == 3 && mode < LocalVariable.TuningVar.inFWSupportModes - 1)
                            {
                                DataBuf_StartAddr++;
                            }
                            else
                            {
                                boResult = WriteOneModeTuningData(pg, DataBuf);
                                if (!boResult)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                // After a page is sent, ROM write is enabled and tuning ends for the page ID minus
                // one of the last entry visited, followed by a 100 ms wait.
                m_GBV.Globe_Multi.m_Method_CMD.Set_ROM_Write_En();
                m_GBV.Globe_Multi.m_Method_CMD.Set_EndTurning((byte)(LocalVariable.TuningVar.lsXML[nowXMLIndex].inPageID - 1));
                m_GBV.Globe_Multi.m_Method_CMD.Set_Delay_ms(100);
                // On the last page with m_bneedtoReEnum set, a fixed 3000 ms wait replaces busy
                // polling. Otherwise, a failed PollingBusy call stops the remaining pages and the
                // method returns false.
                if (m_bneedtoReEnum && pg == Tuning_Page - 1)
                {
                    m_GBV.Globe_Multi.m_Method_CMD.Set_Delay_ms(3000);
                }
                else
                {
                    int inPollingBusyTime = 1000;
                    bool bfPollingCMD = m_FlowClass.PollingBusy(inPollingBusyTime, 10, false);
                    if (!bfPollingCMD)
                    {
                        boResult = false;
                        break;
                    }
                }
            }

            return boResult;
        }

        public override bool vbReadParameter(ref string errmessage)
        {
            bool boResult = true;
            byte[] ReadBuf = new byte[64];
            int iCMD_Inedx = 0;
            int inSkipDataBufIndex = 0;
            int inNowLen = 0;
            // Each read request uses fetch index 4 and length 22; the reply values are mapped to
            // ReadBuf positions 4 to 63.
            int inFetchIndex = 4;
            int inFetchLen = 22;
            Command.TP_CMD_0X6 inTuningType = Command.TP_CMD_0X6.Set_TurningParameter_63;


            string[,] sCom = new string[128, 2];


            // Moves one page at a time, inFWSupportModes entries per step; pages named Setting are
            // skipped.
            for (int iPage = 0; iPage < LocalVariable.TuningVar.lsXML.Count; iPage += LocalVariable.TuningVar.inFWSupportModes)
            {
                if (LocalVariable.TuningVar.lsXML[iPage].strPageName != "Setting")
                {
                    inNowLen = 0;
                    inSkipDataBufIndex = 0;
                    /* 讀出來 */
                    inNowLen += LocalVariable.TuningVar.lsXML[iPage].lsTuningVar.Select(x => x.inLen).Sum();
                    // 因為是Page 所以需要把所有mode 讀出來的data全部加起來才是單一個page的data
                    inNowLen *= LocalVariable.TuningVar.inFWSupportModes;
                    /* 建立存這頁的byte */
                    byte[] DataBuf = new byte[inNowLen];

                    // The page length is the first mode's total inLen times the mode count, so
                    // only the first mode's layout sets the size. The number of chunks is that
                    // length divided by 16, rounded up; for example, 40 bytes need 3 reads.
                    int inLoopTime = (inNowLen % 16) == 0 ? (inNowLen / 16) : (1 + (inNowLen / 16));

                    for (int Index = 0; Index < inLoopTime; Index++)
                    {

                        sCom[iCMD_Inedx, 0] = CMD_Type.Send.ToString();
                        // The send command carries the page ID minus one and the chunk index, so
                        // each request names one 16-byte slice of the page.
                        sCom[iCMD_Inedx, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03,
                            (int)Head_0XA.IC_0xA3,
                            inFetchIndex,
                            inFetchLen,
                            inTuningType,
                            3,
                            (byte)(LocalVariable.TuningVar.lsXML[iPage].inPageID - 1),
                            (byte)Index);
                        iCMD_Inedx++;

                        string strKeyWord = PacketSz.PacketSz_4096_.ToString();
                        // Requests 60 values, stored under the keyword plus 0 to 59 and mapped to
                        // positions 4 to 63. vbDecode runs both queued commands, and ClearBuff
                        // resets the command table and index for the next chunk.
                        var req = Enumerable.Range(0, 60).Select(x => string.Format("{0}{1},{2}", strKeyWord, x, x + 4)).ToList();
                        sCom[iCMD_Inedx, 0] = CMD_Type.GetBuffer.ToString();
                        sCom[iCMD_Inedx, 1] = m_GBV.Globe_Multi.m_Method_CMD.ReturnDataFormat(2, inTuningType,
                            inFetchLen) + string.Join(":", req.ToArray());
                        iCMD_Inedx++;

                        boResult = m_GBV.Globe_Multi.m_ScriptCore.vbDecode(iCMD_Inedx, sCom);

                        MyTool.ClearBuff(ref iCMD_Inedx, ref sCom);

                        if (!boResult)
                        {
                            errmessage = "Decode Error!\n";
                            break;
                        }


                        for (int i = 0; i < 60; i++)
                        {
                            ReadBuf[(4 + i)] = LocalVariable.Var_Multi.GetVal(string.Format("{0}{1}", strKeyWord, i));
                        }

                        // Bytes 7 to 22 hold the 16 data bytes. The low byte of their sum must
                        // equal byte 23, or reading stops with a checksum error.
                        var CkRange = ReadBuf.Skip(7).Take(16);
                        long sum = CkRange.Select(x => (long)x).Sum() & 0xFF;


                        if (ReadBuf[23] != sum)
                        {
                            errmessage = "Read CheckSum Error!\n";
                            boResult = false;
                            break;
                        }
                        // Copies the chunk into DataBuf and stops once it is full, so surplus
                        // bytes in the last chunk are dropped.
                        foreach (var item in CkRange)
                        {
                            DataBuf[inSkipDataBufIndex++] = item;
                            if (inSkipDataBufIndex == DataBuf.Count())
                                break;
                        }
                    }
                    if (!boResult)
                        break;
                    /* 把讀回來的data 更新到xml */
                    UpdateDataToLsXML(iPage, DataBuf);
                }//if
            }

            // Runs even after a failed read; pages finished before the failure have already been
            // written back by UpdateDataToLsXML.
            Update_lsTuningVar(BufferType.lsGroup);

            return boResult;
        }
        /// <summary>
        /// 更新讀取Tuning數值到DataSet
        /// </summary>
        /// <param name="iPage"></param>
        /// <param name="OnePageData"></param>
        private void UpdateDataToLsXML(int iPage, byte[] OnePageData)
        {
            // Walks every mode entry of the page in order and takes each variable's inLen bytes
            // from the running offset iTemp. The byte order must therefore follow the XML order
            // that vbWriteParameter used when building the page.
            uint iTempReadOutData = 0;
            int iTemp = 0;
            bool bShowRange = false;
            for (int i = 0; i < LocalVariable.TuningVar.inFWSupportModes; i++)
            {
                for (int j = 0; j < LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar.Count; j++)
                {
                    int iLen = LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].inLen;
                    iTempReadOutData = (uint)ArrayTool.ArrayToInt(OnePageData.ToList().GetRange(iTemp, iLen).Select(x => (int)x).ToArray(), false);
                    iTemp += iLen;

                    // Out-of-range values are clamped to the bound they cross, but only for
                    // visible variables; hidden ones keep the raw value. Only the first violation
                    // in a call shows a message box, while each one is logged in red when the text
                    // event is set.
                    if (iTempReadOutData > LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].inMax || iTempReadOutData < LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].inMin)
                    {
                        if ((LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].boVisible == true))
                        {
                            string strTempShow = string.Format("\"{0}\".\"{1}\" = {2} in the invalid range, The value replaces by default value!\n",
                               LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].strGroup, LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].strName, iTempReadOutData);
                            if (bShowRange == false)
                            {
                                MessageBox.Show(strTempShow, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                bShowRange = true;
                            }
                            if (eventFunc_UpdateRichTextBox != null)
                                eventFunc_UpdateRichTextBox(strTempShow, Color.Red);
                            if (iTempReadOutData > LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].inMax)
                            {
                                iTempReadOutData = (uint)LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].inMax;
                            }
                            else if (iTempReadOutData < LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].inMin)
                            {
                                iTempReadOutData = (uint)LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].inMin;
                            }
                        }
                    }
                    // Stores the possibly clamped value in alValue[0], the same element
                    // vbWriteParameter sends.
                    LocalVariable.TuningVar.lsXML[iPage + i].lsTuningVar[j].alValue[0] = (int)iTempReadOutData;
                }
            }




        }


        /// <summary>
        /// 將tuning data寫入fw
        /// </summary>
        /// <param name="iNowPage"></param>
        /// <param name="TuningData"></param>
        /// <returns></returns>
        private bool WriteOneModeTuningData(int iNowPage, List<byte> TuningData)
        {
            byte inChooseMode = 1;
            bool boResult = true;
            // Number of 16-byte packets, rounded up; 40 bytes give packets of 16, 16 and 8.
            int iFPBS = (TuningData.Count % 16) == 0 ? TuningData.Count / 16 : 1 + TuningData.Count / 16;
            int TuningData_StartAddr = 0;
            int CMD_index = 0;
            string[,] CMD = new string[128, 2];
            for (int k = 0; k < iFPBS; k++)
            {
                /* 如果長度超過16 則只送16， 直到不滿16送實際長度*/
                int inWriteLen = k < iFPBS - 1 ? 16 : TuningData.Count - (k * 16);
                CMD[CMD_index, 0] = CMD_Type.Send.ToString();
                int inHead = 21;
                int inOption = (int)inWriteLen + 4;
                int inCmd = 99;

                // Packet header values are mode 1, the page index and the packet index. The
                // payload is zero-padded to 16 bytes, and its checksum is the low byte of its sum,
                // which the padding leaves unchanged.
                int[] Arr4 = new int[3] { inChooseMode, iNowPage, k };
                var bodyBuf = TuningData.GetRange(TuningData_StartAddr, inWriteLen).Select(x => (int)x).ToList();
                int bufLen = bodyBuf.Count;
                while (bodyBuf.Count != 16)
                {
                    bodyBuf.Add(0);
                }

                CMD[CMD_index, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                    REPORT_ID._0X03, Head_0XA.IC_0xA3, inHead, inOption, inCmd,
                    Arr4,
                    bodyBuf.ToArray(), ",", bodyBuf.Sum() & 0xFF);
                TuningData_StartAddr += inWriteLen;
                CMD_index++;
                //------------------------------------------ 回讀確認
                string strKeyWord = PacketSz.PacketSz_4096_.ToString();

                // Read-back maps 19 values to positions 4 to 22. Only positions 7 and up are
                // compared with the padded body, up to index bufLen, and any mismatch returns
                // false at once.
                var req = Enumerable.Range(0, 19).Select(x => string.Format("{0}{1},{2}", strKeyWord, x, x + 4)).ToArray();
                CMD[CMD_index, 0] = CMD_Type.GetBuffer.ToString();
                CMD[CMD_index, 1] = m_GBV.Globe_Multi.m_Method_CMD.ReturnDataFormat(2, inCmd, inOption) +
                    string.Join(":", req) + ";";
                CMD_index++;
                boResult = m_GBV.Globe_Multi.m_ScriptCore.vbDecode(CMD_index, CMD);


                MyTool.ClearBuff(ref CMD_index, ref CMD);

                int idx = 0;
                foreach (var item in req)
                {
                    int _ = int.Parse(item.Split(',')[1]);
                    if (_ >= 7)
                    {
                        int nowRead = LocalVariable.Var_Multi.GetVal(item.Split(',')[0]);

                        if (idx > bufLen)
                            break;

                        if (bodyBuf[idx] != nowRead)
                        {
                            return false;
                        }
                        idx++;
                    }
                }

            }

            // Reached only when every comparison matched, and returns the result of the last
            // vbDecode call.
            return boResult;
        }


        public override bool SwitchTuningMode(byte mode)
        {
            bool bfResult = true;
            // Asking for the current mode only logs a green note and returns true without
            // contacting the device.
            if (LocalVariable.TuningVar.inFWCurrentModeNumber == mode)
            {
                string strMsg = string.Format("Already in mode {0}!\n", mode);
                if (eventFunc_UpdateRichTextBox != null)
                    eventFunc_UpdateRichTextBox(strMsg, Color.Green);
            }
            else
            {
                // After a successful switch the IC information is read again; if that fails,
                // sCustomer is shown in a message box and false is returned.
                bfResult &= m_GBV.Globe_Multi.m_Flow.Set_FW_TuningMode(mode);

                if (bfResult)
                {
                    string sModule = ""; string sCustomer = "";
                    bfResult &= m_GBV.Globe_Multi._DeviceMain.Get_IC_Information(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, false, ref sModule, ref sCustomer);
                    if (!bfResult)
                    {
                        MessageBox.Show(sCustomer);
                    }
                }
            }
            return bfResult;
        }
    }



}
