//----------------------------------------------------------------------------
// Singleton.cs
//
// 单例模式的基类，T是要继承的单例，T必须是一个类
//----------------------------------------------------------------------------

public class Singleton<T>
{
    /// <summary>
    /// The explicit static constructor keeps the type from being marked beforefieldinit, so
    /// m_instance is created when Singleton&lt;T&gt; is first accessed.
    /// </summary>
    static Singleton() { }

    protected Singleton()
    { }

    // 取得当前类的唯一静态类
    public static T Instance { get { return m_instance; } }

    // 当前类的唯一静态成员
    protected static readonly T m_instance = System.Activator.CreateInstance<T>();
}
