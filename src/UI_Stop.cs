/*
 * Pause menu. OnEnable sets m_isClickStop, and each of the four buttons shows m_panel_zhaezhao and
 * a creatQieChang transition, then after m_qiechangDelay clears m_isClickStop, hides this panel
 * and restarts the level, resumes play, returns to the main menu or opens the level list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Stop : MonoBehaviour
{
    public Button m_reTryBtn;
    public Button m_continueBtn;
    public Button m_goMainBtn;
    public Button m_levelBtn;

    UI_Common m_ui_common;
    private void OnEnable()
    {
        m_ui_common = UI_Common.Instence;
        m_ui_common.m_isClickStop = true;
    }
    void Start()
    {
        m_reTryBtn.onClick.AddListener(click_reTryBtn);
        m_continueBtn.onClick.AddListener(click_contrinueBtn);
        m_goMainBtn.onClick.AddListener(click_goMainBtn);
        m_levelBtn.onClick.AddListener(click_levelBtn);
    }
    void Update()
    {

    }
    void click_reTryBtn()
    {
        JALMEDEX.DotConfig.DotMultipleEvents(JALMEDEX.DotEventType.e_event_clickAgain);
        m_ui_common.creatQieChang(365f, false);
        m_ui_common.m_panel_zhaezhao.SetActive (true);
        Invoke("setStop_Game", m_ui_common.m_qiechangDelay);
    }
    void setStop_Game()
    {
        // Cleared on every way out, so the game no longer sees the paused state.
        m_ui_common.m_isClickStop = false;
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        gameObject.SetActive(false);
        UI_ControllerGame.Instence.startGameBtn();
    }


    void click_contrinueBtn()
    {
        m_ui_common.creatQieChang(365f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        Invoke("setStop_GameContinue", m_ui_common.m_qiechangDelay);
    }
    void setStop_GameContinue()
    {
        m_ui_common.m_isClickStop = false;
        // Continue only sets att_isStartPlayGame on the game controller; the level is not
        // restarted.
        UI_ControllerGame.Instence.att_isStartPlayGame = true;
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        gameObject.SetActive(false);
    }

    void click_goMainBtn()
    {
        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();

        m_ui_common.creatQieChang(365f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        Invoke("setStop_Main", m_ui_common.m_qiechangDelay);
    }
    void setStop_Main()
    {
        m_ui_common.m_isClickStop = false;
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_main.SetActive(true);
        gameObject.SetActive(false);
    }

    void click_levelBtn()
    {

        if (VoiceContorller.Instence != null)
            VoiceContorller.Instence.PlayClip_1();
        m_ui_common.creatQieChang(365f, false);
        m_ui_common.m_panel_zhaezhao.SetActive(true);
        Invoke("setGame_Level", m_ui_common.m_qiechangDelay);
    }
    void setGame_Level()
    {
        m_ui_common.m_isClickStop = false;
        gameObject.SetActive(false);
        m_ui_common.m_panel_zhaezhao.SetActive(false);
        m_ui_common.m_panel_level.SetActive(true);
        // The current game controller is torn down before the game panel is hidden.
        UI_ControllerGame.Instence.destoryCurrentGameCtrl();
        m_ui_common.m_panel_game.SetActive(false);
    }
}
