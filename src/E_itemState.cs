/// <summary>
/// Four item states; e_null (0) is an unset field's value.
/// </summary>
public enum E_itemState
{
    e_null,
    e_unFinish,
    e_finish,
    e_full,
}
