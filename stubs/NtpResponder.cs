// Stand-in for the time server that TimeCheck asks: a small NTP responder on this machine that
// answers every request with this machine's clock, plus an offset that a test may set to stand for
// time spent away.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class NtpResponder
{
    public static TimeSpan offset;
    static UdpClient server;

    /// <summary>Listens on the NTP port of the address; a second call keeps the first listener.</summary>
    public static void Start(string address)
    {
        if (server == null)
        {
            server = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 123));
            new Thread(Answer) { IsBackground = true }.Start();
        }
    }

    static void Answer()
    {
        while (true)
        {
            IPEndPoint client = null;
            server.Receive(ref client);
            byte[] reply = new byte[48];
            // No leap warning, version 3, server mode.
            reply[0] = 0x1C;
            ulong milliseconds = (ulong)(DateTime.UtcNow + offset - new DateTime(1900, 1, 1)).TotalMilliseconds;
            Write(reply, 40, milliseconds / 1000);
            Write(reply, 44, (milliseconds % 1000) * 0x100000000L / 1000);
            server.Send(reply, reply.Length, client);
        }
    }

    /// <summary>Big-endian, as NTP timestamps are.</summary>
    static void Write(byte[] data, int at, ulong value)
    {
        for (int i = 0; i < 4; i++)
        {
            data[at + i] = (byte)(value >> (24 - 8 * i));
        }
    }
}
