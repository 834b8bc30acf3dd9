/*
 * Reads noise-frequency data from a touch device over several interface types and provides the
 * interrupt, ACK and busy-state wait helpers that those reads use. Commands are queued either as
 * rows of a string table (CMD_Type name, formatted command) or as a list of steps, and are run
 * through m_MethodClass.SrciptAction. The decode mode in
 * LocalVariable.VarThread_Multi.Data_Decode_Type is switched before each run and set back to
 * FREQUENCY_OFFSET afterwards. The V6 readers loop chunk by chunk until a running byte index
 * reaches the total size. Flags in LocalVariable.Var_Multi (interrupt, ACK, force-stop, NACK, I2C
 * error) link the senders to the wait helpers and to bridge setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CommonExt;
using ThirdPartyTools;  //USB
using CyveNex;


namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        //Noise Freq.V7
        public bool GetNoiseFreData()
        {
            // Only the DEV_I2CHID branch assigns bResult from the script run, so the HID SPI/I2C
            // and USB bridge paths return true whatever the device answers.
            bool bResult = true;
            int id = 0;
            // Each row holds a CMD_Type name in column 0 and the formatted command in column 1,
            // and id counts the filled rows. Every chunk below adds two rows, so the Sine item
            // count must stay small enough for all rows to fit in 1024.
            string[,] cmdFormat = new string[1024, 2];

            var lstSendCmdFlow = new List<KeyValuePair<CMD_Type, object>>();

            // size is the number of Sine items still to request, and it shrinks as each chunk is
            // queued.
            int size = LocalVariable.NoiseFrqVar.Sine._params.iTotalCount;
            // The starting value 60 is the request length used unchanged on the DEV_I2CHID and
            // USB_BRIDGE paths. The HID SPI/I2C path recomputes it per chunk.
            int i = 60;
            Command.TP_CMD_0XE Type = Command.TP_CMD_0XE.Set_NoiseFreq_E4;

            DEV_INTERFACE_TYPE deviceType = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType;
            switch (deviceType)
            {
                case DEV_INTERFACE_TYPE.DEV_HID_SPI:
                case DEV_INTERFACE_TYPE.DEV_HID_I2C:
                    // Each request length is capped at 32 and includes 2 extra units, so one chunk
                    // covers up to 30 items. For example, a size of 70 gives i = 32 (size becomes
                    // 40), then 32 (size becomes 10), then 12 (size becomes 0), which makes three
                    // read/ACK row pairs.
                    i = (size + 2 > 32) ? 32 : size + 2;

                    //0xA3 0x01
                    cmdFormat[id, 0] = CMD_Type.Read.ToString(); //send cmd
                    // The first request passes 0x01 in this argument, and every request in the
                    // loop below passes 0x00.
                    cmdFormat[id, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                        REPORT_ID._0X03, Head_0XA.IC_0xA3,
                        0x01, i, Type);
                    id++;

                    cmdFormat[id, 0] = CMD_Type.InterruptIn.ToString(); //check ACK
                    cmdFormat[id, 1] = m_MethodClass.ReturnDataFormat(2,
                        Type, i, "ADDR_Y", "ADDR_X", "STARTBYTE");
                    id++;
                    size -= i - 2;

                    while (size > 0)
                    {
                        i = (size + 2 > 32) ? 32 : size + 2;

                        //0xA3 0x00
                        cmdFormat[id, 0] = CMD_Type.Read.ToString(); //send cmd
                        cmdFormat[id, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                            REPORT_ID._0X03, Head_0XA.IC_0xA3,
                            0x00, i, Type);
                        id++;

                        cmdFormat[id, 0] = CMD_Type.InterruptIn.ToString(); //check ACK
                        cmdFormat[id, 1] = m_MethodClass.ReturnDataFormat(2,
                            Type, i, "ADDR_Y", "ADDR_X", "STARTBYTE");
                        id++;
                        size -= i - 2;
                    }

                    // The data list is emptied and raw-data decoding is selected before the script
                    // runs. FREQUENCY_OFFSET is restored only after SrciptAction returns, so the
                    // whole run is decoded as raw data.
                    LocalVariable.NoiseFrqVar.lsNoiseFrqData.Clear();
                    LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DATA_DecodeRawData;
                    m_MethodClass.SrciptAction(id, cmdFormat);
                    MyTool.ClearBuff(ref id, ref cmdFormat);
                    LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.FREQUENCY_OFFSET;
                    break;
                // Listening for interrupts starts before the command list is built and run, so the
                // ACK interrupt of step 1 can be caught.
                case DEV_INTERFACE_TYPE.DEV_I2CHID:

                    //0xA3 0x01
                    Start_ListenInterrupt_API(enInt_InDataType.AutoMode);

                    // This path passes the raw command byte 0xE4 instead of the enum and keeps i
                    // at 60.
                    lstSendCmdFlow.Add(new KeyValuePair<CMD_Type, object>(CMD_Type.WT_ListenDataIn_STR,
                        LocalVariable.Var_Multi.SendCMD_Format(
                        REPORT_ID._0X03, Head_0XA.IC_0xA3,
                        0x01, i, 0xE4)));                        //Step 0 Send CMD (USB)

                    lstSendCmdFlow.Add(new KeyValuePair<CMD_Type, object>(CMD_Type.WaitINT_Even_STR,
                        "3000"));                        //Step 1 Check ACK Int, timeout (ms)

                    LocalVariable.NoiseFrqVar.lsNoiseFrqData.Clear();
                    // The all-received flag is reset so that this run starts with no data marked
                    // as complete.
                    LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved = false;
                    bResult = m_MethodClass.SrciptAction(ref lstSendCmdFlow); //Run Command
                    // Listening is stopped after the run whatever SrciptAction returned.
                    m_MethodClass.Stop_ListenInterrupt();
                    break;
                case DEV_INTERFACE_TYPE.USB_BRIDGE:
                    Get_NoiseFreqData(i);
                    break;
            }
            // There is no default case, so any other device type sends nothing and returns true.
            return bResult;
        }
        //------------------------------


        //Noise Freq.(Ack +STR.) V6
        public bool GetNoiseFreData_V6()
        {
            // The total byte count is the sum of five item counts times two bytes per item. For
            // example, counts 100, 50, 20, 10 and 10 give (190) * 2 = 380 bytes.
            int testDataAllLength = (LocalVariable.NoiseFrqVar.Sine._params.iTotalCount + LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount + LocalVariable.NoiseFrqVar.Self._params.iTotalCount + LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount + LocalVariable.NoiseFrqVar.Dump2._params.iTotalCount) * 2;

            // MaxPacketSize is the number of bytes the firmware delivers per chunk, and it is the
            // step used to advance the receive index below.
            int MaxPacketSize = (int)LocalVariable.iFW_PrePacketSize;

            int iI2CPacketSize = 0;
            KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> I2CHIDbuffTag;
            if (isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType)) //I2C
            {
                // This picks the first report tag whose buffer is larger than one chunk.
                // Enumerable.First throws InvalidOperationException when no tag qualifies.
                I2CHIDbuffTag = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => MaxPacketSize < x.Value.I2C_Buff_Size);
                iI2CPacketSize = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag[I2CHIDbuffTag.Key].I2C_Buff_Size;
            }
            else
            {
                I2CHIDbuffTag = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => MaxPacketSize < x.Value.HID_Buff_Size);
                iI2CPacketSize = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag[I2CHIDbuffTag.Key].HID_Buff_Size;
            }

            // Every request in this loop passes 1 in this position, because the value never
            // changes.
            int InitPacketFirstIndex = 1;
            // This is the byte offset of the next chunk within the whole data set. It is sent as
            // RevIdx in the record descriptor so the decoder can place the chunk.
            int iReceiveBegin_idx = 0;
            int id = 0;
            string[,] cmdFormat = new string[20, 2]; 


            bool IsWhileFlag = true;

            Command.TP_CMD_0XF ReadTest = Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2;

            do
            {
                // On HID the request is sent with an ACK check, the code waits for the ACK, and
                // only then queues the RecordData row that receives the chunk.
                if (isHID(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                {
                    int timeout = 10000;
                    // The ACK flag is cleared before sending so that WaitAck_CDC_ can react only
                    // to an ACK for this request.
                    SetWaitAckFlag(timeout);

                    cmdFormat[id, 0] = CMD_Type.Read.ToString();
                    cmdFormat[id, 1] = (LocalVariable.Var_Multi.SendCMD_Format(
                        REPORT_ID._0X03, Head_0XA.IC_0xA3,
                        InitPacketFirstIndex, 0x00, ReadTest));
                    id++;

                    cmdFormat[id, 0] = CMD_Type.InterruptIn.ToString();
                    cmdFormat[id, 1] = m_MethodClass.ReturnDataFormat(2, ReadTest, 1, Command.enum_STATUS.HID_ACK); //get ack
                    id++;
                    // The request and the ACK check run as their own script. The buffer is then
                    // cleared so that the RecordData row starts again at id 0.
                    m_MethodClass.SrciptAction(id, cmdFormat);
                    MyTool.ClearBuff(ref id, ref cmdFormat);

                    string strErrorMessg = "";
                    int iDelay = 100;

                    // The flow goes on if the ACK arrives within about 10000 one-millisecond
                    // polls, or if the busy poll reports BUSY_CDC. Otherwise the whole read stops
                    // and returns false.
                    if (!(WaitAck_CDC_(timeout, ref strErrorMessg) || PollingBusy(iDelay, 10, true)))
                    {
                        return false;
                    }

                    cmdFormat[id, 0] = CMD_Type.RecordData.ToString();
                    // With offset 0, a total of 380 and a chunk of 256, the text
                    // "DataStart,6:RevIdx,0:DATASIZE,380:FW_PrePacketSize,256" is added after the
                    // base format.
                    cmdFormat[id, 1] = m_MethodClass.ReturnDataFormat(0,
                        I2CHIDbuffTag.Key, ReadTest) +
                        String.Format("DataStart,{0}:RevIdx,{1}:DATASIZE,{2}:FW_PrePacketSize,{3}",
                        6, iReceiveBegin_idx, testDataAllLength, MaxPacketSize);

                    id++;
                }
                else if (isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                {
                    int delayTime = 10000;
                    // The bridge interrupt pin is set to DATA_READY and listening starts before
                    // the request is sent, so the data-ready interrupt is not missed.
                    SetBridge_INT_Status_API(GPIO_PIN_TYPE.DATA_READY);
                    Start_ListenInterrupt_API(enInt_InDataType.Auto, delayTime);

                    int delayTime1 = 100;
                    cmdFormat[id, 0] = CMD_Type.Send.ToString();
                    cmdFormat[id, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                        REPORT_ID._0X03, 0xA3,
                        InitPacketFirstIndex, 0x00, 0xF2);
                    id++;

                    m_MethodClass.SrciptAction(id, cmdFormat);
                    // id is reset without clearing the table, so the next rows overwrite the ones
                    // just sent.
                    id = 0;

                    // Wait_INT_Even counts delayTime down in 1 ms steps through ref. A busy poll
                    // with up to 10 tries of 100 ms is the fallback.
                    bool bRetStatus = Wait_INT_Even(ref delayTime, false);

                    if (!(bRetStatus || PollingBusy(delayTime1, 10, true)))
                    {
                        return false;
                    }

                    cmdFormat[id, 0] = CMD_Type.Read.ToString();
                    // The read length, MaxPacketSize + 6, is split into a low and a high byte. For
                    // example, 256 + 6 = 262 gives 0x06 and 0x01.
                    cmdFormat[id, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                        REPORT_ID._0X03, 0xA4, 0, 0x00,
                        ((MaxPacketSize + 6) & 0xFF), ((MaxPacketSize + 6) & 0xFF00) >> 8,
                        0xF2);
                    id++;

                    cmdFormat[id, 0] = CMD_Type.InterruptIn.ToString();
                    cmdFormat[id, 1] = m_MethodClass.ReturnDataFormat(0,
                      I2CHIDbuffTag.Key, ReadTest) +
                      String.Format("DataStart,{0}:RevIdx,{1}:DATASIZE,{2}:FW_PrePacketSize,{3}",
                      6, iReceiveBegin_idx, testDataAllLength, MaxPacketSize);
                    id++;
                }
                // Sequence-aware raw decoding is active only while the chunk is received, and
                // FREQUENCY_OFFSET is restored right after.
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DATA_DecodeRawDataWithSEQ;
                m_MethodClass.SrciptAction(id, cmdFormat);//big data

                MyTool.ClearBuff(ref id, ref cmdFormat);
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.FREQUENCY_OFFSET;


                int tempLeftOver = 0;
                // One row of the panel is iAA_X items of 2 bytes each. From the second pass onward
                // each chunk is trimmed to whole rows, so iAA_X must be nonzero or the modulo
                // throws DivideByZeroException.
                int tempPerAddath = LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;

                int iLeftOver = 0;
                if (iReceiveBegin_idx == 0)
                {
                    iLeftOver = 0;
                }
                else
                {
                    iLeftOver = MaxPacketSize % tempPerAddath;
                }

                // For example, with a total of 380, a chunk of 256 and iAA_X = 20 (row 40): pass 1
                // advances 256. Pass 2 has a leftover of 256 % 40 = 16, and 256 + 256 - 16 = 496
                // is not below 380, so it takes the remaining 124 and the index reaches 380.
                if ((iReceiveBegin_idx + MaxPacketSize - iLeftOver) < testDataAllLength)
                {
                    tempLeftOver = MaxPacketSize;


                }
                else
                {

                    tempLeftOver = testDataAllLength - iReceiveBegin_idx;
                }

                // Only a full-size chunk is trimmed to whole rows, and a final partial chunk is
                // taken as it is.
                if (tempLeftOver == MaxPacketSize)
                {
                    tempLeftOver -= iLeftOver;
                }
    

                iReceiveBegin_idx += tempLeftOver;


                // The last chunk is sized as total minus offset, so the index lands exactly on the
                // total and the loop ends there.
                if (iReceiveBegin_idx == testDataAllLength)
                {
                    IsWhileFlag = false;

                }
                else
                {
                    IsWhileFlag = true;
                }

            } while (IsWhileFlag == true);
            return true;
        }
        //------------------------------


        public bool GetPenNoiseFreData_V6()
        {
            // The total is the Pen item count at 2 bytes per item, and it is read with the same
            // chunked flow as GetNoiseFreData_V6.
            int testDataAllLength = (LocalVariable.NoiseFrqVar.Pen._params.iTotalCount) * 2;

            int MaxPacketSize = (int)LocalVariable.iFW_PrePacketSize;

            int iI2CPacketSize = 0;
            KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> I2CHIDbuffTag;
            if (isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType)) //I2C
            {
                // Unlike the V6 noise reader, this method uses the matched buffer size itself as
                // the I2C read length below.
                I2CHIDbuffTag = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => MaxPacketSize < x.Value.I2C_Buff_Size);
                iI2CPacketSize = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag[I2CHIDbuffTag.Key].I2C_Buff_Size;
            }
            else
            {
                I2CHIDbuffTag = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => MaxPacketSize < x.Value.HID_Buff_Size);
                iI2CPacketSize = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag[I2CHIDbuffTag.Key].HID_Buff_Size;
            }

            int InitPacketFirstIndex = 0x01;
            int iReceiveBegin_idx = 0;
            int id = 0;
            string[,] cmdFormat = new string[20, 2];


            bool IsWhileFlag = true;

            Command.TP_CMD_0XF ReadTest = Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2;

            do
            {
                // The HID path matches GetNoiseFreData_V6: send, wait for the ACK or CDC busy,
                // then record one chunk at offset iReceiveBegin_idx.
                if (isHID(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                {
                    int timeout = 10000;
                    SetWaitAckFlag(timeout);

                    cmdFormat[id, 0] = CMD_Type.Read.ToString();
                    cmdFormat[id, 1] = (LocalVariable.Var_Multi.SendCMD_Format(
                        REPORT_ID._0X03, Head_0XA.IC_0xA3,
                        InitPacketFirstIndex, 0x00, ReadTest));
                    id++;

                    cmdFormat[id, 0] = CMD_Type.InterruptIn.ToString();
                    cmdFormat[id, 1] = m_MethodClass.ReturnDataFormat(2, ReadTest, 1, Command.enum_STATUS.HID_ACK); //get ack
                    id++;
                    m_MethodClass.SrciptAction(id, cmdFormat);
                    MyTool.ClearBuff(ref id, ref cmdFormat);

                    string strErrorMessg = "";
                    int iDelay = 100;

                    // A failed ACK wait combined with a busy poll that does not report BUSY_CDC
                    // ends the read with false. Chunks received before that are not rolled back.
                    if (!(WaitAck_CDC_(timeout, ref strErrorMessg) || PollingBusy(iDelay, 10, true)))
                    {
                        return false;
                    }

                    cmdFormat[id, 0] = CMD_Type.RecordData.ToString();
                    cmdFormat[id, 1] = m_MethodClass.ReturnDataFormat(0,
                        I2CHIDbuffTag.Key, ReadTest) +
                        String.Format("DataStart,{0}:RevIdx,{1}:DATASIZE,{2}:FW_PrePacketSize,{3}",
                        6, iReceiveBegin_idx, testDataAllLength, MaxPacketSize);

                    id++;
                }
                else if (isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                {
                    int delayTime = 10000;
                    SetBridge_INT_Status_API(GPIO_PIN_TYPE.DATA_READY);
                    Start_ListenInterrupt_API(enInt_InDataType.Auto, delayTime);

                    int delayTime1 = 100;
                    cmdFormat[id, 0] = CMD_Type.Send.ToString();
                    cmdFormat[id, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                        REPORT_ID._0X03, 0xA3,
                        InitPacketFirstIndex, 0x00, 0xF2);
                    id++;

                    m_MethodClass.SrciptAction(id, cmdFormat);
                    // id is reset so that the read and receive rows overwrite the send row already
                    // executed.
                    id = 0;

                    bool bRetStatus = Wait_INT_Even(ref delayTime, false);

                    if (!(bRetStatus || PollingBusy(delayTime1, 10, true)))
                    {
                        return false;
                    }

                    cmdFormat[id, 0] = CMD_Type.Read.ToString();
                    // The read length here is the report buffer size split into low and high
                    // bytes. For example, 512 gives 0x00 and 0x02.
                    cmdFormat[id, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                        REPORT_ID._0X03, 0xA4,
                        0x00, 0x00, iI2CPacketSize & 0xFF,
                        ((iI2CPacketSize & 0xFF00) >> 8),
                        0xF2);
                    id++;

                    cmdFormat[id, 0] = CMD_Type.InterruptIn.ToString();
                    cmdFormat[id, 1] = m_MethodClass.ReturnDataFormat(0,
                      I2CHIDbuffTag.Key, ReadTest) +
                      String.Format("DataStart,{0}:RevIdx,{1}:DATASIZE,{2}:FW_PrePacketSize,{3}",
                      6, iReceiveBegin_idx, testDataAllLength, MaxPacketSize);


                    id++;
                }
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DATA_DecodeRawDataWithSEQ;
                m_MethodClass.SrciptAction(id, cmdFormat);//big data

                MyTool.ClearBuff(ref id, ref cmdFormat);
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.FREQUENCY_OFFSET;


                int tempLeftOver = 0;
                // This uses the same row-aligned chunk advance as the noise reader, so iAA_X must
                // be nonzero once a second pass runs.
                int tempPerAddath = LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;

                int iLeftOver = 0;
                if (iReceiveBegin_idx == 0)
                {
                    iLeftOver = 0;
                }
                else
                {
                    iLeftOver = MaxPacketSize % tempPerAddath;
                }

                if ((iReceiveBegin_idx + MaxPacketSize - iLeftOver) < testDataAllLength)
                {
                    tempLeftOver = MaxPacketSize;


                }
                else
                {

                    tempLeftOver = testDataAllLength - iReceiveBegin_idx;
                }

                if (tempLeftOver == MaxPacketSize)
                {
                    tempLeftOver -= iLeftOver;
                }


                iReceiveBegin_idx += tempLeftOver;


                // The loop stops only when the offset equals the total exactly, which the final
                // partial chunk guarantees.
                if (iReceiveBegin_idx == testDataAllLength)
                {
                    IsWhileFlag = false;

                }
                else
                {
                    IsWhileFlag = true;
                }

            } while (IsWhileFlag == true);

            return true;


        }
        //------------------------------


        //-----------------------------------------------------------
        //Start_ListenInterrupt
        //-----------------------------------------------------------
        public bool Start_ListenInterrupt_API(enInt_InDataType DataType)
        {
            // This only forwards to m_MethodClass and returns its result.
            bool Result = m_MethodClass.Start_ListenInterrupt(DataType);
            return Result;
        }
        public bool Start_ListenInterrupt_API(enInt_InDataType DataType, int timeout_ms)
        {
            // Listening is started first. On WiFi the transport timeout is then set and the packet
            // type is set to 1, the interrupt type.
            bool Result = this.Start_ListenInterrupt_API(DataType);

            if (CommonExt.Wifi_Var.useWifi)
            {
                CommonExt.Wifi_Var.Set_Timeout(timeout_ms);
                CommonExt.Wifi_Var.packetType = 1; //int

            }

            return Result;
        }
        //------------------------------


        //-----------------------------------------------------------
        //SetBridge_INT_Status
        //-----------------------------------------------------------
        public bool  SetBridge_INT_Status_API(GPIO_PIN_TYPE Set_INT_Type)
        {
            // This only forwards to m_MethodClass and returns its result.
            return m_MethodClass.SetBridge_INT_Status(Set_INT_Type);
        }
        //------------------------------


        //-----------------------------------------------------------
        //Switch_AckMode
        //-----------------------------------------------------------
        public void SetBridge_AckMode_API(bool b_En)
        {
            // This only forwards to m_MethodClass.
            m_MethodClass.Switch_AckMode(b_En);
        }
        //------------------------------


        //-----------------------------------------------------------
        //Wait_INT_Even
        //-----------------------------------------------------------
        unsafe public virtual bool Wait_INT_Even(ref int RetryCounts,bool show_message)
        {
            // For devices other than the USB bridge and without WiFi, a line with the caller and
            // method name is posted to the firmware upgrade form.
            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType != DEV_INTERFACE_TYPE.USB_BRIDGE && !Wifi_Var.useWifi)
            {
                string dd = String.Format("{0} GetCurrentMethod : {1}\r\n",
                Convert.ToString(MyTool.GetParentInfo()),
                System.Reflection.MethodBase.GetCurrentMethod().Name);

                LocalVariable.Var_Multi.MultiDev_SendMSG(
                    StaticVar.FirmwareUpgradeFormHandle,
                    enWM_MSG.DL_MESSAGE, new IntPtr(0), dd);
            }


            //USBMonitor 開啟, 則偵測INT.  
            do
            {
               
                // If the USB monitor is closed and WiFi is off, the flag is cleared and the method
                // returns false at once without waiting.
                if (LocalVariable.Var_Multi.bUSBMonitor_Opened == false &&  !Wifi_Var.useWifi)
                { //強制post使用進行設定. 
                    LocalVariable.Var_Multi.g_IntFlag = false;
                    break;
                }

                // Each pass waits 1 ms and decrements RetryCounts through ref, so the caller sees
                // how many tries are left. For example, 10000 gives a wait of about 10 seconds.
                MyTool.Delay_ms(1);
                RetryCounts--;

                // The warning appears only when the count reaches exactly 0 without an interrupt.
                // A starting count of 0 or less runs once, falls below 0 and shows nothing.
                if (LocalVariable.Var_Multi.g_IntFlag == false && RetryCounts == 0 && show_message == true)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(
                    StaticVar.FirmwareUpgradeFormHandle,
                    enWM_MSG.DL_MESSAGE, new IntPtr(0), "Please Check INT!!\r\n");
                }
            } while (LocalVariable.Var_Multi.g_IntFlag == false && RetryCounts > 0);
            // The result is the shared interrupt flag, which is set outside this method while the
            // loop waits.
            return LocalVariable.Var_Multi.g_IntFlag;
        }
        //------------------------------



        //-----------------------------------------------------------
        //PollingBusy
        //-----------------------------------------------------------
        public bool PollingBusy(int RetryCounts, int interval, List<int> Filter)
        {
            // 0xFF is only a starting value, because Get_BusyFlag assigns busy_status through out.
            int busy_status = 0xFF;

            int counts = RetryCounts;

            bool bContinueChecking = true;
            do
            {
                /* not check busy interrupt */
                m_MethodClass.Get_BusyFlag(out busy_status);
                counts--;
                // A free state ends the poll with bContinueChecking still true, so the method
                // returns false. The result is true only when a polled status is found in Filter.
                if (busy_status == (int)Command.enum_BUSY_STATE.BUSY_Free)
                {
                    break;
                }
                else
                {
                    //Break flow by i2c nack error 
                    if (LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME == true)
                    {
                        // A pending I2C NACK error ends the poll at once and returns false.
                        busy_status = (int)Command.enum_BUSY_STATE.BUSY_I2C_NACK;
                        break;

                    }

                    // With an empty Filter nothing matches, so the poll runs RetryCounts times
                    // with interval ms between tries and returns false.
                    int idx = Filter.FindIndex((int x) => x.Equals(busy_status));

                    if (idx > -1)
                    {

                        bContinueChecking = false;
                    }
                    else
                    {
                        MyTool.Delay_ms(interval);
                    }

                }
            } while (bContinueChecking == true && counts > 0);
            return !bContinueChecking;


        }

        /// <summary>
        /// Returns true only when the firmware reports BUSY_CDC. A free state, an I2C NACK error, a
        /// forced CDC stop (when JudgeForceStopCDC is set) or running out of tries all return
        /// false.
        /// </summary>
        public bool PollingBusy(int RetryCounts, int interval, bool JudgeForceStopCDC)
        {
            int busy_status = 0xFF;

            int counts = RetryCounts;


            do
            {
                if (LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME == true)
                {
                    return false;
                }

                if(JudgeForceStopCDC == true && LocalVariable.Var_Multi.bForceStopCDC == true)
                {
                    return false;
                }

                /* not check busy interrupt */
                if (m_MethodClass.Get_BusyFlag(out busy_status) == true)
                {
                    if (busy_status == (int)Command.enum_BUSY_STATE.BUSY_Free)
                    {
                        break;
                    }

                }

                counts--;

                // No delay follows a BUSY_CDC status, so the loop ends right away. For example, 10
                // tries at 10 ms give about 100 ms of waiting at most.
                if (busy_status != (int)Command.enum_BUSY_STATE.BUSY_CDC)
                {
                    MyTool.Delay_ms(interval);
                }
            } while (busy_status != (int)Command.enum_BUSY_STATE.BUSY_CDC && counts > 0);

            return busy_status == (int)Command.enum_BUSY_STATE.BUSY_CDC;


        }


        //-----------------------------------------------------------
        //SetWaitAckFlag
        //Description : Set HID ACK and start timeout flag for speed up WiFi performance.
        //-----------------------------------------------------------
        public void SetWaitAckFlag()
        {
            // Both the received flag and the stored HID_ACK value are cleared, so only an ACK that
            // arrives after this call can satisfy WaitAck.
            LocalVariable.Var_Multi.HID_Receive_ACK = false;
            LocalVariable.Var_Multi.SetVal(Command.enum_STATUS.HID_ACK.ToString(), (byte)0);
        }
        public void SetWaitAckFlag(int timeout_ms)
        {
            this.SetWaitAckFlag();

            // On WiFi the transport timeout is also set and the packet type is set to 1, the
            // interrupt type, before the command is sent.
            if (CommonExt.Wifi_Var.useWifi)
            {
                CommonExt.Wifi_Var.Set_Timeout(timeout_ms);
                CommonExt.Wifi_Var.packetType = 1; //int
            }

        }
        //------------------------------


        //-----------------------------------------------------------
        //WaitAck
        //-----------------------------------------------------------
        virtual public bool WaitAck(int iTimes, ref string strErrCode)
        {
            // The ACK counts only when the received flag is set and byte 4 of the input buffer
            // holds the HID_ACK code. The check runs every 1 ms for up to iTimes tries, and a
            // value of 0 or less fails after one try.
            int Times = iTimes;
            do
            {
                if (LocalVariable.Var_Multi.HID_Receive_ACK == true &&
                    LocalVariable.Var_Multi.g_InBuffer[4] == (byte)Command.enum_STATUS.HID_ACK)
                {
                    break;
                }
                else
                {
                    MyTool.Delay_ms(1);
                    Times --;
                    if (Times <= 0)
                    {
                        // The timeout text is added to strErrCode rather than replacing it, so
                        // messages from earlier steps are kept.
                        strErrCode += ("Read ACK time out!\r\n");
                        return false;
                    }
                }
            } while (Times > 0);
            return true;
        }
        virtual public bool WaitAck_CDC_(int iTimes, ref string strErrCode)
        {
            int Times = iTimes;
            do
            {
                // A forced CDC stop returns false right away and adds no message, which lets a
                // caller tell it apart from a timeout.
                if (LocalVariable.Var_Multi.bForceStopCDC == true)
                {
                    return false;
                }
                if (LocalVariable.Var_Multi.HID_Receive_ACK == true &&
                    LocalVariable.Var_Multi.g_InBuffer[4] == (byte)Command.enum_STATUS.HID_ACK)
                {
                    break;
                }
                else
                {
                    MyTool.Delay_ms(1);
                    Times--;
                    if (Times <= 0)
                    {
                        strErrCode += ("Read ACK time out!\r\n");
                        return false;
                    }
                }
            } while (Times > 0);
            return true;
        }
        //------------------------------


        //-----------------------------------------------------------
        //Remote Upgrade
        //-----------------------------------------------------------
        public virtual bool RemoteUpgrade(bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            // This method returns false and does no upgrade work. It is virtual so that a subclass
            // can supply the upgrade flow.
            return false;
        }
        //------------------------------


        //-----------------------------------------------------------
        //Bridge Setting Init API
        //-----------------------------------------------------------
        public bool BridgeSettingInit_API(int iBridgePwrOn)
        {
            // Error flags are cleared and address checking is turned on before the bridge starts.
            // The check flag is turned off again only on the success path at the end.
            LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = false;
            LocalVariable.Var_Multi.bSPI_ERROR_RETURN_HOME = false;
            LocalVariable.Var_Multi.bIsCheckI2CAddress = true;
            LocalVariable.Var_Multi.bIsI2CAddressSettingCorrect = true;



            // With EN pin reset, the bridge is started with a fixed 100 ms and then reset through
            // EN, and the code waits iBridgePwrOn ms. Otherwise iBridgePwrOn goes straight to
            // BridgeSettingInit.
            if (LocalVariable.BriSettings_Var.bEN_PIN_RESET == true)
            {
                if (BridgeSettingInit(100) == false) return false;

                // If the address check fails, the I2C and NACK error flags are cleared, the bridge
                // is set to low-level trigger, and the check runs again. A second failure returns
                // false with bIsCheckI2CAddress still true.
                if (this.CheckAddressCorrect() == false)
                {
                    LocalVariable.Var_Multi.bIsCheckI2CAddress = false;
                    LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = false;
                    LocalVariable.Var_Multi.bI2CError = false;


                    m_MethodClass.vfSetI2CAddConfig0ForBLMode(
                        Command.Bridge_CMD.Key_I2C_Config_00,
                        Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);
                    m_MethodClass.Set_Delay_ms(100); //Set delay time for end point of HID package is ready to receive next HID packet

                    if (CheckAddressCorrect() == false) return false;


                    // Clearing this flag after a successful retry records that the first address
                    // check failed.
                    LocalVariable.Var_Multi.bIsI2CAddressSettingCorrect = false;

                    MyTool.Delay_ms(500);


                }


                this.ResetByEn(5);
                MyTool.Delay_ms(iBridgePwrOn);

            }
            else
            {
                if (BridgeSettingInit(iBridgePwrOn) == false) return false;

                // Same recovery as the EN-reset branch: set low-level trigger, wait 100 ms, check
                // again, and return false if it still fails.
                if (CheckAddressCorrect() == false)
                {
                    LocalVariable.Var_Multi.bIsCheckI2CAddress = false;
                    LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = false;
                    LocalVariable.Var_Multi.bI2CError = false;
                    m_MethodClass.vfSetI2CAddConfig0ForBLMode(
                        Command.Bridge_CMD.Key_I2C_Config_00,
                        Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);
                    m_MethodClass.Set_Delay_ms(100); //Set delay time for end point of HID package is ready to receive next HID packet

                    if (CheckAddressCorrect() == false) return false;


                    LocalVariable.Var_Multi.bIsI2CAddressSettingCorrect = false;

                    MyTool.Delay_ms(500);

                }


            }

            // Address checking is turned off only when setup succeeds, and early returns leave it
            // as it was set.
            LocalVariable.Var_Multi.bIsCheckI2CAddress = false;

            return true;
        }

        public bool CheckAddressCorrect()
        {
            // The address is judged by the I2C error flag left after a firmware-mode query. The
            // mode value itself is not used.
            g_OpenReadMonitor();

            int TPMode = -1;
            m_MethodClass.Get_FWMode_Check(out TPMode);

            return !LocalVariable.Var_Multi.bI2CError;

        }



        //------------------------------
    }
}
