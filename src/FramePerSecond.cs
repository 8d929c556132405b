/*
 * Shows a frame-rate label on screen, refreshed once a second from the length of a single frame
 * rather than an average.
 */
using System.Collections;
using UnityEngine;


public class FramePerSecond : MonoBehaviour
{
    Rect fpsRect;
    GUIStyle style;
    private float deltaTime = 0.0f;
    float fps;

    void Start()
    {
        // The label has a fixed pixel position and size, so it lands at the same pixels on any
        // resolution.
        fpsRect = new Rect(800, 200, 400, 100);
        style = new GUIStyle();
        style.fontSize = 80;
        StartCoroutine(FrameRate());
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so the value stops refreshing while Time.timeScale is 0.
    /// </summary>
    IEnumerator FrameRate()
    {
        while (true)
        {
            fps = 1.0f / Time.deltaTime;
            yield return new WaitForSeconds(1);
        }
    }

    void OnGUI()
    {
        GUI.Label(fpsRect, " FPS : " + string.Format("{0:0}", fps), style);
    }
}
