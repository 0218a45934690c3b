/*
 * Keeps one star count per animal level in PlayerPrefs as a comma-separated string. It saves a
 * level-to-stars dictionary as text and parses it back by position into a dictionary pre-filled
 * with zeros for levels 1 to UI_Common's animal maximum.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 记录所有关卡分数
/// </summary>
public class AnimalsLevelCurrentScoreDB
{
    public static AnimalsLevelCurrentScoreDB Instance = new AnimalsLevelCurrentScoreDB();

    public const string AnimalLevelScoreKey = "AnimalLevelCurrentScoreDataTable";

    /// <summary>
    /// 储存一个按钮的进度
    /// </summary>
    public Dictionary<int, int> SaveStarCount(Dictionary<int, int> currentDict)
    {

        var starsString = GetTxtByDict(currentDict);

        PlayerPrefs.SetString(AnimalLevelScoreKey, starsString);

        return GetDict();
    }

    public string GetTxtByDict(Dictionary<int, int> dict)
    {
        StringBuilder sb = new StringBuilder();

        if (dict.Count > 0)
        {
            // Only values are written, each followed by a comma, so {1:3,2:1} becomes "3,1,";
            // GetDict gives the n-th value to level n.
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
        string starsText = PlayerPrefs.GetString(AnimalLevelScoreKey);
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
                // A token that fails to parse becomes 0, because TryParse overwrites the out
                // value.
                int.TryParse(s, out countStar);
                starCounts.Add(countStar);
            }
        }
        // Stopping one short skips the empty token left by the trailing comma, and only the first
        // 40 values are kept.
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
        for (int i = 1; i <= UI_Common.Instence.m_AnimalMaxLevel; i++)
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
        // An empty string makes GetDict return the all-zero dictionary.
        PlayerPrefs.SetString(AnimalLevelScoreKey, string.Empty);
    }

}
