/*
 * Plays looping background music and one-shot sounds loaded from Resources paths, both gated by an
 * on/off flag kept in PlayerPrefs that defaults to on. Each AudioSource is added to the
 * singleton's own object the first time it is needed.
 */
using UnityEngine;

public class AudioClipConfig
{
    public const string BgClip = "Audio/bg";
    public const string CupMaxClip = "Audio/cupmax";
    public const string WinClip = "Audio/win";
}

public class AudioManager : UnityDoDesSingle<AudioManager>
{
    AudioSource bgSource;
    AudioSource soundSource;

    public bool GetAudioOn_Off()
    {
        return PlayerPrefs.GetInt("AudioManagerOn_Off", 1) == 1;
    }

    public void SetAudioOn_Off(bool on)
    {
        PlayerPrefs.SetInt("AudioManagerOn_Off", on ? 1 : 0);
        // Before the first PlayBg there is no background source, so only the saved flag changes.
        if (bgSource == null) return;
        if (on) bgSource.Play();
        else bgSource.Stop();
    }

    /// <summary>
    /// 循环播放背景音乐
    /// </summary>
    public void PlayBg(string clip)
    {
        if (bgSource == null) bgSource = gameObject.AddComponent<AudioSource>();
        bgSource.clip = Resources.Load<AudioClip>(clip);
        bgSource.loop = true;
        // The clip is assigned even with audio off, so switching audio on later plays it.
        if (!GetAudioOn_Off()) return;
        Debug.Log("播放背景音乐 " + clip);
        bgSource.Play();
    }

    /// <summary>
    /// 播放一次音效
    /// </summary>
    public void PlaySound(string clip, float delay = 0)
    {
        if (!GetAudioOn_Off()) return;
        if (soundSource == null) soundSource = gameObject.AddComponent<AudioSource>();
        DelayedUtility.Get.DelayedFunc(() =>
        {
            Debug.Log("播放音效 " + clip);
            soundSource.clip = Resources.Load<AudioClip>(clip);
            soundSource.Play();
        }, delay);
    }
}
