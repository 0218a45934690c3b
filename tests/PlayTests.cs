/*
 * Plays levels through the real scene: drags onto outlines, the timer and its stars, the three
 * board refill rules, moving and flickering outlines, hints paid for by rewarded ads, pause,
 * results, the tutorial, analytics and screen borders. Each test starts a fresh game and usually
 * opens a level through level select with Game.OpenLevel. It then moves time on with wait commands
 * and reads state from the level controller, the game UI and saved scores.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Counts lit stars on the game page's timer.
    /// </summary>
    static int Stars() { return UI_ControllerGame.Instence.m_star_gameLiangLsit.Count(s => s.activeSelf); }

    /// <summary>
    /// True when an active object named Audio/ plus the given name is playing its sound.
    /// </summary>
    static bool Playing(string name) { return Engine.ActiveObjects().Any(go => go.name == "Audio/" + name && go.GetComponent<AudioSource>().isPlaying); }

    [Fact]
    public void ALevelPlaysFromPicturesToResults()
    {
        Game.Start();
        Game.OpenLevel(1, 2);
        PlayCtrl level = Game.Level;
        // Animal level 2 starts with three visible pictures, each drawn with a shadow sprite, and
        // four visible outlines.
        Assert.Equal(3, level.m_pictureItemList.Count(p => p.gameObject.activeInHierarchy && p.m_slfeSpriteRenderer.sprite.name.StartsWith("Animal_shadow_")));
        Assert.Equal(4, level.m_targetItemList.Count(o => o.gameObject.activeInHierarchy));

        ItemScript picture = Game.Pair().picture;
        Vector3 home = picture.transform.position;
        Game.Run("wait 4.5");
        // After 4.5 idle seconds the hint animator plays tishi.
        Assert.Equal("tishi", UI_ControllerGame.Instence.m_hintAnimator.state);

        GameScene.Hold(home, new Vector3(-6, home.y));
        // With the pointer held at x = -6, the picture stops at x = -3.
        Assert.Equal(-3f, picture.transform.position.x, 3);
        Input.SetMouse(false, new Vector3(-6, home.y));
        Engine.Frame();
        // Releasing away from an outline plays the wrong sound, and within a second the picture is
        // back home.
        Assert.True(Playing("wrong"));
        Game.Run("wait 1");
        Assert.Equal(home, picture.transform.position);

        float fill = UI_ControllerGame.Instence.m_timerSlider.fillAmount;
        ItemScript outline = Game.Pair().outline;
        Game.Drag(Game.Pair().picture.transform, outline.transform.position);
        // A correct drop plays praise, and within 0.4 s the timer bar is fuller.
        Assert.True(Playing("praise_1"));
        Game.Run("wait 0.4");
        Assert.True(UI_ControllerGame.Instence.m_timerSlider.fillAmount > fill);
        Game.Run("wait 0.6");
        UI_ControllerGame.Instence.m_hintAnimator.Play("idle");
        Game.Run("wait 4");
        // The idle count starts over after a match, so the hint plays again within four seconds of
        // being reset.
        Assert.Equal("tishi", UI_ControllerGame.Instence.m_hintAnimator.state);

        Game.Match();
        Game.Match();
        Assert.NotNull(Game.Find("over"));
        Assert.Null(Game.Find("game"));
        // Finishing with time left saves 3 stars under level 2 and raises the animal max finished
        // level to 2.
        Assert.Equal(3, AnimalsLevelCurrentScoreDB.Instance.GetDict()[2]);
        Assert.Equal(2, PlayerAccountDB.GetAnimalMaxFinishLevel);

        Game.Run("tap level_select", "wait 0.1");
        Assert.Equal("3 / 45", Game.Find<Text>("theme_stars").text);
        Assert.All(Game.Find<UI_Level_Item>("cell_2").m_starImageList, star => Assert.Equal("star_lit", star.sprite.name));
        // Level 3 unlocks and level 4 stays locked.
        Assert.False(Game.Find<UI_Level_Item>("cell_3").m_levelUnlockBg.activeSelf);
        Assert.True(Game.Find<UI_Level_Item>("cell_4").m_levelUnlockBg.activeSelf);
    }

    [Fact]
    public void StarsFallByQuartersAndOnlyABetterScoreIsSaved()
    {
        Game.Start();
        Game.OpenLevel(1, 2);
        // Stars fall one at a time as the timer runs: 3 at 9 s, 2 by 11 s, 1 by 21 s and 0 by 31
        // s, by which time the bar is red.
        Assert.Equal(3, Stars());
        Game.Run("wait 9");
        Assert.Equal(3, Stars());
        Game.Run("wait 2");
        Assert.Equal(2, Stars());
        Game.Run("wait 10");
        Assert.Equal(1, Stars());
        Game.Run("wait 10");
        Assert.Equal(0, Stars());
        Assert.Equal(new Color(0.9f, 0.2f, 0.2f), UI_ControllerGame.Instence.m_timerSlider.color);

        // A zero-star finish saves 0 and shows message id 7 with m_liHuaObj hidden.
        UI_ControllerGame.Instence.OverGame(0);
        Game.Run("wait 0.1");
        Assert.Equal(0, AnimalsLevelCurrentScoreDB.Instance.GetDict()[2]);
        Assert.Equal("7", Game.Find<MyLocalization>("describe").m_id);
        Assert.False(Game.Find<UI_Over>("over").m_liHuaObj.activeSelf);

        // A retry ended after 11 s gives two stars: the saved score rises to 2 and the message id
        // becomes 8.
        Game.Run("tap retry", "wait 0.5", "wait 11");
        UI_ControllerGame.Instence.OverGame(0);
        Game.Run("wait 0.1");
        Assert.Equal(2, AnimalsLevelCurrentScoreDB.Instance.GetDict()[2]);
        Assert.Equal("8", Game.Find<MyLocalization>("describe").m_id);

        // A later finish after 25 s leaves the saved 2 in place, since only a better score is
        // stored.
        Game.Run("tap retry", "wait 0.5", "wait 25");
        UI_ControllerGame.Instence.OverGame(0);
        Game.Run("wait 0.1");
        Assert.Equal(2, AnimalsLevelCurrentScoreDB.Instance.GetDict()[2]);
    }

    [Fact]
    public void RuleOneRefillsTheWholeBoardAfterARound()
    {
        Game.Start();
        Game.OpenLevel(1, 5);
        // Rule one: a match leaves two pictures; after the third match of the round the board
        // refills to three pictures and four outlines, bringing in outline 17.
        Game.Match();
        Assert.Equal(2, Game.Level.m_pictureItemList.Count(p => p.gameObject.activeSelf));
        Game.Match();
        Game.Match();
        Assert.Equal(3, Game.Level.m_pictureItemList.Count(p => p.gameObject.activeSelf));
        Assert.Equal(4, Game.Level.m_targetItemList.Count);
        Assert.Contains(Game.Level.m_targetItemList, o => o.m_spriteId == 17);
    }

    [Fact]
    public void RuleTwoBringsOnePictureAndNoOutlines()
    {
        Game.Start();
        Game.OpenLevel(1, 3);
        // Rule two: the matched picture returns as a new unfinished picture, three pictures stay
        // visible and five outlines remain.
        ItemScript matched = Game.Match();
        Assert.True(matched.gameObject.activeSelf);
        Assert.Equal(E_itemState.e_unFinish, matched.e_ItemState);
        Assert.Equal(3, Game.Level.m_pictureItemList.Count(p => p.gameObject.activeSelf));
        Assert.Equal(5, Game.Level.m_targetItemList.Count);
    }

    [Fact]
    public void RuleThreeSwapsTheExtraOutline()
    {
        Game.Start();
        Game.OpenLevel(1, 4);
        // Rule three: the one outline id above 15 starts as 16 and becomes 17 after a match, with
        // board size unchanged; five matches in all finish the level.
        Assert.Equal(new[] { 16 }, Game.Level.m_targetItemList.Where(o => o.m_spriteId > 15).Select(o => o.m_spriteId));
        Game.Match();
        Assert.Equal(new[] { 17 }, Game.Level.m_targetItemList.Where(o => o.m_spriteId > 15).Select(o => o.m_spriteId));
        Assert.Equal(4, Game.Level.m_targetItemList.Count);
        Assert.Equal(3, Game.Level.m_pictureItemList.Count(p => p.gameObject.activeSelf));
        Game.Match();
        Game.Match();
        Game.Match();
        Game.Match();
        Assert.NotNull(Game.Find("over"));

        Game.Start();
        Level_DataPro row = PropertyManager.Instance.getLevelDataPros("Animal4");
        // The row is fetched after Start reloads the table and before the level opens, so these
        // edits reshape level 4: picture 16 becomes 2 and the outline order is replaced. Three
        // matches then leave four outlines, and two more finish it.
        row.att_picture_IdList.Remove(16);
        row.att_picture_IdList.Add(2);
        row.att_sketch_IdList.Clear();
        row.att_sketch_IdList.AddRange(new[] { 7, 17, 5, 18, 3, 9, 2, 11, 12 });
        Game.OpenLevel(1, 4);
        for (int i = 0; i < 3; i++) Game.Match();
        Assert.Equal(4, Game.Level.m_targetItemList.Count);
        Game.Match();
        Game.Match();
        Assert.NotNull(Game.Find("over"));
    }

    [Fact]
    public void MovingRowsTurnBackOrLoop()
    {
        Game.Start();
        Game.OpenLevel(1, 7);
        // Row 1 of level 7 rises above y = 1 within 3 s and is lower 3 s later, so it turns back.
        Transform row = Game.Find("row_1").transform;
        Game.Run("wait 3");
        float high = row.position.y;
        Assert.True(high > 1);
        Game.Run("wait 3");
        Assert.True(row.position.y < high);

        Game.Start();
        Game.OpenLevel(1, 10);
        Transform top = Game.Level.m_skelechItemList[0].transform;
        Game.Run("wait 4.5");
        // On level 10 the first outline loops; after 4.5 s it is near y = -4.4, compared after
        // rounding to a whole number, while x stays -2.
        Assert.Equal(-4.4f, top.position.y, 0);
        Assert.Equal(-2f, top.position.x, 3);
    }

    [Fact]
    public void OutlinesFlickerAndTurnOrReshuffle()
    {
        Game.Start();
        Game.OpenLevel(1, 8);
        ItemScript outline = Game.Level.m_targetItemList[0];
        Game.Run("wait 3.2");
        // Level 8 outlines are hidden by 3.2 s and back two seconds later at a non-zero angle.
        Assert.False(outline.gameObject.activeSelf);
        Game.Run("wait 2");
        Assert.True(outline.gameObject.activeSelf);
        Assert.NotEqual(0f, outline.transform.eulerAngles.z);

        Game.Start();
        Game.OpenLevel(1, 6);
        // On level 6 a match reshuffles the remaining outlines: the same ids stay but their order
        // changes. The order check relies on Random being seeded to 1 in Start.
        var before = Game.Level.m_skelechItemList.Select(o => o.m_spriteId).ToArray();
        int matched = Game.Pair().picture.m_spriteId;
        Game.Match();
        var after = Game.Level.m_skelechItemList.Where(o => o.gameObject.activeSelf).Select(o => o.m_spriteId).ToArray();
        Assert.Equal(before.Where(id => id != matched).OrderBy(id => id), after.OrderBy(id => id));
        Assert.NotEqual(before.Where(id => id != matched), Game.Level.m_skelechItemList.Where(o => o.gameObject.activeSelf).Select(o => o.m_spriteId));
    }

    [Fact]
    public void HintPlaysTheRewardedAdThenFlashesAPair()
    {
        Game.Start();
        Game.OpenLevel(1, 2);
        Game.Run("tap hint");
        // A hint with network plays the rewarded ad, then flashes exactly one picture and its
        // outline, slows movement and keeps play running.
        ItemScript picture = Game.Level.m_pictureItemList.Single(p => p.GetComponent<Animator>().state == "HintFlash");
        Assert.Equal("HintFlash", Game.Level.m_targetItemList.Single(o => o.m_spriteId == picture.m_spriteId).GetComponent<Animator>().state);
        Assert.True(Game.Level.m_isSlowMoveSpeed);
        Assert.True(UI_ControllerGame.Instence.att_isStartPlayGame);

        // By 2.5 s the slow-down has ended; offline, the hint only logs a message and play
        // continues.
        Game.Run("offline", "wait 2.5", "tap hint");
        Assert.True(Game.Logged("没有网络"));
        Assert.False(Game.Level.m_isSlowMoveSpeed);
        Assert.True(UI_ControllerGame.Instence.att_isStartPlayGame);
    }

    [Fact]
    public void AdResultsMapToWhatTheGameIsTold()
    {
        Game.Start();
        EAdFinishState got = EAdFinishState.e_notads;
        DlgPlayAdsResult keep = state => got = state;
        // NextResult sets how shown ads end. Skipped reaches the callback as skip for the
        // unskippable call but as complete for the skippable one; Failed maps to problem, an
        // unready rewardedVideo to notads and no network to notnetwork.
        UnityEngine.Advertisements.Advertisement.NextResult = UnityEngine.Advertisements.ShowResult.Skipped;
        AdLauncher.Instence.playAdsCanNotStop(keep);
        Assert.Equal(EAdFinishState.e_skip, got);
        AdLauncher.Instence.playAdsCanStop(keep);
        Assert.Equal(EAdFinishState.e_complete, got);
        UnityEngine.Advertisements.Advertisement.NextResult = UnityEngine.Advertisements.ShowResult.Failed;
        AdLauncher.Instence.playAdsCanNotStop(keep);
        Assert.Equal(EAdFinishState.e_problem, got);
        UnityEngine.Advertisements.Advertisement.SetReady("rewardedVideo", false);
        AdLauncher.Instence.playAdsCanNotStop(keep);
        Assert.Equal(EAdFinishState.e_notads, got);
        Game.Run("offline");
        AdLauncher.Instence.playAdsCanStop(keep);
        Assert.Equal(EAdFinishState.e_notnetwork, got);
    }

    [Fact]
    public void PauseContinuesRetriesOrLeaves()
    {
        Game.Start();
        Game.OpenLevel(1, 2);
        // While paused the timer holds still and a drag onto an outline counts nothing.
        Game.Run("wait 2", "tap pause");
        float fill = UI_ControllerGame.Instence.m_timerSlider.fillAmount;
        Game.Run("wait 2");
        Assert.Equal(fill, UI_ControllerGame.Instence.m_timerSlider.fillAmount);
        Game.Drag(Game.Pair().picture.transform, Game.Pair().outline.transform.position);
        Assert.Equal(0, Game.Level.m_currentFinishNum);

        Game.Run("tap continue", "wait 1");
        Assert.Null(Game.Find("stop"));
        // Continue closes the pause page and the timer runs again.
        Assert.True(UI_ControllerGame.Instence.m_timerSlider.fillAmount < fill);

        PlayCtrl first = Game.Level;
        Game.Run("tap pause", "tap retry", "wait 0.1");
        // Retry destroys the old level controller and starts a fresh, fuller timer.
        Assert.True(first == null);
        Assert.True(UI_ControllerGame.Instence.m_timerSlider.fillAmount > fill);

        Game.Run("tap pause", "tap levels", "wait 0.1");
        Assert.NotNull(Game.Find("level"));
        Assert.Null(Game.Find("game"));

        Game.Run("tap cell_1", "wait 0.1", "tap pause", "tap menu", "wait 0.1");
        Assert.NotNull(Game.Find("main"));
    }

    [Fact]
    public void ResultsLightStarsAndGoOnToTheNextLevel()
    {
        Game.Start();
        Game.OpenLevel(1, 2);
        for (int i = 0; i < 3; i++) Game.Match();
        UI_Over over = Game.Find<UI_Over>("over");
        // Three matches on level 2 finish with three stars, shown with the dog text, the level
        // picture and the English finish image.
        Assert.Equal("Perfect! You matched the dog!", over.m_describeText.text);
        Assert.Equal("Animal_level_2_3star", over.m_levelPicImage.sprite.name);
        Assert.Equal("finish_3_en", over.m_finishPicture.sprite.name);
        while (!over.m_star_LiangLsit[0].activeSelf) Engine.Frame();
        Assert.False(over.m_star_LiangLsit[1].activeSelf);
        Assert.True(Playing("star_1"));
        Game.Run("wait 0.4");
        Assert.True(over.m_star_LiangLsit[2].activeSelf);
        Assert.True(Playing("star_3"));

        Game.Run("tap next", "wait 0.1");
        // Next opens level 3 of the same theme.
        Assert.Equal("Animal World_3", UI_ControllerGame.Instence.m_currentLevelText.text);

        Game.Start(keepPrefs: true);
        // Animal level 15, even with zero stars, offers next, which moves on to fruit level 1.
        Game.OpenLevel(1, 15);
        UI_ControllerGame.Instence.OverGame(0);
        Game.Run("wait 0.1", "tap next", "wait 0.1");
        Assert.Equal((2, 1), (PlayerAccountDB.GetPlayGameType, PlayerAccountDB.CurrentLevel));
        Assert.Equal("Fruit Kingdom_1", UI_ControllerGame.Instence.m_currentLevelText.text);

        Game.Start(keepPrefs: true);
        Game.OpenLevel(2, 15);
        UI_ControllerGame.Instence.OverGame(0);
        Game.Run("wait 0.1");
        // After the last fruit level there is no next button; retry replays level 15, and close
        // plays the results page's closing animation.
        Assert.Null(Game.Find("next"));
        Game.Run("tap retry", "wait 0.1");
        Assert.Equal("Fruit Kingdom_15", UI_ControllerGame.Instence.m_currentLevelText.text);
        UI_ControllerGame.Instence.OverGame(0);
        Game.Run("wait 0.1", "tap close", "wait 0.6");
        Assert.Null(Game.Find("over"));
        Assert.Equal("over-", UI_ControllerGame.Instence.m_uI_Over.m_overAnimator.state);
    }

    [Fact]
    public void TutorialStepsFinishTheFirstLevel()
    {
        Game.Start();
        Game.Run("tap play", "wait 0.5");
        // The very first play opens the tutorial: the finger shows and play has not started.
        Assert.Equal(ETeachingState.e_finger, Teaching.Instance.att_state);
        Assert.NotNull(Game.Find("finger"));
        Assert.False(UI_ControllerGame.Instence.att_isStartPlayGame);

        // The first match moves the tutorial to the mask; 1.1 s later an arrow shows and there are
        // no results yet.
        Game.Drag(Game.Pair().picture.transform, Game.Pair().outline.transform.position);
        Assert.Equal(ETeachingState.e_mask, Teaching.Instance.att_state);
        Assert.Null(Game.Find("finger"));
        Assert.NotNull(Game.Find("mask"));
        Game.Run("wait 1.1");
        Assert.Equal(ETeachingState.e_arrow, Teaching.Instance.att_state);
        Assert.NotNull(Game.Find("arrow"));
        Assert.Null(Game.Find("over"));

        // Tapping the mask ends the tutorial, shows results and records level 1 as passed.
        Game.Run("tap mask", "wait 0.1");
        Assert.Equal(ETeachingState.e_end, Teaching.Instance.att_state);
        Assert.NotNull(Game.Find("over"));
        Assert.Equal(1, PlayerAccountDB.GetAnimalMaxFinishLevel);
    }

    [Fact]
    public void LevelsAndClicksAreCountedAndOneTimeEventsSentOnce()
    {
        Game.Start();
        Game.OpenLevel(1, 2);
        Game.Run("tap pause", "tap retry", "wait 0.1");
        UI_ControllerGame.Instence.OverGame(0);
        Game.Run("wait 0.1");
        var events = Umeng.Analytics.Events.Select(e => e.kind + " " + e.name).ToList();
        // Analytics on a first launch, in order: launch, session start, main, first play and level
        // start, then the retry click, the restarted level and its finish.
        Assert.Equal(new[] { "Event Event_LaunchGame", "Start ", "Event Event_EnterMain", "Event Event_StartGame", "StartLevel Animal_Level_2",
            "Event Event_ClickAgain", "StartLevel Animal_Level_2", "FinishLevel Animal_Level_2" }, events);

        Game.Start(keepPrefs: true);
        Game.OpenLevel(1, 2);
        // Launch and first-play events are sent once: with saved data kept, a second start and
        // play sends neither.
        Assert.DoesNotContain(Umeng.Analytics.Events, e => e.name == "Event_LaunchGame" || e.name == "Event_StartGame");
    }

    [Fact]
    public void BordersStandAtTheCornersAndTheAnchoredSpriteKeepsItsDistance()
    {
        Game.Start();
        Game.OpenLevel(1, 2);
        // Borders sit at the screen edges x = ±3.6 and y = ±6.4, and the anchored leaf at (-3.2,
        // -5.8), each within 1e-4.
        Vector3[] expected = { new Vector3(-3.6f, 0), new Vector3(3.6f, 0), new Vector3(0, 6.4f), new Vector3(0, -6.4f), new Vector3(-3.2f, -5.8f) };
        Transform[] actual = { UI_ControllerGame.Instence.m_leftTran, UI_ControllerGame.Instence.m_rightTran, UI_ControllerGame.Instence.m_topTran, UI_ControllerGame.Instence.m_bottomTran, Game.Find("anchor_leaf").transform };
        Assert.All(expected.Zip(actual), p => Assert.True(Vector3.Distance(p.First, p.Second.position) < 1e-4));
    }
}
