/*
 * Runs one timed level and records its result. startGameBtn reads the stored current level, and
 * LoadCurrentLevelData builds the level object from UI_Common's prefab list, fetches its data from
 * PropertyManager and splits its time into quarters. While att_isStartPlayGame is true, Update
 * advances the elapsed timer, drains the bar and turns the passing quarters into 3 to 0 lit stars;
 * AddTimer refunds a tenth of the time, and the pause and ad buttons stop the timer. OverGame
 * captures the current star count and shows the transition, and after UI_Common's delay
 * setOverActive saves a better score and hands the result to UI_Over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ControllerGame : MonoBehaviour
{
    public static UI_ControllerGame Instence = null;

    public Camera m_uiCamera;
    public Button m_lookadToHintBtn;
    public Button m_stopBtn;
    public Text m_starCountText;
    public Text m_currentLevelText;
    public Text m_currentLevelText_teach;

    public GameObject m_gamectrlPrefab;

    public GameObject m_overPanel;

    public GameObject m_currentGameCtrlObj;

    public GameObject m_addTimerFX;

    public Animator m_hintAnimator;

    public Transform m_topTran;
    public Transform m_bottomTran;
    public Transform m_leftTran;
    public Transform m_rightTran;

    public Transform m_timeTxTarget;

    public Dictionary<int, int> LevelBestScoreDic;

    public List<GameObject> m_star_gameLiangLsit = new List<GameObject>();
    /// <summary>
    /// Level length in seconds. The three fields below are its quarter, half and three-quarter
    /// marks, and LoadCurrentLevelData recomputes all four for each level.
    /// </summary>
    private float m_allTimeLong = 60;

    private float m_oneTimeLong = 15;

    private float m_twoTimeLong = 30;

    private float m_threeTimeLong = 45;

    /// <summary>
    /// Elapsed seconds in the level, counted up from 0; a time bonus subtracts from it.
    /// </summary>
    private float m_timer;
    public Image m_timerSlider;
    public Image m_timerSlider_bg;


    public Animator m_timerSliderAnimator;
    /// <summary>
    /// Stars gained over the previous best, set in SetFinishLevel only when the best improves.
    /// </summary>
    private int CanGetCount;
    private int currentLevelId;
    private int CurrentScore;
    private UI_Common m_ui_common;
    public UI_Over m_uI_Over;
    private int m_levelPicId;
    private string m_levelDescribe;

    /// <summary>
    /// True from the moment a bonus is announced until AddTimeToSlider applies it, so Update leaves
    /// the background bar at its bonus preview in the meantime.
    /// </summary>
    private bool isAddTimer;

    public bool att_isStartPlayGame
    {
        get { return isStartPlayGame; }
        set { isStartPlayGame = value; }
    }
    private bool isStartPlayGame;

    /// <summary>
    /// Set true by AddTimer and false when a level loads.
    /// </summary>
    public bool m_isfinishOne;

    public bool att_isfinishOne
    {
        get { return m_isfinishOne; }
        set { m_isfinishOne = value; }
    }

    public GameObject att_currentGameCtrlObj
    {
        get { return m_currentGameCtrlObj; }
    }

    void Awake()
    {
        Instence = this;
    }

    // Use this for initialization
    void Start()
    {
        m_ui_common = UI_Common.Instence;
        m_lookadToHintBtn.onClick.AddListener(click_lookadToHintBtn);
        m_stopBtn.onClick.AddListener(click_stopBtn);
        refreshStarShow();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer only advances inside the first branch, so once it reaches m_allTimeLong it
        // stops with an empty bar and no stars. Ending the level is left to OverGame.
        if (isStartPlayGame)
        {
            float fill;
            if (m_timer < m_allTimeLong)
            {
                // With a 60 second level, count is 3 at 10 s, 2 at 20 s, 1 at 35 s and 0 at 50 s.
                // The bar is green below 30 s and red from 30 s on.
                if (m_timer < m_oneTimeLong)
                {
                    count = 3;
                    m_timer += Time.deltaTime;
                    m_timerSlider.color = m_ui_common.m_timerGreen;
                }
                else if (m_timer < m_twoTimeLong)
                {
                    count = 2;
                    m_timer += Time.deltaTime;
                    m_timerSlider.color = m_ui_common.m_timerGreen;
                }
                else if (m_timer < m_threeTimeLong)
                {
                    count = 1;
                    m_timer += Time.deltaTime;
                    m_timerSlider.color = m_ui_common.m_timerRed;
                }
                else
                {
                    count = 0;
                    m_timer += Time.deltaTime;
                    m_timerSlider.color = m_ui_common.m_timerRed;
                }
                // Example: a 60 second level at 50 s gives fill 1 - 50/60 ≈ 0.17.
                fill = 1 - m_timer / m_allTimeLong;
            }
            else
            {
                fill = 0;
                count = 0;
            }

            // Animator.Play is called every frame, choosing one of two states by whether half the
            // time has passed.
            if (m_timer >=m_twoTimeLong)
            {
                m_timerSliderAnimator.Play("timeSlider");
            }
            else
            {
                m_timerSliderAnimator.Play("timwSlider_Show");
                
            }

            m_timerSlider.fillAmount = fill;
            if (!isAddTimer)
            {
                m_timerSlider_bg.fillAmount = fill;
            }
            castStar(count);
        }
    }

    /// <summary>
    /// Star count from the latest Update; OverGame stores it as the level score.
    /// </summary>
    private int count = 0;

    /// <summary>
    /// Lights the first count star objects and hides the rest. For example, count 2 with three
    /// stars lights indexes 0 and 1.
    /// </summary>
    private void castStar(int count)
    {
        for (int i = 0; i < m_star_gameLiangLsit.Count; i++)
        {
            if (i < count)
            {
                m_star_gameLiangLsit[i].SetActive(true);
            }
            else
            {
                m_star_gameLiangLsit[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the background bar at its bonus level at once, pauses the timer and plays the effect
    /// at pst. The bonus itself is applied 0.3 s later.
    /// </summary>
    public void AddTimer(Vector3 pst)
    {
        addTimerToSliderBg();
        m_addTimerFX.SetActive(true);
        m_addTimerFX.transform.position = pst;
        isStartPlayGame = false;
        m_isfinishOne = true;
        m_addTimerFX.GetComponent<UI_TimeTx>().playAnimator();
        // Invoke looks the method up by name, so renaming AddTimeToSlider breaks the call without
        // a compile error.
        Invoke("AddTimeToSlider", 0.3f);
    }

    void AddTimeToSlider()
    {
        isStartPlayGame = true;
        isAddTimer = false;
        // Removes 10% of the level time and clamps at 0. Timer 40 of 60 becomes 34, giving fill 1
        // - 34/60 ≈ 0.43, and timer 4 becomes 0.
        m_timer -= m_allTimeLong * 0.1f;
        if (m_timer <= 0)
        {
            m_timer = 0;
        }
        float fill = 1 - m_timer / m_allTimeLong;
        m_timerSlider.fillAmount = fill;
    }

    void addTimerToSliderBg()
    {
        isAddTimer = true;
        // Computes the same 10% refund without changing m_timer, so the background bar leads the
        // main bar until the bonus is applied.
        var bonusTimer = m_timer - m_allTimeLong * 0.1f;
        var fill = 1 - bonusTimer / m_allTimeLong;
        m_timerSlider_bg.fillAmount = fill;
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void OverGame(int wrongNumber)
    {
        isStartPlayGame = false;
        JALMEDEX.DotConfig.DotLevelEnd(currentLevelId, m_ui_common.m_currentGameTypeStrName);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_3();
        }
        // isMain is false here, so UI_Common shifts this position by its m_screenTo1280Dis.
        m_ui_common.creatQieChang(365);
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        // The score is the star count at the moment the level ends, taken before the delayed over
        // panel opens.
        CurrentScore = count;
        Invoke("setOverActive", m_ui_common.m_qiechangDelay);
    }
    /// <summary>
    /// Called by name after m_qiechangDelay. It hides the mask, shows the over panel, destroys the
    /// level object, saves progress and passes the level id, description and score to UI_Over. It
    /// then disables this object, which also stops Update.
    /// </summary>
    void setOverActive()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_overPanel.SetActive(true);
        destoryCurrentGameCtrl();
        SetFinishLevel();
        m_uI_Over.setOverData(currentLevelId, m_levelDescribe, CurrentScore);
        gameObject.SetActive(false);
    }

    public void destoryCurrentGameCtrl()
    {
        Destroy(m_currentGameCtrlObj);
    }


    /// <summary>
    /// Clears the full-marks label, then uses the fruit tables for play type 2 and the animal
    /// tables for play type 1, saving the score only if it beats the stored best. Example: best 1
    /// and score 3 give CanGetCount 2, store 3 and show the label, while best 3 and score 2 change
    /// nothing. The highest finished level is raised. Finishing the theme's last level sets
    /// PartLevelUnlock to 1 when the play type is at least its stored value.
    /// </summary>
    private void SetFinishLevel()
    {
        m_uI_Over.m_zhangLable.SetActive(false);

        if (PlayerAccountDB.GetPlayGameType == 2)
        {
            LevelBestScoreDic = FruitsLevelCurrentScoreDB.Instance.GetDict();
            // Indexing throws if the score dictionary has no entry for this level id.
            int bestScore = LevelBestScoreDic[currentLevelId];
            if (bestScore < CurrentScore)
            {
                if (CurrentScore == 3)
                {
                    m_uI_Over.m_zhangLable.SetActive(true);
                }
                CanGetCount = CurrentScore - bestScore;
                bestScore = CurrentScore;
                LevelBestScoreDic[currentLevelId] = bestScore;
                FruitsLevelCurrentScoreDB.Instance.SaveStarCount(LevelBestScoreDic);
            }

            if (currentLevelId > PlayerAccountDB.GetFruitMaxFinishLevel)
            {
                PlayerAccountDB.SetFruitMaxFinishLevel(currentLevelId);
            }
            if (currentLevelId == UI_Common.Instence.m_FruitMaxLevel)
            {
                if (PlayerAccountDB.GetPlayGameType >= PlayerAccountDB.GetPartLevelUnlock)
                {
                    PlayerAccountDB.SetPartLevelUnlock(1);
                }
            }
        }
        else if (PlayerAccountDB.GetPlayGameType == 1)
        {
            LevelBestScoreDic = AnimalsLevelCurrentScoreDB.Instance.GetDict();
            int bestScore = LevelBestScoreDic[currentLevelId];
            if (bestScore < CurrentScore)
            {
                if (CurrentScore == 3)
                {
                    m_uI_Over.m_zhangLable.SetActive(true);
                }
                CanGetCount = CurrentScore - bestScore;
                bestScore = CurrentScore;
                LevelBestScoreDic[currentLevelId] = bestScore;
                AnimalsLevelCurrentScoreDB.Instance.SaveStarCount(LevelBestScoreDic);
            }

            if (currentLevelId > PlayerAccountDB.GetAnimalMaxFinishLevel)
            {
                PlayerAccountDB.SetAnimalMaxFinishLevel(currentLevelId);
            }
            if (currentLevelId == UI_Common.Instence.m_AnimalMaxLevel)
            {
                if (PlayerAccountDB.GetPlayGameType >= PlayerAccountDB.GetPartLevelUnlock)
                {
                    PlayerAccountDB.SetPartLevelUnlock(1);
                }
            }
        }
    }

    /// <summary>
    /// 刷新星星总个数
    /// </summary>
    private void refreshStarShow()
    {
        // Written only in Start, so the text reflects the stored star total at that time over a
        // fixed denominator of 45.
        m_starCountText.text = PlayerAccountDB.GetAllStarCount+"/45";
    }

    public void startGameBtn()
    {
        // Covers the case where this runs before Start has set m_ui_common.
        if (m_ui_common == null)
        {
            m_ui_common = UI_Common.Instence;
        }

        att_isStartPlayGame = true;
        JALMEDEX.DotConfig.DotSingleEvents(JALMEDEX.DotEventType.e_event_startGame);
        m_ui_common.m_panel_game.SetActive(true);
        m_ui_common.m_panel_over.SetActive(false);
        // Removes any level object left from a previous run before the new one is built.
        Destroy(m_currentGameCtrlObj);
        m_ui_common.m_diObj.SetActive(true);
        currentLevelId = PlayerAccountDB.CurrentLevel;
        LoadCurrentLevelData(currentLevelId);
    }

    /// <summary>
    /// Resumes the timer, asks the level's PlayCtrl for a hint and plays the hint sound.
    /// m_currentGameCtrlObj must exist when this runs.
    /// </summary>
    public void getReminder()
    {
        att_isStartPlayGame = true;
        if (m_currentGameCtrlObj.GetComponent<PlayCtrl>() != null)
        {
            m_currentGameCtrlObj.GetComponent<PlayCtrl>().hintLevel();
        }
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_4();
        }
    }

    void click_lookadToHintBtn()
    {
        JALMEDEX.DotConfig.DotMultipleEvents(JALMEDEX.DotEventType.e_event_clickAds);
        // The timer is paused while the ad plays and resumes whatever the result; only complete
        // gives the hint, through getReminder.
        att_isStartPlayGame = false;
        AdLauncher.Instence.playAdsCanNotStop((EAdFinishState state) => 
        {
            att_isStartPlayGame = true;
            switch (state)
            {
                case EAdFinishState.e_notnetwork:
                    Debug.Log("没有网络");
                    break;
                case EAdFinishState.e_notads:
                    Debug.Log("没有激励广告");
                    break;
                case EAdFinishState.e_complete:
                    Debug.Log("激励广告播放完成");
                    JALMEDEX.DotConfig.DotMultipleEvents(JALMEDEX.DotEventType.e_event_adsComplete);
                    getReminder();
                    break;
                case EAdFinishState.e_skip:
                    Debug.Log("激励广告播放跳过");
                    break;
                case EAdFinishState.e_problem:
                    Debug.Log("激励广告播放异常");
                    break;
            }
        });
    }

    /// <summary>
    /// Only pauses and shows the stop panel; the timer resumes only when att_isStartPlayGame is set
    /// true again.
    /// </summary>
    void click_stopBtn()
    {
        att_isStartPlayGame = false;
        m_ui_common.m_panel_stop.SetActive(true);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
    }

    /// <summary>
    /// The prefab comes from index level id minus 1, so level 1 uses element 0. The data key is the
    /// type name plus the level: "Fruit" and 3 give "Fruit3". When no data is found, it logs the
    /// key with "1" appended and returns before building the level or resetting the timer.
    /// </summary>
    void LoadCurrentLevelData(int level)
    {
        m_currentLevelText.text = m_ui_common.m_currentGameTypeThemeStrName + "_" + currentLevelId;
        m_currentLevelText_teach.text = m_ui_common.m_currentGameTypeThemeStrName + "_" + currentLevelId;
        m_gamectrlPrefab = m_ui_common.m_levelPrefabList[currentLevelId - 1];
        string key = m_ui_common.m_currentGameTypeStrName + level;
        JALMEDEX.DotConfig.DotLevelStart(currentLevelId, m_ui_common.m_currentGameTypeStrName);
        var levelData = Singleton<PropertyManager>.Instance.getLevelDataPros(key);
        if (levelData == null)
        {
            Debug.Log(key + "1");
            return;
        }
        Debug.Log(key);
        creatCurrentGameCtrlObj(levelData);
        m_levelPicId = levelData.att_level_PictureId;
        m_levelDescribe = levelData.att_level_Describe;
        isStartPlayGame = true;
        m_isfinishOne = false;
        m_allTimeLong = levelData.att_level_time;
        // Example: an 80 second level gives marks at 20, 40 and 60 seconds.
        m_oneTimeLong = m_allTimeLong / 4;
        m_twoTimeLong = m_oneTimeLong * 2;
        m_threeTimeLong = m_oneTimeLong * 3;
        m_timer = 0;
        Teaching.Instance.startTeaching(levelData.att_level_theme + levelData.att_level_Id);
    }

    /// <summary>
    /// 创建当前关卡
    /// </summary>
    private void creatCurrentGameCtrlObj(Level_DataPro levelDataPro)
    {
        // The level object is activated before its PlayCtrl loads the data, and it is placed at
        // the world origin because it has no parent.
        Destroy(m_currentGameCtrlObj);
        m_currentGameCtrlObj = Instantiate(m_gamectrlPrefab);
        m_currentGameCtrlObj.SetActive(true);
        m_currentGameCtrlObj.GetComponent<PlayCtrl>().loadCurrentLvelData(levelDataPro);
        m_currentGameCtrlObj.transform.position = Vector3.zero;
        m_currentGameCtrlObj.transform.localScale = Vector3.one;
    }
}
