/*
 * Builds the game's two scenes in code: it creates objects, attaches components and fills in the
 * fields a scene file would hold. Register hands BuildLoading and BuildGame to Engine under their
 * scene names, so Session.Start can load Loading and keep stepping until Game is the active scene.
 * Each builder first empties the three static lists, then refills them with its own buttons,
 * reported windows and watched animators. Session reads these lists to run clicks and to print
 * what changed. Small helpers place an object under a parent, register a reported window or a
 * button with its calls, and build the repeated item and popup shapes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Pritavel.SocialUtility;
using Pritavel.TapjoyEvent;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes as Unity's scene files would hold them: objects, components, inspector
/// values and button calls. Art is left out: meshes, effects and sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Number of ground pieces BuildGame lays out; with GlobalData.MoveDist at its default of 2,
    /// they run from x = 2 to x = 100.
    /// </summary>
    public const int GroundPieces = 50;

    /// <summary>The current scene's buttons by name, and the windows whose opening is reported.</summary>
    public static readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();
    public static readonly List<GameObject> Windows = new List<GameObject>();
    /// <summary>
    /// Animators whose state Session prints while their object is active; only PlayWin,
    /// LvTextGround and the camera are ever added.
    /// </summary>
    public static readonly List<Animator> Watched = new List<Animator>();

    /// <summary>
    /// Only stores the builders under the names Session loads and waits for ("Loading", then
    /// "Game"); neither scene is built here.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Loading"] = BuildLoading;
        Engine.Scenes["Game"] = BuildGame;
    }

    /// <summary>
    /// Coordinates are local, because SetParent keeps local values when worldPositionStays is
    /// false: a child at x 1 under a piece at x 10 sits at world x 11. With no parent, the
    /// coordinates are world ones. The active state is set last, so an inactive object is still
    /// parented and placed.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    static Image Img(string name, GameObject parent) => Obj(name, parent).AddComponent<Image>();

    static Animator Anim(GameObject go) => go.AddComponent<Animator>();

    /// <summary>
    /// Session reports a window as opened the first time it sees it active, and after that reports
    /// each change; a window built open is therefore reported at the first report.
    /// </summary>
    static GameObject Window(string name, GameObject parent, bool open)
    {
        GameObject go = Obj(name, parent, active: open);
        Windows.Add(go);
        return go;
    }

    /// <summary>
    /// The calls run in the given order when Session clicks the button. A repeated name would
    /// replace the earlier entry in Buttons; every name used in BuildGame is distinct.
    /// </summary>
    static void AddButton(string name, GameObject parent, params Action[] calls)
    {
        Button b = Obj(name, parent).AddComponent<Button>();
        b.onClick.AddRange(calls);
        Buttons[name] = b;
    }

    /// <summary>A private [SerializeField] field, set as Unity's scene loader sets it.</summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Builds the start-up scene: the loader with its progress bar and text, the sound manager and
    /// its clip list, the tracking and placement components, and the social component.
    /// </summary>
    static void BuildLoading()
    {
        // Cleared first, so the lists never hold objects from a scene built earlier.
        Buttons.Clear();
        Windows.Clear();
        Watched.Clear();

        Obj("VersionChecker").AddComponent<VersionChecker>();

        GameObject canvas = Obj("Canvas");
        LoadingCtrl loading = Obj("LoadingCtrl").AddComponent<LoadingCtrl>();
        // Names Game, the scene that Session.Start waits for after loading this one.
        loading.LoadSceneName = "Game";
        loading.progressBar = Img("ProgressBar", canvas);
        loading.ProgressTxt = Label("ProgressTxt", canvas);

        Obj("PlayDaysCtrl").AddComponent<PlayDaysCtrl>();

        SoundMgr sound = Obj("SoundMgr").AddComponent<SoundMgr>();
        sound.IsDontDestroyOnLoad = true;
        sound.StartPlaySoundTime = 1f;
        var sounds = new List<Sound>();
        // Seven sounds; each clip carries the same name as its Sound entry.
        foreach (string name in new[] { "Bounce", "MonDamage", "ClearLv", "Destroy", "FeverOn", "PointGet", "BtnA" })
        {
            sounds.Add(new Sound { name = name, clip = new AudioClip { name = name } });
        }
        // The field is private, so it is set by reflection. A misspelled field name would make
        // GetField return null and SetValue throw.
        Serialized(sound, "sounds", sounds.ToArray());

        GameObject track = Obj("TrackController");
        TrackController tracker = track.AddComponent<TrackController>();
        tracker.UseTapjoyTracking = true;
        tracker.UseFacebookTracking = true;
        TapjoyEvent tapjoy = track.AddComponent<TapjoyEvent>();
        // One placement for the MoreGames button plus four stage-clear placements, each with
        // isReload set. The MoreGames button in the Game scene shows the first of these by name.
        var placements = new List<TapjoyEvent.PlacementInfo>
        {
            new TapjoyEvent.PlacementInfo { name = TapjoyEvent.PlacementName.BtnMoreGames, isReload = true },
        };
        foreach (TapjoyEvent.PlacementName name in new[] { TapjoyEvent.PlacementName.clear005, TapjoyEvent.PlacementName.clear010, TapjoyEvent.PlacementName.clear015, TapjoyEvent.PlacementName.clear020 })
        {
            placements.Add(new TapjoyEvent.PlacementInfo { name = name, isReload = true });
        }
        Serialized(tapjoy, "listPlacementInfo", placements);

        Obj("MultiPlatformSocial").AddComponent<MultiPlatformSocial>();
    }

    /// <summary>
    /// Builds the play scene. Objects are created before the components that point at them, and the
    /// buttons come last because their calls capture the controllers made above.
    /// </summary>
    static void BuildGame()
    {
        Buttons.Clear();
        Windows.Clear();
        Watched.Clear();

        // The character, with its look, effects and sounds.
        GameObject character = Obj("Character", null, 0, 2, 0);
        // The Player tag is the only tag the character gets; it starts at (0, 2, 0), the same
        // point StartPosSet holds below.
        character.tag = "Player";
        GameObject mesh = Obj("Mesh", character);
        GameObject normalLook = Obj("NormalLook", character);
        // DeadLook starts inactive and NormalLook active; CharSetCtrl.CharDeadSet swaps this pair.
        GameObject deadLook = Obj("DeadLook", character, active: false);
        // JumpSound hangs under Mesh, so making the mesh object inactive makes the sound object
        // inactive in the hierarchy too.
        Obj("JumpSound", mesh).AddComponent<AudioSource>().clip = new AudioClip { name = "Jump" };
        CharCtrl charCtrl = character.AddComponent<CharCtrl>();
        charCtrl.Mesh = mesh;
        charCtrl.RotPivot = Obj("RotPivot", character);
        charCtrl.FX_Death = Obj("FX_Death", character);
        charCtrl.FX_BounceB = Obj("FX_BounceB", character);
        charCtrl.FX_BounceT = Obj("FX_BounceT", character);
        charCtrl.FX_Dash = Obj("FX_Dash", character);
        charCtrl.FX_FeverDash = Obj("FX_FeverDash", character);
        charCtrl.IsUseMeshHide = true;
        charCtrl.IsUseFxChar = true;
        charCtrl.HeightUP_Normal = 4.5f;
        charCtrl.HeightDown_Normal = 0.5f;
        charCtrl.HeightUp_Fever = 4f;
        charCtrl.HeightDown_Fever = 1f;
        charCtrl.StartPosSet = new Vector3(0, 2, 0);
        charCtrl.ReviveDistCount = 3;
        Anim(character);
        character.AddComponent<Rigidbody>();
        character.AddComponent<SphereCollider>();
        GameObject clearFx = Obj("FX_ClearLv_Char", character);
        GameObject charFx = Obj("CharFx", character);

        CharSetCtrl charSet = Obj("CharSetCtrl").AddComponent<CharSetCtrl>();
        charSet.CharNormalLook = normalLook;
        charSet.CharDeadLook = deadLook;
        // The animator on CharFx receives the triggers that CharFxCtrl.CharFxSet passes through.
        Obj("CharFxCtrl").AddComponent<CharFxCtrl>().CharFxAnim = Anim(charFx);

        GameObject canvas = Obj("Canvas");

        // Fever: gauge, trails, explosion, sky and UI.
        GameObject feverObj = Obj("FeverCtrl");
        GameObject explosion = Obj("Explosion", feverObj);
        explosion.tag = "Explosion";
        // The explosion box is 8 wide, 12 high and 2 deep. It is a child of FeverCtrl, not of the
        // character, so it does not follow the character's transform.
        explosion.AddComponent<BoxCollider>().size = new Vector3(8, 12, 2);
        GameObject gauge = Obj("FeverGage", canvas);
        FeverCtrl fever = feverObj.AddComponent<FeverCtrl>();
        fever.CharPos = character.transform;
        fever.DamageLine = new Material { name = "DamageLine" };
        fever.FXFeverON = Obj("FX_FeverOn", character);
        fever.Trail_Normal = Obj("Trail_Normal", character);
        fever.Trail_Fever = Obj("Trail_Fever", character);
        fever.PlayerMesh = mesh;
        fever.Explosion = explosion;
        fever.FeverGageBarObje = gauge;
        // The bar image sits inside the gauge object, so scaling FeverGageBarObje by the on and
        // off scales below also scales the bar.
        fever.FeverGageBar = Img("FeverGageBar", gauge);
        fever.FeverGageBarMax = 1f;
        fever.FeverMax = 100;
        fever.FeverTime = 10f;
        fever.FeverReduceTime = 2f;
        fever.FeverOn_Coll_Scale = 1f;
        fever.FeverOff_Coll_Scale = 0.5f;
        fever.FeverOnScale = 1.5f;
        fever.FeverOffScale = 1f;
        fever.FeverGageBarObjeScaleOn = 1.2f;
        fever.FeverGageBarObjeScaleOff = 1f;
        fever.FeverOnGageColor = new Color(1, 0.3f, 0.1f);
        fever.FeverOffGageColor = new Color(0.2f, 0.6f, 1);
        fever.DamageLineFeverOnColor = new Color(1, 0.8f, 0);
        fever.DamageLineFeverOffColor = new Color(1, 0, 0);
        fever.Fevercounttxt = Label("FeverCountTxt", gauge);

        // Score, progress, stage windows and the test panel.
        GameObject playWin = Obj("PlayWin", canvas);
        // PlayWin's animator is watched, so its state changes are printed while PlayWin is active.
        Watched.Add(Anim(playWin));
        // ClearWin starts closed; the LvUp and ClearBonus labels are built inside it further down.
        GameObject clearWin = Window("ClearWin", canvas, false);
        // Parented to the character and placed 3 units above it, so the record popup moves with
        // the character.
        GameObject newRecord = Obj("FX_NewRecord", character, 0, 3, 0);
        Obj("NewRecordTxt", newRecord).AddComponent<TextMesh>();
        GameObject scoreAnim = Obj("ScoreAnim", canvas);
        Anim(scoreAnim);
        GameObject bar = Obj("StageProgressBar", playWin);
        ScoreCtrl score = Obj("ScoreCtrl").AddComponent<ScoreCtrl>();
        score.CharPos = character.transform;
        score.FX_ClearLv_Char = clearFx;
        score.FX_NewRecord = newRecord;
        score.ClearWin = clearWin;
        score.PlayWinAnim = playWin;
        score.AnimScore = scoreAnim;
        score.BonusMinmum = 100;
        score.BonusDouble = 1.5f;
        // The slider goes on the bar object itself, and its fill image is a child of the bar.
        score.StageProgressBar = bar.AddComponent<Slider>();
        score.StageProgressBarFill = Img("Fill", bar).gameObject;
        score.ScoreTxt = Label("ScoreTxt", playWin);
        score.BestScoreTxt = Label("BestScoreTxt", playWin);
        score.StageLvTxt = Label("StageLvTxt", playWin);
        score.StageProgressPerTxt = Label("StageProgressPerTxt", playWin);
        score.ReadyTxt = Label("ReadyTxt", playWin);
        score.GoTxt = Label("GoTxt", playWin);
        score.LvUpTxt = Label("LvUpTxt", clearWin);
        score.ClearBonusTxt = Label("ClearBonusTxt", clearWin);
        // The test panel's labels show saved values, and the test buttons added at the end change
        // them directly.
        GameObject testPanel = Obj("TestPanel", canvas);
        score.Test_BestScore = Label("Test_BestScore", testPanel);
        score.Test_StageLv = Label("Test_StageLv", testPanel);
        score.Test_TotalScore = Label("Test_TotalScore", testPanel);
        score.Test_PlayDayTime = Label("Test_PlayDayTime", testPanel);
        score.Test_Count = Label("Test_Count", testPanel);
        score.StageScoreAddMin = 1;
        score.StageProgressBonus = 1;

        GameObject stepFx = Obj("ScoreCtrlAddCtrl");
        ScoreCtrlAddCtrl add = stepFx.AddComponent<ScoreCtrlAddCtrl>();
        add.StepSetTime = 1f;
        add.StepReduceTime = 1f;
        add.FXStepA = Obj("FXStepA", stepFx).AddComponent<ParticleSystem>();
        add.FXStepB = Obj("FXStepB", stepFx).AddComponent<ParticleSystem>();
        add.FXStepC = Obj("FXStepC", stepFx).AddComponent<ParticleSystem>();
        add.FeverAddMax = 12;

        ScoreFxCtrl scoreFx = Obj("ScoreFxCtrl").AddComponent<ScoreFxCtrl>();
        scoreFx.IsUseLocalCombo = true;
        scoreFx.FXStep = Prefab("FX_Combo", true);
        // FXCombo holds the very same prefab object as FXStep, not a second one.
        scoreFx.FXCombo = new[] { scoreFx.FXStep };
        scoreFx.FXStepPoint = Prefab("FX_Point", false);
        scoreFx.FxComboSetPos = new Vector3(0, 2, 0);
        scoreFx.FxStepPointPos = new Vector3(0, 1, 0);
        scoreFx.FXStepText = new Color[6];
        scoreFx.FXStepColor = new Color[6];
        // Six steps: the text's green falls by 0.15 per step and the effect's red rises by 0.15.
        // Step 0 gives text (1, 1, 0.2) and colour (0.2, 0.5, 1); step 5 gives text (1, 0.25, 0.2)
        // and colour (0.95, 0.5, 1).
        for (int i = 0; i < 6; i++)
        {
            scoreFx.FXStepText[i] = new Color(1, 1 - i * 0.15f, 0.2f);
            scoreFx.FXStepColor[i] = new Color(0.2f + i * 0.15f, 0.5f, 1);
        }

        // The ground: pieces with an item slot each and a wall on every fifth, the start ground
        // and the revive ground.
        var stageMaterial = new Material { name = "Stage" };
        GroundCtrl ground = Obj("GroundCtrl").AddComponent<GroundCtrl>();
        ground.CharPos = character.transform;
        ground.Ground = new GameObject[GroundPieces];
        for (int a = 0; a < GroundPieces; a++)
        {
            // Piece a sits (a + 1) * MoveDist along x, one step ahead of the character at 0: with
            // MoveDist 2, piece 0 is at x 2 and piece 4 at x 10. MoveDist is read here at build
            // time; Session resets GlobalData before loading.
            float x = (a + 1) * GlobalData.MoveDist;
            GameObject piece = Obj("Ground_" + a, ground.gameObject, x);
            // Every piece points at the same stageMaterial, which StageColorCtrl also receives, so
            // one colour change there reaches all pieces at once.
            piece.AddComponent<MeshRenderer>().sharedMaterial = stageMaterial;
            ItemCtrl slot = Obj("ItemSlot", piece).AddComponent<ItemCtrl>();
            // The slot sits at local 0 under a piece whose parent GroundCtrl is at the origin, so
            // _ItemPos equals the piece's own position.
            slot._ItemPos = new Vector3(x, 0, 0);
            // Each slot holds all three kinds of item, each built inactive. Rings and fever items
            // get a box 10 high; the monster gets a box 1.5 high, raised by 3.75.
            Item("PointRing", slot.gameObject, 0, new Vector3(0.5f, 10, 1)).IsPoint = true;
            Item("FeverItem", slot.gameObject, 0, new Vector3(0.5f, 10, 1)).IsFever = true;
            PointCollCheck monster = Item("Monster", slot.gameObject, 3.75f, new Vector3(0.5f, 1.5f, 1));
            monster.IsMon = true;
            monster.gameObject.tag = "MONSTER";
            // True for a = 4, 9, 14 and so on up to 49: ten walls in all.
            if (a % 5 == 4)
            {
                PointCollCheck wall = Item("Wall", piece, 0, new Vector3(0.2f, 10, 1));
                // The wall is a child of the piece, not of the slot, and is placed 1 unit further
                // along x; with MoveDist 2 that is halfway to the next piece.
                wall.transform.localPosition = new Vector3(1, 0, 0);
                // Item builds everything inactive; walls alone are switched on here at build time.
                wall.gameObject.SetActive(true);
                wall.IsWall = true;
            }
            ground.Ground[a] = piece;
        }
        // The farthest piece, at x = 50 * MoveDist.
        ground.LastGround = ground.Ground[GroundPieces - 1];
        ground.IsUseMoveStartGround = true;
        ground.StartGround = Obj("StartGround");
        ground.IsUseReviveGround = true;
        ground.ReviveGround = Obj("ReviveGround");
        ground.IsStartGroundGet = true;
        ground._MoveDistAdd = 1;
        ground._CheckDistAdd = 3;

        GameObject lvText = Obj("LvTextGround");
        Watched.Add(Anim(lvText));
        GroundTxtCtrl groundTxt = lvText.AddComponent<GroundTxtCtrl>();
        groundTxt.LvTextGroundFXClear = Obj("LvTextGroundFXClear", lvText);
        // TextList order is current level, previous level, then best.
        groundTxt.TextList = new[] { Obj("LvText", lvText).AddComponent<TextMesh>(), Obj("LvTextPrev", lvText).AddComponent<TextMesh>(), Obj("BestText", lvText).AddComponent<TextMesh>() };
        groundTxt.AddPosSet = new Vector3(0, -1, 2);

        // The windows of the UI, the stopwatch and the buttons.
        GameObject pauseBtn = Window("PauseBtn", canvas, false);
        GameObject pauseWin = Window("PauseWin", canvas, false);
        GameObject reviveWin = Window("ReviveWin", canvas, false);
        GameObject gameOverWin = Window("GameOverWin", canvas, false);
        UICtrl ui = Obj("UICtrl").AddComponent<UICtrl>();
        ui.TouchStartWin = Window("TouchToStart", canvas, true);
        ui.PauseBtn = pauseBtn;
        ui.PauseWin = pauseWin;
        ui.FeverUI = Window("FeverUI", canvas, false);
        ui.ReviveWin = reviveWin;
        ui.GameOverWin = gameOverWin;

        StopWatch watch = Obj("StopWatch").AddComponent<StopWatch>();
        // The current and best time labels sit in PlayWin; the result pair sits in GameOverWin.
        watch.CurTimeScoreText = Label("CurTimeScoreText", playWin);
        watch.BestTimeScoreText = Label("BestTimeScoreText", playWin);
        watch.ResultCurTimeScoreText = Label("ResultCurTimeScoreText", gameOverWin);
        watch.ResultBestTimeScoreText = Label("ResultBestTimeScoreText", gameOverWin);

        EnvSetCtrl env = Obj("EnvSetCtrl").AddComponent<EnvSetCtrl>();
        env.SkyNormal = Obj("SkyNormal");
        // The fever sky and the clear camera are registered windows with no parent, so
        // EnvSetCtrl's switching of them shows in the report. SkyNormal is not registered.
        env.SkyFever = Window("SkyFever", null, false);
        env.ClearLvCamera = Window("ClearLvCamera", null, false);

        GameControlCenter control = Obj("GameControlCenter").AddComponent<GameControlCenter>();
        // GameControlCenter.CurStageLvCountCheck makes the stage 10 + StageLv * 2 dashes long:
        // StageLv 3 gives 16.
        control.StageLvCountMin = 10;
        control.StageLvCountAdd = 2;

        StageColorCtrl colors = Obj("StageColorCtrl").AddComponent<StageColorCtrl>();
        colors.StageMaterials = new[] { stageMaterial };
        colors.StageColors = new[] { new Color(0.9f, 0.9f, 0.9f), new Color(1, 0.8f, 0.5f), new Color(0.6f, 0.9f, 1), new Color(0.8f, 1, 0.6f) };

        // MoveCamera gets no CharPos, so its Awake finds the object named Character. The x offset
        // it then keeps is 4 - 0 = 4.
        GameObject camera = Obj("Main Camera", null, 4, 6, -15);
        Watched.Add(Anim(camera));
        camera.AddComponent<MoveCamera>();

        GPGSCtrl gpgs = Obj("GPGSCtrl").AddComponent<GPGSCtrl>();
        gpgs.LeaderboardID = "leaderboard_best_score";
        // IDs and levels pair by index. AchievmentCheck walks the IDs while indexing the levels,
        // so both arrays need the same length; a saved StageLv of 5 reports the first two.
        gpgs.AchievementIDs = new[] { "achievement_clear_stage_1", "achievement_clear_stage_5", "achievement_clear_stage_10" };
        gpgs.AchievementStageLvs = new[] { 0, 4, 9 };

        SelectCharCtrl select = Obj("SelectCharCtrl").AddComponent<SelectCharCtrl>();
        // Four parallel arrays of three entries each; entry 0 is 0 in every one.
        select.NeedBestScore = new[] { 0, 300, 1000 };
        select.NeedStageLv = new[] { 0, 3, 10 };
        select.NeedTotalScore = new[] { 0, 1000, 5000 };
        select.NeedPlayDays = new[] { 0, 2, 7 };
        // Both lock windows sit under the test panel, so they show only while it is active.
        select.CharLocked = Window("CharLocked", testPanel, false);
        select.CharOpen = Window("CharOpen", testPanel, false);

        GameObject share = Obj("ShareCtrl");
        ShareCtrl shareCtrl = share.AddComponent<ShareCtrl>();
        shareCtrl.AdressAndroid = "https://play.google.com/store/apps/details?id=com.example.game";
        shareCtrl.AdressIOS = "https://apps.apple.com/app/id000000000";
        shareCtrl.FaceBookPage = "https://www.facebook.com/examplegames";
        share.AddComponent<GeneralShare>();

        VibeMgr vibe = Obj("VibeMgr").AddComponent<VibeMgr>();

        // The look: background colour, sprites, texture scroll, water and sky.
        BaseRanColorCtrl background = Obj("BaseRanColorCtrl").AddComponent<BaseRanColorCtrl>();
        background.Base_Color = new[] { new Color(0.4f, 0.7f, 1), new Color(1, 0.6f, 0.6f), new Color(0.6f, 1, 0.7f), new Color(0.9f, 0.8f, 1) };
        background._Back = new[] { Img("Background", canvas) };
        UISpriteCtrl sprites = Obj("UISpriteCtrl").AddComponent<UISpriteCtrl>();
        sprites.TitleLogoImgObje = Img("TitleLogo", canvas).gameObject;
        sprites.TitleLogoImg = new[] { new Sprite { name = "TitleLogo_0" } };
        sprites.ImageObje = new[] { Img("StoreBadge", canvas).gameObject };
        sprites.IosImg = new[] { new Sprite { name = "Badge_iOS" } };
        sprites.AndroidImg = new[] { new Sprite { name = "Badge_Android" } };
        GameObject strip = Obj("GroundStrip");
        strip.AddComponent<MeshRenderer>();
        UVAnimCtrl uv = strip.AddComponent<UVAnimCtrl>();
        uv.OffSetDist = 0.1f;
        Obj("Water").AddComponent<WaterMover>();
        GameObject sky = Obj("TOD", null, 0, 20, 30);
        Anim(sky);
        sky.AddComponent<TODCtrl>().timeX = 5f;

        Obj("EventSystem").AddComponent<EventSystem>();

        // Go in PlayWin and Next in ClearWin both call NextStageGo.
        AddButton("Go", playWin, score.NextStageGo);
        AddButton("Next", clearWin, score.NextStageGo);
        AddButton("Revive", reviveWin, ui.ReviveGo);
        AddButton("Pause", pauseBtn, () => ui.PauseSet(true));
        AddButton("Resume", pauseWin, () => ui.PauseSet(false));
        // Each vibrate button is a child of the opposite icon: VibrateOn lives under
        // VibrateOffIcon. A button can therefore be clicked only while its parent icon is active,
        // because Session.Click rejects buttons that are not active in the hierarchy.
        vibe.VibrateOffButton = Obj("VibrateOffIcon", canvas);
        vibe.VibrateOnButton = Obj("VibrateOnIcon", canvas);
        AddButton("VibrateOn", vibe.VibrateOffButton, () => vibe.VibrateOn(true));
        AddButton("VibrateOff", vibe.VibrateOnButton, () => vibe.VibrateOn(false));
        AddButton("Share", canvas, shareCtrl.ShareText);
        AddButton("FacebookPage", canvas, shareCtrl.OpenFaceBookPageURL);
        // LeaderboardID is read when the button is clicked, not when it is built.
        AddButton("Leaderboard", canvas, () => MultiPlatformSocial.Instance.ShowLeaderboardUI(gpgs.LeaderboardID));
        AddButton("Achievements", canvas, () => MultiPlatformSocial.Instance.ShowAchievementUI());
        AddButton("SignOut", canvas, () => MultiPlatformSocial.Instance.SignOut());
        AddButton("MoreGames", canvas, () => TapjoyEvent.Instance.ShowPlacement(TapjoyEvent.PlacementName.BtnMoreGames));
        // The test buttons add fixed amounts: one level, 500 total score, 100 best score, one play
        // day.
        AddButton("AddStageLv", testPanel, () => score.AddStageLv(1));
        AddButton("AddTotalScore", testPanel, () => score.AddTotalScore(500));
        AddButton("AddBestScore", testPanel, () => score.AddBestScore(100));
        AddButton("AddPlayDays", testPanel, () => score.AddPlayDays(1));
    }

    /// <summary>A pickup, monster or wall: a mesh (child 0), a get effect (child 1), a box collider and an animator.</summary>
    static PointCollCheck Item(string name, GameObject parent, float y, Vector3 size)
    {
        // Built inactive, with the get effect inactive too, so a fresh item shows nothing until
        // game code activates it; walls are switched on by their caller.
        GameObject item = Obj(name, parent, 0, y, 0, false);
        item.AddComponent<BoxCollider>().size = size;
        Anim(item);
        PointCollCheck check = item.AddComponent<PointCollCheck>();
        check._Mesh = Obj("Mesh", item);
        check._FXGet = Obj("FX_Get", item, active: false);
        return check;
    }

    /// <summary>A popup prefab: a TextMesh (child 0) and, for the combo word, a coloured sphere (child 1).</summary>
    static GameObject Prefab(string name, bool sphere)
    {
        GameObject root = Obj(name);
        // The text child is created before the sphere, so it is child 0; the root is passed to
        // Engine.MakeAsset only after both children are attached.
        Obj(name + "Txt", root).AddComponent<TextMesh>();
        if (sphere)
        {
            Obj("Sphere", root).AddComponent<MeshRenderer>();
        }
        Engine.MakeAsset(root);
        return root;
    }
}
