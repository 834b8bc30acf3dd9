/*
 * Builds a HEX file that merges application code with V6 tuning values. vbPreTuningDataToSave
 * packs each group of lsXML pages into bytes with per-mode CRC16 and sum fields, an optional
 * trailer and a closing CRC16. It appends them to strTPLBuffer as address and data records.
 * Combine_TuningToHex writes a header record, the application records below the first tuning start
 * address, then strTPLBuffer and the end-of-file record to outPath. strTPLBuffer therefore needs
 * to be filled first for the tuning data to appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonExt;
using System.IO;
using ThirdPartyTools;
using static CommonExt.MultiFirmwareTool_VAR;
using static CommonExt.TuningVariable;
using FuncMethodCmd.CommandFlow;
using FuncMethodCmd.Tools.ProcessorTools;

namespace FuncMethodCmd.V6
{
    public class TuningCompare_V6 : TuningCompareTool
    {
        public TuningCompare_V6(FlowClass _FlowClass)
            : base(_FlowClass)
        {
            m_FlowClass = _FlowClass;
        }

		public override void Combine_TuningToHex(StringBuilder strTPLBuffer, List<HEX_CONTENT> APCodeList, List<XML_DATA> InList, Hex_Processor HexProcess, string outPath)
		{
			StringBuilder StrBuilder = new StringBuilder();
			byte[] readData = null;
			// The header record carries the mapping address bytes without the leading one.
			readData = ArrayTool.IntToByteArray((uint)HexProcess.DecodeHexInfo.MappingAddr, false);
			readData = readData.Skip(1).Take(readData.Length - 1).ToArray();
			StrBuilder.AppendFormat(HexProcess.GenerateHexFormat(0u, 172, readData));
			bool NewSegment = false;
			int SegmentNumber = 0;
			// Application data at or above the first page's start address is left out;
			// strTPLBuffer supplies the tuning records for that range.
			uint startAddr = InList[0].inStartAddr;
			foreach (HEX_CONTENT bin in APCodeList)
			{
				if (bin.HEX_DataArr == null)
				{
					continue;
				}
				if (bin.Index != 0)
				{
					NewSegment = true;
				}
				foreach (KeyValuePair<uint, byte[]> kvp in bin.HEX_DataArr)
				{
					if (kvp.Key >= startAddr)
					{
						break;
					}
					// Bits 16-23 give the segment; e.g. key 0x12340 is segment 1, so a type 4
					// record with data 00 01 comes before the data record at offset 0x2340.
					int newSegNum = (int)((kvp.Key & 0xFF0000) >> 16);
					if (newSegNum > SegmentNumber)
					{
						SegmentNumber = newSegNum;
						NewSegment = true;
					}
					if (NewSegment)
					{
						readData = new byte[2]
						{
							0,
							(byte)((kvp.Key & 0xFF0000u) >> 16)
						};
						StrBuilder.AppendFormat(HexProcess.GenerateHexFormat(0u, 4, readData));
						NewSegment = false;
					}
					readData = kvp.Value;
					StrBuilder.AppendFormat(HexProcess.GenerateHexFormat(kvp.Key & 0xFFFFu, 0, readData));
				}
			}
			StrBuilder.Append(strTPLBuffer);
			StrBuilder.AppendLine(":00000001FF");
			using (StreamWriter sw = new StreamWriter(outPath))
			{
				sw.Write(StrBuilder.ToString());
			}
		}

		public override void vbPreTuningDataToSave(ref StringBuilder strTPLBuffer, List<XML_DATA> lsXML, Hex_Processor InHex_Processor)
		{
			string strASCII = "";
			int inModeID = lsXML[lsXML.Count - 1].inModeID;
			int tmp = lsXML.Count / inModeID;
			int i2 = 0;
			List<byte> SegStatus = new List<byte>();
			int j;
			for (j = 0; j < tmp; j++)
			{
				List<byte> TuningBuffer = new List<byte>();
				SegStatus.Clear();
				int i;
				for (i = 0; i < inModeID; i++)
				{
					int index = j * inModeID + i;
					if (lsXML[index].strPageName == "Setting")
					{
						continue;
					}
					// Maps index to its group's first entry, e.g. inModeID 3 and index 5 give 3,
					// so every mode in a group writes from one start address.
					uint inAddr = lsXML[index / inModeID * inModeID].inStartAddr;
					for (int k = 0; k < lsXML[index].lsTuningVar.Count; k++)
					{
						var t = lsXML[index].lsTuningVar[k].alValue[0].ToString();
						switch (lsXML[index].lsTuningVar[k].inLen)
						{
						case 1:
							TuningBuffer.AddRange(ArrayTool.IntToByteArray(Convert.ToByte(t)));
							break;
						case 2:
							TuningBuffer.AddRange(ArrayTool.IntToByteArray(Convert.ToUInt16(t)));
							break;
						case 4:
							TuningBuffer.AddRange(ArrayTool.IntToByteArray(Convert.ToUInt32(t)));
							break;
						}
					}
					// i2 is mode 0's block length; the offsets below treat every mode's block as
					// that long.
					if (i == 0)
					{
						i2 = TuningBuffer.Count;
					}
					if (m_FlowClass.LocalVariable.TuningVar.bFWSupportCRC)
					{
						long crc = 0L;
						// CRC16 over the block minus its last 4 bytes goes low byte first into its
						// fourth- and third-last bytes; with i2 100 and i 1 it covers bytes
						// 100-195 and lands at 196-197.
						crc = MyTool.ReturnCRC16_byRange(TuningBuffer.ToArray(), (uint)(i * i2), (uint)(i2 - 4));
						TuningBuffer[TuningBuffer.Count - 3] = (byte)((crc >> 8) & 0xFF);
						TuningBuffer[TuningBuffer.Count - 4] = (byte)(crc & 0xFF);
						SegStatus.Add(TuningBuffer[TuningBuffer.Count - 4]);
						SegStatus.Add(TuningBuffer[TuningBuffer.Count - 3]);
					}
					int start = i * i2;
					// In that example the 16-bit sum covers bytes 100-197, the CRC included, and
					// fills the last two bytes low byte first.
					int sumvalue = TuningBuffer.GetRange(start, i2 - 2).Select((byte x) => (int)x).Sum();
					TuningBuffer[TuningBuffer.Count - 1] = (byte)((sumvalue >> 8) & 0xFF);
					TuningBuffer[TuningBuffer.Count - 2] = (byte)(sumvalue & 0xFF);
					if (i == inModeID - 1)
					{
						bool isPreventFwBug_6501 = InHex_Processor.DecodeHexInfo.bIsV6;
						isPreventFwBug_6501 &= InHex_Processor.DecodeHexInfo.ProtocolVer >= Ver.AP_603;
						if (isPreventFwBug_6501)
						{
							// Pads with zeros to a multiple of 16, e.g. 300 bytes to 304, ahead of
							// the per-mode CRCs, the 0xFF fill and the ASCII end tag.
							int remainder = ((TuningBuffer.Count % 16 == 0) ? 0 : (16 - TuningBuffer.Count % 16));
							if (remainder != 0)
							{
								TuningBuffer.AddRange(Enumerable.Repeat((byte)0, remainder).ToArray());
							}
							if (InHex_Processor.DecodeHexInfo.ProtocolVer >= Ver.AP_60A)
							{
								while (SegStatus.Count() != 16)
								{
									SegStatus.Add(byte.MaxValue);
								}
								TuningBuffer.AddRange(SegStatus.ToArray());
							}
							TuningBuffer.AddRange(Enumerable.Repeat(byte.MaxValue, 16).ToArray());
							byte[] tagList = Encoding.ASCII.GetBytes("WelroVik END TAG  ");
							TuningBuffer.AddRange(tagList);
						}
						uint overallcrc = 0u;
						overallcrc = MyTool.ReturnCRC16_byRange(TuningBuffer.ToArray(), 0u, (uint)TuningBuffer.Count);
						TuningBuffer.Add((byte)(overallcrc & 0xFF));
						TuningBuffer.Add((byte)((overallcrc & 0xFF00) >> 8));
					}
					// With three modes a group is written once, after its last mode; otherwise it
					// is written after each mode.
					if (inModeID == 3 && i < inModeID - 1)
					{
						continue;
					}
					uint pgID = (inModeID == 3) ? lsXML[index / 3 * 3].inStartAddr : lsXML[index].inStartAddr;
					// Extended address record; the checksum is the two's complement of 2+4 plus
					// the data bytes, e.g. pgID 0x30000 gives :020000040003F7.
					strTPLBuffer.AppendFormat(":02000004{0:X2}{1:X2}{2:X2}\r\n", pgID >> 24, pgID >> 16, (0u - (6u + (pgID >> 24) + (pgID >> 16))) & 0xFFu);
					int ptr = 0;
					int sum = 0;
					uint inMapAddr = inAddr;
					for (int pos = 0; pos < TuningBuffer.Count; pos++)
					{
						ptr++;
						sum += TuningBuffer[pos];
						strASCII += TuningBuffer[pos].ToString("X2");
						if (ptr != 16 && pos != TuningBuffer.Count - 1)
						{
							continue;
						}
						// Data record checksum: add the count and both address bytes, then negate
						// the low byte; e.g. a total of 0x1234 gives 0x1300 - 0x1234 = 0xCC.
						sum += ptr + ((((int)inMapAddr & 0xFF00) >> 8) + ((int)inMapAddr & 0xFF));
						sum = ((((sum & 0xFF00) >> 8) + 1) << 8) - sum;
						sum &= 0xFF;
						strTPLBuffer.AppendFormat(":{0:X2}{1:X4}00{2}{3:X2}\r\n", ptr, inMapAddr & 0xFFFF, strASCII, sum);
						strASCII = "";
						inMapAddr += (uint)ptr;
						ptr = 0;
						sum = 0;
					}
				}
			}
		}
	}
}
