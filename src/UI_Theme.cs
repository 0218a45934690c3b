/*
 * Theme selection screen. On enable it sums the stars in the fruit and animal score stores and
 * rebuilds the theme cards, opening card i (1 or 2) once the total reaches (i - 1) * 30 and
 * closing every later card. FillTheme also resets the content position and starts setHereTablePst
 * repeating, which moves the content up 12 units per tick until it reaches the offset of the
 * current game type. An open card calls showLevelPanel, which loads the type's data and swaps to
 * the level panel after the transition.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Theme : MonoBehaviour
{
    public Button m_returnMainBtn;

    public Text m_allStarText;
    public UI_Theme_Item UI_Theme_ItemPrefab;
    public Transform UI_Theme_ItemPrefabParent_1;
    

    public Transform m_contentTran;
    public List<Sprite> m_themeImageSpriteList;
    public List<Sprite> m_themeImageSpriteList_ch;
    UI_Common m_ui_common;
    int m_starCount;
    float parentPstTarget_y;
    public int levelStart = 1;
    public int levelEnd =40;
    List<UI_Theme_Item> levelList = new List<UI_Theme_Item>();
    private void OnEnable()
    {
        caculateAllStarCount();
        FillTheme();
    }
    void Start()
    {
        m_ui_common = UI_Common.Instence;
        m_returnMainBtn.onClick.AddListener(click_returnMainBtn);
    }

    /// <summary>
    /// Each store is read with keys 1 to Count; a missing key would make the indexer throw.
    /// </summary>
    void caculateAllStarCount()
    {
        m_starCount = 0;
        Dictionary<int, int> tempDic = FruitsLevelCurrentScoreDB.Instance.GetDict();
        for (int i = 0; i < tempDic.Count; i++)
        {
            m_starCount += tempDic[i + 1];
        }

        tempDic = AnimalsLevelCurrentScoreDB.Instance.GetDict();
        for (int i = 0; i < tempDic.Count; i++)
        {
            m_starCount += tempDic[i + 1];
        }
        Debug.Log(m_starCount);
        // Shown against 90, the two themes of 45 stars each.
        m_allStarText.text = m_starCount+" / 90";
    }
    void click_returnMainBtn()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();
        m_ui_common.creatQieChang(279f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);

        Invoke("setTheme_Main", m_ui_common.m_qiechangDelay);
    }
    void setTheme_Main()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_main.SetActive(true);
        m_ui_common.m_panel_theme.SetActive(false);
    }

    public void showLevelPanel()
    {

        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();
        m_ui_common.creatQieChang(279f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        m_ui_common.loadGameTypeDB();
        Invoke("setTheme_Level", m_ui_common.m_qiechangDelay);
    }
    void setTheme_Level()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_level.SetActive(true);
        m_ui_common.m_panel_theme.SetActive(false);
    }
    void setHereTablePst()
    {
        float contentY = m_contentTran.localPosition.y;
        // With a target of 250 this takes 21 ticks, the last clamped to 250; with target 0 the
        // first tick goes past 0, is clamped and stops.
        contentY += 12f;
        if (contentY > parentPstTarget_y)
        {
            contentY = parentPstTarget_y;
            CancelInvoke("setHereTablePst");
        }
        m_contentTran.localPosition = new Vector3(0, contentY, 0);
    }
    public void FillTheme()
    {

        DeleteAll();
        m_contentTran.localPosition = new Vector3(0, 0, 0);
        // Game type 1 gives 0 and type 2 gives 250.
        parentPstTarget_y =  ((PlayerAccountDB.GetPlayGameType - 1) * (250));
        // The repeat interval is the last frame's duration at the time of this call.
        InvokeRepeating("setHereTablePst", 0.18f, Time.deltaTime);

        for (int i = levelStart; i <= levelEnd; i++)
        {
            UI_Theme_Item temp = Instantiate(UI_Theme_ItemPrefab);
            temp.gameObject.SetActive(true);
            temp.transform.SetParent(UI_Theme_ItemPrefabParent_1);
            temp.transform.localScale = Vector3.one;
            temp.name = string.Format("cell_{0}", i);
            temp.SetLevelText(this, i);
            levelList.Add(temp);

            if (i < 3)
            {
                // Card 1 needs 0 stars and so is always open; card 2 needs 30.
                if (m_starCount < (i - 1) * 30)
                {
                    temp.On_Close();
                }
                else
                {
                    temp.On_Open();
                }
            }
            else
            {
                temp.On_Close();
            }
        }
    }
    void DeleteAll()
    {
        for (int i = 0; i < levelList.Count; i++)
        {
            UI_Theme_Item temp = levelList[i];
            if (temp != null)
            {
                Destroy(temp.gameObject);
            }
        }
    }
}
