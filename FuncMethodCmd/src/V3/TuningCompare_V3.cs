/*
 * Builds an Intel HEX image that joins firmware code with tuning data and writes it to a file.
 * vbPreTuningDataToSave turns each page of tuning XML entries into byte segments, stamps each
 * segment with an optional CRC16 and an 8-bit sum, and pads the segments to 16-byte lines. It
 * appends extended-address and data records for them to strTPLBuffer, followed by an optional run
 * of filler bytes. Combine_TuningToHex writes two leading custom-type records chosen by MCU
 * family, then the firmware records from the first APCodeList entry. It then copies in the
 * contents of strTPLBuffer, adds the end-of-file record and saves the text to outPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ThirdPartyTools;


namespace FuncMethodCmd.V3
{
    /// <summary>
    /// V3 Tool
    /// </summary>
    public class TuningCompare_V3 : TuningCompareTool
    {
        public TuningCompare_V3(CommandFlow.FlowClass _FlowClass) : base(_FlowClass)
        {           
            // Kept here as well as passed to the base; vbPreTuningDataToSave reads the CRC and
            // filler settings through it.
            m_FlowClass = _FlowClass;
        }
        /// <summary>
        /// 合併Tuning + FW的hex檔
        /// </summary>
        /// <param name="APCodeList"></param>
        /// <param name="InList"></param>
        /// <param name="outPath"></param>
        public override void Combine_TuningToHex(StringBuilder strTPLBuffer, List<CommonExt.MultiFirmwareTool_VAR.HEX_CONTENT> APCodeList, List<CommonExt.TuningVariable.XML_DATA> InList, Tools.ProcessorTools.Hex_Processor HexProcess, string outPath)
        {
            StringBuilder stb = new StringBuilder();
            byte[] Buff = null;

            // The MCU name picks which pair of values goes into the two leading records of type
            // 0xAD and 0xAC. These are not standard Intel HEX record types.
            if (EnumTool.IsEnumDefined<CommonExt.OldV3_MCU>(HexProcess.DecodeHexInfo.McuName))
            {
                Buff = ArrayTool.IntToByteArray((uint)0x1F000);
                // Drops the first element of the converted array and keeps the remaining bytes as
                // the record payload; the same trimming is done for each of the four values in
                // this branch and the other one.
                Buff = Buff.Skip(1).Take(Buff.Length - 1).ToArray();
                stb.AppendFormat(HexProcess.GenerateHexFormat(0, 0xAD, Buff), new object[0]);

                Buff = ArrayTool.IntToByteArray((uint)0x500);
                Buff = Buff.Skip(1).Take(Buff.Length - 1).ToArray();
                stb.AppendFormat(HexProcess.GenerateHexFormat(0, 0xAC, Buff), new object[0]);
            }
            else
            {
                Buff = ArrayTool.IntToByteArray((uint)0xF000);
                Buff = Buff.Skip(1).Take(Buff.Length - 1).ToArray();
                stb.AppendFormat(HexProcess.GenerateHexFormat(0, 0xAD, Buff), new object[0]);

                Buff = ArrayTool.IntToByteArray((uint)0x2020);
                Buff = Buff.Skip(1).Take(Buff.Length - 1).ToArray();
                stb.AppendFormat(HexProcess.GenerateHexFormat(0, 0xAC, Buff), new object[0]);


            }
            //AP-----------------------------------------------------------
            Buff = new byte[2] { 0, 0 };
            // A type 04 record with payload 00 00 sets the upper 16 address bits to zero before
            // the first firmware data record.
            stb.AppendFormat(HexProcess.GenerateHexFormat(0, 4, Buff), new object[0]);
            bool bfound = false;
            int nowH = 0;
            // Each key is a full address: bits 16 to 23 choose the 64 KB segment and the low 16
            // bits go into the data record itself.
            foreach (var item in APCodeList[0].HEX_DataArr)
            {
                int nowValue = (int)(item.Key & 0xFF0000) >> 16;
                // A new extended-address record is written only when the segment byte rises above
                // the highest seen so far. For example, keys 0x0FFF0 then 0x10000 give segment 0
                // then 1 and one 04 record with payload 00 01. A key whose segment is lower than
                // an earlier one gets no new record.
                if (nowValue > nowH)
                {
                    nowH = nowValue;
                    bfound = true;

                }
                if (bfound)
                {
                    Buff = new byte[2] { 0, (byte)((item.Key & 0xFF0000) >> 16) };
                    stb.AppendFormat(HexProcess.GenerateHexFormat(0, 4, Buff), new object[0]);
                    bfound = false;
                }

                Buff = item.Value;
                stb.AppendFormat(HexProcess.GenerateHexFormat(item.Key & 0XFFFF, 0, Buff), new object[0]);
            }
            //TUNING------------------------------------------------------
            stb.Append(strTPLBuffer);
            // Standard Intel HEX end-of-file record, placed after the tuning text so the image
            // ends there.
            stb.Append(":00000001FF");
            //----------------
            //將資料寫入文件
            using (StreamWriter sr = new StreamWriter(outPath))
            {
                sr.Write(stb.ToString());
            }

        }
        public override void vbPreTuningDataToSave(ref StringBuilder strTPLBuffer, List<CommonExt.TuningVariable.XML_DATA> lsXML, Tools.ProcessorTools.Hex_Processor InHex_Processor)
        {
            long nSum = 0;
            // The last entry's inModeID is used as the number of mode entries per page, and the
            // entry count divided by it gives the page count. For example, 9 entries whose last
            // inModeID is 3 give 3 pages; any remainder entries are ignored.
            int inPage_Control_Count = lsXML[lsXML.Count - 1].inModeID;
            int _ = lsXML[lsXML.Count - 1].inPageID;

            int PG = lsXML.Count / inPage_Control_Count;
            for (int pg = 0; pg < PG; pg++)
            {
                //把mode轉出的byte[]存在這
                var lsOutHexByte = new List<byte>();
                // Offset in lsOutHexByte where the current mode's segment starts; the CRC and
                // checksum cover only bytes from here on.
                int iCurrentCheckSumAddr = 0;
                for (int mode = 0; mode < inPage_Control_Count; mode++)
                {
                    var iXml_Idx = pg * inPage_Control_Count + mode;
                    if (lsXML[iXml_Idx].strPageName != "Setting")
                    {
                        // Start address of the first entry of this page; the page's data records
                        // are numbered from it.
                        var BaseStartAddr = lsXML[iXml_Idx / inPage_Control_Count * inPage_Control_Count].inStartAddr;
                        iCurrentCheckSumAddr = lsOutHexByte.Count;
                        //Tuning Data 轉到 byte[] 暫存
                        for (int j = 0; j < lsXML[iXml_Idx].lsTuningVar.Count; j++)
                        {
                            // Only the first element of alValue is written. Converting it through
                            // a string with Convert.ToByte, ToUInt16 or ToUInt32 throws
                            // OverflowException when the value does not fit the declared length,
                            // including any negative value. Lengths other than 1, 2 or 4 add no
                            // bytes.
                            int DataBuff = lsXML[iXml_Idx].lsTuningVar[j].alValue[0];
                            string strDataBuff = DataBuff.ToString();
                            switch (lsXML[iXml_Idx].lsTuningVar[j].inLen)
                            {
                                case 1: lsOutHexByte.AddRange(ArrayTool.IntToByteArray(Convert.ToByte(strDataBuff))); break;
                                case 2: lsOutHexByte.AddRange(ArrayTool.IntToByteArray(Convert.ToUInt16(strDataBuff))); break;
                                case 4: lsOutHexByte.AddRange(ArrayTool.IntToByteArray(Convert.ToUInt32(strDataBuff))); break;
                            }
                        }
                        // The segment's last three bytes are reserved. The CRC16 is computed over
                        // all bytes before them and stored low byte in the third-to-last slot and
                        // high byte in the second-to-last, overwriting what the last tuning
                        // variables supplied.
                        if (m_FlowClass.LocalVariable.TuningVar.bFWSupportCRC)
                        {
                            long lCRC16 = 0;
                            lCRC16 = MyTool.ReturnCRC16_byRange(lsOutHexByte.ToArray(), (uint)iCurrentCheckSumAddr, (uint)(lsOutHexByte.Count - iCurrentCheckSumAddr - 3));
                            lsOutHexByte[lsOutHexByte.Count - 2] = (byte)((lCRC16 >> 8) & 0xff);
                            lsOutHexByte[lsOutHexByte.Count - 3] = (byte)(lCRC16 & 0xff);
                        }
                        //把Tuning Data轉出的byte[]-加總checksum
                        int nSumLen = lsOutHexByte.Count - iCurrentCheckSumAddr - 1;
                        // The checksum sums every segment byte except the last, CRC bytes
                        // included, and keeps the low byte in the last slot. For example, bytes 10
                        // 20 F0 before the slot sum to 0x120 and store 0x20.
                        nSum = lsOutHexByte.GetRange(iCurrentCheckSumAddr, nSumLen).Select(x => (long)x).Sum();
                        //修改checksum-----------------
                        lsOutHexByte[lsOutHexByte.Count - 1] = (byte)(nSum & 0xFF);
                        //----------------------------------------------------------------
                        if (!(inPage_Control_Count == 3 && mode < inPage_Control_Count - 1))
                        {
                            //Tuning Data不足16倍數自動補0
                            if (lsOutHexByte.Count % 16 != 0)
                            {
                                // Output happens only on pages that are not three-mode pages, or
                                // on the last mode of a three-mode page, so a three-mode page's
                                // segments are joined and written once. The buffer is zero-padded
                                // to a multiple of 16; for example, 37 bytes get 11 zeros to make
                                // 48.
                                int nPadCount = 16 - (lsOutHexByte.Count % 16);
                                for (int i = 0; i < nPadCount; i++)
                                {
                                    lsOutHexByte.Add((byte)0);
                                }
                            }
                            // Three-mode pages take the extended address from the page's first
                            // entry, other pages from the current entry. The 04 record checksum is
                            // 0 minus (6 + both address parts), masked to 8 bits, where 6 is byte
                            // count 02 plus type 04. For example, AddrH 0x00010000 gives
                            // :020000040001F9.
                            uint AddrH = inPage_Control_Count == 3 ? lsXML[iXml_Idx / 3 * 3].inStartAddr : lsXML[iXml_Idx].inStartAddr;
                            //轉為可寫入格式hex檔
                            strTPLBuffer.AppendFormat(":02000004{0:X2}{1:X2}{2:X2}\r\n", AddrH >> 24, AddrH >> 16, (0 - (6 + (AddrH >> 24) + (AddrH >> 16)) & 0xff));
                            // Splits the segment bytes into data records of up to 16 bytes,
                            // starting at the page's start address rather than AddrH.
                            int iTempCount = 0;
                            int iTempSum = 0;
                            uint iTempStartAddr = BaseStartAddr;
                            string TempStr = "";
                            //暫存Tuning Data, 轉到hex的格式
                            for (int j = 0; j < lsOutHexByte.Count; j++)
                            {
                                iTempCount++;
                                iTempSum += lsOutHexByte[j];
                                TempStr += lsOutHexByte[j].ToString("X2");
                                if (iTempCount == 16 || j == lsOutHexByte.Count - 1)
                                {
                                    // Intel HEX checksum: the data sum plus the byte count and
                                    // both address bytes, then the two's complement of its low
                                    // byte. For example, a total of 0x1234 gives 0x1300 - 0x1234 =
                                    // 0xCC.
                                    iTempSum += iTempCount + (((int)iTempStartAddr & 0xff00) >> 8) + ((int)iTempStartAddr & 0xff);
                                    iTempSum = (((iTempSum & 0xff00) >> 8) + 0x01) * 0x100 - iTempSum;
                                    iTempSum = iTempSum & 0xff;
                                    // Record type 00 carries only the low 16 bits of the running
                                    // address, which then moves forward by this line's length.
                                    strTPLBuffer.AppendFormat(":{0:X2}{1:X4}00{2}{3:X2}\r\n", iTempCount, iTempStartAddr & 0xffff, TempStr, iTempSum);
                                    TempStr = "";
                                    iTempStartAddr += (uint)iTempCount;
                                    iTempCount = 0;//這邊要初始化
                                    iTempSum = 0;//這邊要初始化
                                }
                            }
                        }
                    }
                }
            }

            //填滿Tuning Data剩餘空間
            if (bDummyDataGen)
            {
                // When bDummyDataGen is set, inDummyDataLen copies of inDummyData are written from
                // inDummyDataAddr in lines of up to 16 bytes. They use the same 04 record and
                // data-record checksums as the tuning data.
                int iTempCount = 0;
                int iTempSum = 0;

                //DataAddrH
                int DataAddr = m_FlowClass.LocalVariable.TuningVar.inDummyDataAddr;
                strTPLBuffer.AppendFormat(":02000004{0:X2}{1:X2}{2:X2}\r\n", DataAddr >> 24, DataAddr >> 16, ((-(6 + (DataAddr >> 24) + (DataAddr >> 16))) & 0xff));
                string TempStr = "";
                for (int i = 0; i < m_FlowClass.LocalVariable.TuningVar.inDummyDataLen; i++)
                {
                    iTempCount++;
                    iTempSum += m_FlowClass.LocalVariable.TuningVar.inDummyData;
                    TempStr += m_FlowClass.LocalVariable.TuningVar.inDummyData.ToString("X2");
                    if (iTempCount == 16 || i == m_FlowClass.LocalVariable.TuningVar.inDummyDataLen - 1)
                    {
                        iTempSum += iTempCount + ((DataAddr & 0xFF00) >> 8) + (DataAddr & 0xFF);
                        iTempSum = (((iTempSum & 0xFF00) >> 8) + 1) * 0x100 - iTempSum;
                        iTempSum &= 0xFF;
                        // DataAddr is written once in the 04 record above; each following line
                        // carries only its low 16 bits as it moves forward.
                        strTPLBuffer.AppendFormat(":{0:X2}{1:X4}00{2}{3:X2}\r\n", iTempCount, DataAddr & 0xFFFF, TempStr, iTempSum);
                        TempStr = "";
                        DataAddr += iTempCount;
                        iTempCount = 0;
                        iTempSum = 0;
                    }
                }




            }
        }

    }



}
