/*
 * Covers two ClassSocket behaviours. A send on a socket that is already closed is reported through
 * _GetSocketMessage with the "(AsyncSendPacket)" prefix. A second connection from an address that
 * is already connected is closed by the server, so the clients dictionary keeps one entry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using SocketNamespace;
using Xunit;

public class ClassSocketTests
{
    [Fact]
    public void PacketOnClosedSocket_FailureIsReported()
    {
        // The listener exists only so that Connect succeeds; the socket is closed before anything
        // is sent.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var shown = new BlockingCollection<string>();
        var client = new ClassSocket { _GetSocketMessage = (s, c) => shown.Add(s) };
        var sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        sock.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        sock.Close();

        client.AsyncSendPacket(sock, new byte[] { 1, 2, 3 });

        string msg;
        // The failure must be reported within one second.
        Assert.True(shown.TryTake(out msg, 1000), "no message");
        Assert.StartsWith("(AsyncSendPacket)", msg);
        listener.Stop();
    }

    [Fact]
    public void SecondConnectionFromTheSameAddress_IsClosed()
    {
        var server = new ClassSocket { _GetSocketMessage = (s, c) => { } };
        int port = ClassProtocolTests.FreePort();
        var clients = new Dictionary<string, Socket>();
        server.StartSocket(IPAddress.Loopback, port, clients);

        var first = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        first.Connect(IPAddress.Loopback, port);
        first.ReceiveTimeout = 5000;
        // The first connection gets a non-empty greeting from the server.
        Assert.True(first.Receive(new byte[256]) > 0);   // welcome

        var second = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        second.Connect(IPAddress.Loopback, port);
        second.ReceiveTimeout = 5000;
        Assert.Equal(0, second.Receive(new byte[256]));
        Assert.Single(clients);
        first.Close();
        second.Close();
    }
}
