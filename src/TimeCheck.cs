/*
 * Fetches the current UTC time from an NTP server over UDP and falls back to the device's UTC
 * clock if any step fails. A 48-byte client request is sent to the first address the DNS lookup of
 * the server returns, and the reply's transmit timestamp is converted into a DateTime counted from
 * 1900-01-01.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
public class TimeCheck : MonoBehaviour
{
    /// <summary>The time server's name.</summary>
    public static string server = "time.windows.com";

    public static DateTime GetNetworkTime()
    {
        var ntpData = new byte[48];
        // 0x1B sets leap indicator 0, version 3 and mode 3 (client) in the NTP header.
        ntpData[0] = 0x1B;
        DateTime dateTime = new DateTime(1900, 1, 1);
        try
        {
            var addresses = Dns.GetHostEntry(server).AddressList;
            var ipEndPoint = new IPEndPoint(addresses[0], 123);
            using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Connect(ipEndPoint);
            // A reply slower than 1000 ms makes Receive throw, which lands in the fallback.
            socket.ReceiveTimeout = 1000;
            socket.Send(ntpData);
            socket.Receive(ntpData);
            socket.Close();
            // Bytes 40–43 are the big-endian whole seconds of the server's transmit timestamp.
            ulong intPart = (ulong)ntpData[40] << 24 | (ulong)ntpData[41] << 16 | (ulong)ntpData[42] << 8 | (ulong)ntpData[43];
            ulong fractPart = ((ulong)ntpData[44] << 24 | (ulong)ntpData[45] << 16 | (ulong)ntpData[46] << 8 | (ulong)ntpData[47]);
            // Fraction is in units of 1/2^32 s, so 0x80000000 adds 500 ms.
            var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);
            dateTime = new DateTime(1900, 1, 1).AddMilliseconds((long)milliseconds);
        }
        catch (Exception e)
        {
            Debug.Log("Could not get NTP time");
            Debug.Log(e);
            // The fallback uses the device clock, in UTC as the server's time is.
            dateTime = DateTime.UtcNow;
        }
        
        return dateTime;
    }
   
}
