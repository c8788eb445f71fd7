using Facebook.Unity;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a fresh stand-in and a fresh server, and drives it by
/// the example's commands.
/// </summary>
public static class GameRun
{
    static GameServer server;

    public static GameServer Server
    {
        get { return server ?? (server = GameServer.Start(RSProductionData.Get().apiServerAddress)); }
    }

    public static void Start(params string[] settings)
    {
        UnityHost.Reset();
        RSProductionData._pData = null;
        FB.LogOut();
        FB.StandIn.signInFails = false;
        Server.Reset();
        UnityHost.hosts["graph.facebook.com"] = Server.Address;
        foreach (string setting in settings)
        {
            string[] pair = setting.Split('=', 2);
            Server.Configure(pair[0], pair[1]);
        }
        Host.Start();
    }

    /// <summary>Runs the commands, one a line, and answers what the last one printed.</summary>
    public static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            output.GetStringBuilder().Clear();
            Host.Execute(command, output);
        }
        return output.ToString();
    }

    /// <summary>From the start to the three login buttons.</summary>
    public static void StartToButtons(params string[] settings)
    {
        Start(settings);
        Do("wait 5");
    }

    /// <summary>From the start to HOME: a guest login that picks Kapu. The guest is user 1.</summary>
    public static void StartAtHome(params string[] settings)
    {
        StartToButtons(settings);
        Do("tap Guest Login", "wait 1", "tap Play as Guest", "wait 2", "tap Kapu", "wait 2");
    }

    public static ServerState State
    {
        get { return Server.State; }
    }
}
