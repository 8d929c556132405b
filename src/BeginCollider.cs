/*
 * When an object tagged "PlayerCollider" enters this trigger, the player's car clone is made
 * kinematic and moved to the spawn point's position and rotation. Half a second later a delayed
 * call makes it dynamic again.
 */
using UnityEngine;

public class BeginCollider : MonoBehaviour {

    public SpawnHandler spawnScript;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerCollider"))
        {

            // While kinematic, the rigidbody is not moved by physics, so the teleport below is not
            // fought by forces still acting on the car.
            GenericSingleton<ScManager>.Instance.PlayerCarClone.GetComponent<Rigidbody>().isKinematic = true;
            Invoke("FncDeactiveKinematic", 0.5f);
            GenericSingleton<ScManager>.Instance.PlayerCarClone.transform.position = spawnScript.ClsObjectsData.SpawnPoint.position;
            GenericSingleton<ScManager>.Instance.PlayerCarClone.transform.rotation = spawnScript.ClsObjectsData.SpawnPoint.rotation;
        }
    }

    void FncDeactiveKinematic()
    {
        GenericSingleton<ScManager>.Instance.PlayerCarClone.GetComponent<Rigidbody>().isKinematic = false;
    }
}
