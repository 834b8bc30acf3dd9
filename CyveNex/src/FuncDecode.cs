/*
 * Decodes raw controller report bytes into the panel data held by the shared LocalVariable object,
 * covering mutual, self, open, noise-frequency, tuning and charge-curve reports. Most decoders
 * take an upper-cased format string "command;parameters". The command part is split on ':' into
 * positional fields whose values follow a comma, and the parameter part into "NAME,value" entries
 * found by substring search. The mutual, self and HID open decoders walk the buffer in 64-byte
 * packets, read 8- or 16-bit little-endian values and move a channel cursor that wraps at the
 * panel width. Subclasses supply the abstract per-command and Wifi entries, and each decoder
 * writes state that the caller reads afterwards.
 */
using System;
using System.Collections.Generic;
using CommonExt;
using System.Linq;
using ThirdPartyTools;
using System.Text.RegularExpressions;
namespace CyveNex
{
    /// <summary>
    /// Base for decoders bound to one NotStaticVar; the shared parsers are implemented here, and
    /// the per-command and Wifi decode entries are left to subclasses.
    /// </summary>
    abstract public class FuncDecode
    {
        /// <summary>
        /// Read for panel sizes through Var_Multi.DevPanelInfo and written with results through
        /// VarCDCTool_Multi, TuningVar, NoiseFrqVar and ChargeCurveVar.
        /// </summary>
        protected NotStaticVar LocalVariable;

        public abstract bool Decode_CDC_SelfRawData(int iDataLen, byte[] InBuffer, string DecodeFormat);
        public abstract bool Decode_CDC_MutualRawData(int iDataLen, byte[] InBuffer, string DecodeFormat);
        public abstract bool Decode_CDC_KeyRawData(int ReturnLength, byte[] InBuffer, string DecodeFormat);
        public abstract bool Decode_CDC_ShortData(int inReturnLen, byte[] InBuffer, string DecodeFormat);
        public abstract bool Decode_CDC_PenRawData(int iDataLen, byte[] InBuffer, string DecodeFormat);
        public abstract bool Wifi_Decode_CDC_ShortData(ref byte[] InBuffer, string cmd);
        public abstract bool Wifi_Decode_CDC_MutualRawData(ref byte[] InBuffer, string cmd);
        public abstract bool Wifi_Decode_CDC_SelfRawData(ref byte[] InBuffer, string cmd);
        public abstract bool Wifi_Decode_CDC_KeyRawData(ref byte[] InBuffer, string cmd);
        public abstract bool Wifi_Decode_CDC_PenRawData(ref byte[] InBuffer, string cmd);

