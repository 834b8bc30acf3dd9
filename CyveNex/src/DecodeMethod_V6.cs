/*
 * Turns raw byte buffers into signed 16-bit readings and stores them in the VarCDCTool_Multi state
 * of the NotStaticVar object handed to the constructor. The non-Wifi overrides upper-case a format
 * string, take its second ';' part and split that on ':' into fields; regex matches on these
 * fields give address bytes, a decimal byte range, sizes, a type and a name that say where to
 * read. The Wifi_ overrides read from offset 0 and take their shape from DevPanelInfo or the cmd
 * string. Each reading is two bytes, low byte first. The pen and short-value results are lists
 * that persist between calls, so the order of calls decides what they hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonExt;
using System.Text.RegularExpressions;

namespace CyveNex
{
    /// <summary>
    /// Decoder for the V6 CDC layout, plugged in through the FuncDecode overrides. Panel sizes are
    /// read from LocalVariable.Var_Multi.DevPanelInfo and decoded values go to
    /// LocalVariable.VarCDCTool_Multi.
    /// </summary>
    public class DecodeMethod_V6 : FuncDecode
    {
        /// <summary>
        /// LocalVariable is passed by reference and kept, so every decode writes into the same
        /// shared state that the caller and the base class see.
        /// </summary>
        public DecodeMethod_V6(ref NotStaticVar _LocalVariable) : base(ref _LocalVariable)
        {
            this.LocalVariable = _LocalVariable;
        }
        /// <summary>
        /// Decodes self-capacitance readings into SelfData[X], then SelfData[Y], at a position set
        /// by two address bytes in the buffer. It returns true whenever it finishes, even if some
        /// values fall outside both arrays and are skipped.
        /// </summary>
        public override bool Decode_CDC_SelfRawData(int inReturnLen, byte[] InBuffer, string strDecodeFormat)
        {
            strDecodeFormat = strDecodeFormat.ToUpper();
            // The format needs at least two ';' parts; the second part needs at least three ':'
            // fields (X address, Y address, data range).
            string CDCPackageCMD = strDecodeFormat.Split(';')[0];
            string SelfRaw = strDecodeFormat.Split(';')[1];
            List<string> SplitCDCPackageCMD = CDCPackageCMD.Split(':').ToList();
            List<string> SplitSelfRaw = SelfRaw.Split(':').ToList();
            // Regex group 2 and group 1 are hex buffer indexes. The byte at the group-2 index
            // becomes the high byte of the address word and the byte at the group-1 index the low
            // byte.
            Match mareX = Regex.Match(SplitSelfRaw[0], DecodeFormat.CDC_RawData.ADDR_X);
            int AddrX_Low = int.Parse(mareX.Groups[2].ToString(), System.Globalization.NumberStyles.HexNumber);
            int AddrX_High = int.Parse(mareX.Groups[1].ToString(), System.Globalization.NumberStyles.HexNumber);
            int AddrX = (InBuffer[AddrX_Low] << 8) + InBuffer[AddrX_High];

            Match mareY = Regex.Match(SplitSelfRaw[1], DecodeFormat.CDC_RawData.ADDR_Y);
            int AddrY_Low = int.Parse(mareY.Groups[2].ToString(), System.Globalization.NumberStyles.HexNumber);
            int AddrY_High = int.Parse(mareY.Groups[1].ToString(), System.Globalization.NumberStyles.HexNumber);
            int AddrY = (InBuffer[AddrY_Low] << 8) + InBuffer[AddrY_High];

            // The data range is two decimal byte indexes, both inclusive, into InBuffer.
            Match mareSelfRaw = Regex.Match(SplitSelfRaw[2], DecodeFormat.CDC_RawData.DATA_RANGE);
            int iRangee_Start, iRangee_End;
            iRangee_Start = Convert.ToInt32(mareSelfRaw.Groups[1].ToString());
            iRangee_End = Convert.ToInt32(mareSelfRaw.Groups[2].ToString());

            // Byte count to value count. For example, range 10..49 gives 40 bytes and so 20
            // values. With an odd byte count, integer division drops the trailing byte.
            int iSetLen = (iRangee_End - iRangee_Start + 1);

            iSetLen /= 2;

            // Start index in the combined X-then-Y sequence. For example, with AddrX + AddrY = 1
            // and 20 X channels, the offset is 20, so the first value lands at SelfData[Y][0].
            int iOffset = (AddrX + AddrY) * this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X;

            // i walks the combined index space: 0..ChannelX-1 are X slots and anything above maps
            // to Y. The buffer byte pair is always counted from the range start, no matter what
            // the offset is.
            for (int i = iOffset; i < (iSetLen + iOffset); i++)
            {
                int iRangee_Start_A, iRangee_Start_B;
                int AA_Addr = 0;
                int iY;
                iRangee_Start_A = (int)(iRangee_Start + 2 * (i - iOffset));
                iRangee_Start_B = iRangee_Start_A + 1;

                // While i is below the X channel count, i % ChannelX equals i, so X slots are
                // filled in order.
                if (i <= (this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X - 1))
                {
                    AA_Addr = (int)(i % this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X);
                    if ((AA_Addr <= this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X - 1))
                    {
                        this.LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][AA_Addr] = (Int16)((InBuffer[iRangee_Start_A] | ((InBuffer[iRangee_Start_B] << 8))));
                    }
                }
                else if (i > (this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X - 1))
                {
                    // These two lines reduce to i - ChannelX. With ChannelX 20 and i 45: 45 % 20 =
                    // 5, plus (2 - 1) * 20, gives 25, which is 45 - 20.
                    iY = (int)(i % this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X);
                    iY += (((i / this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X) - 1) * this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X);

                    // Values past the last Y channel are dropped without error. For example, with
                    // 20 X and 12 Y channels and offset 0, 40 values fill X 0..19 and Y 0..11, and
                    // the last 8 are discarded.
                    if ((iY <= (this.LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_Y - 1)))
                    {
                        this.LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][iY] = (Int16)((InBuffer[iRangee_Start_A] | ((InBuffer[iRangee_Start_B] << 8))));
                    }
                }
            }



            return true;
        }
        /// <summary>
        /// Decodes mutual readings into the 2-D MutualData grid, starting at the cell given by the
        /// address bytes and moving along X first. Returns false if the start is out of range or
        /// the grid edge is hit. Cells already written stay written.
        /// </summary>
        public override bool Decode_CDC_MutualRawData(int inReturnLen, byte[] InBuffer, string strDecodeFormat)
        {
            strDecodeFormat = strDecodeFormat.ToUpper();
            // Only the second ';' part is used. Its fields are X address, Y address and data
            // range, parsed the same way as in the self decoder.
            string MutualRaw = strDecodeFormat.Split(';')[1];

            List<string> SplitMutualRaw = MutualRaw.Split(':').ToList();

            Match mareX = Regex.Match(SplitMutualRaw[0], DecodeFormat.CDC_RawData.ADDR_X);
            int AddrX_Low = int.Parse(mareX.Groups[2].ToString(), System.Globalization.NumberStyles.HexNumber);
            int AddrX_High = int.Parse(mareX.Groups[1].ToString(), System.Globalization.NumberStyles.HexNumber);
            int AddrX = (InBuffer[AddrX_Low] << 8) + InBuffer[AddrX_High];

            Match mareY = Regex.Match(SplitMutualRaw[1], DecodeFormat.CDC_RawData.ADDR_Y);
            int AddrY_Low = int.Parse(mareY.Groups[2].ToString(), System.Globalization.NumberStyles.HexNumber);
            int AddrY_High = int.Parse(mareY.Groups[1].ToString(), System.Globalization.NumberStyles.HexNumber);
            int AddrY = (InBuffer[AddrY_Low] << 8) + InBuffer[AddrY_High];

            Match mareMutualRaw = Regex.Match(SplitMutualRaw[2], DecodeFormat.CDC_RawData.DATA_RANGE);
            int iRangee_Start, iRangee_End;
            iRangee_Start = Convert.ToInt32(mareMutualRaw.Groups[1].ToString());
            iRangee_End = Convert.ToInt32(mareMutualRaw.Groups[2].ToString());

            int iSetLen = (iRangee_End - iRangee_Start + 1);

            // The start is rejected only when it is strictly greater than the panel size. A start
            // equal to iAA_X or iAA_Y still gets past this check and is then caught by the
            // GetLength checks in the loop.
            if (AddrX > this.LocalVariable.Var_Multi.DevPanelInfo.iAA_X ||
               AddrY > this.LocalVariable.Var_Multi.DevPanelInfo.iAA_Y)
            {
                return false;
            }
            else
            {
                int iAddrX = AddrX;
                int iAddrY = AddrY;


                // Two bytes per cell, so a range of 8 bytes writes 4 cells.
                int iSetLen_Real = iSetLen / 2;

                for (int i = 0; i < iSetLen_Real  ; i++)
                {
                    int iRangee_Start_A, iRangee_Start_B;

                    iRangee_Start_A = (int)(iRangee_Start + 2 * i);

                    // These checks run before each write, so a range longer than the grid stops
                    // midway and returns false.
                    if (iAddrX >= this.LocalVariable.VarCDCTool_Multi.MutualData.GetLength(0))
                        return false;

                    if (iAddrY >= this.LocalVariable.VarCDCTool_Multi.MutualData.GetLength(1))
                        return false;

                    this.LocalVariable.VarCDCTool_Multi.MutualData[iAddrX, iAddrY] = (Int16)((InBuffer[iRangee_Start_A] | (InBuffer[iRangee_Start_A + 1] << 8)));

                    // Wraps along X using the panel width iAA_X. For example, with iAA_X 4 and a
                    // start at (2,0), cells are written at (2,0), (3,0), (0,1), (1,1).
                    bool isLast = (iAddrX == (this.LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1));

                    iAddrX = isLast? 0 : iAddrX+1;

                    iAddrY = isLast? iAddrY + 1: iAddrY;
                   
                }

                // Reached only when every value in the range fit into the grid.
                return true;
            }
        }
        /// <summary>
        /// Appends pen readings to the Orig_PenData lists: X is filled first, then Y. Field 2 is
        /// the byte range and field 4 gives the X and Y counts.
        /// </summary>
        public override bool Decode_CDC_PenRawData(int inReturnLen, byte[] InBuffer, string strDecodeFormat)
        {
            strDecodeFormat = strDecodeFormat.ToUpper();
            string PenRaw = strDecodeFormat.Split(';')[1];
            List<string> SplitPenRaw = PenRaw.Split(':').ToList();
            Match mareRange_0 = Regex.Match(SplitPenRaw[2], DecodeFormat.CDC_PenRawData.DATA_RANGE);
            int iRangee_Start, iRangee_End;
            iRangee_Start = Convert.ToInt32(mareRange_0.Groups[1].ToString());
            iRangee_End = Convert.ToInt32(mareRange_0.Groups[2].ToString());

            // The SIZE field gives the number of values each list should reach, not a byte count.
            Match mareSize = Regex.Match(SplitPenRaw[4], DecodeFormat.CDC_PenRawData.SIZE);
            int iPenXSize, iPenYSize;
            iPenXSize = Convert.ToInt32(mareSize.Groups[1].ToString());
            iPenYSize = Convert.ToInt32(mareSize.Groups[2].ToString());

            int iSetLen = (iRangee_End - iRangee_Start + 1);

            iSetLen /= 2;

            for (int i = 0; i < iSetLen; i++)
            {
                int iRangee_Start_A = (int)(iRangee_Start + i * 2);
                int iRangee_Start_B = iRangee_Start_A + 1;
                int iHEX;

                // The pair is cast to Int16, so a high byte of 0x80 or more gives a negative value
                // that stays negative in iHEX.
                iHEX = (Int16)(InBuffer[iRangee_Start_A] | (InBuffer[iRangee_Start_B] << 8));

                // Counts are read from the lists as they stand. A series of calls keeps filling X
                // until it holds iPenXSize values, then fills Y. Once both are full, further
                // values are discarded.
                if ((this.LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Count < iPenXSize))
                {
                    this.LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Add((Int16)iHEX);
                }
                else if ((this.LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Count < iPenYSize))
                {
                    this.LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Add((Int16)iHEX);
                }
            }
            return true;
        }
        /// <summary>
        /// Decodes key readings. Field 2 is the byte range, field 3 the decode type and field 4 the
        /// CDC name. If the type matches neither known type, nothing is decoded and true is
        /// returned.
        /// </summary>
        public override bool Decode_CDC_KeyRawData(int iDataLen, byte[] InBuffer, string strDecodeFormat)
        {
            strDecodeFormat = strDecodeFormat.ToUpper();
            string KeyRaw = strDecodeFormat.Split(';')[1];
            List<string> SplitKeyRaw = KeyRaw.Split(':').ToList();
            Match mareKeyRaw = Regex.Match(SplitKeyRaw[2], DecodeFormat.CDC_KeyRawData.DATA_RANGE);
            int iRangee_Start, iRangee_End;
            iRangee_Start = Convert.ToInt32(mareKeyRaw.Groups[1].ToString());
            iRangee_End = Convert.ToInt32(mareKeyRaw.Groups[2].ToString());

            // The type string is compared with enum member names, so it must match MUTUAL_KEY or
            // SELF_XY_KEY as upper-cased text.
            Match mareKeyRaw_Type = Regex.Match(SplitKeyRaw[3], DecodeFormat.CDC_KeyRawData.CDC_Type);
            string strCDC_Type = mareKeyRaw_Type.Groups[1].ToString();

            Match mareKeyRaw_Name = Regex.Match(SplitKeyRaw[4], DecodeFormat.CDC_KeyRawData.CDC_Name);
            string strCDC_Name = mareKeyRaw_Name.Groups[1].ToString();

            V6_CDC_MODE_Define.CDC_Type_Mutual operationName = V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Key;

            // Nothing is read from the buffer unless the name parses to a CDC_Type_Mutual member,
            // ignoring case, as the format was upper-cased above. An unknown name returns false.
            bool isCheckCDCNameSuccess = Enum.TryParse(strCDC_Name, true, out operationName);
            if (!isCheckCDCNameSuccess)
                return false;

            if (strCDC_Type == enCDC_DecodeType.MUTUAL_KEY.ToString())
            {
                // Reads as many values as MutualKey holds, starting at the range start. The range
                // end does not limit this loop, so the buffer must hold 2 * MutualKey.Length bytes
                // from the start.
                int iTotleLen = this.LocalVariable.VarCDCTool_Multi.MutualKey.Length;
                int iStarAddr = iRangee_Start;

                for (int i = 0; i < iTotleLen; i++)
                {
                    this.LocalVariable.VarCDCTool_Multi.MutualKey[i] = (InBuffer[iStarAddr + 1] << 8) | InBuffer[iStarAddr + 0];
                    iStarAddr += 2;
                }

                if (operationName == V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Key)
                {

                    // The short value lists must already exist. Key values are appended to the X
                    // list, not written in place, so repeated frames grow it.
                    if (this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue.Count == 0)
                        return false;

                    // Copies the first iKeyAmounts entries of MutualKey, so iKeyAmounts must not
                    // exceed MutualKey.Length.
                    for (int i = 0; i < this.LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts; i++)
                    {
                        this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_SLK].ListArray.Add(this.LocalVariable.VarCDCTool_Multi.MutualKey[i]);
                    }

                    int iHEX;

                    // The Y entry comes from the last two bytes of the range: End - 1 is the low
                    // byte and End is the high byte.
                    iHEX = InBuffer[iRangee_End] << 8 | InBuffer[iRangee_End - 1];

                    this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_SLK].ListArray.Add(iHEX);
                }
            }
            else if (strCDC_Type == enCDC_DecodeType.SELF_XY_KEY.ToString())
            {
                int iStarAddr = iRangee_Start;

                // One cursor runs through the enSelf members in the order EnumToList returns them,
                // so the arrays are packed back to back. For example, with an X length of 3, a Y
                // length of 2 and start 10, X comes from bytes 10..15 and Y from bytes 16..19.
                foreach (enSelf item in ThirdPartyTools.EnumTool.EnumToList<enSelf>())
                {
                    int iTotleLen = this.LocalVariable.VarCDCTool_Multi.SelfKey[item].Length;
                    for (int i = 0; i < iTotleLen; i++)
                    {
                        this.LocalVariable.VarCDCTool_Multi.SelfKey[item][i] = (InBuffer[iStarAddr + 1] << 8) | InBuffer[iStarAddr + 0];
                        iStarAddr += 2;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Decodes short values for one axis into Dic_ShortValue. The axis comes from field 3 and
        /// the bytes come from the slice picked by field 2.
        /// </summary>
        public override bool Decode_CDC_ShortData(int inReturnLen, byte[] InBuffer, string strReadCMD)
        {
            string[] the2SplitString = strReadCMD.ToUpper().Split(';');
            string[] the3SplitString = the2SplitString[1].Split(':');            
            Match mareCDCShortRange = Regex.Match(the3SplitString[2], DecodeFormat.CDC_ShortRawData.DATA_RANGE);
            int iRangee_Start = Convert.ToInt32(mareCDCShortRange.Groups[1].ToString());
            int iRangee_End = Convert.ToInt32(mareCDCShortRange.Groups[2].ToString());

            Match mareChannelShort = Regex.Match(the3SplitString[3], DecodeFormat.CDC_ShortRawData.CHANNELTYPE);
            string strChannelShort = mareChannelShort.Groups[1].ToString();
            // Take uses the range end as a count, so the slice is up to End bytes starting at
            // Start, not Start..End.
            byte[] realReadData = InBuffer.Skip(iRangee_Start).Take(iRangee_End).ToArray();
            // Contains is checked for X first, so a channel string holding both letters goes to
            // the X branch. A string with neither letter changes nothing.
            if (strChannelShort.Contains("X"))
            {
                // iTotleLen is a byte count. For example, with iAA_X 16 it is 32 bytes, which give
                // 16 values in X_SLK.
                int iTotleLen = this.LocalVariable.Var_Multi.DevPanelInfo.iAA_X*2;
                foreach (var item in ThirdPartyTools.EnumTool.EnumToList<SHORT_NAME>())
                {
                    switch (item)
                    {
                        case SHORT_NAME.X_SLK:
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Clear();
                            for (int i = 0; i < iTotleLen; i += 2)
                            {
                                // X_SLK is cleared and refilled, so each call replaces the X
                                // values rather than adding to them.
                                this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Add(realReadData[i] | (realReadData[i + 1] << 8));
                            }
                            break;
                        case SHORT_NAME.X_LK:
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Clear();
                            // X_LK gets iTotleLen zeros, twice the number of X_SLK values. For
                            // example, 32 zeros for 16 channels.
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.AddRange(Enumerable.Repeat(0, iTotleLen).ToArray());
                            break;
                    }

                }
            }
            else if (strChannelShort.Contains("Y"))
            {
                // Same as the X branch, sized by iAA_Y and writing Y_SLK and Y_LK.
                int iTotleLen = this.LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 2;
                foreach (var item in ThirdPartyTools.EnumTool.EnumToList<SHORT_NAME>())
                {
                    switch (item)
                    {
                        case SHORT_NAME.Y_SLK:
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Clear();
                            for (int i = 0; i < iTotleLen; i += 2)
                            {
                                this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Add(realReadData[i] | (realReadData[i + 1] << 8));
                            }
                            break;
                        case SHORT_NAME.Y_LK:
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Clear();
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.AddRange(Enumerable.Repeat(0, iTotleLen).ToArray());
                            break;
                    }

                }
            }

            // Returns true once the branch completes. SHORT_NAME members other than the two
            // handled in a branch are left untouched.
            return true;
        }
        /// <summary>
        /// Does the same work as Decode_CDC_ShortData, but the buffer is the data itself from index
        /// 0, and cmd must be exactly "X" or "Y". Any other cmd leaves the lists unchanged and
        /// returns true.
        /// </summary>
        public override bool Wifi_Decode_CDC_ShortData(ref byte[] InBuffer, string cmd)
        {
            if (cmd == "X")
            {
                int iTotleLen = this.LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;
                foreach (var item in ThirdPartyTools.EnumTool.EnumToList<SHORT_NAME>())
                {
                    switch (item)
                    {
                        case SHORT_NAME.X_SLK:
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Clear();
                            for (int i = 0; i < iTotleLen; i += 2)
                            {
                                this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Add(InBuffer[i] | (InBuffer[i + 1] << 8));
                            }
                            break;
                        case SHORT_NAME.X_LK:
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Clear();
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.AddRange(Enumerable.Repeat(0, iTotleLen).ToArray());
                            break;
                    }

                }
            }
            else if (cmd == "Y")
            {
                int iTotleLen = this.LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 2;
                foreach (var item in ThirdPartyTools.EnumTool.EnumToList<SHORT_NAME>())
                {
                    switch (item)
                    {
                        case SHORT_NAME.Y_SLK:
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Clear();
                            for (int i = 0; i < iTotleLen; i += 2)
                            {
                                this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Add(InBuffer[i] | (InBuffer[i + 1] << 8));
                            }
                            break;
                        case SHORT_NAME.Y_LK:
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.Clear();
                            this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[item].ListArray.AddRange(Enumerable.Repeat(0, iTotleLen).ToArray());
                            break;
                    }

                }
            }
            // No length check is made here. The buffer must hold iAA_X * 2 or iAA_Y * 2 bytes for
            // the chosen axis.
            return true;
        }
        /// <summary>
        /// Fills the whole MutualData grid from offset 0. cmd is not read.
        /// </summary>
        public override bool Wifi_Decode_CDC_MutualRawData(ref byte[] InBuffer, string cmd)
        {
            int readDataLen = InBuffer.Length;

            int cntStarAddr = 0;

            // Rows go along Y with X varying fastest, so byte pair k lands at column k % iAA_X of
            // row k / iAA_X.
            for (int i = 0; i < this.LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; i++)
            {
                for (int j = 0; j < this.LocalVariable.Var_Multi.DevPanelInfo.iAA_X; j++)
                {
                    // A buffer too short for the grid returns false partway, and cells already
                    // written stay written.
                    if (cntStarAddr >= readDataLen)
                        return false;
                    this.LocalVariable.VarCDCTool_Multi.MutualData[j, i] = (Int16)((InBuffer[cntStarAddr + 1] << 8) + InBuffer[cntStarAddr + 0]);
                    cntStarAddr += 2;
                }
            }
            return true;
        }
        /// <summary>
        /// Fills SelfData[X] with iAA_X values and then SelfData[Y] with iAA_Y values, back to back
        /// from offset 0. For example, with iAA_X 3 and iAA_Y 2, bytes 0..5 go to X and bytes 6..9
        /// to Y.
        /// </summary>
        public override bool Wifi_Decode_CDC_SelfRawData(ref byte[] InBuffer, string cmd)
        {
            int readDataLen = InBuffer.Length;

            int cnt = 0;

            for (int i = 0; i < this.LocalVariable.Var_Multi.DevPanelInfo.iAA_X; i++)
            {
                if (cnt >= readDataLen)
                    return false;
                this.LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][i] = (Int16)((InBuffer[cnt + 1] << 8) + InBuffer[cnt + 0]);
                cnt += 1;
                cnt += 1;
            }

            // The cursor carries over from the X loop, so Y data begins right after the last X
            // pair.
            for (int i = 0; i < this.LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; i++)
            {
                if (cnt >= readDataLen)
                    return false;
                this.LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][i] = (Int16)((InBuffer[cnt + 1] << 8) + InBuffer[cnt + 0]);
                cnt += 1;
                cnt += 1;
            }
            return true;
        }
        /// <summary>
        /// Same decoding as Decode_CDC_KeyRawData, but reading from offset 0, with the type given
        /// directly by cmd. A cmd that matches neither type returns true without writing.
        /// </summary>
        public override bool Wifi_Decode_CDC_KeyRawData(ref byte[] InBuffer, string cmd)
        {
            int readLen = InBuffer.Length;

            if (cmd == enCDC_DecodeType.MUTUAL_KEY.ToString())
            {
                int iTotleLen = this.LocalVariable.VarCDCTool_Multi.MutualKey.Length;
                int iStarAddr = 0;

                for (int i = 0; i < iTotleLen; i++)
                {
                    if (iStarAddr >= readLen)
                        return false;

                    this.LocalVariable.VarCDCTool_Multi.MutualKey[i] = (InBuffer[iStarAddr + 1] << 8) | InBuffer[iStarAddr + 0];
                    iStarAddr += 2;
                }

                // The choice to append to the short lists comes from the stored selection
                // V6_NowSelect_CDC, not from a name parsed out of cmd.
                if (this.LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Key)
                {

                    if (this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue.Count == 0)
                        return false;

                    for (int i = 0; i < this.LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts; i++)
                    {
                        this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_SLK].ListArray.Add(this.LocalVariable.VarCDCTool_Multi.MutualKey[i]);
                    }

                    int iHEX;

                    // The Y entry comes from the last two bytes of the whole buffer: readLen - 2
                    // is the low byte and readLen - 1 is the high byte.
                    iHEX = (int)(InBuffer[readLen - 1] << 8 | InBuffer[readLen - 2]);

                    this.LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_SLK].ListArray.Add(iHEX);
                }
            }
            else if (cmd == enCDC_DecodeType.SELF_XY_KEY.ToString())
            {
                // Same packing as the non-Wifi self key branch, except it starts at 0 and returns
                // false once the cursor passes the buffer end.
                int iStarAddr = 0;

                foreach (enSelf item in ThirdPartyTools.EnumTool.EnumToList<enSelf>())
                {
                    int iTotleLen = this.LocalVariable.VarCDCTool_Multi.SelfKey[item].Length;
                    for (int i = 0; i < iTotleLen; i++)
                    {
                        if (iStarAddr >= readLen)
                            return false;

                        this.LocalVariable.VarCDCTool_Multi.SelfKey[item][i] = (InBuffer[iStarAddr + 1] << 8) | InBuffer[iStarAddr + 0];
                        iStarAddr += 2;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Appends pen readings to Orig_PenData, with the counts given by cmd as "X;Y" in decimal.
        /// The cmd is echoed to the console.
        /// </summary>
        public override bool Wifi_Decode_CDC_PenRawData(ref byte[] InBuffer, string cmd)
        {
            Console.WriteLine("cmd: {0}" , cmd);

            int ReadLen_XSize = Convert.ToInt32(cmd.Split(';')[0]);
            int ReadLen_YSize = Convert.ToInt32(cmd.Split(';')[1]);
            // This is a count of values, not bytes. For example, "4;3" gives 7 values read from
            // bytes 0..13.
            int totebyte = ReadLen_XSize + ReadLen_YSize;
            int iDataCnt = 0;
            int iInBufferAddr = 0;
            while (iDataCnt < totebyte)
            {
                short EndIndex;
                EndIndex = (short)(InBuffer[iInBufferAddr] | (InBuffer[iInBufferAddr + 1] << 8));
                // As in Decode_CDC_PenRawData, lists that are already full take nothing more.
                // Values beyond both limits are read from the buffer and then discarded.
                if (this.LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Count < ReadLen_XSize)
                    this.LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Add(EndIndex);
                else if (this.LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Count < ReadLen_YSize)
                    this.LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Add(EndIndex);

                iDataCnt++;
                iInBufferAddr += 2;
            }
            return true;
        }

    }
}
