/*
 * Serializable pair of an audio source and the countdown clips.
 */
using UnityEngine;
 

[System.Serializable]
public class _Audios
{
    public AudioSource _AudioSource;
    public AudioClip[] CountDown;

}
