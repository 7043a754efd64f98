// Starts the game as Unity's player would: the first scene, then frames until the game quits or the
// time limit (seconds, first argument; default 30) passes.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f;
        Scenes.Start();
        GameObject player = new GameObject("Player");
        Object.DontDestroyOnLoad(player);
        player.AddComponent<Player>();
        Host.RunUntil(() => Host.QuitRequested, seconds);
        System.Console.WriteLine("example: stopped after " + Time.realtimeSinceStartup.ToString("0.0", CultureInfo.InvariantCulture) + " s in scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + (Host.QuitRequested ? " (game quit)" : ""));
        // The player closing, as Unity's does: OnApplicationQuit (unless the game quit itself), the objects destroyed
        // (MainController's OnDestroy releases the managers), then the process ends with all its threads.
        Host.RequestQuit();
        Host.Reset();
        Environment.Exit(0);
        return 0;
    }
}
