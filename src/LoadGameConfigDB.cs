/*
 * Loads the series table asset from Resources when the component wakes and publishes itself as a
 * static instance, so lookups through GetSeriesInfo need Awake to have run first.
 */
using UnityEngine;

public class LoadGameConfigDB : MonoBehaviour
{
    public static LoadGameConfigDB Instance = null;

    [Tooltip("程序自动加载，运行起来可以看到赋值")]
    public GameUIDataTable m_GameUIDataTable;

    void Awake()
    {
        Instance = this;
        m_GameUIDataTable = Resources.Load<GameUIDataTable>("GameUIDataTable");
    }

	// Use this for initialization
	void Start ()
    {
        if (Instance != null)
        {
            Instance = this;
        }
	}

    public SeriesInfo GetSeriesInfo(int id) 
    {
        // If no entry matches, this fresh SeriesInfo with default fields is returned, so the
        // result is never null.
        SeriesInfo info = new SeriesInfo();
        for (int i = 0; i < m_GameUIDataTable.SeriesInfoList.Count; i++)
        {
            var _info = m_GameUIDataTable.SeriesInfoList[i];
            if (_info != null)
            {
                if (_info.ID == id) {
                    info = _info;
                    // With duplicate IDs, the first match in list order wins.
                    break;
                }
            }
        }
        return info;
    }
}
