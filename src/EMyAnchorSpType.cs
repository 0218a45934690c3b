/// <summary>
/// Four screen sides; GameScene anchors the leaf with e_left.
/// </summary>
public enum EMyAnchorSpType
{
    e_left,
    e_right,
    e_top,
    e_bottom,
}
