/*
 * Assembles the whole game as an object tree in code: Build registers the sound, transition, emoji
 * and level-data assets, creates the manager objects, then the canvas and its panels, of which
 * only the main menu starts active. Build wires their fields and persistent button listeners, and
 * only then calls Engine.LoadScene. One sprite cache inside Build hands the same Sprite to every
 * request for a name, so sprites named more than once are shared. Series builds each theme's level
 * prefabs from five shapes picked by a fixed table. After Build, Program calls Frame once and
 * passes each input line to Run, which turns it into Engine and Input calls; Drag and Hold move a
 * pressed pointer over thirteen frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scene in code, each field set as the scene would set it, with
/// blank placeholder sprites and clips; loads it; runs frames; turns typed commands into taps, drags
/// and keys. World units throughout: the screen spans x -3.6..3.6 and y -6.4..6.4.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Order is meaningful: VoiceContorller plays effect N as m_clipNames[N], and Build copies this
    /// array into it, so moving a name changes which sound each PlayClip_N plays. Each name is also
    /// registered as "Audio/" plus the name.
    /// </summary>
    public static readonly string[] ClipNames =
    {
        "click", "page", "none", "level_over", "hint", "praise_1", "praise_2", "praise_3",
        "pick_up", "star_1", "star_2", "star_3", "wrong", "fireworks",
    };

    /// <summary>
    /// Outline spots for fixed levels, of which LevelPrefab takes the first outlines entries. A
    /// count of 4 gives the 2 by 2 grid at x ±2, y 2.5 and 0.3, and 6 adds the middle column at x
    /// 0. A count above 6 would index past the end.
    /// </summary>
    static readonly Vector3[] s_gridOutlines =
    {
        new Vector3(-2, 2.5f), new Vector3(2, 2.5f), new Vector3(-2, 0.3f), new Vector3(2, 0.3f), new Vector3(0, 2.5f), new Vector3(0, 0.3f),
    };

    /// <summary>Builds the scene and loads it (Awake and OnEnable in hierarchy order).</summary>
    public static void Build()
    {
        Engine.Reset();
        Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        // Memoizes by name, so each name makes one Sprite that is created on its first request.
        // For example, "star_lit" is asked for by the level, game and results panels, and all
        // three get the same instance.
        Func<string, Sprite> sprite = name =>
        {
            if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite(name, new Vector2(1.2f, 1.2f));
            return s;
        };

        // Assets the host registers: sounds, the transition, the emojis, the level prefabs, the data table.
        foreach (string clip in ClipNames) Resources.Register("Audio/" + clip, Sound(clip, 0.5f, false));
        // The music asset is the only one built with music true, so its source loops and plays on
        // awake. The effects above get length 0.5 and neither flag.
        Resources.Register("Audio/bgm", Sound("bgm", 60f, true));
        GameObject qiechang = Asset(new GameObject("qiechang", typeof(RectTransform)));
        qiechang.AddComponent<Animator>().Play("qiechang");
        // Eight piece emojis and six menu emojis, each an asset whose sprite has the emoji's own
        // name, drawn at sorting order 6.
        List<GameObject> pieceEmojis = Enumerable.Range(0, 8).Select(i => Emoji("emoji_" + i, sprite)).ToList();
        List<GameObject> menuEmojis = Enumerable.Range(0, 6).Select(i => Emoji("menu_emoji_" + i, sprite)).ToList();
        GameUIDataTable table = new GameUIDataTable { name = "GameUIDataTable" };
        // Series IDs 1 and 2 go in this order. m_themeLevelBg below lists the animal and fruit
        // backgrounds in the same order.
        table.SeriesInfoList.Add(Series(1, "Animal", 0.55f, sprite));
        table.SeriesInfoList.Add(Series(2, "Fruit", 0.5f, sprite));
        Resources.Register("GameUIDataTable", table);

        // Managers.
        new GameObject("GameLancher").AddComponent<GameLancher>();
        new GameObject("LoadGameConfigDB").AddComponent<LoadGameConfigDB>();
        TestLocalization testLocalization = new GameObject("TestLocalization").AddComponent<TestLocalization>();
        new GameObject("MyUmengManager").AddComponent<MyUmengManager>();
        AdLauncher adLauncher = new GameObject("AdLauncher").AddComponent<AdLauncher>();
        // Both ad buttons are children of AdLauncher at 0,0, not of the canvas. "tap
        // ads_interstitial" and "tap ads_rewarded" reach these two methods.
        Button("ads_interstitial", adLauncher.transform, 0, 0).onClick.AddPersistentListener(adLauncher.getAdsCanStop);
        Button("ads_rewarded", adLauncher.transform, 0, 0).onClick.AddPersistentListener(adLauncher.getAdsCanNotStop);
        new GameObject("LoginOut").AddComponent<LoginOut>();
        VoiceContorller voice = new GameObject("VoiceContorller").AddComponent<VoiceContorller>();
        // Copied from ClipNames so the indices VoiceContorller uses line up with the registered
        // clips. "bgm" matches the "Audio/bgm" registration.
        voice.m_clipNames = ClipNames.ToList();
        voice.m_bgmName = "bgm";
        GameObject cameraObj = new GameObject("Main Camera");
        // Placed behind the z = 0 plane that every UI element, piece and point in this scene is
        // put on.
        cameraObj.transform.position = new Vector3(0, 0, -10);
        Camera camera = cameraObj.AddComponent<Camera>();

        // The canvas and its panels.
        GameObject canvasObj = new GameObject("Canvas", typeof(RectTransform));
        RectTransform canvasRect = (RectTransform)canvasObj.transform;
        // A 720 by 1280 rect centred on the origin, scaled by 0.01, covers 7.2 by 12.8 world
        // units: 720 × 0.01 = 7.2, so x runs -3.6..3.6, and 1280 × 0.01 = 12.8, so y runs
        // -6.4..6.4.
        canvasRect.rect = new Rect(-360, -640, 720, 1280);
        canvasRect.localScale = new Vector3(0.01f, 0.01f, 1);
        Canvas canvas = canvasObj.AddComponent<Canvas>();
        UI_Common common = canvasObj.AddComponent<UI_Common>();
        // The ad log text sits on the canvas itself at y -6.2, 0.2 above the bottom edge, so panel
        // switches don't hide it.
        adLauncher.m_log_text = Text("ad_log", canvasRect, 0, -6.2f, "");
        common.m_canvasTrans = canvasRect;
        common.m_qiechangPrefab = qiechang;
        common.m_themeLevelBg = new List<Sprite> { sprite("theme_bg_animal"), sprite("theme_bg_fruit") };
        common.m_emojiPrefabList = pieceEmojis;
        common.m_ui_emojiPrefabList = menuEmojis;
        common.m_timerGreen = new Color(0.2f, 0.8f, 0.2f);
        common.m_timerRed = new Color(0.9f, 0.2f, 0.2f);

        // Main menu.
        GameObject main = Panel("main", canvasRect, true);
        common.m_panel_main = main;
        common.m_mainPanel = (RectTransform)main.transform;
        UI_GameMain gameMain = main.AddComponent<UI_GameMain>();
        gameMain.m_playGameBtn = Button("play", main.transform, 0, -1);
        gameMain.m_playAnimator = gameMain.m_playGameBtn.gameObject.AddComponent<Animator>();
        // Positions here are world coordinates, not offsets, which is why a label repeats its
        // button's x and y.
        Localized("play_text", gameMain.m_playGameBtn.transform, 0, -1, "1");
        gameMain.m_selectThemeBtn = Button("themes", main.transform, 0, -2.5f);
        Localized("themes_text", gameMain.m_selectThemeBtn.transform, 0, -2.5f, "2");
        gameMain.m_setBtn = Button("settings", main.transform, 2.8f, 5.6f);
        GameObject settings = UI("settings_menu", main.transform, 2.8f, 4);
        gameMain.m_setAnimator = settings.AddComponent<Animator>();
        // Each list holds one button. The off and on buttons of a pair share one spot, music at y
        // 4.5 and sound at y 3.5.
        common.m_musicCloseBtn = new List<Button> { Button("music_off", settings.transform, 2.8f, 4.5f) };
        common.m_musicOpenBtn = new List<Button> { Button("music_on", settings.transform, 2.8f, 4.5f) };
        common.m_clipCloseBtn = new List<Button> { Button("sound_off", settings.transform, 2.8f, 3.5f) };
        common.m_clipOpenBtn = new List<Button> { Button("sound_on", settings.transform, 2.8f, 3.5f) };
        common.m_goCommentBtn = new List<Button> { Button("rate", settings.transform, 2.8f, 2.5f) };
        common.m_buyNoAdsBtn = new List<Button> { Button("no_ads", settings.transform, 2.8f, 1.5f) };
        common.m_shareBtn = new List<Button> { Button("share", settings.transform, 2.8f, 0.5f) };
        common.m_goMainBtn = new List<Button> { Button("go_main", settings.transform, 2.8f, -0.5f) };
        Button("english", main.transform, -2.8f, 5.6f).onClick.AddPersistentListener(testLocalization.onClickEn);
        Button("chinese", main.transform, -1.6f, 5.6f).onClick.AddPersistentListener(testLocalization.onClickCn);
        gameMain.m_emojiPanset = UI("emoji_anchor", main.transform, 0, 1.5f).transform;
        // MyLocalizationTx gets both title sprites and the Image to put them on.
        MyLocalizationTx title = UI("title", main.transform, 0, 4).AddComponent<MyLocalizationTx>();
        title.m_image = title.gameObject.AddComponent<Image>();
        title.m_en_sp = sprite("title_en");
        title.m_cn_sp = sprite("title_cn");

        // Theme select.
        GameObject themePanel = Panel("theme", canvasRect, false);
        common.m_panel_theme = themePanel;
        UI_Theme theme = themePanel.AddComponent<UI_Theme>();
        theme.m_returnMainBtn = Button("back", themePanel.transform, -2.8f, 5.6f);
        theme.m_allStarText = Text("all_stars", themePanel.transform, 1.5f, 5.6f, "");
        theme.m_contentTran = UI("content", themePanel.transform, 0, 0).transform;
        theme.UI_Theme_ItemPrefabParent_1 = UI("grid", theme.m_contentTran, 0, 2).transform;
        theme.UI_Theme_ItemPrefab = ThemeItemPrefab(sprite);
        // Three theme sprites per language follow, named 1..3 but stored from index 0: theme_1_en
        // is at index 0.
        theme.levelEnd = 3;
        theme.m_themeImageSpriteList = Enumerable.Range(1, 3).Select(i => sprite("theme_" + i + "_en")).ToList();
        theme.m_themeImageSpriteList_ch = Enumerable.Range(1, 3).Select(i => sprite("theme_" + i + "_cn")).ToList();

        // Level select.
        GameObject levelPanel = Panel("level", canvasRect, false);
        common.m_panel_level = levelPanel;
        UI_Level level = levelPanel.AddComponent<UI_Level>();
        level.m_ui_common = common;
        level.m_returnThemeBtn = Button("back", levelPanel.transform, -2.8f, 5.6f);
        level.m_currentAllStarText = Text("theme_stars", levelPanel.transform, 1.5f, 5.6f, "");
        level.m_contentTran = UI("content", levelPanel.transform, 0, 0).transform;
        level.m_Level_ItemPrefabParent = UI("grid", level.m_contentTran, 0, 3).transform;
        // Only the level grid gets a GridLayoutGroup; the theme grid gets none.
        level.m_Level_ItemPrefabParent.gameObject.AddComponent<GridLayoutGroup>();
        level.m_starSprite = sprite("star_lit");
        level.UI_Level_ItemPrefab = LevelItemPrefab(sprite);
        // Fifteen, the same count of levels that Series builds per theme.
        level.levelEnd = 15;

        // Game.
        GameObject gamePanel = Panel("game", canvasRect, false);
        common.m_panel_game = gamePanel;
        common.m_gamePanel = (RectTransform)gamePanel.transform;
        UI_ControllerGame game = gamePanel.AddComponent<UI_ControllerGame>();
        game.m_uiCamera = camera;
        game.m_lookadToHintBtn = Button("hint", gamePanel.transform, 2.8f, 5.6f);
        // Placed at the hint button's own world spot, as its child.
        game.m_hintAnimator = UI("hint_anim", game.m_lookadToHintBtn.transform, 2.8f, 5.6f).AddComponent<Animator>();
        game.m_stopBtn = Button("pause", gamePanel.transform, -2.8f, 5.6f);
        game.m_starCountText = Text("star_total", gamePanel.transform, 0, 6.1f, "");
        game.m_currentLevelText = Text("level_name", gamePanel.transform, 0, 5.6f, "");
        game.m_currentLevelText_teach = Text("teach_level_name", gamePanel.transform, 0, 5.2f, "");
        GameObject timerBar = UI("timer_bar", gamePanel.transform, 0, 4.8f);
        game.m_timerSliderAnimator = timerBar.AddComponent<Animator>();
        game.m_timerSlider_bg = Image("timer_bg", timerBar.transform, 0, 4.8f, sprite("timer_bg"));
        game.m_timerSlider = Image("timer", timerBar.transform, 0, 4.8f, sprite("timer"));
        // Both this field and the time bonus's m_targetTrans point at the timer image's transform.
        game.m_timeTxTarget = game.m_timerSlider.transform;
        GameObject gameStars = UI("stars", gamePanel.transform, 2, 4.3f);
        // With i = 1..3, x = 1.4 + 0.4i gives stars at x 1.8, 2.2 and 2.6.
        game.m_star_gameLiangLsit = Enumerable.Range(1, 3).Select(i => Image("star_" + i, gameStars.transform, 1.4f + 0.4f * i, 4.3f, sprite("star_lit")).gameObject).ToList();
        UI_TimeTx timeTx = UI("time_bonus", gamePanel.transform, 0, 0).AddComponent<UI_TimeTx>();
        timeTx.gameObject.AddComponent<SpriteRenderer>().sprite = sprite("time_bonus");
        timeTx.m_selfAnimator = timeTx.gameObject.AddComponent<Animator>();
        timeTx.m_moveTrans = timeTx.transform;
        timeTx.m_targetTrans = game.m_timerSlider.transform;
        // The time bonus effect starts inactive and is reached through m_addTimerFX.
        timeTx.gameObject.SetActive(false);
        game.m_addTimerFX = timeTx.gameObject;
        // Borders stand 0.2 inside the screen edges, at x ±3.4 and y ±6.2. AnchorSpManager is
        // given these same four objects below.
        game.m_leftTran = Border("border_left", gamePanel.transform, -3.4f, 0);
        game.m_rightTran = Border("border_right", gamePanel.transform, 3.4f, 0);
        game.m_topTran = Border("border_top", gamePanel.transform, 0, 6.2f);
        game.m_bottomTran = Border("border_bottom", gamePanel.transform, 0, -6.2f);
        GameObject leaf = UI("anchor_leaf", gamePanel.transform, -3.0f, -5.8f);
        leaf.AddComponent<SpriteRenderer>().sprite = sprite("leaf");
        // The leaf near the bottom left corner is anchored to e_left.
        leaf.AddComponent<AnchorSp>().m_anchor = EMyAnchorSpType.e_left;
        Teaching teaching = UI("teaching", gamePanel.transform, 0, 0).AddComponent<Teaching>();
        teaching.m_animator = teaching.gameObject.AddComponent<Animator>();
        teaching.m_finger_panel = (RectTransform)Image("finger", teaching.transform, 0, -2, sprite("finger")).transform;
        Image mask = Image("mask", teaching.transform, 0, 0, sprite("mask"));
        // The mask alone gets a material, and its own Button sends clicks to onClickMaskBtn.
        mask.material = new Material { name = "spotlight" };
        mask.gameObject.AddComponent<Button>().onClick.AddPersistentListener(teaching.onClickMaskBtn);
        teaching.m_mask_panel = (RectTransform)mask.transform;
        teaching.m_arrow_panel = (RectTransform)Image("arrow", teaching.transform, 0, 1, sprite("arrow")).transform;
        // The teaching target is an Image with no sprite.
        teaching.target = Image("teach_target", teaching.transform, 0, 1.4f, null);
        teaching.canvas = canvas;

        // Results.
        GameObject overPanel = Panel("over", canvasRect, false);
        common.m_panel_over = overPanel;
        // UI_Common and UI_ControllerGame both hold this same results panel object.
        game.m_overPanel = overPanel;
        UI_Over over = overPanel.AddComponent<UI_Over>();
        game.m_uI_Over = over;
        over.m_overAnimator = overPanel.AddComponent<Animator>();
        over.m_levelBtn = Button("level_select", overPanel.transform, -2, -4);
        over.m_reTryBtn = Button("retry", overPanel.transform, 0, -4);
        over.m_nextLevelObj = UI("next_obj", overPanel.transform, 2, -4);
        over.m_nextLevelBtn = Button("next", over.m_nextLevelObj.transform, 2, -4);
        over.m_describeText = Localized("describe", overPanel.transform, 0, -1.5f, "7");
        over.m_overDesMyLocalization = over.m_describeText.GetComponent<MyLocalization>();
        over.m_levelPicImage = Image("level_pic", overPanel.transform, 0, 1, null);
        over.m_finishPicture = Image("finish_pic", overPanel.transform, 0, 3.5f, null);
        // Four finish sprites per language, indexed 0..3 as named.
        over.m_finishSpriteList = Enumerable.Range(0, 4).Select(i => sprite("finish_" + i + "_en")).ToList();
        over.m_finishSpriteList_ch = Enumerable.Range(0, 4).Select(i => sprite("finish_" + i + "_cn")).ToList();
        GameObject overStars = UI("stars", overPanel.transform, 0, 2.2f);
        // With i = 1..3, x = i - 2 puts the result stars at -1, 0 and 1.
        over.m_star_LiangLsit = Enumerable.Range(1, 3).Select(i => Image("star_" + i, overStars.transform, i - 2, 2.2f, sprite("star_lit")).gameObject).ToList();
        over.m_overStarCountText = Text("star_count", overPanel.transform, 0, -2.5f, "");
        over.m_zhangLable = Image("best_badge", overPanel.transform, 2.5f, 3.5f, sprite("best_badge")).gameObject;
        over.m_liHuaObj = Image("fireworks", overPanel.transform, 0, 5, sprite("fireworks")).gameObject;
        // The close button calls playOverAnimator directly; it has no field.
        Button("close", overPanel.transform, 2.8f, 5.6f).onClick.AddPersistentListener(over.playOverAnimator);

        // Pause.
        GameObject stopPanel = Panel("stop", canvasRect, false);
        common.m_panel_stop = stopPanel;
        UI_Stop stop = stopPanel.AddComponent<UI_Stop>();
        stop.m_reTryBtn = Button("retry", stopPanel.transform, 0, 1.5f);
        stop.m_continueBtn = Button("continue", stopPanel.transform, 0, 0.5f);
        stop.m_goMainBtn = Button("menu", stopPanel.transform, 0, -0.5f);
        stop.m_levelBtn = Button("levels", stopPanel.transform, 0, -1.5f);

        // Created inactive like the other panels. The di image is a direct child of the canvas, so
        // hiding panels leaves it in place.
        common.m_panel_zhaezhao = Panel("zhezhao", canvasRect, false);
        common.m_diObj = Image("di", canvasRect, 0, -5.6f, sprite("di")).gameObject;

        // Screen anchoring: the corner points stand at the screen's corners.
        AnchorSpManager anchors = new GameObject("AnchorSpManager").AddComponent<AnchorSpManager>();
        // The corner points sit exactly at the four corners of the -3.6..3.6 by -6.4..6.4 screen.
        anchors.m_point_lt = Point("corner_lt", anchors.transform, -3.6f, 6.4f);
        anchors.m_point_rt = Point("corner_rt", anchors.transform, 3.6f, 6.4f);
        anchors.m_point_lb = Point("corner_lb", anchors.transform, -3.6f, -6.4f);
        anchors.m_point_rb = Point("corner_rb", anchors.transform, 3.6f, -6.4f);
        anchors.m_left = game.m_leftTran.gameObject;
        anchors.m_right = game.m_rightTran.gameObject;
        anchors.m_top = game.m_topTran.gameObject;
        anchors.m_bottom = game.m_bottomTran.gameObject;

        // Spring motion test.
        MotionTest motion = new GameObject("MotionTest").AddComponent<MotionTest>();
        motion.m_go = new GameObject("motion_ball");
        motion.m_go.transform.SetParent(motion.transform);
        motion.m_go.AddComponent<SpriteRenderer>().sprite = sprite("ball");
        // The ball is moved to m_begin at build time, so it starts there. Its target is 4 units to
        // the right on the same y.
        motion.m_begin = new Vector3(-2, -3, 0);
        motion.m_go.transform.position = motion.m_begin;
        motion.m_target = new Vector3(2, -3, 0);
        motion.m_place_speed = 10;
        motion.m_shaking_dis = 1;
        motion.m_at_dis = 0.25f;
        motion.m_at_speed = 2;
        Button("motion_test", motion.transform, -3, -3).onClick.AddPersistentListener(motion.onClickTest);

        // Kept last: loading runs Awake and OnEnable, and these then see every field set above.
        Engine.LoadScene();
    }

    public static void Frame() { Engine.Frame(); }

    /// <summary>Runs one command; returns an error message, or null.</summary>
    public static string Run(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps from
        // repeated spaces.
        string[] parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped and count as success.
        if (parts.Length == 0 || parts[0].StartsWith("#")) return null;
        // Parsed with the invariant culture so "0.5" reads the same in any locale. Words that
        // aren't numbers become NaN instead of failing, so each command checks for NaN: "drag 0 1
        // a 2" gives [0, 1, NaN, 2] and a usage error.
        float[] numbers = parts.Skip(1).Select(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        switch (parts[0])
        {
            case "wait":
                if (numbers.Length != 1 || float.IsNaN(numbers[0])) return "usage: wait SECONDS";
                Engine.RunSeconds(numbers[0]);
                return null;
            case "tap":
                if (parts.Length != 2) return "usage: tap NAME";
                // Tells a missing object apart from an object without a button. Only a successful
                // tap is followed by a frame.
                if (Engine.Find(parts[1]) == null) return "no active object named " + parts[1];
                if (!Engine.Tap(parts[1])) return "no active button in " + parts[1];
                Engine.Frame();
                return null;
            case "drag":
                if (numbers.Length != 4 || numbers.Any(float.IsNaN)) return "usage: drag X1 Y1 X2 Y2";
                Drag(new Vector3(numbers[0], numbers[1]), new Vector3(numbers[2], numbers[3]));
                return null;
            case "key":
                // Key names match case-insensitively, so "escape" works too, and any KeyCode name
                // is accepted, not just those in the usage text.
                if (parts.Length != 2 || !Enum.TryParse(parts[1], true, out KeyCode key)) return "usage: key KEYCODE (F1..F12, Escape, Space, Return)";
                Input.PressKey(key);
                Engine.Frame();
                return null;
            case "pause":
            case "resume":
                // Both commands share one call; the flag is true only for "pause".
                Engine.ApplicationPause(parts[0] == "pause");
                return null;
            case "offline":
            case "online":
                // Only reachability changes here; no frame is run.
                Application.internetReachability = parts[0] == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                return null;
            case "screen":
                // Console.Write adds no newline after the description.
                Console.Write(Engine.Describe());
                return null;
            default:
                return "unknown command " + parts[0] + " (wait, tap, drag, key, pause, resume, offline, online, screen)";
        }
    }

    /// <summary>Press at the start, move over several frames, release at the end.</summary>
    public static void Drag(Vector3 from, Vector3 to)
    {
        // Thirteen pressed frames from Hold, then a release at the end point and one more frame:
        // fourteen frames in all.
        Hold(from, to);
        Input.SetMouse(false, to);
        Engine.Frame();
    }

    /// <summary>Press at the start and move over several frames, without releasing.</summary>
    public static void Hold(Vector3 from, Vector3 to)
    {
        const int steps = 12;
        // i runs 0..12 inclusive, so the first frame is exactly at from (t = 0) and the last
        // exactly at to (t = 1). For a drag from (0,0) to (1.2,0), the pointer advances 0.1 per
        // frame.
        for (int i = 0; i <= steps; i++)
        {
            Input.SetMouse(true, Vector3.Lerp(from, to, i / (float)steps));
            Engine.Frame();
        }
    }

    /// <summary>
    /// Returns whatever Engine.MarkAsset returns, so callers keep using that object.
    /// </summary>
    static GameObject Asset(GameObject go) { return Engine.MarkAsset(go); }

    static GameObject Sound(string name, float length, bool music)
    {
        GameObject go = Asset(new GameObject(name));
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(name, length);
        // The one music flag sets both looping and play on awake.
        source.loop = music;
        source.playOnAwake = music;
        return go;
    }

    static GameObject Emoji(string name, Func<string, Sprite> sprite)
    {
        GameObject go = Asset(new GameObject(name));
        go.AddComponent<SpriteRenderer>().sprite = sprite(name);
        go.GetComponent<SpriteRenderer>().sortingOrder = 6;
        return go;
    }

    static SeriesInfo Series(int id, string theme, float emojiScale, Func<string, Sprite> sprite)
    {
        SeriesInfo info = new SeriesInfo { ID = id, m_emojiScale = emojiScale };
        // Twenty pictures, shadows and sketches per theme, each with the same emoji position (0,
        // 0.5, 0).
        for (int i = 1; i <= 20; i++)
        {
            info.m_pictureList.Add(sprite(theme + "_pic_" + i));
            info.m_shaderList.Add(sprite(theme + "_shadow_" + i));
            info.m_skecthList.Add(sprite(theme + "_sketch_" + i));
            info.m_emojiPstList.Add(new Vector3(0, 0.5f, 0));
        }
        // Each theme makes only these five prefab assets, so several levels hold the same
        // GameObject. The e_rule_2 fixed kind and both moving kinds use 6 outlines; the e_rule_1
        // and e_rule_3 kinds use 4.
        GameObject[] kinds =
        {
            LevelPrefab(theme + "_rule1", E_breakRule.e_rule_1, 4, null),
            LevelPrefab(theme + "_rule2", E_breakRule.e_rule_2, 6, null),
            LevelPrefab(theme + "_rule3", E_breakRule.e_rule_3, 4, null),
            LevelPrefab(theme + "_move_back", E_breakRule.e_rule_2, 6, E_moveType.e_toAndFro),
            LevelPrefab(theme + "_move_loop", E_breakRule.e_rule_2, 6, E_moveType.e_loop),
        };
        // Level n uses kinds[LevelKinds[n - 1]]; LEVEL_DATA's rows are written for these.
        int[] levelKinds = { 1, 0, 1, 2, 0, 1, 3, 0, 2, 4, 1, 3, 0, 4, 2 };
        for (int i = 1; i <= 15; i++)
        {
            info.m_oneStarList.Add(sprite(theme + "_level_" + i + "_1star"));
            info.m_twoStarList.Add(sprite(theme + "_level_" + i + "_2star"));
            info.m_threeStarList.Add(sprite(theme + "_level_" + i + "_3star"));
            // The table has exactly 15 entries, one for each level here. For example, level 7
            // reads levelKinds[6] = 3 and gets kinds[3], the to-and-fro moving prefab with
            // e_rule_2.
            info.m_levelPrefabsList.Add(kinds[levelKinds[i - 1]]);
        }
        return info;
    }

    /// <summary>
    /// A level: PlayCtrl with 3 picture slots (layer 10, a collider, the picture in its first
    /// child, the star effect in its second) and outline slots, fixed or in two moving rows.
    /// </summary>
    static GameObject LevelPrefab(string name, E_breakRule rule, int outlines, E_moveType? move)
    {
        GameObject root = Asset(new GameObject(name));
        PlayCtrl play = root.AddComponent<PlayCtrl>();
        play.e_BreakRule = rule;
        // Every level moves up and down. Fixed levels still get e_toAndFro as their move type
        // through the ?? default.
        play.e_MoveDirType = E_moveDirType.e_upAndDown;
        play.e_MoveType = move ?? E_moveType.e_toAndFro;
        for (int i = 0; i < 3; i++)
        {
            // Fixed levels put the pictures in a row at (-2,-4), (0,-4) and (2,-4). Moving levels
            // stack them at (2.4,2), (2.4,0) and (2.4,-2).
            Vector3 at = move == null ? new Vector3(2 * i - 2, -4) : new Vector3(2.4f, 2 - 2 * i);
            // Pictures alone are on layer 10 and have a collider. The image child (order 2) and
            // star effect child (order 3) draw above the slot (order 1) at the same spot.
            GameObject picture = Piece("picture_" + (i + 1), root.transform, at, 10, 1);
            picture.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
            ItemScript item = picture.AddComponent<ItemScript>();
            item.e_ItemType = E_itemType.e_center;
            item.m_slfeSpriteRenderer = picture.GetComponent<SpriteRenderer>();
            Piece("image", picture.transform, at, 0, 2);
            item.m_statTxObj = Piece("star_fx", picture.transform, at, 0, 3);
            play.m_pictureItemList.Add(item);
        }
        if (move == null)
        {
            // Fixed outlines have no mover and are parented straight to the root.
            for (int i = 0; i < outlines; i++) play.m_skelechItemList.Add(Outline(root.transform, s_gridOutlines[i], null));
            return root;
        }
        for (int row = 0; row < 2; row++)
        {
            float x = row == 0 ? -2 : 0;
            GameObject rowObj = new GameObject("row_" + (row + 1));
            rowObj.transform.SetParent(root.transform);
            gameControllerMove mover = rowObj.AddComponent<gameControllerMove>();
            mover.m_PlayCtrl = play;
            // The two rows get opposite signs, +1 for row 1 at x -2 and -1 for row 2 at x 0.
            mover.m_plu = row == 0 ? 1 : -1;
            // outlines / 2 is integer division: 6 gives 3 outlines per row at y 3, 0 and -3, each
            // tied to its row's mover.
            for (int i = 0; i < outlines / 2; i++) play.m_skelechItemList.Add(Outline(rowObj.transform, new Vector3(x, 3 - 3 * i), mover));
            // Each row's top trigger at y 5.6 gets the bottom start point at y -4.4, and its
            // bottom trigger at y -5.6 gets the top start point at y 4.4.
            Trigger("trigger_top_" + (row + 1), root.transform, new Vector3(x, 5.6f), Point("start_bottom_" + (row + 1), root.transform, x, -4.4f).transform, play);
            Trigger("trigger_bottom_" + (row + 1), root.transform, new Vector3(x, -5.6f), Point("start_top_" + (row + 1), root.transform, x, 4.4f).transform, play);
        }
        return root;
    }

    static GameObject Piece(string name, Transform parent, Vector3 at, int layer, int order)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        go.transform.SetParent(parent);
        // Set as a world position after parenting, so children repeat their parent's at instead of
        // taking an offset.
        go.transform.position = at;
        go.AddComponent<SpriteRenderer>().sortingOrder = order;
        // Every piece gets an Animator, outlines included.
        go.AddComponent<Animator>();
        return go;
    }

    static ItemScript Outline(Transform parent, Vector3 at, gameControllerMove mover)
    {
        ItemScript item = Piece("item", parent, at, 0, 0).AddComponent<ItemScript>();
        item.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
        // Outlines are e_right items on layer 0 at order 0, below the pictures. For fixed levels
        // their mover is null.
        item.e_ItemType = E_itemType.e_right;
        item.m_slfeSpriteRenderer = item.GetComponent<SpriteRenderer>();
        item.m_pansentGameCtrl = mover;
        return item;
    }

    static void Trigger(string name, Transform parent, Vector3 at, Transform startPoint, PlayCtrl play)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = at;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        // A thin 1.6 by 0.4 trigger box, wide enough to span the 1.2 wide outlines that pass
        // through it.
        box.size = new Vector2(1.6f, 0.4f);
        box.isTrigger = true;
        destoryItem trigger = go.AddComponent<destoryItem>();
        trigger.m_playCtrl = play;
        trigger.m_startPoint = startPoint;
    }

    static UI_Theme_Item ThemeItemPrefab(Func<string, Sprite> sprite)
    {
        GameObject go = Asset(new GameObject("theme_item", typeof(RectTransform)));
        UI_Theme_Item item = go.AddComponent<UI_Theme_Item>();
        go.AddComponent<Animator>();
        // The lock and card buttons overlap at 0,0. The card's own Image becomes m_bgImage.
        item.m_themeUnlockBtn = Button("theme_lock", go.transform, 0, 0);
        item.m_themeBtn = Button("card", go.transform, 0, 0);
        item.m_bgImage = item.m_themeBtn.gameObject.AddComponent<Image>();
        item.m_bgImage.sprite = sprite("theme_card");
        item.m_theme_levelText = Text("name", go.transform, 0, 0.8f, "");
        item.m_currentThemeStarText = Text("stars", go.transform, 0, -0.8f, "");
        item.m_currentThemeNeedStarText = Text("need", go.transform, 0.8f, -0.8f, "");
        item.m_theme_bg_hui = Image("grey", go.transform, 0, 0, sprite("theme_grey")).gameObject;
        item.m_hereObj = Image("here", go.transform, 1, 1, sprite("here")).gameObject;
        return item;
    }

    static UI_Level_Item LevelItemPrefab(Func<string, Sprite> sprite)
    {
        GameObject go = Asset(new GameObject("level_item", typeof(RectTransform)));
        UI_Level_Item item = go.AddComponent<UI_Level_Item>();
        item.m_levelBtn = Button("btn", go.transform, 0, 0);
        item.m_bgImage = Image("bg", go.transform, 0, 0, null);
        item.m_iconImage = Image("icon", go.transform, 0, 0, null);
        item.m_levelText = Text("number", go.transform, 0, 0.5f, "");
        GameObject stars = UI("stars", go.transform, 0, -0.5f);
        // With i = 1..3, x = 0.3i - 0.6 gives dark stars at -0.3, 0 and 0.3.
        item.m_starImageList = Enumerable.Range(1, 3).Select(i => Image("star_" + i, stars.transform, 0.3f * i - 0.6f, -0.5f, sprite("star_dark"))).ToList();
        item.m_levelUnlockBg = Image("lock", go.transform, 0, 0, sprite("lock")).gameObject;
        // The unlock button is a child of the lock image, so it is part of the level item prefab.
        Button("level_lock", item.m_levelUnlockBg.transform, 0, 0).onClick.AddPersistentListener(item.click_theme_unlockBtn);
        return item;
    }

    static GameObject UI(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        // Scale is reset to one after parenting. Position is then set in world coordinates, not as
        // an offset from the parent.
        go.transform.localScale = Vector3.one;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Panel(string name, RectTransform canvas, bool active)
    {
        GameObject go = UI(name, canvas, 0, 0);
        ((RectTransform)go.transform).rect = canvas.rect;
        go.SetActive(active);
        return go;
    }

    static GameObject Point(string name, Transform parent, float x, float y)
    {
        // A plain GameObject with no RectTransform, used for corners and start points.
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static Transform Border(string name, Transform parent, float x, float y) { return UI(name, parent, x, y).transform; }

    static Button Button(string name, Transform parent, float x, float y) { return UI(name, parent, x, y).AddComponent<Button>(); }

    static Text Text(string name, Transform parent, float x, float y, string text)
    {
        Text t = UI(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Text Localized(string name, Transform parent, float x, float y, string id)
    {
        Text t = Text(name, parent, x, y, "");
        MyLocalization localization = t.gameObject.AddComponent<MyLocalization>();
        // The id is the only per-label setting, and the text starts empty.
        localization.m_id = id;
        localization.m_text = t;
        return t;
    }

    static Image Image(string name, Transform parent, float x, float y, Sprite sprite)
    {
        Image image = UI(name, parent, x, y).AddComponent<Image>();
        // The sprite may be null, as with level_pic, finish_pic, teach_target and the level item's
        // bg and icon.
        image.sprite = sprite;
        return image;
    }
}
