using System;
/// <summary>
/// 项目基类对象
/// </summary>
public abstract class XObject : IDisposable
{
    // 是否被释放
    private Boolean mDisposed = false;
    /// <summary>
    /// 构造函数
    /// </summary>
    protected XObject() { }
    /// <summary>
    /// 被释放的对象名字
    /// </summary>
    public String DebugName { get; set; }
    /// <summary>
    /// 析构函数
    /// </summary>
    ~XObject()
    {
        // Dispose(false) does nothing, so OnDispose only ever runs through an explicit Dispose
        // call.
        if (!mDisposed) Dispose(false);
    }
    /// <summary>
    /// 使用标准的委函数
    /// </summary>
    public void Dispose()
    {
        if (!mDisposed) Dispose(true);
    }
    /// <summary>
    /// 销毁
    /// </summary>
    /// <param name="disposing">逻辑释放</param>
    private void Dispose(Boolean disposing)
    {
        if (disposing)
        {
            // The flag is set before OnDispose runs, so a repeated Dispose call returns at once
            // and cleanup happens at most once.
            mDisposed = true;
            OnDispose();
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// 具体需要实现的自定义释放流程
    /// </summary>
    protected abstract void OnDispose();
}
