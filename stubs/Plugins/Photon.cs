// Stand-in for Photon Unity Networking, which can't be had here: only the network clock.
using System;

public static class PhotonNetwork
{
    /// <summary>The clock, in seconds.</summary>
    public static double time { get { return DateTime.UtcNow.Subtract(DateTime.UnixEpoch).TotalSeconds; } }
}
