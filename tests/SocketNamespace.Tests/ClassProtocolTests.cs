/*
 * Runs a ClassProtocol server and client over loopback TCP and checks what arrives at the server's
 * handlers. Each handler pushes into a BlockingCollection, so the test thread can wait on
 * callbacks raised elsewhere, and Take fails if nothing comes within ten seconds. FilePacket
 * builds file payloads in the same layout the server parses: a four-byte name length, the UTF-8
 * name, then the content. The server must be listening before the client connects, and the join
 * message must arrive before any packets are sent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SocketNamespace;
using Xunit;

public class ClassProtocolTests
{
    /// <summary>
    /// Binding to port 0 makes the OS choose an unused port; the listener is stopped at once so the
    /// server can bind that port.
    /// </summary>
    internal static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static byte[] FilePacket(string name, byte[] content)
    {
        var data = new List<byte>();
        byte[] bName = Encoding.UTF8.GetBytes(name);
        // BitConverter writes the name length in the machine's byte order, four bytes, ahead of
        // the name bytes.
        data.AddRange(BitConverter.GetBytes(bName.Length));
        data.AddRange(bName);
        data.AddRange(content);
        // The command is 0 here, and the length field counts the name-length prefix, the name and
        // the content together.
        return new ClassProtocol().CreatePacket(PacketType.File, 0, data.Count, data.ToArray());
    }

    static T Take<T>(BlockingCollection<T> q, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
    {
        T item;
        // CallerLineNumber fills in the calling test line, so a timeout names which expected
        // callback never came.
        Assert.True(q.TryTake(out item, 10000), "nothing arrived at line " + line);
        return item;
    }

    [Fact]
    public void FilePacket_CarriesTypeCommandLengthAndData()
    {
        byte[] pkt = new ClassProtocol().CreatePacket(PacketType.File, ProtocolCmd.FileACK, 2, new byte[] { 7, 9 });
        // Expected layout, traced: type byte, command byte, length 2 as four little-endian bytes
        // (2,0,0,0), then the two data bytes.
        Assert.Equal(new byte[] { (byte)PacketType.File, (byte)ProtocolCmd.FileACK, 2, 0, 0, 0, 7, 9 }, pkt);
    }

    [Fact]
    public void ServerAndClientExchangeMessageCommandAndFiles()
    {
        string root = Path.Combine(Path.GetTempPath(), "socktest_" + Guid.NewGuid().ToString("N"));
        var shown = new BlockingCollection<string>();
        var cmds = new BlockingCollection<byte[]>();
        var files = new BlockingCollection<string>();
        var acks = new BlockingCollection<byte[]>();

        var server = new ClassProtocol { m_RcvedPath = root, _GetSocketMessage = (s, c) => { } };
        server.mMessageShow_DelObj = (msg, color) => shown.Add(msg);
        server.mRecvCmd_DelObj = (ep, buf, size) => cmds.Add(buf.Take(size).ToArray());
        server.mServerGetFile_DelObj = (ep, path) => files.Add(path);
        int port = FreePort();
        server.StartSocket(IPAddress.Loopback, port, new Dictionary<string, Socket>());

        var client = new ClassProtocol { _GetSocketMessage = (s, c) => { } };
        client.mRecvCmd_DelObj = (ep, buf, size) => acks.Add(buf.Take(size).ToArray());
        var sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        client.AsyncConnectServer(sock, IPAddress.Loopback, port);

        // message: the client's join message reaches the server's message handler
        Assert.Contains("join server success", Take(shown));
        Assert.True(client.ConnectServerSuccess);

        // command: packet type, command, 4-byte length
        client.AsyncSendPacket(sock, client.CreatePacket(PacketType.Cmd, ProtocolCmd.GetICType, 0, new byte[0]));
        // The command handler is expected to get the command byte and the four-byte length,
        // without the leading type byte.
        Assert.Equal(new byte[] { (byte)ProtocolCmd.GetICType, 0, 0, 0, 0 }, Take(cmds));

        // file: written under the received path, acknowledged with FileACK
        client.AsyncSendPacket(sock, FilePacket("report.txt", Encoding.UTF8.GetBytes("panel ok")));
        string got = Take(files);
        Assert.Equal("panel ok", File.ReadAllText(got));
        Assert.Equal((byte)ProtocolCmd.FileACK, Take(acks)[0]);

        // a file sent in parts is merged in part order once the last part arrives
        client.AsyncSendPacket(sock, FilePacket("big.bin.Part1_2.vin", Encoding.UTF8.GetBytes("one")));
        Take(acks);
        Assert.Empty(files);
        client.AsyncSendPacket(sock, FilePacket("big.bin.Part2_2.vin", Encoding.UTF8.GetBytes("-two")));
        string merged = Take(files);
        Assert.Equal("big.bin", Path.GetFileName(merged));
        Assert.Equal("one-two", File.ReadAllText(merged));

        // two packets in one read, and a packet that arrives in two reads, are each taken whole
        client.AsyncSendPacket(sock, FilePacket("a.txt", Encoding.UTF8.GetBytes("first")).Concat(FilePacket("b.txt", Encoding.UTF8.GetBytes("second"))).ToArray());
        Assert.Equal("first", File.ReadAllText(Take(files)));
        Assert.Equal("second", File.ReadAllText(Take(files)));
        // The 300000-byte packet is split after 100 bytes with a pause between sends, so the
        // server very likely sees it in two reads and must wait for the rest.
        byte[] big = FilePacket("c.bin", new byte[300000]);
        client.AsyncSendPacket(sock, big.Take(100).ToArray());
        Thread.Sleep(300);
        client.AsyncSendPacket(sock, big.Skip(100).ToArray());
        Assert.Equal(300000, new FileInfo(Take(files)).Length);
        sock.Close();
    }
}
