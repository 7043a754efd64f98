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

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Starts the server and the game once (fresh player data), and runs to the UPDATE scene.</summary>
    public static void StartToUpdate()
    {
        if (s_started) return;
        s_started = true;
        string log = Environment.GetEnvironmentVariable("GAME_TEST_LOG");
        if (log != null) Console.SetOut(new StreamWriter(log) { AutoFlush = true });
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "Assets", "StreamingAssets"))) root = Path.GetDirectoryName(root);
        Host.DataPath = Path.Combine(root, "Assets");
        string data = Path.Combine(Path.GetTempPath(), "fishing-tests-" + Environment.ProcessId + "-" + DateTime.Now.Ticks);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", data);
        StartServer(null);
        Scenes.Start();
        Assert.True(Wait(() => Scene == "UPDATE" && Find<UpdatePanel>() != null, 20), "UPDATE scene");
    }

    public static void StartServer(State state)
    {
        Server = new GameServer(state: state);
        Server.Log = null;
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
}
