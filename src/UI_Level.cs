/*
 * Builds the level grid for the current game type each time the panel is enabled. LoadMaxLevel
 * reads the star total, the highest finished level and the per-level score dictionary from
 * UI_Common, resets the scroll position, then FillLevel creates one UI_Level_Item per level from
 * levelStart to levelEnd and marks it passed, open or closed. Level items call back into
 * startGame, which, like the return button, hides the panel behind m_panel_zhaezhao and a
 * creatQieChang transition before swapping panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Level : MonoBehaviour
{
    public Button m_returnThemeBtn;

    public Text m_currentAllStarText;
    public UI_Level_Item UI_Level_ItemPrefab;

    public Transform m_Level_ItemPrefabParent;

    public Transform m_contentTran;
    public Sprite m_starSprite;

    Dictionary<int, int> LevelCurrentScoreDic;

    public UI_Common m_ui_common;

    public int levelStart = 1;
    public int levelEnd = 40;
    /// <summary>
    /// Last finished level; the level after it is the only open one.
    /// </summary>
    int m_currentMaxLevel;
    int m_unlockStarNum;
    List<UI_Level_Item> levelList = new List<UI_Level_Item>();

    private void OnEnable()
    {
        m_ui_common = UI_Common.Instence;
        LoadMaxLevel();

    }

    void Start()
    {
        m_ui_common = UI_Common.Instence;
        m_returnThemeBtn.onClick.AddListener(click_returnThemeBtn);
        // Horizontal spacing comes from UI_Common; vertical spacing is fixed at 175.
        m_Level_ItemPrefabParent.GetComponent<GridLayoutGroup>().spacing = new Vector2(m_ui_common.m_level_item_interval, 175);
    }
    void LoadMaxLevel()
    {
        m_unlockStarNum = m_ui_common.LoadCurrentLevelStar();
        m_currentMaxLevel = m_ui_common.m_currentGameTypeFinishLevel;
        LevelCurrentScoreDic = m_ui_common.LevelCurrentScoreDic;
        // Shown against a fixed total of 45 stars.
        m_currentAllStarText.text = m_unlockStarNum + " / " + 45;
        setHereTablePst();
        FillLevel();
    }
    void setHereTablePst()
    {
        m_contentTran.localPosition= new Vector3(0, 0, 0);
    }
    void click_returnThemeBtn()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();
        m_ui_common.creatQieChang(279f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);

        // Uses a fixed 0.2 s instead of m_qiechangDelay.
        Invoke("setLevel_Theme", 0.2f);
    }
    void setLevel_Theme()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_theme.SetActive(true);
        m_ui_common.m_panel_level.SetActive(false);
    }
  
    public void FillLevel()
    {
        DeleteAll();

        for (int i = levelStart; i <= levelEnd; i++)
        {
            UI_Level_Item temp = Instantiate(UI_Level_ItemPrefab);
            temp.gameObject.SetActive(true);
            temp.transform.SetParent(m_Level_ItemPrefabParent);
            temp.transform.localScale = Vector3.one;
            temp.name = string.Format("cell_{0}", i);
            temp.SetLevelText(this, i);
            levelList.Add(temp);
            // With m_currentMaxLevel 4, levels 1 to 4 show their stars, 5 is open and 6 onward are
            // closed; with 0, only level 1 is open.
            if (i > m_currentMaxLevel+1)
            {
                temp.On_Close();
            }
            else if (i == m_currentMaxLevel+1)
            {
                temp.On_Open();
            }
            else
            {
                temp.On_Passed(CurrentScore(i));
            }
        }
    }
    /// <summary>
    /// Caps the stored score at 3: a stored 5 gives 3, a stored 2 gives 2. The level must be a key
    /// in the dictionary or the indexer throws.
    /// </summary>
    public int CurrentScore(int level)
    {
        int value = 3;
        if (LevelCurrentScoreDic[level] > value)
            value = 3;
        else
            value = LevelCurrentScoreDic[level];
        return value;
    }
    public void startGame()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();
        m_ui_common.creatQieChang(279f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        Invoke("setLevel_Game", m_ui_common.m_qiechangDelay);
    }
    void setLevel_Game()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_game.SetActive(true);
        // The game panel is activated before startGameBtn, and the level panel is hidden last.
        UI_ControllerGame.Instence.startGameBtn();
        m_ui_common.m_panel_level.SetActive(false);
    }
    void DeleteAll()
    {
        for (int i = 0; i < levelList.Count; i++)
        {
            UI_Level_Item temp = levelList[i];
            // Unity's null test is also true for destroyed objects, so those are skipped.
            if (temp != null)
            {
                Destroy(temp.gameObject);
            }
        }
    }

}
