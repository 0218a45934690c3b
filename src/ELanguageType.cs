/// <summary>
/// Two language choices: e_en (value 0) and e_cn (value 1).
/// </summary>
public enum ELanguageType
{
    e_en,
    e_cn,
}
