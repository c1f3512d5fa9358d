// The game's five scenes, built from the scripts as Unity would read them from the scene files
// (which are not written here): only the objects that a script reads, named after its fields,
// with the values that the scripts' comments give.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Flush clears the scene and then calls the registered builder. Every field set in a builder
    /// is therefore in place before Awake and Start run. PracticeRCC reuses the GamePlay builder.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Mainmenu"] = Mainmenu;
        Engine.scenes["VehicleSelection"] = VehicleSelection;
        Engine.scenes["Levels"] = Levels;
        Engine.scenes["GamePlay"] = GamePlay;
        Engine.scenes["PracticeRCC"] = GamePlay;
    }

    /// <summary>
    /// The GameObject constructor appends to Engine.objects, so creation order is the order that
    /// show prints and that scripts get Awake and Start. A child of an inactive parent is left out
    /// of Behaviours through activeInHierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool on = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(on);
        return o;
    }

    /// <summary>
    /// A new root object carrying a Text component, which show prints with its text.
    /// </summary>
    static Text MakeText(string name)
    {
        return Make(name).AddComponent<Text>();
    }

    /// <summary>
    /// A non-zero position makes show append "at (x, y, z)".
    /// </summary>
    static GameObject At(string name, float x, float y, float z)
    {
        GameObject o = Make(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static void Mainmenu()
    {
        GameObject menu = Make("MainMenu");
        MainMenu m = menu.AddComponent<MainMenu>();
        menu.AddComponent<AudioSource>();
        m.volume = Make("volume");
        // "muted" is the first and only child of volume and starts off. The tests read it as
        // ChildOn("volume", 0).
        Make("muted", m.volume, false);
        m.loadingPanel = Make("loadingPanel", null, false);
        m.splash = Make("splash");
        m.slide = Make("slide").AddComponent<Slider>();
    }

    static void VehicleSelection()
    {
        VehicleSelection v = Make("VehicleSelection").AddComponent<VehicleSelection>();
        v.TotalCoins = MakeText("TotalCoins");
        v.coins = MakeText("coins");
        v.coinsShow = MakeText("coinsShow");
        v.vehicles = Make("vehicles");
        // car0 to car4 all start inactive, so which car shows is left to VehicleSelection. The
        // tests expect car0 on after Start.
        for (int i = 0; i < 5; i++) Make("car" + i, v.vehicles, false);
        v.buttons = Make("buttons");
        // The order matters to GetChild: play is child 0 of buttons and unlock is child 1.
        Make("play", v.buttons);
        Make("unlock", v.buttons);
        v.loading = Make("loading", null, false);
        v.unlockPanel = Make("unlockPanel", null, false);
        v.LockImage = Make("LockImage");
        v.rigtBtn = Make("rigtBtn");
        v.leftBtn = Make("leftBtn");
    }

    static void Levels()
    {
        LevelSelection l = Make("LevelSelection").AddComponent<LevelSelection>();
        l.NoCoins = 500;
        l.CoinsShow = MakeText("CoinsShow");
        l.CoinsTotal = MakeText("CoinsTotal");
        l.highScore = MakeText("highScore");
        l.totalMoney = MakeText("totalMoney");
        l.unlockPanel = Make("unlockPanel", null, false);
        l.LevelPanel = Make("LevelPanel", null, false);
        l.envPanel = Make("envPanel", null, false);
        l.loading = Make("loading", null, false);
        GameObject levels = Make("Levels");
        l.Levels = new GameObject[10];
        // Ten levels, level1 to level10. Each has "label" as child 0 and an inactive "lock" as
        // child 1, which ChildOn(levelN, 1) reads. They are printed as paths such as
        // "Levels/level3/lock".
        for (int i = 0; i < 10; i++)
        {
            l.Levels[i] = Make("level" + (i + 1), levels);
            Make("label", l.Levels[i]);
            Make("lock", l.Levels[i], false);
        }
    }

    // GamePlay, and PracticeRCC with the same layout (free roam is Level 0).
    static void GamePlay()
    {
        GPlayManager g = Make("GPlayManager").AddComponent<GPlayManager>();
        g.timeToGo = 3;
        g.coinsValue = 100;
        ScoreManager sm = Make("ScoreManager").AddComponent<ScoreManager>();
        GameObject levelComplete = Make("levelComplete", null, false);
        GameObject positionPanel = Make("positionPanel", null, false);
        GameObject rewardPanel = Make("rewardPanel", null, false);
        Text pos = MakeText("pos"), rewardText = MakeText("rewardText"), posReward = MakeText("posReward");
        g.words = new GameObject[5];
        // Five words, word1 to word5. In each, "objective" is child 0 and letter1 to letter8 are
        // children 1 to 8, all starting off.
        for (int k = 0; k < 5; k++)
        {
            g.words[k] = Make("word" + (k + 1));
            Make("objective", g.words[k], false);
            for (int j = 1; j <= 8; j++) Make("letter" + j, g.words[k], false);
        }

        // Each car starts inactive and carries a playerController that shares the same panels,
        // texts, ScoreManager and words array. Whichever car runs reports to the same UI.
        System.Action<GameObject, string, string> car = (parent, name, tag) =>
        {
            GameObject o = Make(name, parent, false);
            o.tag = tag;
            playerController p = o.AddComponent<playerController>();
            p.levelComplete = levelComplete;
            p.positionPanel = positionPanel;
            p.rewardPanel = rewardPanel;
            p.pos = pos;
            p.rewardText = rewardText;
            p.posReward = posReward;
            p.sm = sm;
            p.words = g.words;
        };
        g.PlayerCars = Make("PlayerCars");
        // Six player cars, car0 to car5, tagged Player. The rivals get names distinct from one
        // another because Program.Find and the tests' Find return the first object with a name.
        for (int i = 0; i < 6; i++) car(g.PlayerCars, "car" + i, "Player");
        g.opponents = Make("opponents");
        for (int i = 1; i <= 4; i++) car(g.opponents, "rival" + i, "opponent");
        g.opponents2 = Make("opponents2");
        for (int i = 1; i <= 4; i++) car(g.opponents2, "track2rival" + i, "opponent");

        // camSwitcher is added first, then ColorCorrectionEffect, then EdgeDetectEffect. Render
        // chains the effects in that order: camera→temp1 through ColorCorrectionRamp, then
        // temp1→screen through EdgeDetectColors.
        GameObject carsCam = Make("carsCam");
        g.carsCam = carsCam.AddComponent<camSwitcher>();
        // The target is a separate root object whose position camSwitcher copies on each Update.
        g.carsCam.cameraTarget = Make("cameraTarget").transform;
        ColorCorrectionEffect colorCorrection = carsCam.AddComponent<ColorCorrectionEffect>();
        colorCorrection.shader = new Shader { name = "ColorCorrectionRamp" };
        colorCorrection.textureRamp = new Texture { name = "ramp" };
        carsCam.AddComponent<EdgeDetectEffect>().shader = new Shader { name = "EdgeDetectColors" };
        g.cam = Make("cam");
        g.cam2 = Make("cam2", null, false);
        g.skip = Make("skip");
        g.girl = new GameObject[] { Make("girl1"), Make("girl2") };
        g.controlls = Make("controlls");
        g.CareerPanel = Make("CareerPanel", null, false);
        g.lockPanel = Make("lockPanel", null, false);
        g.backPanel = Make("backPanel", null, false);
        g.pausePanel = Make("pausePanel", null, false);
        g.failedPanel = Make("failedPanel", null, false);
        g.timer = MakeText("timer");
        g.ToGo = MakeText("ToGo");
        g.tScore2 = MakeText("tScore2");
        g.coinsNeed = MakeText("coinsNeed");
        // The second track sits at x = 500. Its camera mark is 5 up and 10 back from it.
        g.positiontrack2 = At("positiontrack2", 500, 0, 0);
        g.camtrack2 = At("camtrack2", 500, 5, -10);
        g.positionO1 = new GameObject[4];
        g.positionO2 = new GameObject[4];
        // Start marks: positionO1 at x = 10, 20, 30, 40 and positionO2 at x = 510, 520, 530, 540,
        // all at z = 20.
        for (int i = 0; i < 4; i++)
        {
            g.positionO1[i] = At("positionO1_" + i, 10 * (i + 1), 0, 20);
            g.positionO2[i] = At("positionO2_" + i, 500 + 10 * (i + 1), 0, 20);
        }
    }
}
