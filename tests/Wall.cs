// Test helper: a broker on 127.0.0.1, a data path of the test's own (localSetting.xml pointing at this
// machine, Video_Info.json from Assets/ with its media), the scene as Main builds it, and its frames.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using MQTTnet;
using MQTTnet.Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every Wall sets Application.dataPath, LocalSetting's cached instance and the Host scene, all of
/// which are static. For that reason the assembly runs its tests one at a time.
/// </summary>
public sealed class Wall : IDisposable
{
    public const string One = "Canvas/OneMod/";
    public static readonly string Root = FindRoot();
    /// <summary>
    /// Each Wall gets a new temporary folder as its data path. Dispose deletes the folder.
    /// </summary>
    public readonly string DataPath = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Nothing listens on WebPort unless a test opens a listener there itself.
    /// </summary>
    public readonly int WebPort = FreePort();
    public readonly MqttServer Broker;
    public readonly GroupCtrl Ctrl;
    readonly int port = FreePort();
    IMqttClient client;

    public Wall(bool scene = true)
    {
        Application.dataPath = DataPath;
        // Clearing the cache after setting dataPath makes LocalSetting load from this test's
        // folder.
        ForgetSettings();
        if (!scene)
        {
            // A Wall built without a scene has no broker, so Broker and Ctrl stay null.
            return;
        }
        // The broker listens only on loopback, on a port of its own.
        Broker = new MqttServerFactory().CreateMqttServer(new MqttServerOptionsBuilder().WithDefaultEndpoint()
            .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback).WithDefaultEndpointPort(port).Build());
        Broker.StartAsync().Wait();
        LocalSetting.Default.MqttServer = "tcp://127.0.0.1:" + port;
        LocalSetting.Default.WebServiceUrl = "http://127.0.0.1:" + WebPort + "/dice/newstart";
        // The settings are saved before Scene.Build so the scene reads the broker and web service
        // addresses of this test.
        LocalSetting.Default.Save();
        Directory.CreateDirectory(DataPath + "/StreamingAssets");
        File.WriteAllText(DataPath + "/StreamingAssets/Video_Info.json", Json);
        Ctrl = Scene.Build();
        Frames(1);
    }

    /// <summary>
    /// Paths in the JSON that begin with "Assets/ are rewritten to absolute paths under Root, so
    /// the media is still found when the data path is a temporary folder.
    /// </summary>
    public static string Json => File.ReadAllText(Root + "/Assets/StreamingAssets/Video_Info.json").Replace("\"Assets/", "\"" + Root + "/Assets/");

    // LocalSetting.Default loads again on its next use
    public static void ForgetSettings()
    {
        // LocalSetting's private static cache is cleared through reflection.
        typeof(LocalSetting).GetField("_defaultInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        // The search walks up from the test binaries until it reaches the folder that holds
        // Assets/StreamingAssets.
        while (!Directory.Exists(dir + "/Assets/StreamingAssets"))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free port. The listener is stopped at once so the port is
        // free again.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint) listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Host.Step(1 / 30f);
        }
    }

    /// <summary>
    /// Until steps frames until the condition holds. The 1 ms sleep gives MQTTnet's thread time to
    /// deliver messages. The test fails once 20 seconds have passed on the wall clock.
    /// </summary>
    public static void Until(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 20, "timed out");
            Host.Step(1 / 30f);
            Thread.Sleep(1);
        }
    }

    public static void Do(string line)
    {
        Host.Command(line);
        Frames(1);
    }

    public IMqttClient Client()
    {
        // The client is made and connected on first use, and later calls reuse it.
        if (client == null)
        {
            client = new MqttClientFactory().CreateMqttClient();
            client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", port).Build()).Wait();
        }
        return client;
    }

    public void Send(string topic, string payload)
    {
        Client().PublishStringAsync(topic, payload).Wait();
    }

    public void Load()
    {
        Send("braranor/wall/class/open", Json);
        // The load counts as done only once FirstLoad is set and JsonLoading is false again.
        Until(() => Ctrl.FirstLoad && !Ctrl.JsonLoading);
    }

    public static string N(string name, int i)
    {
        // Names follow the sibling numbering of the scene paths. For example, N("Group", 2) gives
        // "Group#2", and an index of 0 gives the plain name.
        return i > 0 ? name + "#" + i : name;
    }

    public static string Three(int p)
    {
        return "Canvas/ThreeMod/" + N("Group", p) + "/";
    }

    public static string ThumbOne(int m, int i)
    {
        return One + "ScrollRect/MovieGroup_Pos/" + N("MovieGroup(Clone)", m) + "/" + N("MovieImage_One(Clone)", i) + "/Image";
    }

    public static string ThumbThree(int p, int m, int i)
    {
        return Three(p) + "ScrollRect/MovieGroup/" + N("MovieGroup(Clone)", m) + "/" + N("MovieImage(Clone)", i) + "/Image";
    }

    public void Dispose()
    {
        // Quit runs first, so the scene disconnects before the broker stops and the folder is
        // deleted.
        Host.Quit();
        client?.Dispose();
        Broker?.StopAsync().Wait();
        Directory.Delete(DataPath, true);
    }
}
