/*
 * Shows the result of a finished level. setOverData picks the localization id, fireworks, level
 * picture and finish picture by star score, hides the next-level button on the last type 2 level,
 * then lights the stars one by one with sounds. The level, retry and next buttons each show
 * m_panel_zhaezhao and a creatQieChang transition before their delayed step runs; retry and next
 * both end in setOver_Game, which restarts play through UI_ControllerGame. playOverAnimator plays
 * the closing animation and deactivates the panel after 0.5 s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Over : MonoBehaviour
{
    public Button m_levelBtn;
    public Button m_reTryBtn;
    public Button m_nextLevelBtn;

    public Text m_describeText;
    public Image m_levelPicImage;
    public Image m_finishPicture;
    /// <summary>
    /// Lit in order by ShowGetStarTX, index 0 first; OnEnable hides them all again.
    /// </summary>
    public List<GameObject> m_star_LiangLsit = new List<GameObject>();

    public List<Sprite> m_finishSpriteList = new List<Sprite>();

    public List<Sprite> m_finishSpriteList_ch= new List<Sprite>();
    public Animator m_overAnimator;
    public Text m_overStarCountText;
    public GameObject m_zhangLable;
    public GameObject m_nextLevelObj;
    public MyLocalization m_overDesMyLocalization;
    public GameObject m_liHuaObj;

    UI_Common m_ui_common;
    /// <summary>
    /// Number of stars lit so far in the current animation.
    /// </summary>
    int count_tx;
    int CurrentScore;
    private void OnEnable()
    {
        // OnEnable can run before Start, so the instance is fetched here if it is still unset.
        if(m_ui_common==null)
            m_ui_common = UI_Common.Instence;
        m_ui_common.m_diObj.SetActive(false);
        // Shown again on every enable; setOverData may hide it.
        m_nextLevelObj.SetActive(true);
        for (int i = 0; i < m_star_LiangLsit.Count; i++)
            m_star_LiangLsit[i].SetActive(false);
    }
    void Start()
    {
        m_ui_common = UI_Common.Instence;
        m_levelBtn.onClick.AddListener(click_levelBtn);
        m_reTryBtn.onClick.AddListener(click_reTryBtn);
        m_nextLevelBtn.onClick.AddListener(click_nextLevelBtn);
    }
    void Update()
    {
    }
    void click_levelBtn()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();

        m_ui_common.creatQieChang(365f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        Invoke("setOverToLevel", m_ui_common.m_qiechangDelay);
    }
    void setOverToLevel()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_level.SetActive(true);
        m_ui_common.m_panel_over.SetActive(false);
    }
    public void playOverAnimator()
    {
        m_overAnimator.Play("over-");
        // Gives the "over-" animation 0.5 s before the panel is deactivated.
        Invoke("setOverActive", 0.5f);
    }

    void setOverActive()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        gameObject.SetActive(false);
    }
    void click_reTryBtn()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();

        m_ui_common.creatQieChang(365f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);  
        JALMEDEX.DotConfig.DotMultipleEvents(JALMEDEX.DotEventType.e_event_clickAgain);
        Invoke("setOver_Game", m_ui_common.m_qiechangDelay);
    }
    void click_nextLevelBtn()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();

        m_ui_common.creatQieChang(365f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        // After the last level of game type 1, play moves on to type 2 at level 1 and its data is
        // reloaded. Otherwise the level simply goes up by one.
        if (PlayerAccountDB.GetPlayGameType == 1 && PlayerAccountDB.CurrentLevel >= m_ui_common.m_AnimalMaxLevel)
        {
            PlayerAccountDB.SetPlayGameType(2);
            PlayerAccountDB.SetCurrentLevel (1);
            m_ui_common.loadGameTypeDB();
        }
        else
        {
            PlayerAccountDB.SetCurrentLevel(PlayerAccountDB.CurrentLevel + 1);
        }
        Invoke("setOver_Game", m_ui_common.m_qiechangDelay);
    }
    /// <summary>
    /// Shared by retry and next-level; next-level has already changed the current level before this
    /// runs.
    /// </summary>
    void setOver_Game()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);

        UI_ControllerGame.Instence.startGameBtn();
    }
    public void  setOverData(int id,string des,int currentScore)
    {
        // Fewer than 2 stars gives "7", exactly 2 gives "8", 3 stars a per-level id: type 2 level
        // 4 gives (15 + 4) + 8 = 27, type 1 level 1 gives 9.
        if (currentScore < 2)
            m_overDesMyLocalization.m_id = "7";
        else if(currentScore <3)
            m_overDesMyLocalization.m_id = "8";
        else
            m_overDesMyLocalization.m_id = (((PlayerAccountDB.GetPlayGameType-1)*15+id)+8).ToString();

        // Zero stars shows no fireworks; otherwise the firework sound plays 0.6 s later.
        if (currentScore == 0)
            m_liHuaObj.SetActive(false);
        else
            {
                m_liHuaObj.SetActive(true);
                Invoke("playLiHuaClip", 0.6f);
            }
   
        // setOverData can be called before Start, so the instance is fetched here too.
        if(m_ui_common==null)
            m_ui_common = UI_Common.Instence;
        if (currentScore < 2)
            m_levelPicImage.sprite = m_ui_common.m_levelOneStarSpriteLists[id - 1];
        else if (currentScore < 3)
            m_levelPicImage.sprite = m_ui_common.m_levelTwoStarSpriteLists[id - 1];
        else
            m_levelPicImage.sprite = m_ui_common.m_levelThreeStarSpriteLists[id - 1];

        // Both finish lists are indexed by the score, so they need an entry for every score from 0
        // to 3.
        if (LocalizationManager.Instance.att_language == ELanguageType.e_cn)
            m_finishPicture.sprite = m_finishSpriteList_ch[currentScore];
        else
            m_finishPicture.sprite = m_finishSpriteList[currentScore];

        // The last level of type 2 has no next level, so its button is hidden.
        if (PlayerAccountDB.GetPlayGameType == 2 && id == m_ui_common.m_FruitMaxLevel)
            m_nextLevelObj.SetActive(false);
        // Shows the current type's star total against 45.
        m_overStarCountText.text = m_ui_common.LoadCurrentLevelStar() + "/45";
        CurrentScore = currentScore;
        // Lights one star every 0.2 s after 1.3 s, from zero: an earlier result's animation is
        // stopped first.
        count_tx = 0;
        CancelInvoke("ShowGetStarTX");
        InvokeRepeating("ShowGetStarTX", 1.3f, 0.2f);    
    }
    /// <summary>
    /// With a score of 3, ticks at 1.3, 1.5 and 1.7 s light stars 0 to 2 with clips 9, 10 and 11,
    /// and the tick at 1.9 s stops the repeat; with 0 the first tick stops it.
    /// </summary>
    void ShowGetStarTX()
    {
        if (count_tx < CurrentScore)
        {
            if(VoiceContorller.Instence!=null)
            VoiceContorller.Instence.PlayAudioClip(9+count_tx);

            m_star_LiangLsit[count_tx].SetActive(true);
            count_tx++;

        }
        else
        {
            count_tx = 0;
            CancelInvoke("ShowGetStarTX");
        }
    }
    void playLiHuaClip()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_13();
    }
}
