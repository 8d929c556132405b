/*
 * Reloads the active scene asynchronously and unparents its object each time it is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Test : MonoBehaviour
{
    public void FncLoad() {
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
    }
    
    void OnEnable() {
        transform.parent = null;
    }
}
