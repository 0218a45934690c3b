/*
 * Checks that star scores and the highest finished fruit level survive a restart that keeps stored
 * prefs, and that score strings map to levels by position, with unreadable or absent entries
 * reading as 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedProgressTests
{
    [Fact]
    public void ProgressSurvivesARestart()
    {
        Game.Start();
        Dictionary<int, int> scores = AnimalsLevelCurrentScoreDB.Instance.GetDict();
        scores[4] = 2;
        AnimalsLevelCurrentScoreDB.Instance.SaveStarCount(scores);
        PlayerAccountDB.SetFruitMaxFinishLevel(3);

        // Restarting with keepPrefs makes the asserts below read what was stored before the
        // restart.
        Game.Start(keepPrefs: true);

        Assert.Equal(2, AnimalsLevelCurrentScoreDB.Instance.GetDict()[4]);
        Assert.Equal(0, AnimalsLevelCurrentScoreDB.Instance.GetDict()[5]);
        Assert.Equal(3, PlayerAccountDB.GetFruitMaxFinishLevel);
    }

    [Fact]
    public void ScoreStringsReadBackByPosition()
    {
        Game.Start();
        Assert.Equal("3,0,2,", AnimalsLevelCurrentScoreDB.Instance.GetTxtByDict(new Dictionary<int, int> { { 1, 3 }, { 2, 0 }, { 3, 2 } }));
        // The unparseable "x" sits in position two, so level 2 reads back as 0.
        PlayerPrefs.SetString(FruitsLevelCurrentScoreDB.FruitLevelScoreKey, "1,x,3,");
        Dictionary<int, int> read = FruitsLevelCurrentScoreDB.Instance.GetDict();
        Assert.Equal(new[] { 1, 0, 3, 0 }, new[] { read[1], read[2], read[3], read[15] });
        // Only three values are stored, yet the dictionary still holds 15 levels.
        Assert.Equal(15, read.Count);
        FruitsLevelCurrentScoreDB.Instance.ClearAll();
        Assert.Equal(0, FruitsLevelCurrentScoreDB.Instance.GetDict()[1]);
    }
}
