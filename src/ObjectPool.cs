/*
 * Keeps a stack of inactive clones of one prefab so callers can reuse GameObjects instead of
 * creating new ones each time. The constructor fills the stack with capacity deactivated clones.
 * Spawn pops one, or instantiates a fresh clone when the stack is empty, and Unspawn detaches the
 * object, deactivates it and pushes it back. The pool has no upper size: Unspawn pushes whatever
 * it is given and Spawn never refuses. Disposing through the XObject base destroys the instances
 * still on the stack; objects handed out and not returned are left alone.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class ObjectPool : XObject
{
    /// <summary>
    /// 用于实例化的质量对象
    /// </summary>
    private GameObject mPrefab = null;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="name">Prefab名字</param>
    /// <param name="capacity">池容量</param>
    public ObjectPool(string name, int capacity) : this(ResourceManager.Instance.LoadGameObject(name) as GameObject, capacity) { }
    /// <summary>
    /// 通用栈
    /// </summary>
    Stack<GameObject> mPool = new Stack<GameObject>();
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="prefab">prefab对象</param>
    /// <param name="capacity">池容量</param>
    public ObjectPool(GameObject prefab, int capacity)
    {
        // The prefab is kept so Spawn can clone it whenever the stack runs dry.
        mPrefab = prefab;
        // With capacity 0 nothing is pre-created, so every Spawn instantiates until objects are
        // returned.
        for (int i = 0; i < capacity; ++i)
        {
            GameObject go = MonoBehaviour.Instantiate(prefab);
            go.SetActive(false);
            mPool.Push(go);
        }
    }
    /// <summary>
    /// 对象品出
    /// </summary>
    /// <param name="active">是否激活</param>
    public GameObject Spawn(bool active = true)
    {
        if (mPool.Count > 0)
        {
            // A popped object keeps the transform it had when it was unspawned; with active false
            // it stays inactive.
            GameObject go = mPool.Pop();
            if (active)
            {
                go.SetActive(true);
            }
            return go;
        }
        else
        {
           
            // When the stack is empty a new instance is created and given the requested active state.
            GameObject go = MonoBehaviour.Instantiate(mPrefab);
            go.SetActive(active);
            return go;
        }
    }
    /// <summary>
    /// 对象品出
    /// </summary>
    /// <param name="pos">位置</param>
    /// <param name="qat">旋转量</param>
    /// <param name="active">是否激活</param>
    public GameObject Spawn(Vector3 pos, Quaternion qat, bool active = true)
    {
        if (mPool.Count > 0)
        {
            GameObject go = mPool.Pop();
            // Position and rotation are applied before activation, so the object appears in place.
            go.transform.position = pos;
            go.transform.rotation = qat;
            if (active)
            {
                go.SetActive(true);
            }
            return go;
        }
        else
        {
            
            GameObject go = MonoBehaviour.Instantiate(mPrefab, pos, qat);
            go.SetActive(active);
            return go;
        }
    }
    /// <summary>
    /// 对象放回
    /// </summary>
    /// <param name="go">输入对象</param>
    public void Unspawn(GameObject go)
    {
        if (go != null)
        {
            // SetParent(null) keeps the world pose and rewrites the local values, so the local
            // scale, position and rotation are saved first and restored afterwards.
            Vector3 scale = go.transform.localScale;
            Vector3 pos = go.transform.localPosition;
            Quaternion qat = go.transform.localRotation;
            go.transform.SetParent(null);
            go.transform.localScale = scale;
            go.transform.localPosition = pos;
            go.transform.localRotation = qat;
            go.SetActive(false);
            mPool.Push(go);
        }
    }
    /// <summary>
    /// 销毁
    /// </summary>
    protected override void OnDispose()
    {
        using (Stack<GameObject>.Enumerator etor = mPool.GetEnumerator())
        {
            while (etor.MoveNext())
            {
                // The null test skips pooled objects that were already destroyed elsewhere.
                if (etor.Current != null)
                {
                    MonoBehaviour.Destroy(etor.Current);
                }
            }
        }
        mPool.Clear();
        mPrefab = null;
    }
}
