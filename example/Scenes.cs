// The host's part of the program, as Unity's player does it: the first scene's objects and, when a
// scene loads, that scene's root object with its controller. Engine scenes are not written; their
// roots are blank placeholders, as art that isn't here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>Each scene's controller, by the scene's name.</summary>
    public static readonly Dictionary<string, Type> Controllers = new Dictionary<string, Type>
    {
        { "LOGO", typeof(LogoController) },
        { "UPDATE", typeof(UpdateController) },
        { "AUTOLOGIN", typeof(AutoLoginController) },
        { "LOGIN", typeof(LoginController) },
        { "LOGIN_SDKANDGUEST", typeof(LoginController_SdkAndGuest) },
        { "LOGIN_WECHAT", typeof(LoginWechatController) },
        { "HALL", typeof(HallController) },
        { "HALL_1", typeof(HallController) },
        { "Game", typeof(GameController) },
        { "LOADING", typeof(LoadingController) },
        { "IDLE", typeof(IdleController) },
    };

    /// <summary>The components that each scene holds below its root (by path), as the scene file places them.</summary>
    public static readonly Dictionary<string, (string path, Type type)[]> Panels = new Dictionary<string, (string, Type)[]>
    {
        { "LOGO", new[] { ("LogoBackgroudPanel", typeof(LogoBackgroudPanel)) } },
        { "HALL", new[] { ("MainPanel", typeof(HallMainPanel)), ("MainPanel/TopPanel", typeof(HallTopPanel)), ("MainPanel/ButtonList/btnRank", typeof(QWButton)), ("MainPanel/ButtonList/btnSetting", typeof(MainButton)), ("MainPanel/ButtonList/btnHelp", typeof(MainButton)), ("MainPanel/ButtonList/btnNotice", typeof(MainButton)), ("MainPanel/ButtonList/btnMail", typeof(MainButton)), ("MainPanel/ButtonList/btnBag", typeof(MainButton)), ("MainPanel/ButtonList/btnBarbette", typeof(MainButton)), ("MainPanel/ButtonList/btnDriftBottle", typeof(MainButton)), ("MainPanel/ButtonList/btnShop", typeof(MainButton)), ("MainPanel/ButtonList/btnPrize", typeof(MainButton)), ("MainPanel/ButtonList/btnExchange", typeof(MainButton)), ("MainPanel/ButtonList/btnDailyPackage", typeof(MainButton)), ("MainPanel/ButtonList/btnRechargeFund", typeof(MainButton)), ("MainPanel/ButtonList/btnNewUser_V2", typeof(MainButton)), ("MainPanel/ButtonList/btnCheckInGame", typeof(MainButton)), ("MainPanel/ButtonList/btnDailyTaskRevision", typeof(MainButton)), ("MainPanel/ButtonList/btnTurntableV2", typeof(MainButton)), ("MainPanel/ButtonList/btnBoCake", typeof(MainButton)), ("MainPanel/ButtonList/btnPrizePoolWar", typeof(MainButton)), ("MainPanel/ButtonList/btnGoldCalling", typeof(MainButton)), ("MainPanel/ButtonList/btnService", typeof(QWButton)), ("MainPanel/ButtonList/btnBug", typeof(MainButton)), ("MainPanel/ButtonList/btnStart", typeof(QWButton)), ("MainPanel/ButtonList/btnIdentification", typeof(QWButton)), ("MainPanel/ButtonList", typeof(HallButtonList)), ("MainPanel/RoomListPanel", typeof(HallRoomListPanel)), ("MainPanel/Broadcast", typeof(NewBroadcastMgr)), ("MainPanel/HallBroadcast", typeof(HallBroadcastMgr)) } },
        { "Game", new[] { ("GameCamera", typeof(CameraScale)), ("GameUI/GameMainPanel", typeof(GameMainPanel)), ("LockFishMgr", typeof(LockFishMgr)), ("GameUI/GameMainPanel/BtnListPanel", typeof(BtnListPanel)), ("GameSceneMgr/EffectMgr/PirateBoatEffectMgr", typeof(PirateBoatEffectMgr)), ("GameUI/GameMainPanel/GameBroadcast", typeof(GameBroadcastMgr)) } },
    };

    /// <summary>The first scene: the MainController root with its GlobalUI child, and the StartPanel.</summary>
    public static void Start()
    {
        Host.SceneBuilder = BuildScene;
        Host.StartScene("START");
    }

    static GameObject BuildScene(string name)
    {
        if (name == "START")
        {
            GameObject main = Placeholder("MainController");
            main.transform.Find("GlobalUI");
            main.AddComponent<MainController>();
            GameObject start = Placeholder("StartPanel");
            start.AddComponent<StartPanel>();
            return start;
        }
        GameObject root = Placeholder(name);
        if (Controllers.TryGetValue(name, out Type controller))
        {
            root.AddComponent(controller);
        }
        if (Panels.TryGetValue(name == "HALL_1" ? "HALL" : name, out var panels))
        {
            foreach (var (path, type) in panels)
            {
                root.transform.Find(path).gameObject.AddComponent(type);
            }
        }
        if (name == "Game")
        {
            Borders(root);
            RoomBroadcast(root);
        }
        return root;
    }

    /// <summary>
    /// The Game scene's ticker of system broadcasts: a NewBroadcastMgr whose pos the scene sets to Fish, set before it
    /// wakes, as Unity loads a scene object's values.
    /// </summary>
    static void RoomBroadcast(GameObject root)
    {
        GameObject go = root.transform.Find("GameUI/GameMainPanel/Broadcast").gameObject;
        go.SetActive(false);
        NewBroadcastMgr ticker = go.AddComponent<NewBroadcastMgr>();
        typeof(NewBroadcastMgr).GetField("pos", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ticker, QWData.BroadcastPos.Fish);
        go.SetActive(true);
    }

    /// <summary>
    /// The Game scene's walls just outside the screen's edges (tagged Border_H above and below, Border_V left and right),
    /// off which a bullet bounces, and the marks of the fish area's corners, at the screen's corners as the camera sees them.
    /// </summary>
    static void Borders(GameObject root)
    {
        Camera cam = root.transform.Find("GameCamera").GetComponent<Camera>();
        Vector3 lt = cam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)), rb = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
        root.transform.Find("GameSceneMgr/FishMgr/Border/leftTop").position = lt;
        root.transform.Find("GameSceneMgr/FishMgr/Border/rightBottom").position = rb;
        float w = rb.x - lt.x, h = lt.y - rb.y, x = (lt.x + rb.x) / 2f, y = (lt.y + rb.y) / 2f;
        Wall(root, "Top", "Border_H", new Vector2(x, lt.y + h / 2f), new Vector2(3f * w, h));
        Wall(root, "Bottom", "Border_H", new Vector2(x, rb.y - h / 2f), new Vector2(3f * w, h));
        Wall(root, "Left", "Border_V", new Vector2(lt.x - w / 2f, y), new Vector2(w, 3f * h));
        Wall(root, "Right", "Border_V", new Vector2(rb.x + w / 2f, y), new Vector2(w, 3f * h));
    }

    static void Wall(GameObject root, string name, string tag, Vector2 centre, Vector2 size)
    {
        GameObject wall = root.transform.Find("Border/" + name).gameObject;
        wall.tag = tag;
        wall.transform.position = centre;
        wall.AddComponent<BoxCollider2D>().size = size;
    }

    static GameObject Placeholder(string name)
    {
        GameObject go = new GameObject(name);
        Host.MakePlaceholder(go);
        return go;
    }
}
