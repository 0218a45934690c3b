/// <summary>
/// Two move types; LevelPrefab gives fixed levels e_toAndFro by default.
/// </summary>
public enum E_moveType
{
    e_toAndFro,
    e_loop,
}
