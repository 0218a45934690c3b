using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene sound player. Effects and music go through the project's sound system (Helper.PlayAudio /
/// Helper.PlayBgm into AudioManager); effect N is m_clipNames[N]: 0 click, 1 page, 3 level over,
/// 4 hint, 5-7 praise, 8 pick up, 9-11 stars, 12 wrong, 13 fireworks.
/// </summary>
public class VoiceContorller : MonoBehaviour
{
    public static VoiceContorller Instence = null;

    public List<string> m_clipNames = new List<string>();
    public string m_bgmName;

    void Awake()
    {
        Instence = this;
    }

    void Start()
    {
        Helper.PlayBgm(m_bgmName);
    }

    void Update()
    {
        // Finished effects go back to their pool.
        AudioManager.Instance.Update(Time.deltaTime);
    }

    public void setBgAudio()
    {
        AudioManager.Instance.MuteOfMusic = PlayerAccountDB.GetSettingMusic != 1;
    }

    public void setSound()
    {
        AudioManager.Instance.MuteOfAudioEffect = PlayerAccountDB.GetSettingSound != 1;
    }

    public void PlayAudioClip(int index)
    {
        Helper.PlayAudio(m_clipNames[index]);
    }

    public void PlayClip_0() { PlayAudioClip(0); }
    public void PlayClip_1() { PlayAudioClip(1); }
    public void PlayClip_3() { PlayAudioClip(3); }
    public void PlayClip_4() { PlayAudioClip(4); }
    public void PlayClip_5() { PlayAudioClip(5); }
    public void PlayClip_6() { PlayAudioClip(6); }
    public void PlayClip_7() { PlayAudioClip(7); }
    public void PlayClip_8() { PlayAudioClip(8); }
    public void PlayClip_12() { PlayAudioClip(12); }
    public void PlayClip_13() { PlayAudioClip(13); }
}
