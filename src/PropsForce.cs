/*
 * When a collider tagged PlayerCollider enters this trigger, it pushes the assigned Rigidbody
 * along that collider's forward direction.
 */
using UnityEngine;

public class PropsForce : MonoBehaviour
{
    public Rigidbody rb;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerCollider"))
        {
            print("helo");
            rb.AddForce(other.transform.forward * 500, ForceMode.Acceleration);
        }
    }
}
