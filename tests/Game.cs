/*
 * Each test gets its own surroundings from the constructor: a free loopback port that both
 * SERVER_URL and Server.Start use, a new temporary PlayerPrefs path, a reset time scale, and
 * Console output sent to a buffer. The helpers run player commands and return only the text
 * printed meanwhile, including the server's request log. Environment variables, Console and engine
 * state are shared by the whole process, so the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the player, as typed, against its own server stand-in and a fresh PlayerPrefs file.
public abstract class Game : IDisposable
{
    protected static readonly Data data = JsonSerializer.Deserialize<Data>(File.ReadAllText("data.json"), new JsonSerializerOptions { IncludeFields = true });
    readonly StringWriter output = new StringWriter();
    readonly int port;
    HttpListener server;

    protected Game()
    {
        // Port 0 lets the system pick a free port, and the listener stops so the server can bind
        // it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Environment.SetEnvironmentVariable("SERVER_URL", "http://127.0.0.1:" + port);
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        // Time.timeScale is static and would otherwise keep the previous test's value.
        Time.timeScale = 1f;
        Console.SetOut(output);
        ServerUp();
    }

    public void Dispose()
    {
        server.Close();
        File.Delete(Environment.GetEnvironmentVariable("PLAYERPREFS"));
    }

    protected void ServerUp() => server = Server.Start(port);

    protected void ServerDown() => server.Close();

    // What the game printed meanwhile.
    protected string Capture(Action action)
    {
        var from = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(from);
    }

    protected string Play(params string[] commands) => Capture(() => { foreach (var command in commands) Player.Do(command); });

    protected string Start(string scene, params string[] commands) => Capture(() => { Player.Start(scene); Play(commands); });

    // The line that "show" prints for one object.
    protected string Screen(string name) => Play("show").Split('\n').First(l => l.StartsWith(name + ":")).Trim();

    protected void LogIn(string mailorname, string sifre) =>
        Start("Giris", "click GirisYapEkrani", "type GirisyapInputMail " + mailorname, "type GirisYapInputSifre " + sifre, "click GirisYap", "wait 0.2");

    // The question on screen, and its right option.
    protected Question Asked()
    {
        var a = Screen("CevapA");
        // The question is matched by option A's text in data.json, and Single throws if no
        // question or several questions share that text.
        return data.questions.Single(q => a == "CevapA: \"" + q.A + "\"");
    }

    protected int Right() => Asked().cevap;

    /// <summary>
    /// Option(1) is "A" and Option(4) is "D".
    /// </summary>
    protected static string Option(int n) => "ABCD"[n - 1].ToString();
}
