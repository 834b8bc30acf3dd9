/*
 * Wraps raw TCP sockets for both roles. StartSocket binds and listens, AsyncAcceptClient keeps one
 * accept pending and registers each client by IP in the caller's dictionary, and
 * AsyncConnectServer connects a client, starts its receive loop and announces it. Receiving runs
 * as a chain in which each completed read starts the next. AsyncReceive is virtual so a subclass
 * can change how reads are handled, while PauseReceive turns the outcome of EndReceive into a
 * SocketError. Sends block on BeginSend's wait handle, and problems are reported through
 * _GetSocketMessage with a color; connectHost and PingServer are standalone reachability checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Drawing;

namespace SocketNamespace
{
    public delegate void GetSocketMessage(string str, Color _Color);

    public class ClassSocket
    {
        #region Var
        /// <summary>
        /// Invoked without a null check on every reporting path, so it must be assigned before
        /// these methods run.
        /// </summary>
        public GetSocketMessage _GetSocketMessage;
        /// <summary>
        /// Set to true only by a completed AsyncConnectServer callback; a failed base receive,
        /// SocketClose and _SocketShutdown set it back to false.
        /// </summary>
        public bool ConnectServerSuccess = false;
        public string ReplyMessage;
        /// <summary>
        /// These three fields are static and shared by every instance: connectHost resets
        /// TimeoutEvent and waits on it, while CallBackMethod writes the result and sets it, so
        /// overlapping checks affect each other.
        /// </summary>
        private static bool IsConnectionSuccessful = false;
        static private Exception socketexception;
        private static ManualResetEvent TimeoutEvent = new ManualResetEvent(false);
        #endregion

        #region
        /// <summary>
        /// Prefixes byte 0 (PacketType.Message) so that JudgePkt treats the rest as text; "hi"
        /// becomes [0, 0x68, 0x69]. An empty message or null socket returns false without sending;
        /// otherwise the result is true only if the send finished without an exception.
        /// </summary>
        public bool AsyncSendMessage(Socket _Socket, string message)
        {
            if (_Socket == null || message == string.Empty)
                return false;

            // List resolves to the namespace's own List<T>. Only this initializer goes through its
            // duplicate-skipping Add; AddRange is inherited, so repeated text bytes are kept.
            List<byte> list = new List<byte> { (byte)0 };
            list.AddRange(Encoding.UTF8.GetBytes(message));

            string msg = "(AsyncSendMessage) : ";

            try
            {
                IAsyncResult asyncResult = _Socket.BeginSend(list.ToArray(), 0, list.Count, SocketFlags.None, null, null);

                // The infinite wait makes the call synchronous, and EndSend raises any send
                // failure into the catches below.
                if (asyncResult.AsyncWaitHandle.WaitOne(Timeout.Infinite, true))
                    _Socket.EndSend(asyncResult);

                // Cleared only after a successful send, so a non-empty msg always means an
                // exception; both finally and the return value rely on this.
                msg = "";
            }
            catch (SocketException ex) { msg += ex.SocketErrorCode.ToString(); }
            catch (ArgumentNullException ex) { msg += ex.Message; }
            catch (ArgumentException ex) { msg += ex.Message; }
            catch (ObjectDisposedException ex) { msg += ex.Message; }
            catch (InvalidOperationException ex) { msg += ex.Message; }
            catch (Exception ex) { msg += ex.Message; }
            finally
            {
                if (!string.IsNullOrEmpty(msg))
                    _GetSocketMessage(msg, Color.Red);
            }

            return string.IsNullOrEmpty(msg);
        }

        /// <summary>
        /// Synchronous despite its name. Send can write fewer bytes than requested, so index
        /// advances and the remainder is sent again; for example, 5000 bytes may go out as 3000 and
        /// then 2000. The whole array must be sent within 10,000 ms of the start, or
        /// Exception("Timeout.") is thrown. No framing is added.
        /// </summary>
        public void AsyncSendFile(Socket _Socket, string FileName, byte[] clientData)
        {
            int tickCount = Environment.TickCount;
            int index = 0;
            int millisecondsTimeout = 10000;
            int length = clientData.Length;
            do
            {
                if (Environment.TickCount > tickCount + millisecondsTimeout)
                    throw new Exception("Timeout.");
                try
                {
                    index += _Socket.Send(clientData, index, length - index, SocketFlags.None);
                    // continue goes straight to the while test, so the loop ends once index
                    // reaches length.
                    continue;
                }
                catch (SocketException ex)
                {
                    // These codes are treated as temporary: wait 30 ms and try again. Any other
                    // socket error goes to the caller.
                    if (ex.SocketErrorCode == SocketError.WouldBlock || ex.SocketErrorCode == SocketError.IOPending || ex.SocketErrorCode == SocketError.NoBufferSpaceAvailable)
                        Thread.Sleep(30);
                    else
                        throw ex;
                }
            }
            while (index < length);
        }

        /// <summary>
        /// Same blocking send as AsyncSendMessage, but the bytes go out exactly as given, such as a
        /// CreatePacket frame. Null arguments are ignored without a report, and failures are only
        /// reported.
        /// </summary>
        public void AsyncSendPacket(Socket _Socket, byte[] packet)
        {
            if (_Socket == null || packet == null)
                return;

            string msg = "(AsyncSendPacket)";
            try
            {
                IAsyncResult asyncResult = _Socket.BeginSend(packet, 0, packet.Length, SocketFlags.None, null, null);

                if (asyncResult.AsyncWaitHandle.WaitOne(Timeout.Infinite, true))
                    _Socket.EndSend(asyncResult);

                msg = "";
            }
            catch (SocketException ex) { msg += ex.SocketErrorCode.ToString(); }
            catch (ArgumentNullException ex) { msg += ex.Message; }
            catch (ArgumentException ex) { msg += ex.Message; }
            catch (ObjectDisposedException ex) { msg += ex.Message; }
            catch (InvalidOperationException ex) { msg += ex.Message; }
            catch (Exception ex) { msg += ex.Message; }
            finally
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    _GetSocketMessage(msg, Color.Red);
                }
            }
        }

        public virtual void AsyncReceive(Socket _Socket)
        {
            string msg = "";
            byte[] data = new byte[2048000];
            SocketError _SocketError = SocketError.NoData;
            try
            {
                IAsyncResult asyncResult = _Socket.BeginReceive(data, 0, data.Length, SocketFlags.None, new AsyncCallback(
                    (asyncResult2) =>
                    {
                        int length = 0;
                        _SocketError = PauseReceive(_Socket, asyncResult2, out length);
                        // Each read uses a new buffer, so bytes past the read are zero. Decoding
                        // the whole buffer and removing NUL characters leaves only the received
                        // text, and it also drops the 0 type byte that AsyncSendMessage adds.
                        string message = System.Text.Encoding.UTF8.GetString(data).Replace("\0", "");

                        if (_SocketError == SocketError.Success && length != 0)
                        {
                            _GetSocketMessage(message, Color.Green);
                            AsyncReceive(_Socket);
                        }
                        else
                        {
                            _GetSocketMessage(_SocketError.ToString(), Color.Orange);
                            ConnectServerSuccess = false;
                        }
                    }
                ), null);
            }
            catch (ArgumentNullException ex) { msg += "(AsyncReceive) : " + ex.Message; }
            catch (SocketException ex) { _SocketError = ex.SocketErrorCode; msg += "(AsyncReceive) : " + _SocketError.ToString(); }
            catch (ObjectDisposedException ex) { msg += "(AsyncReceive) : " + ex.Message; }
            catch (ArgumentOutOfRangeException ex) { msg += "(AsyncReceive) : " + ex.Message; }
            finally
            {
                // Reached only by exceptions from BeginReceive itself.
                if (!string.IsNullOrEmpty(msg))
                    _GetSocketMessage(msg, Color.Red);
            }
        }

        /// <summary>
        /// Returns the SocketError reported by EndReceive. A length of 0 returns at once, even with
        /// Success on an orderly close, which is why the callers also require length != 0. Argument
        /// and InvalidOperation exceptions are reported as ConnectionAborted.
        /// </summary>
        protected SocketError PauseReceive(Socket _Socket, IAsyncResult asyncResult, out int length)
        {
            SocketError errorCode = SocketError.NoData;
            length = 0;

            try
            {
                length = _Socket.EndReceive(asyncResult, out errorCode);
                if (length == 0)
                {
                    Console.WriteLine("errorCode = {0}", errorCode);
                    return errorCode;
                }
            }
            catch (ArgumentNullException ex) { errorCode = SocketError.ConnectionAborted; }
            catch (ArgumentException ex) { errorCode = SocketError.ConnectionAborted; }//not valid IAsyncResult
            catch (InvalidOperationException ex) { errorCode = SocketError.ConnectionAborted; }//calling endread more than once for same IAsyncResult
            catch (SocketException ex)
            {
                // For temporary codes it waits 30 ms and returns errorCode; other socket errors
                // are rethrown out of the receive callback.
                if (ex.SocketErrorCode == SocketError.WouldBlock || ex.SocketErrorCode == SocketError.IOPending || ex.SocketErrorCode == SocketError.NoBufferSpaceAvailable)
                    Thread.Sleep(30);
                else
                    throw ex;
            }
            finally
            {
                // Writes to the console for every code except Success and ConnectionAborted,
                // including the NoData start value.
                if (errorCode != SocketError.Success && errorCode != SocketError.ConnectionAborted)
                {
                    string msg = string.Format("{0} : {1}", _Socket.RemoteEndPoint, errorCode);
                    Console.WriteLine("errorCode = {0}", msg);
                }
            }
            return errorCode;
        }

        /// <summary>
        /// Does nothing when Connected is already false, so a socket the peer has dropped is not
        /// closed here. A SocketException in Shutdown, Disconnect or Close skips the remaining
        /// steps and is reported; the flag is cleared in every case.
        /// </summary>
        public void SocketClose(Socket _Socket)
        {
            if (_Socket.Connected)
            {
                try
                {
                    _Socket.Shutdown(SocketShutdown.Both);
                    _Socket.Disconnect(false);
                    _Socket.Close();
                }
                catch (SocketException ex)
                {
                    string msg = ex.SocketErrorCode.ToString();
                    if (!string.IsNullOrEmpty(msg))
                        _GetSocketMessage(msg, Color.Red);
                }
                finally
                {
                    ConnectServerSuccess = false;
                }
            }
        }

        /// <summary>
        /// The flag is cleared only if Shutdown returns without throwing.
        /// </summary>
        public void _SocketShutdown(Socket _Socket, SocketShutdown _Act)
        {
            _Socket.Shutdown(_Act);
            ConnectServerSuccess = false;
        }

        /// <summary>
        /// Probes with a zero-byte send in non-blocking mode, then reads Connected, which reflects
        /// the most recent operation. A native error 10035 counts as connected, and any other
        /// socket error as disconnected. lock(this) keeps two probes on one instance from changing
        /// Blocking at the same time.
        /// </summary>
        public bool IsSocketConnected(Socket socket) 
        {
            lock (this)
            {
                bool connected = true;
                bool blockingState = socket.Blocking;

                try
                {
                    byte[] tmp = new byte[1];
                    socket.Blocking = false;
                    socket.Send(tmp, 0, 0);
                    connected = socket.Connected;
                }
                catch (SocketException e)
                {
                    if (e.NativeErrorCode.Equals(10035)) connected = true;
                    else connected = false;
                }
                finally
                {
                    // The caller's blocking mode is restored even when the probe throws.
                    socket.Blocking = blockingState;
                }
                return connected;
            }
        }

        /// <summary>
        /// Returns without doing anything if the probe reports the socket as already connected. In
        /// the callback, the receive loop is started before the join notice is sent.
        /// </summary>
        public void AsyncConnectServer(Socket Client_Soc, IPAddress _IP, int _Port)
        {
            IPEndPoint iep1 = new IPEndPoint(_IP, _Port);
            string message = "(AsyncConnectServer) : ";
            bool bResult = false;

            if (!IsSocketConnected(Client_Soc))
            {
                Client_Soc.BeginConnect(iep1, new AsyncCallback(
                    (asyncResult2) =>
                    {
                        try
                        {
                            Client_Soc.EndConnect(asyncResult2);
                            AsyncReceive(Client_Soc);
                            // The text contains "join server success", which JudgePkt on the other
                            // end matches to register this client.
                            if (AsyncSendMessage(Client_Soc, string.Format(">>> {0} join server success", Client_Soc.LocalEndPoint)))
                                message = SocketError.Success.ToString();
                            // Reached once EndConnect and the receive start succeed, even if the
                            // notice failed; in that case message keeps its prefix and is still
                            // reported in green.
                            bResult = true;
                        }
                        catch (SocketException ex) { message = ex.Message; }
                        catch (ArgumentNullException ex) { message += ex.Message; }
                        catch (ArgumentException ex) { message += ex.Message; }
                        catch (ObjectDisposedException ex) { message += ex.Message; }
                        catch (InvalidOperationException ex) { message += ex.Message; }
                        catch (Exception ex) { message += ex.Message; }
                        finally
                        {
                            if (!bResult)
                                _GetSocketMessage(message, Color.Red);
                            else
                                _GetSocketMessage(message, Color.Green);

                            // Set on the callback thread, so it changes some time after
                            // AsyncConnectServer has returned.
                            ConnectServerSuccess = bResult;
                        }
                    }), null);
            }
        }

        /// <summary>
        /// Binds an IPv4 TCP listener with a backlog of 10 pending connections and starts the
        /// accept chain. The listener is not returned, so only the accept callbacks hold it.
        /// Failures such as a port already in use are reported in red.
        /// </summary>
        public void StartSocket(IPAddress _IP, int _Port, Dictionary<string, Socket> dicClient)
        {
            try
            {
                IPEndPoint iep1 = new IPEndPoint(_IP, _Port);
                Socket _Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _Socket.ReceiveTimeout = 1000; //milliseconds
                _Socket.Bind(iep1);
                _Socket.Listen(10);
                AsyncAcceptClient(_Socket, dicClient);
            }
            catch (Exception ex)
            {
                _GetSocketMessage(ex.Message, Color.Red);
            }
        }

        /// <summary>
        /// Keeps one accept pending at a time; each callback calls this method again before it
        /// returns. The exception is ObjectDisposedException, such as after the listener is closed,
        /// which ends the chain.
        /// </summary>
        private void AsyncAcceptClient(Socket _Socket, Dictionary<string, Socket> dicClient)
        {
            string msg = "";
            try
            {
                _Socket.BeginAccept(new AsyncCallback(
                    (asyncResult2) =>
                    {
                        _GetSocketMessage("BeginAccept", Color.Green);
                        Socket C_Socket;
                        try
                        {
                            C_Socket = _Socket.EndAccept(asyncResult2);
                        }
                        catch (ObjectDisposedException ex)
                        {
                            _GetSocketMessage("(AsyncAcceptClient)" + ex.Message, Color.Red);
                            return;
                        }
                        catch (SocketException ex)
                        {
                            _GetSocketMessage("(AsyncAcceptClient)" + ex.SocketErrorCode.ToString(), Color.Red);
                            AsyncAcceptClient(_Socket, dicClient);
                            return;
                        }
                        // Clients are keyed by IP without the port, so a second connection from an
                        // address already in dicClient is closed at once; an entry stays until the
                        // caller removes it.
                        string remoteEndPoint = C_Socket.RemoteEndPoint.ToString().Split(':')[0];
                        if (!dicClient.ContainsKey(remoteEndPoint))
                        {
                            dicClient.Add(remoteEndPoint, C_Socket);
                            _GetSocketMessage("BeginAccept", Color.Green);
                            // Receiving starts only if the welcome was sent; otherwise the socket
                            // stays in dicClient with no receive. Because AsyncReceive is virtual,
                            // a ClassProtocol instance parses frames from here on.
                            if (AsyncSendMessage(C_Socket, string.Format("welcome to join {0}", C_Socket.LocalEndPoint)))
                            {
                                AsyncReceive(C_Socket);
                            }
                        }
                        else
                        {
                            C_Socket.Close();
                        }
                        AsyncAcceptClient(_Socket, dicClient);
                    }), null);
            }
            catch (ArgumentNullException ex) { msg = "(AsyncAcceptClient)"; msg += ex.Message; }
            catch (ArgumentException ex) { msg = "(AsyncAcceptClient)"; msg += ex.Message; }
            catch (ObjectDisposedException ex) { msg = "(AsyncAcceptClient)"; msg += ex.Message; }
            catch (InvalidOperationException ex) { msg = "(AsyncAcceptClient)"; msg += ex.Message; }
            catch (Exception ex) { msg = "(AsyncAcceptClient)"; msg += ex.Message; }
            finally
            {
                if (!string.IsNullOrEmpty(msg))
                    _GetSocketMessage(msg, Color.Red);
            }
        }

        #endregion

        #region Test
        /// <summary>
        /// Waits up to timeoutMS for CallBackMethod to signal. On success it writes the line
        /// "Hello"; when onlyTest is false it then blocks until one reply line is read into
        /// ReplyMessage. A connect failure is rethrown, and a timeout closes the client and throws
        /// TimeoutException; both end as ReplyMessage " Exception:..." with a return of false.
        /// </summary>
        public bool connectHost(string sHost, int port, bool onlyTest, int timeoutMS)
        {
            // Reset before BeginConnect so that a signal left by an earlier call cannot satisfy
            // this wait.
            TimeoutEvent.Reset();
            socketexception = null;

            TcpClient tcpclient = new TcpClient();
            ReplyMessage = "";
            try
            {
                tcpclient.BeginConnect(sHost, port,
                                       new AsyncCallback(CallBackMethod), tcpclient);
                if (TimeoutEvent.WaitOne(timeoutMS, false))
                {
                    if (IsConnectionSuccessful)
                    {
                        NetworkStream networkStream = new NetworkStream(tcpclient.Client);
                        StreamWriter streamWriter = new StreamWriter(networkStream);
                        streamWriter.WriteLine("Hello");
                        streamWriter.Flush();

                        if (!onlyTest)
                        {
                            StreamReader streamReader = new StreamReader(networkStream);
                            ReplyMessage = streamReader.ReadLine();
                        }
                        else
                        {
                            ReplyMessage = "Test successful!";
                        }
                    }
                    else
                    {
                        throw socketexception;
                    }
                }
                else
                {
                    tcpclient.Close();
                    throw new TimeoutException("Time Out Exception !");
                }
            }
            catch (Exception ex)
            {
                ReplyMessage = " Exception:" + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes IsConnectionSuccessful and socketexception before setting the event in finally,
        /// so the waiter always wakes up with the result already stored.
        /// </summary>
        private static void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                IsConnectionSuccessful = false;
                TcpClient tcpclient = asyncresult.AsyncState as TcpClient;

                // EndConnect is called only while the client still holds a socket.
                if (tcpclient.Client != null)
                {
                    tcpclient.EndConnect(asyncresult);
                    IsConnectionSuccessful = true;
                }
            }
            catch (Exception ex)
            {
                IsConnectionSuccessful = false;
                socketexception = ex;
            }
            finally
            {
                TimeoutEvent.Set();
            }
        }
        #endregion

        #region
        /// <summary>
        /// Sends one ICMP echo with a 32-byte payload and DontFragment set, using a 5 ms timeout,
        /// so slower hosts count as failures. On success msg lists the address, round-trip time,
        /// TTL, the DF flag and the buffer size; any other status gives "Server not exist" and
        /// false. Exceptions from Send are not caught.
        /// </summary>
        public bool PingServer(IPAddress _IP, out string msg)
        {
            System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
            System.Net.NetworkInformation.PingOptions pingOptions = new System.Net.NetworkInformation.PingOptions();

            pingOptions.DontFragment = true;

            // Create a buffer of 32 characters to be used as the payload of the ping packet.
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.UTF8.GetBytes(data);
            int timeout = 5; //milliseconds

            // Send the ping packet with the above options.
            System.Net.NetworkInformation.PingReply pingReply = pingSender.Send(_IP, timeout, buffer, pingOptions);
            if (pingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendFormat("Address: {0}\n", pingReply.Address.ToString());
                sb.AppendFormat("RoundTrip time: {0}\n", pingReply.RoundtripTime);
                sb.AppendFormat("Time to live: {0}\n", pingReply.Options.Ttl);
                sb.AppendFormat("Don't fragment: {0}\n", pingReply.Options.DontFragment);
                sb.AppendFormat("Buffer size: {0}\n", pingReply.Buffer.Length);
                msg = sb.ToString();
                return true;
            }
            else
            {
                msg = "Server not exist";
                return false;
            }
        }
        #endregion
    }
}
