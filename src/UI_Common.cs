/*
 * Holds shared UI state for the two game themes and wires the settings and utility buttons. Start
 * registers button listeners, syncs the music and sound toggles to stored settings, measures the
 * canvas and screen aspect to set layout values, and loads the star total for the stored play
 * type. loadGameTypeDB swaps in the current theme's sprite and prefab lists from the game config,
 * then refreshes the theme names and score dictionary. Other components reach it through the
 * static Instence, read its lists, colours and delays, and call creatQieChang to place a single
 * transition object on the canvas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Common : MonoBehaviour
{
    /// <summary>
    /// Assigned in both Awake and OnEnable, so the most recently enabled instance is the one other
    /// scripts see.
    /// </summary>
    public static UI_Common Instence = null;

    public List<Button> m_musicCloseBtn;
    public List<Button> m_musicOpenBtn;
    public List<Button> m_clipOpenBtn;
    public List<Button> m_clipCloseBtn;

    public List<Button> m_goCommentBtn;
    public List<Button> m_buyNoAdsBtn;
    public List<Button> m_goMainBtn;
    public List<Button> m_shareBtn;

    public GameObject m_qiechangPrefab;
    public Transform m_canvasTrans;

    public RectTransform m_mainPanel;
    public RectTransform m_gamePanel;

    /// <summary>
    /// Half the amount by which the main panel is taller than 1280 units. It is set in caculateDis
    /// and subtracted from transition positions that are not for the main panel.
    /// </summary>
    private float m_screenTo1280Dis;

    /// <summary>
    /// Seconds UI_ControllerGame waits after showing the transition before it opens the over panel.
    /// </summary>
    public float m_qiechangDelay = 0.02f;
    /// <summary>
    /// When true, SaveDate returns without touching the stored EnterGame value.
    /// </summary>
    public bool isPurchas = false;

    public GameObject m_panel_main;
    public GameObject m_panel_theme;
    public GameObject m_panel_level;
    public GameObject m_panel_over;
    public GameObject m_panel_game;
    public GameObject m_panel_stop;
    public GameObject m_panel_zhaezhao;
    public GameObject m_diObj;

    public float m_width;
    public float m_height;

    public int m_currentGameTypeFinishLevel;
    public string m_currentGameTypeStrName;
    public string m_currentGameTypeThemeStrName;

    public int m_FruitMaxLevel = 15;
    public int m_AnimalMaxLevel = 15;

    public List<Sprite> m_themeLevelBg;
    public Sprite m_theme_level_bgSprite;

    public List<Vector3> m_emojiPstList = new List<Vector3>();
    public float m_currentGameTyprEmojiScale = 0.55f;

    public List<Sprite> m_pictureSpriteLists = new List<Sprite>();

    public List<Sprite> m_skelechSpriteLists = new List<Sprite>();

    public List<Sprite> m_shaderSpriteLists = new List<Sprite>();

    public List<Sprite> m_levelSpriteLists = new List<Sprite>();

    public List<GameObject> m_levelPrefabList = new List<GameObject>();

    public List<Sprite> m_levelOneStarSpriteLists = new List<Sprite>();
    public List<Sprite> m_levelTwoStarSpriteLists = new List<Sprite>();
    public List<Sprite> m_levelThreeStarSpriteLists = new List<Sprite>();

    /// <summary>
    /// Spacing chosen from the screen aspect in GetScreenSize: 120 when the ratio rounds to 2.2 or
    /// 1.8, and 160 for every other ratio.
    /// </summary>
    public int m_level_item_interval = 120;

    public List<GameObject> m_emojiPrefabList = new List<GameObject>();

    public List<GameObject> m_ui_emojiPrefabList = new List<GameObject>();

    /// <summary>
    /// Star score per level, keyed by level id starting at 1. LoadCurrentLevelStar sums keys 1
    /// through Count, so the ids must be contiguous.
    /// </summary>
    public Dictionary<int, int> LevelCurrentScoreDic = new Dictionary<int, int>();

    public List<Transform> m_daoHangLanTranList = new List<Transform>();

    /// <summary>
    /// Reset to 665 by GetScreenSize and raised to 700 on screens whose ratio rounds to 2.2.
    /// </summary>
    public float m_daohanglan_y = 665;


    /// <summary>
    /// Colours UI_ControllerGame applies to its timer bar: green before half the level time has
    /// passed, red after.
    /// </summary>
    public Color m_timerRed;
    public Color m_timerGreen;

    public bool m_isClickStop = false;

    /// <summary>
    /// Lets OnApplicationPause skip its first call, so SaveDate only runs from the second call on.
    /// </summary>
    private bool isfristEnter = false;
    private void Awake()
    {
        Instence = this;
    }

    // Use this for initialization
    void Start()
    {
        addEmojiPstList();
        LoadBtn();
        caculateDis();
        GetScreenSize();
        LoadCurrentLevelStar();
    }

    void caculateDis()
    {
        // Half the canvas size, which is the distance from the canvas centre to its right and top
        // edges.
        m_width = m_canvasTrans.GetComponent<RectTransform>().rect.width / 2;
        m_height = m_canvasTrans.GetComponent<RectTransform>().rect.height / 2;


        float panelHeight = m_mainPanel.rect.height;
        Debug.Log(panelHeight);

        // Example: a main panel 1440 units tall gives (1440 - 1280) / 2 = 80, so
        // creatQieChang(365) places the transition at local y 285.
        m_screenTo1280Dis = panelHeight - 1280;
        m_screenTo1280Dis /= 2;

        Debug.Log("m_screenTo1280Dis" + m_screenTo1280Dis);
    }

    private void OnEnable()
    {
        Instence = this;
    }


    void GetScreenSize()
    {
        var width = Screen.width;
        var height = Screen.height;
        m_daohanglan_y = 665;
        // Height over width, rounded to one decimal. 2340x1080 gives 2.17, which rounds to 2.2,
        // and 1920x1080 gives 1.78, which rounds to 1.8. 2048x1536 gives 1.33 and falls to the
        // default branch.
        var num = (float)Math.Round(height / (float)width, 1);
        Debug.Log(num);
        if (num == 2.2f)
        {
            m_level_item_interval = 120;
            m_daohanglan_y = 700;
        }
        else if (num == 1.8f)
        {
            m_level_item_interval = 120;
        }
        else
        {
            m_level_item_interval = 160;
        }
    }

    void FirstEnterGame()
    {
        if (PlayerAccountDB.GetFristEnterGame == 0)
        {
            PlayerAccountDB.SetPlayGameType(1);
            PlayerAccountDB.SetCurrentLevel(1);
            PlayerAccountDB.SetFristEnterGame(1);
        }
    }
    void addEmojiPstList()
    {
    }

    /// <summary>
    /// The first call only sets the flag, and every later call flips the stored EnterGame value
    /// through SaveDate.
    /// </summary>
    void OnApplicationPause()
    {
        if (!isfristEnter)
        {
            isfristEnter = true;
            return;
        }
        SaveDate();
    }

    void OnApplicationFocus()
    {
    }

    /// <summary>
    /// Alternates PlayerAccountDB's EnterGame value between 0 and 1 on each call, unless isPurchas
    /// is set.
    /// </summary>
    public void SaveDate()
    {
        if (isPurchas)
        {
            return;
        }
        if (PlayerAccountDB.GetEnterGame == 0)
        {
            PlayerAccountDB.SetEnterGame(1);
            Debug.Log("出 +广告 ");
        }
        else
        {
            PlayerAccountDB.SetEnterGame(0);
            Debug.Log("进+广告");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing F7 deletes every PlayerPrefs key, wiping all values stored through PlayerPrefs.
        if (Input.GetKeyDown(KeyCode.F7))
        {
            PlayerPrefs.DeleteAll();
            Debug.LogFormat("{0} Delete All PlayerPrefs!", Time.time);
        }
    }

    /// <summary>
    /// Loads the finish level, score dictionary, theme names and background for play type 2 (fruit)
    /// or 1 (animal). It then returns the sum of stars over levels 1 through the dictionary's
    /// count; for example, scores {1:3, 2:1, 3:0} return 4. Any other play type leaves the previous
    /// dictionary and names in place and sums that dictionary instead.
    /// </summary>
    public int LoadCurrentLevelStar()
    {
        int count = 0;
        if (PlayerAccountDB.GetPlayGameType == 2)
        {
            m_currentGameTypeFinishLevel = PlayerAccountDB.GetFruitMaxFinishLevel;
            LevelCurrentScoreDic = FruitsLevelCurrentScoreDB.Instance.GetDict();
            m_currentGameTypeStrName = "Fruit";
            if (LocalizationManager.Instance.att_language == ELanguageType.e_cn)
            {
                m_currentGameTypeThemeStrName = "水果农场";
            }
            else
            {
                m_currentGameTypeThemeStrName = "Fruit Kingdom";
            }
            // Background index 1 is used for the fruit theme and index 0 for animals, so
            // m_themeLevelBg needs at least two sprites.
            m_theme_level_bgSprite = m_themeLevelBg[1];
        }
        else if (PlayerAccountDB.GetPlayGameType == 1)
        {
            m_currentGameTypeFinishLevel = PlayerAccountDB.GetAnimalMaxFinishLevel;
            LevelCurrentScoreDic = AnimalsLevelCurrentScoreDB.Instance.GetDict();
            m_currentGameTypeStrName = "Animal";
            if (LocalizationManager.Instance.att_language == ELanguageType.e_cn)
            {
                m_currentGameTypeThemeStrName = "动物家园";
            }
            else
            {
                m_currentGameTypeThemeStrName = "Animal World";
            }
            m_theme_level_bgSprite = m_themeLevelBg[0]; ;
        }
        // A missing key anywhere in 1..Count throws KeyNotFoundException, so gaps in the level ids
        // are not allowed.
        for (int i = 0; i < LevelCurrentScoreDic.Count; i++)
        {
            count += LevelCurrentScoreDic[i + 1];
        }
        return count;
    }

    /// <summary>
    /// Listeners are added without removing earlier ones, so this must run only once or every
    /// handler would fire several times per click.
    /// </summary>
    private void LoadBtn()
    {
        // The count of m_clipCloseBtn drives indexing into all four toggle lists. Each of the
        // other three must hold at least as many buttons, and index i of each list forms one
        // settings group.
        for (int i = 0; i < m_clipCloseBtn.Count; i++)
        {
            m_musicCloseBtn[i].onClick.AddListener(ClickMusicClose);
            m_musicOpenBtn[i].onClick.AddListener(ClickMusicOpen);
            m_clipOpenBtn[i].onClick.AddListener(ClickClipOpen);
            m_clipCloseBtn[i].onClick.AddListener(ClickClipClose);
        }

        for (int i = 0; i < m_goCommentBtn.Count; i++)
        {
            m_goCommentBtn[i].onClick.AddListener(ClickGoCommentBtn);
        }
        for (int i = 0; i < m_buyNoAdsBtn.Count; i++)
        {
            m_buyNoAdsBtn[i].onClick.AddListener(ClickBuyNoAds);
        }
        for (int i = 0; i < m_shareBtn.Count; i++)
        {
            m_shareBtn[i].onClick.AddListener(ClickShareBtn);
        }
        for (int i = 0; i < m_goMainBtn.Count; i++)
        {
            m_goMainBtn[i].onClick.AddListener(ClickGoMainBtn);
        }
        // Runs after the listeners are attached, so each toggle group starts by showing the button
        // that matches the stored settings.
        StartSetState();
    }

    void StartSetState()
    {
        // A stored value of 0 shows the open button and hides the close one, and any other value
        // does the reverse. The click handlers below keep the same pairing.
        for (int i = 0; i < m_musicCloseBtn.Count; i++)
        {
            if (PlayerAccountDB.GetSettingMusic == 0)
            {
                m_musicCloseBtn[i].gameObject.SetActive(false);
                m_musicOpenBtn[i].gameObject.SetActive(true);
            }
            else
            {
                m_musicCloseBtn[i].gameObject.SetActive(true);
                m_musicOpenBtn[i].gameObject.SetActive(false);
            }
            if (PlayerAccountDB.GetSettingSound == 0)
            {
                m_clipOpenBtn[i].gameObject.SetActive(true);
                m_clipCloseBtn[i].gameObject.SetActive(false);
            }
            else
            {
                m_clipOpenBtn[i].gameObject.SetActive(false);
                m_clipCloseBtn[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Plays the click sound, flips every music toggle pair to show the open button, and stores 0.
    /// It then calls setBgAudio once the new value is saved.
    /// </summary>
    void ClickMusicClose()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
        for (int i = 0; i < m_musicCloseBtn.Count; i++)
        {
            m_musicCloseBtn[i].gameObject.SetActive(false);
            m_musicOpenBtn[i].gameObject.SetActive(true);
        }
        PlayerAccountDB.SetSettingMusic(0);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.setBgAudio();
        }
    }

    void ClickMusicOpen()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
        for (int i = 0; i < m_musicCloseBtn.Count; i++)
        {
            m_musicCloseBtn[i].gameObject.SetActive(true);
            m_musicOpenBtn[i].gameObject.SetActive(false);
        }
        PlayerAccountDB.SetSettingMusic(1);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.setBgAudio();
        }
    }

    /// <summary>
    /// Follows the same sequence as the music handlers for the sound setting, ending in setSound
    /// instead of setBgAudio.
    /// </summary>
    void ClickClipClose()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
        for (int i = 0; i < m_clipCloseBtn.Count; i++)
        {
            m_clipOpenBtn[i].gameObject.SetActive(true);
            m_clipCloseBtn[i].gameObject.SetActive(false);
        }
        PlayerAccountDB.SetSettingSound(0);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.setSound();
        }
    }

    void ClickClipOpen()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
        for (int i = 0; i < m_clipCloseBtn.Count; i++)
        {
            m_clipOpenBtn[i].gameObject.SetActive(false);
            m_clipCloseBtn[i].gameObject.SetActive(true);
        }
        PlayerAccountDB.SetSettingSound(1);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.setSound();
        }
    }

    void ClickGoMainBtn()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
    }

    void ClickBuyNoAds()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
        Debug.Log("购买去广告");
    }

    /// <summary>
    /// UnityStoreKitMgr.Instance is called without a null check, unlike VoiceContorller, so it must
    /// exist when this button is clicked.
    /// </summary>
    void ClickGoCommentBtn()
    {

        Debug.Log("评价我们");
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
        UnityStoreKitMgr.Instance.ShowFreeAlert();
    }

    /// <summary>
    /// Sharing is skipped silently when LoginOut.Instance is null.
    /// </summary>
    void ClickShareBtn()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayClip_0();
        }
        if (LoginOut.Instance != null)
        {
            LoginOut.Instance.FacebookShare();
        }
    }

    public void SetShowAllCoin()
    {
        long allCoin = PlayerAccountDB.GetAllCoin;
    }

    /// <summary>
    /// Keeps a single transition object: the previous one is destroyed before a new prefab copy is
    /// parented to the canvas. When isMain is false, the position is shifted down by
    /// m_screenTo1280Dis.
    /// </summary>
    public void creatQieChang(float y, bool isMain = false)
    {
        float mY = y;
        if (!isMain)
        {
            mY -= m_screenTo1280Dis;
        }
        Destroy(m_currentQieChangObj);
        m_currentQieChangObj = Instantiate(m_qiechangPrefab);
        // SetParent keeps the world transform by default, so local position and scale are set
        // afterwards to place the object relative to the canvas.
        m_currentQieChangObj.transform.SetParent(m_canvasTrans);
        m_currentQieChangObj.transform.localPosition = new Vector3(0, mY, 0);
        m_currentQieChangObj.transform.localScale = Vector3.one;
    }

    private GameObject m_currentQieChangObj;

    /// <summary>
    /// Replaces the sprite, prefab and emoji lists with those of the series for the stored play
    /// type, then reloads the theme names and score dictionary through LoadCurrentLevelStar.
    /// UI_ControllerGame indexes m_levelPrefabList by level id minus 1, so the list in place when a
    /// level starts decides which prefab is built.
    /// </summary>
    public void loadGameTypeDB()
    {
        SeriesInfo seriesInfo = LoadGameConfigDB.Instance.GetSeriesInfo(PlayerAccountDB.GetPlayGameType);

        m_pictureSpriteLists = seriesInfo.m_pictureList;
        m_skelechSpriteLists = seriesInfo.m_skecthList;
        m_shaderSpriteLists = seriesInfo.m_shaderList;
        m_levelOneStarSpriteLists = seriesInfo.m_oneStarList;
        m_levelTwoStarSpriteLists = seriesInfo.m_twoStarList;
        m_levelThreeStarSpriteLists = seriesInfo.m_threeStarList;
        m_levelPrefabList = seriesInfo.m_levelPrefabsList;
        m_emojiPstList = seriesInfo.m_emojiPstList;
        m_currentGameTyprEmojiScale = seriesInfo.m_emojiScale;
        LoadCurrentLevelStar();
        LoadCurrentLevelStar();
    }
}
