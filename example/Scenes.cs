// The engine's part that its editor would hold: the game's two scenes and its prefabs, with every
// inspector field the scripts read set. The art is blank: objects hold names, texts and images only.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ELNOVO.Game;
using ELNOVO.Global;
using ELNOVO.Logo;
using ELNOVO.Manager;
using ELNOVO.Platform;
using ELNOVO.util;
using SP.Game;
using SP.Popup;
using SP.Slide;
using SP.UI;

public static class Scenes
{
    /// <summary>
    /// Makes a named object, hangs it under parent when one is given and sets its active state;
    /// every object this class builds goes through here, so passing active false is how the hidden
    /// panels, effects and templates below start out inactive.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Puts one component of type T on a fresh object of its own, so each call makes a new object
    /// too; the new() constraint limits T to types with a public parameterless constructor.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Txt(string name, GameObject parent) { return Add<Text>(name, parent); }

    /// <summary>
    /// Makes count objects with their index appended to the name, so Objs("Check", p, 7) gives
    /// Check0 to Check6; unlike Obj, these start inactive unless told otherwise.
    /// </summary>
    static GameObject[] Objs(string name, GameObject parent, int count, bool active = false)
    {
        return Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active)).ToArray();
    }

    /// <summary>
    /// Makes count active texts named the same way, so Txts("Speed_", go, 5) gives Speed_0 to
    /// Speed_4.
    /// </summary>
    static Text[] Txts(string name, GameObject parent, int count)
    {
        return Enumerable.Range(0, count).Select(i => Txt(name + i, parent)).ToArray();
    }

    /// <summary>
    /// Only registers: the scene methods and the prefab lambdas are handed to Engine without being
    /// called here, so no scene or prefab object is built by this method.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(DEFINE.SCENE_NAME[(int)DEFINE.SCENE.FIRST], FirstScene);
        Engine.AddScene(DEFINE.SCENE_NAME[(int)DEFINE.SCENE.GAME], GameScene);

        Popup<ResultPopup>(DEFINE.POPUP.POPUP_RESULT, (p, go) =>
        {
            p.tSpinCnt = Txt("Spins", go); p.tBestCnt = Txt("Best", go); p.tCoinCnt = Txt("Score", go);
            p.tMultiple = Txt("Multiplier", go); p.tCoinCnt2 = Txt("Coins", go);
            p.gShareBtns = ShareButtons(go);
        });
        // The exit popup sets no field of its own and gets only the close button that Popup adds.
        Popup<ExitPopup>(DEFINE.POPUP.POPUP_EXIT, (p, go) => { });
        Popup<LoginPopup>(DEFINE.POPUP.POPUP_LOGIN, (p, go) => { p.tCoin1 = Txt("Coin", go); p.tCoin2 = Txt("DoubleCoin", go); });
        Popup<DailyPopup>(DEFINE.POPUP.POPUP_DAILY, (p, go) =>
        {
            p.gCheck = Checks(go); p.tCoin = Txt("Coin", go);
            p.gBtn = new[] { Obj("Btn_Coin", go), Obj("Btn_Spinner", go) };
            p.gSpinnerContainer = Obj("Spinner", go);
        });
        Popup<CrossPopup>(DEFINE.POPUP.POPUP_CROSS, (p, go) => { p.gTitle = new[] { Obj("Title", go), Obj("Title_kr", go) }; });
        Popup<DailyViewPopup>(DEFINE.POPUP.POPUP_DAILY_VIEW, (p, go) => { p.gCheck = Checks(go); p.gSpinnerContainer = Obj("Spinner", go); });

        // Normal spinners are type 0 and are named in groups of five: for i = 7 the name is built
        // from 7 / 5 = 1 and 7 % 5 = 2, while idx stays 7.
        for (int i = 0; i < DEFINE.MAX_SPINNER; i++)
            SpinnerPrefab("Spinner/Spinner" + Utils.formatNumber4(i / 5) + "_" + Utils.formatNumber4(i % 5), 0, i);
        // Each special spinner is type 1 and comes with a plain Fever_Sp prefab of the same
        // number.
        for (int i = 0; i < DEFINE.MAX_SPECIAL_SPINNER; i++)
        {
            SpinnerPrefab("Spinner/Spinner_Sp_" + Utils.formatNumber4(i), 1, i);
            Plain("Spinner/Fever_Sp_" + Utils.formatNumber4(i));
        }
        // One plain Fever prefab for each group of five normal spinners; the integer division
        // leaves out a last group of fewer than five.
        for (int i = 0; i < DEFINE.MAX_SPINNER / 5; i++)
            Plain("Spinner/Fever_" + Utils.formatNumber4(i));
        // Each pass of the foreach captures its own n, so each lambda builds the particle object
        // named after its own prefab.
        foreach (var n in new[] { "Spinner_Particle500", "Spinner_Particle750", "Spinner_Particle1000" })
            Engine.AddPrefab("Prefabs/" + n, () => Add<ParticleSystem>(n).gameObject);
    }

    /// <summary>
    /// Each popup prefab is named from POPUP_NAME at the enum's index and keeps that enum as its
    /// type; fill runs before Btn_Close is added, so the close button comes after whatever children
    /// fill makes.
    /// </summary>
    static void Popup<T>(DEFINE.POPUP idx, System.Action<T, GameObject> fill) where T : BasePopup, new()
    {
        string name = DEFINE.POPUP_NAME[(int)idx];
        Engine.AddPrefab("Prefabs/Popup/" + name, () =>
        {
            var p = Add<T>(name);
            p.type = idx;
            fill(p, p.gameObject);
            Obj("Btn_Close", p.gameObject);
            return p.gameObject;
        });
    }

    /// <summary>
    /// Seven inactive Check objects, each with an Animator; the daily and daily-view popups each
    /// get their own set.
    /// </summary>
    static GameObject[] Checks(GameObject parent)
    {
        var checks = Objs("Check", parent, 7);
        foreach (var c in checks) c.AddComponent<Animator>();
        return checks;
    }

    /// <summary>
    /// The container starts inactive while its three buttons are active, so turning on the
    /// container alone shows them; the result popup and the function slide each get their own set.
    /// </summary>
    static GameObject ShareButtons(GameObject parent)
    {
        var buttons = Obj("ShareBtns", parent, false);
        Obj("Btn_Fb", buttons); Obj("Btn_Tw", buttons); Obj("Btn_Share", buttons);
        return buttons;
    }

    /// <summary>
    /// The object is named with the path after its first slash, so Spinner/Spinner_Sp_... gives
    /// Spinner_Sp_...; type and idx go on the Spinner script, which also gets a Base child.
    /// </summary>
    static void SpinnerPrefab(string path, int type, int idx)
    {
        Engine.AddPrefab("Prefabs/" + path, () =>
        {
            var s = Add<Spinner>(path.Substring(path.IndexOf('/') + 1));
            s.gBase = Obj("Base", s.gameObject);
            s.iType = type; s.iIdx = idx;
            return s.gameObject;
        });
    }

    static void Plain(string path)
    {
        Engine.AddPrefab("Prefabs/" + path, () => Obj(path.Substring(path.IndexOf('/') + 1)));
    }

    /// <summary>
    /// The logo scene: a Logo script with fSceneChangeTime set to 1, and every manager on the one
    /// Managers object.
    /// </summary>
    static void FirstScene()
    {
        Add<Logo>("Logo").fSceneChangeTime = 1f;

        var m = Obj("Managers");
        m.AddComponent<DataMgr>();
        m.AddComponent<SceneMgr>();
        var sound = m.AddComponent<SoundMgr>();
        // Music and effects get separate AudioSources on the same object, so SoundMgr.PlaySFX's
        // PlayOneShot does not replace the clip that PlayBGM sets on bgmSource.
        sound.bgmSource = m.AddComponent<AudioSource>();
        sound.sfxSource = m.AddComponent<AudioSource>();
        // One clip for each public static field of SOUND, read as a string; the cast needs every
        // such field to be a string, and empty names are left out.
        sound.clips = typeof(SOUND).GetFields().Select(f => (string)f.GetValue(null)).Where(n => n != "").Select(n => new AudioClip(n)).ToArray();
        var ads = m.AddComponent<AdsMgr>();
        ads.AND_ID = "android-app-id"; ads.IOS_ID = "ios-app-id";
        m.AddComponent<BackKeyMgr>();
        m.AddComponent<AnalyticsMgr>();
        m.AddComponent<Analytics>();
        m.AddComponent<LocalizationMgr>();
        m.AddComponent<CloudSaveMgr>();
        m.AddComponent<SaveData>();
        m.AddComponent<AchievementManager>();
        m.AddComponent<GameCenterManager>();
    }

    static void GameScene()
    {
        // Canvas holds the panels, popups and effects; HUD, under it, holds the counters, gauges
        // and buttons.
        var canvas = Obj("Canvas");
        var hud = Obj("HUD", canvas);

        // Made first, as their Awake readies what GameController's Awake uses.
        var level = Add<LevelMgr>("LevelMgr");
        var slides = Add<SlideMgr>("SlideMgr", canvas);
        var popups = Add<PopupMgr>("PopupMgr", canvas);
        var ui = Add<UiController>("UiController", hud);
        var slideController = Add<SlideController>("SlideController", canvas);
        var game = Add<GameController>("GameController");
        var coinEff = Add<CoinEffMgr>("CoinEffMgr", canvas);
        var touch = Add<TouchController>("TouchController");
        var share = Add<ShareManager>("ShareManager");
        Add<ScreenCapture>("ScreenCapture");
        var camera = Add<Camera>("Main Camera");

        // The references are set only after every script above exists, since they point at one
        // another: ui and game refer to each other, and LevelMgr, CoinEffMgr and TouchController
        // point at ui or game.
        level.uicontroller = ui;

        popups.goParent = popups.gameObject;
        popups.gBlocker = Obj("PopupBlocker", canvas);

        ui.gameControl = game; ui.slideController = slideController;
        ui.tCoin = Txt("Coin", hud); ui.tLevel = Txt("Level", hud); ui.tMultiple = Txt("Multiplier", hud);
        ui.tSpeed = Txt("Speed", hud); ui.tTotalCnt = Txt("Spins", hud);
        ui.gSwipeCnt = Obj("SwipeCnt", hud); ui.tRemainCnt = Txt("SwipesLeft", ui.gSwipeCnt);
        ui.tAdCoin = Txt("AdCoin", hud);
        ui.imgGuage = Add<Image>("ExpGauge", hud);
        ui.gLevelAni = Obj("LevelAni", hud, false); ui.gSpeedAni = Obj("SpeedAni", hud, false);
        ui.gSwipeAni = Obj("SwipeAni", hud, false); ui.gTimeAni = Obj("TimeAni", hud, false);
        ui.gLevelup = Obj("LevelUpReady", hud, false); ui.gNewBest = Obj("NewBest", hud, false);
        ui.gBg2 = Add<Image>("Background2", canvas);
        ui.gFeverGuage = Add<Image>("FeverGauge", hud);

        slideController.gBlocker = Obj("SlideBlocker", canvas);

        game.uicontroller = ui;
        game.gSpinnerContainer = Obj("SpinnerContainer");
        game.gSwipe = Obj("Swipe", hud); game.gEndSpin = Obj("Btn_EndSpin", hud, false);
        game.gFever = Obj("Btn_Fever", hud);
        game.gFever.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 334);
        game.gFeverBG = Obj("FeverBG", canvas, false); game.gFeverUI = Obj("FeverUI", hud, false);

        coinEff.uicontroller = ui;
        coinEff.gEff = Obj("CoinEff", canvas, false); coinEff.gEff.AddComponent<Animator>();
        coinEff.gSpinEff2 = Objs("SpinEff", canvas, 5);
        coinEff.gEffSide = Obj("SideEff", canvas, false); coinEff.gEffSide_F = Obj("SideEff_Fever", canvas, false);
        coinEff.gEffFeverStart = Obj("FeverStartEff", canvas, false);
        Add<ParticleSystem>("Particles", coinEff.gEffFeverStart);

        touch.screenCamera = camera; touch.gameControl = game;

        // The capture camera is the main camera, and the capture objects sit under their own root
        // object, apart from the canvas.
        share.captureTargetCamera = new[] { camera };
        var capture = Obj("Capture");
        share.gSpinnerContainer = Obj("CaptureSpinner", capture);
        share.tScore = Txt("CaptureScore", capture);

        // The slide panel: the tab bar's badges, the side panel, the level bar and the five slides.
        slides.goParent = canvas;
        slides.gBlocker = Obj("SlideMgrBlocker", canvas, false);
        slides.gUpAniContainer = Obj("TabBar", canvas);
        slides.gUpAni = Objs("TabBadge", slides.gUpAniContainer, 4);
        slides.gSide = Obj("Side", canvas);
        // rtSide is Side's own RectTransform, so moving it moves the side panel; it starts at
        // DEFINE.STARTPOS_SIDE.
        slides.rtSide = slides.gSide.GetComponent<RectTransform>();
        slides.rtSide.anchoredPosition = DEFINE.STARTPOS_SIDE;
        slides.gSpinUI = Obj("LevelBar", canvas, false);
        slides.tLevel = Txt("LevelBar_Level", slides.gSpinUI);
        slides.imgGuage = Add<Image>("LevelBar_Gauge", slides.gSpinUI);

        var levelSlide = Add<LevelSlide>("LevelSlide", canvas, false);
        levelSlide.gamecontroller = game;
        levelSlide.gLevelBtn = Obj("Btn_LevelUp", levelSlide.gameObject);
        levelSlide.tLevel = Txt("Level_Now", levelSlide.gameObject);
        levelSlide.tLevel2 = Txt("Level_Next", levelSlide.gameObject);
        // Each spinner list has its own inactive slot template beside a ScrollRect with a Grid
        // child.
        levelSlide.gPrefab = SlotTemplate(levelSlide.gameObject);
        levelSlide.scroll = Add<ScrollRect>("Spinners", levelSlide.gameObject);
        levelSlide.gScrollview = levelSlide.scroll.gameObject;
        levelSlide.gSpinnerGrid = Obj("Grid", levelSlide.gScrollview);
        levelSlide.gPrefab2 = SlotTemplate(levelSlide.gameObject);
        levelSlide.scroll2 = Add<ScrollRect>("SpecialSpinners", levelSlide.gameObject);
        levelSlide.gScrollview2 = levelSlide.scroll2.gameObject;
        levelSlide.gSpinnerGrid2 = Obj("Grid", levelSlide.gScrollview2);
        levelSlide.gBtns = new[] { Obj("Btn_ToSpecial", levelSlide.gameObject), Obj("Btn_ToNormal", levelSlide.gameObject) };
        levelSlide.gSpecialTooltip = Obj("SpecialTooltip", levelSlide.gameObject, false);

        var speed = Add<SpeedSlide>("SpeedSlide", canvas, false);
        // The speed and swipe slides have five number texts each, the time slide six.
        speed.tNum = Txts("Speed_", speed.gameObject, 5); speed.gLevelBtn = Obj("Btn_LevelUp", speed.gameObject); speed.gMax = Obj("Max", speed.gameObject, false);
        var swipe = Add<SwipeSlide>("SwipeSlide", canvas, false);
        swipe.tNum = Txts("Swipe_", swipe.gameObject, 5); swipe.gLevelBtn = Obj("Btn_LevelUp", swipe.gameObject); swipe.gMax = Obj("Max", swipe.gameObject, false);
        var time = Add<TimeSlide>("TimeSlide", canvas, false);
        time.tNum = Txts("Income_", time.gameObject, 6); time.gLevelBtn = Obj("Btn_LevelUp", time.gameObject); time.gMax = Obj("Max", time.gameObject, false);
        var function = Add<FunctionSlide>("FunctionSlide", canvas, false);
        function.gSnd = new[] { Obj("Sound_On", function.gameObject), Obj("Sound_Off", function.gameObject) };
        function.gShareBtns = ShareButtons(function.gameObject);
        function.gCloudBtns = Obj("CloudBtns", function.gameObject, false);

        // The cast gives each slide its index as its DEFINE.SLIDE type, 0 for the level slide
        // through 4 for the function slide, so the order of this array must follow the enum's
        // order.
        slides.Slide = new GameObject[] { levelSlide.gameObject, speed.gameObject, swipe.gameObject, time.gameObject, function.gameObject };
        for (int i = 0; i < slides.Slide.Length; i++)
            slides.Slide[i].GetComponent<BaseSlide>().type = (DEFINE.SLIDE)i;
    }

    /// <summary>
    /// A slot starts inactive, with its Select mark hidden and its Locked mark shown.
    /// </summary>
    static GameObject SlotTemplate(GameObject parent)
    {
        var slot = Add<SpinnerSlot>("Slot", parent, false);
        slot.gSpinnerContainer = Obj("Spinner", slot.gameObject);
        slot.gSelect = Obj("Select", slot.gameObject, false);
        slot.gLocked = Obj("Locked", slot.gameObject);
        return slot.gameObject;
    }
}
