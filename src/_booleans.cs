/*
 * Serializable game state flags; IsGameStart gates the ranking in RoadPositionSystem.Update.
 */
using UnityEngine;

[System.Serializable]
public class _booleans
{
    public bool IsActive_pnlMainManu;
    public bool IsGameStart;
    public bool IsAnimatedCameraCompleted;
}
