/*
 * Implements a framed TCP protocol on top of ClassSocket. AsyncReceive keeps one pending byte list
 * per socket and cuts it into packets. Each packet's first byte is a PacketType; File and Cmd
 * packets then carry a command byte and a four-byte little-endian length. Each whole packet goes
 * to JudgePkt, which logs messages and spots the join text, forwards commands to a delegate, and
 * stores files through CombinFile. CombinFile writes under a per-IP folder and merges numbered
 * parts after the last one, and JudgePkt then answers with a FileACK built by CreatePacket. Status
 * goes to the window in FormHandle and to the optional delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Net.Sockets;
using System.IO;
using ThirdPartyTools;

namespace SocketNamespace
{
    /// <summary>
    /// Receives the sender's IP (the endpoint text before the first colon), the packet without its
    /// type byte so the command byte is at index 0, and that shortened length.
    /// </summary>
    public delegate void RecvCmd_FromClient_Delegate(string RemoteEndPoint, byte[] InBuffer, int PayloadSize);

    /// <summary>
    /// Here the two strings are the sender's IP and a stored file's path, or "Add"/"Remove" and the
    /// IP when reporting client presence.
    /// </summary>
    public delegate void ServerGetFile_Delegate(string W_para, string L_para);

    public delegate void MessageShow_Delegate(string W_para, enColor L_para);

    /// <summary>
    /// Invoked here as TestReportOpt(enTestReport.New, folder, fileName) for received TestList_
    /// spreadsheets.
    /// </summary>
    public delegate bool Delegate_TestReportOpt(enTestReport _Act, params object[] parm);

    /// <summary>
    /// The value is the first byte of every packet and is what JudgePkt switches on.
    /// </summary>
    public enum PacketType
    {
        Message = 0,
        File = 1,
        Cmd = 2,
    }

    /// <summary>
    /// Sent as the second byte of Cmd and File packets; CreatePacket casts it to a byte.
    /// </summary>
    public enum ProtocolCmd
    {
        [Description("GetStatus")]
        GetStatus = 1,
        [Description("GetICType")]
        GetICType = 2,
        [Description("SetStartTest")]
        SetStartTest = 3,
        [Description("GetCheckFileExist")]
        GetCheckFileExist = 4,
        [Description("FileACK")]
        FileACK = 5,
        [Description("SetForceStop")]
        SetForceStop = 6,
        [Description("SetEndTest")]
        SetEndTest = 7,
        [Description("GetClientStage")]
        GetClientStage = 8,
        [Description("GetRevision")]
        GetRevision = 9,
        [Description("SetTestInitial")]
        SetTestInitial = 10,
    }

    public enum Status
    {
        [Description("Ready")]
        Ready = 0,
        [Description("NotReady")]
        NotReady = 1,
        [Description("ACK")]
        ACK = 2,
    }

    public class ClassProtocol : ClassSocket
    {
        /// <summary>
        /// Called with the sender IP and the final path once a whole file, or the merge of its
        /// parts, is on disk.
        /// </summary>
        public ServerGetFile_Delegate mServerGetFile_DelObj;
        public RecvCmd_FromClient_Delegate mRecvCmd_DelObj;
        public MessageShow_Delegate mMessageShow_DelObj;
        public ServerGetFile_Delegate mClientExist_DelObj;
        public Delegate_TestReportOpt TestReportOpt;
        #region
        /// <summary>
        /// Window that receives the status and retry messages sent through
        /// Socket_StaticVar.SendMessage.
        /// </summary>
        public IntPtr FormHandle;
        /// <summary>
        /// Root folder for received files; each sender gets a subfolder named after its IP.
        /// </summary>
        public string m_RcvedPath;
        public string m_RcvedRemoteIP_Path;

        private DynamicTool MyTool = new DynamicTool();
        /// <summary>
        /// A Message packet whose text contains this phrase counts as a client joining and triggers
        /// the "Add" notification.
        /// </summary>
        private readonly string str_connect_pass = "join server success";
        /// <summary>
        /// Per sender IP, full paths of parts written so far; cleared after a merge or when an
        /// unnumbered file arrives.
        /// </summary>
        private Dictionary<string, List<string>> m_DicSplitFiles = new Dictionary<string, List<string>>();
        /// <summary>
        /// Per socket, bytes received but not yet forming a whole packet; removed when the socket
        /// fails or closes.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<Socket, List<byte>> m_DicRecvBuf = new System.Collections.Concurrent.ConcurrentDictionary<Socket, List<byte>>();
        private object m_connect_pass_Lock = new object();
        #endregion
        
        #region Protocol Util
        /// <summary>
        /// For Cmd the layout is type, command, four little-endian length bytes, then data:
        /// GetStatus with no data gives [2,1,0,0,0,0], and a length of 300 writes 0x2C,0x01,0,0.
        /// File reuses that layout and replaces only the first byte. Any other type returns the
        /// data alone, so its type byte must already be in data. data is copied whole, so it must
        /// not be longer than length or CopyTo throws.
        /// </summary>
        public byte[] CreatePacket(PacketType _type, ProtocolCmd _cmd, int length, byte[] data)
        {
            byte[] packet;
            int packetIndex = 0;
            if (_type == PacketType.File)
            {
                packet = CreatePacket(PacketType.Cmd, _cmd, length, data);
                packet[0] = (byte)_type;
            }
            else if (_type == PacketType.Cmd)
            {
                packet = new byte[length + 6];
                packet[packetIndex++] = (byte)_type;
                packet[packetIndex++] = (byte)_cmd;
                packet[packetIndex++] = (byte)(length & 0xFF);
                packet[packetIndex++] = (byte)((length >> 8) & 0xFF);
                packet[packetIndex++] = (byte)((length >> 16) & 0xFF);
                packet[packetIndex++] = (byte)((length >> 24) & 0xFF);
                // With length 0 data is never read, so an empty array is enough.
                if (length != 0)
                    data.CopyTo(packet, packetIndex++);
            }
            else
            {
                packet = new byte[length];
                if (length != 0)
                    data.CopyTo(packet, packetIndex++);
            }

            return packet;
        }

        /// <summary>
        /// The sender is identified only by the text before the first colon of its endpoint, so all
        /// connections from one IP share a folder and a part list.
        /// </summary>
        private void JudgePkt(Socket _Socket, byte[] InBuffer, int PayloadSize)
        {
            PacketType opt = (PacketType)InBuffer[0];
            int index = 1;
            byte[] remainingBuffer = InBuffer.Skip(index).ToArray();

            string RemoteEndPoint = _Socket.RemoteEndPoint.ToString().Split(':')[0];
            switch (opt)
            {
                case PacketType.File:
                    {
                        try
                        {
                            Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_Message, "Rcvd File", (int)enColor.Normal);

                            string GetFilePath = string.Format("{0}\\{1}", m_RcvedPath, RemoteEndPoint);
                            m_RcvedRemoteIP_Path = GetFilePath + "\\";
                            // remainingBuffer starts at the command byte, followed by the four
                            // length bytes that CombinFile skips.
                            string finalFileName = CombinFile(GetFilePath, RemoteEndPoint, remainingBuffer, PayloadSize - 1);

                            if (mMessageShow_DelObj != null)
                                mMessageShow_DelObj("Receive file success.", enColor.Pass);

                            // Only a name starting with TestList_ and containing .xls later
                            // creates a new test report for the sender's folder.
                            if (!string.IsNullOrEmpty(finalFileName))
                                if (Regex.IsMatch(Path.GetFileName(finalFileName), @"^(TestList_)(.*)(?=\.xls)"))
                                    TestReportOpt(enTestReport.New, GetFilePath, finalFileName);

                            Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_Message, string.Format("Back : >>> {0}", ProtocolCmd.FileACK), (int)enColor.Normal);
                            // A FileACK follows each stored file or part; if storing throws, the
                            // catch below reports the error and no ACK is sent.
                            AsyncSendPacket(_Socket, CreatePacket(PacketType.Cmd, ProtocolCmd.FileACK, 0, new byte[0]));
                        }
                        catch (Exception ex)
                        {
                            Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_Message, ex.Message + "(File Receving error.)", (int)enColor.Error);
                            if (mMessageShow_DelObj != null)
                                mMessageShow_DelObj(ex.Message + "(File Receving error.)", enColor.Error);
                        }
                        break;
                    }
                case PacketType.Message:
                    {
                        // The text is the remaining PayloadSize - 1 bytes decoded as UTF-8,
                        // prefixed with the sender IP.
                        string message = string.Format(" {0} : {1}", RemoteEndPoint, Encoding.UTF8.GetString(remainingBuffer, 0, PayloadSize - 1));
                        Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_Message, message, (int)enColor.Normal);
                        if (message.Contains(str_connect_pass))
                        {
                            if (mMessageShow_DelObj != null)
                                mMessageShow_DelObj(message, enColor.Normal);

                            if (mClientExist_DelObj != null)
                                mClientExist_DelObj("Add", RemoteEndPoint);
                        }
                        break;
                    }
                case PacketType.Cmd:
                    {
                        if (mRecvCmd_DelObj != null)
                            mRecvCmd_DelObj(RemoteEndPoint, remainingBuffer, PayloadSize - 1);
                        break;
                    }
                default:
                    // Also reached for a leading byte that is no PacketType value, since
                    // AsyncReceive passes such data through whole.
                    Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_Message, string.Format("Undefined {0}", opt), (int)enColor.Error);
                    break;
            }
        }

        /// <summary>
        /// After the command byte and four length bytes, the payload holds a four-byte name length,
        /// the UTF-8 name, then the content. Returns the received name, or after the last part the
        /// value MergeFiles returned.
        /// </summary>
        private string CombinFile(string FilePath, string RemoteEndPoint, byte[] InBuffer, int PayloadSize)
        {
            ProtocolCmd opt = (ProtocolCmd)InBuffer[0];
            int index = 1 + sizeof(Int32);    // command, packet's data length (4 bytes)
            byte[] remainingBuffer = InBuffer.Skip(index).ToArray();

            //file's Name length(4 bytes) + file's Name size + file content size
            int FILENAME_Size = BitConverter.ToInt32(remainingBuffer, 0);
            string FILENAME = Encoding.UTF8.GetString(remainingBuffer, 4, FILENAME_Size);
            if (!m_DicSplitFiles.ContainsKey(RemoteEndPoint))
                m_DicSplitFiles.Add(RemoteEndPoint, new List<string>());

            if (!Directory.Exists(FilePath))
                Directory.CreateDirectory(FilePath);

            string FullName = Path.Combine(FilePath, FILENAME);
            string baseFullPath = Path.GetFullPath(FilePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Rejects names that resolve outside the sender's folder, such as ..\ segments or
            // rooted paths; the IOException reaches JudgePkt's catch.
            if (!Path.GetFullPath(FullName).StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                throw new IOException(string.Format("Invalid file name : {0}", FILENAME));
            m_DicSplitFiles[RemoteEndPoint].Add(FullName);

            // Deleting first means Append mode starts from an empty file, so a resend replaces the
            // file rather than extending it.
            if (File.Exists(FullName)) File.Delete(FullName);
            BinaryWriter writer = new BinaryWriter(File.Open(FullName, FileMode.Append));
            int Offset = sizeof(Int32) + FILENAME_Size;
            // Example: a 5-byte name and 100 bytes of content give a length field of 109 and a
            // 115-byte packet; PayloadSize here is 114, so Count = 114 - 5 - 4 - 5 = 100.
            int Count = PayloadSize - index - sizeof(Int32) - FILENAME_Size;
            writer.Write(remainingBuffer, Offset, Count);
            writer.Close();

            //2012.06.11 解決最後一個Part檔案的問題
            var M = Regex.Match(Path.GetFileName(FILENAME), @"(?<=\.Part)(.*)_(.*)(?=\.vin)");
            // For a name like data.Part3_5.vin, group 1 is this part's number and group 2 the last
            // part's; if group 2 is not a number, including when nothing matches, the file stands
            // alone.
            int end_idx = 0;
            if (int.TryParse(M.Groups[2].Value, out end_idx))
            {
                // Merging happens only when this part's number equals the last, as in Part5_5, and
                // uses just the parts already listed for this IP, so earlier parts must have
                // arrived before it.
                if (int.Parse(M.Groups[1].Value) == end_idx)
                {
                    // All part paths collected for this IP go to MergeFiles with the part-suffix
                    // pattern, and its result becomes the returned name.
                    string mergeFile = MyTool.MergeFiles(m_DicSplitFiles[RemoteEndPoint], @".Part(.*)");
                    m_DicSplitFiles[RemoteEndPoint].Clear();

                    Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_Message, "Receive file success.", (int)enColor.Pass);
                    Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_Receiving, RemoteEndPoint, 0);

                    FILENAME = mergeFile;
                    if (mServerGetFile_DelObj != null)
                        mServerGetFile_DelObj(RemoteEndPoint, mergeFile);
                }
            }
            else
            {
                // An unnumbered file discards any parts collected for this IP and is reported by
                // its full path.
                m_DicSplitFiles[RemoteEndPoint].Clear();
                if (mServerGetFile_DelObj != null)
                    mServerGetFile_DelObj(RemoteEndPoint, FullName);
            }
            return FILENAME;
        }
        #endregion

        /// <summary>
        /// Each call arms one receive with a fresh 2,048,000-byte buffer. The callback appends the
        /// bytes to the socket's pending list, dispatches every complete packet, then calls
        /// AsyncReceive again to keep reading.
        /// </summary>
        public override void AsyncReceive(Socket _Socket)
        {
            string msg = "";
            byte[] data = new byte[2048000];
            SocketError _SocketError = SocketError.NoData;
            try
            {
                IAsyncResult asyncResult = _Socket.BeginReceive(data, 0, data.Length, SocketFlags.None,
                    new AsyncCallback(
                        (asyncResult2) =>
                        {
                            int length = 0;
                            // PauseReceive comes from the base class and supplies the error and
                            // byte count; zero bytes on success means the peer closed the
                            // connection.
                            _SocketError = PauseReceive(_Socket, asyncResult2, out length);
                            if (_SocketError == SocketError.Success && length != 0)
                            {
                                // File and Cmd packets (type, command, 4-byte length, data) are handled once
                                // whole; the rest waits for the next receive. A message has no length: it
                                // takes what has arrived.
                                List<byte> pending = m_DicRecvBuf.GetOrAdd(_Socket, s => new List<byte>());
                                pending.AddRange(data.Take(length));
                                while (pending.Count > 0)
                                {
                                    int size = pending.Count;
                                    // Example: 10 bytes of a Cmd packet whose length field is 20
                                    // give a size of 26, so the loop waits; after 20 more arrive,
                                    // 26 of the 30 pending bytes are dispatched and 4 remain.
                                    if (pending[0] == (byte)PacketType.File || pending[0] == (byte)PacketType.Cmd)
                                        size = pending.Count < 6 ? int.MaxValue : 6 + BitConverter.ToInt32(pending.GetRange(2, 4).ToArray(), 0);
                                    if (size > pending.Count)
                                        break;
                                    JudgePkt(_Socket, pending.GetRange(0, size).ToArray(), size);
                                    pending.RemoveRange(0, size);
                                }
                                AsyncReceive(_Socket);
                            }
                            else
                            {
                                // On failure or close the partial bytes are dropped, the window is
                                // asked to retry, and the client is reported removed by IP.
                                m_DicRecvBuf.TryRemove(_Socket, out _);
                                Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_RetryConnectServer, "AsyncReceive()", (int)_SocketError);
                                if (mClientExist_DelObj != null)
                                    mClientExist_DelObj("Remove", _Socket.RemoteEndPoint.ToString().Split(':')[0]);
                            }
                        }), null);
            }
            catch (ArgumentNullException ex) { msg += "(AsyncReceive) : " + ex.Message; }
            catch (SocketException ex) { _SocketError = ex.SocketErrorCode; msg += "(AsyncReceive) : " + _SocketError.ToString(); }
            catch (ObjectDisposedException ex) { msg += "(AsyncReceive) : " + ex.Message; }
            catch (ArgumentOutOfRangeException ex) { msg += "(AsyncReceive) : " + ex.Message; }
            finally
            {
                // msg is filled only by a caught exception. Because _SocketError starts as NoData,
                // every caught exception also posts the retry message, carrying the real code only
                // for a SocketException.
                if (!string.IsNullOrEmpty(msg))
                {
                    if (_SocketError != SocketError.Success)
                        Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_RetryConnectServer, "AsyncReceive()", (int)_SocketError);

                    Socket_StaticVar.SendMessage(FormHandle, enSocketWM_MSG.WM_Message, msg, (int)enColor.Error);
                    if (mMessageShow_DelObj != null)
                        mMessageShow_DelObj(msg, enColor.Error);
                }
            }
        }


    }
}
