/*
 * Implements IResourceManager on top of Unity's Resources folder, with no download or preparation
 * step. PrepareSystem runs its callback at once and returns a ProgressData that reports a
 * finished, full state. Loads are synchronous Resources.Load calls that log an error and return
 * null on a miss. The async variants wait one frame and then do the same synchronous load.
 */
using System;
using System.Collections;
using UnityEngine;

public class ResResourceManager : IResourceManager
{
    /// <summary>
    /// Every property returns a constant, so progress readers see completion immediately.
    /// </summary>
    public class ProgressData : IProgress
    {
        public ProgressData()
        {

        }

        public EnumProgressState CurrentState
        {
            get
            {
                //始终返回下载结束
                return EnumProgressState.e_Done;
            }
        }
        public float Value
        {
            get
            {
                //读取资源的时候始终返回满进度
                return 1f;
            }
        }
        public long AllSize
        {
            get
            {
                //读取资源的时候需要下载的资源大小一直返回1
                return 1;
            }
        }
        public long CurrentSize
        {
            get
            {
                //读取资源的时候下载的资源大小一直返回1
                return 1;
            }
        }
        public int AllStepCount
        {
            get
            {
                //读取资源的时候始终返回总个数为1
                return 1;
            }
        }
        public int CurrentStep
        {
            get
            {
                //读取资源时候始终返回满个数1
                return 1;
            }
        }
    }

    public ResResourceManager() { }
    public void Refresh()
    {

    }

    public IProgress PrepareSystem(Action finishCallback)
    {
        if (finishCallback != null)
        {
            // The callback runs before the progress object is returned, so the caller's completion
            // code executes inside this call.
            finishCallback();
        }
        return new ProgressData();
    }

    /// <summary>
    /// Unloading by path does nothing here; only the object overload frees anything.
    /// </summary>
    public void UnloadAsset(string asset)
    {

    }

    public void UnloadAsset(UnityEngine.Object obj)
    {
        if (obj != null)
        {
            Resources.UnloadAsset(obj);
        }
    }

    public void CollectionRegister(ref Action collection, ref Action resetRefrence)
    {

    }

    public T LoadAsset<T>(string asset) where T : UnityEngine.Object
    {
        T result = Resources.Load<T>(asset);
        if (result == null)
        {
            Debug.LogError("failed to load: " + asset);
            return null;
        }
        return result;
    }

    public UnityEngine.Object LoadAsset(string asset, Type type)
    {
        UnityEngine.Object result = Resources.Load(asset, type);
        if (result == null)
        {
            Debug.LogError("failed to load: " + asset);
            return null;
        }
        return result;
    }

    public IEnumerator LoadAssetAsync<T>(string asset, Action<T> callback) where T : UnityEngine.Object
    {
        // Yielding null delays one frame. The method does nothing unless it is run as a coroutine,
        // for example through StartCoroutine, and the callback may receive null.
        yield return null;
        if (callback != null)
        {
            callback(LoadAsset<T>(asset));
        }
    }

    public IEnumerator LoadAssetAsync(string asset, Type type, Action<UnityEngine.Object> callback)
    {
        yield return null;
        if (callback != null)
        {
            callback(LoadAsset(asset, type));
        }
    }

    /// <summary>
    /// No snapshot text and no file listing are produced: this returns an empty string and GetFiles
    /// returns null.
    /// </summary>
    public string SnapShot()
    {
        return string.Empty;
    }

    public string[] GetFiles(string path)
    {
        return null;
    }

}
