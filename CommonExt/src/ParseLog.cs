/*
 * Indexes a text log of frames whose tag lines look like "#<id>@<n>ms" by byte offset, then seeks
 * to a frame and pulls numeric blocks out of it. Capture_All_TagID builds a dictionary from each
 * tag id to every position where that tag appears. The Transfer_* methods take such a table
 * through Employee.ID_Table and use JudgeTagID to find a frame. They read that frame's lines into
 * the shared _OneFrameBuff, and ParseRawBuff then turns the lines under a section header such as
 * "[MC:" into Int16 lists. Because each Transfer call replaces _OneFrameBuff, OneFrameBuff
 * reflects only the most recent call. DecodeFormat only holds format templates and regex patterns.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Linq;
using System.Reflection;
using System.Globalization;
using CSharp_PlayBar;

namespace CommonExt
{
    /// <summary>
    /// Each nested class pairs a Format template, filled through String.Format placeholders, with
    /// regexes whose groups read the numbers back. The (.*) groups are greedy, so they capture
    /// cleanly only against a single colon-separated segment: "ADDR_X,L2~H3" gives 2 and 3.
    /// </summary>
    public class DecodeFormat
    {
        public static class CDC_RawData
        {
            public static string Format = @"ADDR_X,L2~H3:ADDR_Y,L4~H5:DATA_START,6~{0}:CHECKSUM,{1};";
            public static string ADDR_X = "ADDR_X,L(.*)~H(.*)";
            public static string ADDR_Y = "ADDR_Y,L(.*)~H(.*)";
            public static string DATA_RANGE = "DATA_START,(.*)~(.*)";
        }

        public static class CDC_ShortRawData
        {
            public static string Format = @"ADDR_X,L2~H3:ADDR_Y,L4~H5:DATA_START,6~{0}:CHANNELTYPE,{1};";
            public static string ADDR_X = "ADDR_X,L(.*)~H(.*)";
            public static string ADDR_Y = "ADDR_Y,L(.*)~H(.*)";
            public static string DATA_RANGE = "DATA_START,(.*)~(.*)";
            public static string CHANNELTYPE = "CHANNELTYPE,(.*)";
        }

        public static class CDC_KeyRawData
        {
            public static string Format = @"ADDR_X,L2~H3:ADDR_Y,L4~H5:DATA_START,6~{0}:CDC_TYPE,{1}:CDC_NAME,{2};";
            public static string ADDR_X = "ADDR_X,L(.*)~H(.*)";
            public static string ADDR_Y = "ADDR_Y,L(.*)~H(.*)";
            public static string DATA_RANGE = "DATA_START,(.*)~(.*)";
            public static string CDC_Type = "CDC_TYPE,(.*)";
            public static string CDC_Name = "CDC_NAME,(.*)";
        }

        public static class CDC_PenRawData
        {
            public static string Format = @"ADDR_X,L2~H3:ADDR_Y,L4~H5:DATA_RANGE,6~{0}:CHECKSUM,{1}:SIZE,{2},{3};";
            public static string ADDR_X = "ADDR_X,L(.*)~H(.*)";
            public static string ADDR_Y = "ADDR_Y,L(.*)~H(.*)";
            public static string DATA_RANGE = "DATA_RANGE,(.*)~(.*)";
            public static string SIZE = "SIZE,(.*),(.*)";
        }


        public static class V3CDC_RawData
        {
            public static string Format = @"SIZE,3:ADDR_Y,4:ADDR_X,5:DATA_START,6;";
            public static string ADDR_Y = "ADDR_Y,(.*)";
            public static string ADDR_X = "ADDR_X,(.*)";
            public static string DATA_RANGE = "DATA_START,(.*)~(.*)";
        }

        public static class Debug_RawData
        {
            public static string Format = @"ADDR_X,L2~H3:ADDR_Y,L4~H5:DATA_START,1~{0}:CHECKSUM,{1};";
            public static string ADDR_X = "ADDR_X,L(.*)~H(.*)";
            public static string ADDR_Y = "ADDR_Y,L(.*)~H(.*)";
            public static string DATA_RANGE = "DATA_START,(.*)~(.*)";
        }

    }

    public class ParseLog
    {

        /// <summary>
        /// Shared between the Transfer methods and exposed through OneFrameBuff. Each Transfer call
        /// assigns it a new list, so earlier references keep the old lines.
        /// </summary>
        private List<String> _OneFrameBuff = new List<string>();
        public List<string> OneFrameBuff
        {
            get
            {
                return _OneFrameBuff;
            }
        }

        /// <summary>
        /// CDC 回傳值
        /// </summary>
        public struct _CDC_Datas
        {
            /// <summary>
            /// Each list is filled by ParseRawBuff from one header block of the frame. When the
            /// frame is missing, Transfer_CDC resets only seven of the twelve fields, so Self_LK_X,
            /// Self_LK_Y and the PEN_* fields keep whatever they held before; PEN_DMSG is never
            /// assigned by Transfer_CDC.
            /// </summary>
            public List<Int16> CDC;
            public List<Int16> Self_X;
            public List<Int16> Self_LK_X;
            public List<Int16> Self_Y;
            public List<Int16> Self_LK_Y;
            public List<Int16> DMsg;
            public List<Int16> Key_MC;
            public List<Int16> Key_SC_X;
            public List<Int16> Key_SC_Y;
            public List<Int16> PEN_CDC_X;
            public List<Int16> PEN_CDC_Y;
            public List<Int16> PEN_DMSG;


        };
        /// <summary>
        /// 捕捉出檔案中所有資訊
        /// 需要寫成Log 檔格式
        /// </summary>
        /// <param name="FileName">檔名路徑</param>
        /// <param name="ID_Table">輸出索引表</param>
        public void Capture_All_TagID(string FileName, ref Dictionary<Int64, List<ID_Position>> ID_Table)
        {
            // A null table is replaced with a new dictionary; otherwise the caller's dictionary is
            // cleared and reused.
            if (ID_Table == null)
            {
                ID_Table = new Dictionary<Int64, List<ID_Position>>();
            }
            else
            {
                ID_Table.Clear();
            }


            StringBuilder oneLine = new StringBuilder();
            // Reads one char at a time, but counts each line in bytes of the reader's encoding,
            // starting after any byte-order mark. This position is later passed to
            // BaseStream.Seek, which counts bytes.
            using (StreamReader sr = new StreamReader(FileName))
            {
                //注意 CR 在 LF 之前 , EX : CRLF
                Int64 filePosition = sr.Peek() >= 0 ? PreambleLength(FileName, sr.CurrentEncoding) : 0;
                // Only a '\n' ends a line, so a final line with no trailing newline is never
                // counted and a tag on it is not indexed.
                Boolean endLFChar = false;
                while (sr.Peek() >= 0)
                {

                    // Read returns UTF-16 code units. The byte count is taken from the whole line
                    // string, so surrogate pairs and multi-byte characters are counted correctly.
                    int Idx = sr.Read();

                    //由於中文字的長度 win 跟 Linux 不一樣 , 得自行計算文字長度
                    oneLine.Append((char)Idx);

                    //利用換行去找
                    if (Idx == '\n')
                    {
                        endLFChar = true;
                    }

                    if (endLFChar)
                    {
                        // The end-of-line position is accumulated first, and the line's start is
                        // then recovered as filePosition - lineBytes. Example: after lines of
                        // 10 and 12 bytes, the second line starts at 22 - 12 = 10.
                        string lineMsg = oneLine.ToString();
                        Int64 lineBytes = sr.CurrentEncoding.GetByteCount(lineMsg);
                        filePosition += lineBytes;
                        endLFChar = false;
                        oneLine.Clear();

                        //判斷是否為Tag Line
                        if (Regex.IsMatch(lineMsg, @"^#[0-9]+@[0-9]+ms"))
                        {
                            // Example: "#12@340ms" gives TagID 12. An id too large for Int64
                            // throws OverflowException, which is not caught here.
                            Int64 TagID = Int64.Parse(
                              Regex.Match(lineMsg, @"^#([0-9]+)@([0-9]+)ms").Groups[1].Value);

                            //如果已經存在
                            if (ID_Table.ContainsKey(TagID))
                            {
                                // Duplicate tag ids keep all of their positions, in file order.
                                ID_Table[TagID].Add(new ID_Position(filePosition - lineBytes, lineMsg));
                            }
                            else
                            {
                                ID_Table.Add(TagID, new List<ID_Position>() { new ID_Position(filePosition - lineBytes, lineMsg) });
                            }
                        }
                    }
                }
            }
        }




        /// <summary>
        /// 讀取Log 檔案
        /// </summary>
        /// <param name="FileName">檔名路徑</param>
        /// <param name="StartPosition">開始位置</param>
        /// <param name="StartTag">開始Tag</param>
        /// <param name="EndTag">截止Tag</param>
        /// <param name="EndTagPosition">最後一行讀取空間</param>
        /// <param name="outList">最後輸出的Log檔</param>
        /// <returns></returns>
        public bool SeekReadFileRange_EndTag_1(String FileName, Int64 StartPosition, String StartTag, String EndTag, out Int64 EndTagPosition, ref List<String> outList)
        {
            // EndTagPosition keeps its start value (StartPosition, or 0) unless a stop condition
            // is reached.
            EndTagPosition = 0;
            try
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    if (StartPosition != 0)
                    {
                        // The seek is done on BaseStream before any read, while the reader's
                        // buffer is still empty. StartPosition must therefore be the byte offset
                        // of a line start, such as those Capture_All_TagID records.
                        LineCntShift_1(sr, StartPosition);
                        EndTagPosition = StartPosition;
                    }

                    if (outList == null)
                    {
                        outList = new List<string>();
                    }
                    else
                    {
                        outList.Clear();
                    }

                    String temp = "";
                    // An empty StartTag captures from the first line read.
                    bool CaptureFlag = string.IsNullOrEmpty(StartTag);

                    //此種方式軌跡會不正常
                    //* 但是位置會比較對齊
                    Int64 lastEndTagPosition = 0;
                    Int64 NowEndPosition = 0;
                    while ((temp = sr.ReadLine()) != null)
                    {
                        // Reads StreamReader's private charPos field (_charPos under Mono) through reflection. That
                        // value is an offset inside the current read buffer, not inside the file,
                        // so NowEndPosition is only exact while the range fits in one buffer fill.
                        NowEndPosition = StartPosition + (Int32)(sr.GetType().GetField("charPos", BindingFlags.Instance | BindingFlags.NonPublic) ?? sr.GetType().GetField("_charPos", BindingFlags.Instance | BindingFlags.NonPublic)).GetValue(sr) + 1;
                        //CaptureFlag為True 就看不到StartTag
                        if (!CaptureFlag)
                        {
                            // StartTag is a regex. Once it matches, capture stays on, and the
                            // matching line is captured itself.
                            CaptureFlag |= Regex.IsMatch(temp, StartTag);
                        }

                        if (CaptureFlag)
                        {


                            //停止條件
                            if (temp.StartsWith("#"))
                            {
                                // Any captured line that starts with '#' is read as "#<id>@..."
                                // and compared with EndTag's id. Example: with EndTag "#13@", the
                                // line "#15@200ms" gives 15 > 13 and stops the read. A non-numeric
                                // id throws FormatException, which is not caught because only
                                // IOException is.
                                Int32 EndID = Convert.ToInt32(EndTag.Replace("#", "").Split('@')[0]);
                                Int32 TempID = Convert.ToInt32(temp.Replace("#", "").Split('@')[0]);
                                if (TempID > EndID)
                                {
                                    // The result is the NowEndPosition of the last captured line
                                    // minus one. If the first captured line is itself the stop
                                    // line, the result is -1.
                                    EndTagPosition = lastEndTagPosition - 1;
                                    break;
                                }
                            }

                            // EndTag is also a regex, so "#13@" matches frame 13's tag line. A
                            // stop line is never added to outList.
                            if (Regex.IsMatch(temp, EndTag) && !String.IsNullOrEmpty(EndTag))
                            {
                                if (Regex.IsMatch(temp, EndTag))
                                {
                                    EndTagPosition = lastEndTagPosition - 1;
                                    break;
                                }
                            }

                            lastEndTagPosition = NowEndPosition;
                            outList.Add(temp);
                        }
                    }
                    // Returns true even when StartTag never matched, leaving outList empty.
                    return true;
                }
            }
            catch (IOException e)
            {
                // FileNotFoundException derives from IOException, so a missing file also returns
                // false here.
                Console.WriteLine("There was an error reading the file: \n" + "{0}", e.Message);
                return false;
            }
        }
        /// <summary>
        /// 讀取Log 檔案
        /// </summary>
        /// <param name="FileName">檔名路徑</param>
        /// <param name="StartPosition">開始位置</param>
        /// <param name="StartTag">開始Tag</param>
        /// <param name="EndTag">截止Tag</param>
        /// <param name="outList">最後輸出的Log檔</param>
        /// <returns></returns>
        public bool SeekReadFileRange_EndTag_1(String FileName, Int64 StartPosition, String StartTag, String EndTag, ref List<String> outList)
        {
            // Works like the overload above but tracks no positions and has no numeric id check,
            // so it stops only when the EndTag regex matches.
            try
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    if (StartPosition != 0)
                    {
                        LineCntShift_1(sr, StartPosition);
                    }

                    if (outList == null)
                    {
                        outList = new List<string>();
                    }
                    else
                    {
                        outList.Clear();
                    }

                    String temp = "";
                    bool CaptureFlag = string.IsNullOrEmpty(StartTag);


                    while ((temp = sr.ReadLine()) != null)
                    {
                        if (!CaptureFlag)
                        {
                            CaptureFlag |= Regex.IsMatch(temp, StartTag);
                        }

                        if (CaptureFlag)
                        {
                            //停止條件
                            if (!String.IsNullOrEmpty(EndTag))
                            {
                                if (Regex.IsMatch(temp, EndTag))
                                {
                                    break;
                                }
                            }
                            outList.Add(temp);
                        }
                    }
                    return true;
                }
            }
            catch (IOException e)
            {
                Console.WriteLine("There was an error reading the file: \n" + "{0}", e.Message);
                return false;
            }
        }

        /// <summary>
        /// 讀取Log 檔案
        /// </summary>
        /// <param name="FileName">檔名路徑</param>
        /// <param name="StartPosition">開始位置</param>
        /// <param name="StartTag">開始Tag</param>
        /// <param name="LineCount">讀取行數</param>
        /// <param name="outList">最後輸出的Log檔</param>
        /// <returns></returns>
        public Boolean SeekReadFileRange_LineCnt_1(String FileName, Int64 StartPosition, String StartTag, int LineCount, ref List<String> outList)
        {
            try
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    // The seek happens even when StartPosition is 0.
                    LineCntShift_1(sr, StartPosition);
                    // outList is always replaced with a new list, whereas the EndTag_1 overloads
                    // clear the caller's list.
                    outList = new List<string>();
                    Int32 lineCnt = 0;
                    String temp = "";
                    bool CaptureFlag = string.IsNullOrEmpty(StartTag);
                    while ((temp = sr.ReadLine()) != null)
                    {
                        // LineCount counts every line read from the seek point, captured or not.
                        // Example: with LineCount 3 and StartTag matching on the second line, only
                        // two lines are captured.
                        if ((++lineCnt) > LineCount) break;

                        if (!CaptureFlag)
                        {
                            CaptureFlag |= Regex.IsMatch(temp, StartTag);
                        }

                        if (CaptureFlag)
                        {
                            outList.Add(temp);
                        }
                    }

                    return true;
                }
            }
            catch (IOException e)
            {
                Console.WriteLine("There was an error reading the file: ");
                Console.WriteLine(e.Message);
                return false;
            }
        }
        /// <summary>
        /// 偏移檔案指針
        /// </summary>
        /// <param name="SR"></param>
        /// <param name="lineNumber"></param>
        public void LineCntShift_1(StreamReader SR, Int64 lineNumber)
        {
            // lineNumber is used as a byte offset from the start of the file. It takes effect only
            // if the reader has not buffered any data yet.
            SR.BaseStream.Seek(lineNumber, SeekOrigin.Begin);
        }

        private static Int64 PreambleLength(String FileName, Encoding encoding)
        {
            // Returns the byte-order-mark length when the file begins with the encoding's
            // preamble; for UTF-8 that is 3, otherwise 0. Capture_All_TagID calls this only after
            // Peek, which makes StreamReader detect its encoding first.
            byte[] preamble = encoding.GetPreamble();
            byte[] head = new byte[preamble.Length];
            using (FileStream fs = File.OpenRead(FileName))
            {
                int count = fs.Read(head, 0, head.Length);
                // The count check covers files shorter than the preamble.
                return (preamble.Length > 0 && count == preamble.Length && head.SequenceEqual(preamble)) ? preamble.Length : 0;
            }
        }
        #region 第二套
        /// <summary>
        /// 讀取Log 檔案
        /// </summary>
        /// <param name="FileName">檔名路徑</param>
        /// <param name="StartPosition">開始位置 ,注意 : 2開始數的</param>
        /// <param name="StartTag">開始Tag</param>
        /// <param name="EndTag">截止Tag</param>
        /// <param name="outList">最後輸出的Log檔</param>
        /// <returns></returns>
        public Boolean SeekReadFileRange_EndTag_2(String FileName, Int64 StartPosition, String StartTag, String EndTag, ref List<String> outList)
        {
            try
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    if (StartPosition != 0)
                    {
                        // Here StartPosition is a line number rather than a byte offset:
                        // StartPosition - 1 lines are skipped. Example: StartPosition 5 skips 4
                        // lines, so reading begins at the fifth line.
                        if (!LineCntShift_2(sr, StartPosition - 1))
                        {
                            return false;
                        }
                    }

                    // The caller's list is always replaced.
                    outList = new List<string>();
                    String temp = "";
                    bool CaptureFlag = string.IsNullOrEmpty(StartTag);
                    while ((temp = sr.ReadLine()) != null)
                    {
                        if (!CaptureFlag)
                        {
                            CaptureFlag |= Regex.IsMatch(temp, StartTag);
                        }

                        if (CaptureFlag)
                        {
                            //停止條件
                            if (!String.IsNullOrEmpty(EndTag))
                            {
                                if (Regex.IsMatch(temp, EndTag))
                                {
                                    break;
                                }
                            }
                            outList.Add(temp);
                        }
                    }
                    return true;
                }
            }
            catch (IOException e)
            {
                Console.WriteLine("There was an error reading the file: \n" + "{0}", e.Message);
                return false;
            }
        }


        /// <summary>
        /// 讀取Log 檔案
        /// </summary>
        /// <param name="FileName">檔名路徑</param>
        /// <param name="StartPosition">開始位置 , 注意 : 須從2開始 </param>
        /// <param name="StartTag">開始Tag</param>
        /// <param name="LineCount">讀取行數</param>
        /// <param name="outList">最後輸出的Log檔</param>
        /// <returns></returns>
        public Boolean SeekReadFileRange_LineCnt_2(String FileName, Int64 StartPosition, String StartTag, int LineCount, ref List<String> outList)
        {
            try
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    // With StartPosition 0 or 1 the skip count is not positive, the skip loop does
                    // not run, and reading starts at the first line.
                    if (LineCntShift_2(sr, StartPosition - 1))
                    {
                        outList = new List<string>();
                        Int32 lineCnt = 0;
                        String temp = "";
                        bool CaptureFlag = string.IsNullOrEmpty(StartTag);

                        while ((temp = sr.ReadLine()) != null)
                        {
                            if ((++lineCnt) > LineCount) break;
                            if (!CaptureFlag)
                            {
                                CaptureFlag |= Regex.IsMatch(temp, StartTag);
                            }

                            if (CaptureFlag)
                            {
                                outList.Add(temp);
                            }
                        }
                        return true;
                    }
                }
            }
            catch (IOException e)
            {
                Console.WriteLine("There was an error reading the file: ");
                Console.WriteLine(e.Message);
                return false;
            }
            // Reached only when the line skip fails.
            return false;
        }
        /// <summary>
        /// 偏移檔案指針
        /// </summary>
        /// <param name="SR"></param>
        /// <param name="lineNumber">行數</param>
        /// <returns></returns>
        private Boolean LineCntShift_2(StreamReader SR, Int64 lineNumber)
        {
            // The file must have more lines than lineNumber. Example: with lineNumber 3 on a
            // three-line file, the third ReadLine reaches the end, the method prints "only
            // contains 3 lines" and returns false.
            for (int i = 1; i <= lineNumber; i++)
            {
                SR.ReadLine();
                if (SR.EndOfStream)
                {
                    Console.WriteLine($"End of file.  The file only contains {i} lines.");
                    return false;
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// 解析原始數量
        /// </summary>
        /// <param name="InBuff"></param>
        /// <param name="strKeyWord"></param>
        /// <returns></returns>
        private List<Int16> ParseRawBuff(List<String> InBuff, String strKeyWord, System.Globalization.NumberStyles _NumberStyles)
        {
            // Finds the first line that matches strKeyWord, then parses the following lines that
            // start with an optional '-' and a digit, stopping at the first line that does not.
            // Example: "[MC:", "1, -2, 3,", "4" gives [1, -2, 3, 4]. Values on the header line
            // itself are not parsed, and only the first block is read.
            List<Int16> outList = new List<Int16>();
            String temp = strKeyWord;
            bool CaptureFlag = false;
            foreach (string line in InBuff)
            {
                if (!CaptureFlag)
                {
                    //CaptureFlag 沒有找到看到
                    if (Regex.IsMatch(line, temp))
                    {
                        CaptureFlag = true;
                    }
                }
                else
                {
                    // With AllowHexSpecifier, a line starting with a hex letter such as "ff,..."
                    // fails this test and ends the block.
                    if (!Regex.IsMatch(line, @"^(-?\d+)")) break;
                    // Empty tokens from trailing commas are dropped. A token outside
                    // -32768..32767, or one not valid for _NumberStyles, makes Int16.Parse throw.
                    outList.AddRange(line
                        .Split(',')
                        .Where(x => !String.IsNullOrEmpty(x))
                        .Select(delegate (string x) { return Int16.Parse(x.Trim(), _NumberStyles); }).ToArray());
                }
            }
            return outList;
        }



        /// <summary>
        /// 判斷TagID
        /// </summary>
        /// <param name="iFrame">輸入TagID</param>
        /// <param name="_ID_Table">ID_Table</param>
        /// <param name="iLineIdx">輸出位置</param>
        /// <returns></returns>
        private Boolean JudgeTagID(int iFrame, Dictionary<Int64, List<ID_Position>> _ID_Table, out Int64[] iLineIdx)
        {
            // Returns the positions of every occurrence of the tag. iFrame is widened to an Int64
            // key.
            if (_ID_Table == null)
            {
                iLineIdx = new Int64[] { };
                return false;
            }

            if (!_ID_Table.ContainsKey(iFrame))
            {
                iLineIdx = new Int64[] { };
                return false;
            }
            else
            {
                iLineIdx = _ID_Table[iFrame].Select(x => x.Position).ToArray();
                return true;
            }
        }


        /// <summary>
        /// 轉換成CDC_Value
        /// </summary>
        /// <param name="Employee">_FileEmployee class</param>
        /// <param name="iFrame">輸入Tag</param>
        /// <param name="CDC_Datas">輸出使用tag到 </param>
        /// <param name="isOnlyCaptureRaw">是否為捕捉Raw 模式</param>
        /// <returns></returns>
        public Boolean Transfer_CDC(_FileEmployee Employee, int iFrame, ref _CDC_Datas CDC_Datas, Boolean isOnlyCaptureRaw = false)
        {
            Int64[] iLineIdx;
            // A frame that is not in the table resets the lists to empty and returns false.
            if (!JudgeTagID(iFrame, Employee.ID_Table, out iLineIdx))
            {
                CDC_Datas.CDC = new List<Int16>();
                CDC_Datas.Self_X = new List<Int16>();
                CDC_Datas.Self_Y = new List<Int16>();
                CDC_Datas.DMsg = new List<Int16>();
                CDC_Datas.Key_MC = new List<Int16>();
                CDC_Datas.Key_SC_X = new List<Int16>();
                CDC_Datas.Key_SC_Y = new List<Int16>();
                return false;
            }

            // A new buffer is created, so a reference the caller took from OneFrameBuff earlier
            // keeps the previous frame's lines.
            _OneFrameBuff = new List<string>();
            // Starts at the first indexed occurrence of the frame and reads until the tag of frame
            // iFrame+1 or of any higher frame. Later duplicate occurrences of the same frame are not read.
            Int64 endTagPosition;
            SeekReadFileRange_EndTag_1(Employee.FileName, iLineIdx[0], String.Format("#{0}@", iFrame), String.Format("#{0}@", iFrame + 1), out endTagPosition, ref _OneFrameBuff);

            if (isOnlyCaptureRaw)
            {
                // In raw-capture mode, only OneFrameBuff holds the frame and the lists are set to
                // null.
                CDC_Datas.CDC = null;
                CDC_Datas.Self_X = null;
                CDC_Datas.Self_Y = null;
                CDC_Datas.DMsg = null;
                CDC_Datas.Key_MC = null;
                CDC_Datas.Key_SC_X = null;
                CDC_Datas.Key_SC_Y = null;
                return true;
            }




            //CDC 
            String strKeyword_KMC = @"^\[MC:";
            String strKeyword_SelfX = @"^\[SC-X:";
            String strKeyword_SelfLK_X = @"^\[SC-LK-X:";
            String strKeyword_SelfY = @"^\[SC-Y:";
            String strKeyword_SelfLK_Y = @"^\[SC-LK-Y:";
            String strKeyword_DMsg = @"^\[DMSG-TOUCH:";
            String strKeyword_KeyMC = @"^\[KEY-MC:";
            String strKeyword_KeySCX = @"^\[KEY-SC-X:";
            String strKeyword_KeySCY = @"^\[KEY-SC-Y:";
            //Pen
            String strKeyword_PenX = @"^\[PEN-X:";
            String strKeyword_PenY = @"^\[PEN-Y:";

            // Each call scans the whole buffer from the start, so a header missing from the frame
            // yields an empty list.
            CDC_Datas.CDC = ParseRawBuff(_OneFrameBuff, strKeyword_KMC, NumberStyles.Integer);
            CDC_Datas.Self_X = ParseRawBuff(_OneFrameBuff, strKeyword_SelfX, NumberStyles.Integer);
            CDC_Datas.Self_LK_X = ParseRawBuff(_OneFrameBuff, strKeyword_SelfLK_X, NumberStyles.Integer);
            CDC_Datas.Self_Y = ParseRawBuff(_OneFrameBuff, strKeyword_SelfY, NumberStyles.Integer);
            CDC_Datas.Self_LK_Y = ParseRawBuff(_OneFrameBuff, strKeyword_SelfLK_Y, NumberStyles.Integer);
            CDC_Datas.DMsg = ParseRawBuff(_OneFrameBuff, strKeyword_DMsg, NumberStyles.Integer);
            CDC_Datas.Key_MC = ParseRawBuff(_OneFrameBuff, strKeyword_KeyMC, NumberStyles.Integer);
            CDC_Datas.Key_SC_X = ParseRawBuff(_OneFrameBuff, strKeyword_KeySCX, NumberStyles.Integer);
            CDC_Datas.Key_SC_Y = ParseRawBuff(_OneFrameBuff, strKeyword_KeySCY, NumberStyles.Integer);
            CDC_Datas.PEN_CDC_X = ParseRawBuff(_OneFrameBuff, strKeyword_PenX, NumberStyles.Integer);
            CDC_Datas.PEN_CDC_Y = ParseRawBuff(_OneFrameBuff, strKeyword_PenY, NumberStyles.Integer);


            return true;
        }

        /// <summary>
        /// 轉換成PenCDC_Value
        /// </summary>
        /// <param name="Employee">_FileEmployee </param>
        /// <param name="iFrame">輸入frame Index</param>
        /// <param name="PEN_CDC_X">PenCDC X</param>
        /// <param name="PEN_CDC_Y">PenCDC Y</param>
        /// <param name="isOnlyCaptureRaw">判斷是否為Only RawData</param>
        /// <returns></returns>
        public Boolean Transfer_PenCDC(_FileEmployee Employee, int iFrame, out List<Int16> PEN_CDC_X, out List<Int16> PEN_CDC_Y, out List<Int16> PEN_DMSG, Boolean isOnlyCaptureRaw = false)
        {
            // 捕捉特徵
            Int64[] iLineIdx;
            // Follows the same flow as Transfer_CDC but extracts only the three pen blocks.
            if (!JudgeTagID(iFrame, Employee.ID_Table, out iLineIdx))
            {
                PEN_CDC_X = new List<short>();
                PEN_CDC_Y = new List<short>();
                PEN_DMSG = new List<short>();

                return false;
            }

            _OneFrameBuff = new List<string>();
            Int64 endTagPosition;
            SeekReadFileRange_EndTag_1(Employee.FileName, iLineIdx[0], String.Format("#{0}@", iFrame), String.Format("#{0}@", iFrame + 1), out endTagPosition, ref _OneFrameBuff);

            if (isOnlyCaptureRaw)
            {
                PEN_CDC_X = null;
                PEN_CDC_Y = null;
                PEN_DMSG = null;
                return true;
            }




            //PEN 
            String strKeyword_PenX = @"^\[PEN-X:";
            String strKeyword_PenY = @"^\[PEN-Y:";
            String strKeyword_PenDMsg = @"^\[DMSG-PEN:";

            PEN_CDC_X = ParseRawBuff(_OneFrameBuff, strKeyword_PenX, NumberStyles.Integer);
            PEN_CDC_Y = ParseRawBuff(_OneFrameBuff, strKeyword_PenY, NumberStyles.Integer);
            // DMSG-PEN values are parsed as hex, but each of their lines must still start with a
            // digit or '-' to be read.
            PEN_DMSG = ParseRawBuff(_OneFrameBuff, strKeyword_PenDMsg, NumberStyles.AllowHexSpecifier);


            return true;
        }

        /// <summary>
        /// 轉換成畫線資料
        /// </summary>
        /// <param name="Employee">_FileEmployee</param>
        /// <param name="iFrame">Frame</param>
        /// <param name="PaintArr"></param>
        /// <param name="isOnlyCaptureRaw"></param>
        /// <returns></returns>
        public Boolean Transfer_Painting(_FileEmployee Employee, int iFrame, out List<byte> PaintArr, Boolean isOnlyCaptureRaw = false)
        {
            // Starts empty, so a frame that is not found returns false with an empty list.
            PaintArr = new List<byte>();

            // 捕捉特徵
            Int64[] iLineIdx;
            List<String> TempList = new List<string>();
            if (!JudgeTagID(iFrame, Employee.ID_Table, out iLineIdx))
            {
                return false;
            }


            _OneFrameBuff = new List<string>();
            // Unlike Transfer_CDC, this reads every occurrence of the frame and appends their
            // bytes in file order.
            foreach (Int64 idx in iLineIdx)
            {
                // Reads three lines from each tag position. The third line holds comma-separated
                // hex bytes: "0A,ff,3," gives 10, 255, 3. Fewer than three captured lines makes
                // _OneFrameBuff[2] throw ArgumentOutOfRangeException.
                if (SeekReadFileRange_LineCnt_1(Employee.FileName, idx, String.Format(@"^#{0}\@", iFrame), 3, ref _OneFrameBuff))
                {
                    PaintArr.AddRange(_OneFrameBuff[2].Split(',').Where(x => !String.IsNullOrEmpty(x)).Select(x => Byte.Parse(x, NumberStyles.AllowHexSpecifier)).ToList());

                    if (isOnlyCaptureRaw)
                    {
                        // Raw mode collects the lines of all occurrences.
                        TempList.AddRange(_OneFrameBuff);
                    }
                }
            }

            // OneFrameBuff ends up empty unless isOnlyCaptureRaw is set.
            _OneFrameBuff = TempList;

            // Returns true only when at least one byte was parsed.
            return PaintArr.Count == 0 ? false : true;
        }



    }
}
