/*
 * Advances the player through an ordered ring of checkpoint triggers, each with a SpawnHandler
 * whose flags mark it as previous, current, next or last. At start only the first and last entries
 * are active. Each FncActiveCollider call activates entry CurrentCollider and shifts the flags
 * back one place; running past the end resets the ring and adds a lap in ScManager.
 */
using UnityEngine;

public class CollidersHandler : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public GameObject[] DetectColliders;
    public int CurrentCollider;
    public int LastCollider;
    /// <summary>
    /// Optional; it is shown at start and hidden when CurrentCollider reaches 2.
    /// </summary>
    public BeginCollider BeginColliderScript;

    #endregion
    #region PRIVATE_VARIABLES



    #endregion
    #region UNITY_METHODS

    void Start()
    {
        FncActiveFirstCollider();

        if (BeginColliderScript)
        {
            BeginColliderScript.transform.gameObject.SetActive(true);
        }

    }

    #endregion

    /// <summary>
    /// Expects CurrentCollider to be at least 1, since it reads the entry before it. Example with
    /// five entries and CurrentCollider 2: entry 2 is activated, entry 1 becomes current, entry 0
    /// becomes previous, and entry 4 stops being last and becomes next.
    /// </summary>
    public void FncActiveCollider()
    {
        if (CurrentCollider < DetectColliders.Length)
        {
            DetectColliders[CurrentCollider].SetActive(true);
            DetectColliders[CurrentCollider - 1].GetComponent<SpawnHandler>().ClsDataTypes.IsNextCollider = false;
            DetectColliders[CurrentCollider - 1].GetComponent<SpawnHandler>().ClsDataTypes.IsCurrentCollider = true;

            if (CurrentCollider - 2 >= 0)
            {
                DetectColliders[CurrentCollider - 2].GetComponent<SpawnHandler>().ClsDataTypes.IsCurrentCollider = false;
                DetectColliders[CurrentCollider - 2].GetComponent<SpawnHandler>().ClsDataTypes.IsPreviousCollider = true;

                if (CurrentCollider == 2)
                {

                    DetectColliders[DetectColliders.Length - 1].GetComponent<SpawnHandler>().ClsDataTypes.IsLastCollider = false;
                    DetectColliders[DetectColliders.Length - 1].GetComponent<SpawnHandler>().ClsDataTypes.IsNextCollider = true;

                    if (BeginColliderScript)
                    {
                        BeginColliderScript.transform.gameObject.SetActive(false);
                    }
                }

            }
        }
        else
        {
            // Reached when CurrentCollider equals the length, e.g. 5 of 5. The index is set to 0
            // before the reset, so entry 0 is the one re-activated.
            CurrentCollider = 0;
            FncResetColliders();
            GenericSingleton<ScManager>.Instance.ClsMyvariables.Currentlap++;
            GenericSingleton<ScManager>.Instance.FnLapCountText();
        }
    }

    /// <summary>
    /// Each pass deactivates entry i and then re-activates the current and last entries. As a
    /// result only those two end up active, and the last entry keeps IsNextCollider false.
    /// </summary>
    void FncActiveFirstCollider()
    {
        for (int i = 0; i < DetectColliders.Length; i++)
        {
            DetectColliders[i].SetActive(false);
            DetectColliders[i].GetComponent<SpawnHandler>().ClsDataTypes.IsNextCollider = true;


            DetectColliders[CurrentCollider].SetActive(true);
            DetectColliders[DetectColliders.Length - 1].SetActive(true);
            DetectColliders[DetectColliders.Length - 1].GetComponent<SpawnHandler>().ClsDataTypes.IsLastCollider = true;
            DetectColliders[DetectColliders.Length - 1].GetComponent<SpawnHandler>().ClsDataTypes.IsNextCollider = false;
            LastCollider = DetectColliders.Length - 1;
        }
    }

    /// <summary>
    /// True while CurrentCollider is at most the length; with five entries that holds for 0 through
    /// 5.
    /// </summary>
    public bool IsArryHasData()
    {
        if (CurrentCollider <= GetColliderArryLenght())
        {
            return true;
        }
        return false;
    }

    int GetColliderArryLenght()
    {
        return DetectColliders.Length;
    }

    private void FncResetColliders()
    {
        for (int i = 0; i < DetectColliders.Length; i++)
        {
            DetectColliders[i].SetActive(false);
            DetectColliders[i].GetComponent<SpawnHandler>().ClsDataTypes.IsNextCollider = true;
            DetectColliders[i].GetComponent<SpawnHandler>().ClsDataTypes.IsCrossed = false;
            DetectColliders[i].GetComponent<SpawnHandler>().ClsDataTypes.IsPreviousCollider = false;


            DetectColliders[CurrentCollider].SetActive(true);
            DetectColliders[DetectColliders.Length - 1].SetActive(true);
            DetectColliders[DetectColliders.Length - 1].GetComponent<SpawnHandler>().ClsDataTypes.IsLastCollider = true;
            DetectColliders[DetectColliders.Length - 1].GetComponent<SpawnHandler>().ClsDataTypes.IsNextCollider = false;
        }
    }
}
