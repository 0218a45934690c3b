/*
 * Asset holding series records that LoadGameConfigDB loads and searches by ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIDataTable : ScriptableObject
{
    [Tooltip("系列数据")]
    public List<SeriesInfo> SeriesInfoList = new List<SeriesInfo>();
}
