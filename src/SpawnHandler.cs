/*
 * Checkpoint triggers grouped under a CollidersHandler parent. Leaving a trigger flagged as next
 * advances the parent's CurrentCollider, copies it into ScManager and asks the parent to activate
 * colliders. Entering a trigger flagged as previous (but not last), or as last, moves the player
 * car back to a checkpoint spawn point and holds it kinematic for half a second. Each instance
 * also polls ScManager's stuck flag every physics step. The first one to see it moves the car and
 * clears the flags, so the others skip it.
 */
using UnityEngine;
/// <summary>
/// Role flags read by the trigger handlers. IsCrossed is set when the player leaves the trigger.
/// </summary>
[System.Serializable]
public class _DataTypes
{
    public bool IsCrossed;
    public bool startTime;
    public bool IsCurrentCollider;
    public bool IsPreviousCollider;
    public bool IsNextCollider;
    public bool IsLastCollider;
    public bool IsFirstCollider;
}
[System.Serializable]
public class _ObjectsData
{
    public Transform SpawnPoint;
}

public class SpawnHandler : GenericSingleton<SpawnHandler>
{
    public _DataTypes ClsDataTypes;
    public _ObjectsData ClsObjectsData;

    private float Timer;
    /// <summary>
    /// Chooses the gizmo's box shape in OnDrawGizmos.
    /// </summary>
    public bool IsResetGizmos;

    public CollidersHandler _ColliderHandlerScript;

    private  void Start()
    {
        _ColliderHandlerScript = GetComponentInParent<CollidersHandler>();
    }
    void FixedUpdate()
    {
        if (UiManager.Instance.ClsBooleans.IsGameStart)
        {
            if (ScManager.Instance.ClsMyvariables.clsBooleans.IsPlayerStuck)
            {
                // The car goes to the spawn point of the checkpoint before the current one. For
                // example, CurrentCollider 4 uses DetectColliders[3].
                if (GetComponentInParent<CollidersHandler>().CurrentCollider != 0)
                {
                    ScManager.Instance.PlayerCarClone.transform.position = _ColliderHandlerScript.DetectColliders[_ColliderHandlerScript.CurrentCollider - 1].GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.position;

                    ScManager.Instance.PlayerCarClone.transform.rotation =
                    _ColliderHandlerScript.DetectColliders[_ColliderHandlerScript.CurrentCollider - 1].GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.rotation;

                    ScManager.Instance.ClsMyvariables.clsBooleans.IsPlayerStuck = false;
                    ScManager.Instance.ClsMyvariables.clsBooleans.IsResetComplete = false;
                }

                // At index 0 there is no earlier checkpoint, so the first checkpoint's own spawn
                // point is used instead of index -1.
                if (GetComponentInParent<CollidersHandler>().CurrentCollider == 0)
                {
                    ScManager.Instance.PlayerCarClone.transform.position = _ColliderHandlerScript.DetectColliders[_ColliderHandlerScript.CurrentCollider].GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.position;

                    ScManager.Instance.PlayerCarClone.transform.rotation =
                    _ColliderHandlerScript.DetectColliders[_ColliderHandlerScript.CurrentCollider].GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.rotation;

                    ScManager.Instance.ClsMyvariables.clsBooleans.IsPlayerStuck = false;
                    ScManager.Instance.ClsMyvariables.clsBooleans.IsResetComplete = false;
                }
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCollider"))
        {
            // Entering a previous checkpoint, which means driving backwards, returns the car to
            // the spawn point of the checkpoint before the current one. The car is kinematic while
            // it moves, and FncDeactiveKinematic releases it 0.5 s later.
            if (!ClsDataTypes.IsLastCollider && ClsDataTypes.IsPreviousCollider)
            {
                ScManager.Instance.PlayerCarClone.GetComponent<Rigidbody>().isKinematic = true;
                Invoke("FncDeactiveKinematic", 0.5f);
                ScManager.Instance.PlayerCarClone.transform.position =
                GetComponentInParent<CollidersHandler>().DetectColliders[GetComponentInParent<CollidersHandler>().CurrentCollider - 1].
                GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.position;

                ScManager.Instance.PlayerCarClone.transform.rotation = GetComponentInParent<CollidersHandler>().DetectColliders[GetComponentInParent<CollidersHandler>().CurrentCollider - 1].
                 GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.rotation;
            }
            // The last-flagged trigger always sends the car to the spawn point at the parent's
            // LastCollider index.
            if (ClsDataTypes.IsLastCollider)
            {
                ScManager.Instance.PlayerCarClone.GetComponent<Rigidbody>().isKinematic = true;
                Invoke("FncDeactiveKinematic", 0.5f);
                ScManager.Instance.PlayerCarClone.transform.position = GetComponentInParent<CollidersHandler>().DetectColliders[GetComponentInParent<CollidersHandler>().LastCollider].
                GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.position;

                ScManager.Instance.PlayerCarClone.transform.rotation = GetComponentInParent<CollidersHandler>().DetectColliders[GetComponentInParent<CollidersHandler>().LastCollider].
                GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.rotation;
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCollider"))
        {
            ClsDataTypes.IsCrossed = true;
            // The checkpoint advances only when this trigger is flagged as next and the parent's
            // IsArryHasData check passes. ScManager keeps a copy in _CurrentCollider.
            if (ClsDataTypes.IsNextCollider && GetComponentInParent<CollidersHandler>().IsArryHasData())
            {
                GetComponentInParent<CollidersHandler>().CurrentCollider++;
                ScManager.Instance.ClsMyvariables._CurrentCollider = GetComponentInParent<CollidersHandler>().CurrentCollider;
                GetComponentInParent<CollidersHandler>().FncActiveCollider();
            }
        }
    }
    /// <summary>
    /// Draws at the world position without rotation. Unless IsResetGizmos is set, the x and z
    /// scales are swapped.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        if (IsResetGizmos)
        {
            Gizmos.DrawWireCube(transform.position, transform.localScale);
        }
        else
        {
            Gizmos.DrawWireCube(transform.position, new Vector3(transform.localScale.z, transform.localScale.y, transform.localScale.x));
        }
    }
    /// <summary>
    /// Called by name through Invoke 0.5 s after a teleport, so renaming it silently leaves the car
    /// kinematic.
    /// </summary>
    void FncDeactiveKinematic()
    {
        ScManager.Instance.PlayerCarClone.GetComponent<Rigidbody>().isKinematic = false;
    }
}
