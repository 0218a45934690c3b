/// <summary>
/// 读取资源的管理类实例
/// </summary>
public class ResourceManagerMaker
{
    private static IResourceManager m_instance;

    public static IResourceManager Instance
    {
        get
        {
            // Created lazily on first access and reused for the rest of the run.
            if (m_instance == null)
            {
                m_instance = ResourceManagerFactory.CreateInstance();
            }
            return m_instance;
        }
    }
    private class ResourceManagerFactory
    {
        /// <summary>
        /// The mode argument is ignored; every call builds a Resources-based ResResourceManager.
        /// </summary>
        public static IResourceManager CreateInstance(object mode = null)
        {
            return new ResResourceManager();
        }
    }
}
