/*
 * Sets up the game at load: Awake stores the static instance, caps the frame rate at 60 and calls
 * startUp, which marks loading as unfinished and runs initManager once the resource manager's
 * preparation calls back. Start then reports the one-time launch event.
 */
using UnityEngine;


using JALMEDEX;


public sealed class GameLancher : MonoBehaviour
{
    public RectTransform att_panel_launcher { get { return m_panel_launcher; } }

    public RectTransform m_panel_launcher;

    private static GameLancher mInstance;

    public static GameLancher Instance
    {
        get { return mInstance; }
    }

    private GameObject m_game_mng;

    private bool m_is_finished;

    void Awake()
    {
        mInstance = this;
        m_is_finished = true;
		Application.targetFrameRate = 60;
        startUp();
	}

	void Start()
	{
        DotConfig.DotSingleEvents(DotEventType.e_event_launchGame);
    }

    void Update () 
	{
        if (m_is_finished)
            return;
	}

    private void initManager()
    {
        Singleton<AudioManager>.Instance.Init();
        Singleton<PropertyManager>.Instance.Init();
    }

    private void initUiPre()
    {
    }

    private void onSceneLoadFinished()
    {
        m_is_finished = true;
        StopAllCoroutines();
    }

    public void startUp()
    {
        // Awake sets this flag to true just before calling here, so it stays false until
        // onSceneLoadFinished sets it back.
        m_is_finished = false;
        Singleton<ResourceManager>.Instance.PrepareSystem(() =>
        {
            initManager();
        });
    }
}
