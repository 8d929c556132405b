/*
 * Singleton trigger zone that puts the player's car back on the track after it stays inside too
 * long. While the player collider is inside, FixedUpdate counts ResetTimer down from
 * DefalutResetTime. When the timer runs out, the car is made kinematic and moved to a spawn point
 * chosen from the checkpoint ring's CurrentCollider. Leaving the zone clears the flag, which
 * refills the timer on the next fixed step, and turns physics back on.
 */
using UnityEngine;

public class CornerCollider : GenericSingleton<CornerCollider>
{
    #region PUBLIC_VARIABLES

    public float DefalutResetTime;
    public float ResetTimer;
    public bool isPlayerEnter;
    public bool resetGizmos;

    #endregion

    #region PRIVATE_VARIABLES



    #endregion

    #region UNITY_METHODS

    private void FixedUpdate()
    {
        if (isPlayerEnter)
        {
            ResetTimer -= Time.fixedDeltaTime;

            // Example: DefalutResetTime 3 with a fixed step of 0.02 s reaches zero after 150
            // steps. The timer is not refilled here, so the car is snapped to the spawn point
            // again on every later step until the player collider exits.
            if (ResetTimer <= 0)
            {
                GenericSingleton<ScManager>.Instance.PlayerCarClone.GetComponent<Rigidbody>().isKinematic = true;

                // When CurrentCollider is above 0, the spawn point of the entry before it is used;
                // when it is 0, the spawn point of entry 0 itself is used.
                if (GenericSingleton<SpawnHandler>.Instance.GetComponentInParent<CollidersHandler>().CurrentCollider != 0)
                {
                    GenericSingleton<ScManager>.Instance.PlayerCarClone.transform.position = 
                        GenericSingleton<SpawnHandler>.Instance._ColliderHandlerScript.DetectColliders[GenericSingleton<SpawnHandler>.Instance._ColliderHandlerScript.CurrentCollider - 1].GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.position;
                    GenericSingleton<ScManager>.Instance.PlayerCarClone.transform.rotation = GenericSingleton<SpawnHandler>.Instance.GetComponentInParent<CollidersHandler>().DetectColliders[GenericSingleton<SpawnHandler>.Instance.GetComponentInParent<CollidersHandler>().CurrentCollider - 1].GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.rotation;
                }

                if (GenericSingleton<SpawnHandler>.Instance.GetComponentInParent<CollidersHandler>().CurrentCollider == 0)
                {
                    GenericSingleton<ScManager>.Instance.PlayerCarClone.transform.position = 
                        GenericSingleton<SpawnHandler>.Instance._ColliderHandlerScript.DetectColliders[GenericSingleton<SpawnHandler>.Instance._ColliderHandlerScript.CurrentCollider].GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.position;
                    GenericSingleton<ScManager>.Instance.PlayerCarClone.transform.rotation = GenericSingleton<SpawnHandler>.Instance._ColliderHandlerScript.DetectColliders[GenericSingleton<SpawnHandler>.Instance._ColliderHandlerScript.CurrentCollider].GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint.rotation;
                }

            



            }
        }

        if (!isPlayerEnter)
        {
            ResetTimer = DefalutResetTime;
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCollider"))
        {
            isPlayerEnter = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCollider"))
        {
            isPlayerEnter = false;

            // Physics is restored only when the body is kinematic, such as after a reset.
            if (GenericSingleton<ScManager>.Instance.PlayerCarClone.GetComponent<Rigidbody>().isKinematic)
            {
                GenericSingleton<ScManager>.Instance.PlayerCarClone.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
    }

   

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        // Draws the box at the object's scale; when X and Z differ and resetGizmos is off, the two
        // are swapped in the drawing.
        if (transform.localScale.x == transform.localScale.z)
        {
            Gizmos.DrawWireCube(transform.position, transform.localScale);
        }
        if (transform.localScale.x != transform.localScale.z)
        {
            if (resetGizmos)
            {
                Gizmos.DrawWireCube(transform.position, transform.localScale);
            }
            else
            {
                Gizmos.DrawWireCube(transform.position, new Vector3(transform.localScale.z, transform.localScale.y, transform.localScale.x));
            }

        }
    }

    #endregion


}
