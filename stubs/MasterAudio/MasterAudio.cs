// Stand-in for the Master Audio asset: one AudioSource a sound name, under a "MasterAudio" object
// kept across scenes, played at the asked volume times the saved mixer volume. Written from the
// scripts' calls, not Master Audio's code; every sound is a silent one-second clip.
using UnityEngine;

namespace DarkTonic.MasterAudio { }

public class PlaySoundResult
{
    public AudioSource ActingVariation;
}

public static class MasterAudio
{
    static GameObject holder;

    static AudioSource Source(string soundName)
    {
        if (holder == null)
        {
            holder = new GameObject("MasterAudio");
            Object.DontDestroyOnLoad(holder);
        }
        Transform found = holder.transform.Find(soundName);
        if (found != null) return found.GetComponent<AudioSource>();
        GameObject sound = new GameObject(soundName);
        sound.transform.parent = holder.transform;
        AudioSource source = sound.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = soundName, length = 1 };
        return source;
    }

    public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1)
    {
        AudioSource source = Source(sType);
        source.volume = volumePercentage * PersistentAudioSettings.MixerVolume;
        source.Play();
        return new PlaySoundResult { ActingVariation = source };
    }

    public static void StopAllOfSound(string sType) { Source(sType).Stop(); }

    public static void StopEverything()
    {
        if (holder == null) return;
        foreach (AudioSource source in holder.GetComponentsInChildren<AudioSource>(true)) source.Stop();
    }
}

/// <summary>The player's volumes, kept in PlayerPrefs; 1 until set.</summary>
public static class PersistentAudioSettings
{
    public static float MixerVolume
    {
        get { return PlayerPrefs.GetFloat("MixerVolume", 1); }
        set { PlayerPrefs.SetFloat("MixerVolume", value); }
    }

    public static float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("MusicVolume", 1); }
        set { PlayerPrefs.SetFloat("MusicVolume", value); }
    }
}
