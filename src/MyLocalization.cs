/*
 * Keeps a UI Text filled with the string for m_id in the LocalizationManager's current language,
 * reapplying it at Start, on enable and again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyLocalization : MonoBehaviour {
    public string m_id;
    public Text m_text;

    ELanguageType m_language;

    // Use this for initialization
    void Start () {
        m_language = LocalizationManager.Instance.att_language;

        LocalizationManager.Instance.setUILocalizationText(m_language, m_id, m_text);
    }
	
	// Update is called once per frame
	void Update () {
        updateLanguage();
    }

    void OnEnable()
    {
        // OnEnable can run before any manager instance exists, so the refresh is skipped until one
        // is present.
        if (LocalizationManager.Instance != null)
        {
            updateLanguage();
        }
    }



    void updateLanguage()
    {
        m_language = LocalizationManager.Instance.att_language;

        LocalizationManager.Instance.setUILocalizationText(m_language, m_id, m_text);

    }

}
