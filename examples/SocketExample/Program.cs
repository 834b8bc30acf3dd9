// Example for SocketNamespace: a server and a client on 127.0.0.1; the client joins (its join
// message), sends a command and a file; the server prints what it received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SocketNamespace;

class Program
{
    static void Main(string[] args)
    {
        // The first argument sets the port, else 50123; int.Parse throws if that argument is not a
        // number.
        int port = args.Length > 0 ? int.Parse(args[0]) : 50123;
        // Wait below succeeds only after four calls of Done, shared among the three server
        // callbacks.
        var done = new CountdownEvent(4);

        // Received files are stored under the temp folder's SocketExample directory; both sides
        // get an empty _GetSocketMessage handler.
        var server = new ClassProtocol { m_RcvedPath = Path.Combine(Path.GetTempPath(), "SocketExample"), _GetSocketMessage = (s, c) => { } };
        server.mMessageShow_DelObj = (msg, color) => { Console.WriteLine("server got message:{0}", msg); Done(done); };
        server.mRecvCmd_DelObj = (ep, buf, size) => { Console.WriteLine("server got command from {0}: {1}", ep, (ProtocolCmd)buf[0]); Done(done); };
        server.mServerGetFile_DelObj = (ep, path) => { Console.WriteLine("server got file {0}: \"{1}\"", path, File.ReadAllText(path)); Done(done); };
        server.StartSocket(IPAddress.Loopback, port, new Dictionary<string, Socket>());

        var client = new ClassProtocol { _GetSocketMessage = (s, c) => { } };
        var sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        // The loop below polls ConnectServerSuccess every 50 ms and has no time limit.
        client.AsyncConnectServer(sock, IPAddress.Loopback, port);
        while (!client.ConnectServerSuccess) Thread.Sleep(50);
        Thread.Sleep(200);

        client.AsyncSendPacket(sock, client.CreatePacket(PacketType.Cmd, ProtocolCmd.GetStatus, 0, new byte[0]));
        Thread.Sleep(200);

        // file packet: type, command, name length (4 bytes), name, content
        var packet = new List<byte> { (byte)PacketType.File, 0 };
        // The name "hello.txt" is 9 bytes, so the length field is BitConverter's 4 bytes of 9 in
        // machine byte order, and the content follows with no length of its own.
        byte[] name = Encoding.UTF8.GetBytes("hello.txt");
        packet.AddRange(BitConverter.GetBytes(name.Length));
        packet.AddRange(name);
        packet.AddRange(Encoding.UTF8.GetBytes("Hello from the client"));
        client.AsyncSendPacket(sock, packet.ToArray());

        // Prints "timed out" if fewer than four signals arrive within 10 s.
        Console.WriteLine(done.Wait(10000) ? "done" : "timed out");
        sock.Close();
    }

    /// <summary>
    /// Signal throws once the count is zero, so extra callbacks are dropped; the lock keeps the
    /// IsSet check and the Signal together when callbacks come from several threads.
    /// </summary>
    static void Done(CountdownEvent done)
    {
        lock (done)
            if (!done.IsSet) done.Signal();
    }
}
