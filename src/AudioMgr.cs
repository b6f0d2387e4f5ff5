using UnityEngine;

/// <summary>
/// Background music loops on one source and sounds play once on another, both on an object kept
/// across scene loads.
/// </summary>
public class AudioMgr : SingletonBase<AudioMgr>
{
    private AudioSource bkMusic;
    private AudioSource soundSource;
    public float bkValue = 1;
    public float soundValue = 1;

    public AudioMgr()
    {
        GameObject obj = new GameObject("AudioMgr");
        GameObject.DontDestroyOnLoad(obj);
        bkMusic = obj.AddComponent<AudioSource>();
        soundSource = obj.AddComponent<AudioSource>();
    }

    public void PlayBKMusic(string name)
    {
        bkMusic.clip = Resources.Load<AudioClip>("Music/BK/" + name);
        bkMusic.loop = true;
        bkMusic.volume = bkValue;
        bkMusic.Play();
    }

    public void ChangeBKValue(float value)
    {
        bkValue = value;
        bkMusic.volume = bkValue;
    }

    public void PlaySound(string name)
    {
        soundSource.clip = Resources.Load<AudioClip>("Music/Sound/" + name);
        soundSource.volume = soundValue;
        soundSource.Play();
    }

    public void ChangeSoundValue(float value)
    {
        soundValue = value;
    }
}
