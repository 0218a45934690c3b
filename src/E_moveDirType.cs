/// <summary>
/// Two axes; GameScene sets every level to e_upAndDown.
/// </summary>
public enum E_moveDirType
{
    e_upAndDown,
    e_leftAndRight,
}
