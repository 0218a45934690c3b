using UnityEngine;
using LitJson;

/// <summary>
/// 自动生成代码
/// 界面文本对照表
/// </summary>
public sealed class LocalizationPro : IProperty
{
    private string m_id = null;
    private string m_describe = null;
    private string m_en_text = null;
    private string m_cn_text = null;

	/// <summary>
	/// I D
	/// </summary>
	public string att_id
	{
		get { return m_id; }
	}
	/// <summary>
	/// 备注
	/// </summary>
	public string att_describe
	{
		get { return m_describe; }
	}
	/// <summary>
	/// E N_ T E X T
	/// </summary>
	public string att_en_text
	{
		get { return m_en_text; }
	}
	/// <summary>
	/// C N_ T E X T
	/// </summary>
	public string att_cn_text
	{
		get { return m_cn_text; }
	}
	public string DebugName
	{
		get { return string.Empty; }
	}


	public void Deserialize( JsonData jd )
	{
		// Rows need all four columns; ID is the key used by LocalizationManager's dictionary.
		m_id = Helper.GetStringByJson( jd["ID"] );
        m_describe = Helper.GetStringByJson( jd["Describe"] );
        m_en_text = Helper.GetStringByJson( jd["EN_Text"] );
        m_cn_text = Helper.GetStringByJson(jd["CN_Text"]);
	}


	/// <summary>
	/// Writes an empty object; text tables are only read.
	/// </summary>
	public JsonWriter Serialize( JsonWriter writer )
	{
		writer.WriteObjectStart();
		writer.WriteObjectEnd();
		return writer;
	}
}
