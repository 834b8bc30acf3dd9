/*
 * Reads and writes V6 tuning parameters on the touch controller and switches its firmware tuning
 * mode. Writing packs the lsXML values into one little-endian buffer with per-mode CRC16 and sum
 * fields, a trailer from AP_603 on, and an overall CRC16. The buffer is sent in pages in factory
 * mode, and the CRC the firmware reports is checked. Reading sizes the same buffer from page 0's
 * lengths, fetches it in pages, checks its CRC and decodes it back into lsXML, clamping visible
 * values that fall outside their range. Mode changes and reads go back to debug mode with a 100 ms
 * pause afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FuncMethodCmd.CommandFlow;
using ThirdPartyTools;
using System.Drawing;
using CommonExt;
using static CommonExt.TuningVariable;
using static CommonExt.MultiFirmwareTool_VAR;
using CyveNex;

namespace FuncMethodCmd.V6
{
    public class TuningTool_V6 : TuningTool
    {
        /// <summary>
        /// Keeps the device index, the shared GBV, its flow object and the flow's LocalVariable for
        /// the methods below.
        /// </summary>
        public TuningTool_V6(int inIndex, ref GBV _GBV):
            base(inIndex ,ref _GBV)
        {
            m_iDev = inIndex;
            m_GBV = _GBV;
            m_FlowClass = _GBV.Globe_Multi.m_Flow;
            LocalVariable = _GBV.Globe_Multi.m_Flow.LocalVariable;
        }

        public override bool bfLoadTPL()
        {
            // An empty tuning version is refreshed through the flow first.
            if (LocalVariable.Var_Multi.DevPanelInfo.TuningVersion.Count() == 0)
            {
                string _RecMsg = "";
                m_FlowClass.Update_TuningVersion(ref _RecMsg);
            }
			// Joins the first four version bytes in unpadded hex with dots, e.g. 1, 0x0A, 2, 3
			// gives 1.A.2.3.
			LocalVariable.TuningVar.strTuningVersionTPL = string.Join(".", LocalVariable.Var_Multi.DevPanelInfo.TuningVersion.Take(4).Select((byte x) => x.ToString("X")).ToArray());
            return base.bfLoadTPL();
        }

        public override bool SwitchTuningMode(byte mode)
        {
            bool retBoolean = true;

            // If the firmware already reports this mode, only a message is shown and true is
            // returned.
            if (LocalVariable.TuningVar.inFWCurrentModeNumber == mode)
            {
                string msg = string.Format("Already in mode {0}!\n", mode);

                if (eventFunc_UpdateRichTextBox != null)
                {
                    eventFunc_UpdateRichTextBox.Invoke(msg, Color.Green);
                }
            }
            else
            {
                m_FlowClass.SetTouchMode(TouchMode.ModeFactory, Command._SWITCH.Dis);
                MyTool.Delay_ms(100);
                string strMsg = "";

                retBoolean = m_GBV.Globe_Multi.m_Flow.Set_FW_TuningMode(mode);
                if (retBoolean)
                {
                    string StrMainMode = "";

                    // After the mode command succeeds, IC information for the master mode is read
                    // again; a failure is sent to the main form as text.
                    retBoolean = m_GBV.Globe_Multi._DeviceMain.Get_IC_Information(
                        LocalVariable.FW_Upgrade_DevStatus.Master_Mode, false, ref StrMainMode, ref strMsg);
                    if (!retBoolean)
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, CommonExt.enWM_MSG.MS_MSG_UPDATERICHTEXTBOX, strMsg, "");
                    }
                }

                // Debug mode is restored whether or not the switch worked.
                m_FlowClass.SetTouchMode(TouchMode.DebugMode, Command._SWITCH.Dis);
                MyTool.Delay_ms(100);
            }

            return retBoolean;
        }

        /// <summary>
        /// <para>1. Write tuning data to the m-program flash (via command)  and CFG flash (by drawing line).</para>
        /// <para>2. Read the CRC value to determine the writing command was a success or not.</para>
        /// <para>3. Reset the TouchIC and updata IC information. (because the CFG flash was changed)</para>
        /// <para>DemoNote: Yes</para>
        /// </summary>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        public override bool vbWriteParameter(ref string errMessage)
        {
			// Packets are 1024 bytes from AP_604 on and 2048 before.
			LocalVariable.iFW_PrePacketSize = ((LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_604) ? PacketSz.PacketSz_1024_ : PacketSz.PacketSz_2048_);
			bool bRetIfSuccess = true;
			long s32Crc = 0L;
			int i = 0;
			int copyLen = 0;
			Update_lsTuningVar(BufferType.lsXML);
			int inModeID = LocalVariable.TuningVar.lsXML[LocalVariable.TuningVar.lsXML.Count - 1].inModeID;
			int j = 0;
			List<byte> TuningBuffer = new List<byte>();
			List<byte> SegCrcBuffer = new List<byte>();
			int ptr;
			for (int k = 0; k < inModeID; k++)
			{
				// j stays 0, so i equals k and only the first inModeID entries of lsXML are
				// packed.
				i = j * LocalVariable.TuningVar.inFWSupportModes + k;
				if (LocalVariable.TuningVar.lsXML[i].strPageName == "Setting")
				{
					continue;
				}
				for (int l = 0; l < LocalVariable.TuningVar.lsXML[i].lsTuningVar.Count; l++)
				{
					// Values are stored little-endian by inLen, e.g. 0x1234 with inLen 2 gives 34
					// 12; other lengths add nothing.
					int readValue = 0;
					readValue = LocalVariable.TuningVar.lsXML[i].lsTuningVar[l].alValue[0];
					switch (LocalVariable.TuningVar.lsXML[i].lsTuningVar[l].inLen)
					{
					case 1:
						TuningBuffer.Add((byte)readValue);
						break;
					case 2:
						TuningBuffer.Add((byte)((uint)readValue & 0xFFu));
						TuningBuffer.Add((byte)(((uint)readValue & 0xFF00u) >> 8));
						break;
					case 4:
						TuningBuffer.Add((byte)((uint)readValue & 0xFFu));
						TuningBuffer.Add((byte)(((uint)readValue & 0xFF00u) >> 8));
						TuningBuffer.Add((byte)(((uint)readValue & 0xFF0000u) >> 16));
						TuningBuffer.Add((byte)(((uint)readValue & 0xFF000000u) >> 24));
						break;
					}
				}
				if (k == 0)
				{
					// copyLen is mode 0's block length, and the CRC and sum offsets treat every
					// block as that long.
					copyLen = TuningBuffer.Count;
				}
				if (LocalVariable.TuningVar.bFWSupportCRC)
				{
					// CRC16 of the block minus its last 4 bytes, stored low byte first in its
					// fourth- and third-last bytes and kept in SegCrcBuffer for the trailer.
					s32Crc = MyTool.ReturnCRC16_byRange(TuningBuffer.ToArray(), (uint)(k * copyLen), (uint)(copyLen - 4));
					TuningBuffer[TuningBuffer.Count - 3] = (byte)((s32Crc >> 8) & 0xFF);
					TuningBuffer[TuningBuffer.Count - 4] = (byte)(s32Crc & 0xFF);
					SegCrcBuffer.Add(TuningBuffer[TuningBuffer.Count - 4]);
					SegCrcBuffer.Add(TuningBuffer[TuningBuffer.Count - 3]);
				}
				s32Crc = 0L;
				// The sum stops 2 bytes short of the end, so it covers the CRC just written and
				// fills the last two bytes.
				ptr = k * copyLen;
				while (ptr < TuningBuffer.Count - 2)
				{
					s32Crc += TuningBuffer[ptr];
					ptr++;
				}
				TuningBuffer[TuningBuffer.Count - 1] = (byte)((s32Crc >> 8) & 0xFF);
				TuningBuffer[TuningBuffer.Count - 2] = (byte)(s32Crc & 0xFF);
			}
			// Trailer: zero padding to a multiple of 16, the per-mode CRCs filled to 16 bytes with
			// 0xFF from AP_60A on, 16 bytes of 0xFF, then the ASCII end tag.
			if (LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_603)
			{
				int remainder = ((TuningBuffer.Count % 16 == 0) ? 0 : (16 - TuningBuffer.Count % 16));
				if (remainder != 0)
				{
					for (ptr = 0; ptr < remainder; ptr++)
					{
						TuningBuffer.Add(0);
					}
				}
				if (LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_60A)
				{
					while (SegCrcBuffer.Count() != 16)
					{
						SegCrcBuffer.Add(byte.MaxValue);
					}
					TuningBuffer.AddRange(SegCrcBuffer.ToArray());
				}
				for (remainder = 0; remainder < 16; remainder++)
				{
					TuningBuffer.Add(byte.MaxValue);
				}
				byte[] tagList = Encoding.ASCII.GetBytes("WelroVik END TAG  ");
				TuningBuffer.AddRange(tagList);
			}
			uint u32Crc = 0u;
			// The overall CRC16, appended low byte first, is what the CRC check up to AP_603
			// compares against.
			u32Crc = MyTool.ReturnCRC16_byRange(TuningBuffer.ToArray(), 0u, (uint)TuningBuffer.Count);
			TuningBuffer.Add((byte)(u32Crc & 0xFF));
			TuningBuffer.Add((byte)((u32Crc & 0xFF00) >> 8));
			int pktsize = TuningBuffer.Count;
			// Three write-and-verify rounds from AP_604 on and one before; times is set once, so
			// all rounds share at most four write passes.
			int retryNum = 3;
			int times = 3;
			int iFW_PreSz = 0;
			if (LocalVariable.Var_Multi.Protocol_VerNum < Ver.AP_604)
			{
				retryNum = 1;
				LocalVariable.iFW_PrePacketSize = PacketSz.PacketSz_2048_;
			}
			iFW_PreSz = (int)LocalVariable.iFW_PrePacketSize;
			// Each page carries the packet size minus 3 data bytes; e.g. 1021 at 1024, so 2500
			// bytes go out as 1021, 1021 and 458.
			int pageSz = iFW_PreSz - 3;
			int MPPktNum = ((pktsize % pageSz == 0) ? (pktsize / pageSz) : (1 + pktsize / pageSz));
			do
			{
				bRetIfSuccess = false;
				m_FlowClass.SetTouchMode(TouchMode.ModeFactory, Command._SWITCH.Dis);
				// A failed page ends the pass, and the next pass resends from index 0.
				for (; !bRetIfSuccess && times >= 0; times--)
				{
					int realPktSz = 0;
					int uiIdx = 0;
					for (int m = 0; m < MPPktNum; m++)
					{
						realPktSz = ((uiIdx + pageSz >= pktsize) ? (pktsize - uiIdx) : pageSz);
						bRetIfSuccess = m_FlowClass.vfWriteTuning_Data(TuningBuffer, uiIdx, realPktSz, new byte[2] { 3, 0 }, ref errMessage);
						if (!bRetIfSuccess)
						{
							break;
						}
						uiIdx += realPktSz;
					}
				}
				if (!bRetIfSuccess)
				{
					m_FlowClass.SetTouchMode(TouchMode.DebugMode, Command._SWITCH.Dis);
					MyTool.Delay_ms(100);
					return bRetIfSuccess;
				}
				// Up to AP_603 the reported CRC must match the overall CRC bytes; retryNum is 1
				// there, so continue ends the loop.
				if (LocalVariable.Var_Multi.Protocol_VerNum <= Ver.AP_603)
				{
					int[] CrcBytes;
					m_GBV.Globe_Multi.m_Method_CMD.Get_TuningCRC(out CrcBytes);
					if (CrcBytes[0] != (byte)(u32Crc & 0xFF) || CrcBytes[1] != (byte)((u32Crc & 0xFF00) >> 8))
					{
						bRetIfSuccess = false;
					}
					continue;
				}
				int _ret = 0;
				// The 6502 CRC status is kept in m_write_param_CRC_ret; if it cannot be read,
				// false is returned after restoring debug mode.
				bool valid = m_GBV.Globe_Multi.m_Method_CMD.Get_TuningCRC_6502(ref _ret);
				m_write_param_CRC_ret = (en_V6_Para_CRC_Ret)_ret;
				if (!valid)
				{
					bRetIfSuccess = false;
					m_FlowClass.SetTouchMode(TouchMode.DebugMode, Command._SWITCH.Dis);
					MyTool.Delay_ms(100);
					return bRetIfSuccess;
				}
				bRetIfSuccess = m_write_param_CRC_ret == en_V6_Para_CRC_Ret.OK;
				// Modify_ByFw stops further rounds, and because it is not OK, false is returned.
				if (m_write_param_CRC_ret == en_V6_Para_CRC_Ret.Modify_ByFw)
				{
					retryNum = 1;
				}
			}
			while (--retryNum > 0 && m_write_param_CRC_ret != en_V6_Para_CRC_Ret.OK);
			if (m_write_param_CRC_ret == en_V6_Para_CRC_Ret.OK)
			{
				m_FlowClass.SetTouchMode(TouchMode.DebugMode, Command._SWITCH.Dis);
				MyTool.Delay_ms(100);
			}
			return bRetIfSuccess;
		}

		/// <summary>
		/// <para>1. Read tuning data from the controller (via command).</para>
		/// <para>2. Read the CRC value to determine the reading command was a success or not.</para>
		/// <para>DemoNote: Yes</para>
		/// </summary>
		/// <param name="errmessage"></param>
		/// <returns></returns>
		public override bool vbReadParameter(ref string errmessage)
		{
			LocalVariable.iFW_PrePacketSize = ((LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_604) ? PacketSz.PacketSz_1024_ : PacketSz.PacketSz_2048_);
			int pageIdx = 0;
			// tmp begins as one mode's byte length from page 0 and becomes the read size; e.g. 100
			// bytes and 3 modes give 300 + 2 + 4 padding + 32 = 338 from AP_604 on, and 354 from
			// AP_60A on.
			int tmp = LocalVariable.TuningVar.lsXML[pageIdx].lsTuningVar.Select((TuningParameter x) => x.inLen).Sum();
			int remainder;
			if (LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_604)
			{
				tmp *= LocalVariable.TuningVar.inFWSupportModes;
				remainder = ((tmp % 16 == 0) ? 0 : (16 - tmp % 16));
				tmp = tmp + 2 + remainder + 32;
				if (LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_60A)
				{
					tmp += 16;
				}
			}
			else if (LocalVariable.Var_Multi.Protocol_VerNum == Ver.AP_603)
			{
				// AP_603 pads the same way but keeps 2048-byte packets and has no extra 16 bytes.
				remainder = ((tmp * LocalVariable.TuningVar.inFWSupportModes % 16 == 0) ? 0 : (16 - tmp * LocalVariable.TuningVar.inFWSupportModes % 16));
				tmp = tmp * LocalVariable.TuningVar.inFWSupportModes + 2;
				tmp += 32 + remainder;
				LocalVariable.iFW_PrePacketSize = PacketSz.PacketSz_2048_;
			}
			else
			{
				// Older protocols read just the mode data and a 2-byte CRC.
				tmp = tmp * LocalVariable.TuningVar.inFWSupportModes + 2;
				LocalVariable.iFW_PrePacketSize = PacketSz.PacketSz_2048_;
			}
			int PreSz = (int)LocalVariable.iFW_PrePacketSize;
			byte[] readData = new byte[tmp];
			LocalVariable.TuningVar.iTuningDataOriginal = new byte[tmp];
			// The packet count rounds up, e.g. 354 bytes in 1024-byte packets is one packet.
			int MPPktNum = ((tmp % PreSz == 0) ? (tmp / PreSz) : (1 + tmp / PreSz));
			int times = 3;
			bool bRetIfSuccess = false;
			int CmdArg0 = ((LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_604) ? 6 : 2);
			int offset = 0;
			byte CmdErase = 0;
			byte CmdSetup = 1;
			// A failed page does not stop the remaining pages; only the last page's result decides
			// whether to retry. Each retry starts again from offset 0.
			for (; !bRetIfSuccess && times >= 0; times--)
			{
				int ptr = tmp;
				offset = 0;
				for (int i = 0; i < MPPktNum; i++)
				{
					if (!m_FlowClass.vfPrepareTuning_Data(ref errmessage, new byte[3] { CmdErase, 2, 0 }))
					{
						break;
					}
					// Full packets are read while at least PreSz bytes remain, then the rest;
					// offset places each piece.
					int data_length = ((ptr / PreSz != 0) ? PreSz : ptr);
					ptr -= data_length;
					bRetIfSuccess = m_FlowClass.vfGetTuning_Data(data_length, CmdArg0, offset, new byte[3] { CmdSetup, 2, 0 });
					offset += data_length;
				}
			}
			m_FlowClass.SetTouchMode(TouchMode.DebugMode, Command._SWITCH.Dis);
			MyTool.Delay_ms(100);
			if (!bRetIfSuccess)
			{
				errmessage += "[Error] Getting tuning data was a failed\n";
				return bRetIfSuccess;
			}
			Array.Copy(LocalVariable.TuningVar.iTuningDataOriginal, 0, readData, 0, tmp);
			int CheckSize = readData.Length - 2;
			uint CalCrc = MyTool.ReturnCRC16_byRange(readData, 0u, (uint)CheckSize);
			// The last two bytes hold the CRC16 of all earlier bytes, low byte first.
			uint GetCrc = (uint)((readData[tmp - 1] << 8) | readData[tmp - 2]);
			if (GetCrc != CalCrc)
			{
				errmessage += string.Format("Reading parameters: CRC error, Tool:0x{0:X4} FW:0x{1:X4}\n", CalCrc, GetCrc);
				return false;
			}
			// j walks readData across all modes in lsXML order, little-endian by inLen.
			int j = 0;
			uint u32Val = 0u;
			for (int mode = 0; mode < LocalVariable.TuningVar.inFWSupportModes; mode++)
			{
				for (int k = 0; k < LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar.Count; k++)
				{
					switch (LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].inLen)
					{
					case 1:
						u32Val = readData[j++];
						break;
					case 2:
						u32Val = (uint)(readData[j++] + (readData[j++] << 8));
						break;
					case 4:
						u32Val = (uint)(readData[j++] + (readData[j++] << 8) + (readData[j++] << 16));
						u32Val += (uint)(readData[j++] << 24);
						break;
					}
					// Out-of-range values are reported and clamped to inMax or inMin only when
					// visible; hidden ones are kept as read.
					if (u32Val > LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].inMax
						|| u32Val < LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].inMin)
					{
						if (LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].boVisible)
						{
							string message = string.Format("[Mode_{0}] \"{1}\".\"{2}\" = {3} in the invalid range, The value replaces by default value!\n", mode, LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].strGroup, LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].strName, u32Val);
							if (eventFunc_UpdateRichTextBox != null)
							{
								eventFunc_UpdateRichTextBox(message, Color.Red);
							}
							if (u32Val > LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].inMax)
							{
								u32Val = (uint)LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].inMax;
							}
							else if (u32Val < LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].inMin)
							{
								u32Val = (uint)LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].inMin;
							}
						}
					}
					LocalVariable.TuningVar.lsXML[pageIdx + mode].lsTuningVar[k].alValue[0] = (int)u32Val;
				}
			}
			Update_lsTuningVar(BufferType.lsGroup);
			return bRetIfSuccess;
		}
    }
}
