/// <summary>
/// The only progress state defined is e_Done, value 0.
/// </summary>
public enum EnumProgressState
{
    e_Done,
}
