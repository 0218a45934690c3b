/*
 * Keeps one star count per fruit level in PlayerPrefs under FruitLevelScoreKey. SaveStarCount
 * writes the dictionary's values as comma-separated text and returns GetDict's parse of it, which
 * starts from zeros for levels 1 to UI_Common's fruit maximum and fills levels by position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class FruitsLevelCurrentScoreDB
{
    /// <summary>
    /// Built at type initialization and shared by every caller.
    /// </summary>
    public static FruitsLevelCurrentScoreDB Instance = new FruitsLevelCurrentScoreDB();

    public const string FruitLevelScoreKey = "FruitLevelCurrentScoreDataTable";

    /// <summary>
    /// 储存一个按钮的进度
    /// </summary>
    public Dictionary<int, int> SaveStarCount(Dictionary<int, int> currentDict)
    {

        var starsString = GetTxtByDict(currentDict);

        PlayerPrefs.SetString(FruitLevelScoreKey, starsString);

        // Returning the re-read dictionary means callers see only what the stored text encodes,
        // not the dictionary they passed in.
        return GetDict();
    }

    public string GetTxtByDict(Dictionary<int, int> dict)
    {
        StringBuilder sb = new StringBuilder();

        if (dict.Count > 0)
        {
            // Keys are not written; the value order alone decides which level each count lands on
            // when read.
            foreach (var item in dict)
            {
                sb.Append(item.Value);
                sb.Append(",");
            }
        }

        return sb.ToString();

    }

    public Dictionary<int, int> GetDict()
    {

        Dictionary<int, int> currentDict = GetEmptyDict();
        string starsText = PlayerPrefs.GetString(FruitLevelScoreKey);
        if (string.IsNullOrEmpty(starsText))
        {

            return currentDict;
        }
        List<int> starCounts = new List<int>();
        string[] str = starsText.Split(',');
        if (str.Length > 0)
        {
            for (int i = 0; i < str.Length; i++)
            {
                string s = str[i];
                int countStar = 3;
                int.TryParse(s, out countStar);
                starCounts.Add(countStar);
            }
        }
        // "2,3," splits into "2", "3" and an empty token; Count - 1 drops that last token, and
        // indices past 39 are ignored.
        for (int i = 0; i < starCounts.Count - 1; i++)
        {
            int c = starCounts[i];
            if (i < 40)
            {
                currentDict[i + 1] = c;
            }
        }

        return currentDict;
    }

    /// <summary>
    /// 一开始创建字典也为空
    /// </summary>
    private Dictionary<int, int> GetEmptyDict()
    {
        Dictionary<int, int> currentDict = new Dictionary<int, int>();
        for (int i = 1; i <= UI_Common.Instence.m_FruitMaxLevel; i++)
        {
            currentDict.Add(i, 0);
        }

        return currentDict;
    }

    /// <summary>
    /// 清空所有存储数据
    /// </summary>
    public void ClearAll()
    {
        PlayerPrefs.SetString(FruitLevelScoreKey, string.Empty);
    }

}
