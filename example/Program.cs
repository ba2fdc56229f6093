// The host's part that Unity plays: starts the first scene, runs frames, feeds input from
// commands (standard input, or the file named by the first argument) and prints the screen;
// --time-server turns on the server time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        var rest = args.ToList();
        if (rest.Remove("--time-server"))
            UseTimeServer();
        TextReader input = rest.Count > 0 ? new StreamReader(rest[0]) : Console.In;
        Host.Start();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            Host.Command(line);
        }
    }

    // --time-server: the framework asks the time server, as when publishing (useServerTime); with
    // GAME_TIME_SERVER_URL unset, the stand-in answers on this machine.
    public static void UseTimeServer()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_TIME_SERVER_URL")))
            Environment.SetEnvironmentVariable("GAME_TIME_SERVER_URL", TimeServerStandIn.Start());
        Resources.Load<GameObject>("Prefab/FrameWork").GetComponent<ZendaRa.ZendaRaFramework>().useServerTime = true;
    }
}
