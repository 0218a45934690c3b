/*
 * Maps a prefab name to one shared ObjectPool, creating the pool the first time GetPool is asked
 * for that name, and disposes every pool on Destroy.
 */
using System.Collections.Generic;
/// <summary>
/// 对象池管理器
/// </summary>
public sealed class ObjectPoolManager : Singleton<ObjectPoolManager>
{
    /// <summary>
    /// 对象池存储器
    /// </summary>
    Dictionary<string, ObjectPool> mPoolHash = new Dictionary<string, ObjectPool>();
    /// <summary>
    /// 对象池存储器
    /// </summary>
    public Dictionary<string, ObjectPool> PoolHash
    {
        get { return mPoolHash; }
    }
    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        using (Dictionary<string, ObjectPool>.Enumerator etor = mPoolHash.GetEnumerator())
        {
            while (etor.MoveNext())
            {
                // Each pool destroys its idle instances before the map is cleared, so a later
                // GetPool builds a new pool.
                etor.Current.Value.Dispose();
            }
        }
        mPoolHash.Clear();
    }
    /// <summary>
    /// 得到对象池
    /// </summary>
    /// <param name="name">prefab名字/键值</param>
    /// <param name="capacity">池容量</param>
    public ObjectPool GetPool(string name, int capacity = 0)
    {
        ObjectPool pool = null;
        // Capacity only matters on the first request for a name; later calls return the existing
        // pool whatever capacity they pass.
        if (!mPoolHash.TryGetValue(name, out pool))
        {
            pool = new ObjectPool(name, capacity);
            mPoolHash.Add(name, pool);
        }
        return pool;
    }
}
