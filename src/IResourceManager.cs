/*
 * Loads and unloads assets by path, either directly or as coroutines whose callbacks receive the
 * loaded asset. The generic forms accept only UnityEngine.Object types.
 */
using System;
using System.Collections;

/// <summary>
/// 资源加载接口
/// </summary>
public interface IResourceManager
{
    IProgress PrepareSystem(Action finishCallback);
    T LoadAsset<T>(string assetPath) where T : UnityEngine.Object;
    UnityEngine.Object LoadAsset(string assetPath, Type type);
    IEnumerator LoadAssetAsync<T>(string assetPath, Action<T> callback) where T : UnityEngine.Object;
    IEnumerator LoadAssetAsync(string assetPath, Type type, Action<UnityEngine.Object> callback);
    void UnloadAsset(string assetPath);
    void UnloadAsset(UnityEngine.Object obj);
    string[] GetFiles(string path);
    void Refresh();
    string SnapShot();
}
