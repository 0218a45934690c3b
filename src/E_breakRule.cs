/// <summary>
/// Three rules; GameScene builds level prefabs using each of them.
/// </summary>
public enum E_breakRule
{
    e_rule_1,
    e_rule_2,
    e_rule_3,
}
