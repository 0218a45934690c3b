/*
 * Holds one level's settings read from JSON: theme, id, element effects and their parameters,
 * picture and sketch id lists, piece speed, time limit and description. Deserialize fills every
 * field from fixed keys through Helper. The properties are read-only, so the object only changes
 * through Deserialize.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 自动生成代码
/// 关卡数据
/// </summary>
public sealed class Level_DataPro : IProperty
{
    private string m_level_Theme = null;
    private int m_level_Id;
    /// <summary>
    /// ItemScript reacts to code 1 by blinking and to code 3 by spinning, and takes its numbers
    /// from PlayCtrl's element data list.
    /// </summary>
    private List<int> m_element_Type;
    /// <summary>
    /// Parameters are laid out by position, so what each one means depends on which element types
    /// the level lists.
    /// </summary>
    private List<float> m_element_DataList;
    private int m_picture_FinishNum;
    private List<int> m_picture_IdList;
    private List<int> m_sketch_IdList;
    private float m_moveSpeed;
    private float m_level_Time;
    private int m_level_PictureId;
    private string m_level_Describe = null;

	/// <summary>
	/// 题目
	/// </summary>
	public string att_level_theme
	{
		get { return m_level_Theme; }
	}
	/// <summary>
	/// 关卡编号
	/// </summary>
	public int att_level_Id
	{
		get { return m_level_Id; }
	}
	/// <summary>
	/// 新元素的类型<br/>
	/// 1:闪烁<br/>
	/// 2:移动<br/>
	/// 3:旋转
	/// </summary>
	public List<int> att_element_Type
	{
		get { return m_element_Type; }
	}
	/// <summary>
	/// 新元素的参数列表<br/>
	/// 1闪烁:碎片出现后隔几秒闪烁,闪烁持续时间<br/>
	/// 2移动:移动速度,移动间距（0.1为10%）<br/>
	/// 3旋转:旋转速度（度）
	/// </summary>
	public List<float> att_element_DataList
	{
		get { return m_element_DataList; }
	}
	/// <summary>
	/// 每轮拼成图片的数量
	/// </summary>
	public int att_picture_FinishNum
	{
		get { return m_picture_FinishNum; }
	}
	/// <summary>
	/// 拼图编号的列表
	/// </summary>
	public List<int> att_picture_IdList
	{
		get { return m_picture_IdList; }
	}
	/// <summary>
	/// 简笔画编号的列表
	/// </summary>
	public List<int> att_sketch_IdList
	{
		get { return m_sketch_IdList; }
	}
	/// <summary>
	/// 碎片移出速度
	/// </summary>
	public float att_moveSpeed
	{
		get { return m_moveSpeed; }
	}
	/// <summary>
	/// 每关游戏时间
	/// </summary>
	public float att_level_time
	{
		get { return m_level_Time; }
	}
	/// <summary>
	/// 选中图片发生变化  历史遗留问题关卡用不到
	/// </summary>
	public int att_level_PictureId
	{
		get { return m_level_PictureId; }
	}
	/// <summary>
	/// 关卡描述
	/// 
	/// </summary>
	public string att_level_Describe
	{
		get { return m_level_Describe; }
	}
	public string DebugName
	{
		// Returns an empty string for every level, so debug output cannot tell levels apart by
		// this name.
		get { return string.Empty; }
	}


	public void Deserialize( JsonData jd )
	{
		// Keys are matched by exact, case-sensitive name, for example "Level_Theme" for the theme.
		m_level_Theme = Helper.GetStringByJson( jd["Level_Theme"] );
        m_level_Id = Helper.GetIntByJson( jd["Level_Id"] );
        m_element_Type = Helper.GetListIntByJson(jd["Element_Type"]);
        m_element_DataList = Helper.GetListFloatByJson(jd["Element_DataList"]);
        m_picture_FinishNum = Helper.GetIntByJson( jd["Picture_FinishNum"] );
        m_picture_IdList = Helper.GetListIntByJson(jd["Picture_IdList"]);
        m_sketch_IdList = Helper.GetListIntByJson(jd["Sketch_IdList"]);
        m_moveSpeed = Helper.GetFloatByJson( jd["MoveSpeed"] );
        m_level_Time = Helper.GetFloatByJson( jd["Level_Time"] );
        m_level_PictureId = Helper.GetIntByJson( jd["Level_PictureId"] );
        m_level_Describe = Helper.GetStringByJson( jd["Level_Describe"] );
	}


	public JsonWriter Serialize( JsonWriter writer )
	{
		// Writes an empty JSON object. No level field is written, so serialising and then
		// deserialising does not restore a level.
		writer.WriteObjectStart();
		writer.WriteObjectEnd();
		return writer;
	}
}
