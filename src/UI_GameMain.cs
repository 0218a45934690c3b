/*
 * Drives the main menu: on enable it schedules the base emoji, and in Start it sends the
 * enter-main dot event and wires the play, theme and settings buttons. The play and theme buttons
 * show m_panel_zhaezhao, start a creatQieChang transition and swap panels through Invoke after
 * m_qiechangDelay; play first waits 0.3 s for its click animation. The emoji methods form a timer
 * loop: creatCurrentEmoji records an index and schedules creatEmoji, which replaces the shown
 * emoji and then, by index, schedules the next emoji or starts the random idle check.
 */
using UnityEngine;
using UnityEngine.UI;
using JALMEDEX;

public class UI_GameMain : MonoBehaviour
{ 
    public Button m_playGameBtn;
    public Button m_selectThemeBtn;
    public Button m_setBtn;

    public Animator m_setAnimator;

    public Animator m_playAnimator;

    UI_Common m_ui_common;

    public GameObject m_currentEmojiObj;
    public Transform m_emojiPanset;

    /// <summary>
    /// The play and theme buttons reset this to false, so the next settings click plays the opening
    /// animation.
    /// </summary>
    bool isOpenSet=false;
    /// <summary>
    /// Read by creatEmoji only when its Invoke fires, so a later creatCurrentEmoji call before then
    /// changes which prefab appears.
    /// </summary>
    int m_index;
    private void OnEnable()
    {
        // Restarts the idle cycle at index 0 every time the menu is shown again.
        creatCurrentEmoji(0, 0f);
    }
    void Start()
    {
        m_ui_common = UI_Common.Instence;
        DotConfig.DotSingleEvents(DotEventType.e_event_enterMain);

        m_playGameBtn.onClick.AddListener(click_playGameBtn);

        m_selectThemeBtn.onClick.AddListener(click_selectThemeBtn);

        m_setBtn.onClick.AddListener(click_SetBtn);
    }
    void Update()
    {

    }
    void click_playGameBtn()
    {
        if(VoiceContorller.Instence!=null)
            VoiceContorller.Instence.PlayClip_0();  
        isOpenSet = false;
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        m_playAnimator.Play("play_click");

        Invoke("setPlayGame", 0.3f);

    }
    void setPlayGame()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();
        m_ui_common.creatQieChang(365f, true);
        // Called before the delayed switch, so it has run by the time startGameBtn is called.
        m_ui_common.loadGameTypeDB();
        Invoke("setMain_Game", m_ui_common.m_qiechangDelay);
    }
    void setMain_Game()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_game.SetActive(true);
        UI_ControllerGame.Instence.startGameBtn();
        m_ui_common.m_panel_main.SetActive(false);
    }

    void click_selectThemeBtn()
    {

        isOpenSet = false;
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        m_ui_common.creatQieChang(365f, true);
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();
        Invoke("setMain_Theme", m_ui_common.m_qiechangDelay);
    }
    void setMain_Theme()
    {
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_theme.SetActive(true);
        m_ui_common.m_panel_main.SetActive(false);
    }

    void click_SetBtn()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_0();
        isOpenSet = !isOpenSet;
        if (isOpenSet)
            m_setAnimator.Play("set_btn+");
        else 
            m_setAnimator.Play("set_btn-");
    }

    //emoji
    public void creatCurrentEmoji(int index,float timer)
    {
        m_index = index;
        // Keeps a single pending creatEmoji, so a new request replaces both the delay and the
        // index of an earlier one.
        CancelInvoke("creatEmoji");
        Invoke("creatEmoji", timer);
    }
    void creatEmoji()
    {
        if (m_currentEmojiObj != null)
        {
            Destroy(m_currentEmojiObj);
        }
        m_currentEmojiObj = Instantiate(UI_Common.Instence.m_ui_emojiPrefabList[m_index]);
        m_currentEmojiObj.SetActive(true);
        m_currentEmojiObj.transform.SetParent(m_emojiPanset);
        m_currentEmojiObj.transform.localPosition = new Vector3(0, -30, 0);
        m_currentEmojiObj.transform.localScale = Vector3.one * 0.7f;
        // Index 0 checks idle every 8.3 s; 1 or 2 return to 0 after 9 s; 5 and up go to 1 after
        // 1.5 s, then to 0 after 9 s more; 3 and 4 schedule nothing.
        if (m_index < 1)
            InvokeRepeating("idel_default", 8.3f, 8.3f);
        else if(m_index ==1 || m_index == 2)
        {
            CancelInvoke("idel_default");
            creatCurrentEmoji(0, 9f);
        }
        else if (m_index >= 5)
        {
            CancelInvoke("idel_default");
            creatCurrentEmoji(1, 1.5f);
        }
        else
            CancelInvoke("idel_default");
    }
    void idel_default()
    {
        // Random.Range with ints excludes the maximum, so this is 0 or 1, and index1 below is 1 or
        // 2: each check switches with even odds.
        int index = Random.Range(0, 2);
        if (index == 0)
        {
            int index1 = Random.Range(1, 3);
            creatCurrentEmoji(index1, 0f);
            // The switched-to emoji schedules its own return to index 0, so the repeating check
            // stops.
            CancelInvoke("idel_default");
        }
    }

}
