/// <summary>
/// GameScene gives picture slots e_center and outline slots e_right.
/// </summary>
public enum E_itemType
{
    e_center,
    e_right,
}
