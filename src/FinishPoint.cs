/*
 * Trigger at the finish line that, once the game has started, counts laps for AI cars and records
 * the player's name. AI cars get their lap counter raised after a two-second delay. The player's
 * name goes into PositionHolders on earlier laps and into StorePlayerName on the final one. The
 * final lap also flags the player as arrived and asks ScManager to check the win.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FinishPoint : MonoBehaviour
{
    public List<string> StorePlayerName;
    public List<string> PositionHolders;
    public bool IsFinishPoint;
    public int LapCount;


    void OnTriggerEnter(Collider col)
    {
        if (GenericSingleton<UiManager>.Instance.ClsBooleans.IsGameStart)
        {

            if (IsFinishPoint)
            {
                // Each entering collider starts its own coroutine, so every collider of an AI car
                // that enters adds one lap.
                if (col.gameObject.GetComponentInParent<AiDataHandler>())
                {
                    StartCoroutine(FncIncrement(col));
                }
                if (GenericSingleton<ScManager>.Instance.ClsMyvariables.Currentlap != GenericSingleton<ScManager>.Instance.ClsMyvariables.TotalLaps)
                {
                    if (col.gameObject.CompareTag("PlayerCollider"))
                    {
                        PositionHolders.Add(PlayerPrefs.GetString("PlayerName"));
                    }
                }

                if (GenericSingleton<ScManager>.Instance.ClsMyvariables.Currentlap >= GenericSingleton<ScManager>.Instance.ClsMyvariables.TotalLaps)
                {
                    if (col.gameObject.CompareTag("PlayerCollider"))
                    {
                        StorePlayerName.Add(PlayerPrefs.GetString("PlayerName"));
                        FnRemoveDataFromList();

                        GenericSingleton<ScManager>.Instance.ClsMyvariables.clsBooleans.IsPlayerReached = true;
                        GenericSingleton<ScManager>.Instance.FncCheckWiningCondition();
                    }
                }
            }
        }
    }

    void FncClearList()
    {
        PositionHolders.Clear();
    }

    IEnumerator FncIncrement(Collider col)
    {
        yield return new WaitForSeconds(2f);
        col.gameObject.GetComponentInParent<AiDataHandler>().CountPassingLap++;
        LapCount = col.gameObject.GetComponentInParent<AiDataHandler>().CountPassingLap;


    }

    /// <summary>
    /// FncClearList is scheduled by name through Invoke, so a rename only fails when the game runs.
    /// Once four names are stored, each remaining name schedules another clear.
    /// </summary>
    void FncStorePlayerNames()
    {

        foreach (string NameItem in PositionHolders)
        {
            StorePlayerName.Add(NameItem);
            if (StorePlayerName.Count >= 4)
            {
                Invoke("FncClearList", 1f);
            }
        }

    }

    /// <summary>
    /// List.Remove drops only the first match, so each stored name removes one copy from
    /// PositionHolders.
    /// </summary>
    public void FnRemoveDataFromList()
    {
        for (int i = 0; i < StorePlayerName.Count; i++)
        {
            PositionHolders.Remove(StorePlayerName[i]);
        }
    }

    public void FncPosition(RCC_CarControllerV3 car)
    {

    }
    public void FnCheckCareerPosition()
    {

    }
}
