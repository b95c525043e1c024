/*
 * Gives every test class its shared base. A static constructor starts the privacy server once per
 * process and stops it at exit. Each test's constructor captures the console, points PlayerPrefs
 * at a temp file and wipes it, and resets the static counters, language, reachability and ad
 * result. Tests then drive the Player through Run and read the scene by object name; because
 * prefs, statics and the console are shared, parallel runs are turned off.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty prefs and fresh counters, and drives the Player by its commands.</summary>
public abstract class Session
{
    /// <summary>
    /// Collects everything the Player writes to the console for this test instance.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    static Session()
    {
        PrivacyServer.Start();
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => PrivacyServer.Stop();
    }

    protected Session()
    {
        Console.SetOut(output);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "squeeze-ball-tests.json");
        PlayerPrefs.DeleteAll();
        ADS.countADS = 0;
        // With these values, two squeezes in the first visit bring up the rate panel.
        RatePanel.BallPressed = 0;
        RatePanel.EnterCounter = 2;
        Application.systemLanguage = SystemLanguage.English;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Ads finish by default, so accepting a video prompt grants its reward.
        Advertisement.result = ShowResult.Finished;
    }

    /// <summary>Runs the commands and gives what the Player printed meanwhile.</summary>
    protected string Run(params string[] commands)
    {
        // Only text printed after this mark is returned, so each call sees just its own commands'
        // output, such as the Screen line after a click.
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Player.Command(command);
        return output.ToString().Substring(start);
    }

    /// <summary>
    /// GameObject.Find skips inactive objects and gives null, so a missing or hidden object throws
    /// here.
    /// </summary>
    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static string TextOf(string name) { return Get<Text>(name).text; }

    protected static string BarText(string bar) { return GameObject.Find(bar).transform.Find("Count").GetComponent<Text>().text; }

    protected static string Sprite(string name) { return Get<Image>(name).sprite.name; }

    protected static string DaysAgo(double days) { return DateTime.Now.AddDays(-days).ToString(); }
}

/// <summary>Starts the privacy server replacement on a loopback port and points http_proxy at it.</summary>
public static class PrivacyServer
{
    /// <summary>
    /// Chosen once per process, so a restart reuses the same port and proxy setting.
    /// </summary>
    static readonly int port = FreePort();
    static Process process;

    public static void Start()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        // For a base directory such as .../bin/Debug/net10.0/, trimming the slash and taking the
        // parent gives .../bin/Debug, and its name Debug picks the matching build of the server
        // under stubs three levels up.
        string configuration = Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/'));
        string dll = Path.GetFullPath(Path.Combine(configuration, "../../../stubs/PrivacyServer/bin", Path.GetFileName(configuration), "net10.0/PrivacyServer.dll"));
        process = Process.Start(new ProcessStartInfo("dotnet", dll + " " + port) { UseShellExecute = false });
        // Polls up to 100 times, 100 ms apart, for about 10 s, and returns as soon as a connection
        // succeeds; if none succeeds it returns anyway.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port)) return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
    }

    public static void Stop()
    {
        // Killing a process that has already exited would throw, so that case returns early.
        if (process.HasExited) return;
        process.Kill();
        process.WaitForExit();
    }

    static int FreePort()
    {
        // Binding port 0 lets the OS pick a free port, which is read and then released for the
        // server to bind.
        var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int free = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return free;
    }
}
