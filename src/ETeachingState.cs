/// <summary>
/// Six teaching stages, declared from e_idle (0) to e_end (5).
/// </summary>
public enum ETeachingState
{
    e_idle,
    e_finger,
    e_drag,
    e_mask,
    e_arrow,
    e_end,
}
