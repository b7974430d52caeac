using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for a test: a new data folder, empty prefs; the host runs in its own process on the typed commands,
/// online (a local HTTP server) or offline (a closed port).
/// </summary>
public class Game
{
    static HttpListener server;
    static string onlineUrl;

    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
    public bool Online = true;

    public static string OnlineUrl
    {
        get
        {
            if (server == null)
            {
                onlineUrl = "http://127.0.0.1:" + FreePort() + "/";
                server = new HttpListener();
                server.Prefixes.Add(onlineUrl);
                server.Start();
                server.BeginGetContext(Answer, null);
            }
            return onlineUrl;
        }
    }

    static void Answer(IAsyncResult result)
    {
        HttpListenerContext context = server.EndGetContext(result);
        server.BeginGetContext(Answer, null);
        context.Response.StatusCode = 200;
        context.Response.Close();
    }

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Starts the game, types the commands, quits; returns what it printed.
    /// </summary>
    public string Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        start.Environment["PERSISTENT_DATA_PATH"] = DataPath;
        start.Environment["CONNECTION_TEST_URL"] = Online ? OnlineUrl : "http://127.0.0.1:" + FreePort() + "/";
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Starts the game in this process (online), for the calls a test makes itself; what it prints goes to Output.
    /// </summary>
    public void Start(params string[] commands)
    {
        Environment.SetEnvironmentVariable("CONNECTION_TEST_URL", OnlineUrl);
        Console.SetOut(Output);
        UnityEngine.Application.persistentDataPath = DataPath;
        UnityEngine.PlayerLoop.Reset();
        GameHost.Start();
        Command(commands);
    }

    public void Command(params string[] commands)
    {
        foreach (string command in commands)
        {
            GameHost.Command(command);
        }
    }

    public readonly StringWriter Output = new StringWriter();

    public Dictionary<string, object> Prefs
    {
        get { return JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(Path.Combine(DataPath, "prefs.json"))); }
    }

    public int Pref(string key)
    {
        object value;
        return Prefs.TryGetValue(key, out value) ? Convert.ToInt32(value) : 0;
    }
}
