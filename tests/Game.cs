/*
 * Resets the game's process-wide state and builds the scene so each test starts as a fresh launch,
 * then offers helpers that drive it by text commands, find objects by name and perform matches.
 * Start must run before anything else. It clears static Unity references and singleton caches and
 * resets the analytics, Facebook and ad services. It then sets culture and a prefs file, seeds
 * Random, builds the scene and runs one frame. OpenLevel, Pair and Match depend on that scene and
 * on the current level controller.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as a fresh process would (the scripts keep static state) on the example's
/// scene, and drives it with the example's commands.
/// </summary>
public static class Game
{
    /// <summary>
    /// Path of the saved-data file; it is kept across Start calls so keepPrefs can reopen the same
    /// saved data.
    /// </summary>
    public static string PrefsFile;

    /// <summary>A new device: empty saved data, unless <paramref name="keepPrefs"/>.</summary>
    public static void Start(string culture = "en-US", bool keepPrefs = false, int seed = 1)
    {
        foreach (Type type in typeof(UI_Common).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Each writable static Unity object reference is nulled so one test's objects do
                // not carry into the next; readonly and const fields are skipped because they
                // cannot be set.
                if (!f.IsInitOnly && !f.IsLiteral && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
            }
        }
        foreach (object singleton in new object[] { AudioManager.Instance, PropertyManager.Instance })
        {
            foreach (FieldInfo f in singleton.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                // These two singletons outlive Start, so their cached Unity objects are dropped
                // and their dictionaries emptied.
                if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(singleton, null);
                else if (f.GetValue(singleton) is IDictionary d) d.Clear();
            }
        }
        ObjectPoolManager.Instance.PoolHash.Clear();
        PlayerAccountDB.SetEnterGame(0);
        Umeng.Analytics.Events.Clear();
        Facebook.Unity.FB.Reset();
        almeza_ad.AdMng.Reset();
        UnityEngine.Advertisements.Advertisement.Reset();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
        if (!keepPrefs)
        {
            // A unique temp path is reserved and its file deleted, so saved data starts empty.
            PrefsFile = Path.GetTempFileName();
            File.Delete(PrefsFile);
        }
        PlayerPrefs.FilePath = PrefsFile;
        UnityEngine.Random.InitState(seed);
        GameScene.Build();
        // The log is cleared after building, so Logged sees only messages from the first frame
        // onward.
        Debug.History.Clear();
        GameScene.Frame();
    }

    public static void Run(params string[] commands)
    {
        // GameScene.Run returns null on success; any other value fails the test.
        foreach (string command in commands) Assert.Null(GameScene.Run(command));
    }

    public static bool Logged(string text) { return Debug.History.Any(l => l.Contains(text)); }

    public static GameObject Find(string name) { return Engine.Find(name); }

    public static T Find<T>(string name) { return Engine.Find(name).GetComponent<T>(); }

    public static PlayCtrl Level { get { return UI_ControllerGame.Instence.att_currentGameCtrlObj.GetComponent<PlayCtrl>(); } }

    /// <summary>Starts a level through level select, after the earlier ones are marked passed.</summary>
    public static void OpenLevel(int theme, int level)
    {
        PlayerAccountDB.SetPlayGameType(theme);
        // Marking level - 1 as passed unlocks the requested cell. For the fruit theme every one of
        // the 15 animal scores is set to 3, 45 stars, so the theme is open.
        if (theme == 1) PlayerAccountDB.SetAnimalMaxFinishLevel(level - 1);
        else
        {
            PlayerAccountDB.SetFruitMaxFinishLevel(level - 1);
            PlayerPrefs.SetString(AnimalsLevelCurrentScoreDB.AnimalLevelScoreKey, string.Concat(Enumerable.Repeat("3,", 15)));
        }
        Run("tap themes", "wait 0.1", "tap cell_" + theme, "wait 0.1", "tap cell_" + level, "wait 0.5");
    }

    /// <summary>The picture on the board and the outline that matches it.</summary>
    public static (ItemScript picture, ItemScript outline) Pair()
    {
        PlayCtrl level = Level;
        // Takes the first visible unfinished picture whose sprite id has an outline on the board;
        // First throws if there is none.
        ItemScript picture = level.m_pictureItemList.First(p => p.gameObject.activeSelf && p.e_ItemState == E_itemState.e_unFinish && level.m_targetItemList.Any(t => t.m_spriteId == p.m_spriteId));
        return (picture, level.m_targetItemList.First(t => t.m_spriteId == picture.m_spriteId));
    }

    public static void Drag(Transform from, Vector3 to) { GameScene.Drag(from.position, to); }

    /// <summary>Drags a picture onto its outline and lets the board refill.</summary>
    public static ItemScript Match()
    {
        (ItemScript picture, ItemScript outline) = Pair();
        Drag(picture.transform, outline.transform.position);
        // One second covers the drop and the board refill.
        Run("wait 1");
        return picture;
    }
}
