/*
 * Randomly squeezes a message and/or a button horizontally on repeating timers, with the two flags
 * picking which at start.
 */
using UnityEngine;

public class UIAnimations : MonoBehaviour
{
    public bool isNameText;
    public bool IsPlayButton;
    public RectTransform MessageRectTransform;
    public RectTransform ButtonRectTransform;

    void Start()
    {
        if (isNameText) {
            // Starts immediately and repeats every 0.2 seconds; the method is looked up by name,
            // so renaming it silently stops this.
            InvokeRepeating("FncMessageMoveText", 0f, 0.2f);
        }
        if (IsPlayButton) {
            InvokeRepeating("FncButtonTransform", 0f, 1f);
        }
    }

    void FncMessageMoveText() {
        float x = Random.Range(0.8f, 1f);
        MessageRectTransform.localScale = new Vector3(x, 1, 1);
    }

    void FncButtonTransform() {
        // Only the width varies, from 60% to 100%, while height and depth stay at 1.
        float x = Random.Range(0.6f, 1f);
        ButtonRectTransform.localScale = new Vector3(x, 1, 1);
    }
}
