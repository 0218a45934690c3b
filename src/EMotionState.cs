/// <summary>
/// Three motion states; e_null is value 0, the default.
/// </summary>
public enum EMotionState
{
    e_null,
    e_place,
    e_shaking,
}
