/// <summary>
/// 资源准备进度
/// </summary>
public interface IProgress
{
    /// <summary>
    /// EnumProgressState defines only e_Done, so that is the only named value this can report.
    /// </summary>
    EnumProgressState CurrentState { get; }
    float Value { get; }
    long AllSize { get; }
    long CurrentSize { get; }
    int AllStepCount { get; }
    int CurrentStep { get; }
}
