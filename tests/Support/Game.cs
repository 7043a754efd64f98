// Test helper: one game session per test run, started as the example starts it, against the server
// stand-in on the ports of the client's config asset; taps and waits as a player would.
using System.IO;
using GameServerStub;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public static class Game
{
    public static GameServer Server;
    static bool s_started;
    /// <summary>Whether the logo scene, passed at the start, showed its panel, and its Debug badge.</summary>
    public static bool LogoShown, LogoDebug;

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Starts the server (on free ports) and the game once, with fresh player data and a config asset
    /// that points at those ports, and runs to the UPDATE scene.</summary>
    public static void StartToUpdate()
    {
        if (s_started) return;
        s_started = true;
        string log = Environment.GetEnvironmentVariable("GAME_TEST_LOG");
        if (log != null) Console.SetOut(new StreamWriter(log) { AutoFlush = true });
        string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourceFile()), "..", ".."));
        string temp = Path.Combine(Path.GetTempPath(), "fishing-tests-" + Environment.ProcessId + "-" + DateTime.Now.Ticks);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", Path.Combine(temp, "PersistentData"));
        Server = new GameServer(0, 0, 0, null, 0) { Log = null };
        // Notices are sent once, in the UPDATE scene: more than the notice window shows at once.
        for (int month = 3; month >= 1; month--)
            Server.State.Notices.Add(new Notice { Title = "Notice 2024." + month, Note = "Notice of month " + month + ".", Time = "2024." + month + ".1" });
        Server.Start();
        Host.DataPath = Path.Combine(temp, "Assets");
        Directory.CreateDirectory(Path.Combine(Host.DataPath, "StreamingAssets"));
        Directory.CreateSymbolicLink(Path.Combine(Host.DataPath, "Resources"), Path.Combine(root, "Assets", "Resources"));
        foreach (string file in Directory.GetFiles(Path.Combine(root, "Assets", "StreamingAssets")))
        {
            string text = File.ReadAllText(file);
            if (Path.GetFileName(file) == "c6er23bc121g7yuy554o0t")
            {
                text = AndroidFileEncrypt.AESEncrypt(AndroidFileEncrypt.AESDecrypt(text).Replace("17001", Server.UpdatePort.ToString())
                    .Replace("17002", Server.GamePort.ToString()).Replace("17003", Server.VerifyPort.ToString()).Replace("17080", Server.HttpPort.ToString()));
            }
            File.WriteAllText(Path.Combine(Host.DataPath, "StreamingAssets", Path.GetFileName(file)), text);
        }
        Scenes.Start();
        Assert.True(Wait(() => Scene == "LOGO" || Scene == "UPDATE", 20), "LOGO scene");
        LogoBackgroudPanel logo = Find<LogoBackgroudPanel>();
        (LogoShown, LogoDebug) = (logo != null, Active(logo, "Debug"));
        Assert.True(Wait(() => Scene == "UPDATE" && Find<UpdatePanel>() != null, 20), "UPDATE scene");
    }

    /// <summary>Starts a server again on the same ports, keeping the state (after a test stopped it).</summary>
    public static void RestartServer()
    {
        Server = new GameServer(Server.UpdatePort, Server.GamePort, Server.HttpPort, Server.State, Server.VerifyPort) { Log = null };
        Server.Start();
    }

    /// <summary>Runs the start to the hall: accepts the agreement, taps EnterGame, waits for the guest login.</summary>
    public static void ToHall()
    {
        StartToUpdate();
        if (Scene == "HALL" && Find<HallTopPanel>() != null) return;
        Assert.True(Wait(() => Find<AgreementNotifyWindow>() != null || Active(Find<UpdatePanel>(), "EnterGame"), 20), "agreement or EnterGame");
        AgreementNotifyWindow agreement = Find<AgreementNotifyWindow>();
        if (agreement != null) Tap(agreement, "window/Icon/btnOK");
        Assert.True(Wait(() => Active(Find<UpdatePanel>(), "EnterGame"), 20), "EnterGame shown");
        Tap(Find<UpdatePanel>(), "EnterGame");
        Assert.True(Wait(() => Scene == "HALL" && Find<HallTopPanel>() != null, 30), "HALL scene");
        Frames(5);
    }

    static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = "") => path;

    public static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

    public static bool Active(Component root, string path)
    {
        if (root == null) return false;
        Transform t = path == null ? root.transform : root.transform.Find(path);
        return t != null && t.gameObject.activeInHierarchy;
    }

    /// <summary>Taps the button at path under root (the root itself for null), as a touch would.</summary>
    public static void Tap(Component root, string path)
    {
        Assert.True(Active(root, path), "tap target " + path + " is shown");
        Transform t = path == null ? root.transform : root.transform.Find(path);
        t.GetComponent<Button>().onClick.Invoke();
        Frames(2);
    }

    public static T Child<T>(Component root, string path) where T : Component => root.transform.Find(path).GetComponent<T>();

    public static bool Wait(Func<bool> done, float seconds = 10) => Host.RunUntil(done, seconds);

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Host.Frame();
    }

    /// <summary>Drags the list as a finger would, 20 points a frame up to 400, until done; whether it is.</summary>
    public static bool DragUntil(ScrollRect view, Func<bool> done)
    {
        var drag = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        view.OnBeginDrag(drag);
        for (int y = 20; y <= 400 && !done(); y += 20)
        {
            drag.position = new Vector2(0, y);
            view.OnDrag(drag);
            Frames(1);
        }
        return done();
    }
}
