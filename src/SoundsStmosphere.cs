/*
 * Fades a crowd ambience loop toward a set volume while the bus door is open and toward silence
 * while it is closed. It also plays boarding and alighting clips picked at random from pools.
 * OpenBusDoor clears the once-per-opening flags, so each PlayRandom call plays at most one clip at
 * once plus one delayed clip per door opening. Instance is set in Awake, so other components reach
 * the most recently awakened copy.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SoundsStmosphere : MonoBehaviour {

    public static SoundsStmosphere Instance = null;

    public float doorOpenHumanSoundVolume;
    public bool isDoorOpen;
    public float soundVolumeLerpSpeed;

    public AudioSource humanSounds;

    public float getOnDistanceOffset = 1f;
    public float getOffDistanceOffset = 0.5f;

    public Vector2 randomGetOnSoundInterval;

    public int getOnCount = 2;
    public List<AudioSource> getOnBusSounds=new List<AudioSource>();
    public List<AudioSource> useGetOnBusSounds = new List<AudioSource>();

    public int getOffCount = 2;
    public List<AudioSource> getOffBusSounds = new List<AudioSource>();
    public List<AudioSource> useGetOffBusSounds = new List<AudioSource>();

    void Awake()
    {
        Instance = this;
    }

    public bool hasPlayGetOnSound;
    public bool hasPlayGetOffSound;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isDoorOpen)
        {
            // Lerp with speed times deltaTime is an exponential approach. With speed 2 at 60 fps,
            // each frame covers about 3.3% of the remaining gap, so the volume closes in on the
            // target without landing on it exactly.
            humanSounds.volume=Mathf.Lerp(humanSounds.volume,doorOpenHumanSoundVolume,soundVolumeLerpSpeed*Time.deltaTime);
        }
        else
        {
            humanSounds.volume=Mathf.Lerp(humanSounds.volume,0,soundVolumeLerpSpeed*Time.deltaTime);
        }
	}

    public void PlayRandomGetOnSounds()
    {
        if (hasPlayGetOnSound == true)
            return;
        // The flag is set before playing, so repeat calls while the door stays open are ignored
        // until OpenBusDoor clears it.
        hasPlayGetOnSound = true;
        Debug.Log ("PlayRandomGetOnSounds"+Time.time);
        PlayRandomSoundInList(ref getOnBusSounds,ref useGetOnBusSounds);
        // A second clip from the same pool plays after a random delay between the interval's x and
        // y seconds.
        DOVirtual.DelayedCall(Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y),
            ()=> { PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds); });
    }

    /// <summary>
    /// freeList holds clips not yet played and usedList holds played ones. When freeList empties,
    /// every used clip moves back, so each clip plays once before any clip repeats.
    /// </summary>
    public void PlayRandomSoundInList(ref List<AudioSource> freeList,ref List<AudioSource> usedList)
    {
        if (freeList.Count < 1)
        {
            freeList.AddRange(usedList);
            usedList.Clear();
            
        }
        if (freeList.Count > 0)
        {
            // The modulo keeps the index in 0..Count-1. For example, with Count 3 a draw of 157
            // gives index 1.
            var targetAudioSource = freeList[Random.Range(0, freeList.Count*100) % freeList.Count];
            freeList.Remove(targetAudioSource);
            usedList.Add(targetAudioSource);
            targetAudioSource.Play();
        }
    }

    public void PlayRandomGetOffSounds()
    {
        if (hasPlayGetOffSound == true)
            return;
        Debug.Log ("PlayRandomGetOffSounds"+Time.time);
        hasPlayGetOffSound=true;
        PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);
        // This delay is drawn from randomGetOnSoundInterval, the same range the boarding sounds
        // use.
        DOVirtual.DelayedCall(Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y),
            () => { PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds); });
    }

    public void OpenBusDoor()
    {
        Debug.Log ("OpenBusDoor"+Time.time);
        hasPlayGetOnSound=false;
        hasPlayGetOffSound = false;
        isDoorOpen = true;
    }

    public void CloseBusDoor()
    {
        Debug.Log ("CloseBusDoor"+Time.time);
        isDoorOpen=false;
    }

}
