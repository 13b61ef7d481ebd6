/*
 * Tests of saving data to a server and restoring it by transfer code. A fixture runs
 * NoticeServer.dll as a child process on a free loopback port over HTTPS, waits until the process
 * accepts TCP connections, and then points TLS at a bundled certificate. Each test sets
 * WWW_CONNECT_TO to that server's host and port. Pointing the variable at a freshly freed port
 * with nothing listening makes a request fail, and the error dialog checks rely on that.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Starts the server's stand-in on a loopback port of its own.</summary>
public sealed class NoticeServerFixture : IDisposable
{
    public readonly string url = "https://127.0.0.1:" + FreePort();
    readonly Process server;

    public NoticeServerFixture()
    {
        var start = new ProcessStartInfo("dotnet", $"NoticeServer.dll --urls {url}") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true };
        server = Process.Start(start);
        server.BeginOutputReadLine();
        // Up to 200 failed connects with 100 ms pauses are allowed, about 20 seconds in all; after
        // that the exception filter lets the SocketException escape the constructor.
        for (var tries = 0; ; tries++)
        {
            try
            {
                using var client = new TcpClient("127.0.0.1", new Uri(url).Port);
                setenv("SSL_CERT_FILE", Path.Combine(AppContext.BaseDirectory, "notice.example.crt"), 1);
                return;
            }
            catch (SocketException) when (tries < 200)
            {
                Thread.Sleep(100);
            }
        }
    }

    /// <summary>Sets the variable where TLS reads it, in the process's own environment.</summary>
    [DllImport("libc")]
    static extern int setenv(string name, string value, int overwrite);

    public static int FreePort()
    {
        // Port 0 lets the system pick a free port, and the listener is stopped so the server can
        // bind that same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose() => server.Kill();
}

public class DataTransferTests : GameTest, IClassFixture<NoticeServerFixture>
{
    public DataTransferTests(NoticeServerFixture server)
    {
        Environment.SetEnvironmentVariable("WWW_CONNECT_TO", new Uri(server.url).Authority);
    }

    static void PointAtNoServer() => Environment.SetEnvironmentVariable("WWW_CONNECT_TO", "127.0.0.1:" + NoticeServerFixture.FreePort());

    static string SaveData()
    {
        Tap("保存数据");
        Tap("OK");
        return Text("Title");
    }

    /// <summary>
    /// The code is the second line of the dialog body.
    /// </summary>
    static string Code() => Text("Body").Split('\n')[1];

    [Fact]
    public void SavingShowsTheServersCode()
    {
        StartDefault();
        Assert.Equal("换机号码发行完毕", SaveData());
        Assert.Matches("^[A-Z0-9]{12}$", Code());
        Tap("OK");
        PointAtNoServer();
        Assert.Equal("An error has occured.", SaveData());
    }

    [Fact]
    public void RestoringWithTheCodeBringsBackTheSavedNameAndReloads()
    {
        StartDefault();
        Find<Player>().SetPlayerName("小白");
        SaveData();
        string code = Code();
        Tap("OK");
        PlayerPrefs.DeleteAll();
        StartDefault();
        var oldPlayer = Find<Player>();
        Tap("恢复数据");
        var inputField = Find<UnityEngine.UI.InputField>();
        // A trailing newline is typed, and the field is expected to hold the code without it.
        inputField.text = code + "\n";
        Assert.Equal(code, inputField.text);
        Tap("OK");
        Assert.Equal("小白", Find<Player>().GetPlayerName());
        // Assert.Null would check the reference only, so Unity's == is used to see that the reload
        // destroyed the old player.
        Assert.True(oldPlayer == null);
        Assert.NotNull(Find<Player>());
        Tap("恢复数据");
        Find<UnityEngine.UI.InputField>().text = "UNKNOWN";
        Tap("OK");
        Assert.Equal("An error has occured.", Text("Title"));
    }
}
