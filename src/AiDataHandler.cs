/*
 * Per-car AI data: a name and a lap counter that FinishPoint increments.
 */
using UnityEngine;

public class AiDataHandler : MonoBehaviour
{
    public string AiPlayerName;
    public int CountPassingLap;
}
