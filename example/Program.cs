using System;
using System.Globalization;
using GameServerStandIn;
using UnityEngine;

/// <summary>
/// Starts the server stand-in at the address that the game's data asset names, with the settings
/// given as key=value arguments (adWatchSeconds sets the ad stand-ins' watched time), then starts
/// the game and reads commands from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameServer server = GameServer.Start(RSProductionData.Get().apiServerAddress);
        // The profile pictures of Facebook users come from the server stand-in too.
        UnityHost.hosts["graph.facebook.com"] = server.Address;
        foreach (string arg in args)
        {
            string[] setting = arg.Split(new[] { '=' }, 2);
            if (setting[0] == "adWatchSeconds") AdStandIn.watchSeconds = float.Parse(setting[1], CultureInfo.InvariantCulture);
            else if (setting[0] == "realtime") UnityHost.realTime = bool.Parse(setting[1]);
            else server.Configure(setting[0], setting.Length > 1 ? setting[1] : string.Empty);
        }

        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line, Console.Out))
        {
        }
        server.Stop();
    }
}
