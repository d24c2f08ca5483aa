using MellaRix;
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class LocalIPAddress : Singleton<LocalIPAddress>
{
    public string GetIPAddress()
    {
        // UDP connect sends no packet; it only makes the OS pick a route and bind a local address
        // (towards the configured probe address, 8.8.8.8 unless set).
        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, 0))
        {
            try
            {
                socket.Connect(MellaRix.Configuration.ConfigManager.Instance.Connections.RouteProbeAddress, 65530);

                IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                // Returns the IPv4 address of the interface used to reach outside, or null when no
                // route exists.
                return endPoint.Address.ToString();
            }
            catch (Exception)
            {
                Debug.LogError("Unable to retrieve IP address");
                return null;
            }
        }
    }
}
