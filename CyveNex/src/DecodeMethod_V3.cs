/*
 * Decodes V3 raw-data packets into the store shared through LocalVariable: two self axes, an iAA_X
 * by iAA_Y mutual grid, a key array and short-data lists. Packet decoders split a format string on
 * ';' into command and data fields, read the header bytes it points to for a start position, and
 * copy payload from byte 6, so successive calls fill one frame. Short data collects in a private
 * 256-byte buffer until a packet reaches the configured range. WiFi decoders read a bare payload
 * per the selected CDC mode, filling each target from its start. Neither path decodes pen data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ThirdPartyTools;
using LocalVariable = CommonExt.NotStaticVar;

namespace CyveNex
{
    #region V3 協議物件套件內容

    /// <summary>
    /// Implements the FuncDecode decode methods for the V3 packet layout; apart from the shared
    /// state reached through LocalVariable, its only own state is the short-data assembly buffer.
    /// </summary>
    public class DecodeMethod_V3 : FuncDecode
    {
        /// <summary>
        /// Assembly buffer for Decode_CDC_ShortData, kept across calls so successive packets can
        /// fill it at the offsets they carry. It is never cleared, so bytes from an earlier round
        /// stay until a later packet overwrites them.
        /// </summary>
        private byte[] iMutual_V3_Short = new byte[256];

        /// <summary>
        /// Passes the shared state to the base class and keeps it in LocalVariable, through which
        /// every decode method below reads panel size and CDC settings and writes its decoded
        /// values.
        /// </summary>
        public DecodeMethod_V3(ref CommonExt.NotStaticVar _LocalVariable) : base(ref _LocalVariable)
        {
            LocalVariable = _LocalVariable;
        }

        /// <summary>
        /// 進行CDC_Self原始資料解析的動作
        /// </summary>
        /// <param name="iDataLen">封包長度</param>
        /// <param name="InBuffer">CDC_Self原始資料內容</param>
        /// <param name="DecodeFormat">格式</param>
        /// <returns></returns>
        public override bool Decode_CDC_SelfRawData(int iDataLen, byte[] InBuffer, string DecodeFormat)
        {
            //檢查DecodeFormat是否正確
            if (string.IsNullOrEmpty(DecodeFormat))
            {
                // Without a format string there are no index fields to read, so nothing is decoded
                // and no state changes.
                return false;
            }
            //統一換成大寫做解析
            string StrDecodeFormat = DecodeFormat.ToUpper();
            //分割cmd的格式：依照「;」符號區分
            string DecodeCMDID = StrDecodeFormat.Split(';')[0];
            //分割DATA的格式：依照「;」符號區分
            string DecodeDATAID = StrDecodeFormat.Split(';')[1];
            //分割出URAT Type與內容封包格式：依照「:」符號區分CMD
            List<string> DecodeCMD = new List<string>(DecodeCMDID.Split(':'));
            //分割出URAT Type與內容封包格式：依照「:」符號區分DATA
            List<string> DecodeData = new List<string>(DecodeDATAID.Split(':'));
            //解析出Index_X值
            int iTempXLocation = 0; //暫時儲存位置用
            // The CMD section is split on ':' and each field on ','; the second item of field 2 is
            // the byte index of the axis flag in InBuffer, and that of field 3 the index of the
            // start position. A number that does not parse leaves 0, so byte 0 is read.
            int.TryParse(DecodeCMD[2].Split(',')[1], out iTempXLocation);
            // rx works as an axis flag: 0 while X values are being filled, 1 once filling has
            // moved on to the Y axis.
            int rx = InBuffer[iTempXLocation]; //封包中X軸狀態按鍵
            //解析出Index_Y值
            int.TryParse(DecodeCMD[3].Split(',')[1], out iTempXLocation);
            int ry = InBuffer[iTempXLocation]; //封包中Y軸狀態按鍵
            // ry is the position within the current axis where this packet's first value lands,
            // which lets one frame arrive over several packets; 255 ends the call before any
            // write.
            if (ry == 255) //封包中Y軸狀態按鍵等於0xFF就代表是繼續上一個封包中斷地方保留下來的數據，因此這邊會直接結束，並且告知外部正常
            {
                return false;
            }
            //根據封包中設定的格式確認Point的Bit陣式由哪一個類別做解析
            string _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("DATA_RESOLUTION_SELF"));
            // Find returns the first DATA field containing the key and the regex captures
            // everything after the comma; only the exact text _16_BITS selects two-byte values. If
            // no field contains the key, Find returns null and Regex.Match throws.
            Match match = Regex.Match(_Temp_RawDataFormat, @"DATA_RESOLUTION_SELF,(.*)");
            bool _16_Bits = ((match.Groups[1].ToString() == "_16_BITS") ? true : false);
            //根據封包中設定的格式確認Point有號數/無號數的解析方式
            _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("CDC_SIGNED_SELF"));
            match = Regex.Match(_Temp_RawDataFormat, @"CDC_SIGNED_SELF,(.*)");
            // Only the exact text _SIGNED selects signed conversion; since the format was
            // upper-cased first, the setting may be written in any case.
            bool _Signed = ((match.Groups[1].ToString() == "_SIGNED") ? true : false);
            //封包長度扣除封包中設定不是Data的內容 取得Data的內容長度
            int DataLen = iDataLen - 2;
            if (_16_Bits) //如果是2Byte做解析的一筆數據
            {
                // Here the header length counts values, not bytes: iDataLen - 2 values are
                // expected, so the byte span is doubled and the loop steps by 2. For iDataLen 10
                // the loop runs 8 times over bytes 6 to 21.
                DataLen *= 2;//封包長度在乘上2 得到2Byte解析的數據內容總長度
                for (int i = 0; i < DataLen; i += 2)
                {
                    CommonExt.enSelf Port;
                    // A position at or beyond iAA_X also selects Y, so such a start value is
                    // written to the Y axis even while rx is still 0.
                    if ((ry >= LocalVariable.Var_Multi.DevPanelInfo.iAA_X) || (rx == 1)) //判斷出來的Port
                    {
                        Port = CommonExt.enSelf.Y;
                    }
                    else
                    {
                        Port = CommonExt.enSelf.X;
                    }
                    //超過應解析出來的Array長度就跳出迴圈
                    if (ry >= LocalVariable.VarCDCTool_Multi.SelfData[Port].Length)
                    {
                        // Stops before writing past the end of the chosen axis array; values
                        // already written stay and the method still returns true.
                        break;
                    }
                    //以下為2Byte做解析動作的取得SelfData[軸向、位置]數值 
                    //目前Bit數和無號數及有號數要分開處理
                    if (_Signed)
                    {
                        // Payload starts at byte 6 and is little-endian: low byte at i + 6, high
                        // byte at i + 7. The short cast turns 0xFF 0xFF into -1, while the ushort
                        // cast below keeps it as 65535.
                        LocalVariable.VarCDCTool_Multi.SelfData[Port][ry] = (short)(InBuffer[i + 7] << 8 | InBuffer[i + 6]);
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[Port][ry] = (ushort)(InBuffer[i + 7] << 8 | InBuffer[i + 6]);
                    }
                    //下面的 if...else 兩個判斷式組合起來可達到模擬陣列資料結構的方式來使用
                    //因為X的部分必需要一個一個塞進去 而Y的負相只需要跑一行
                    //當Array其中一個資料滿了之後就要跳到下一個位置來記錄
                    if ((ry == LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1) && (rx == 0))
                    {
                        // After the last X slot the walk restarts at position 0 on the Y axis;
                        // with iAA_X 3 and iAA_Y 2, a frame starting at 0 fills X[0..2], then
                        // Y[0..1], and the check below ends it after five values.
                        ry = 0;
                        rx = 1;
                    }
                    else
                    {
                        ry += 1;
                    }
                    //做完解析後，如果X/Y數值相當於Panel整體設定則直接離開迴圈
                    if ((ry == LocalVariable.Var_Multi.DevPanelInfo.iAA_Y) && (rx == 1))
                    {
                        // Ending once Y is full means any payload left in the packet is ignored.
                        break;
                    }
                }
            }
            else //如果是1Byte做解析的一方數據
            {
                // In one-byte mode each payload byte is one value, so iDataLen - 2 bytes are read
                // from byte 6 onward.
                for (int i = 0; i < DataLen; i++)
                {
                    CommonExt.enSelf Port;
                    if ((ry >= LocalVariable.Var_Multi.DevPanelInfo.iAA_X) || (rx == 1)) //判斷出來的Port
                    {
                        Port = CommonExt.enSelf.Y;
                    }
                    else
                    {
                        Port = CommonExt.enSelf.X;
                    }
                    //以下為1Byte做解析動作的取得SelfData[軸向、位置]數值 
                    //目前Bit數和無號數及有號數要分開處理
                    if (_Signed)
                    {
                        // The sbyte cast maps bytes 0x80 to 0xFF onto -128 to -1; the unsigned
                        // branch keeps 0 to 255.
                        LocalVariable.VarCDCTool_Multi.SelfData[Port][ry] = (sbyte)InBuffer[i + 6];
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[Port][ry] = InBuffer[i + 6];
                    }
                    //下面的 if...else 兩個判斷式組合起來可達到模擬陣列資料結構的方式來使用
                    //因為X的部分必需要一個一個塞進去 而Y的負相只需要跑一行
                    //當Array其中一個資料滿了之後就要跳到下一個位置來記錄
                    if ((ry == LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1) && (rx == 0))
                    {
                        ry = 0;
                        rx = 1;
                    }
                    else
                    {
                        ry += 1;
                    }
                    //做完解析後，如果X/Y數值相當於Panel整體設定則直接離開迴圈
                    if ((ry == LocalVariable.Var_Multi.DevPanelInfo.iAA_Y) && (rx == 1))
                    {
                        break;
                    }
                }
            }
            // Reached for every packet whose start byte was not 255, even when the loop wrote
            // nothing, for example when iDataLen is 2 or less.
            return true;
        }

        /// <summary>
        /// 進行CDC_Mutual原始資料解析的動作
        /// </summary>
        /// <param name="inReturnLen">封包長度</param>
        /// <param name="InBuffer">CDC_Mutual原始資料內容</param>
        /// <param name="strReadCMD">格式</param>
        /// <returns></returns>
        public override bool Decode_CDC_MutualRawData(int inReturnLen, byte[] InBuffer, string strReadCMD)
        {
            //統一換成大寫做解析
            string StrDecodeFormat = strReadCMD.ToUpper();
            //分割cmd的格式：依照「;」符號區分
            string DecodeCMDID = StrDecodeFormat.Split(';')[0];
            //分割DATA的格式：依照「;」符號區分
            string DecodeDATAID = StrDecodeFormat.Split(';')[1];
            //分割出URAT Type與內容封包格式：依照「:」符號區分CMD
            List<string> DecodeCMD = new List<string>(DecodeCMDID.Split(':'));
            //分割出URAT Type與內容封包格式：依照「:」符號區分DATA
            List<string> DecodeData = new List<string>(DecodeDATAID.Split(':'));
            //解析出Index_Y值
            int iTempXLocation = 0; //暫時儲存位置用
            // Mutual packets swap the roles of the fields: field 2 locates the start row ry and
            // field 3 the start column rx of this packet within the grid.
            int.TryParse(DecodeCMD[2].Split(',')[1], out iTempXLocation);
            int ry = InBuffer[iTempXLocation]; //封包中Y軸狀態按鍵
            //解析出Index_X值
            int.TryParse(DecodeCMD[3].Split(',')[1], out iTempXLocation);
            int rx = InBuffer[iTempXLocation]; //封包中X軸狀態按鍵
            if (rx == 255)//封包中X軸狀態按鍵等於0xFF就代表是繼續上一個封包中斷地方保留下來的數據，因此這邊會直接結束，並且告知外部正常
            {
                // A column byte of 255 ends the call with false before anything is written.
                return false;
            }
            //根據封包中設定的格式確認Point的Bit陣式由哪一個類別做解析    
            string _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("DATA_RESOLUTION_MUTUAL"));
            Match match = Regex.Match(_Temp_RawDataFormat, @"DATA_RESOLUTION_MUTUAL,(.*)");
            bool _16_Bits = ((match.Groups[1].ToString() == "_16_BITS") ? true : false);
            //根據封包中設定的格式確認Point有號數/無號數的解析方式
            _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("CDC_SIGNED_MUTUAL"));
            match = Regex.Match(_Temp_RawDataFormat, @"CDC_SIGNED_MUTUAL,(.*)");
            bool _Signed = ((match.Groups[1].ToString() == "_SIGNED") ? true : false);

            //計算封包中總共有少個數據
            int iTotalDataLen = 0;
            int iByteBuf = 0;

            // Start coordinates beyond the panel size are rejected; a value equal to iAA_X or
            // iAA_Y still passes this check.
            if ((rx > LocalVariable.Var_Multi.DevPanelInfo.iAA_X) ||
                     (ry > LocalVariable.Var_Multi.DevPanelInfo.iAA_Y))
            {
                return false;
            }

            if (_16_Bits) //如果是2Byte做解析的數據
            {
                // The header length becomes a value count by removing 2 and halving: inReturnLen
                // 66 gives 32 values read from bytes 6 to 69.
                iTotalDataLen = ((inReturnLen - 2) / 2);//封包長度在減掉不是Data部分的封包資料長度
                for (int i = 0; i < iTotalDataLen; i++)
                {
                    // Each value sits at 6 + 2i, low byte first.
                    iByteBuf = 6 + (2 * i);
                    //以下為2Byte做解析動作的取得IC_AA_CDC_Mutual_Arr資料 存回 TempRawData_Mutual[座標X,座標Y]
                    //目前Bit數和無號數及有號數要分開處理
                    if (_Signed)
                    {
                        // MutualData is indexed [column, row]; short gives a signed 16-bit value,
                        // ushort an unsigned one.
                        LocalVariable.VarCDCTool_Multi.MutualData[rx, ry] = (short)((InBuffer[iByteBuf]) | (InBuffer[iByteBuf + 1] << 8));
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.MutualData[rx, ry] = (ushort)((InBuffer[iByteBuf]) | (InBuffer[iByteBuf + 1] << 8));
                    }
                    //下面的 if...else 兩個判斷式組合起來可達到模擬陣列資料結構的方式來使用
                    //當Array其中一個資料滿了之後才可以往下一個位置跳
                    bool _Flag = (rx == LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1);
                    // Raster walk: the column advances up to iAA_X - 1, then wraps to 0 and the
                    // row advances. With iAA_X 4 and a start at column 2, row 1, the cells go
                    // [2,1], [3,1], [0,2], [1,2].
                    rx = (_Flag == false) ? rx + 1 : 0;
                    ry = (_Flag == false) ? ry : ry + 1;
                    //做完解析後，如果X/Y數值相當於Panel整體設定則直接離開迴圈
                    if (ry == LocalVariable.Var_Multi.DevPanelInfo.iAA_Y)
                    {
                        // Leaving when the row reaches iAA_Y stops the last packet of a frame from
                        // writing below the bottom row.
                        break;
                    }
                }
            }
            else //如果是1Byte做解析的數據
            {
                // In one-byte mode every byte after the 2 non-data bytes is one value, read from
                // offset 6.
                iTotalDataLen = (inReturnLen - 2);
                for (int i = 0; i < iTotalDataLen; i++)
                {
                    if (_Signed)
                        LocalVariable.VarCDCTool_Multi.MutualData[rx, ry] = (sbyte)InBuffer[i + 6];
                    else
                        LocalVariable.VarCDCTool_Multi.MutualData[rx, ry] = InBuffer[i + 6];
                    //下面的 if...else 兩個判斷式組合起來可達到模擬陣列資料結構的方式來使用
                    //當Array其中一個資料滿了之後才可以往下一個位置跳
                    bool _Flag = (rx == LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1);
                    rx = (_Flag == false) ? rx + 1 : 0;
                    ry = (_Flag == false) ? ry : ry + 1;
                    //做完解析後，如果X/Y數值相當於Panel整體設定則直接離開迴圈
                    if (ry == LocalVariable.Var_Multi.DevPanelInfo.iAA_Y)
                    {
                        break;
                    }
                }
            }
            // Returns true whenever the start coordinates were accepted, however many cells the
            // packet filled.
            return true;
        }

        /// <summary>
        /// 進行CDC_Pen原始資料解析的動作
        /// </summary>
        /// <param name="inReturnLen">封包長度</param>
        /// <param name="InBuffer">CDC_Pen原始資料內容</param>
        /// <param name="DecodeFormat">格式</param>
        /// <returns></returns>
        public override bool Decode_CDC_PenRawData(int inReturnLen, byte[] InBuffer, string DecodeFormat)
        {
            // Pen data is not decoded by this class; the call reports false and changes no state.
            return false;
        }

        /// <summary>
        /// 進行CDC_Key原始資料解析的動作
        /// </summary>
        /// <param name="iDataLen">封包長度</param>
        /// <param name="InBuffer">CDC_Key原始資料內容</param>
        /// <param name="DecodeFormat">格式</param>
        /// <returns></returns>
        public override bool Decode_CDC_KeyRawData(int iDataLen, byte[] InBuffer, string DecodeFormat)
        {
            if (string.IsNullOrEmpty(DecodeFormat))
            {
                return false;
            }
            // An empty buffer is refused up front, before the format is parsed.
            if (InBuffer.Length == 0)
            {
                return false;
            }
            //統一換成大寫做解析
            string StrDecodeFormat = DecodeFormat.ToUpper();
            //分割cmd的格式：依照「;」符號區分
            string DecodeCMDID = StrDecodeFormat.Split(';')[0];
            //分割DATA的格式：依照「;」符號區分
            string DecodeDATAID = StrDecodeFormat.Split(';')[1];
            //分割出URAT Type與內容封包格式：依照「:」符號區分CMD
            List<string> DecodeCMD = new List<string>(DecodeCMDID.Split(':'));
            //分割出URAT Type與內容封包格式：依照「:」符號區分DATA
            List<string> DecodeData = new List<string>(DecodeDATAID.Split(':'));
            //解析出數據的封包長度
            string strTemp = "";
            // The key count comes from the first item of CMD field 1, read as a hex string by
            // MyTool.HexStringToInt.
            int _Len = MyTool.HexStringToInt(DecodeCMD[1].Split(',')[0], HEX_TYPE.FW, out strTemp);
            //解析出數據封包長度扣除的長度
            int _Decrease = Convert.ToInt32(DecodeCMD[4].Split(',')[1]);
            //根據封包中設定的格式確認Point的Bit陣式由哪一個類別做解析
            string _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("DATA_RESOLUTION_MUTUAL"));
            // Key values follow the mutual resolution and sign settings; the format has no
            // key-specific fields for them.
            Match match = Regex.Match(_Temp_RawDataFormat, @"DATA_RESOLUTION_MUTUAL,(.*)");
            bool _16_Bits = ((match.Groups[1].ToString() == "_16_BITS") ? true : false);
            //根據封包中設定的格式確認Point有號數/無號數的解析方式
            _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("CDC_SIGNED_MUTUAL"));
            match = Regex.Match(_Temp_RawDataFormat, @"CDC_SIGNED_MUTUAL,(.*)");
            bool _Signed = ((match.Groups[1].ToString() == "_SIGNED") ? true : false);
            //2020/2/25 已知V3.7.20.0003.N回傳的MutualKey的封包長度有誤
            //目前提供要求韌助由UI層做判斷加以驅誤
            _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("STDEVICETYPE"));
            match = Regex.Match(_Temp_RawDataFormat, @"STDEVICETYPE,(.*)");
            // The device type is compared with the text of the HID enum member; for that interface
            // the count is halved and reduced by one, so 20 becomes 9 (and 21 also becomes 9).
            if (match.Groups[1].ToString() == CommonExt.DEV_INTERFACE_TYPE.HID.ToString())
            {
                _Len = (_Len / 2) - 1;
            }
            //開始將回傳的封包做解析的動作
            for (int i = 0; i < _Len; i++)
            {
                int _MoveBit = 0;
                if (_16_Bits)
                {
                    // _Decrease, from the second item of CMD field 4, is the byte offset of the
                    // first key value, so value i starts at _Decrease + 2i, low byte first.
                    _MoveBit = (_Decrease + (i * 2));
                    if (_Signed)
                    {
                        // Signed keys go through short, so a high byte of 0x80 or more gives a
                        // negative value; the unsigned branch keeps the plain 0 to 65535 result.
                        LocalVariable.VarCDCTool_Multi.MutualKey[i] = (short)(InBuffer[_MoveBit + 1] << 8 | InBuffer[_MoveBit]);
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey[i] = InBuffer[_MoveBit + 1] << 8 | InBuffer[_MoveBit];
                    }
                    // In two-byte mode the loop stops after filling the last MutualKey slot even
                    // if _Len is larger; one-byte mode has no such stop, so there _Len above the
                    // array length throws IndexOutOfRangeException.
                    if (i == LocalVariable.VarCDCTool_Multi.MutualKey.Length - 1)
                    {
                        break;
                    }
                }
                else
                {
                    // One-byte keys sit one per byte, starting at _Decrease.
                    _MoveBit = (_Decrease + i);
                    if (_Signed)
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey[i] = (sbyte)InBuffer[_MoveBit];
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey[i] = InBuffer[_MoveBit];
                    }
                }
            }
            // True is returned whenever format and buffer were non-empty, including when _Len is 0
            // or less and nothing is written.
            return true;
        }

        /// <summary>
        /// 進行CDC_Short原始資料解析的動作
        /// </summary>
        /// <param name="inReturnLen">封包長度</param>
        /// <param name="InBuffer">CDC_Short原始資料內容</param>
        /// <param name="DecodeFormat">格式</param>
        /// <returns></returns>
        public override bool Decode_CDC_ShortData(int inReturnLen, byte[] InBuffer, string DecodeFormat)
        {
            //統一換成大寫做解析
            string StrDecodeFormat = DecodeFormat.ToUpper();
            //分割cmd的格式：依照「;」符號區分
            string DecodeCMDID = StrDecodeFormat.Split(';')[0];
            //分割DATA的格式：依照「;」符號區分
            string DecodeDATAID = StrDecodeFormat.Split(';')[1];
            //分割出URAT Type與內容封包格式：依照「:」符號區分CMD
            List<string> DecodeCMD = new List<string>(DecodeCMDID.Split(':'));
            //分割出URAT Type與內容封包格式：依照「:」符號區分DATA
            List<string> DecodeData = new List<string>(DecodeDATAID.Split(':'));
            //解析出Index_X值
            int xIndex = Convert.ToInt32(DecodeCMD[1].Split(',')[1]);

            // xIndex (from CMD field 1) and yIndex (from CMD field 3) are byte positions in
            // InBuffer: the byte at xIndex is the packet length and the byte at yIndex the start
            // offset in the assembly buffer. Convert.ToInt32 throws on text that is not a number.
            int yIndex = Convert.ToInt32(DecodeCMD[3].Split(',')[1]);

            Convert.ToInt32(DecodeCMD[4].Split(',')[1]);

            string _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("DATANAME"));
            Match match = Regex.Match(_Temp_RawDataFormat, @"DATANAME,(.*)");
            string strDataName = match.Groups[1].ToString();
            _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("RANGE"));
            match = Regex.Match(_Temp_RawDataFormat, @"RANGE,(.*)");
            // RANGE is the total byte count of one complete short-data set, and int.Parse throws
            // if it is not an integer; DATANAME names the SHORT_NAME entry the finished set is
            // stored under.
            int iRange = int.Parse(match.Groups[1].ToString());
            _Temp_RawDataFormat = DecodeData.Find(x => x.Contains("BISFIRSTPACKET"));
            match = Regex.Match(_Temp_RawDataFormat, @"BISFIRSTPACKET,(.*)");
            Convert.ToBoolean(match.Groups[1].ToString());

            int iStart = InBuffer[yIndex];   //封包數據存放的起始位置
            int iPacketLen = InBuffer[xIndex];   //封包長度
            // 255 in either header byte ends the call with false and leaves the assembly buffer as
            // it was.
            if ((iStart == 255) || (iPacketLen == 255))
            {
                return false;
            }

            // The packet length includes 2 non-data bytes; the rest is copied byte for byte from
            // offset 6 into the buffer at iStart. With iPacketLen 52 and iStart 50, bytes 6 to 55
            // land at 50 to 99.
            int iDataLen = iPacketLen - 2;
            for (int i = 0; i < iDataLen; i++)
            {
                iMutual_V3_Short[iStart + i] = InBuffer[i + 6];
            }

            // The set is published once this packet reaches or passes the end of the range: with
            // iRange 100 the packet above completes it, while the same length starting at 0 would
            // not. Only this packet's end is checked, not whether earlier parts arrived.
            if ((iStart + iDataLen) >= iRange)
            {
                byte[] pixel = iMutual_V3_Short
                    .Take(iRange)
                    .ToArray();

                // ParseEnum maps the DATANAME text to a SHORT_NAME key; that key's list is cleared
                // and refilled, so each completed set replaces the previous one.
                var _Short_Name = EnumTool.ParseEnum<CommonExt.SHORT_NAME>(strDataName);
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[_Short_Name].ListArray.Clear();
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[_Short_Name].ListArray.AddRange(pixel.Select(x => (int)x).ToArray());
            }
            // True is returned for every packet whose header bytes are not 255, whether or not it
            // completed the set.
            return true;
        }


        /// <summary>
        /// 進行WiFi CDC_Short原始資料解析的動作
        /// </summary>
        /// <param name="InBuffer"></param>
        /// <returns></returns>
        public override bool Wifi_Decode_CDC_ShortData(ref byte[] InBuffer, string cmd)
        {
            // The WiFi path gets the whole short-data set in one buffer and the SHORT_NAME key as
            // cmd text, so it replaces the list with one int per byte, with no range or offset
            // handling.
            var _Short_Name = EnumTool.ParseEnum<CommonExt.SHORT_NAME>(cmd);
            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[_Short_Name].ListArray.Clear();
            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[_Short_Name].ListArray.AddRange(InBuffer.ToArray().Select(x => (int)x));
            return true;
        }

        /// <summary>
        /// 進行WiFi CDC_Mutual原始資料解析的動作
        /// </summary>
        /// <param name="InBuffer"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override bool Wifi_Decode_CDC_MutualRawData(ref byte[] InBuffer, string cmd)
        {
            //計算封包中總共有少個數據
            int DataLen = InBuffer.Length;
            // WiFi decoders take resolution and sign from the currently selected CDC mode in
            // V3_NowSelect_CDC rather than from a format string, and their buffer holds only
            // payload, starting at index 0.
            bool _16_BITS = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual == CommonExt.V3_CDC_MODE_Define._DATA_Resolution._16_BITS;
            bool _Signed = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Mutual == CommonExt.V3_CDC_MODE_Define._CDC_Signed._SIGNED;
            int j = 0;
            // Cells are filled row by row, column inside row, the same order as the packet walk,
            // so a 2 by 2 panel in two-byte mode needs 8 bytes.
            for (int ry = 0; ry < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; ry++)
            {
                for (int rx = 0; rx < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; rx++)
                {
                    // A buffer that runs out before the grid is full ends with false, keeping the
                    // cells already written.
                    if (j >= DataLen) //避免超出封包陣列最大值
                    {
                        return false;
                    }
                    //依照CDC的設定來做解析
                    if (_16_BITS)
                    {
                        if (_Signed)
                        {
                            // Two-byte cells are little-endian pairs at j and j + 1.
                            LocalVariable.VarCDCTool_Multi.MutualData[rx, ry] = (short)((InBuffer[j + 1] << 8) | InBuffer[j]);
                        }
                        else
                        {
                            LocalVariable.VarCDCTool_Multi.MutualData[rx, ry] = (ushort)((InBuffer[j + 1] << 8) | InBuffer[j]);
                        }
                        j += 2;
                    }
                    else
                    {
                        if (_Signed)
                        {
                            LocalVariable.VarCDCTool_Multi.MutualData[rx, ry] = (sbyte)InBuffer[j];
                        }
                        else
                        {
                            LocalVariable.VarCDCTool_Multi.MutualData[rx, ry] = InBuffer[j];
                        }
                        j += 1;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 進行WiFi CDC_Self原始資料解析的動作
        /// </summary>
        /// <param name="InBuffer"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override bool Wifi_Decode_CDC_SelfRawData(ref byte[] InBuffer, string cmd)
        {
            //計算封包中總共有少個數據
            int DataLen = InBuffer.Length;
            // Self data uses the self settings: first iAA_X values for the X axis, then iAA_Y
            // values for Y, packed back to back. With iAA_X 3 and iAA_Y 2 that is 5 bytes in
            // one-byte mode or 10 in two-byte mode.
            bool _16_BITS = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Self == CommonExt.V3_CDC_MODE_Define._DATA_Resolution._16_BITS;
            bool _Signed = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Self == CommonExt.V3_CDC_MODE_Define._CDC_Signed._SIGNED;
            int j = 0;

            //Array Row
            for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; i++)
            {
                // Running out of bytes during X returns false before any Y value is written.
                if (j >= DataLen) //避免超出封包陣列最大值
                {
                    return false;
                }
                //依照CDC的設定來做解析
                if (_16_BITS)
                {
                    if (_Signed)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[CommonExt.enSelf.X][i] = (short)((InBuffer[j + 1] << 8) | InBuffer[j]);
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[CommonExt.enSelf.X][i] = (ushort)((InBuffer[j + 1] << 8) | InBuffer[j]);
                    }
                    j += 2;
                }
                else
                {
                    if (_Signed)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[CommonExt.enSelf.X][i] = (sbyte)InBuffer[j];
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[CommonExt.enSelf.X][i] = InBuffer[j];
                    }
                    j += 1;
                }
            }
            //Array Col
            for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; i++)
            {
                // Same bound for the Y axis; j carries on from where the X loop left off.
                if (j >= DataLen) //避免超出封包陣列最大值
                {
                    return false;
                }
                //依照CDC的設定來做解析
                if (_16_BITS)
                {
                    if (_Signed)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[CommonExt.enSelf.Y][i] = (short)((InBuffer[j + 1] << 8) | InBuffer[j]);
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[CommonExt.enSelf.Y][i] = (ushort)((InBuffer[j + 1] << 8) | InBuffer[j]);
                    }
                    j += 2;
                }
                else
                {
                    if (_Signed)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[CommonExt.enSelf.Y][i] = (sbyte)InBuffer[j];
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[CommonExt.enSelf.Y][i] = InBuffer[j];
                    }
                    j += 1;
                }
            }
            return true;
        }

        /// <summary>
        /// 進行WiFi CDC_KEY原始資料解析的動作
        /// </summary>
        /// <param name="InBuffer"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override bool Wifi_Decode_CDC_KeyRawData(ref byte[] InBuffer, string cmd)
        {
            //計算封包中總共有少個數據
            int DataLen = InBuffer.Length;
            // Keys follow the mutual settings, and the count comes from the MutualKey array length
            // rather than from the buffer.
            bool _16_BITS = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual == CommonExt.V3_CDC_MODE_Define._DATA_Resolution._16_BITS;
            bool _Signed = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Mutual == CommonExt.V3_CDC_MODE_Define._CDC_Signed._SIGNED;
            int j = 0;
            for (int ry = 0; ry < LocalVariable.VarCDCTool_Multi.MutualKey.Length; ry++)
            {
                // A short buffer returns false with only the leading keys updated.
                if (j >= DataLen) //避免超出封包陣列最大值
                {
                    return false;
                }
                //依照CDC的設定來做解析
                if (_16_BITS)
                {
                    if (_Signed)
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey[ry] = (short)((InBuffer[j + 1] << 8) | InBuffer[j]);
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey[ry] = (ushort)((InBuffer[j + 1] << 8) | InBuffer[j]);
                    }
                    j += 2;
                }
                else
                {
                    if (_Signed)
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey[ry] = (sbyte)InBuffer[j];
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey[ry] = InBuffer[j];
                    }
                    j += 1;
                }
            }
            return true;
        }

        /// <summary>
        /// 進行WiFi CDC_Pen原始資料解析的動作
        /// </summary>
        /// <param name="InBuffer"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override bool Wifi_Decode_CDC_PenRawData(ref byte[] InBuffer, string cmd)
        {
            // As with the packet version, WiFi pen data is not decoded and false is returned.
            return false;
        }
    }

    #endregion
}
