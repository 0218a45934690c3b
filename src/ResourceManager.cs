/*
 * Singleton facade whose methods forward to the IResourceManager held by ResourceManagerMaker. It
 * adds helpers that load a GameObject, an object of a given type, or a TextAsset wrapped in a
 * StreamReader. The backing manager is looked up on every call, and the first lookup creates it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.IO;

/// <summary>
/// 资源加载器，封装资源加载过程和管理已加载的资料。
/// </summary>
public sealed class ResourceManager : Singleton<ResourceManager>, IResourceManager
{

    IResourceManager ResInstance { get { return ResourceManagerMaker.Instance; } }
    public UnityEngine.Object LoadGameObject(string name)
    {
        return ResInstance.LoadAsset(name, typeof(GameObject));
    }

    public UnityEngine.Object LoadObject(string name, Type type)
    {
        return ResInstance.LoadAsset(name, type);
    }

    /// <summary>
    /// The text asset must exist; if it is missing, textAsset is null and this throws. The reader decodes
    /// with Encoding.Default, and the caller owns it and should dispose it.
    /// </summary>
    public StreamReader LoadText(string name)
    {
        TextAsset textAsset = ResInstance.LoadAsset<TextAsset>(name);

        // The stream wraps the asset's byte array, so the text is read from memory.
        MemoryStream stream = new MemoryStream(textAsset.bytes);

        return new StreamReader(stream, Encoding.Default);
    }

    public void UnloadAsset(string assetPath)
    {
        ResInstance.UnloadAsset(assetPath);
    }

    public void UnloadAsset(UnityEngine.Object obj)
    {
        ResInstance.UnloadAsset(obj);
    }
    public string[] GetFiles(string path)
    {
        return ResInstance.GetFiles(path);
    }

    /// <summary>
    /// Unlike the other members, this one is empty and does not forward to the backing manager.
    /// </summary>
    public void CollectionRegister(ref Action action1, ref Action action2)
    {
    }

    public void Refresh()
    {
        ResInstance.Refresh();
    }
    #region IResourceManager接口实现
    public IProgress PrepareSystem(Action finishCallback)
    {
        return ResInstance.PrepareSystem(finishCallback);
    }

    public T LoadAsset<T>(string assetPath) where T : UnityEngine.Object
    {
        return ResInstance.LoadAsset<T>(assetPath);
    }

    public UnityEngine.Object LoadAsset(string assetPath, Type type)
    {
        return ResInstance.LoadAsset(assetPath, type);
    }

    public IEnumerator LoadAssetAsync<T>(string assetPath, Action<T> callback) where T : UnityEngine.Object
    {
        // Returns the backing manager's enumerator unchanged; the caller still has to run it as a
        // coroutine.
        return ResInstance.LoadAssetAsync(assetPath, callback);
    }

    public IEnumerator LoadAssetAsync(string assetPath, Type type, Action<UnityEngine.Object> callback)
    {
        return ResInstance.LoadAssetAsync(assetPath, type, callback);
    }

    public string SnapShot()
    {
        return ResInstance.SnapShot();
    }

    /// <summary>
    /// Calls Unity directly rather than the backing manager, asking it to release assets that are
    /// no longer referenced; Unity does this asynchronously.
    /// </summary>
    public void UnLoad()
    {
        //清理资源
        Resources.UnloadUnusedAssets();
    }

    #endregion
}
