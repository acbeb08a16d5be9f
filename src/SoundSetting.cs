/*
 * Binds two toggles to the persistent mixer and music volumes as on and off: on sets 1 and off
 * sets 0. At start, a stored 0 turns its toggle off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSetting : MonoBehaviour
{
    public Toggle music;
    public Toggle sound;
    void Start()
    {
        if (PersistentAudioSettings.MixerVolume == 0) sound.isOn = false;
        if (PersistentAudioSettings.MusicVolume == 0) music.isOn = false;
    }
    public void OnSound(bool ison)
    {
        if (ison)
            PersistentAudioSettings.MixerVolume = 1;
        else
            PersistentAudioSettings.MixerVolume = 0;
    }
    public void OnMusic(bool ison)
    {
        if (ison)
            PersistentAudioSettings.MusicVolume = 1;
        else
            PersistentAudioSettings.MusicVolume = 0;
    }
}
