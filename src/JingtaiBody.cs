/*
 * Holds the audio source used for a hit sound; no behavior.
 */
using UnityEngine;

public class JingtaiBody : MonoBehaviour
{
    public AudioSource hitSound;
}
