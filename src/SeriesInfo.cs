/*
 * Serializable record for one series, stored in the table asset's list, holding an ID, emoji scale
 * and positions, several sprite lists and level prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SeriesInfo
{
    /// <summary>
    /// GetSeriesInfo matches on this field, and its default of 1 also appears on the fallback
    /// record returned when no ID matches.
    /// </summary>
    public int ID = 1;
    public float m_emojiScale = 0.55f;
    [Tooltip("关卡名字")]
    public List<Sprite> m_pictureList = new List<Sprite>();
    [Tooltip("描述1")]
    public List<Sprite> m_shaderList = new List<Sprite>();
    [Tooltip("描述2")]
    public List<Sprite> m_skecthList = new List<Sprite>();

    [Tooltip("关卡名字")]
    public List<Sprite> m_oneStarList = new List<Sprite>();
    [Tooltip("描述1")]
    public List<Sprite> m_twoStarList = new List<Sprite>();
    [Tooltip("描述2")]
    public List<Sprite> m_threeStarList = new List<Sprite>();

    public List<Vector3> m_emojiPstList = new List<Vector3>();
    public List<GameObject> m_levelPrefabsList = new List<GameObject>();
}
