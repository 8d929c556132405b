/*
 * Loads scenes asynchronously and, every frame, unpauses global audio while the active scene is
 * one of two named scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
	 
	string sceneName;

	public void FncLoadScene(string ScaneName)
	{
        // From the scene named LoadingScene, the argument is ignored and GamePlay is always
        // loaded.
        if (SceneManager.GetActiveScene().name == "LoadingScene")
        {
            SceneManager.LoadSceneAsync("GamePlay");
        }
        else
        {
            SceneManager.LoadSceneAsync(ScaneName);
        }
       

    }

    private void Update()
    {
        FncGetActiveScene();
    }

    void FncGetActiveScene()
    {
        sceneName = SceneManager.GetActiveScene().name;

        // Other scenes are not touched, so an audio pause set there stays in place.
        switch (sceneName)
        {
            case "LoadingMainMenu":
                if (AudioListener.pause)
                {
                    AudioListener.pause = false;
                }

                break;
            case "SceneStart":
                if (AudioListener.pause)
                {
                    AudioListener.pause = false;
                }

                break;



        }
    }
}
