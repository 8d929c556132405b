/*
 * Per-scene bootstrap that creates the UI, audio and ads manager prefabs when the matching flag is
 * set and no such object exists yet, and keeps the screen from sleeping.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelInit : MonoBehaviour
{
    #region PUBLIC_VARIABLES
    public bool isCreateUiManager;
    public bool isCreateAudioHandler;
    public bool isCreateAdsManager;
    public _Prefabs ClsPrefabs;
    #endregion

    #region UNITY_METHODS

    private void OnEnable()
    {
        // The existence check prevents a second copy when a scene is entered again while an
        // earlier manager still exists.
        if (!FindObjectOfType<UiManager>() && isCreateUiManager)
        {
            Instantiate(ClsPrefabs.UiManagerPrefab, Vector3.zero, Quaternion.identity);
        }

        if (!FindObjectOfType<AudioHandler>() && isCreateAudioHandler)
        {
            Instantiate(ClsPrefabs.AudioHandlerPrefab, Vector3.zero, Quaternion.identity);
        }

        if (!FindObjectOfType<AdsManager>() && isCreateAdsManager)
        {
            Instantiate(ClsPrefabs.AdsManagerPrefab, Vector3.zero, Quaternion.identity);
        }

    }

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    #endregion
}

[System.Serializable]
public class _Prefabs

{
    public GameObject UiManagerPrefab; 
    public GameObject AudioHandlerPrefab; 
    public GameObject AdsManagerPrefab;
}
