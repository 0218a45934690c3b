/*
 * One theme card. SetLevelText binds it to the panel and its id, sets the localized background and
 * name, picks the score store for id 1 (animals) or 2 (fruits) and shows the stars needed.
 * UI_Theme then calls On_Open or On_Close, which set m_state; click_themeBtn checks that state,
 * storing the id as the game type and opening the level panel when open, or playing the
 * "theme_item" animation when locked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Theme_Item : MonoBehaviour
{
    public int m_id;
    public int m_state;//1表示     0表示未解锁
    public Text m_theme_levelText;

    public Text m_currentThemeStarText;
    public Button m_themeBtn;
    public Image m_bgImage;
    public GameObject m_theme_bg_hui;

    public GameObject m_hereObj;

    public Text m_currentThemeNeedStarText;

    public Button m_themeUnlockBtn;
    UI_Theme m_ui_theme;
    /// <summary>
    /// Set only for ids 1 and 2; On_Open reads it, and UI_Theme opens only those two cards.
    /// </summary>
    Dictionary<int, int> m_LevelCurrentScoreDic;
    int m_unlockStarNum;

    public Animator m_theme_itemAnimator;
    void Start()
    {
        m_themeBtn.onClick.AddListener(click_themeBtn);
        m_themeUnlockBtn.onClick.AddListener(click_theme_unlockBtn);
        // Replaces any Animator assigned in the inspector with the one on this object.
        m_theme_itemAnimator = GetComponent<Animator>();
    }
    public void click_themeBtn()
    {
        if (m_state == 1)
        {
            PlayerAccountDB.SetPlayGameType(m_id);
            m_ui_theme .showLevelPanel();
        }
        else
        {
            m_theme_itemAnimator.Play("theme_item");
        }
    }
    public void click_theme_unlockBtn()
    {
        Debug.Log("主题未解锁");
    }


    public void SetLevelText(UI_Theme uiTheme, int id)
    {
        m_id = id;
        m_ui_theme = uiTheme;
        m_unlockStarNum = 0;
        if(LocalizationManager.Instance.att_language==ELanguageType.e_cn)
            m_bgImage.sprite = m_ui_theme.m_themeImageSpriteList_ch[id-1];
        else
            m_bgImage.sprite = m_ui_theme.m_themeImageSpriteList[id - 1];
        // The default name is replaced for every id; ids above 2 get an empty name and no score
        // store.
        string themeName = "Fruit Kingdom";
        if (id == 2)
        {
            if (LocalizationManager.Instance.att_language == ELanguageType.e_cn)
                themeName = "水果农场";
            else
                themeName = "Fruit Kingdom";
            m_LevelCurrentScoreDic = FruitsLevelCurrentScoreDB.Instance.GetDict();
        }
        else if( id==1)
        {
            if (LocalizationManager.Instance.att_language == ELanguageType.e_cn)
                themeName = "动物家园";
            else
                themeName = "Animal World";
            m_LevelCurrentScoreDic = AnimalsLevelCurrentScoreDB.Instance.GetDict();
        }
            
        else
        {
            themeName = string.Empty;
        }
        m_theme_levelText.text =themeName;

        if (m_id < 3)
        {
            // Id 1 shows 0 and id 2 shows 30, the same thresholds UI_Theme checks.
            m_currentThemeNeedStarText.text = ((id - 1) * 30).ToString();
        }
        else
        {
            m_currentThemeNeedStarText.text = "???";
        }
        m_hereObj.SetActive(false);
    }
    public void On_Open()
    {
        m_state = 1;

        m_theme_bg_hui.SetActive(false);
        m_unlockStarNum = 0;
        // Sums the values for keys 1 to Count.
        for (int i = 0; i < m_LevelCurrentScoreDic.Count; i++)
        {
            m_unlockStarNum += m_LevelCurrentScoreDic[i+1];
        }
        m_currentThemeStarText.text = m_unlockStarNum+ " / 45";

        // The marker shows only on the card of the current game type.
        if (PlayerAccountDB.GetPlayGameType == m_id)
        {
            m_hereObj.SetActive(true);
        }
    }
    public void On_Close()
    {
        m_state = 0;
        // Ids above 2 show no grey overlay and "???"; locked cards 1 and 2 show the grey overlay
        // with 0 of 45.
        if (m_id > 2)
        {
            m_theme_bg_hui.SetActive(false);
            m_hereObj.SetActive(false);
            m_currentThemeStarText.text = " ???";
        }
        else
        {
            m_theme_bg_hui.SetActive(true);
            m_hereObj.SetActive(false);
            m_currentThemeStarText.text = " 0/ 45";
        }
    }
}
