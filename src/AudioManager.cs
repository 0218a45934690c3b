/*
 * Tracks one background-music source plus a set of sound-effect sources that are borrowed from
 * ObjectPoolManager, and decides whether each is muted from a global flag and separate music and
 * effect flags. mAudioHash groups the live effect sources by resource name. Play adds sources to
 * it, Update returns finished ones to their pool each tick, and Destroy returns everything. Each
 * spawned object is renamed to its resource name, so the pool it came from can later be found from
 * gameObject.name alone. Init should run first so the mute flags reflect the saved player
 * settings.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音频管理器
/// </summary>
public sealed class AudioManager : Singleton<AudioManager>
{
    /// <summary>
    /// 背景音乐资源
    /// </summary>
    private AudioSource mBgmSource;

    /// <summary>
    /// Scratch map rebuilt by every Update call, holding only the sources found not playing during
    /// that pass, keyed like mAudioHash.
    /// </summary>
    private Dictionary<string, List<AudioSource>> mHandleHash = new Dictionary<string, List<AudioSource>>();
    /// <summary>
    /// Live effect sources keyed by resource name; a key is removed once its list becomes empty.
    /// </summary>
    private Dictionary<string, List<AudioSource>> mAudioHash = new Dictionary<string, List<AudioSource>>();

    /// <summary>
    /// 标识是否静音
    /// </summary>
    private bool mMute;
    /// <summary>
    /// A category is muted when either mMute or its own flag is set; the music flag is pushed to
    /// the current BGM source as soon as it changes.
    /// </summary>
    private bool mMuteOfMusic;
    private bool mMuteOfAudioEffect;
    public bool MuteOfMusic
    {
        get
        {
            return mMuteOfMusic;
        }
        set
        {
            mMuteOfMusic = value;
            if (mBgmSource != null)
            {
                mBgmSource.mute = mMute || mMuteOfMusic ? true : false;
            }
        }
    }
    public bool MuteOfAudioEffect
    {
        get
        {
            return mMuteOfAudioEffect;
        }
        set
        {
            // Only stores the flag; playing effect sources pick it up on the next Update, and new
            // ones get it in Play.
            mMuteOfAudioEffect = value;
        }
    }

    /// <summary>
    /// 初始化音频管理器
    /// </summary>
    public void Init()
    {
        EnterLoadMusicAndSound();
    }

    void EnterLoadMusicAndSound()
    {
        // A stored value of 1 means enabled; any other value mutes that category. Assigning
        // through the property also updates an existing BGM source.
        if(PlayerAccountDB.GetSettingMusic == 1)
        {
            MuteOfMusic = false;
        }
        else
        {
            MuteOfMusic = true;
        }

        if (PlayerAccountDB.GetSettingSound == 1)
        {
            MuteOfAudioEffect = false;
        }
        else
        {
            MuteOfAudioEffect = true;
        }
    }
    /// <summary>
    /// 销毁音频管理器
    /// </summary>
    public void Destroy()
    {
        // Every tracked effect object goes back to the pool named after it before both maps are
        // cleared.
        foreach (KeyValuePair<string, List<AudioSource>> item in mAudioHash)
        {
            List<AudioSource> list = item.Value;
            foreach (AudioSource audio in list)
            {
                if (audio != null)
                {
                    ObjectPoolManager.Instance.GetPool(audio.gameObject.name).Unspawn(audio.gameObject);
                }
            }
        }
        mAudioHash.Clear();
        mHandleHash.Clear();

        if (mBgmSource != null)
        {
            ObjectPoolManager.Instance.GetPool(mBgmSource.gameObject.name).Unspawn(mBgmSource.gameObject);
            mBgmSource = null;
        }
    }

    /// <summary>
    /// 更新音频管理器
    /// </summary>
    /// <param name="fTick"></param>
    public void Update(float fTick)
    {
        // Finished sources are gathered first and released in a second loop, because removing
        // entries from mAudioHash or its lists while enumerating them would throw. This also
        // releases sources that Stop has halted.
        mHandleHash.Clear();
        foreach (KeyValuePair<string, List<AudioSource>> item in mAudioHash)
        {
            List<AudioSource> list = item.Value;
            foreach (AudioSource audioSource in list)
            {
                audioSource.mute = mMute || mMuteOfAudioEffect ? true : false;
                if (!audioSource.isPlaying)
                {
                    List<AudioSource> handle = null;
                    if (mHandleHash.ContainsKey(item.Key))
                    {
                        handle = mHandleHash[item.Key];
                    }
                    else
                    {
                        handle = new List<AudioSource>();
                        mHandleHash.Add(item.Key, handle);
                    }
                    handle.Add(audioSource);
                }
            }
        }

        foreach (KeyValuePair<string, List<AudioSource>> item in mHandleHash)
        {
            List<AudioSource> list = mAudioHash[item.Key];
            foreach (AudioSource audio in item.Value)
            {
                ObjectPoolManager.Instance.GetPool(audio.gameObject.name).Unspawn(audio.gameObject);
                list.Remove(audio);
            }
            // Dropping the empty list keeps Stop and CheckInstanceCount from seeing a name with no
            // sources.
            if (list.Count == 0)
            {
                mAudioHash.Remove(item.Key);
            }
        }
    }
    /// <summary>
    /// Counts live effect objects whose name matches across all lists. Example: with instanceCount
    /// 3 and two copies tracked, 2 &lt; 3 returns true; a third copy makes it false.
    /// </summary>
    private bool CheckInstanceCount(string name, int instanceCount)
    {
        int instanceNumber = 0;
        foreach (KeyValuePair<string, List<AudioSource>> item in mAudioHash)
        {
            List<AudioSource> list = item.Value;
            foreach (AudioSource audio in list)
            {
                if (audio.gameObject.name == name)
                {
                    instanceNumber++;
                }
            }
        }
        if (instanceNumber < instanceCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name"></param>
    public AudioSource PlayBgm(string name)
    {
        GameObject objBgm = ObjectPoolManager.Instance.GetPool(name).Spawn(true);
        // The rename lets StopBgm, Destroy and later PlayBgm calls find the right pool from the
        // object name.
        objBgm.name = name;

        AudioSource bgmSource = objBgm.GetComponent<AudioSource>();
        bgmSource.mute = mMute || mMuteOfMusic ? true : false;
        // The new source is prepared before the old one is stopped and pooled, so mBgmSource
        // always ends up holding the newest source.
        if (mBgmSource != null)
        {
            mBgmSource.Stop();
            ObjectPoolManager.Instance.GetPool(mBgmSource.gameObject.name).Unspawn(mBgmSource.gameObject);
        }
        mBgmSource = bgmSource;

        return bgmSource;
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="name"></param>
    public AudioSource Play(string name, int instanceCount = 3)
    {
        // A null or empty name, or a name already at its instance limit, plays nothing and returns
        // null.
        if (string.IsNullOrEmpty(name) || !CheckInstanceCount(name, instanceCount))
        {
            return null;
        }
        List<AudioSource> list = null;
        if (!mAudioHash.ContainsKey(name))
        {
            list = new List<AudioSource>();
            mAudioHash.Add(name, list);
        }
        else
        {
            list = mAudioHash[name];
        }

        GameObject objAudio = ObjectPoolManager.Instance.GetPool(name).Spawn(true);
        objAudio.name = name;
        AudioSource source = objAudio.GetComponent<AudioSource>();
        source.mute = mMute || mMuteOfAudioEffect ? true : false;
        source.Play();
        list.Add(source);
        return source;
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void StopBgm()
    {
        if (mBgmSource != null)
        {
            mBgmSource.Stop();
            ObjectPoolManager.Instance.GetPool(mBgmSource.gameObject.name).Unspawn(mBgmSource.gameObject);
            mBgmSource = null;
        }
    }

    /// <summary>
    /// 停止指定的音效
    /// </summary>
    /// <param name="name"></param>
    /// <param name="justStopFirst">是否只停止第一个</param>
    public void Stop(string name, bool justStopFirst = false)
    {
        if (!mAudioHash.ContainsKey(name))
        {
            return;
        }

        List<AudioSource> list = mAudioHash[name];
        if (list == null || list.Count == 0)
        {
            return;
        }
        // Stopped sources stay in the list until the next Update sees them as not playing and
        // pools them.
        if (justStopFirst)
        {
            list[0].Stop();
        }
        else
        {
            foreach (AudioSource audio in list)
            {
                audio.Stop();
            }
        }
    }
}
