using System;
using System.Collections.Generic;
using LitJson;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏辅助类
/// </summary>
public static class Helper
{
    private static AndroidJavaObject jo;
    /// <summary>
    /// 给目标对象添加一个子对象
    /// </summary>
    public static GameObject AddChild(GameObject child, GameObject parent)
    {
        //设置本地坐标，与之前一致
        Vector3 scaleV3 = child.transform.localScale;
        Vector3 localV3 = child.transform.localPosition;
        Quaternion localQ = child.transform.localRotation;
        // Assigning parent keeps the world pose. The local scale, rotation and position are saved
        // first and restored afterwards so the child keeps its old local values under the new
        // parent.
        child.transform.parent = parent.transform;
        child.transform.localScale = scaleV3;
        child.transform.localRotation = localQ;
        child.transform.localPosition = localV3;
        return child;
    }

    /// <summary>
    /// 查找子对象
    /// </summary>
    /// <param name="name">子对象名字</param>
    /// <param name="includeInactive">是否包含失去激活的对象</param>
    public static Transform Find(Transform tf,string name,bool includeInactive = false)
    {
        // The result includes tf itself, so tf is returned if its own name matches. The first
        // match in the returned order wins, and null means no match.
        Transform[] allChildren = tf.GetComponentsInChildren<Transform>(includeInactive);
        for (int i = 0; i < allChildren.Length; ++i)
        {
            if (allChildren[i].name == name)
            {
                return allChildren[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 二阶贝塞尔曲线的求坐标
    /// </summary>
    /// <returns>The curve.</returns>
    /// <param name="p0">开始点</param>
    /// <param name="p1">中间第三点，即手柄点</param>
    /// <param name="p2">结束点</param>
    /// <param name="t">当前时间/总时长，取值范围[0.~1.]</param>
    public static Vector3 BezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // B(t) = (1-t)²·p0 + 2t(1-t)·p1 + t²·p2. For example, t = 0.5 gives 0.25·p0 + 0.5·p1 +
        // 0.25·p2. t is not clamped, so values outside 0..1 extrapolate past the end points.
        float tt = (1 - t) * (1 - t);
        float qz = t * (1 - t);
        float qt = t * t;
        return (tt * p0) + (2 * qz * p1) + (qt * p2);
    }

    public static void PlayBgm(string name)
    {
        // AudioManager keys and pool names carry the "Audio/" prefix. A sound started here can
        // only be stopped through these helpers with the same bare name.
        AudioManager.Instance.PlayBgm("Audio/" + name);
    }
    public static void StopBgm()
    {
        AudioManager.Instance.StopBgm();
    }

    public static void PlayAudio(string name, int instanceCount = 3)
    {
        // May play nothing when instanceCount copies of this sound are already live.
        AudioManager.Instance.Play("Audio/" + name, instanceCount);
    }
    public static void StopAudio(string name,bool justStopFirst = false)
    {
        AudioManager.Instance.Stop("Audio/" + name, justStopFirst);
    }

    /// <summary>
    /// Sorts a[low..high] in place, with both bounds inclusive. A full sort is Quicksort(a, 0,
    /// a.Length - 1). The pivot is a[low], so already sorted input recurses about n levels deep.
    /// </summary>
    public static void Quicksort(int[] a, int low, int high)
    {
        if (low >= high)
            return;
        int i = low;
        int j = high;
        int temp = a[low];
        while (i < j)
        {
            //先从后往前找比基准值小的
            while (i < j && a[j] >= temp)
            {
                j--;
            }
            // The slot at i is the hole left by the pivot. Each assignment fills one hole and
            // opens another on the opposite side.
            a[i] = a[j];
            while (i < j && a[i] <= temp)
            {
                i++;
            }
            a[j] = a[i];
        }
        // The pivot lands in its final slot. Everything left of i is no larger and everything
        // right of it is no smaller.
        a[i] = temp;
        Quicksort(a, low, i - 1);
        Quicksort(a, i + 1, high);
    }

    /// <summary>
    /// 格式化倒计时时间显示(转为“hh:mm:ss”格式)。
    /// </summary>
    /// <param name="uiText">uiText.</param>
    /// <param name="time">剩余秒数。</param>
    public static void showTimeFormat(Text uiText,float time)
    {
        if(time <= 0)
        {
            uiText.text = "00:00:00";
            return;
        }
        // Fractions are truncated. For example, 3725.5 s gives h = 1, m = 2, s = 5, shown as
        // "01:02:05". Above 99 hours the hour field grows past two digits.
        int h = (int)(time/3600);
        int m = (int)((time-h*3600)/60);
        int s = (int)(time%60);
        string strh = h.ToString();
        string strm = m.ToString();
        string strs = s.ToString();
        if(h <= 9)strh = "0"+strh;
        if(m <= 9)strm = "0"+strm;
        if(s <= 9)strs = "0"+strs;

        uiText.text = strh+":"+strm+":"+strs;
    }

    public static void playSpineAnimation(SkeletonAnimation skeletonAnimation,string name)
    {
        // Resetting the setup pose and clearing all tracks stops bones and slots from the previous
        // animation carrying over. The new animation loops on track 0.
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.ClearTracks();
        skeletonAnimation.state.SetAnimation(0, name, true);
    }

    /// <summary>
    /// 写入string类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, string value)
    {
        writer.WritePropertyName(propertyname);
        // Null is written as an empty string. GetJsonString turns that back into null on reading.
        writer.Write(value == null ? string.Empty : value);
    }

    /// <summary>
    /// 写入bool类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, bool value)
    {
        writer.WritePropertyName(propertyname);
        writer.Write(value);
    }
    /// <summary>
    /// 写入decimal类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, decimal value)
    {
        writer.WritePropertyName(propertyname);
        writer.Write(value);
    }
    /// <summary>
    /// 写入double类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, double value)
    {
        writer.WritePropertyName(propertyname);
        writer.Write(value);
    }
    /// <summary>
    /// 写入int类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, int value)
    {
        writer.WritePropertyName(propertyname);
        writer.Write(value);
    }
    /// <summary>
    /// 写入long类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, long value)
    {
        writer.WritePropertyName(propertyname);
        writer.Write(value);
    }
    /// <summary>
    /// 写入ulong类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, ulong value)
    {
        writer.WritePropertyName(propertyname);
        writer.Write(value);
    }

    /// <summary>
    /// 写入Vector3类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, Vector3 value)
    {
        // The layout is name: [ {x, y, z} ], an object wrapped in a one-element array.
        // GetVector3ByJson reads it back through jd[0]. Float components go through the double
        // overload.
        writer.WritePropertyName(propertyname);
        writer.WriteArrayStart();
        writer.WriteObjectStart();
        WriterJsonValue(ref writer, "x", value.x);
        WriterJsonValue(ref writer, "y", value.y);
        WriterJsonValue(ref writer, "z", value.z);
        writer.WriteObjectEnd();
        writer.WriteArrayEnd();
    }
    /// <summary>
    /// 写入Color类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, Color value)
    {
        writer.WritePropertyName(propertyname);
        writer.WriteArrayStart();
        // Same one-element array wrapping as Vector3. The channels are written as the Color's own
        // float values.
        writer.WriteObjectStart();
        WriterJsonValue(ref writer, "r", value.r);
        WriterJsonValue(ref writer, "g", value.g);
        WriterJsonValue(ref writer, "b", value.b);
        WriterJsonValue(ref writer, "a", value.a);
        writer.WriteObjectEnd();
        writer.WriteArrayEnd();
    }

    /// <summary>
    /// 写入List<string>类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, List<string> value)
    {
        writer.WritePropertyName(propertyname);
        writer.WriteArrayStart();
        // The list is written as one object keyed "0", "1", … inside a one-element array. The list
        // readers walk jd[0] by index to match.
        writer.WriteObjectStart();
        for (int i = 0; i < value.Count; ++i)
        {
            WriterJsonValue(ref writer, i.ToString(), value[i]);
        }
        writer.WriteObjectEnd();
        writer.WriteArrayEnd();
    }
    /// <summary>
    /// 写入List<Vector3>类型Json格式
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="propertyname"></param>
    /// <param name="value"></param>
    public static void WriterJsonValue(ref JsonWriter writer, string propertyname, List<Vector3> value)
    {
        writer.WritePropertyName(propertyname);
        writer.WriteArrayStart();
        writer.WriteObjectStart();
        for (int i = 0; i < value.Count; ++i)
        {
            writer.WritePropertyName(i.ToString());
            writer.WriteArrayStart();
            writer.WriteObjectStart();
            WriterJsonValue(ref writer, "x", value[i].x);
            WriterJsonValue(ref writer, "y", value[i].y);
            WriterJsonValue(ref writer, "z", value[i].z);
            writer.WriteObjectEnd();
            writer.WriteArrayEnd();
        }
        writer.WriteObjectEnd();
        writer.WriteArrayEnd();
    }

    /// <summary>
    /// 从LitJson.JsonData读取Vector3类型
    /// </summary>
    /// <returns>The vector3.</returns>
    /// <param name="jd">Jd.</param>
    public static Vector3 GetVector3ByJson(JsonData jd)
    {
        Vector3 v = Vector3.zero;
        // Convert.ToSingle turns a null string into 0, so a missing or empty field reads as 0.
        // Non-numeric text throws.
        v.x = Convert.ToSingle(GetJsonString(jd[0]["x"]));
        v.y = Convert.ToSingle(GetJsonString(jd[0]["y"]));
        v.z = Convert.ToSingle(GetJsonString(jd[0]["z"]));
        return v;
    }
    /// <summary>
    /// 从LitJson.JsonData读取Color类型
    /// </summary>
    /// <returns>The color.</returns>
    /// <param name="jd">Jd.</param>
    public static Color GetColorByJson(JsonData jd)
    {
        // Channels are read as the 0–1 floats that the Color writer stores.
        float r = GetFloatByJson(jd[0]["r"]);
        float g = GetFloatByJson(jd[0]["g"]);
        float b = GetFloatByJson(jd[0]["b"]);
        float a = GetFloatByJson(jd[0]["a"]);
        return new Color(r, g, b, a);
    }
    /// <summary>
    /// 从LitJson.JsonData读取string类型
    /// </summary>
    /// <returns>The string by json.</returns>
    /// <param name="jd">Jd.</param>
    public static string GetStringByJson(JsonData jd)
    {
        return GetJsonString(jd);
    }
    /// <summary>
    /// 从LitJson.JsonData读取int类型
    /// </summary>
    /// <returns>The int by json.</returns>
    /// <param name="jd">Jd.</param>
    public static int GetIntByJson(JsonData jd)
    {
        return Convert.ToInt32(GetJsonString(jd));
    }
    /// <summary>
    /// 从LitJson.JsonData读取bool类型
    /// </summary>
    /// <returns>The boolean by json.</returns>
    /// <param name="jd">Jd.</param>
    public static bool GetBooleanByJson(JsonData jd)
    {
        return Convert.ToBoolean(GetJsonString(jd));
    }
    /// <summary>
    /// 从LitJson.JsonData读取float类型
    /// </summary>
    /// <returns>The float by json.</returns>
    /// <param name="jd">Jd.</param>
    public static float GetFloatByJson(JsonData jd)
    {
        return Convert.ToSingle(GetJsonString(jd));
    }
    /// <summary>
    /// LitJson值转String类型
    /// </summary>
    /// <returns>The json string.</returns>
    /// <param name="jd">Jd.</param>
    public static string GetJsonString(JsonData jd)
    {
        // Both null and empty text come back as null. The Convert-based readers then yield 0 or
        // false rather than throwing.
        if (jd == null)
            return null;
        if (string.IsNullOrEmpty(jd.ToString()))
            return null;
        return jd.ToString();
    }

    /// <summary>
    /// 从LitJson.JsonData读取List<string>类型
    /// </summary>
    /// <returns>The list string by json.</returns>
    /// <param name="jd">Jd.</param>
    public static List<string> GetListStringByJson(JsonData jd)
    {
        List<string> vList = new List<string>();
        // The input must be the one-element wrapper. Entries are read from jd[0] in index order.
        for (int i = 0; i < jd[0].Count; ++i)
        {
            vList.Add(GetStringByJson(jd[0][i]));
        }

        return vList;
    }
    /// <summary>
    /// 从LitJson.JsonData读取List<int>类型
    /// </summary>
    /// <returns>The list int by json.</returns>
    /// <param name="jd">Jd.</param>
    public static List<int> GetListIntByJson(JsonData jd)
    {
        List<int> vList = new List<int>();
        for (int i = 0; i < jd[0].Count; ++i)
        {
            vList.Add(GetIntByJson(jd[0][i]));
        }

        return vList;
    }
    /// <summary>
    /// 从LitJson.JsonData读取List<float>类型
    /// </summary>
    /// <returns>The list float by json.</returns>
    /// <param name="jd">Jd.</param>
    public static List<float> GetListFloatByJson(JsonData jd)
    {
        List<float> vList = new List<float>();
        for (int i = 0; i < jd[0].Count; ++i)
        {
            vList.Add(GetFloatByJson(jd[0][i]));
        }

        return vList;
    }
    /// <summary>
    /// 从LitJson.JsonData读取List<Vector3>类型
    /// </summary>
    /// <returns>The list vector3 by json.</returns>
    /// <param name="jd">Jd.</param>
    public static List<Vector3> GetListVector3ByJson(JsonData jd)
    {
        List<Vector3> vList = new List<Vector3>();
        for (int i = 0; i < jd[0].Count; ++i)
        {
            vList.Add(GetVector3ByJson(jd[0][i]));
        }

        return vList;
    }
}
