/*
 * Serializable group of the mission selection panels: an array for career mode and one panel each
 * for time trial and single race.
 */
using UnityEngine;

[System.Serializable]
public class MissionSelectionData
{
    public GameObject[] pnl_CareerMode;
    public GameObject pnl_TimeTrailMode;
    public GameObject pnl_SingleRaceMode;

    
}