        /// <summary>
        /// Used by the mutual, self and HID open parsers to turn the hex length field of the
        /// command string into an int.
        /// </summary>
        protected DynamicTool MyTool = new DynamicTool();
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="_LocalVariable"></param>
        public FuncDecode(ref NotStaticVar _LocalVariable)
        {
            // Every decoder reads panel dimensions from, and stores decoded values into, the
            // object kept here.
            this.LocalVariable = _LocalVariable;
        }
        /// <summary>
        /// CDC Mutual Decode
        /// </summary> 
        public bool Parse_CDC_MutualRawData(List<byte> InBuffer, string strDecodeFormat)
        {
            // An empty format or an empty buffer returns false before any field is parsed or any
            // array is written.
            if (string.IsNullOrEmpty(strDecodeFormat) || InBuffer.Count == 0)
            {
                return false;
            }
            // Upper-casing lets names and values match in any case; the format must contain a ';',
            // otherwise taking index 1 of the split throws.
            string strCMD = strDecodeFormat.ToUpper();
            string CmdInput = strCMD.Split(';')[0];
            string paramlist = strCMD.Split(';')[1];
            List<string> ListCmdInput = new List<string>(CmdInput.Split(':'));
            List<string> ListParamlist = new List<string>(paramlist.Split(':'));

            string ErrorMsg = "";
            // Command field 1 holds the report length in hex before its comma; fields 2, 3 and 4
            // hold, after their commas, the byte offsets of the row channel, the column channel
            // and the first data value in the first packet.
            int _RawDataLength = MyTool.HexStringToInt(ListCmdInput[1].Split(',')[0], HEX_TYPE.Len_16Bit, out ErrorMsg);
            int _RowIndex = int.Parse(ListCmdInput[2].Split(',')[1]);
            int _ColumnIndex = int.Parse(ListCmdInput[3].Split(',')[1]);
            int _HeaderIndex = int.Parse(ListCmdInput[4].Split(',')[1]);
            //先做HEADER
            string GetParameter = ListParamlist.Find(x => x.Contains("DATA_RESOLUTION_MUTUAL")); // 功能：CDC Mutual Decode Width設定
            // Each parameter is found by substring and its value is everything after the name and
            // comma; only the exact value "_16_BITS" selects 16-bit, and any other value gives
            // 8-bit.
            var result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"DATA_RESOLUTION_MUTUAL,(.*)");// 功能：CDC Mutual Decode Width設定
            bool Is16Bit = result.Groups[1].ToString() == "_16_BITS";// 功能：CDC Mutual Decode Width設定
            GetParameter = ListParamlist.Find(x => x.Contains("CDC_SIGNED_MUTUAL"));
            result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"CDC_SIGNED_MUTUAL,(.*)");
            bool IsSign = result.Groups[1].ToString() == "_SIGNED";
            GetParameter = ListParamlist.Find(x => x.Contains("DECODECUTS"));
            result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"DECODECUTS,(.*)");
            // Number of 64-byte packets to walk; if DECODECUTS is absent, GetParameter is null and
            // Regex.Match throws.
            int decodecuts = Convert.ToInt32(result.Groups[1].ToString());
            int LoopIndex = 0;
            int RawsCounter = 0;
            // Two bytes of the stated length are excluded, so a length of 0x24 (36) leaves 34
            // bytes, which is 17 values at 16-bit or 34 at 8-bit per packet.
            _RawDataLength = _RawDataLength - 2;
            int iTempLen = Is16Bit ? _RawDataLength / 2 : _RawDataLength;
            int sRowChannel;
            int sColChannel = 0;
            for (int i = 0; i < decodecuts; i++)
            {
                // Each packet carries its own starting row and column at the same offsets, shifted
                // by 64 bytes per cut.
                sRowChannel = InBuffer[_RowIndex + LoopIndex];
                sColChannel = InBuffer[_ColumnIndex + LoopIndex];
                if (sRowChannel >= LocalVariable.Var_Multi.DevPanelInfo.iAA_Y || sColChannel >= LocalVariable.Var_Multi.DevPanelInfo.iAA_X)
                {//超過行列的就不用解了,先不知道是x還是y，直接作可保護,先這邊判斷因為怕解到pen
                    break;
                }
                for (int j = 0; j < iTempLen; j++)// (output_max_length - ignoreData) 34
                {
                    // Once the active-area point count is reached, this break fires again at the
                    // start of every later cut because the counter no longer changes, so no
                    // further values are written.
                    if (RawsCounter == LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points)
                    {
                        break;
                    }
                    // 16-bit values sit two bytes apart and 8-bit values one byte apart, counted
                    // from the data offset inside the current packet.
                    int sDataIndex = Is16Bit ? _HeaderIndex + (j * 2) + LoopIndex : _HeaderIndex + j + LoopIndex;


                    if (Is16Bit)
                    {
                        if (IsSign)
                        {
                            // Low byte first; bytes 0xFF, 0xFF store -1 when signed and 65535 when
                            // unsigned. The first index of MutualData is the column, bounded by
                            // iAA_X.
                            LocalVariable.VarCDCTool_Multi.MutualData[sColChannel, sRowChannel] = (short)((InBuffer[sDataIndex + 1] << 8) | InBuffer[sDataIndex]);
                        }
                        else
                        {
                            LocalVariable.VarCDCTool_Multi.MutualData[sColChannel, sRowChannel] = (ushort)((InBuffer[sDataIndex + 1] << 8) | InBuffer[sDataIndex]);
                        }
                    }
                    else
                    {
                        if (IsSign)
                        {
                            // The signed cast reinterprets the byte, so 0xFF stores -1; the
                            // unsigned branch stores 255.
                            LocalVariable.VarCDCTool_Multi.MutualData[sColChannel, sRowChannel] = (sbyte)(InBuffer[sDataIndex]);
                        }
                        else
                        {
                            LocalVariable.VarCDCTool_Multi.MutualData[sColChannel, sRowChannel] = InBuffer[sDataIndex];
                        }
                    }
                    RawsCounter++;
                    // The column wraps at iAA_X: with iAA_X 3, writing column 2 of row 0 moves the
                    // cursor to column 0 of row 1.
                    bool IsLastCol = sColChannel == LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1;
                    sColChannel = IsLastCol ? 0 : sColChannel + 1;
                    sRowChannel = IsLastCol ? sRowChannel + 1 : sRowChannel;
                    // Reaching row iAA_Y means the whole grid has been filled, so the decode ends
                    // at once even if cuts remain.
                    if (sRowChannel == LocalVariable.Var_Multi.DevPanelInfo.iAA_Y)
                    {
                        return true;
                    }
                }
                // Moves the row, column and data offsets together to the next 64-byte packet.
                LoopIndex += 64;

                // Stops once the next packet's row or column byte would lie past the end of the
                // buffer.
                if (_RowIndex + LoopIndex >= InBuffer.Count || _ColumnIndex + LoopIndex >= InBuffer.Count)
                {
                    break;
                }
            }
            // True is also returned when the cuts run out or a break fires before the grid is
            // full, so the result alone does not show that every point was written.
            return true;
        }
        /// <summary>
        /// CDC Self Decode
        /// </summary> 
        public bool Parse_CDC_SelfRawData(List<byte> InBuffer, string DecodeFormat)
        {
            if (string.IsNullOrEmpty(DecodeFormat))
            {
                return false;
            }
            if (InBuffer.Count == 0)
            {
                return false;
            }
            string strCMD = DecodeFormat.ToUpper();
            string CmdInput = strCMD.Split(';')[0];
            string paramlist = strCMD.Split(';')[1];
            List<string> ListCmdInput = new List<string>(CmdInput.Split(':'));

            List<string> ListParamlist = new List<string>(paramlist.Split(':'));

            // Self uses its own width and sign parameter names, with the same exact-match rule as
            // the mutual decoder.
            string GetParameter = ListParamlist.Find(x => x.Contains("DATA_RESOLUTION_SELF"));// 功能：CDC Self Decode Width設定
            var result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"DATA_RESOLUTION_SELF,(.*)");// 功能：CDC Self Decode Width設定
            bool IS16Bit = result.Groups[1].ToString() == "_16_BITS";// 功能：CDC Self Decode Width設定

            GetParameter = ListParamlist.Find(x => x.Contains("CDC_SIGNED_SELF"));
            result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"CDC_SIGNED_SELF,(.*)");
            bool IsSign = result.Groups[1].ToString() == "_SIGNED";

            GetParameter = ListParamlist.Find(x => x.Contains("DECODECUTS"));
            result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"DECODECUTS,(.*)");
            int decodecuts = Convert.ToInt32(result.Groups[1].ToString());

            string ErrorMsg = "";
            // Command field 2 is the offset of the packet type byte, field 3 the offset of the
            // starting channel byte and field 4 the offset of the first data value; fields 2 and 3
            // become 0 if TryParse fails, while a bad field 4 throws.
            int _RawDataLength = MyTool.HexStringToInt(ListCmdInput[1].Split(',')[0], HEX_TYPE.Len_16Bit, out ErrorMsg);
            int _HeaderIndex;
            int.TryParse(ListCmdInput[2].Split(',')[1], out _HeaderIndex);
            int _BufferCount;
            int.TryParse(ListCmdInput[3].Split(',')[1], out _BufferCount);
            int _DataIndex = Convert.ToInt32(ListCmdInput[4].Split(',')[1]);

            //先做HEADER
            //先做Header錯新版韌體可能會少1個byte, Len不一定完全正確
            int iTempLen = IS16Bit ? (_RawDataLength / 2) - 1 : _RawDataLength - 2;
            // The lengths above give 17 values at 16-bit or 34 at 8-bit for a length of 0x24 (36);
            // HeaderLoopIndex shifts the channel and data offsets 64 bytes per cut.
            int HeaderLoopIndex = 0;
            int RawsCounter = 0;
            for (int i = 0; i < decodecuts; i++)
            {
                // The channel is incremented after every value, so one packet fills consecutive
                // channels starting here.
                int sChannel = InBuffer[_BufferCount + HeaderLoopIndex];// 新版韌體會多一個Ack Byte, 這邊使用只能忽略掉, 因為 header Package會不固定

                for (int j = 0; j < iTempLen; j++)// (output_max_length - ignoreData) 34
                {

                    // The counter is compared before it grows, so X+Y values are written and the
                    // next iteration returns true; with X 20 and Y 12 the 33rd iteration returns.
                    if (RawsCounter++ >= LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X + LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_Y)
                    {
                        return true;
                    }
                    int sDataIndex = 0, sCHIndex = 0;
                    if (IS16Bit)
                    {
                        sDataIndex = _DataIndex + (j * 2) + HeaderLoopIndex;
                        // The type byte picks the target: 0x00 numbers channels across X first and
                        // then Y, 0x01 indexes Y directly; any other value writes nothing, though
                        // the counter and channel still advance.
                        if (InBuffer[_HeaderIndex] == 0x00)
                        {
                            if (sChannel < LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X)
                            {
                                if (IsSign)
                                {
                                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][sChannel] = (short)((InBuffer[sDataIndex + 1] << 8) | InBuffer[sDataIndex]);
                                }
                                else
                                {
                                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][sChannel] = (ushort)((InBuffer[sDataIndex + 1] << 8) | InBuffer[sDataIndex]);
                                }
                            }
                            else
                            {
                                // Channels past the X count continue into Y: with X 20, a packet
                                // starting at channel 18 writes X[18], X[19], then Y[0].
                                sCHIndex = sChannel - LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X;
                                if (IsSign)
                                {
                                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][sCHIndex] = (short)((InBuffer[sDataIndex + 1] << 8) | InBuffer[sDataIndex]);
                                }
                                else
                                {
                                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][sCHIndex] = (ushort)((InBuffer[sDataIndex + 1] << 8) | InBuffer[sDataIndex]);
                                }
                            }
                        }

                        else if (InBuffer[_HeaderIndex] == 0x01)
                        {
                            // The channel is not offset by the X count here, so the packet's start
                            // channel is already a Y index.
                            if (IsSign)
                            {
                                LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][sChannel] = (short)((InBuffer[sDataIndex + 1] << 8) | InBuffer[sDataIndex]);
                            }
                            else
                            {
                                LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][sChannel] = (ushort)((InBuffer[sDataIndex + 1] << 8) | InBuffer[sDataIndex]);
                            }
                        }
                    }
                    else
                    {
                        sDataIndex = _DataIndex + j + HeaderLoopIndex;
                        // Same type-byte mapping as the 16-bit branch, with one byte per value.
                        if (InBuffer[_HeaderIndex] == 0x00)
                        {
                            if (sChannel < LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X)
                            {
                                if (IsSign)
                                {
                                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][sChannel] = (sbyte)InBuffer[sDataIndex];
                                }
                                else
                                {
                                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][sChannel] = InBuffer[sDataIndex];
                                }
                            }
                            else
                            {
                                sCHIndex = sChannel - LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X;
                                if (IsSign)
                                {
                                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][sCHIndex] = (sbyte)InBuffer[sDataIndex];
                                }
                                else
                                {
                                    LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][sCHIndex] = InBuffer[sDataIndex];
                                }
                            }
                        }
                        else if (InBuffer[_HeaderIndex] == 0x01)
                        {
                            if (IsSign)
                            {
                                LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][sChannel] = (sbyte)InBuffer[sDataIndex];
                            }
                            else
                            {
                                LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][sChannel] = InBuffer[sDataIndex];
                            }
                        }
                    }
                    sChannel++;
                }
                // Packet offset and type-byte offset advance together, so each cut is routed by
                // its own type byte.
                HeaderLoopIndex += 64;
                _HeaderIndex += 64;
            }
            // Also reached when the cuts run out before X+Y values have been written.
            return true;



        }
        /// <summary>
        /// FW Mode 去解Decode原始封包 (x,y) 的值會帶原始封包中
        /// NewOpen判斷FW已經Run New Open All Free, 本身集不管Demo或直式H3Lite流程
        /// </summary>
        public bool Parse_NewOpen_Data_HID(List<byte> OneFrame, string DecodeFormat)
        {

            string strCMD = DecodeFormat.ToUpper();
            string CmDInput = strCMD.Split(';')[0];
            string paramlist = strCMD.Split(';')[1];
            List<string> ListCmdInput = new List<string>(CmDInput.Split(':'));
            List<string> ListParamlist = new List<string>(paramlist.Split(':'));

            string GetParameter = ListParamlist.Find(x => x.Contains("DECODECUTS"));
            var result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"DECODECUTS,(.*)");
            // DECODECUTS is taken as the second piece of a split on ',', so a value with another
            // comma keeps only its first part.
            int decodecuts = int.Parse(GetParameter.Split(',')[1]);



            string ErrorMsg = "";
            int _RawDataLength = MyTool.HexStringToInt(ListCmdInput[1].Split(',')[0], HEX_TYPE.Len_16Bit, out ErrorMsg);
            int _RowIndex;
            int.TryParse(ListCmdInput[2].Split(',')[1], out _RowIndex);
            int _ColumnIndex;
            int.TryParse(ListCmdInput[3].Split(',')[1], out _ColumnIndex);
            // Here field 2 is the offset of the starting X position, field 3 that of the starting
            // Y position, and field 4 the offset of the first value in each packet.
            int _HeaderIndex = Convert.ToInt32(ListCmdInput[4].Split(',')[1]);
            // The position bytes are read once from the first packet; later cuts continue from
            // where the cursor stopped.
            int sRow = OneFrame[_RowIndex];
            int sCol = OneFrame[_ColumnIndex];

            // The bound uses >, so a start equal to iAA_X or iAA_Y passes; as in the mutual CDC
            // decoder, the first MutualData index runs along X.
            if (sRow > LocalVariable.Var_Multi.DevPanelInfo.iAA_X || sCol > LocalVariable.Var_Multi.DevPanelInfo.iAA_Y)
            {
                return false;
            }

            int RawLength = 64;
            // Values fill each 64-byte packet from the data offset to its end, so an offset of 6
            // gives (64 - 6) / 2 = 29 values per cut.
            int idx = (RawLength - _HeaderIndex) / 2;
            for (int n = 0; n < decodecuts; n++)
            {
                int cmd_idx = n * RawLength;
                for (int i = 0; i < idx; i++)
                {
                    int raw_idx = _HeaderIndex + (i * 2) + cmd_idx;
                    // Unsigned little-endian pair with no sign handling: bytes 0x34, 0x12 store
                    // 4660.
                    LocalVariable.VarCDCTool_Multi.MutualData[sRow, sCol] = ((OneFrame[raw_idx + 1] << 8) | OneFrame[raw_idx]);
                    // X wraps at iAA_X and then Y advances: with iAA_X 3, position X 2 at Y 0
                    // becomes X 0 at Y 1.
                    bool IsLastRow = sRow == LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1;
                    sRow = IsLastRow ? 0 : sRow + 1;
                    sCol = IsLastRow ? sCol + 1 : sCol;

                    // && binds tighter than ||. The walk stops past the last Y row when the key
                    // mode is a hardware key, because key data fills one extra row. In every other
                    // mode except HW_Self_Key it stops on reaching iAA_Y. This test ends the whole
                    // decode, so no later cut is written past the walk's end.
                    if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode) &&
                       sCol > LocalVariable.Var_Multi.DevPanelInfo.iAA_Y || LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode != enKey_Mode.HW_Self_Key && sCol == LocalVariable.Var_Multi.DevPanelInfo.iAA_Y)
                    {
                        // HW Mode為Key時Key數會填滿後Col Size,若判斷sCol == DevicePanelInfo.iAA_Y會Break導致只解1筆Data.
                        return true;
                    }
                }
            }


            // Reached when every cut has been used before the end condition is met.
            return true;
        }
        /// <summary>
        /// Original 
        /// </summary> 
        public bool V3_Receive_Open_Data(int inReturnLen, byte[] InBuffer, string strReadCMD)
        {
            // Fixed layout: byte 4 is the starting TX (Y) channel, byte 5 the starting RX (X)
            // channel, and values begin at byte 6.
            int RXChanel = InBuffer[5];
            int TXChanel = InBuffer[4];
            int OffsetIndex = 0;
            int OffsetIndex2 = 0;
            // Same > bound as the HID open decoder, so a start equal to the limit is accepted.
            if (RXChanel > LocalVariable.Var_Multi.DevPanelInfo.iAA_X || TXChanel > LocalVariable.Var_Multi.DevPanelInfo.iAA_Y)
            {
                return false;
            }

            int tempRXChanel = RXChanel;
            int tempTXChanel = TXChanel;

            // (inReturnLen - 2) / 2 values are read: a return length of 64 gives 31 values taken
            // from bytes 6 through 67.
            OffsetIndex = (inReturnLen - 2) / 2;
            for (int i = 0; i < OffsetIndex; i++)
            {
                OffsetIndex2 = 6 + 2 * i;
                LocalVariable.VarCDCTool_Multi.MutualData[tempRXChanel, tempTXChanel] = (InBuffer[OffsetIndex2 + 1] << 8) | InBuffer[OffsetIndex2];   //16Bits (RL) to int24Bit
                // RX wraps at iAA_X, and each wrap moves TX to the next line.
                bool IsLastRX = tempRXChanel == LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1;
                tempRXChanel = (IsLastRX ? 0 : tempRXChanel + 1);
                tempTXChanel = (IsLastRX ? tempTXChanel + 1 : tempTXChanel);

                // The stop comes only after TX passes iAA_Y, so values are still written while TX
                // equals iAA_Y.
                if (tempTXChanel > LocalVariable.Var_Multi.DevPanelInfo.iAA_Y)
                {
                    break;
                }
            }
            return true;
        }
        /// <summary>
        ///   Use in V3 Only 用於掃Curve, 解2072個ms
        /// </summary> 
        public bool vbFreeCDC(int inReturnLen, byte[] InBuffer, string strReadCMD)
        {
            int DataSize = inReturnLen - 2;
            // Skips the six leading bytes and takes up to inReturnLen - 2 following bytes, each
            // widened to int; Take yields fewer if the buffer ends first.
            int[] rDataH = InBuffer.Skip(6).Take(DataSize).Select(x => (int)x).ToArray(); //高位

            // Appended, so each call extends the list; nothing here clears it between calls.
            LocalVariable.NoiseFrqVar.lsNoiseFrqData.AddRange(rDataH);
            return true;
        }
        /// <summary>
        /// Use in V6 Only  
        /// </summary> 
        public bool Receive_Tuning_Data(int inReturnLen, byte[] InBuffer, string DecodeFormat)
        {
            string strCMD = DecodeFormat.ToUpper();
            string CmDInput = strCMD.Split(';')[0];
            string paramlist = strCMD.Split(';')[1];
            List<string> ListCmdInput = new List<string>(CmDInput.Split(':'));
            List<string> ListParamlist = new List<string>(paramlist.Split(':'));

            // Each value comes from splitting "NAME,value" on ','; a missing name leaves
            // GetParameter null and the split throws.
            string GetParameter = ListParamlist.Find(x => x.Contains("DATASIZE"));
            int DataSize = Convert.ToInt32(GetParameter.Split(',')[1]);

            GetParameter = ListParamlist.Find(x => x.Contains("REVIDX"));
            int ReviceIndex = Convert.ToInt32(GetParameter.Split(',')[1]);

            GetParameter = ListParamlist.Find(x => x.Contains("DATASHIFT"));
            int rb_idx = Convert.ToInt32(GetParameter.Split(',')[1]);

            // Copies DATASIZE elements from InBuffer at offset DATASHIFT into iTuningDataOriginal
            // at REVIDX; Array.Copy throws if either range runs past its array.
            Array.Copy(InBuffer, rb_idx, LocalVariable.TuningVar.iTuningDataOriginal, ReviceIndex, DataSize);
            return true;
        }

        /// <summary>
        /// FW Mode 去解Noise Frq
        /// </summary> 
        public bool V6_Receive_NoiseFre_Data(int inReturnLen, byte[] InBuffer, string DecodeFormat)
        {
            string strCMD = DecodeFormat.ToUpper();
            string CmDInput = strCMD.Split(';')[0];
            string paramlist = strCMD.Split(';')[1];
            List<string> ListCmdInput = new List<string>(CmDInput.Split(':'));
            List<string> ListParamlist = new List<string>(paramlist.Split(':'));

            // A missing or unparsable REVIDX, FW_PREPACKETSIZE or DATASIZE each falls back to 0.
            string GetParameter = ListParamlist.Find(x => x.Contains("REVIDX"));
            int _ReportIndex = 0;
            if (GetParameter != null)
            {
                int.TryParse(GetParameter.Split(',')[1], out _ReportIndex);
            }
            GetParameter = ListParamlist.Find(x => x.Contains("FW_PREPACKETSIZE"));
            int FWPackSize = 0;
            if (GetParameter != null)
            {
                int.TryParse(GetParameter.Split(',')[1], out FWPackSize);
            }
            GetParameter = ListParamlist.Find(x => x.Contains("DATASIZE"));
            int DataSize = 0;
            if (GetParameter != null)
            {
                int.TryParse(GetParameter.Split(',')[1], out DataSize);
            }
            // Bytes in one X row of 16-bit values, e.g. iAA_X 20 gives 40.
            int LenPkg = LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;
            // The packet at REVIDX 0 is copied from its start; later packets skip FWPackSize %
            // LenPkg bytes, e.g. 58 % 40 = 18.
            int ReviceIndex = _ReportIndex == 0 ? 0 : FWPackSize % LenPkg;
            // A full packet moves unless the remainder DataSize - REVIDX is smaller: with REVIDX
            // 380, skip 18 and size 400, 380 + 58 - 18 = 420 is not below 400, so 20 bytes move.
            int MoveDataLen = _ReportIndex + FWPackSize - ReviceIndex < DataSize ? FWPackSize : DataSize - _ReportIndex;
            // A full packet is trimmed by the skip, so REVIDX 58 moves 58 - 18 = 40 bytes; the
            // test is on the value, so a remainder equal to FWPackSize is trimmed too.
            if (MoveDataLen == FWPackSize)
            {
                MoveDataLen -= ReviceIndex;
            }
            for (int i = 0; i < MoveDataLen; i++)
            {
                // Source bytes start after the six header bytes plus the skip, so a trimmed packet
                // reads InBuffer[24] onward into position REVIDX.
                LocalVariable.TuningVar.iTuningDataOriginal[_ReportIndex + i] = InBuffer[i + 6 + ReviceIndex];// ADD 6 normal 
            }
            _ReportIndex = _ReportIndex + MoveDataLen;

            if (_ReportIndex >= LocalVariable.TuningVar.iTuningDataOriginal.Length)
            {
                // 長度滿了就Index歸0 
                _ReportIndex = 0;
            }
            return true;
        }

        /// <summary>
        /// FW Mode 去解Charge Curve
        /// </summary> 
        public bool Receive_ChargeCurve_Data(int inReturnLen, byte[] InBuffer, string DecodeFormat)
        {
            string strCMD = DecodeFormat.ToUpper();
            string CmDInput = strCMD.Split(';')[0];
            string paramlist = strCMD.Split(';')[1];
            List<string> ListCmdInput = new List<string>(CmDInput.Split(':'));
            List<string> ListParamlist = new List<string>(paramlist.Split(':'));

            // DATA_START and DATA_RANGE select a window of the input; STEP_COUNTS times 18 bytes
            // of that window are kept, so 3 steps keep 54 bytes.
            string GetParameter = ListParamlist.Find(x => x.Contains("DATA_START"));
            var result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"DATA_START,(.*)");
            int _DataOffset = Convert.ToInt32(result.Groups[1].ToString());
            GetParameter = ListParamlist.Find(x => x.Contains("DATA_RANGE"));
            result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"DATA_RANGE,(.*)");
            int _DataRange = Convert.ToInt32(result.Groups[1].ToString());
            GetParameter = ListParamlist.Find(x => x.Contains("STEP_COUNTS"));
            result = System.Text.RegularExpressions.Regex.Match(GetParameter, @"STEP_COUNTS,(.*)");
            int _StepCount = Convert.ToInt32(result.Groups[1].ToString()) * 18;

            // The array is copied into a list so GetRange can slice it.
            List<byte> inputBuffer = InBuffer.ToList<byte>();

            // GetRange throws if DATA_START + DATA_RANGE exceeds the buffer, and the next call
            // throws if the step byte count exceeds DATA_RANGE.
            List<byte> _range = inputBuffer.GetRange(_DataOffset, _DataRange);
            // Appended to the existing list, so successive calls accumulate step data.
            LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.AddRange(_range.GetRange(0, _StepCount));

            return true;
        }
    }
}
