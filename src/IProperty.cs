using LitJson;

/// <summary>
/// 属性表的一行
/// </summary>
public interface IProperty
{
    void Deserialize(JsonData jd);
}
