/*
 * Swaps an Image's sprite between an English and a Chinese sprite to match the
 * LocalizationManager's language. Start applies the current language, while Update and OnEnable
 * compare the manager's language with the cached one and reapply only when it has changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyLocalizationTx : MonoBehaviour {

    public Sprite m_en_sp;
    public Sprite m_cn_sp;

    public Image m_image;

    ELanguageType m_language;

    // Use this for initialization
    void Start () {
        m_language = LocalizationManager.Instance.att_language;

        setLocalizationImage();

    }
	
	// Update is called once per frame
	void Update () {
        updateLanguage();
    }

    void OnEnable()
    {
        if (LocalizationManager.Instance != null)
        {
            updateLanguage();
        }
    }

    void setLocalizationImage()
    {
        // Any language other than e_en or e_cn leaves the override sprite as it was.
        switch (m_language)
        {
            case ELanguageType.e_en: {
                    m_image.overrideSprite = m_en_sp;
                    break;
                }
            case ELanguageType.e_cn: {
                    m_image.overrideSprite = m_cn_sp;
                    break;
                }
        }

        // Resizes the image's rect to the pixel size of the sprite now shown.
        m_image.SetNativeSize();
    }

    void updateLanguage()
    {
        if (m_language != LocalizationManager.Instance.att_language)
        {
            m_language = LocalizationManager.Instance.att_language;

            setLocalizationImage();
        }


    }


}
