/*
 * One level button in the grid. UI_Level calls SetLevelText to bind it to its panel and number,
 * then one of On_Passed, On_Open or On_Close to set its look. A click stores m_id as the current
 * level in PlayerAccountDB and asks the owning UI_Level to start the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Level_Item : MonoBehaviour
{
    public int m_id;
    public Text m_levelText;
    public Button m_levelBtn;
    public GameObject m_levelUnlockBg;
    public Image m_iconImage;
    public Image m_bgImage;

    public List<Image> m_starImageList = new List<Image>();

    UI_Level m_ui_level;
    int m_unlockStarNum;


    void Start()
    {
        m_levelBtn.onClick.AddListener(click_levelBtn);
    }
    public void click_levelBtn()
    {
        PlayerAccountDB.SetCurrentLevel(m_id);
        m_ui_level.startGame();
    }
    public void click_theme_unlockBtn()
    {
        Debug.Log("关卡未解锁");
    }


    public void SetLevelText(UI_Level uiLevel, int id)
    {
        m_id = id;
        m_ui_level = uiLevel;

        m_levelText.text =m_id.ToString();
        // m_ui_level is needed here, so SetLevelText must run before the On_* calls.
        m_bgImage.sprite = m_ui_level.m_ui_common.m_theme_level_bgSprite;
    }
    public void On_Passed(int score)
    {
        // Only the first score stars get m_starSprite; a score of 0 leaves every star as it is.
        for (int i = 0; i < m_starImageList.Count; i++)
        {
            if (i < score)
            {
                m_starImageList[i].sprite = m_ui_level.m_starSprite;
            }
        }
        
        // Lists are indexed by m_id - 1, so level 1 uses element 0; scores 0 and 1 use the
        // one-star icon, 2 the two-star icon, 3 or more the three-star icon.
        if (score < 2)
            m_iconImage.sprite = m_ui_level.m_ui_common.m_levelOneStarSpriteLists[m_id - 1];
        else if(score < 3)
            m_iconImage.sprite = m_ui_level.m_ui_common.m_levelTwoStarSpriteLists[m_id - 1];
        else
            m_iconImage.sprite = m_ui_level.m_ui_common.m_levelThreeStarSpriteLists[m_id - 1];

        m_levelUnlockBg.SetActive(false);
    }
    public void On_Open()
    {
        m_levelUnlockBg.SetActive(false);
        m_iconImage.sprite = m_ui_level.m_ui_common.m_levelOneStarSpriteLists[m_id - 1];
    }
    public void On_Close()
    {
        // A closed level shows the lock background over the one-star icon.
        m_levelUnlockBg.SetActive(true);
        m_iconImage.sprite = m_ui_level.m_ui_common.m_levelOneStarSpriteLists[m_id - 1];
    }
}
