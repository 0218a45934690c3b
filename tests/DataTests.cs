/*
 * Exercises the data layer outside play: resource loading by path, type, text and coroutine, JSON
 * reading of level rows, the level table checked against each level prefab, the static JSON and
 * formatting helpers, the static counters and the object pool. Tests that need the scene, the
 * loaded tables or the pools call Game.Start first, so each begins from reset process state. The
 * row, helper and counter tests build their inputs directly and need no scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void ResourcesLoadByNameTypeTextAndAsync()
    {
        Game.Start();
        ResourceManager resources = ResourceManager.Instance;
        Assert.True(resources.LoadGameObject("Audio/click") is GameObject);
        // Loading an existing path as the wrong type yields null and writes a failure line to the
        // log, which the next assertion finds in Debug.History.
        Assert.Null(resources.LoadObject("Audio/click", typeof(TextAsset)));
        Assert.True(Game.Logged("failed to load: Audio/click"));
        Assert.Equal(EnumProgressState.e_Done, resources.PrepareSystem(null).CurrentState);

        using (StreamReader reader = resources.LoadText("GameData/LOCALIZATION_DATA"))
        {
            // The localization table's Property array holds 34 entries, so this count is tied to
            // the shipped data file.
            Assert.Equal(34, (int)JsonMapper.ToObject(reader.ReadToEnd())["Property"].Count);
        }

        GameUIDataTable table = null;
        // The async load finishes only when a frame runs the coroutine, so table is still null
        // until Engine.Frame. AdLauncher's object merely hosts the coroutine.
        Game.Find<AdLauncher>("AdLauncher").StartCoroutine(resources.LoadAssetAsync<GameUIDataTable>("GameUIDataTable", t => table = t));
        Assert.Null(table);
        Engine.Frame();
        Assert.Equal(2, table.SeriesInfoList.Count);
        resources.UnloadAsset(table);
        resources.UnLoad();
        // After UnLoad, GetFiles for GameData gives null.
        Assert.Null(resources.GetFiles("GameData"));
    }

    [Fact]
    public void LevelRowsAreReadFromJson()
    {
        Level_DataPro row = new Level_DataPro();
        row.Deserialize(JsonMapper.ToObject(@"{""Level_Theme"": ""Fruit"", ""Level_Id"": 4, ""Element_Type"": [[1, 3]],
            ""Element_DataList"": [[3, 2.5]], ""Picture_FinishNum"": 5, ""Picture_IdList"": [[4, 9]], ""Sketch_IdList"": [[9, 17, 4]],
            ""MoveSpeed"": 0.5, ""Level_Time"": 60, ""Level_PictureId"": 4, ""Level_Describe"": """"}"));
        // Theme and id join into the same key that PropertyManager rows are looked up by, here
        // Fruit4.
        Assert.Equal("Fruit4", row.att_level_theme + row.att_level_Id);
        // Nested arrays are flattened: [[1, 3]] becomes the int list 1, 3 and [[3, 2.5]] the float
        // list 3, 2.5.
        Assert.Equal(new[] { 1, 3 }, row.att_element_Type);
        Assert.Equal(new[] { 3f, 2.5f }, row.att_element_DataList);
        Assert.Equal(new[] { 9, 17, 4 }, row.att_sketch_IdList);
        Assert.Equal((5, 0.5f, 60f), (row.att_picture_FinishNum, row.att_moveSpeed, row.att_level_time));
        // An empty Level_Describe string is read back as null.
        Assert.Null(row.att_level_Describe);

        JsonWriter writer = new JsonWriter();
        // Serialize writes no fields for either row type, so the writer holds only an empty
        // object.
        Assert.Equal("{}", row.Serialize(writer).ToString());
        Assert.Equal("{}", new LocalizationPro().Serialize(new JsonWriter()).ToString());
    }

    [Fact]
    public void EveryLevelCanBeFinishedUnderItsPrefabsRule()
    {
        Game.Start();
        // Series 1 rows are keyed Animal1 to Animal15 and the other series Fruit1 to Fruit15;
        // level n uses prefab n - 1 of its series.
        foreach (SeriesInfo series in LoadGameConfigDB.Instance.m_GameUIDataTable.SeriesInfoList)
        {
            for (int id = 1; id <= 15; id++)
            {
                Level_DataPro row = PropertyManager.Instance.getLevelDataPros((series.ID == 1 ? "Animal" : "Fruit") + id);
                PlayCtrl prefab = series.m_levelPrefabsList[id - 1].GetComponent<PlayCtrl>();
                int pictures = prefab.m_pictureItemList.Count;
                // Only as many sketch ids as the prefab has outline slots are placed, and only as
                // many picture ids as picture slots. Every placed outline must have its picture
                // placed, e.g. with two outline slots both of the first two sketch ids must be
                // among the placed picture ids.
                List<int> placed = row.att_sketch_IdList.Take(prefab.m_skelechItemList.Count).ToList();
                Assert.Subset(new HashSet<int>(placed), new HashSet<int>(row.att_picture_IdList.Take(pictures)));
                Assert.True(row.att_picture_FinishNum <= row.att_picture_IdList.Count);
                // A prefab has a mover somewhere below it, inactive ones included, exactly when
                // its row gives a positive MoveSpeed.
                Assert.Equal(row.att_moveSpeed > 0, prefab.GetComponentsInChildren<gameControllerMove>(true).Length > 0);
            }
        }
    }

    [Fact]
    public void HelpersWriteAndReadJsonAndFormat()
    {
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        // WriterJsonValue takes the writer by ref and writes a named value into the open object;
        // each value must round-trip through the matching Get...ByJson reader.
        Helper.WriterJsonValue(ref writer, "p", new Vector3(1, 2.5f, -3));
        Helper.WriterJsonValue(ref writer, "n", (string)null);
        Helper.WriterJsonValue(ref writer, "c", new Color(1, 0.5f, 0, 1));
        writer.WriteObjectEnd();
        JsonData read = JsonMapper.ToObject(writer.ToString());
        Assert.Equal(new Vector3(1, 2.5f, -3), Helper.GetVector3ByJson(read["p"]));
        Assert.Null(Helper.GetStringByJson(read["n"]));
        Assert.Equal(new Color(1, 0.5f, 0, 1), Helper.GetColorByJson(read["c"]));

        int[] numbers = { 5, 1, 4, 1, 3 };
        // Quicksort sorts in place over the inclusive range, so the upper bound is Length - 1.
        Helper.Quicksort(numbers, 0, numbers.Length - 1);
        Assert.Equal(new[] { 1, 1, 3, 4, 5 }, numbers);

        UnityEngine.UI.Text text = new GameObject("t").AddComponent<UnityEngine.UI.Text>();
        // 3725.5 seconds is 1 hour, 2 minutes and 5 seconds; the half second is dropped, giving
        // 01:02:05.
        Helper.showTimeFormat(text, 3725.5f);
        Assert.Equal("01:02:05", text.text);
        // Negative time shows as all zeros.
        Helper.showTimeFormat(text, -1);
        Assert.Equal("00:00:00", text.text);
        // At t = 0.5 the quadratic curve is 0.25·p0 + 0.5·p1 + 0.25·p2 = (0 + 0.5 + 0.5, 0.5, 0) =
        // (1, 0.5, 0).
        Assert.Equal(new Vector3(1, 0.5f, 0), Helper.BezierCurve(Vector3.zero, new Vector3(1, 1, 0), new Vector3(2, 0, 0), 0.5f));
    }

    [Fact]
    public void GlobalCountsAndAttributesKeepTheirRules()
    {
        Global.initRecord();
        Global.addCanEatNum();
        Global.addCanEatNum();
        Global.addCanNotEatNum();
        Global.setAllNum();
        Global.eatMonster();
        Global.gridChangeNum(1, 0);
        // Two edible adds, one inedible add, a total, one eat and one grid change leave 1 killed,
        // 0 edible, 1 inedible and 1 in all; the tuple is the result of the whole sequence.
        Assert.Equal((1, 0, 1, 1), (Global.KillNum, Global.CanEatNum, Global.CanNotEatNum, Global.AllNum));

        JALMEDEX.EditorPropertyAttribute attribute = new JALMEDEX.EditorPropertyAttribute("speed", default(JALMEDEX.EnumPropertyType));
        // An attribute given only a name and type defaults to editable with no description.
        Assert.True(attribute.Edit);
        Assert.Null(attribute.Description);
    }

    [Fact]
    public void APoolIsDisposedOnceAndDestroysWhatItHolds()
    {
        Game.Start();
        // GetPool returns the pool already made for a path, so the second capacity, 5, has no
        // effect.
        ObjectPool pool = ObjectPoolManager.Instance.GetPool("Audio/wrong", 2);
        Assert.Same(pool, ObjectPoolManager.Instance.GetPool("Audio/wrong", 5));
        GameObject first = pool.Spawn();
        Assert.True(first.activeSelf);
        pool.Unspawn(first);
        Assert.False(first.activeSelf);
        // Unspawn deactivates an object for reuse; Spawn(false) hands the same one back without
        // activating it.
        Assert.Same(first, pool.Spawn(false));
        pool.Unspawn(first);
        // A pool with capacity 0 still creates an object on demand.
        Assert.False(new ObjectPool("Audio/wrong", 0).Spawn(false).activeSelf);

        // Disposing a pool the manager has already destroyed must not fail. The held object is
        // gone only after a frame, because Unity destroys objects at frame end, and first == null
        // uses Unity's destroyed-object equality.
        ObjectPoolManager.Instance.Destroy();
        pool.Dispose();
        Engine.Frame();
        Assert.True(first == null);
        Assert.Empty(ObjectPoolManager.Instance.PoolHash);
    }
}
