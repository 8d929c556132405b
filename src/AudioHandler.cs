/*
 * Singleton holding three audio sources, for effects, music and the win sound; on start it sets
 * the effect and music volumes from saved settings.
 */
using UnityEngine;

public class AudioHandler : GenericSingleton<AudioHandler>
{
    #region PUBLIC_VARIABLES

    public AudioSource SoundAudioSource;
    public AudioSource MusicAudioSource;
    public AudioSource WinAudioSource;
    public AudioClip ButtonClickMusic;
    public AudioClip StarSound;
    public AudioClip WinSound;

    #endregion
    #region PRIVATE_VARIABLES


    #endregion
    #region UNITY_METHODS
    // Use this for initialization
    void Start()
    {
        // AudioFirstChange acts as a flag: 0, which is also what GetInt returns for a missing key,
        // means full volume, and 1 means the saved slider values are applied. Any other value
        // leaves the volumes as set in the scene.
        if (PlayerPrefs.GetInt("AudioFirstChange") == 0)
        {
            SoundAudioSource.volume = 1;
            MusicAudioSource.volume = 1;
        }

        if (PlayerPrefs.GetInt("AudioFirstChange") == 1)
        {
            SoundAudioSource.volume = PlayerPrefs.GetFloat("SoundSliderValue");
            MusicAudioSource.volume = PlayerPrefs.GetFloat("MusicSliderValue");
        }
    }

    #endregion

    /// <summary>
    /// Same effect as FnUiMusic: true calls Play and false calls Stop on the shared music source.
    /// </summary>
    public void FnGamePlayMusic(bool isPlay)
    {
        if (isPlay)
        {
            MusicAudioSource.Play();
        }

        if (!isPlay)
        {
            MusicAudioSource.Stop();
        }
    }

    public void FnUiMusic(bool isPlay)
    {
        if (isPlay)
        {
            MusicAudioSource.Play();
        }

        if (!isPlay)
        {
            MusicAudioSource.Stop();
        }
    }

    /// <summary>
    /// PlayOneShot lets quick repeated clicks overlap.
    /// </summary>
    public void FnSoundButtonClick()
    {
        SoundAudioSource.PlayOneShot(ButtonClickMusic);
    }

    public void FncWiningSound()
    {
        WinAudioSource.PlayOneShot(WinSound);
    }
}
