/*
 * Drives the menus end to end: saved sound settings and the level table at launch, language
 * choice, main menu, settings and their saving, theme and level locks, ad fetching and retry,
 * sharing, effect pooling and a spring motion. Each test starts a fresh game. Passing keepPrefs to
 * a second Start carries saved data over, to check it is read back on launch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LaunchReadsSoundSettingsAndLoadsLevelTable()
    {
        Game.Start();
        PlayerAccountDB.SetSettingMusic(0);
        // The second start keeps the prefs file, so music saved as 0 comes back muted while
        // effects stay on.
        Game.Start(keepPrefs: true);

        Assert.True(AudioManager.Instance.MuteOfMusic);
        Assert.False(AudioManager.Instance.MuteOfAudioEffect);
        // Thirty rows, fifteen for each theme.
        Assert.Equal(30, PropertyManager.Instance.getLevelDataPros().Count);
        Assert.Equal(1, PropertyManager.Instance.getLevelDataPros("Animal1").att_picture_FinishNum);
    }

    [Fact]
    public void LanguageFollowsTheSystemAndTheButtons()
    {
        Game.Start("zh-CN");
        // With a Chinese system culture and no saved choice, the menu shows Chinese text and the
        // Chinese title.
        Assert.Equal("开始", Game.Find<Text>("play_text").text);
        Assert.Equal("title_cn", Game.Find<Image>("title").overrideSprite.name);

        Game.Run("tap english");
        Assert.Equal("Play", Game.Find<Text>("play_text").text);
        Assert.Equal("title_en", Game.Find<Image>("title").overrideSprite.name);

        // The choice made with the button is saved and wins over the system culture on the next
        // launch.
        Game.Start("zh-CN", keepPrefs: true);
        Assert.Equal("Play", Game.Find<Text>("play_text").text);
    }

    [Fact]
    public void MainMenuOpensThemesTogglesSettingsAndChangesItsEmoji()
    {
        Game.Start();
        Animator settings = Game.Find<Animator>("settings_menu");
        Game.Run("tap settings");
        // Each tap toggles the settings animator between its open and closed states.
        Assert.Equal("set_btn+", settings.state);
        Game.Run("tap settings");
        Assert.Equal("set_btn-", settings.state);

        Transform emoji = Game.Find("emoji_anchor").transform;
        Assert.Equal("menu_emoji_0(Clone)", emoji.GetChild(0).name);
        // After a minute the emoji anchor holds at least one emoji other than the first.
        Game.Run("wait 60");
        Assert.Contains(emoji.GetComponentsInChildren<Transform>().Skip(1), t => t.name != "menu_emoji_0(Clone)");

        Game.Run("tap themes", "wait 0.1");
        Assert.NotNull(Game.Find("theme"));
        Assert.Null(Game.Find("main"));
    }

    [Fact]
    public void SettingsAreSavedAndApplied()
    {
        Game.Start();
        AudioSource music = Game.Find<AudioSource>("Audio/bgm");
        Assert.True(music.isPlaying);

        Game.Run("tap music_off", "tap sound_off");
        Assert.Equal(0, PlayerPrefs.GetInt("SettingMusic", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("SettingSound", 1));
        Assert.True(music.mute);
        // Muting effects also reaches click sounds spawned later, such as the one this settings
        // tap plays.
        Game.Run("tap settings");
        Assert.True(Game.Find<AudioSource>("Audio/click").mute);

        Game.Run("tap music_on", "tap sound_on", "tap rate", "tap share", "tap no_ads");
        Assert.False(music.mute);
        Assert.False(Game.Find<AudioSource>("Audio/click").mute);
        Assert.True(Game.Logged("[Store] rating prompt requested"));
        Assert.True(Game.Logged("ShareLink success!"));
        // Rate, share and remove-ads each leave their own line in the log.
        Assert.True(Game.Logged("购买去广告"));

        // Pausing and resuming the app each write their own log line.
        Game.Run("pause", "resume", "pause");
        Assert.True(Game.Logged("出 +广告"));
        Assert.True(Game.Logged("进+广告"));

        // F7 wipes saved data: SettingMusic reads 1 again and the launch-event key is absent.
        Game.Run("key F7");
        Assert.Equal(1, PlayerPrefs.GetInt("SettingMusic", 1));
        Assert.Equal(-1, PlayerPrefs.GetInt("Event_LaunchGame", -1));

        // With the voice controller cleared, the music setting is still saved.
        VoiceContorller.Instence = null;
        Game.Run("tap music_off");
        Assert.Equal(0, PlayerPrefs.GetInt("SettingMusic", 1));
    }

    [Fact]
    public void ThemeSelectOnANewDevice()
    {
        Game.Start();
        Game.Run("tap themes", "wait 0.1");
        // Stars across both themes: 30 levels at 3 each.
        Assert.Equal("0 / 90", Game.Find<Text>("all_stars").text);
        UI_Theme_Item fruit = Game.Find<UI_Theme_Item>("cell_2");
        Assert.Equal("Fruit Kingdom", fruit.m_theme_levelText.text);
        // The grey overlay marks the fruit theme locked on a new device; tapping it only plays the
        // cell's animation.
        Assert.True(fruit.m_theme_bg_hui.activeSelf);

        Game.Run("tap cell_2", "wait 0.1");
        Assert.Equal("theme_item", fruit.GetComponent<Animator>().state);
        Assert.Null(Game.Find("level"));

        Game.Run("tap theme_lock");
        Assert.True(Game.Logged("主题未解锁"));

        Game.Run("tap cell_1", "wait 0.1");
        Assert.NotNull(Game.Find("level"));
        // Each back waits out its page's closing animation before the next tap.
        Game.Run("tap back", "wait 0.3", "tap back", "wait 0.1");
        Assert.NotNull(Game.Find("main"));
    }

    [Fact]
    public void ThemesOpenAtThirtyStars()
    {
        Game.Start();
        // Nine threes and a two make 29 stars, one short of the 30 that open the fruit theme; ten
        // threes make exactly 30.
        PlayerPrefs.SetString(AnimalsLevelCurrentScoreDB.AnimalLevelScoreKey, "3,3,3,3,3,3,3,3,3,2,");
        Game.Run("tap themes", "wait 0.1");
        Assert.True(Game.Find<UI_Theme_Item>("cell_2").m_theme_bg_hui.activeSelf);

        Game.Start();
        PlayerPrefs.SetString(AnimalsLevelCurrentScoreDB.AnimalLevelScoreKey, "3,3,3,3,3,3,3,3,3,3,");
        Game.Run("tap themes", "wait 0.1");
        Assert.Equal("30 / 90", Game.Find<Text>("all_stars").text);
        Game.Run("tap cell_2", "wait 0.1");
        Assert.Equal(2, PlayerAccountDB.GetPlayGameType);
        Assert.Equal("Fruit_level_1_1star", Game.Find<UI_Level_Item>("cell_1").m_iconImage.sprite.name);
    }

    [Fact]
    public void LevelSelectOnANewDevice()
    {
        Game.Start();
        Game.Run("tap themes", "wait 0.1", "tap cell_1", "wait 0.1");
        Assert.Equal("0 / 45", Game.Find<Text>("theme_stars").text);
        Assert.False(Game.Find<UI_Level_Item>("cell_1").m_levelUnlockBg.activeSelf);
        // Only level 1 is open on a new device; cells 2 to 15 show the lock.
        Assert.All(Enumerable.Range(2, 14), i => Assert.True(Game.Find<UI_Level_Item>("cell_" + i).m_levelUnlockBg.activeSelf));

        Game.Run("tap cell_2", "wait 0.1");
        Assert.True(Game.Logged("关卡未解锁"));
        Assert.Null(Game.Find("game"));

        Game.Run("tap back", "wait 0.3");
        Assert.NotNull(Game.Find("theme"));
    }

    [Fact]
    public void AdsAreFetchedAtStartAndAgainAfterAFailure()
    {
        Game.Start();
        // Both the interstitial and the rewarded ad are fetched during start-up.
        Assert.True(Game.Logged("U3D 插屏广告，获取成功"));
        Assert.True(Game.Logged("U3D 激励广告，获取成功"));

        Debug.History.Clear();
        // The offline fetch fails; once back online the retry succeeds after more than 9.5 and at
        // most 10.1 seconds.
        Game.Run("offline", "tap ads_interstitial");
        Assert.True(Game.Logged("U3D 插屏广告，获取失败"));
        Game.Run("online", "wait 9.5");
        Assert.False(Game.Logged("U3D 插屏广告，获取成功"));
        Game.Run("wait 0.6");
        Assert.True(Game.Logged("U3D 插屏广告，获取成功"));

        EAdFinishState result = EAdFinishState.e_problem;
        // With a ready ad and network, the skippable call reports complete.
        AdLauncher.Instence.playAdsCanStop(state => result = state);
        Assert.Equal(EAdFinishState.e_complete, result);
    }

    [Fact]
    public void ShareInitialisesFacebookAndLinksByLanguage()
    {
        Game.Start();
        // Facebook is initialised and activated during start-up.
        Assert.True(Facebook.Unity.FB.IsInitialized);
        Assert.True(Facebook.Unity.FB.Activated);

        Game.Run("tap chinese", "tap share");
        // With Chinese chosen, sharing uses the _cn image, and the last analytics event is still
        // the one for entering main.
        Assert.True(Game.Logged("_cn.jpg"));
        Assert.Equal(("Event", "Event_EnterMain", (string)null), Umeng.Analytics.Events.Last());
    }

    [Fact]
    public void EffectsArePooledUpToTheirCapAndReturnedWhenFinished()
    {
        Game.Start();
        Game.Run("tap settings", "tap settings", "tap settings", "tap settings");
        GameObject[] clicks = Engine.ActiveObjects().Where(go => go.name == "Audio/click").ToArray();
        // Four taps leave three live clicks: the click effect is capped at three instances.
        Assert.Equal(3, clicks.Length);
        Game.Run("wait 1");
        // A second is enough for each click to finish and go back to the pool.
        Assert.DoesNotContain(Engine.ActiveObjects(), go => go.name == "Audio/click");

        Game.Run("tap settings");
        // The next click reuses one of the pooled instances.
        Assert.Contains(Engine.ActiveObjects().Single(go => go.name == "Audio/click"), clicks);
    }

    [Fact]
    public void SpringMotionSettlesOnItsTarget()
    {
        Game.Start();
        Transform ball = Game.Find("motion_ball").transform;
        Game.Run("tap motion_test", "wait 0.3");
        // Partway through, the ball has left x = -2 but is not yet at x = 2.
        Assert.True(ball.position.x > -2 && ball.position.x != 2);
        Game.Run("wait 3");
        // Three seconds later it rests exactly on (2, -3, 0).
        Assert.Equal(new Vector3(2, -3, 0), ball.position);
    }
}
