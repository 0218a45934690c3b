/*
 * Loads the level records from a JSON text asset at start-up and serves them by a key made from
 * theme and id. Load is generic: it reads the asset's "Property" array, builds a new T for each
 * element, calls Deserialize on it, and passes it to a callback. Init uses that callback to fill
 * the level dictionary, and Destroy empties it.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 属性管理器
/// </summary>
public sealed class PropertyManager : Singleton<PropertyManager>
{


    /// <summary>
    /// 关卡数据属性集合
    /// </summary>
    private Dictionary<string, Level_DataPro> m_levelDataPros = new Dictionary<string, Level_DataPro>();


    /// <summary>
    /// 初始化属性管理器
    /// </summary>
    public void Init()
    {
        Load<Level_DataPro>("GameData/LEVEL_DATA", ldp =>
        {
            // The key is att_level_theme concatenated with att_level_Id. Dictionary.Add throws on
            // a duplicate key, so repeated records or a second Init without Destroy would throw.
            m_levelDataPros.Add(ldp.att_level_theme + ldp.att_level_Id, ldp);
        });
    }
    /// <summary>
    /// 销毁属性管理器
    /// </summary>
    public void Destroy()
    {

        m_levelDataPros.Clear();
    }
    /// <summary>
    /// 加载属性
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <param name="handler"></param>
    public void Load<T>(string name, Action<T> handler) where T : IProperty, new()
    {
        TextAsset textAsset = ResourceManager.Instance.LoadObject(name, typeof(TextAsset)) as TextAsset;
        if (textAsset == null)
        {
            // A missing asset leaves the collection unchanged without any error.
            return;
        }

        JsonData jd = JsonMapper.ToObject(textAsset.ToString().Trim());
        JsonData jdList = jd["Property"];
        for (int i = 0; i < jdList.Count; ++i)
        {
            T property = new T();
            property.Deserialize(jdList[i]);
            handler(property);
        }
        // The asset is unloaded only after every record has been deserialized and handed to the
        // handler.
        ResourceManager.Instance.UnloadAsset(textAsset);

    }

    /// <summary>
    /// 获取指定关卡数据属性
    /// </summary>
    /// <param name="themeAndId"></param>
    /// <returns></returns>
    public Level_DataPro getLevelDataPros(string themeAndId)
    {
        Level_DataPro result = null;
        // When the key is missing, TryGetValue leaves result as null, so callers get null.
        if (m_levelDataPros.TryGetValue(themeAndId, out result))
        {
            return result;
        }
        else
        {
            return result;
        }
    }
    /// <summary>
    /// 获取关卡数据属性集合
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, Level_DataPro> getLevelDataPros()
    {
        // Returns the same dictionary instance the manager uses, so changes made by callers affect
        // later lookups.
        return m_levelDataPros;
    }


}
