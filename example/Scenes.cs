using System.Collections.Generic;
using DG.Tweening;
using EndlessManager;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The engine's part for this game: builds each scene in code as the scene files would, with the objects,
/// the scripts, the values of their serialized fields (set by reflection, as Unity's loader does) and the
/// buttons wired to the methods they call. It holds no game logic.
/// </summary>
public static class Scenes
{
    /// <summary>Build order: 0 JumpGame, 1 Main001, 2 Lobby, 3 Game.</summary>
    public static void Register()
    {
        Engine.AddScene("JumpGame", JumpGame);
        Engine.AddScene("Main001", Main001);
        Engine.AddScene("Lobby", Lobby);
        Engine.AddScene("Game", Game);
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and sets its fields, given as name, value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        return c;
    }

    static Text Txt(string name, GameObject parent, string text = "") => Add<Text>(Obj(name, parent), "text", text);

    static Button Btn(string name, GameObject parent, UnityAction click)
    {
        Button b = Add<Button>(Obj(name, parent));
        b.onClick.AddListener(click);
        return b;
    }

    static T Asset<T>(string name) where T : Object, new() => new T { name = name };

    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Asset<Sprite>(name + i);
        return sprites;
    }

    static AudioSource Sound(GameObject go, string clip) => Add<AudioSource>(go, "clip", Asset<AudioClip>(clip));

    /// <summary>SDK_Manager comes first in every scene.</summary>
    static void Sdk() => Add<SDK_Manager>(Obj("SDK_Manager"));

    static void Data() => Add<PlayerData>(Obj("PlayerData"), "initCoin", 500, "freeCoinMaxTimes", 3);

    // ---- Lobby ----

    public static void Lobby()
    {
        Sdk();
        Data();
        Add<ADManager>(Obj("ADManager"), "IsAutoManageBanner", true);
        GameObject canvas = Obj("Canvas");
        GameObject main = Obj("MainPanel", canvas, active: false);
        GameObject upgrade = Obj("UpgradePanel", canvas, active: false);
        GameObject skins = Obj("SkinPanel", canvas, active: false);
        GameObject settings = Obj("SettingPanel", canvas, active: false);
        GameObject freeCoin = Obj("FreeCoinPanel", canvas, active: false);
        GameObject tips = Obj("Tips", main, active: false);
        Txt("TipsText", tips, "coming soon");
        LobbyManager lobby = null;
        lobby = Add<LobbyManager>(Obj("LobbyManager"), "mainPanel", main, "txtCoin", Txt("Coin", main), "goTips", tips,
            "btnMoreCoin", Btn("MoreCoin", freeCoin, () => lobby.GetFreeCoin()));
        Btn("Start", main, lobby.StartGame);
        Btn("Main001", main, lobby.LoadMain001);
        Btn("Main002", main, lobby.LoadMain002);
        Btn("Main003", main, lobby.LoadMain003);
        Btn("Upgrade", main, () => upgrade.SetActive(true));
        Btn("Skins", main, () => lobby.ShowPanel(skins));
        Btn("Settings", main, () => lobby.ShowPanel(settings));
        Btn("FreeCoin", main, () => lobby.ShowPanel(freeCoin));
        Btn("Back", main, lobby.HidePanel);
        Btn("FreeCoinBack", freeCoin, lobby.HidePanel);

        string[] kinds = { "Power", "Speed", "Bounciness", "Offline" };
        Text[] levels = new Text[4], costs = new Text[4];
        Button[] upgrades = new Button[4];
        UpgradePanel upgradePanel = null;
        for (int i = 0; i < 4; i++)
        {
            int id = i;
            levels[i] = Txt(kinds[i] + "Level", upgrade);
            costs[i] = Txt(kinds[i] + "Cost", upgrade);
            upgrades[i] = Btn(kinds[i], upgrade, () => upgradePanel.Upgrade(id));
        }
        upgradePanel = Add<UpgradePanel>(upgrade, "levels", levels, "costs", costs, "upgrades", upgrades);

        int[] prices = new int[12];
        GameObject[] selecteds = new GameObject[12], priceTags = new GameObject[12], locks = new GameObject[12];
        Button[] selects = new Button[12];
        SkinPanel skinPanel = null;
        Sprite lockSprite = Asset<Sprite>("lock");
        for (int i = 0; i < 12; i++)
        {
            int id = i;
            prices[i] = 500 * i;
            selects[i] = Btn("Select" + i, skins, () => skinPanel.SelectedSkin(id));
            selecteds[i] = selects[i].gameObject;
            priceTags[i] = Btn("Buy" + i, skins, () => skinPanel.UnlockSkin(id)).gameObject;
            Txt("Price" + i, priceTags[i], prices[i].ToString());
            locks[i] = Add<Image>(Obj("Lock" + i, skins), "sprite", lockSprite).gameObject;
        }
        skinPanel = Add<SkinPanel>(skins, "prices", prices, "goBtnSelecteds", selecteds, "goPrices", priceTags,
            "lockedFlags", locks, "btnSelects", selects);
        Btn("SkinBack", skins, lobby.HidePanel);

        SettingPanel settingPanel = Add<SettingPanel>(settings, "sprites", Sprites("switch", 4),
            "musicStateOn", Add<Image>(Obj("MusicOn", settings)), "musicStateOff", Add<Image>(Obj("MusicOff", settings)),
            "soundStateOn", Add<Image>(Obj("SoundOn", settings)), "soundStateOff", Add<Image>(Obj("SoundOff", settings)));
        Btn("Music", settings, settingPanel.SwitchMusic);
        Btn("Sound", settings, settingPanel.SwitchSound);
        Btn("SettingBack", settings, lobby.HidePanel);
    }

    // ---- Game: the football kick ----

    public static void Game()
    {
        Sdk();
        Data();
        var maps = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject map = Obj("Map" + i, null, 0, 0, 300 * i);
            map.tag = "Plane";
            Add<BoxCollider>(map, "center", new Vector3(0, -0.5f, 150), "size", new Vector3(2000, 1, 300));
            Obj("NextPoint", map, 0, 0, 300);
            GameObject door = Obj("Door", map, 0, 1.5f, 100);
            door.tag = "Door";
            Add<BoxCollider>(door, "isTrigger", true, "size", new Vector3(2000, 3, 2));
            maps.Add(map);
        }

        GameObject canvas = Obj("Canvas");
        GameObject ball = Obj("Ball", null, 0, 0.5f, 0);
        var skins = new GameObject[12];
        for (int i = 0; i < 12; i++) skins[i] = Obj("BallSkin" + i, ball);
        GameObject inDoorTips = Obj("InDoorTips", canvas, active: false);
        Txt("InDoorText", inDoorTips, "door");
        Football football = Add<Football>(ball, "rg", Add<Rigidbody>(ball, "mass", 3f), "sc", Add<SphereCollider>(ball),
            "skins", skins, "inDoorTips", inDoorTips, "asou", Add<AudioSource>(ball),
            "aclips", new[] { Asset<AudioClip>("land"), Asset<AudioClip>("door") });

        GameObject pointer = Obj("Pointer", null, 0, 0, -1);
        pointer.transform.localRotation = Quaternion.Euler(0, -30, 0);
        DOTweenAnimation pointDO = Add<DOTweenAnimation>(pointer, "animationType", DOTweenAnimation.AnimationType.LocalRotate,
            "endValueV3", new Vector3(0, 30, 0), "duration", 1f, "loops", -1);
        GameObject kicker = Obj("Kicker", null, 0, 0, -5);
        DOTweenAnimation manDO = Add<DOTweenAnimation>(kicker, "animationType", DOTweenAnimation.AnimationType.LocalMove,
            "endValueV3", new Vector3(0, 0, -1), "duration", 0.5f, "autoPlay", false);

        string[] kinds = { "Power", "Speed", "Bounciness", "Offline" };
        Text[] levels = new Text[4], costs = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            levels[i] = Txt(kinds[i] + "Level", canvas);
            costs[i] = Txt(kinds[i] + "Cost", canvas);
        }
        GameObject offPanel = Obj("OffCoinPanel", canvas, active: false);
        GameObject perfect = Obj("PerfectTips", canvas, active: false);
        GameObject end = Obj("EndPanel", canvas, active: false);
        Text targetTips = Txt("TargetTips", end, "target reached");
        EndPanel endPanel = Add<EndPanel>(end, "txtReward", Txt("Reward", end), "txtExtraReward", Txt("ExtraReward", end));
        Btn("Get", end, endPanel.GetReward);
        Btn("Double", end, endPanel.DoubleGetReward);

        // Built before Manager, so the stored mute applies before Manager's Start plays the welcome clip.
        GameObject audio = Obj("AudioButtons", canvas);
        Add<AudioBtnManager>(audio, "audio_On", Add<Button>(Obj("AudioOn", audio)), "audio_Off", Add<Button>(Obj("AudioOff", audio)));

        GameObject managerObject = Obj("Manager");
        Manager manager = Add<Manager>(managerObject, "pointDO", pointDO, "manDO", manDO, "pointTr", pointer.transform,
            "manAnim", Add<Animator>(kicker), "football", football, "endPanel", endPanel, "mapList", maps,
            "levels", levels, "costs", costs, "slider", Add<Slider>(Obj("Progress", canvas)), "txtDist", Txt("Distance", canvas),
            "txtCoin", Txt("Coin", canvas), "txtTargetDist", Txt("Target", canvas), "txtTargetTips", targetTips,
            "txtHitpp", Txt("HitPercent", end), "offCoinPanel", offPanel, "txtOffcoin1", Txt("OffCoin", offPanel),
            "txtOffcoin2", Txt("OffCoinDouble", offPanel), "perfectTips", perfect,
            "imgTips", Add<Image>(Obj("PerfectImage", perfect)), "txtUpTips", Txt("PerfectText", perfect),
            "sprtips", Sprites("perfect", 6), "ausour", Add<AudioSource>(managerObject),
            "aclips", new[] { Asset<AudioClip>("welcome"), Asset<AudioClip>("kick"), Asset<AudioClip>("perfectKick") });
        Btn("GetOff", offPanel, manager.GetOffCoin);
        Btn("DoubleOff", offPanel, manager.GetDoubleOffCoin);
    }

    // ---- JumpGame: the pile hopping ----

    static GameObject Prefab(GameObject go)
    {
        Engine.KeepOut(go);
        return go;
    }

    static GameObject Pile(string name, GameObject parent, float z, bool notSpawn, GameObject[] obstacles, GameObject diamond)
    {
        GameObject pile = Obj(name, parent, 0, 0, z);
        Add<BoxCollider>(Obj("dunzi", pile), "center", new Vector3(0, 0.25f, 0), "size", new Vector3(0.8f, 0.5f, 0.8f));
        GameObject effect = Obj("Effect", pile, 0, 0.55f, 0);
        effect.transform.localScale = new Vector3(0.15f, 0.15f, 1);
        Add<SpriteRenderer>(effect);
        Add<WoodenPileContrller>(pile, "notSpwanObstacle", notSpawn, "spawnPoint", Obj("spawnPoint", pile, 0, 1, 0).transform,
            "effectImage", effect, "Diamond", diamond, "obstacleList", obstacles,
            "DiamondOrObstacleSpwanPoint", new[] { Obj("SpawnLeft", pile, -0.35f, 0.75f, 0).transform, Obj("SpawnRight", pile, 0.35f, 0.75f, 0).transform });
        return pile;
    }

    public static void JumpGame()
    {
        Sdk();
        Add<HideSlaphForAndroid>(Obj("HideSlaph"));
        Add<Set60Fps>(Obj("Set60Fps"));
        Add<TimeManager>(Obj("TimeManager"));
        JumpGameStatusManager status = Add<JumpGameStatusManager>(Obj("JumpGameStatusManager"));
        JumpUIManager ui = Add<JumpUIManager>(Obj("JumpUIManager"));
        GameObject canvas = Obj("Canvas");

        GameObject menuObject = Obj("Menu", canvas);
        Sound(menuObject, "menuMusic");
        GameObject transition = Obj("Transition", menuObject, active: false);
        MenuPanelManager menu = Add<MenuPanelManager>(menuObject, "diamondNumber", Txt("Diamonds", menuObject),
            "soundImage", Add<Image>(Obj("SoundIcon", menuObject)), "soundImageList", Sprites("sound", 2),
            "animationPanel", transition);
        Btn("Start", menuObject, menu.StartButton);
        menu.adButton = Btn("Ad", menuObject, menu.ADGetButton).gameObject;
        Btn("Sound", menuObject, menu.SoundButton);
        Btn("Rolling", menuObject, menu.RollingButton);

        GameObject gamePanel = Obj("GamePanel", canvas, active: false);
        GameObject combo = Obj("ComboPanel", gamePanel, active: false);
        GamePanelManager game = Add<GamePanelManager>(gamePanel, "scoreText", Txt("Score", gamePanel),
            "comboPanel", Add<ComboPanelManager>(combo, "comboText", Txt("Combo", combo), "getPointText", Txt("GetPoint", combo)),
            "tapToStartFade", Obj("TapToStart", gamePanel), "propmtSlider", Obj("Prompt", gamePanel));
        Btn("Tap", gamePanel, game.StartGame);

        GameObject overObject = Obj("GameOverPanel", canvas, active: false);
        GameObject revival = Obj("RevivalPanel", overObject);
        GameObject result = Obj("ResultPanel", overObject);
        GameObject less = Obj("LessDiamond", overObject, active: false);
        Txt("LessDiamondText", less, "not enough diamonds");
        GameOverPanelManager over = Add<GameOverPanelManager>(overObject, "revivalPanel", revival, "overPanel", result,
            "nowScoreText", Txt("NowScore", result), "historyScoreText", Txt("Record", result), "lessDiamond", less);
        Btn("CoinsRevival", revival, over.CoinsRevival);
        Btn("ADRevival", revival, over.ADRevival);
        Btn("Skip", revival, over.OverShow);
        Btn("Return", result, over.Return);
        Btn("Again", result, over.Again);
        ui.menu = menu;
        ui.game = game;
        ui.gameover = over;

        GameObject diamond = Prefab(Obj("Diamond"));
        Add<JumpDiamondContrller>(diamond);
        Add<SphereCollider>(diamond, "isTrigger", true, "radius", 0.2f);
        // An obstacle spans x 0.275 to 0.425 from the pile's centre: a player (radius 0.25) landing centred clears it.
        var obstacles = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            obstacles[i] = Prefab(Obj("Obstacle" + i));
            Add<ObstacleContrller>(obstacles[i]);
            Add<BoxCollider>(obstacles[i], "isTrigger", true, "size", new Vector3(0.15f, 0.5f - 0.2f * i, 0.3f));
        }
        GameObject piles = Obj("WoodenPiles");
        var pileList = new List<WoodenPileContrller>();
        for (int i = 0; i < 6; i++)
            pileList.Add(Pile("Pile" + i, piles, 2 * i, i < 3, obstacles, diamond).GetComponent<WoodenPileContrller>());
        GameObject pilePrefab = Prefab(Pile("WoodenPile", null, 0, false, obstacles, diamond));

        GameObject playerObject = Obj("Player", null, 0, 1, 0);
        playerObject.tag = "Player";
        JumpPlayerContrller player = Add<JumpPlayerContrller>(playerObject, "diamond", Sound(playerObject, "diamond"),
            "obstacle", Sound(playerObject, "obstacle"), "falling", Sound(playerObject, "falling"),
            "jumpGroup", new[] { Sound(playerObject, "jump0"), Sound(playerObject, "jump1"), Sound(playerObject, "jump2") });
        Add<Rigidbody>(playerObject, "useGravity", false);
        Add<SphereCollider>(playerObject, "radius", 0.25f);
        WoodenPileManager pileManager = Add<WoodenPileManager>(piles, "inkCharger", pilePrefab, "player", player, "woodenPileList", pileList);

        GameObject road = Prefab(Obj("Road"));
        GameObject roads = Obj("Roads");
        for (int i = 0; i < 3; i++) Obj("Road" + i, roads, 0, 0, 18.18f * i);
        Add<RoadManager>(roads, "road", road, "roadList", new List<Transform>());

        status.player = player;
        status.woodenPileManager = pileManager;
        status.camera = Add<JumpCameraContrller>(Obj("Camera", null, 0, 4, -5));
        status.bg = Add<JumpBGContrller>(Obj("Backdrop", null, 0, 0, 20));
        GameObject ground = Obj("Ground", null, 0, -0.8f, 0);
        ground.tag = "EmptyBrick";
        Add<BoxCollider>(ground, "size", new Vector3(20, 1, 40));
        Add<PlaneContrller>(ground);
    }

    // ---- Main001: hazards, kick test, camera, colours, sound and the skin unlock panel ----

    static T Thorns<T>(string name, float x, Vector3[] points, float speed) where T : Component, new()
    {
        GameObject parent = Obj(name, null, x, 0, 10);
        var fields = new List<object> { "thron", Obj(name + "Thorn", parent).transform, "speed", speed };
        for (int i = 0; i < points.Length; i++)
            fields.AddRange(new object[] { "point" + (i + 1), Obj(name + "Point" + (i + 1), parent, points[i].x, points[i].y, points[i].z).transform });
        return Add<T>(parent, fields.ToArray());
    }

    static Mesh Quad(string name) => new Mesh
    {
        name = name,
        vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) }
    };

    public static void Main001()
    {
        Sdk();
        Thorns<Thron_Behavior>("Thorns5", -6, new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 0, 1), new Vector3(1, 0, 1), new Vector3(0, 0, 1) }, 2);
        Thorns<Thron_Behavior_2>("Thorns8", 6, new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(2, 0, 1), new Vector3(2, 0, 2),
            new Vector3(1, 0, 2), new Vector3(0, 0, 2), new Vector3(0, 0, 3), new Vector3(1, 0, 3) }, 3);

        GameObject ball = Obj("Football", null, 0, 0.5f, 5);
        ball.tag = "Football";
        Add<Rigidbody>(ball, "useGravity", false);
        Add<SphereCollider>(ball);
        GameObject kicker = Obj("Kicker", null, 0, 0.5f, 3);
        Add<Test>(kicker);
        Add<Rigidbody>(kicker, "useGravity", false);
        Add<BoxCollider>(kicker);
        Add<CamFollow>(Obj("Camera", null, 0, 3, -3), "target", ball.transform, "offset", new Vector3(0, 3, -6));
        Add<ColorChanger>(Obj("ColorQuad", null, 3, 0, 4)).gameObject.AddComponent<MeshFilter>().mesh = Quad("quad");
        Add<ColorChangerVertex>(Obj("VertexQuad", null, -3, 0, 4)).gameObject.AddComponent<MeshFilter>().mesh = Quad("vertexQuad");
        GameObject as01 = Obj("AS01");
        AS01 sfx = Add<AS01>(as01, "source", Add<AudioSource>(as01));
        AudioClip clip = Asset<AudioClip>("sfx");
        Btn("PlaySfx", as01, () => sfx.PlaySfx(clip));

        GameObject canvas = Obj("Canvas");
        Game_Controller controller = Add<Game_Controller>(Obj("GameController"), "unlockSkinsNumber", 1,
            "unlockSkinNumbers", Txt("UnlockedSkins", canvas, "1"));
        Sprite[] useSprites = Sprites("use", 2);
        CanvasGroup skinPanel = Add<CanvasGroup>(Obj("SkinPanel", canvas), "alpha", 0f), toast = Add<CanvasGroup>(Obj("Toast", canvas), "alpha", 0f);
        // One unlock panel per skin; names after the first carry a suffix, and the second skin is already unlocked.
        void UnlockPanel(string suffix, int id, Color colour, bool unlocked)
        {
            GameObject panel = Obj("UnlockPanel" + suffix, canvas);
            UnlockSkinConditonShowmanager unlock = Add<UnlockSkinConditonShowmanager>(Obj("UnlockSkin" + suffix, canvas),
                "gameController", controller, "skinCanvasGroup", skinPanel, "totas", toast, "t_CanvasGroup", Add<CanvasGroup>(panel),
                "condition", 20, "conditioImage", Add<Image>(Obj("ConditionImage" + suffix, panel)), "isUnlock", unlocked,
                "tar_Toggle", Add<Toggle>(Obj("SkinToggle" + suffix, canvas)), "tar_Material", new Material { name = "skin" + id, color = colour },
                "tar_ID", id, "useButtonImageList", useSprites, "useButton", Add<Image>(Obj("UseImage" + suffix, panel), "sprite", useSprites[0]));
            Btn("Use" + suffix, panel, unlock.UseSkinButtomOnClik);
            Btn("OK" + suffix, panel, unlock.OKOnClik);
        }
        UnlockPanel("", 3, new Color(1, 0.5f, 0), false);
        UnlockPanel("Unlocked", 5, new Color(0, 0.5f, 1), true);

        GameObject player = Obj("Player", null, 0, 0, -2);
        player.tag = "Player";
        Add<MeshRenderer>(player, "material", new Material { name = "skin0" });
        Add<Paint_Management>(player);
        Add<ParticleSystem>(player);
    }
}
