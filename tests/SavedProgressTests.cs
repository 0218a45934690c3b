using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedProgressTests
{
    [Fact]
    public void BestScoreSavedForALevelReadsBack()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.GetTempFileName();
        PlayerPrefs.DeleteAll();
        new GameObject("common").AddComponent<UI_Common>();
        Engine.LoadScene();

        Dictionary<int, int> scores = AnimalsLevelCurrentScoreDB.Instance.GetDict();
        scores[4] = 2;
        AnimalsLevelCurrentScoreDB.Instance.SaveStarCount(scores);

        Assert.Equal(2, AnimalsLevelCurrentScoreDB.Instance.GetDict()[4]);
        Assert.Equal(0, AnimalsLevelCurrentScoreDB.Instance.GetDict()[5]);
    }
}
