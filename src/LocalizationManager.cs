/*
 * Chooses and stores the UI language, and fills Text components from a localisation table. Awake
 * picks a language on first launch and reads the saved choice. The table is loaded lazily through
 * the generic Load on the first setUILocalizationText call and kept for later calls.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class LocalizationManager : MonoBehaviour {
    public static LocalizationManager Instance = null;

	ELanguageType m_language;
	public ELanguageType att_language
	{
		get { return m_language;}
	}

	Dictionary<string , LocalizationPro> m_localization_texts = null;
	public Dictionary<string , LocalizationPro> att_localization_texts
	{
		get { return m_localization_texts; }
	}

	void Awake() {
		if (Instance != null )
		{
			Debug.LogError("LocalizationManager Instance != null");
			return;
		}
		Instance = this;

		//设置语言（首次启动跟随系统，之后用保存的设置）
		if ( PlayerPrefs.GetString("LanguageSet" , "") == "" )
		{
			// Only Chinese or Simplified Chinese systems get Chinese. Every other system language,
			// Traditional Chinese included, gets English.
			if ( Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified )
			{
				setLanguage( ELanguageType.e_cn );
			}
			else
			{
				setLanguage( ELanguageType.e_en );
			}
		}

		//本地
		m_language = (ELanguageType)System.Enum.Parse(typeof(ELanguageType),PlayerPrefs.GetString("LanguageSet" , "e_en"));
	}

	#region 加载
	void Load<T>( string name , Action<T> handler ) where T : IProperty , new()
	{
		TextAsset ta = Singleton<ResourceManager>.Instance.LoadObject( name , typeof(TextAsset) ) as TextAsset;

		// A missing asset is skipped and nothing is loaded.
		if(ta == null )
		{
			return;
		}
		
		// Expects a top-level object whose "Property" array holds one record per row. Each record
		// becomes a new T that is passed to the handler.
		JsonData JD = JsonMapper.ToObject( ta.ToString().Trim() );
		JsonData proTable = JD["Property"];
		for (int i = 0 ; i < proTable.Count ; i++ )
		{
			T res = new T();
			res.Deserialize( proTable[i] );
			handler( res );
		}
		
		Singleton<ResourceManager>.Instance.UnloadAsset( ta );
	}
	#endregion

	public void setLanguage( ELanguageType lt )
	{
		m_language = lt ;
		PlayerPrefs.SetString("LanguageSet" , m_language.ToString() );
	}





	/// <summary>
	/// 设置界面文本
	/// </summary>
    public void setUILocalizationText(ELanguageType language,string id,Text uitext)
	{
		if (m_localization_texts == null)
		{
			m_localization_texts = new Dictionary<string ,LocalizationPro>();
			// Dictionary.Add throws on a repeated ID, so IDs in the table have to be unique.
			Load<LocalizationPro>( "GameData/LOCALIZATION_DATA" , lp => { m_localization_texts.Add( lp.att_id , lp ); } );
		}

		// An id missing from the table throws KeyNotFoundException. A language other than English
		// or Chinese leaves the text unchanged.
		LocalizationPro lp = m_localization_texts[id];

		switch(language)
		{
		case ELanguageType.e_en:
			uitext.text = lp.att_en_text;
			break;
		case ELanguageType.e_cn:
			uitext.text = lp.att_cn_text;
			break;
		}
	}
}
