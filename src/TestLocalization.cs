/*
 * Test scene script that creates a LocalizationManager game object in the callback passed to the
 * ResourceManager's PrepareSystem, and offers button handlers that switch the language to English
 * or Chinese.
 */
using UnityEngine;

public class TestLocalization : MonoBehaviour {



    // Use this for initialization

    void Awake()
    {
        Singleton<ResourceManager>.Instance.PrepareSystem(() =>
        {

            GameObject localCfgSys = new GameObject("LocalizationManager");

            localCfgSys.AddComponent<LocalizationManager>();

        });

    }

    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}

    public void onClickEn()
    {
        LocalizationManager.Instance.setLanguage(ELanguageType.e_en);
    }

    public void onClickCn()
    {
        LocalizationManager.Instance.setLanguage(ELanguageType.e_cn);
    }
}
